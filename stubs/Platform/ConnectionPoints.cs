// Stand-in for a native control's connection points (the COM event plumbing that an ActiveX
// control exposes): a managed container that hands out one connection point per event interface.
// Each point records the sinks advised to it and the cookies unadvised, and can fire an event to
// every sink.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace ControlStandIns
{
    public class ConnectionPointContainer : IConnectionPointContainer
    {
        private readonly Dictionary<Guid, ConnectionPoint> _points = new Dictionary<Guid, ConnectionPoint>();

        /// <summary>
        /// The connection point of an event interface.
        /// </summary>
        public ConnectionPoint Find(Guid iid)
        {
            ConnectionPoint point;
            if (!_points.TryGetValue(iid, out point))
            {
                point = new ConnectionPoint(this, iid);
                _points.Add(iid, point);
            }
            return point;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = Find(riid);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }
    }

    public class ConnectionPoint : IConnectionPoint
    {
        private readonly ConnectionPointContainer _container;
        private readonly Guid _iid;
        private readonly Dictionary<int, object> _sinks = new Dictionary<int, object>();
        private int _nextCookie = 1;

        public readonly List<int> Unadvised = new List<int>();

        public ConnectionPoint(ConnectionPointContainer container, Guid iid)
        {
            _container = container;
            _iid = iid;
        }

        public IDictionary<int, object> Sinks
        {
            get { return _sinks; }
        }

        /// <summary>
        /// Raises an event: calls the action on every advised sink.
        /// </summary>
        public void Fire<TSink>(Action<TSink> raise)
        {
            foreach (object sink in new List<object>(_sinks.Values))
                raise((TSink)sink);
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = _nextCookie++;
            _sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            _sinks.Remove(dwCookie);
            Unadvised.Add(dwCookie);
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = _iid;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = _container;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
