/*
 * Starts a host serving HTTP on a free local port and checks that a GET of a service's address
 * returns its state as XML, and that an unknown path gets 404.
 */
namespace Robotics.Blob.Tests
{
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using Microsoft.Dss.Core.DsspHttp;
    using Microsoft.Dss.Hosting;
    using Robotics.Blob.Processor.Proxy;
    using Xunit;

    /// <summary>
    /// The HTTP view of a service's state.
    /// </summary>
    public class HttpTests
    {
        [Fact]
        public void GetOfTheAddressShowsTheStateAsXml()
        {
            // Port 0 makes the system pick a free port, which is freed again for the host to
            // listen on.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (DsspHost host = new DsspHost(port))
            using (HttpClient client = new HttpClient())
            {
                ProcessorOperations processor = ProcessorTests.Start(host);
                Assert.IsType<ProcessorState>(Assert.IsType<HttpResponseType>(DsspHost.Receive(processor.HttpGet())).Body);

                // The host's address map ignores case, so this path finds the service whatever
                // case its path is registered in.
                HttpResponseMessage state = client.GetAsync("http://localhost:" + port + "/blob/processor").Result;
                Assert.Equal(HttpStatusCode.OK, state.StatusCode);
                Assert.Equal("text/xml", state.Content.Headers.ContentType.MediaType);
                Assert.Contains("<ProcessorState", state.Content.ReadAsStringAsync().Result);
                Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("http://localhost:" + port + "/blob/nothing").Result.StatusCode);
            }
        }
    }
}
