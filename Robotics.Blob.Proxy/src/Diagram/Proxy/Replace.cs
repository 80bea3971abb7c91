namespace Robotics.Blob.Diagram.Proxy
{
    using Microsoft.Dss.ServiceModel.Dssp;

    /// <summary>
    /// Replace Operation
    /// <remarks>Sets the current state of the service.<br />This is raised as an event whenever the state changes.</remarks>
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    [System.ComponentModel.DescriptionAttribute("Sets the current state of the service.\nThis is raised as an event whenever the state changes.")]
    public class Replace : Microsoft.Dss.ServiceModel.Dssp.Replace<DiagramState, DsspResponsePort<DefaultReplaceResponseType>>
    {
        /// <summary>
        /// Replace Constructor
        /// </summary>
        public Replace() : base()
        {
        }
        
        /// <summary>
        /// Replace Constructor
        /// </summary>
        public Replace(DiagramState body) : base(body)
        {
        }
        
        /// <summary>
        /// Replace Constructor
        /// </summary>
        public Replace(DiagramState body, DsspResponsePort<DefaultReplaceResponseType> responsePort) : base(body, responsePort)
        {
        }
    }
}
