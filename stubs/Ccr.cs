// Stand-in for the service runtime, which no registry serves: its message-passing core. Ports hold
// messages until a receive takes them; receives and choices run their handlers on a dispatcher
// queue. Written from the calls this project makes.
namespace Microsoft.Ccr.Core
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Handles one message.
    /// </summary>
    public delegate void Handler<T>(T message);

    /// <summary>
    /// A port that takes messages without knowing their type when compiled.
    /// </summary>
    public interface IPort
    {
        void PostUnknownType(object item);
    }

    /// <summary>
    /// A task that waits for messages on ports: Arm registers it, and once a message is taken it
    /// hands step the handler call, so the one who armed it decides where and how that runs.
    /// </summary>
    public interface ITask
    {
        void Arm(Handler<System.Action> step);
    }

    /// <summary>
    /// A port that receivers can be registered on.
    /// </summary>
    internal interface IReceivable
    {
        void Register(Receiver receiver);
    }

    /// <summary>
    /// Shared by the arms of one receive or choice: a single-shot one takes one message in all,
    /// a persistent one every message until it is closed.
    /// </summary>
    internal sealed class Claim
    {
        bool _persist;
        int _closed;

        public Claim(bool persist)
        {
            _persist = persist;
        }

        public bool IsClosed
        {
            get { return Volatile.Read(ref _closed) != 0; }
        }

        public bool TryTake()
        {
            if (_persist)
                return !IsClosed;
            return Interlocked.CompareExchange(ref _closed, 1, 0) == 0;
        }

        public void Close()
        {
            Interlocked.Exchange(ref _closed, 1);
        }
    }

    /// <summary>
    /// One arm of a receive, registered on one port.
    /// </summary>
    internal sealed class Receiver
    {
        Claim _claim;
        Handler<object> _handler;
        Handler<System.Action> _step;

        public Receiver(Claim claim, Handler<object> handler, Handler<System.Action> step)
        {
            _claim = claim;
            _handler = handler;
            _step = step;
        }

        public Claim Claim
        {
            get { return _claim; }
        }

        public void Fire(object item)
        {
            _step(delegate { _handler(item); });
        }
    }

    /// <summary>
    /// A receive or a choice over one or more ports, one handler a port.
    /// </summary>
    internal sealed class ReceiveTask : ITask
    {
        IReceivable[] _ports;
        Handler<object>[] _handlers;
        Claim _claim;

        public ReceiveTask(bool persist, IReceivable[] ports, Handler<object>[] handlers)
        {
            _ports = ports;
            _handlers = handlers;
            _claim = new Claim(persist);
        }

        /// <summary>
        /// A receive over every port of a port set, with one handler for all.
        /// </summary>
        public static ReceiveTask OnAny(PortSet portSet, bool persist, Handler<object> handler)
        {
            IReceivable[] ports = new IReceivable[portSet.Ports.Length];
            Handler<object>[] handlers = new Handler<object>[ports.Length];
            for (int i = 0; i < ports.Length; i++)
            {
                ports[i] = (IReceivable)portSet.Ports[i];
                handlers[i] = handler;
            }
            return new ReceiveTask(persist, ports, handlers);
        }

        public void Arm(Handler<System.Action> step)
        {
            for (int i = 0; i < _ports.Length; i++)
                _ports[i].Register(new Receiver(_claim, _handlers[i], step));
        }

        public void Close()
        {
            _claim.Close();
        }
    }

    /// <summary>
    /// A queue of messages of one type.
    /// </summary>
    public class Port<T> : IPort, IReceivable
    {
        Queue<T> _items = new Queue<T>();
        List<Receiver> _receivers = new List<Receiver>();

        /// <summary>
        /// Messages waiting that no receiver has taken.
        /// </summary>
        public int ItemCount
        {
            get { lock (_items) return _items.Count; }
        }

        public void Post(T item)
        {
            Receiver taker = null;
            lock (_items)
            {
                _receivers.RemoveAll(delegate(Receiver r) { return r.Claim.IsClosed; });
                foreach (Receiver receiver in _receivers)
                {
                    if (receiver.Claim.TryTake())
                    {
                        taker = receiver;
                        break;
                    }
                }
                if (taker == null)
                    _items.Enqueue(item);
            }
            if (taker != null)
                taker.Fire(item);
        }

        public void PostUnknownType(object item)
        {
            Post((T)item);
        }

        void IReceivable.Register(Receiver receiver)
        {
            List<T> taken = new List<T>();
            lock (_items)
            {
                while (_items.Count > 0 && receiver.Claim.TryTake())
                    taken.Add(_items.Dequeue());
                _receivers.Add(receiver);
            }
            foreach (T item in taken)
                receiver.Fire(item);
        }
    }

    /// <summary>
    /// A set of ports, one a message type; a message goes to the port of its type.
    /// </summary>
    public class PortSet : IPort
    {
        Type[] _types;
        IPort[] _ports;

        public PortSet(params Type[] types)
        {
            _types = types;
            _ports = new IPort[types.Length];
            for (int i = 0; i < types.Length; i++)
                _ports[i] = (IPort)Activator.CreateInstance(typeof(Port<>).MakeGenericType(types[i]));
        }

        public IPort this[Type type]
        {
            get
            {
                int index = Array.IndexOf(_types, type);
                return index < 0 ? null : _ports[index];
            }
        }

        internal Type[] Types
        {
            get { return _types; }
        }

        internal IPort[] Ports
        {
            get { return _ports; }
        }

        /// <summary>
        /// The message type of this set with the given name, or null.
        /// </summary>
        internal Type TypeNamed(string name)
        {
            return Array.Find(_types, delegate(Type type) { return type.Name == name; });
        }

        /// <summary>
        /// Posts to the port of the item's own type, else to the first whose type takes it.
        /// </summary>
        public void PostUnknownType(object item)
        {
            IPort port = this[item.GetType()];
            for (int i = 0; port == null && i < _types.Length; i++)
            {
                if (_types[i].IsInstanceOfType(item))
                    port = _ports[i];
            }
            if (port == null)
                throw new ArgumentException("No port of this set takes " + item.GetType().FullName);
            port.PostUnknownType(item);
        }
    }

    /// <summary>
    /// A set of two ports.
    /// </summary>
    public class PortSet<T0, T1> : PortSet
    {
        public PortSet() : base(typeof(T0), typeof(T1))
        {
        }

        internal Port<T0> P0
        {
            get { return (Port<T0>)this[typeof(T0)]; }
        }

        internal Port<T1> P1
        {
            get { return (Port<T1>)this[typeof(T1)]; }
        }

        public void Post(T0 item)
        {
            P0.Post(item);
        }

        public void Post(T1 item)
        {
            P1.Post(item);
        }
    }

    /// <summary>
    /// Makes receives and choices.
    /// </summary>
    public static class Arbiter
    {
        public static ITask Receive<T>(bool persist, Port<T> port, Handler<T> handler)
        {
            return new ReceiveTask(persist, new IReceivable[] { port },
                new Handler<object>[] { delegate(object item) { handler((T)item); } });
        }

        /// <summary>
        /// Takes the first message on either port of the set, and no other.
        /// </summary>
        public static ITask Choice<T0, T1>(PortSet<T0, T1> portSet, Handler<T0> handler0, Handler<T1> handler1)
        {
            return new ReceiveTask(false, new IReceivable[] { portSet.P0, portSet.P1 },
                new Handler<object>[] {
                    delegate(object item) { handler0((T0)item); },
                    delegate(object item) { handler1((T1)item); } });
        }
    }

    /// <summary>
    /// Runs tasks on pool threads.
    /// </summary>
    public class DispatcherQueue
    {
        /// <summary>
        /// A task that throws is reported on standard error and does not end the process.
        /// </summary>
        internal void Enqueue(System.Action task)
        {
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                try
                {
                    task();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            });
        }
    }

    /// <summary>
    /// Base of classes that run their work on a dispatcher queue.
    /// </summary>
    public class CcrServiceBase
    {
        public CcrServiceBase(DispatcherQueue taskQueue)
        {
        }
    }

    /// <summary>
    /// A message that carries nothing.
    /// </summary>
    public class EmptyValue
    {
        public static readonly EmptyValue SharedInstance = new EmptyValue();
    }

    /// <summary>
    /// Tells that an operation succeeded.
    /// </summary>
    public class SuccessResult
    {
    }
}
