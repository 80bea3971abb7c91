namespace Robotics.Blob.Processor.Proxy
{
    using System;

    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// Processor State
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("ProcessorState", 
        Namespace="http://schemas.tempuri.org/2007/10/blob/processor.html")]
    [DataContract()]
    public class ProcessorState : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        /// <summary>
        /// CopyTo Method
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // ProcessorState has no data members, so copying is only this type check; any other
            // target throws.
            ProcessorState typedTarget = target as ProcessorState;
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
                // Returns this same instance, which is a valid clone only while the state has no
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
                // Reads nothing, in step with the empty Serialize; both must change together if a
                // field is added.
                return this;
            }
    }
}
