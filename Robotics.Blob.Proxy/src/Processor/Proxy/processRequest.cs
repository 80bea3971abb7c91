/*
 * Defines the processRequest message, which carries an optional list of integers named Blobs, with
 * the copy, clone and binary round trip required by the DSS serializer interface. Clone and CopyTo
 * build a fresh list, so a copy never shares the source list. Serialize writes a presence byte, a
 * count and the values, and Deserialize reads them back in that same order, so the two must change
 * together.
 */
namespace Robotics.Blob.Processor.Proxy
{
    using System;
    using System.Collections.Generic;

    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// processRequest Message
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("processRequest", 
        Namespace="http://schemas.tempuri.org/2007/10/blob/processor.html")]
    [DataContract()]
    public class processRequest : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// Stays null until set; the presence byte in Serialize is what tells null apart from an
        /// empty list on the wire.
        /// </summary>
        private System.Collections.Generic.List<Int32> _blobs;
        
        /// <summary>
        /// Blobs
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.List<Int32> Blobs
        {
            get
            {
                return _blobs;
            }
            
            set
            {
                _blobs = value;
            }
        }
        
        /// <summary>
        /// CopyTo Method
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            processRequest typedTarget = target as processRequest;
                // A target that is not a processRequest, including null, raises ArgumentException
                // before anything is copied.
                if (typedTarget == null)
                {
                    throw new System.ArgumentException("CopyTo({0}) requires type {0}", this.GetType().FullName);
                }
            // When this Blobs is null, the target's own Blobs is left as it was rather than
            // cleared.
            if (this.Blobs != null)
            {
                
                            // The list is rebuilt element by element so that later changes to
                            // either list do not show in the other.
                            typedTarget.Blobs = new System.Collections.Generic.List<Int32>();
                            foreach (Int32 cloneItem in this.Blobs)
                            {
                                typedTarget.Blobs.Add(cloneItem);
                            }
                        
            }
        }
        
            /// <summary>
            /// Clone Deep Copy
            /// </summary>
            /// <returns>Clone of processRequest</returns>
            public virtual object Clone()
            {
                processRequest tmp = new processRequest();
                if (this.Blobs != null)
                {
                    
                                tmp.Blobs = new System.Collections.Generic.List<Int32>();
                                foreach (Int32 cloneItem in this.Blobs)
                                {
                                    tmp.Blobs.Add(cloneItem);
                                }
                            
                }
                return tmp;
            }

            /// <summary>
            /// Serialize to BinaryWriter
            /// </summary>
            /// <param name="writer">BinaryWriter Instance</param>
            public virtual void Serialize(System.IO.BinaryWriter writer)
            {
                // Layout is one flag byte, then for a list an Int32 count and each Int32 value;
                // Blobs [3, 7] gives byte 1, count 2, then 3 and 7, thirteen bytes in all.
                if ((this.Blobs == null))
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(Blobs.Count);
                    for (int i = 0; i < Blobs.Count; ++i)
                    {
                        writer.Write(Blobs[i]);
                    }
                }
            }

            /// <summary>
            /// Deserialize from BinaryReader
            /// </summary>
            /// <param name="reader">BinaryReader Instance</param>
            /// <returns>Deserialized Object</returns>
            public virtual object Deserialize(System.IO.BinaryReader reader)
            {
                // A zero flag means no list was written, so this instance comes back with Blobs
                // untouched; a zero or negative count below yields an empty list.
                if ((reader.ReadByte() == 0))
                {
                    return this;
                }
                Int32 BlobsCount = reader.ReadInt32();
                this.Blobs = new System.Collections.Generic.List<Int32>();
                for (int i = 0; i < BlobsCount; ++i)
                {
                    // Adding a placeholder first makes index i valid before the read value is
                    // stored there.
                    this.Blobs.Add(0);
                    this.Blobs[i] = reader.ReadInt32();
                }
                return this;
            }
    }
}
