// Stand-in for the service runtime, which no registry serves: the host that loads and runs the
// services. It runs the constructor, keeps the running services by address, binds a caller's proxy
// port set to a service, carrying messages, replies and notifications across by name, shows a
// service's state to an HTTP GET of its address, and shuts them all down. Written from the calls
// this project makes.
namespace Microsoft.Dss.Hosting
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Serialization;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Core.DsspHttp;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.Constructor;
    using W3C.Soap;
    using ServiceBase = Microsoft.Dss.ServiceModel.DsspServiceBase.DsspServiceBase;

    /// <summary>
    /// Runs services in this process.
    /// </summary>
    public class DsspHost : IDisposable
    {
        static Dictionary<Type, XmlSerializer> _serializers = new Dictionary<Type, XmlSerializer>();

        DispatcherQueue _taskQueue = new DispatcherQueue();
        ConstructorPort _constructorPort = new ConstructorPort();
        Dictionary<string, ServiceBase> _services = new Dictionary<string, ServiceBase>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Notification ports of proxy subscriptions by the subscriber address given to the
        /// service, each with a proxy type that tells the namespace of its message types.
        /// </summary>
        Dictionary<string, KeyValuePair<IPort, Type>> _subscribers = new Dictionary<string, KeyValuePair<IPort, Type>>();

        List<ReceiveTask> _receives = new List<ReceiveTask>();
        HttpListener _http;

        /// <summary>
        /// Starts the dispatcher and the constructor, with no HTTP.
        /// </summary>
        public DsspHost() : this(0)
        {
        }

        /// <summary>
        /// Starts the dispatcher and the constructor, and serves HTTP on the port on localhost
        /// unless it is 0.
        /// </summary>
        public DsspHost(int httpPort)
        {
            Listen(new ReceiveTask(true, new IReceivable[] { _constructorPort },
                new Handler<object>[] { delegate(object create) { Create((Create)create); } }));
            if (httpPort == 0)
                return;
            _http = new HttpListener();
            _http.Prefixes.Add("http://localhost:" + httpPort + "/");
            _http.Start();
            Thread server = new Thread(Serve);
            server.IsBackground = true;
            server.Start();
        }

        /// <summary>
        /// Answers each GET whose path is a running service's address with the state its HttpGet
        /// replies, as XML; another path gets 404, a Fault 500.
        /// </summary>
        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                HttpListenerResponse response = context.Response;
                ServiceBase service = Find(context.Request.Url.AbsolutePath);
                if (service == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    HttpGet get = new HttpGet(new HttpGetRequestType());
                    service.MainPort.PostUnknownType(get);
                    HttpResponseType reply = Receive(get.ResponsePort) as HttpResponseType;
                    if (reply == null)
                    {
                        response.StatusCode = 500;
                    }
                    else
                    {
                        response.ContentType = "text/xml";
                        new XmlSerializer(reply.Body.GetType()).Serialize(response.OutputStream, reply.Body);
                    }
                }
                response.Close();
            }
        }

        public ConstructorPort ConstructorPort
        {
            get { return _constructorPort; }
        }

        internal DispatcherQueue TaskQueue
        {
            get { return _taskQueue; }
        }

        /// <summary>
        /// Arms a persistent receive until the host shuts down.
        /// </summary>
        void Listen(ReceiveTask receive)
        {
            lock (_receives)
                _receives.Add(receive);
            receive.Arm(Dispatch);
        }

        void Dispatch(System.Action handler)
        {
            _taskQueue.Enqueue(handler);
        }

        /// <summary>
        /// Creates the service whose [Contract] is the one asked for, found among the assemblies
        /// beside the program, and answers with its address.
        /// </summary>
        void Create(Create create)
        {
            Type type = FindService(create.Body.Contract);
            if (type == null)
            {
                create.ResponsePort.Post(new Fault("No service implements " + create.Body.Contract));
                return;
            }
            ServicePortAttribute servicePort = (ServicePortAttribute)Attribute.GetCustomAttribute(
                ServiceBase.FieldWith(type, typeof(ServicePortAttribute)), typeof(ServicePortAttribute));
            ServiceInfoType info = new ServiceInfoType(create.Body.Contract, servicePort.Path);
            info.PartnerList = create.Body.PartnerList == null ? new List<PartnerType>() : new List<PartnerType>(create.Body.PartnerList);
            lock (_services)
            {
                if (_services.ContainsKey(info.Service))
                {
                    if (!servicePort.AllowMultipleInstances)
                    {
                        create.ResponsePort.Post(new Fault("A service already runs at " + info.Service));
                        return;
                    }
                    info.Service += "/" + Guid.NewGuid();
                }
                ServiceBase service = (ServiceBase)Activator.CreateInstance(type, new DsspServiceCreationPort(this, info));
                service.StartService();
                _services.Add(info.Service, service);
            }
            create.ResponsePort.Post(new CreateResponse(info.Service));
        }

        static Type FindService(string contract)
        {
            string runtime = typeof(DsspHost).Assembly.GetName().Name;
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                if (!Array.Exists(assembly.GetReferencedAssemblies(), delegate(AssemblyName name) { return name.Name == runtime; }))
                    continue;
                foreach (Type type in assembly.GetTypes())
                {
                    ContractAttribute attribute = (ContractAttribute)Attribute.GetCustomAttribute(type, typeof(ContractAttribute));
                    if (attribute != null && attribute.Identifier == contract && typeof(ServiceBase).IsAssignableFrom(type))
                        return type;
                }
            }
            return null;
        }

        ServiceBase Find(string address)
        {
            ServiceBase service;
            lock (_services)
                _services.TryGetValue(address, out service);
            return service;
        }

        internal void Remove(ServiceBase service)
        {
            lock (_services)
                _services.Remove(service.Info.Service);
        }

        /// <summary>
        /// Binds a proxy port set to the service at the address: each message posted on it reaches
        /// the service as the operation of the same name, and its reply comes back.
        /// </summary>
        public void Bind(PortSet proxy, string address)
        {
            Type near = proxy.GetType();
            Listen(ReceiveTask.OnAny(proxy, true, delegate(object message) { Forward(near, address, (DsspOperation)message); }));
        }

        void Forward(Type near, string address, DsspOperation message)
        {
            ServiceBase service = Find(address);
            Type type = service == null ? null : service.MainPort.TypeNamed(message.GetType().Name);
            if (type == null)
            {
                message.ResponsePortSet.PostUnknownType(new Fault("No service at " + address + " takes " + message.GetType().Name));
                return;
            }
            DsspOperation operation = (DsspOperation)Activator.CreateInstance(type);
            operation.BodyObject = Translate(message.BodyObject, type);
            if (message.NotificationPortObject != null)
            {
                string subscriber = "/notifications/" + Guid.NewGuid();
                lock (_subscribers)
                    _subscribers.Add(subscriber, new KeyValuePair<IPort, Type>(message.NotificationPortObject, near));
                ((SubscribeRequestType)operation.BodyObject).Subscriber = subscriber;
            }
            ReceiveTask.OnAny(operation.ResponsePortSet, false, delegate(object reply)
            {
                message.ResponsePortSet.PostUnknownType(Translate(reply, near));
            }).Arm(Dispatch);
            service.MainPort.PostUnknownType(operation);
        }

        /// <summary>
        /// Sends a service's notification to the subscriber's port as the operation of the same
        /// name in the subscriber's namespace.
        /// </summary>
        internal void Notify(string subscriber, DsspOperation notification)
        {
            KeyValuePair<IPort, Type> port;
            lock (_subscribers)
            {
                if (!_subscribers.TryGetValue(subscriber, out port))
                    return;
            }
            DsspOperation operation = (DsspOperation)Activator.CreateInstance(Near(port.Value, notification.GetType()));
            operation.BodyObject = Translate(notification.BodyObject, port.Value);
            port.Key.PostUnknownType(operation);
        }

        /// <summary>
        /// The type of the same name in the namespace of near, else the type itself.
        /// </summary>
        static Type Near(Type near, Type type)
        {
            Type found = near.Assembly.GetType(near.Namespace + "." + type.Name);
            return found == null ? type : found;
        }

        /// <summary>
        /// Copies a value across to the type of the same name in the namespace of near by XML
        /// serialization; a Fault goes as it is, and an HttpResponseType with its body copied.
        /// </summary>
        static object Translate(object value, Type near)
        {
            if (value == null || value is Fault)
                return value;
            HttpResponseType http = value as HttpResponseType;
            if (http != null)
                return new HttpResponseType(Translate(http.Body, near));
            StringWriter xml = new StringWriter();
            Serializer(value.GetType()).Serialize(xml, value);
            return Serializer(Near(near, value.GetType())).Deserialize(new StringReader(xml.ToString()));
        }

        /// <summary>
        /// One root name and no namespace for every type, so types of the same name and members
        /// read each other's XML.
        /// </summary>
        static XmlSerializer Serializer(Type type)
        {
            lock (_serializers)
            {
                XmlSerializer serializer;
                if (!_serializers.TryGetValue(type, out serializer))
                {
                    XmlAttributes attributes = new XmlAttributes();
                    attributes.XmlRoot = new XmlRootAttribute("Body");
                    XmlAttributeOverrides overrides = new XmlAttributeOverrides();
                    overrides.Add(type, attributes);
                    serializer = new XmlSerializer(type, overrides);
                    _serializers.Add(type, serializer);
                }
                return serializer;
            }
        }

        /// <summary>
        /// Waits for the first message on any port of the set, such as a reply or a notification.
        /// </summary>
        public static object Receive(PortSet portSet)
        {
            object item = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            ReceiveTask receive = ReceiveTask.OnAny(portSet, false, delegate(object message)
            {
                item = message;
                arrived.Set();
            });
            receive.Arm(delegate(System.Action handler) { handler(); });
            if (!arrived.WaitOne(TimeSpan.FromSeconds(10)))
            {
                receive.Close();
                throw new TimeoutException("Nothing arrived on the port");
            }
            return item;
        }

        /// <summary>
        /// Ends every binding and stops every service.
        /// </summary>
        public void Dispose()
        {
            if (_http != null)
                _http.Close();
            lock (_receives)
            {
                foreach (ReceiveTask receive in _receives)
                    receive.Close();
            }
            List<ServiceBase> services;
            lock (_services)
                services = new List<ServiceBase>(_services.Values);
            foreach (ServiceBase service in services)
                service.Stop();
        }
    }
}
