/*
 * Hosts a DSS service with an empty state that answers Get, HTTP Get, Replace, Subscribe and
 * process requests arriving on a single port set. Requests posted through ProcessorOperations are
 * dispatched by message type to the matching handlers of ProcessorService. Replace swaps the
 * shared _state, and the subscription manager partner relays the change to subscribers. Each
 * process request gets its own ProcessMessageHandler, whose HandlerBase keeps a pending-work
 * count, registered join ports and completion ports. RunHandler answers with a processResponse
 * whose two speeds keep their default of zero.
 */
namespace Robotics.Blob.Processor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core;
    using Microsoft.Dss.Core.DsspHttp;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.ServiceModel.DsspServiceBase;
    using Microsoft.Dss.Services.SubscriptionManager;
    using W3C.Soap;
    using xml = System.Xml;
    using System.ComponentModel.Design;
    using System.Collections;
    using System.Diagnostics;

    /// <summary>
    /// Identifier passed to the Contract attribute on ProcessorService below.
    /// </summary>
    internal static class Contract
    {
        public const string Identifier = "http://schemas.tempuri.org/2007/10/blob/processor.html";
    }

    [DisplayName("BlobProcessor")]
    [Description("A user defined activity.")]
    [Contract(Contract.Identifier)]
    public class ProcessorService : DsspServiceBase
    {
        /// <summary>
        /// Optional, so the service may start with no state supplied; Start then fills in an empty
        /// ProcessorState.
        /// </summary>
        [InitialStatePartner(Optional = true)]
        ProcessorState _state;

        /// <summary>
        /// Requests to the service arrive on this port set, and only one instance of the service
        /// may be created at this path.
        /// </summary>
        [ServicePort("/Blob/Processor", AllowMultipleInstances=false)]
        ProcessorOperations _mainPort = new ProcessorOperations();

        /// <summary>
        /// Subscription manager created with the service; the Replace and Subscribe handlers and
        /// HandlerBase.SendNotification all send notifications through it.
        /// </summary>
        [Partner("SubMgr", 
            Contract = "http://schemas.microsoft.com/xw/2005/01/subscriptionmanager.html",
            CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        SubscriptionManagerPort _subMgr = new SubscriptionManagerPort();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="creationPort"></param>
        public ProcessorService(DsspServiceCreationPort creationPort) : 
                base(creationPort)
        {
        }

        /// <summary>
        /// Service Start
        /// </summary>
        protected override void Start()
        {
            // A null state means no initial state was supplied, and without this Get would answer
            // with null.
            if (_state == null)
            {
                _state = new ProcessorState();
            }

            // Listen on the main port for requests and call the appropriate handler.
            base.Start();
        }

        /// <summary>
        /// Get Handler
        /// </summary>
        /// <param name="get"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            // Concurrent handler that reads _state without a lock, because Replace, its only
            // writer, runs exclusively.
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// HTTP Get Handler
        /// </summary>
        /// <param name="httpGet"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            // Wraps the same state object, so the HTTP reply carries what Get returns.
            httpGet.ResponsePort.Post(new HttpResponseType(_state));
            yield break;
        }

        /// <summary>
        /// Replace Handler
        /// </summary>
        /// <param name="replace"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> ReplaceHandler(Replace replace)
        { 
            // The state is swapped before the reply and the notification, so any Get handled
            // afterwards and every subscriber see the new body.
            _state = replace.Body;
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            // Subscribers receive the Replace message itself as the notification.
            SendNotification<Replace>(_subMgr, replace);
            yield break;
        }

        /// <summary>
        /// Subscribe Handler
        /// </summary>
        /// <param name="subscribe"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            // Kept in a local so the success delegate below can still name the subscriber after
            // the handler yields.
            SubscribeRequestType request = subscribe.Body;
            // SubscribeHelper registers the subscriber and answers the response port; the choice
            // then waits for either its success or its exception.
            yield return Arbiter.Choice(
                SubscribeHelper(_subMgr, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    // On success only the new subscriber is sent the current state as a Replace,
                    // so it starts from the same state as the others.
                    SendNotification<Replace>(_subMgr, request.Subscriber, _state);
                },
                delegate(Exception e) { }
            );
        }

        /// <summary>
        /// Process Message Handler
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> processHandler( process message )
        {
            // A fresh handler for each message keeps per-request fields such as the response port
            // apart from concurrent process requests.
            ProcessMessageHandler handler = new ProcessMessageHandler(this, base.Environment.TaskQueue);
            // Returns the handler's iterator, so the steps of RunHandler run as the steps of this
            // service handler.
            return handler.RunHandler(message.Body, message.ResponsePort);
        }

        /// <summary>
        /// Base for per-request handlers: it counts outstanding work, discounts items parked in
        /// joins, and signals the Complete and shutdown ports when the work runs out.
        /// </summary>
        private class HandlerBase : CcrServiceBase
        {
            ProcessorService _service;
            /// <summary>
            /// Outstanding work items; changed only through Interlocked, so concurrent tasks can
            /// adjust it without losing updates.
            /// </summary>
            int _count;
            bool _stateChanged;
            /// <summary>
            /// _complete is exposed to callers through Complete, while _shutdown is consumed by
            /// WaitUntilComplete.
            /// </summary>
            Port<EmptyValue> _complete;
            Port<EmptyValue> _shutdown;

            /// <summary>
            /// Port arrays of the joins added by RegisterJoin; each array can contribute to the
            /// discount that Decrement computes.
            /// </summary>
            List<Port<object>[]> _joins;

            public HandlerBase(ProcessorService service, DispatcherQueue queue) : base(queue)
            {
                _service = service;
                _complete = new Port<EmptyValue>();
                _shutdown = new Port<EmptyValue>();
                _joins = new List<Port<object>[]>();
            }

            protected ProcessorState State
            {
                // Reads the service field on each access, so a Replace made while a handler runs
                // is visible to later reads.
                get { return _service._state; }
            }

            public bool StateChanged
            {
                get { return _stateChanged; }
                set { _stateChanged = value; }
            }

            public Port<EmptyValue> Complete
            {
                get { return _complete; }
            }

            protected void Increment()
            {
                System.Threading.Interlocked.Increment(ref _count);
            }

            /// <summary>
            /// Posts to both completion ports once the count falls to or below the items still held
            /// by joins whose every port is filled, so one handler run can signal twice if later
            /// decrements also stay at or below that figure.
            /// </summary>
            protected void Decrement()
            {
                int discount = 0;
                foreach (Port<object>[] ports in _joins)
                {
                    // join operations hold pending items, these must be discounted in the Decrement
                    // if all the ports have at least one item waiting
                    bool countDiscount = true;
                    int pendingCount = 0;
                    foreach (Port<object> p in ports)
                    {
                        // A port with no items means the join cannot fire yet, so the items
                        // waiting on its other ports still count as work.
                        if (p.ItemCount != 0)
                            pendingCount += p.ItemCount;
                        else
                            countDiscount = false;
                    }
                    if (countDiscount)
                        discount += pendingCount;
                }

                // Example: count 3, one join with two ports holding 1 item each gives discount 2,
                // so the decrement to 2 signals; with 1 and 0 items the discount is 0.
                if (System.Threading.Interlocked.Decrement(ref _count) <= discount)
                {
                    _shutdown.Post(EmptyValue.SharedInstance);
                    _complete.Post(EmptyValue.SharedInstance);
                }
            }

            protected void Decrement(int count)
            {
                // Each call recomputes the discount from the join ports; a count of zero or less
                // does nothing.
                for (int i = 0; i < count; i++)
                    Decrement();
            }

            protected void RegisterJoin(Port<object>[] join)
            {
                // Duplicates are not checked, so registering the same array twice doubles its
                // share of the discount.
                _joins.Add(join);
            }

            protected ITask WaitUntilComplete()
            {
                // With persist false the receive fires once, on the first shutdown post; a second
                // signal stays queued in the port.
                return Arbiter.Receive(false,
                    _shutdown,
                    NullDelegate);
            }

            protected static void NullDelegate(EmptyValue token)
            {
            }

            protected void SendNotification<T>(object notification) where T : DsspOperation, new()
            {
                // Publishes through the owning service's subscription manager, so every subscriber
                // of the service gets the notification.
                _service.SendNotification<T>(_service._subMgr, notification);
            }

            protected void FaultHandler(Fault fault, string msg)
            {
                // Logs the message together with the fault through the owning service's logger.
                _service.LogError(null, msg, fault);
            }

            protected static string Stringize(object obj)
            {
                // Null becomes the empty string instead of throwing.
                if (obj == null)
                    return string.Empty;
                return obj.ToString();
            }

            /// <summary>
            /// ListAdd, ListConcat, ListRemove, ListReverse and ListSort copy their input and
            /// change only the copy, so the caller's list is left unchanged; ListAdd on [1, 2] with
            /// 3 returns [1, 2, 3] while [1, 2] stays as it was.
            /// </summary>
            protected List<T> ListAdd<T>(List<T> list, T item)
            {
                List<T> result = new List<T>(list);
                result.Add(item);
                return result;
            }

            protected List<T> ListConcat<T>(List<T> head, List<T> tail)
            {
                List<T> result = new List<T>(head);
                result.AddRange(tail);
                return result;
            }

            protected int ListIndex<T>(List<T> list, T item)
            {
                // Returns -1 when the item is absent, comparing with the default equality
                // comparer.
                return list.IndexOf(item);
            }

            protected List<T> ListRemove<T>(List<T> list, int index)
            {
                List<T> result = new List<T>(list);
                // Throws ArgumentOutOfRangeException when index is negative or not below the
                // count.
                result.RemoveAt(index);
                return result;
            }

            protected List<T> ListReverse<T>(List<T> list)
            {
                List<T> result = new List<T>(list);
                result.Reverse();
                return result;
            }

            protected List<T> ListSort<T>(List<T> list)
            {
                List<T> result = new List<T>(list);
                // Uses the default comparer, so the elements must be comparable or Sort throws
                // InvalidOperationException.
                result.Sort();
                return result;
            }
        }

        /// <summary>
        /// the class that handles the process message
        /// and replies with a set of speeds for the motors to use
        /// </summary>
        private class ProcessMessageHandler : HandlerBase
        {
            /// <summary>
            /// Set by RunHandler; each handler instance serves a single request.
            /// </summary>
            DsspResponsePort<processResponse> _responsePort;
            
            public ProcessMessageHandler(ProcessorService service, DispatcherQueue queue) : base(service, queue)
            {
            }

            /// <summary>
            /// Replies at once with a new processResponse whose speeds are both zero, then signals
            /// Complete; the Blobs in the message do not affect the reply.
            /// </summary>
            public IEnumerator<ITask> RunHandler(processRequest message, DsspResponsePort<processResponse> responsePort)
            {
                _responsePort = responsePort;
                processResponse msg = new processResponse();
                _responsePort.Post(msg);
                // Posts to Complete directly; nothing here goes through Increment or Decrement, so
                // the count stays at zero.
                Complete.Post(EmptyValue.SharedInstance);
                yield break;
            }
        }
    }

    /// <summary>
    /// Processor Service State
    /// </summary>
    [DataContract]
    public class ProcessorState
    {
    }

    /// <summary>
    /// Input port structure
    /// </summary>
    [DataContract]
    public class processRequest
    {

        /// <summary>
        /// Null until set; carried over the wire through the Blobs data member.
        /// </summary>
        List<int> _blobs;

        [DataMember]
        public List<int> Blobs
        {
            get { return _blobs; }
            set { _blobs = value; }
        }
    }

    /// <summary>
    /// Output port structure
    /// This is a set of speeds for left and right wheels
    /// </summary>
    [DataContract]
    public class processResponse
    {

        /// <summary>
        /// Both speeds stay at 0.0 until they are set.
        /// </summary>
        double _leftSpeed;
        double _rightSpeed;
        
        /// <summary>
        /// speed for left motor
        /// </summary>
        [DataMember]
        public double LeftSpeed
        {
            get { return _leftSpeed; }
            set { _leftSpeed = value; }
        }

        /// <summary>
        /// speed for right motor
        /// </summary>
        [DataMember]
        public double RightSpeed
        {
            get { return _rightSpeed; }
            set { _rightSpeed = value; }
        }
    }

    /// <summary>
    /// Processor Operations Port
    /// </summary>
    public class ProcessorOperations : PortSet
    {
        /// <summary>
        /// The Type array lists every message type the service accepts, giving the port set one
        /// port for each.
        /// </summary>
        public ProcessorOperations() : base(new Type[] {
            typeof(DsspDefaultLookup), 
            typeof(DsspDefaultDrop), 
            typeof(HttpGet), 
            typeof(process), 
            typeof(Get), 
            typeof(Replace), 
            typeof(Subscribe) })
        {
        }

        /// <summary>
        /// Each implicit conversion hands back the typed port inside the set, or null for a null
        /// set, so the set can be passed where a single port is expected.
        /// </summary>
        public static implicit operator Port<DsspDefaultLookup>(ProcessorOperations portSet)
        {
            if (portSet == null)
                return null;
            return (Port<DsspDefaultLookup>)portSet[typeof(DsspDefaultLookup)];
        }

        public void Post(DsspDefaultLookup msg)
        {
            // PostUnknownType selects the port by the runtime type of the message.
            base.PostUnknownType(msg);
        }

        public static implicit operator Port<DsspDefaultDrop>(ProcessorOperations portSet)
        {
            if (portSet == null)
                return null;
            return (Port<DsspDefaultDrop>)portSet[typeof(DsspDefaultDrop)];
        }

        public void Post(DsspDefaultDrop msg)
        {
            base.PostUnknownType(msg);
        }

        public static implicit operator Port<Get>(ProcessorOperations portSet)
        {
            if (portSet == null)
                return null;
            return (Port<Get>)portSet[typeof(Get)];
        }

        public void Post(Get msg)
        {
            base.PostUnknownType(msg);
        }

        public static implicit operator Port<Replace>(ProcessorOperations portSet)
        {
            if (portSet == null)
                return null;
            return (Port<Replace>)portSet[typeof(Replace)];
        }

        public void Post(Replace msg)
        {
            base.PostUnknownType(msg);
        }

        public static implicit operator Port<Subscribe>(ProcessorOperations portSet)
        {
            if (portSet == null)
                return null;
            return (Port<Subscribe>)portSet[typeof(Subscribe)];
        }

        public void Post(Subscribe msg)
        {
            base.PostUnknownType(msg);
        }

        public static implicit operator Port<process>(ProcessorOperations portSet)
        {
            if (portSet == null)
                return null;
            return (Port<process>)portSet[typeof(process)];
        }

        public void Post(process msg)
        {
            base.PostUnknownType(msg);
        }

        /// <summary>
        /// Wraps body in a process operation, posts it, and returns the response port on which the
        /// caller waits for a processResponse or a Fault.
        /// </summary>
        public DsspResponsePort<processResponse> process(processRequest body)
        {
            process op = new process();
            op.Body = body;
            Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// Sets only the notification port on the operation before posting it.
        /// </summary>
        public DsspResponsePort<SubscribeResponseType> Subscribe(IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            op.NotificationPort = notificationPort;
            Post(op);
            return op.ResponsePort;
        }
    }

    /// <summary>
    /// Processor Get Operation
    /// </summary>
    [Description("Retrieves the current state of the service")]
    public class Get : Get<GetRequestType, DsspResponsePort<ProcessorState>>
    {
        
    }

    /// <summary>
    /// Processor Replace Operation
    /// </summary>
    [Description("Sets the current state of the service.\nThis is raised as an event whenever the state changes.")]
    public class Replace : Replace<ProcessorState, DsspResponsePort<DefaultReplaceResponseType>>
    {
        
    }

    /// <summary>
    /// Processor Subscribe Operation
    /// </summary>
    public class Subscribe : Subscribe<SubscribeRequestType, DsspResponsePort<SubscribeResponseType>>
    {
    }

    /// <summary>
    /// Processor Process Operation
    /// </summary>
    public class process : Submit<processRequest, DsspResponsePort<processResponse>>
    {
    }
}
