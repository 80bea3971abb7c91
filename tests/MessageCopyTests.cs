/*
 * Pins the behavior of the processor proxy messages' copy and binary methods: null and empty Blobs
 * lists stay distinct, copies get their own list, Serialize writes a fixed byte layout that
 * Deserialize reads back, and CopyTo throws ArgumentException for a target of another type.
 */
namespace Robotics.Blob.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Robotics.Blob.Processor.Proxy;
    using Xunit;

    /// <summary>
    /// The written rules of the proxy messages' Clone, CopyTo, Serialize and Deserialize.
    /// </summary>
    public class MessageCopyTests
    {
        /// <summary>
        /// Collects what Serialize writes through a BinaryWriter over a memory stream, so the tests
        /// can compare exact bytes.
        /// </summary>
        static byte[] Bytes(Microsoft.Dss.Core.IDssSerializable message)
        {
            MemoryStream stream = new MemoryStream();
            message.Serialize(new BinaryWriter(stream));
            return stream.ToArray();
        }

        /// <summary>
        /// Passing null gives a request with a null Blobs list; passing no arguments gives an empty
        /// one.
        /// </summary>
        static processRequest Request(params int[] blobs)
        {
            processRequest request = new processRequest();
            request.Blobs = blobs == null ? null : new List<int>(blobs);
            return request;
        }

        [Fact]
        public void NullAndEmptyBlobListsAreToldApart()
        {
            Assert.Null(((processRequest)Request(null).Clone()).Blobs);
            Assert.Empty(((processRequest)Request().Clone()).Blobs);
            // Null and empty lists serialize to different bytes, one byte against five.
            Assert.Equal(new byte[] { 0 }, Bytes(Request(null)));
            Assert.Equal(new byte[] { 1, 0, 0, 0, 0 }, Bytes(Request()));

            processRequest kept = Request(5);
            // Reading the null form leaves the list already held, and CopyTo from a null list
            // likewise keeps the target's list.
            kept.Deserialize(new BinaryReader(new MemoryStream(new byte[] { 0 })));
            Assert.Equal(new int[] { 5 }, kept.Blobs);
            Request(null).CopyTo(kept);
            Assert.Equal(new int[] { 5 }, kept.Blobs);
            // The empty form, unlike the null one, replaces the held list.
            kept.Deserialize(new BinaryReader(new MemoryStream(Bytes(Request()))));
            Assert.Empty(kept.Blobs);
        }

        [Fact]
        public void CopiesOfARequestShareNoList()
        {
            processRequest source = Request(3, 7);
            processRequest clone = (processRequest)source.Clone();
            processRequest target = Request(9);
            source.CopyTo(target);
            // NotSame checks that the copies got new lists with equal contents, so changing one
            // leaves the others alone.
            Assert.NotSame(source.Blobs, clone.Blobs);
            Assert.NotSame(source.Blobs, target.Blobs);
            Assert.Equal(source.Blobs, clone.Blobs);
            Assert.Equal(source.Blobs, target.Blobs);
        }

        [Fact]
        public void SerializeWritesTheByteLayoutThatDeserializeReads()
        {
            byte[] request = Bytes(Request(3, 7));
            Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 3, 0, 0, 0, 7, 0, 0, 0 }, request);
            Assert.Equal(new int[] { 3, 7 }, ((processRequest)new processRequest().Deserialize(new BinaryReader(new MemoryStream(request)))).Blobs);

            processResponse speeds = new processResponse();
            speeds.LeftSpeed = 1.5;
            speeds.RightSpeed = -2;
            byte[] response = Bytes(speeds);
            // Two doubles take eight bytes each; the first eight read back as LeftSpeed, 1.5.
            Assert.Equal(16, response.Length);
            Assert.Equal(1.5, BitConverter.ToDouble(response, 0));
            processResponse read = (processResponse)new processResponse().Deserialize(new BinaryReader(new MemoryStream(response)));
            Assert.Equal(1.5, read.LeftSpeed);
            Assert.Equal(-2, read.RightSpeed);
        }

        [Fact]
        public void CopyToAnotherTypeThrows()
        {
            Assert.Throws<ArgumentException>(delegate { Request(3).CopyTo(new processResponse()); });
            Assert.Throws<ArgumentException>(delegate { new processResponse().CopyTo(new ProcessorState()); });
            Assert.Throws<ArgumentException>(delegate { new ProcessorState().CopyTo(Request()); });
        }
    }
}
