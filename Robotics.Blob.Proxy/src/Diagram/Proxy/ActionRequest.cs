namespace Robotics.Blob.Diagram.Proxy
{
    using System;

    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// ActionRequest
    /// </summary>
    [DataContract()]
    [System.Xml.Serialization.XmlRootAttribute("ActionRequest", 
        Namespace="http://schemas.tempuri.org/2007/10/blob/diagram.html")]
    public class ActionRequest : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        /// <summary>
        /// CopyTo Method
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // The request has no data members, so copying only checks that the target is the same
            // type and throws otherwise.
            ActionRequest typedTarget = target as ActionRequest;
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
                // Returns this instance, not a copy; that only works while the class stays without
                // fields.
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
                // Reads no bytes, matching the empty Serialize, so the two must change together if
                // a field is added.
                return this;
            }
    }
}
