// Stand-in for the service runtime, which no registry serves: its faults, attributes and the
// messages of its service protocol. Written from the calls this project makes.
namespace W3C.Soap
{
    /// <summary>
    /// The reply that tells an operation failed.
    /// </summary>
    public class Fault
    {
        string _reason;

        public Fault(string reason)
        {
            _reason = reason;
        }

        public override string ToString()
        {
            return "Fault: " + _reason;
        }
    }
}

namespace Microsoft.Dss.Core
{
    /// <summary>
    /// A message type that copies and serializes itself.
    /// </summary>
    public interface IDssSerializable
    {
        void CopyTo(IDssSerializable target);
        void Serialize(System.IO.BinaryWriter writer);
        object Deserialize(System.IO.BinaryReader reader);
    }
}

namespace Microsoft.Dss.Core.Attributes
{
    using System;

    /// <summary>
    /// Marks a type that is sent in messages.
    /// </summary>
    public class DataContractAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a member that is sent in messages.
    /// </summary>
    public class DataMemberAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the contract a service implements; the constructor finds services by it.
    /// </summary>
    public class ContractAttribute : Attribute
    {
        string _identifier;

        public ContractAttribute(string identifier)
        {
            _identifier = identifier;
        }

        public string Identifier
        {
            get { return _identifier; }
        }
    }

    /// <summary>
    /// Marks a service's operations port and the path the service is reached at.
    /// </summary>
    public class ServicePortAttribute : Attribute
    {
        string _path;
        bool _allowMultipleInstances;

        public ServicePortAttribute()
        {
        }

        public ServicePortAttribute(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
        }

        public bool AllowMultipleInstances
        {
            get { return _allowMultipleInstances; }
            set { _allowMultipleInstances = value; }
        }
    }

    public enum PartnerCreationPolicy
    {
        CreateAlways
    }

    /// <summary>
    /// Marks a field that holds a partner service.
    /// </summary>
    public class PartnerAttribute : Attribute
    {
        string _name;
        string _contract;
        PartnerCreationPolicy _creationPolicy;

        public PartnerAttribute(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Contract
        {
            get { return _contract; }
            set { _contract = value; }
        }

        public PartnerCreationPolicy CreationPolicy
        {
            get { return _creationPolicy; }
            set { _creationPolicy = value; }
        }
    }

    /// <summary>
    /// Marks the field that may be given the service's initial state.
    /// </summary>
    public class InitialStatePartnerAttribute : Attribute
    {
        bool _optional;

        public bool Optional
        {
            get { return _optional; }
            set { _optional = value; }
        }
    }

    public enum ServiceHandlerBehavior
    {
        Concurrent,
        Exclusive
    }

    /// <summary>
    /// Marks a method that handles the operation type of its parameter. Every handler of a service
    /// runs alone under the service's lock, so Exclusive and Concurrent ones are run alike.
    /// </summary>
    public class ServiceHandlerAttribute : Attribute
    {
        public ServiceHandlerAttribute(ServiceHandlerBehavior behavior)
        {
        }
    }
}

namespace Microsoft.Dss.Core.DsspHttp
{
    using Microsoft.Dss.ServiceModel.Dssp;

    public class HttpGetRequestType
    {
    }

    /// <summary>
    /// The answer to an HTTP GET: the body to show.
    /// </summary>
    public class HttpResponseType
    {
        object _body;

        public HttpResponseType(object body)
        {
            _body = body;
        }

        public object Body
        {
            get { return _body; }
        }
    }

    public class HttpGet : DsspOperation<HttpGetRequestType, DsspResponsePort<HttpResponseType>>
    {
        public HttpGet()
        {
        }

        public HttpGet(HttpGetRequestType body) : base(body)
        {
        }
    }
}

namespace Microsoft.Dss.ServiceModel.Dssp
{
    using System.Collections.Generic;
    using Microsoft.Ccr.Core;
    using W3C.Soap;

    /// <summary>
    /// A message to a service: a body and the port its reply goes to.
    /// </summary>
    public abstract class DsspOperation
    {
        internal abstract object BodyObject { get; set; }

        internal abstract PortSet ResponsePortSet { get; }

        /// <summary>
        /// Where notifications go; only a Subscribe has one.
        /// </summary>
        internal virtual IPort NotificationPortObject
        {
            get { return null; }
        }
    }

    public class DsspOperation<TBody, TResponse> : DsspOperation where TResponse : PortSet, new()
    {
        TBody _body;
        TResponse _responsePort;

        public DsspOperation() : this(default(TBody), new TResponse())
        {
        }

        public DsspOperation(TBody body) : this(body, new TResponse())
        {
        }

        public DsspOperation(TBody body, TResponse responsePort)
        {
            _body = body;
            _responsePort = responsePort;
        }

