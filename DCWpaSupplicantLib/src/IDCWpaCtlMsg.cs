/*
 * Declares a dual, dispatchable COM interface whose one member sends a trace file path as a BSTR
 * and returns a uint.
 */
namespace DCWpaSupplicantLib {
    using System;
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("CFDE104A-36AC-4ACE-93BD-6DF65B925118")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IDCWpaCtlMsg {
        
        [DispId(1)]
        uint EnableTrace([MarshalAs(UnmanagedType.BStr), In()] string traceFilepath);
    }
}
