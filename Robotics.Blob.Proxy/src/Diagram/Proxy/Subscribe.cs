namespace Robotics.Blob.Diagram.Proxy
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
        
        /// <summary>
        /// Subscribe Constructor
        /// </summary>
        public Subscribe(SubscribeRequestType body) : base(body)
        {
        }
        
        /// <summary>
        /// Subscribe Constructor
        /// </summary>
        public Subscribe(SubscribeRequestType body, DsspResponsePort<SubscribeResponseType> responsePort) : base(body, responsePort)
        {
        }
    }
}
