namespace Robotics.Blob.Processor.Proxy
{
    using Microsoft.Dss.ServiceModel.Dssp;

    /// <summary>
    /// Subscribe Operation
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public class Subscribe : Microsoft.Dss.ServiceModel.Dssp.Subscribe<SubscribeRequestType, DsspResponsePort<SubscribeResponseType>>
    {
        /// <summary>
        /// Subscribe Constructor
        /// </summary>
        public Subscribe() : base()
        {
        }
    }
}
