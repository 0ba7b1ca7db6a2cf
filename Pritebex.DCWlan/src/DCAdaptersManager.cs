/*
 * Owns the supplicant adapter and control-message objects and exposes at most one DCAdapter in
 * m_adapters. These objects are created through DCWlanVInterface's factories only when
 * wpaSupplicantEnabled is set. The constructor starts the supplicant and subscribes to control
 * messages before it builds the adapter. After that, driver STOPPED messages empty m_adapters and
 * raise ADAPTER_REMOVAL, and STARTED messages rebuild it and raise ADAPTER_ARRIVAL through
 * BroadcastEvent. Dispose releases each adapter's interface, unsubscribes and stops the
 * supplicant.
 */
using System;
using DCWpaSupplicantLib;

namespace Pritebex.DCWlan
{
    public class DCAdapter
    {
        public DCWlanVInterface wlanInterface;
    }

    /// <summary>
    /// Owns the supplicant objects and offers its one adapter in m_adapters while the driver runs.
    /// </summary>
    public class DCAdaptersManager : IDisposable
    {
        private IWpaAdapter _wpaAdapter;
        private DCWpaCtlMsg _wpaCtlMsg;

        public DCAdapter[] m_adapters;

        public event DCEventHandler BroadcastEvent;

        public DCAdaptersManager()
        {
            // Starting with an empty array keeps m_adapters non-null even when the supplicant is
            // disabled and nothing else is created.
            m_adapters = new DCAdapter[0];
            if (DCWlanVInterface.wpaSupplicantEnabled)
            {
                _wpaAdapter = DCWlanVInterface.wpaAdapterFactory();
                _wpaCtlMsg = DCWlanVInterface.wpaCtlMsgFactory();
                _wpaAdapter.Start(tag_wpa_trace_level.MSG_INFO);
                _wpaCtlMsg.add_WpaCtlEvent(new _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler(WpaCtlEventHandler));
                m_adapters = new DCAdapter[] { NewAdapter() };
            }
        }

        private DCAdapter NewAdapter()
        {
            DCAdapter adapter = new DCAdapter();
            adapter.wlanInterface = new DCWlanVInterface(_wpaAdapter, _wpaCtlMsg);
            return adapter;
        }

        private void WpaCtlEventHandler(uint level, string msg)
        {
            string text = DCWlanVInterface.MessageText(msg);
            // The texts are compared after MessageText drops the "<level>" prefix. A STARTED
            // message while an adapter is listed is ignored, so a repeated message does not
            // replace that adapter.
            if (text == "CTRL-EVENT-DRIVER-STATE STOPPED")
            {
                m_adapters = new DCAdapter[0];
                RaiseEvent(DCEventType.DC_EVENT_ADAPTER_REMOVAL, text);
            }
            else if (text == "CTRL-EVENT-DRIVER-STATE STARTED" && m_adapters.Length == 0)
            {
                m_adapters = new DCAdapter[] { NewAdapter() };
                RaiseEvent(DCEventType.DC_EVENT_ADAPTER_ARRIVAL, text);
            }
        }

        private void RaiseEvent(DCEventType eventType, string description)
        {
            DCEventHandler handler = BroadcastEvent;
            if (handler != null)
            {
                handler(this, new DCEventArgs { eventType = eventType, description = description });
            }
        }

        public void Dispose()
        {
            // _wpaCtlMsg is null only when the supplicant was disabled at construction, and in
            // that case there is nothing to release.
            if (_wpaCtlMsg != null)
            {
                foreach (DCAdapter adapter in m_adapters)
                {
                    adapter.wlanInterface.Dispose();
                }
                // A fresh delegate is built here; delegates over the same method and instance
                // compare equal, so it matches the one added in the constructor.
                _wpaCtlMsg.remove_WpaCtlEvent(new _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler(WpaCtlEventHandler));
                _wpaAdapter.Stop();
            }
        }
    }
}
