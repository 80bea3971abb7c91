/*
 * Defines the processResponse message, which holds LeftSpeed and RightSpeed as doubles, with the
 * copy, clone and binary round trip required by the DSS serializer interface. Clone returns a new
 * instance with both values copied, and CopyTo writes both values into an existing
 * processResponse. Serialize and Deserialize move the two values as raw doubles in a fixed order.
 */
namespace Robotics.Blob.Processor.Proxy
{
    using System;

    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// processResponse Message
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("processResponse", 
        Namespace="http://schemas.tempuri.org/2007/10/blob/processor.html")]
    [DataContract()]
    public class processResponse : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// Defaults to 0.0 until set; no range is enforced here.
        /// </summary>
        private double _leftSpeed;
        
        /// <summary>
        /// LeftSpeed
        /// </summary>
        [DataMember()]
        public double LeftSpeed
        {
            get
            {
                return _leftSpeed;
            }
            
            set
            {
                _leftSpeed = value;
            }
        }
        
        private double _rightSpeed;
        
        /// <summary>
        /// RightSpeed
        /// </summary>
        [DataMember()]
        public double RightSpeed
        {
            get
            {
                return _rightSpeed;
            }
            
            set
            {
                _rightSpeed = value;
            }
        }
        
        /// <summary>
        /// CopyTo Method
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            processResponse typedTarget = target as processResponse;
            // A wrong-type or null target raises ArgumentException, and nothing is written.
            if (typedTarget == null)
                {
                    throw new System.ArgumentException("CopyTo({0}) requires type {0}", this.GetType().FullName);
                }
            typedTarget.LeftSpeed = this.LeftSpeed;
            typedTarget.RightSpeed = this.RightSpeed;
        }
        
            /// <summary>
            /// Clone Deep Copy
            /// </summary>
            /// <returns>Clone of processResponse</returns>
            public virtual object Clone()
            {
                processResponse tmp = new processResponse();
                tmp.LeftSpeed = this.LeftSpeed;
                tmp.RightSpeed = this.RightSpeed;
                return tmp;
            }

            /// <summary>
            /// Serialize to BinaryWriter
            /// </summary>
            /// <param name="writer">BinaryWriter Instance</param>
            public virtual void Serialize(System.IO.BinaryWriter writer)
            {
                // Writes exactly sixteen bytes, LeftSpeed first and then RightSpeed, each as an
                // eight-byte double; Deserialize reads in the same order, so swapping either side
                // would swap the two speeds.
                writer.Write(LeftSpeed);
                writer.Write(RightSpeed);
            }

            /// <summary>
            /// Deserialize from BinaryReader
            /// </summary>
            /// <param name="reader">BinaryReader Instance</param>
            /// <returns>Deserialized Object</returns>
            public virtual object Deserialize(System.IO.BinaryReader reader)
            {
                // Reads back in the order Serialize wrote; with fewer than sixteen bytes left the
                // reader throws EndOfStreamException, and LeftSpeed may already have been
                // overwritten.
                this.LeftSpeed = reader.ReadDouble();
                this.RightSpeed = reader.ReadDouble();
                return this;
            }
    }
}
