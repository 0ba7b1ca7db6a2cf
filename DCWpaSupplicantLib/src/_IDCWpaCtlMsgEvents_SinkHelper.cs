/*
 * Serves as the COM sink object that the event provider advises. It forwards each incoming
 * callback to the delegate it holds and keeps the cookie needed to unadvise it later.
 */
namespace DCWpaSupplicantLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>Helper class for connection points</summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDCWpaCtlMsgEvents_SinkHelper : _IDCWpaCtlMsgEvents {
        
        /// <summary>Event handler delegate</summary>
        public _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler m_WpaCtlEventDelegate;
        
        /// <summary>Event handler delegate</summary>
        public _IDCWpaCtlMsgEvents_WpaTraceEventEventHandler m_WpaTraceEventDelegate;
        
        /// <summary>
        /// Holds the cookie that IConnectionPoint.Advise returned, which Unadvise needs later.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Because the provider gives each helper only one delegate, the callback with no delegate
        /// set is silently dropped.
        /// </summary>
        public void WpaCtlEvent(uint a, string b) {
            if ((this.m_WpaCtlEventDelegate != null)) {
                this.m_WpaCtlEventDelegate(a, b);
            }
        }
        
        public void WpaTraceEvent(uint a, string b) {
            if ((this.m_WpaTraceEventDelegate != null)) {
                this.m_WpaTraceEventDelegate(a, b);
            }
        }
        
        /// <summary>
        /// The internal constructor means only this assembly, in practice the provider, can create
        /// sinks.
        /// </summary>
        internal _IDCWpaCtlMsgEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_WpaCtlEventDelegate = null;
            this.m_WpaTraceEventDelegate = null;
        }
    }
}
