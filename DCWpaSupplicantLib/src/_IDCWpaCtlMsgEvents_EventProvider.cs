/*
 * Bridges .NET event subscription to COM connection points for _IDCWpaCtlMsgEvents. The
 * constructor stores the source object's IConnectionPointContainer. The first add_ call looks up
 * the connection point and creates the sink list. Each add_ call advises one new sink helper that
 * carries one delegate and records its cookie. remove_ unadvises the first matching helper, and
 * once the last helper is gone it releases the connection point, so the next add_ starts again
 * from the lookup. All add and remove calls lock on this instance.
 */
namespace DCWpaSupplicantLib {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    /// <summary>Event source helper class</summary>
    internal sealed class _IDCWpaCtlMsgEvents_EventProvider :_IDCWpaCtlMsgEvents_Event, IDisposable {

        /// <summary>
        /// Set only by the constructor; Init uses it to find the event connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per subscription from both event kinds; it is null before the
        /// first add and after the last removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// A null value here marks the state as not initialized, and both add_ methods check it
        /// before calling Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>Initialization</summary>
        private void Init() {
            IConnectionPoint pCP = null;
            // The events interface GUID picks which connection point the container returns.
            Guid _IDCWpaCtlMsgEvents_Guid = typeof(_IDCWpaCtlMsgEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref _IDCWpaCtlMsgEvents_Guid, out pCP);           
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new ArrayList();
        }
        
        public void add_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDCWpaCtlMsgEvents_SinkHelper eventSinkHelper = new _IDCWpaCtlMsgEvents_SinkHelper();
                int cookie = 0;
                // Every handler gets its own sink and Advise call, so adding the same delegate
                // twice gives two cookies and two callbacks per event.
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_WpaCtlEventDelegate = eventHandler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler) {
            System.Threading.Monitor.Enter(this);
            try {
                // When no handler has been added, or all have been removed, the list is null and
                // the call does nothing.
                if ((m_aEventSinkHelpers != null)) {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < cnt); index = (index + 1)) {
                        _IDCWpaCtlMsgEvents_SinkHelper eventSinkHelper = ((_IDCWpaCtlMsgEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Helpers made by add_WpaTraceEvent leave this delegate null, so the null
                        // check skips them; Equals finds the first helper with the same delegate.
                        if (((eventSinkHelper.m_WpaCtlEventDelegate != null) 
                                    && eventSinkHelper.m_WpaCtlEventDelegate.Equals(eventHandler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // cnt is the count from before RemoveAt. With two helpers cnt is 2, so
                            // nothing is released; removing the last one then sees cnt 1, releases
                            // the connection point and clears both fields.
                            if ((cnt == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only one matching helper is removed per call, so a handler added
                            // twice must be removed twice.
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        public void add_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDCWpaCtlMsgEvents_SinkHelper eventSinkHelper = new _IDCWpaCtlMsgEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_WpaTraceEventDelegate = eventHandler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < cnt); index = (index + 1)) {
                        _IDCWpaCtlMsgEvents_SinkHelper eventSinkHelper = ((_IDCWpaCtlMsgEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Works like remove_WpaCtlEvent but matches the trace delegate, using the
                        // same shared list and connection point.
                        if (((eventSinkHelper.m_WpaTraceEventDelegate != null) 
                                    && eventSinkHelper.m_WpaTraceEventDelegate.Equals(eventHandler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((cnt == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        public _IDCWpaCtlMsgEvents_EventProvider(object container) {
            // The cast throws InvalidCastException if the container object does not expose
            // IConnectionPointContainer.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
