namespace Robotics.Blob.Diagram.Proxy
{
    using Microsoft.Dss.ServiceModel.Dssp;

    /// <summary>
    /// Action Operation
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public class Action : Microsoft.Dss.ServiceModel.Dssp.Submit<ActionRequest, DsspResponsePort<ActionResponse>>
    {
        /// <summary>
        /// Action Constructor
        /// </summary>
        public Action() : base()
        {
        }
        
        /// <summary>
        /// Action Constructor
        /// </summary>
        public Action(ActionRequest body) : base(body)
        {
        }
        
        /// <summary>
        /// Action Constructor
        /// </summary>
        public Action(ActionRequest body, DsspResponsePort<ActionResponse> responsePort) : base(body, responsePort)
        {
        }
    }
}
