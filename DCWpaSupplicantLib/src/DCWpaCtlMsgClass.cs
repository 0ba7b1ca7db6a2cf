/*
 * Declares the creatable COM class that implements the control-message interface and raises
 * _IDCWpaCtlMsgEvents through its event interface; EnableTrace is an extern call into that object.
 */
namespace DCWpaSupplicantLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("435BAD2D-B660-4ECC-8B47-1889D5ED1F70")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("DCWpaSupplicantLib._IDCWpaCtlMsgEvents\0\0")]
    public partial class DCWpaCtlMsgClass : IDCWpaCtlMsg, DCWpaCtlMsg, _IDCWpaCtlMsgEvents_Event {
        
        /// <summary>
        /// Dispatch ID 1 matches IDCWpaCtlMsg.EnableTrace: the path goes in as a BSTR and a uint
        /// comes back.
        /// </summary>
        [DispId(1)]
        public virtual extern uint EnableTrace([MarshalAs(UnmanagedType.BStr), In()] string traceFilepath);
    }
}
