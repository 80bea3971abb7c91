namespace Robotics.Blob.Processor.Proxy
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
    /// Processor Contract
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public sealed class Contract
    {
        
        /// <summary>
        /// DSS Contract Identifier for Processor
        /// </summary>
        public const String Identifier = "http://schemas.tempuri.org/2007/10/blob/processor.html";
        
        #region Constructors and Helper Methods
        /// <summary>
        /// Gets the service model for the service's contract.
        /// </summary>
        /// <returns>ServiceSummary instance for the service.</returns>
        public static List<ServiceSummary> ServiceModel ()
        {
            // Summaries come from the whole assembly that defines this Contract type, so other
            // contracts in it are included too.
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

            // Only the processor contract identifier is sent; the second argument leaves the
            // creation data unset.
            ServiceInfoType createInfo = new ServiceInfoType(Identifier, null);
            if (partners != null)
            {
                // The partners are copied into a new list; a null array leaves the partner list
                // unset.
                createInfo.PartnerList = new List<PartnerType>(partners);
            }
            Create create = new Create(createInfo, response);
            // The create request is posted without waiting; success or a Fault arrives later on
            // the returned port.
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
            // The null goes in as the params array, so no partner list is set.
            return CreateService(contructorServicePort, null);
        }
        #endregion
    }
}
