namespace Robotics.Blob.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.DsspHttp;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.ServiceModel.DsspServiceBase;
    using Microsoft.Dss.Services.SubscriptionManager;

    [Contract(Contract.Identifier)]
    public class DiagramService : DsspServiceBase
    {
        /// <summary>
        /// Optional, so _state may still be null when Start runs.
        /// </summary>
        [InitialStatePartner(Optional = true)]
        DiagramState _state;

        /// <summary>
        /// Only one instance of this service can run.
        /// </summary>
        [ServicePort("/Blob/Diagram", AllowMultipleInstances=false)]
        DiagramOperations _mainPort = new DiagramOperations();

        /// <summary>
        /// Always creates its own subscription manager to hold subscribers for notifications.
        /// </summary>
        [Partner("SubMgr", 
            Contract = "http://schemas.microsoft.com/xw/2005/01/subscriptionmanager.html",
            CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        SubscriptionManagerPort _subMgr = new SubscriptionManagerPort();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="creationPort"></param>
        public DiagramService(DsspServiceCreationPort creationPort) : 
                base(creationPort)
        {
        }

        /// <summary>
        /// Service Start
        /// </summary>
        protected override void Start()
        {
            // No initial state partner was supplied, so the service starts from an empty state.
            if (_state == null)
            {
                _state = new DiagramState();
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
            _state = replace.Body;
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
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
            SubscribeRequestType request = subscribe.Body;
            yield return Arbiter.Choice(
                SubscribeHelper(_subMgr, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    // A new subscriber receives the current state once as a Replace notification.
                    SendNotification<Replace>(_subMgr, request.Subscriber, _state);
                },
                delegate(Exception e) { }
            );
        }

        /// <summary>
        /// Action Handler
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> ActionHandler(Action action)
        {
            action.ResponsePort.Post(new ActionResponse());
            yield break;
        }
    }

    /// <summary>
    /// Diagram Service State
    /// </summary>
    [DataContract]
    public class DiagramState
    {
    }

    /// <summary>
    /// Action request, with no data
    /// </summary>
    [DataContract]
    public class ActionRequest
    {
    }

    /// <summary>
    /// Action response, with no data
    /// </summary>
    [DataContract]
    public class ActionResponse
    {
    }

    /// <summary>
    /// Diagram Operations Port
    /// </summary>
    public class DiagramOperations : PortSet
    {
        public DiagramOperations() : base(new Type[] {
            typeof(DsspDefaultLookup), 
            typeof(DsspDefaultDrop), 
            typeof(HttpGet), 
            typeof(Action), 
            typeof(Get), 
            typeof(Replace), 
            typeof(Subscribe) })
        {
        }
    }

    /// <summary>
    /// Diagram Get Operation
    /// </summary>
    [Description("Retrieves the current state of the service")]
    public class Get : Get<GetRequestType, DsspResponsePort<DiagramState>>
    {
    }

    /// <summary>
    /// Diagram Replace Operation
    /// </summary>
    [Description("Sets the current state of the service.\nThis is raised as an event whenever the state changes.")]
    public class Replace : Replace<DiagramState, DsspResponsePort<DefaultReplaceResponseType>>
    {
    }

    /// <summary>
    /// Diagram Subscribe Operation
    /// </summary>
    public class Subscribe : Subscribe<SubscribeRequestType, DsspResponsePort<SubscribeResponseType>>
    {
    }

    /// <summary>
    /// Diagram Action Operation
    /// </summary>
    public class Action : Submit<ActionRequest, DsspResponsePort<ActionResponse>>
    {
    }
}
