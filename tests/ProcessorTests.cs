/*
 * Runs xUnit tests that drive the Processor service through its proxy inside a DsspHost. Each
 * host-based test opens a host, creates and binds the service with Start, then posts operations
 * and blocks on DsspHost.Receive to check the type and content of each reply. Start must run
 * before any operation is sent, and disposing the host at the end of each using block ends that
 * test's services. The last test reads the contract's service model directly and needs no host.
 */
namespace Robotics.Blob.Tests
{
    using System.Collections.Generic;
    using Microsoft.Dss.Hosting;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.Constructor;
    using Microsoft.Dss.Services.ContractModel;
    using Robotics.Blob.Processor.Proxy;
    using W3C.Soap;
    using Xunit;

    /// <summary>
    /// The Processor's operations through its proxy, as the example host joins them.
    /// </summary>
    public class ProcessorTests
    {
        /// <summary>
        /// Posts a create request to the host's constructor port and fails unless the reply is a
        /// CreateResponse. It then binds a new ProcessorOperations port to the created service, so
        /// later posts on the returned port reach that instance.
        /// </summary>
        internal static ProcessorOperations Start(DsspHost host)
        {
            CreateResponse created = Assert.IsType<CreateResponse>(DsspHost.Receive(Contract.CreateService(host.ConstructorPort)));
            ProcessorOperations processor = new ProcessorOperations();
            host.Bind(processor, created.Service);
            return processor;
        }

        [Fact]
        public void CreateStartsTheProcessorWithAnEmptyState()
        {
            using (DsspHost host = new DsspHost())
            {
                Assert.IsType<ProcessorState>(DsspHost.Receive(Start(host).Get()));
            }
        }

        [Fact]
        public void ASecondCreateIsAnsweredWithAFault()
        {
            using (DsspHost host = new DsspHost())
            {
                Start(host);
                // A second create in the same host is answered with a Fault. Start can therefore
                // run only once per host until the running service is dropped.
                Assert.IsType<Fault>(DsspHost.Receive(Contract.CreateService(host.ConstructorPort)));
            }
        }

        [Fact]
        public void ProcessRepliesWithTheWheelSpeeds()
        {
            using (DsspHost host = new DsspHost())
            {
                ProcessorOperations processor = Start(host);
                processRequest request = new processRequest();
                // The three blob values 3, 7 and 12 are expected to give a LeftSpeed and
                // RightSpeed of 0.
                request.Blobs = new List<int>(new int[] { 3, 7, 12 });
                processResponse speeds = Assert.IsType<processResponse>(DsspHost.Receive(processor.process(request)));
                Assert.Equal(0, speeds.LeftSpeed);
                Assert.Equal(0, speeds.RightSpeed);
                // A null request is still answered with a processResponse rather than a Fault.
                Assert.IsType<processResponse>(DsspHost.Receive(processor.process(null)));
            }
        }

        [Fact]
        public void ReplaceSetsTheStateThatGetReturns()
        {
            using (DsspHost host = new DsspHost())
            {
                ProcessorOperations processor = Start(host);
                Assert.IsType<DefaultReplaceResponseType>(DsspHost.Receive(processor.Replace(new ProcessorState())));
                // Replace accepts null as well, and Get afterwards still returns a ProcessorState.
                Assert.IsType<DefaultReplaceResponseType>(DsspHost.Receive(processor.Replace(null)));
                Assert.IsType<ProcessorState>(DsspHost.Receive(processor.Get()));
            }
        }

        [Fact]
        public void SubscriberGetsTheStateThenEachReplace()
        {
            using (DsspHost host = new DsspHost())
            {
                ProcessorOperations processor = Start(host);
                ProcessorOperations notifications = new ProcessorOperations();
                Assert.IsType<SubscribeResponseType>(DsspHost.Receive(processor.Subscribe(notifications)));
                // Subscribing pushes the current state at once as a Replace on the notification
                // port, before any Replace has been sent.
                Assert.IsType<ProcessorState>(Assert.IsType<Replace>(DsspHost.Receive(notifications)).Body);
                DsspHost.Receive(processor.Replace(new ProcessorState()));
                Assert.IsType<ProcessorState>(Assert.IsType<Replace>(DsspHost.Receive(notifications)).Body);
            }
        }

        [Fact]
        public void SubscribeWithoutANotificationPortIsAnsweredWithAFault()
        {
            using (DsspHost host = new DsspHost())
            {
                // Subscribing with a null notification port is answered with a Fault.
                Assert.IsType<Fault>(DsspHost.Receive(Start(host).Subscribe(null)));
            }
        }

        [Fact]
        public void LookupTellsTheServiceAndDropStopsIt()
        {
            using (DsspHost host = new DsspHost())
            {
                ProcessorOperations processor = Start(host);
                LookupResponse lookup = Assert.IsType<LookupResponse>(DsspHost.Receive(processor.DsspDefaultLookup()));
                Assert.Equal(Contract.Identifier, lookup.Contract);
                Assert.Equal("/Blob/Processor", lookup.Service);
                Assert.IsType<DefaultDropResponseType>(DsspHost.Receive(processor.DsspDefaultDrop()));
                // After the drop, the old port gets a Fault, and a fresh Start in the same host
                // succeeds. So dropping frees the slot that made a second create fault.
                Assert.IsType<Fault>(DsspHost.Receive(processor.Get()));
                Assert.IsType<ProcessorState>(DsspHost.Receive(Start(host).Get()));
            }
        }

        [Fact]
        public void ServiceModelSummarizesEachContractOfTheProxies()
        {
            List<ServiceSummary> summaries = Contract.ServiceModel();
            // Exactly two summaries are expected: one for the Processor contract, which lists the
            // process operation, and one for the Diagram proxy's contract.
            Assert.Equal(2, summaries.Count);
            ServiceSummary processor = summaries.Find(delegate(ServiceSummary s) { return s.Contract == Contract.Identifier; });
            Assert.Contains("process", processor.Operations);
            Assert.Contains(summaries, delegate(ServiceSummary s) { return s.Contract == Robotics.Blob.Diagram.Proxy.Contract.Identifier; });
        }
    }
}
