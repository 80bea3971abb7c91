namespace Robotics.Blob.Diagram.Proxy
{
    using System;

    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// ActionResponse
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("ActionResponse", 
        Namespace="http://schemas.tempuri.org/2007/10/blob/diagram.html")]
    [DataContract()]
    public class ActionResponse : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        /// <summary>
        /// CopyTo Method
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // The response carries no data, so the copy is only a type check; a target of any
            // other type throws ArgumentException.
            ActionResponse typedTarget = target as ActionResponse;
                if (typedTarget == null)
                {
                    throw new System.ArgumentException("CopyTo({0}) requires type {0}", this.GetType().FullName);
                }
            
        }
        
            /// <summary>
            /// Clone
            /// </summary>
            /// <returns>This instance</returns>
            public virtual object Clone()
            {
                // The same instance comes back, which is only a valid clone while the response has
                // no fields.
                return this;
            }

            /// <summary>
            /// Serialize to BinaryWriter
            /// </summary>
            /// <param name="writer">BinaryWriter Instance</param>
            public virtual void Serialize(System.IO.BinaryWriter writer)
            {
            }

            /// <summary>
            /// Deserialize from BinaryReader
            /// </summary>
            /// <param name="reader">BinaryReader Instance</param>
            /// <returns>Deserialized Object</returns>
            public virtual object Deserialize(System.IO.BinaryReader reader)
            {
                // No bytes are consumed, which matches the empty Serialize; a field added to one
                // side must be added to the other.
                return this;
            }
    }
}
