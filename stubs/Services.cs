// Stand-in for the service runtime, which no registry serves: the constructor service's messages
// and the loader of service summaries. Written from the calls this project makes.
namespace Microsoft.Dss.Services.Constructor
{
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.ServiceModel.Dssp;

    /// <summary>
    /// Asks the constructor to create the service of a contract.
    /// </summary>
    public class Create : DsspOperation<ServiceInfoType, DsspResponsePort<CreateResponse>>
    {
        public Create(ServiceInfoType body, DsspResponsePort<CreateResponse> responsePort) : base(body, responsePort)
        {
        }
    }

    /// <summary>
    /// The address of the service that was created.
    /// </summary>
    public class CreateResponse
    {
        string _service;

        public CreateResponse(string service)
        {
            _service = service;
        }

        public string Service
        {
            get { return _service; }
        }
    }

    public class ConstructorPort : Port<Create>
    {
    }
}

namespace Microsoft.Dss.Services.ContractModel
{
    using System.Collections.Generic;

    /// <summary>
    /// A contract and the names of its operations.
    /// </summary>
    public class ServiceSummary
    {
        string _contract;
        List<string> _operations = new List<string>();

        public ServiceSummary(string contract)
        {
            _contract = contract;
        }

        public string Contract
        {
            get { return _contract; }
        }

        public List<string> Operations
        {
            get { return _operations; }
        }
    }
}

namespace Microsoft.Dss.Services.ContractManager
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Services.ContractModel;

    public class ServiceSummaryLoader
    {
        /// <summary>
        /// One summary per contract in the assembly: each [ServicePort] port set, named by the
        /// Identifier of the Contract class in its namespace, with its message types as operations.
        /// </summary>
        public List<ServiceSummary> GetServiceSummaries(Assembly assembly)
        {
            List<ServiceSummary> summaries = new List<ServiceSummary>();
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.IsDefined(typeof(ServicePortAttribute), false) || !typeof(PortSet).IsAssignableFrom(type))
                    continue;
                Type contract = assembly.GetType(type.Namespace + ".Contract");
                FieldInfo identifier = contract == null ? null : contract.GetField("Identifier");
                if (identifier == null)
                    continue;
                ServiceSummary summary = new ServiceSummary((string)identifier.GetValue(null));
                foreach (Type operation in ((PortSet)Activator.CreateInstance(type)).Types)
                    summary.Operations.Add(operation.Name);
                summaries.Add(summary);
            }
            return summaries;
        }
    }
}
