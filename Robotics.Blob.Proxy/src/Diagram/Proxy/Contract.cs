namespace Robotics.Blob.Diagram.Proxy
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.Constructor;
    using Microsoft.Dss.Services.ContractManager;
    using Microsoft.Dss.Services.ContractModel;

    
    /// <summary>
    /// Diagram Contract
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public sealed class Contract
    {
        
        /// <summary>
        /// DSS Contract Identifier for Diagram
        /// </summary>
        public const String Identifier = "http://schemas.tempuri.org/2007/10/blob/diagram.html";
        
        #region Constructors and Helper Methods
        /// <summary>
        /// Gets the service model for the service's contract.
        /// </summary>
        /// <returns>ServiceSummary instance for the service.</returns>
        public static List<ServiceSummary> ServiceModel ()
        {
            // The loader reads the service summaries from the assembly that holds this proxy, so
            // every contract compiled into that assembly is returned, not only this one.
            ServiceSummaryLoader loader = new ServiceSummaryLoader();
            return loader.GetServiceSummaries (typeof(Contract).Assembly);
        }
        
        /// <summary>
        /// Helper that creates to new services specified
        /// </summary>
        /// <param name="contructorServicePort">Constructor service port.</param>
        /// <param name="partners">Partner definitions - for Service "Connections" - for bottom up wiring etc.</param>
        /// <returns>Response</returns>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort, params PartnerType[] partners)
        {
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();

            // No manifest or other creation data is passed; the constructor service is asked only
            // for the contract identifier.
            ServiceInfoType createInfo = new ServiceInfoType(Identifier, null);
            // A null array, which the one-argument overload passes on purpose, leaves the partner
            // list unset instead of setting an empty one.
            if (partners != null)
            {
                // The params array is copied into a new list, so changes the caller makes to the
                // array later do not reach the request.
                createInfo.PartnerList = new List<PartnerType>(partners);
            }
            Create create = new Create(createInfo, response);
            // Posting does not block; the caller gets the response port back at once and must
            // receive a CreateResponse or a Fault on it.
            contructorServicePort.Post(create);
            return response;
        }

        /// <summary>
        /// Helper that creates to a new service
        /// </summary>
        /// <param name="contructorServicePort">Constructor service port.</param>
        /// <returns></returns>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort)
        {
            // The null is taken as the params array itself, so the overload above skips the
            // partner list.
            return CreateService(contructorServicePort, null);
        }
        #endregion
    }
}
