/*
 * Creates the Diagram service in a fresh host, binds a proxy to its address and checks that
 * Action, Replace and Get each answer with the reply type expected.
 */
namespace Robotics.Blob.Tests
{
    using Microsoft.Dss.Hosting;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.Constructor;
    using Robotics.Blob.Diagram.Proxy;
    using Xunit;

    /// <summary>
    /// The Diagram service through its proxy.
    /// </summary>
    public class DiagramTests
    {
        [Fact]
        public void DiagramAnswersActionAndGetAfterReplace()
        {
            using (DsspHost host = new DsspHost())
            {
                CreateResponse created = Assert.IsType<CreateResponse>(DsspHost.Receive(Contract.CreateService(host.ConstructorPort)));
                // A fresh host runs no service yet, so the address is the bare [ServicePort] path,
                // with no Guid suffix.
                Assert.Equal("/Blob/Diagram", created.Service);
                DiagramOperations diagram = new DiagramOperations();
                host.Bind(diagram, created.Service);
                Assert.IsType<ActionResponse>(DsspHost.Receive(diagram.Action()));
                Assert.IsType<DefaultReplaceResponseType>(DsspHost.Receive(diagram.Replace(new DiagramState())));
                Assert.IsType<DiagramState>(DsspHost.Receive(diagram.Get()));
            }
        }
    }
}
