/*
 * Defines the event plumbing shared by the adapter manager and the adapters: one handler delegate,
 * the event kinds, arguments that carry a kind, a text and an optional object, and the library's
 * exception type.
 */
using System;

namespace Pritebex.DCWlan
{
    public delegate void DCEventHandler(object sender, DCEventArgs e);

    public enum DCEventType
    {
        DC_EVENT_ADAPTER_ARRIVAL,
        DC_EVENT_ADAPTER_REMOVAL,
        DC_EVENT_P2P_DEVICE_FOUND,
        DC_EVENT_P2P_DEVICE_PROPERTY,
        DC_EVENT_P2P_CONNECTION_REQUEST,
        DC_EVENT_HOST_STARTED,
        DC_EVENT_HOST_STOPPED,
        DC_EVENT_SERVER_IP
    }

    public class DCEventArgs : EventArgs
    {
        public DCEventType  eventType;
        public string       description;
        /// <summary>
        /// The DCP2PDevice, DCP2PConnectionRequest or DCDevice the event is about, or null.
        /// </summary>
        public object       eventObj;
    }

    public class DCException : Exception
    {
        public DCException(string message) : base(message)
        {
        }
    }
}