        public TBody Body
        {
            get { return _body; }
            set { _body = value; }
        }

        public TResponse ResponsePort
        {
            get { return _responsePort; }
        }

        internal override object BodyObject
        {
            get { return _body; }
            set { _body = (TBody)value; }
        }

        internal override PortSet ResponsePortSet
        {
            get { return _responsePort; }
        }
    }

    public class Get<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : PortSet, new()
    {
        public Get()
        {
        }

        public Get(TBody body) : base(body)
        {
        }

        public Get(TBody body, TResponse responsePort) : base(body, responsePort)
        {
        }
    }

    public class Replace<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : PortSet, new()
    {
        public Replace()
        {
        }

        public Replace(TBody body) : base(body)
        {
        }

        public Replace(TBody body, TResponse responsePort) : base(body, responsePort)
        {
        }
    }

    public class Submit<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : PortSet, new()
    {
        public Submit()
        {
        }

        public Submit(TBody body) : base(body)
        {
        }

        public Submit(TBody body, TResponse responsePort) : base(body, responsePort)
        {
        }
    }

    public class Subscribe<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : PortSet, new()
    {
        IPort _notificationPort;

        public Subscribe()
        {
        }

        public Subscribe(TBody body) : base(body)
        {
        }

        public Subscribe(TBody body, TResponse responsePort) : base(body, responsePort)
        {
        }

        public IPort NotificationPort
        {
            get { return _notificationPort; }
            set { _notificationPort = value; }
        }

        internal override IPort NotificationPortObject
        {
            get { return _notificationPort; }
        }
    }

    /// <summary>
    /// The reply port of an operation: its response or a Fault.
    /// </summary>
    public class DsspResponsePort<T> : PortSet<T, Fault>
    {
    }

    public class GetRequestType
    {
    }

    public class DefaultReplaceResponseType
    {
        public static readonly DefaultReplaceResponseType Instance = new DefaultReplaceResponseType();
    }

    public class SubscribeRequestType
    {
        string _subscriber;

        /// <summary>
        /// The address notifications are sent to.
        /// </summary>
        public string Subscriber
        {
            get { return _subscriber; }
            set { _subscriber = value; }
        }
    }

    public class SubscribeResponseType
    {
    }

    public class LookupRequestType
    {
    }

    /// <summary>
    /// What a service is: its contract, its address and its partners.
    /// </summary>
    public class LookupResponse : ServiceInfoType
    {
    }

    public class DsspDefaultLookup : DsspOperation<LookupRequestType, DsspResponsePort<LookupResponse>>
    {
        public DsspDefaultLookup()
        {
        }

        public DsspDefaultLookup(LookupRequestType body) : base(body)
        {
        }
    }

    public class DropRequestType
    {
    }

    public class DefaultDropResponseType
    {
    }

    public class DsspDefaultDrop : DsspOperation<DropRequestType, DsspResponsePort<DefaultDropResponseType>>
    {
        public DsspDefaultDrop()
        {
        }

        public DsspDefaultDrop(DropRequestType body) : base(body)
        {
        }
    }

    /// <summary>
    /// A service to create, or one that runs: its contract, its address and its partners.
    /// </summary>
    public class ServiceInfoType
    {
        string _contract;
        string _service;
        List<PartnerType> _partnerList;

        public ServiceInfoType()
        {
        }

        public ServiceInfoType(string contract, string service)
        {
            _contract = contract;
            _service = service;
        }

        public string Contract
        {
            get { return _contract; }
            set { _contract = value; }
        }

        public string Service
        {
            get { return _service; }
            set { _service = value; }
        }

        public List<PartnerType> PartnerList
        {
            get { return _partnerList; }
            set { _partnerList = value; }
        }
    }

    /// <summary>
    /// A partner of a service, by name and contract.
    /// </summary>
    public class PartnerType
    {
        string _name;
        string _contract;

        public PartnerType()
        {
        }

        public PartnerType(string name, string contract)
        {
            _name = name;
            _contract = contract;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Contract
        {
            get { return _contract; }
            set { _contract = value; }
        }
    }

    /// <summary>
    /// What the constructor hands a new service: the host that runs it and what it is.
    /// </summary>
    public class DsspServiceCreationPort
    {
        Microsoft.Dss.Hosting.DsspHost _host;
        ServiceInfoType _info;

        internal DsspServiceCreationPort(Microsoft.Dss.Hosting.DsspHost host, ServiceInfoType info)
        {
            _host = host;
            _info = info;
        }

        internal Microsoft.Dss.Hosting.DsspHost Host
        {
            get { return _host; }
        }

        internal ServiceInfoType Info
        {
            get { return _info; }
        }
    }
}
