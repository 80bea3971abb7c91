namespace Robotics.Blob.Diagram.Proxy
{
    using System;

    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// Diagram State
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("DiagramState", 
        Namespace="http://schemas.tempuri.org/2007/10/blob/diagram.html")]
    [DataContract()]
    public class DiagramState : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        /// <summary>
        /// CopyTo Method
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // The type check is the whole copy, because this state declares no data members; any
            // other target type throws.
            DiagramState typedTarget = target as DiagramState;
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
                // Clone hands back the same instance, which holds only while the class has no
                // fields; adding fields means writing a real copy here.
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
                // Nothing is read from the stream, so Serialize and Deserialize must keep writing
                // and reading zero bytes together.
                return this;
            }
    }
}
