namespace DCWpaSupplicantLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface: new DCWpaCtlMsg() creates a DCWpaCtlMsgClass, and the events interface
    /// brings the add_/remove_ accessors of the control and trace events.
    /// </summary>
    [ComImport()]
    [Guid("CFDE104A-36AC-4ACE-93BD-6DF65B925118")]
    [CoClass(typeof(DCWpaCtlMsgClass))]
    public interface DCWpaCtlMsg : IDCWpaCtlMsg, _IDCWpaCtlMsgEvents_Event {
    }
}
