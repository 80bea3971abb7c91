namespace Robotics.Blob.Diagram.Proxy
{
    using System;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Core.DsspHttp;
    using Microsoft.Dss.ServiceModel.Dssp;
    using W3C.Soap;

    
    /// <summary>
    /// Port for sending messages of type DiagramOperations
    /// <remarks>Same as the PortSet - just typed to DiagramOperations</remarks>
    /// </summary>
    [Microsoft.Dss.Core.Attributes.ServicePort()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public class DiagramOperations :  Microsoft.Ccr.Core.PortSet
    {
        /// <summary>
        /// Convert the DiagramOperations.DsspDefaultLookup PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.DsspDefaultLookup portset</returns>
        public static implicit operator Port< DsspDefaultLookup > (DiagramOperations portSet)
        {
            // A null port set converts to a null port rather than throwing, so callers must check
            // the result.
            if (null == portSet) return null;
            // The indexer returns the inner port for this message type; the cast holds because the
            // constructor registers exactly this type.
            return (Port< DsspDefaultLookup >)portSet[ typeof( DsspDefaultLookup )];
        }
        
        /// <summary>
        /// Convert the DiagramOperations.DsspDefaultDrop PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.DsspDefaultDrop portset</returns>
        public static implicit operator Port< DsspDefaultDrop > (DiagramOperations portSet)
        {
            if (null == portSet) return null;
            return (Port< DsspDefaultDrop >)portSet[ typeof( DsspDefaultDrop )];
        }
        
        /// <summary>
        /// Convert the DiagramOperations.HttpGet PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.HttpGet portset</returns>
        public static implicit operator Port< HttpGet > (DiagramOperations portSet)
        {
            if (null == portSet) return null;
            return (Port< HttpGet >)portSet[ typeof( HttpGet )];
        }
        
        /// <summary>
        /// Convert the DiagramOperations.Action PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.Action portset</returns>
        public static implicit operator Port< Action > (DiagramOperations portSet)
        {
            if (null == portSet) return null;
            return (Port< Action >)portSet[ typeof( Action )];
        }
        
        /// <summary>
        /// Convert the DiagramOperations.Get PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.Get portset</returns>
        public static implicit operator Port< Get > (DiagramOperations portSet)
        {
            if (null == portSet) return null;
            return (Port< Get >)portSet[ typeof( Get )];
        }
        
        /// <summary>
        /// Convert the DiagramOperations.Replace PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.Replace portset</returns>
        public static implicit operator Port< Replace > (DiagramOperations portSet)
        {
            if (null == portSet) return null;
            return (Port< Replace >)portSet[ typeof( Replace )];
        }
        
        /// <summary>
        /// Convert the DiagramOperations.Subscribe PortSet to just a simple port
        /// </summary>
        /// <param name="portSet">this portset</param>
        /// <returns>The port from the DiagramOperations.Subscribe portset</returns>
        public static implicit operator Port< Subscribe > (DiagramOperations portSet)
        {
            if (null == portSet) return null;
            return (Port< Subscribe >)portSet[ typeof( Subscribe )];
        }

        
        /// <summary>
        /// DiagramOperations Post(DsspDefaultLookup) 
        /// </summary>
        /// <param name="item">DsspDefaultLookup Item being posted</param>
        /// <returns></returns>
        public void Post(DsspDefaultLookup item)
        {
            // PostUnknownType picks the inner port from the runtime type of the item, so the item
            // must be one of the types listed in the constructor.
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Post(DsspDefaultDrop) 
        /// </summary>
        /// <param name="item">DsspDefaultDrop Item being posted</param>
        /// <returns></returns>
        public void Post(DsspDefaultDrop item)
        {
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Post(HttpGet) 
        /// </summary>
        /// <param name="item">HttpGet Item being posted</param>
        /// <returns></returns>
        public void Post(HttpGet item)
        {
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Post(Action) 
        /// </summary>
        /// <param name="item">Action Item being posted</param>
        /// <returns></returns>
        public void Post(Action item)
        {
            // Action here is the proxy operation class in this namespace, not System.Action; the
            // overload depends on that name resolving locally.
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Post(Get) 
        /// </summary>
        /// <param name="item">Get Item being posted</param>
        /// <returns></returns>
        public void Post(Get item)
        {
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Post(Replace) 
        /// </summary>
        /// <param name="item">Replace Item being posted</param>
        /// <returns></returns>
        public void Post(Replace item)
        {
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Post(Subscribe) 
        /// </summary>
        /// <param name="item">Subscribe Item being posted</param>
        /// <returns></returns>
        public void Post(Subscribe item)
        {
            this.PostUnknownType(item);
        }
        
        /// <summary>
        /// DiagramOperations Constructor
        /// </summary>
        public DiagramOperations() : 
                base(new Type[] {
                        typeof(Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup), 
                        typeof(Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop), 
                        typeof(Microsoft.Dss.Core.DsspHttp.HttpGet), 
                        typeof(Robotics.Blob.Diagram.Proxy.Action), 
                        typeof(Robotics.Blob.Diagram.Proxy.Get), 
                        typeof(Robotics.Blob.Diagram.Proxy.Replace), 
                        typeof(Robotics.Blob.Diagram.Proxy.Subscribe)
                        })
        {
        }
        
        /// <summary>
        /// Dssp Operation Lookup
        /// </summary>
        public virtual PortSet< LookupResponse, Fault> DsspDefaultLookup()
        {
            LookupRequestType body = new LookupRequestType();
            DsspDefaultLookup op = new DsspDefaultLookup(body);
            // The response port is returned after the post, so the caller receives the reply
            // asynchronously on it.
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Lookup
        /// </summary>
        public virtual PortSet< LookupResponse, Fault> DsspDefaultLookup(LookupRequestType body)
        {
            DsspDefaultLookup op = new DsspDefaultLookup();
            // A null body is replaced with an empty request, so the message is never posted
            // without a body.
            op.Body = body ?? new LookupRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Drop
        /// </summary>
        public virtual PortSet< DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            DropRequestType body = new DropRequestType();
            DsspDefaultDrop op = new DsspDefaultDrop(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Drop
        /// </summary>
        public virtual PortSet< DefaultDropResponseType, Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            // A null body becomes a default drop request, so the operation still goes out instead
            // of failing locally.
            op.Body = body ?? new DropRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Http Message Operation Get
        /// </summary>
        public virtual PortSet< HttpResponseType, Fault> HttpGet()
        {
            HttpGetRequestType body = new HttpGetRequestType();
            HttpGet op = new HttpGet(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Http Message Operation Get
        /// </summary>
        public virtual PortSet< HttpResponseType, Fault> HttpGet(HttpGetRequestType body)
        {
            HttpGet op = new HttpGet();
            // A null body is replaced by an empty HTTP get request.
            op.Body = body ?? new HttpGetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Action
        /// </summary>
        public virtual DsspResponsePort<ActionResponse> Action()
        {
            ActionRequest body = new ActionRequest();
            // This overload always sends an empty request, which is all the request type can
            // carry.
            Action op = new Action(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Action
        /// </summary>
        public virtual DsspResponsePort<ActionResponse> Action(ActionRequest body)
        {
            Action op = new Action();
            // A null body becomes an empty ActionRequest; since the type has no fields this is the
            // same as the no-argument overload.
            op.Body = body ?? new ActionRequest();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Get
        /// </summary>
        public virtual DsspResponsePort<DiagramState> Get()
        {
            GetRequestType body = new GetRequestType();
            Get op = new Get(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Get
        /// </summary>
        public virtual DsspResponsePort<DiagramState> Get(GetRequestType body)
        {
            Get op = new Get();
            op.Body = body ?? new GetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Replace
        /// </summary>
        public virtual DsspResponsePort<DefaultReplaceResponseType> Replace()
        {
            // Replacing with a freshly constructed state sends an empty state, because
            // DiagramState has no members.
            DiagramState body = new DiagramState();
            Replace op = new Replace(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Replace
        /// </summary>
        public virtual DsspResponsePort<DefaultReplaceResponseType> Replace(DiagramState body)
        {
            Replace op = new Replace();
            // A null body becomes a new empty state instead of a null replace.
            op.Body = body ?? new DiagramState();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Subscribe
        /// </summary>
        public virtual DsspResponsePort< SubscribeResponseType > Subscribe(IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            // A default subscribe request is used, so no filter or other option is set.
            op.Body = new SubscribeRequestType();
            // The notification port is not checked; whatever port is passed here is where
            // notifications are meant to arrive.
            op.NotificationPort=notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Dssp Operation Subscribe
        /// </summary>
        public virtual DsspResponsePort< SubscribeResponseType > Subscribe(SubscribeRequestType body, IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            // A null body falls back to a default subscribe request, while the notification port
            // is still taken as given.
            op.Body = body ?? new SubscribeRequestType();
            op.NotificationPort=notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
    }
}
