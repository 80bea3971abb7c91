namespace Robotics.Blob.Diagram.Proxy
{
    using Microsoft.Dss.ServiceModel.Dssp;

    /// <summary>
    /// Get Operation
    /// <remarks>Retrieves the current state of the service</remarks>
    /// </summary>
    [System.ComponentModel.DescriptionAttribute("Retrieves the current state of the service")]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public class Get : Microsoft.Dss.ServiceModel.Dssp.Get<GetRequestType, DsspResponsePort<DiagramState>>
    {
        /// <summary>
        /// Get Constructor
        /// </summary>
        public Get() : base()
        {
        }
        
        /// <summary>
        /// Get Constructor
        /// </summary>
        public Get(GetRequestType body) : base(body)
        {
        }
        
        /// <summary>
        /// Get Constructor
        /// </summary>
        public Get(GetRequestType body, DsspResponsePort<DiagramState> responsePort) : base(body, responsePort)
        {
        }
    }
}
