// Stand-in for the service runtime, which no registry serves: the base of every service, which
// binds its handlers, runs them one at a time and sends its notifications, and the subscription
// manager that holds its subscribers. Written from the calls this project makes.
namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Hosting;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.SubscriptionManager;
    using W3C.Soap;

    /// <summary>
    /// What a service runs on.
    /// </summary>
    public class ServiceEnvironment
    {
        DispatcherQueue _taskQueue;

        internal ServiceEnvironment(DispatcherQueue taskQueue)
        {
            _taskQueue = taskQueue;
        }

        public DispatcherQueue TaskQueue
        {
            get { return _taskQueue; }
        }
    }

    /// <summary>
    /// Base of a service: Start binds each [ServiceHandler] method to the port of its parameter's
    /// type in the [ServicePort] field, and answers Lookup and Drop where the service does not.
    /// </summary>
    public class DsspServiceBase
    {
        DsspHost _host;
        ServiceInfoType _info;
        ServiceEnvironment _environment;
        PortSet _mainPort;
        List<ReceiveTask> _receives = new List<ReceiveTask>();

        /// <summary>
        /// Every handler of the service runs under this lock, so an Exclusive one never runs
        /// beside another.
        /// </summary>
        object _gate = new object();

        public DsspServiceBase(DsspServiceCreationPort creationPort)
        {
            _host = creationPort.Host;
            _info = creationPort.Info;
            _environment = new ServiceEnvironment(_host.TaskQueue);
        }

        public ServiceEnvironment Environment
        {
            get { return _environment; }
        }

        internal ServiceInfoType Info
        {
            get { return _info; }
        }

        internal PortSet MainPort
        {
            get { return _mainPort; }
        }

        /// <summary>
        /// The first field of the type that carries the attribute, or null.
        /// </summary>
        internal static FieldInfo FieldWith(Type type, Type attribute)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsDefined(attribute, false))
                    return field;
            }
            return null;
        }

        /// <summary>
        /// Sets up the partners the service always creates, then starts it.
        /// </summary>
        internal void StartService()
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                PartnerAttribute partner = (PartnerAttribute)Attribute.GetCustomAttribute(field, typeof(PartnerAttribute));
                if (partner == null || partner.CreationPolicy != PartnerCreationPolicy.CreateAlways)
                    continue;
                if (field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(field.FieldType));
                _info.PartnerList.Add(new PartnerType(partner.Name, partner.Contract));
            }
            Start();
        }

        protected virtual void Start()
        {
            _mainPort = (PortSet)FieldWith(GetType(), typeof(ServicePortAttribute)).GetValue(this);
            List<Type> handled = new List<Type>();
            foreach (MethodInfo method in GetType().GetMethods())
            {
                if (!method.IsDefined(typeof(ServiceHandlerAttribute), true))
                    continue;
                MethodInfo handler = method;
                Type operation = handler.GetParameters()[0].ParameterType;
                handled.Add(operation);
                Bind(operation, delegate(object message)
                {
                    Run((IEnumerator<ITask>)handler.Invoke(this, new object[] { message }));
                });
            }
            if (!handled.Contains(typeof(DsspDefaultLookup)))
                Bind(typeof(DsspDefaultLookup), delegate(object message) { DefaultLookup((DsspDefaultLookup)message); });
            if (!handled.Contains(typeof(DsspDefaultDrop)))
                Bind(typeof(DsspDefaultDrop), delegate(object message) { DefaultDrop((DsspDefaultDrop)message); });
        }

        void Bind(Type operation, Handler<object> handler)
        {
            IReceivable port = (IReceivable)_mainPort[operation];
            if (port == null)
                return;
            ReceiveTask receive = new ReceiveTask(true, new IReceivable[] { port }, new Handler<object>[] { handler });
            _receives.Add(receive);
            receive.Arm(Locked(null));
        }

        /// <summary>
        /// Runs a handler on the task queue under the service's lock, then the rest of the
        /// iterator it belongs to, if any.
        /// </summary>
        Handler<System.Action> Locked(IEnumerator<ITask> steps)
        {
            return delegate(System.Action handler)
            {
                _environment.TaskQueue.Enqueue(delegate
                {
                    lock (_gate)
                    {
                        handler();
                        if (steps != null)
                            Run(steps);
                    }
                });
            };
        }

        /// <summary>
        /// Runs an iterator handler to its next yielded task, which resumes it when its message
        /// arrives.
        /// </summary>
        void Run(IEnumerator<ITask> steps)
        {
            if (steps.MoveNext())
                steps.Current.Arm(Locked(steps));
        }

        void DefaultLookup(DsspDefaultLookup lookup)
        {
            LookupResponse response = new LookupResponse();
            response.Contract = _info.Contract;
            response.Service = _info.Service;
            response.PartnerList = _info.PartnerList;
            lookup.ResponsePort.Post(response);
        }

        void DefaultDrop(DsspDefaultDrop drop)
        {
            drop.ResponsePort.Post(new DefaultDropResponseType());
            Stop();
        }

        /// <summary>
        /// Ends every handler binding and frees the service's path.
        /// </summary>
        internal void Stop()
        {
            foreach (ReceiveTask receive in _receives)
                receive.Close();
            _host.Remove(this);
        }

        /// <summary>
        /// Sends a T carrying the body (or the body of the operation given) to every subscriber.
        /// </summary>
        protected void SendNotification<T>(SubscriptionManagerPort subMgr, object notification) where T : DsspOperation, new()
        {
            foreach (string subscriber in subMgr.Subscribers)
                SendNotification<T>(subMgr, subscriber, notification);
        }

        protected void SendNotification<T>(SubscriptionManagerPort subMgr, string subscriber, object body) where T : DsspOperation, new()
        {
            DsspOperation operation = body as DsspOperation;
            T notification = new T();
            notification.BodyObject = operation == null ? body : operation.BodyObject;
            _host.Notify(subscriber, notification);
        }

        /// <summary>
        /// Enters the request's subscriber and answers the caller; the returned port tells the
        /// service whether that worked.
        /// </summary>
        protected PortSet<SuccessResult, Exception> SubscribeHelper(SubscriptionManagerPort subMgr, SubscribeRequestType request, DsspResponsePort<SubscribeResponseType> responsePort)
        {
            PortSet<SuccessResult, Exception> result = new PortSet<SuccessResult, Exception>();
            if (string.IsNullOrEmpty(request.Subscriber))
            {
                responsePort.Post(new Fault("The subscription names no subscriber to send notifications to."));
                result.Post(new ArgumentException("No subscriber"));
                return result;
            }
            subMgr.Add(request.Subscriber);
            responsePort.Post(new SubscribeResponseType());
            result.Post(new SuccessResult());
            return result;
        }

        protected void LogError(string category, string message, Fault fault)
        {
            Console.Error.WriteLine("{0}: {1}", message, fault);
        }
    }
}

namespace Microsoft.Dss.Services.SubscriptionManager
{
    using System.Collections.Generic;

    /// <summary>
    /// The subscribers of one service, by address.
    /// </summary>
    public class SubscriptionManagerPort
    {
        List<string> _subscribers = new List<string>();

        internal void Add(string subscriber)
        {
            lock (_subscribers)
            {
                if (!_subscribers.Contains(subscriber))
                    _subscribers.Add(subscriber);
            }
        }

        internal List<string> Subscribers
        {
            get { lock (_subscribers) return new List<string>(_subscribers); }
        }
    }
}
