/*
 * Gives callers a message port for the Blob.Processor service, together with the process and Get
 * operation messages it accepts. ProcessorOperations is a CCR PortSet, and its constructor
 * registers exactly seven message types. Each typed Post hands its message to PostUnknownType,
 * which routes it by runtime type to the matching inner port. The helper methods each build an
 * operation with a body, post it and return that operation's response port, so the reply or a
 * Fault arrives there asynchronously. Warning 1591 (missing XML comment on a public member) is
 * turned off for the file and turned back on at its end.
 */
#pragma warning disable 1591

using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;

namespace Robotics.Blob.Processor.Proxy
{
    /// <summary>
    /// Robotics Blob.Processor Operations Port
    /// </summary>
    [ServicePort()]
    [XmlType(IncludeInSchema=false)]
    public class ProcessorOperations : PortSet
    {
        /// <summary>
        /// Implicit conversion to DsspDefaultLookup
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup>(ProcessorOperations portSet)
        {
            // A null port set converts to a null port instead of being indexed, so the conversion
            // never throws on null. Otherwise the indexer finds the inner port registered for
            // DsspDefaultLookup, and the cast fits because the constructor registered that type.
            if (portSet != null)
            {
                return (Port<DsspDefaultLookup>)portSet[typeof(DsspDefaultLookup)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Implicit conversion to DsspDefaultDrop
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop>(ProcessorOperations portSet)
        {
            // The cast relies on DsspDefaultDrop being one of the seven types given to the base
            // constructor, and null follows the same rule as above.
            if (portSet != null)
            {
                return (Port<DsspDefaultDrop>)portSet[typeof(DsspDefaultDrop)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Implicit conversion to HttpGet
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<Microsoft.Dss.Core.DsspHttp.HttpGet>(ProcessorOperations portSet)
        {
            // This lets the port set stand wherever a lone Port<HttpGet> is expected, for example
            // as the target of a receive.
            if (portSet != null)
            {
                return (Port<HttpGet>)portSet[typeof(HttpGet)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Implicit conversion to process
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<process>(ProcessorOperations portSet)
        {
            // This yields the single inner port for process messages, and null maps to null as in
            // the other conversions.
            if (portSet != null)
            {
                return (Port<process>)portSet[typeof(process)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Implicit conversion to Get
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<Get>(ProcessorOperations portSet)
        {
            // Here Get means this file's Get class, not the base DSSP Get, so the port fetched is
            // the one registered for the local type.
            if (portSet != null)
            {
                return (Port<Get>)portSet[typeof(Get)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Implicit conversion to Replace
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<Replace>(ProcessorOperations portSet)
        {
            // The inner port is fetched by typeof(Replace), which matches the Replace type in the
            // constructor's list.
            if (portSet != null)
            {
                return (Port<Replace>)portSet[typeof(Replace)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Implicit conversion to Subscribe
        /// </summary>
        public static implicit operator Microsoft.Ccr.Core.Port<Subscribe>(ProcessorOperations portSet)
        {
            // This is the last of the seven conversions, one for each type the constructor
            // registers.
            if (portSet != null)
            {
                return (Port<Subscribe>)portSet[typeof(Subscribe)];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// The typed overloads let the compiler check that only registered message types are
        /// posted, and each one dispatches through PostUnknownType by the item's runtime type.
        /// </summary>
        public void Post(DsspDefaultLookup item)
        {
            base.PostUnknownType(item);
        }
        
        public void Post(DsspDefaultDrop item)
        {
            base.PostUnknownType(item);
        }
        
        public void Post(HttpGet item)
        {
            base.PostUnknownType(item);
        }
        
        /// <summary>
        /// The process overload is what the process() helpers below call, since this.Post resolves
        /// to it at compile time.
        /// </summary>
        public void Post(process item)
        {
            base.PostUnknownType(item);
        }
        
        public void Post(Get item)
        {
            base.PostUnknownType(item);
        }
        
        public void Post(Replace item)
        {
            base.PostUnknownType(item);
        }
        
        public void Post(Subscribe item)
        {
            base.PostUnknownType(item);
        }
        
        
        /// <summary>
        /// Robotics Blob.Processor Operations Port
        /// </summary>
        public ProcessorOperations() : 
                base(typeof(DsspDefaultLookup), typeof(DsspDefaultDrop), typeof(HttpGet), typeof(process), typeof(Get), typeof(Replace), typeof(Subscribe))
        {
        }
        
        /// <summary>
        /// DsspDefaultLookup
        /// </summary>
        /// <returns>A response message</returns>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup()
        {
            // The parameterless overload builds a fresh empty request body, so the message never
            // goes out without one.
            LookupRequestType body = new LookupRequestType();
            DsspDefaultLookup op = new DsspDefaultLookup(body);
            // Posting returns at once, and the lookup result comes later on op.ResponsePort, which
            // is why the port is returned instead of a result.
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// DsspDefaultLookup
        /// </summary>
        /// <returns>A response message</returns>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup(LookupRequestType body)
        {
            DsspDefaultLookup op = new DsspDefaultLookup();
            // A null body is swapped for a new empty LookupRequestType, so both overloads post the
            // same shape of message.
            op.Body = (body == null) ? new LookupRequestType() : body;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// DsspDefaultDrop
        /// </summary>
        /// <returns>A response message</returns>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            // The drop request is sent with a default body, and its outcome is a
            // DefaultDropResponseType or a Fault on the returned port.
            DropRequestType body = new DropRequestType();
            DsspDefaultDrop op = new DsspDefaultDrop(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// DsspDefaultDrop
        /// </summary>
        /// <returns>A response message</returns>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            // A null argument is treated the same as calling the parameterless DsspDefaultDrop().
            op.Body = (body == null) ? new DropRequestType() : body;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// HttpGet
        /// </summary>
        /// <returns>A response message</returns>
        public virtual PortSet<HttpResponseType, Fault> HttpGet()
        {
            // A default HttpGetRequestType is built here, and the reply arrives as an
            // HttpResponseType or a Fault.
            HttpGetRequestType body = new HttpGetRequestType();
            HttpGet op = new HttpGet(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// HttpGet
        /// </summary>
        /// <returns>A response message</returns>
        public virtual PortSet<HttpResponseType, Fault> HttpGet(HttpGetRequestType body)
        {
            HttpGet op = new HttpGet();
            // The null check means op.Body is always set before posting.
            op.Body = (body == null) ? new HttpGetRequestType() : body;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// process
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<processResponse> process()
        {
            // The process body is default-built, and the caller gets a
            // DsspResponsePort<processResponse> on which to wait for the result or a Fault.
            processRequest body = new processRequest();
            process op = new process(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// process
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<processResponse> process(processRequest body)
        {
            process op = new process();
            // A null processRequest becomes a new empty one, so process(null) acts like process().
            op.Body = (body == null) ? new processRequest() : body;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Get
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<ProcessorState> Get()
        {
            // The reply port carries ProcessorState, the service's current state, once the Get is
            // handled.
            GetRequestType body = new GetRequestType();
            Get op = new Get(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Get
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<ProcessorState> Get(GetRequestType body)
        {
            Get op = new Get();
            // Passing null gives the same request as the parameterless Get().
            op.Body = (body == null) ? new GetRequestType() : body;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Replace
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<DefaultReplaceResponseType> Replace()
        {
            // With no argument, a default-constructed ProcessorState is sent as the replacement
            // state.
            ProcessorState body = new ProcessorState();
            Replace op = new Replace(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Replace
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<DefaultReplaceResponseType> Replace(ProcessorState body)
        {
            Replace op = new Replace();
            // A null state is not posted as null, and a new ProcessorState takes its place.
            op.Body = (body == null) ? new ProcessorState() : body;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Subscribe
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<SubscribeResponseType> Subscribe(Microsoft.Ccr.Core.IPort notificationPort)
        {
            // The request body is always new here, and notificationPort is stored as given with no
            // null check, so notifications go to whatever port the caller passed.
            Subscribe op = new Subscribe();
            op.Body = new SubscribeRequestType();
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Subscribe
        /// </summary>
        /// <returns>A response message</returns>
        public virtual DsspResponsePort<SubscribeResponseType> Subscribe(SubscribeRequestType body, Microsoft.Ccr.Core.IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            // Only the body gets a default when null; the notification port is copied through
            // unchanged.
            op.Body = (body == null) ? new SubscribeRequestType() : body;
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
    }
    
    /// <summary>
    /// process Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class process : Submit<processRequest, DsspResponsePort<processResponse>>
    {
        
        /// <summary>
        /// The body is left unset, so code using this constructor must assign Body itself before
        /// posting, as the process(processRequest) helper does.
        /// </summary>
        public process()
        {
        }
        
        /// <summary>
        /// The body is passed to the Submit base, and the helpers above return op.ResponsePort
        /// right after this constructor, so a response port is available without supplying one.
        /// </summary>
        public process(processRequest body) : 
                base(body)
        {
        }
        
        /// <summary>
        /// This overload lets the caller supply the port the reply is posted to.
        /// </summary>
        public process(processRequest body, DsspResponsePort<processResponse> responsePort) : 
                base(body, responsePort)
        {
        }
    }
    
    /// <summary>
    /// Get
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    [Description("Retrieves the current state of the service")]
    public class Get : Microsoft.Dss.ServiceModel.Dssp.Get<GetRequestType, DsspResponsePort<ProcessorState>>
    {
        
        /// <summary>
        /// The base type is written out in full because, inside this namespace, the bare name Get
        /// would refer to this class itself.
        /// </summary>
        public Get()
        {
        }
        
        /// <summary>
        /// The helpers use this form with a body and then read op.ResponsePort to hand the reply
        /// port to the caller.
        /// </summary>
        public Get(GetRequestType body) : 
                base(body)
        {
        }
        
        /// <summary>
        /// When the caller passes a DsspResponsePort&lt;ProcessorState&gt;, the current state is
        /// delivered there instead.
        /// </summary>
        public Get(GetRequestType body, DsspResponsePort<ProcessorState> responsePort) : 
                base(body, responsePort)
        {
        }
    }
}

#pragma warning restore 1591
