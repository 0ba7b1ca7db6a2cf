namespace DCWpaSupplicantLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event interface served by _IDCWpaCtlMsgEvents_EventProvider. The accessors are plain
    /// methods, because the provider implements them as methods and not as events.
    /// </summary>
    [ComEventInterface(typeof(_IDCWpaCtlMsgEvents), typeof(_IDCWpaCtlMsgEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDCWpaCtlMsgEvents_Event {

        void add_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler);

        void remove_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler);

        void add_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler);

        void remove_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler);
    }
}
