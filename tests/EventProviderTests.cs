/*
 * Checks that the COM event provider for the supplicant control-message interface asks the
 * connection point container for that interface's GUID. It must advise one sink for each added
 * handler and unadvise only the sink of the handler that was removed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using DCWpaSupplicantLib;
using Xunit;

namespace DCWlan.Tests
{
    public class EventProviderTests
    {
        /// <summary>
        /// Serves as both container and connection point: FindConnectionPoint records the requested
        /// GUID and returns itself. Advise hands out 100 plus the current sink count as the cookie,
        /// so the first two sinks get 100 and 101.
        /// </summary>
        private class ConnectionPoint : IConnectionPointContainer, IConnectionPoint
        {
            public Guid requested;
            public Dictionary<int, _IDCWpaCtlMsgEvents> sinks = new Dictionary<int, _IDCWpaCtlMsgEvents>();

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { requested = riid; ppCP = this; }
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = sinks.Count + 100; sinks.Add(pdwCookie, (_IDCWpaCtlMsgEvents)pUnkSink); }
            public void Unadvise(int dwCookie) { sinks.Remove(dwCookie); }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
            public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();

            public void Send(string msg)
            {
                // Iterates a copy of the sinks, so a sink removed during delivery cannot break the
                // enumeration; every sink gets the same fixed first argument.
                foreach (_IDCWpaCtlMsgEvents sink in new List<_IDCWpaCtlMsgEvents>(sinks.Values))
                {
                    sink.WpaCtlEvent(3, msg);
                }
            }
        }

        [Fact]
        public void EachHandlerGetsItsOwnSinkUntilRemoved()
        {
            ConnectionPoint cp = new ConnectionPoint();
            _IDCWpaCtlMsgEvents_EventProvider provider = new _IDCWpaCtlMsgEvents_EventProvider(cp);
            List<string> first = new List<string>();
            List<string> second = new List<string>();
            _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler firstHandler = (level, msg) => first.Add(msg);

            provider.add_WpaCtlEvent(firstHandler);
            provider.add_WpaCtlEvent((level, msg) => second.Add(msg));
            cp.Send("one");
            provider.remove_WpaCtlEvent(firstHandler);
            cp.Send("two");

            Assert.Equal(typeof(_IDCWpaCtlMsgEvents).GUID, cp.requested);
            Assert.Equal(new[] { "one" }, first);
            Assert.Equal(new[] { "one", "two" }, second);
            // Only the second handler's cookie, 101, remains, showing that the removal unadvised
            // the first handler's sink, cookie 100.
            Assert.Equal(new[] { 101 }, cp.sinks.Keys);
        }
    }
}
