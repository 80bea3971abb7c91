/*
 * Runs one host on port 50000 that owns both services for the program's lifetime. Each step waits
 * on DsspHost.Receive for its reply before the next, so output appears in call order. The
 * notifications port is subscribed before the Replace so that the Replace can be observed there as
 * well as through its own reply.
 */
namespace BlobHost
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Dss.Hosting;
    using Microsoft.Dss.Services.Constructor;
    using Robotics.Blob.Processor.Proxy;
    using Diagram = Robotics.Blob.Diagram.Proxy;

    /// <summary>
    /// Starts a host, creates the Processor through its proxy and calls each of its operations,
    /// creates the Diagram and posts its Action, then serves their state over HTTP until Enter is
    /// pressed.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            using (DsspHost host = new DsspHost(50000))
            {
                // A reply that is not a CreateResponse becomes null through the as cast, and the
                // program exits with code 1.
                CreateResponse created = DsspHost.Receive(Contract.CreateService(host.ConstructorPort)) as CreateResponse;
                if (created == null)
                {
                    Console.WriteLine("The Processor could not be created");
                    return 1;
                }
                Console.WriteLine("Processor created at " + created.Service);
                ProcessorOperations processor = new ProcessorOperations();
                host.Bind(processor, created.Service);

                ProcessorOperations notifications = new ProcessorOperations();
                Console.WriteLine("Subscribe: " + Show(DsspHost.Receive(processor.Subscribe(notifications))));
                // Reads exactly one message from the notifications port; Show prints a Replace as
                // "Replace with" plus its body's type name.
                Console.WriteLine("Notification: " + Show(DsspHost.Receive(notifications)));

                processRequest request = new processRequest();
                request.Blobs = new List<int>();
                foreach (string arg in args)
                {
                    // Each argument must be an integer, or int.Parse throws; for example, args "3
                    // 5" give Blobs [3, 5], and no args give an empty list.
                    request.Blobs.Add(int.Parse(arg));
                }
                processResponse speeds = (processResponse)DsspHost.Receive(processor.process(request));
                Console.WriteLine("process [{0}]: LeftSpeed {1}, RightSpeed {2}",
                    string.Join(", ", request.Blobs), speeds.LeftSpeed, speeds.RightSpeed);

                Console.WriteLine("Replace: " + Show(DsspHost.Receive(processor.Replace(new ProcessorState()))));
                // Reads the next message queued on the notifications port after the Replace reply
                // has arrived.
                Console.WriteLine("Notification: " + Show(DsspHost.Receive(notifications)));
                Console.WriteLine("Get: " + Show(DsspHost.Receive(processor.Get())));

                CreateResponse diagramCreated = DsspHost.Receive(Diagram.Contract.CreateService(host.ConstructorPort)) as CreateResponse;
                if (diagramCreated == null)
                {
                    Console.WriteLine("The Diagram could not be created");
                    return 1;
                }
                Console.WriteLine("Diagram created at " + diagramCreated.Service);
                Diagram.DiagramOperations diagramPort = new Diagram.DiagramOperations();
                host.Bind(diagramPort, diagramCreated.Service);
                Console.WriteLine("Action: " + Show(DsspHost.Receive(diagramPort.Action())));

                Console.WriteLine("Processor at http://localhost:50000{0}, Diagram at http://localhost:50000{1}; press Enter to stop",
                    created.Service, diagramCreated.Service);
                // Blocking here keeps the host and both services serving HTTP; leaving the using
                // block disposes the host.
                Console.ReadLine();
            }
            return 0;
        }

        /// <summary>
        /// A reply or notification by its type name, a Replace with the type of its body.
        /// </summary>
        static string Show(object item)
        {
            Replace replace = item as Replace;
            if (replace != null)
                return "Replace with " + Show(replace.Body);
            // Anything other than a Replace shows as its bare type name, so a ProcessorState body
            // shows as "ProcessorState".
            return item.GetType().Name;
        }
    }
}
