/*
 * Declares the managed view of a native COM component. WpaAdapterClass is a creatable COM class
 * whose extern methods have no managed bodies and forward each call to the native object, matched
 * by dispatch id. The enums and sequential-layout structs define the values and records that cross
 * in those calls. Strings cross as BSTRs. Native events arrive through the IDispatch-based
 * _IDCWpaCtlMsgEvents interface, whose two methods share a level-and-message signature that the
 * two delegates repeat.
 */
#pragma warning disable 1591

namespace DCWpaSupplicantLib {

    /// <summary>
    /// ComImport with the Guid makes this a managed wrapper for a native COM class: constructing it
    /// with new asks COM to create the object identified by that Guid, and FCanCreate records in
    /// the type library that creation is allowed. ClassInterfaceType.None stops the runtime from
    /// generating its own class interface, so the object is reached only through its implemented
    /// interfaces and the members below.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6737D319-D20F-4DAF-B321-ECC5E52F692A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class WpaAdapterClass : IWpaAdapter, WpaAdapter {
        
        /// <summary>
        /// Each member below is extern with InternalCall, so the runtime turns every call into a
        /// call on the native COM object, and DispId is the id used when that call goes through
        /// IDispatch. No member is marked PreserveSig, so a failing HRESULT from the native side is
        /// thrown as an exception instead of being returned. Start passes the trace level as a
        /// tag_wpa_trace_level value and returns the uint that the native side produces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern uint Start([System.Runtime.InteropServices.InAttribute()] tag_wpa_trace_level trace_level);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Stop();

        /// <summary>
        /// The path is marshaled as a BSTR, a length-prefixed COM string allocated for the call; a
        /// null managed string arrives on the native side as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void ConfigFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string filePath);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void Scan();

        /// <summary>
        /// The id is an unsigned 32-bit value, so a caller holding a signed int must cast it, and
        /// under unchecked conversion -1 becomes 4294967295.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void ConnectNetwork([System.Runtime.InteropServices.InAttribute()] uint id);

        /// <summary>
        /// Both ssid and psk cross as BSTRs. Only ssid carries InAttribute, but by-value parameters
        /// are marshaled into the call in either case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void ConfigNetwork0_PSK(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ssid, 
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string psk);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void Disconnect();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void StartWPSPushButtonControl([System.Runtime.InteropServices.InAttribute()] byte[] bssid);

        /// <summary>
        /// Four inputs go in, and besides the int return value one BSTR comes back through pNewPin.
        /// The marshaler turns that BSTR into a new managed string and frees the native one, so the
        /// caller holds only the managed string. pinMethod is sent as the ordinal of
        /// tag_p2p_wps_method, so that enum's order must match the native one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern int P2PConnectPeer(
                        [System.Runtime.InteropServices.InAttribute()] byte[] peerAddr, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string pin, 
                        [System.Runtime.InteropServices.InAttribute()] tag_p2p_wps_method pinMethod, 
                        [System.Runtime.InteropServices.InAttribute()] bool skipNegotiation, 
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pNewPin);

        /// <summary>
        /// timeout is unsigned, and type sends one of the three tag_p2p_discovery_type values 0, 1
        /// or 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern void P2PDiscover(
                        [System.Runtime.InteropServices.InAttribute()] uint timeout, 
                        tag_p2p_discovery_type type);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern void P2PStopDiscover();

        /// <summary>
        /// SpecialName marks the get_ name as an accessor name, but no property is declared here,
        /// so C# code calls it as the method get_p2pPeerList(discovered). The result is an array of
        /// tag_p2p_device structs, each laid out as that struct declares.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern tag_p2p_device[] get_p2pPeerList([System.Runtime.InteropServices.InAttribute()] bool discovered);

        /// <summary>
        /// The bool return and both out values come from a single call. ssid is converted from a
        /// BSTR to a managed string, and devAddr arrives as a new managed byte array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern bool P2PGetGOState(
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string ssid, 
                        out byte[] devAddr);

        /// <summary>
        /// All seven strings cross as separate BSTRs and are matched by position. Because they
        /// share one type, swapping two arguments still compiles but puts each value into the
        /// other's slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern void P2PConfig(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string devName, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string devType, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string manufacturer, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string model, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string modelNum, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string serialNum, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ssidPosix);

        /// <summary>
        /// freq is a signed int passed through unchanged; the managed side makes no range check
        /// because the method has no managed body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual extern void P2PAddGroup(
                        [System.Runtime.InteropServices.InAttribute()] bool persistent, 
                        [System.Runtime.InteropServices.InAttribute()] int freq);

        /// <summary>
        /// groupIntf is a BSTR and both arrays are input only. peerAddr and goDevAddr share a type,
        /// so passing them in the wrong order is not caught at compile time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        public virtual extern void P2PInvite(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string groupIntf, 
                        [System.Runtime.InteropServices.InAttribute()] byte[] peerAddr, 
                        [System.Runtime.InteropServices.InAttribute()] byte[] goDevAddr);

        /// <summary>
        /// provMethod sends a tag_p2p_wps_method ordinal, the same enum that P2PConnectPeer takes
        /// as pinMethod.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        public virtual extern void P2PSendProvReq(
                        [System.Runtime.InteropServices.InAttribute()] byte[] peer, 
                        [System.Runtime.InteropServices.InAttribute()] tag_p2p_wps_method provMethod);

        /// <summary>
        /// The result comes back as the return value here rather than through an out parameter. The
        /// return MarshalAs converts the native BSTR into a managed string, and the marshaler then
        /// releases the BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string StartWPSPinMethod(
                        [System.Runtime.InteropServices.InAttribute()] byte[] bssid, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string pin);

        /// <summary>
        /// timeout is unsigned, the same type P2PDiscover uses for its timeout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        public virtual extern void P2PListen([System.Runtime.InteropServices.InAttribute()] uint timeout);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        public virtual extern void P2PCancelConnecting();

        /// <summary>
        /// Takes a BSTR name and a signed freq and returns the bool the native side produces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        public virtual extern bool P2PStartPersitedGroup(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string groupName, 
                        [System.Runtime.InteropServices.InAttribute()] int freq);

        /// <summary>
        /// Sends two BSTRs, the go flag and the bssid array, all as inputs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        public virtual extern void P2PConfigPersistedGroup(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ssid, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string psk, 
                        [System.Runtime.InteropServices.InAttribute()] bool go, 
                        [System.Runtime.InteropServices.InAttribute()] byte[] bssid);

        /// <summary>
        /// groupName is a BSTR and peerAddr an input array; the bool result is the only output.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        public virtual extern bool P2PInivtePersistedGroup(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string groupName, 
                        [System.Runtime.InteropServices.InAttribute()] byte[] peerAddr);

        /// <summary>
        /// Takes no arguments and returns an array of managed strings converted from what the
        /// native side supplies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        public virtual extern string[] P2PServiceListUpnp();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        public virtual extern void P2PServiceFlush();

        /// <summary>
        /// version is an unsigned byte holding 0 to 255, so an int argument needs an explicit cast,
        /// and under unchecked conversion 256 becomes 0. P2PServiceDelUpnp takes the same byte and
        /// string pair and also returns an int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        public virtual extern int P2PServiceAddUpnp(
                        [System.Runtime.InteropServices.InAttribute()] byte version, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string service);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        public virtual extern int P2PServiceDelUpnp(
                        [System.Runtime.InteropServices.InAttribute()] byte version, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string service);

        /// <summary>
        /// Here the peer array comes first and version second, unlike the (version, service) order
        /// of the add and delete calls. The int return is the only output.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        public virtual extern int P2PServiceDiscoveryUpnp(
                        [System.Runtime.InteropServices.InAttribute()] byte[] peerAddr, 
                        [System.Runtime.InteropServices.InAttribute()] byte version, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string service);

        /// <summary>
        /// reqId is a signed int, the same type that P2PServiceDiscoveryUpnp returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        public virtual extern int P2PServiceDiscoveryCancel([System.Runtime.InteropServices.InAttribute()] int reqId);

        /// <summary>
        /// Five signed ints are matched by position in the order goIntent, listenChannel,
        /// opChannel, listenClass, opClass. Since all share one type, a misordered call still
        /// compiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        public virtual extern void P2PConfigOperation(
                        [System.Runtime.InteropServices.InAttribute()] int goIntent, 
                        [System.Runtime.InteropServices.InAttribute()] int listenChannel, 
                        [System.Runtime.InteropServices.InAttribute()] int opChannel, 
                        [System.Runtime.InteropServices.InAttribute()] int listenClass, 
                        [System.Runtime.InteropServices.InAttribute()] int opClass);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        public virtual extern void EnableHT40Mode([System.Runtime.InteropServices.InAttribute()] bool enable);

        /// <summary>
        /// iesCmd crosses as a BSTR, and the int return is the only output.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        public virtual extern int SetDisplayIEsCmd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string iesCmd);
    }

    /// <summary>
    /// Members take the implicit values 0, 1 and 2 in declared order, so inserting or reordering
    /// them changes the numbers P2PDiscover sends.
    /// </summary>
    public enum tag_p2p_discovery_type {
        DC_P2P_FIND_START_WITH_FULL,
        DC_P2P_FIND_ONLY_SOCIAL,
        DC_P2P_FIND_PROGRESSIVE,
    }

    /// <summary>
    /// The values are explicit, so reordering the lines keeps 0, 1 and 2 fixed. This enum types the
    /// go_state field of tag_p2p_device.
    /// </summary>
    public enum tag_p2p_go_state {
        DC_UNKNOWN_GO = 0,
        DC_LOCAL_GO = 1,
        DC_REMOTE_GO = 2,
    }

    /// <summary>
    /// Implicit values run from 0 to 4 in declared order, so DC_WPS_PBC is 4. P2PConnectPeer,
    /// P2PSendProvReq and the wps_method field of tag_p2p_device all use this enum, so a reorder
    /// changes what all three exchange.
    /// </summary>
    public enum tag_p2p_wps_method {
        DC_WPS_NOT_READY,
        DC_WPS_PIN_LABEL,
        DC_WPS_PIN_DISPLAY,
        DC_WPS_PIN_KEYPAD,
        DC_WPS_PBC,
    }

    /// <summary>
    /// Sequential layout keeps the fields in declared order, and Pack=8 caps alignment at 8 bytes.
    /// The long last_seen therefore sits at offset 0 and listen_freq at offset 8. Adding, removing
    /// or reordering a field shifts every later offset and breaks the structs filled by
    /// get_p2pPeerList.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    [System.Runtime.InteropServices.GuidAttribute("FB580C8B-F8F5-49DC-915C-DF1A1CCE3589")]
    public struct tag_p2p_device {
        public long last_seen;
        public int listen_freq;
        public tag_p2p_wps_method wps_method;
        /// <summary>
        /// The array fields carry no MarshalAs, so they use default array marshaling rather than a
        /// fixed-size inline buffer, and their lengths are whatever the native side supplies.
        /// </summary>
        public byte[] p2p_device_addr;
        /// <summary>
        /// Each string field marked BStr is held as a separately allocated COM string, not as
        /// inline characters.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string pri_dev_type;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string device_name;
        /// <summary>
        /// config_methods is 16 bits and the two capability fields are 8 bits each, so padding can
        /// follow them before the next larger field under Pack=8.
        /// </summary>
        public short config_methods;
        public byte dev_capab;
        public byte group_capab;
        public byte[] interface_addr;
        public byte[] member_in_go_dev;
        public byte[] member_in_go_iface;
        public int go_neg_req_sent;
        /// <summary>
        /// Holds the tag_p2p_go_state ordinal: 0, 1 or 2.
        /// </summary>
        public tag_p2p_go_state go_state;
        public byte[] intended_addr;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string country;
        public int oper_freq;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string oper_ssid;
        public short req_config_methods;
        public int flags;
        public int status;
        public int wait_count;
        public int invitation_reqs;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string manufacturer;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string model_name;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string model_number;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string serial_number;
        public byte[] displayIEs;
    }

    /// <summary>
    /// InterfaceIsIDispatch means calls on this interface arrive through IDispatch::Invoke and are
    /// matched by DispId 1 or 2, not by vtable position. FDispatchable records the same thing in
    /// the type library. An implementing object receives each event by that dispatch id.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("D239C895-2015-41B6-95C9-55D5BEF01071")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IDCWpaCtlMsgEvents {
        
        /// <summary>
        /// Both event methods take a uint level and a BSTR msg; msg is converted to a managed
        /// string before the method body runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void WpaCtlEvent([System.Runtime.InteropServices.InAttribute()] uint level, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void WpaTraceEvent([System.Runtime.InteropServices.InAttribute()] uint level, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);
    }

    /// <summary>
    /// Sequential layout with Pack=4 caps alignment at 4 bytes, so the fields sit in declared order
    /// and their sizes must match the native record. The five short fields lie back to back at 2
    /// bytes each.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    [System.Runtime.InteropServices.GuidAttribute("A4BE8777-295B-496A-87A8-69A65E2EC176")]
    public struct tag_WPA_BSS {
        public byte[] bssid;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string ssid;
        public int freq;
        public int qual;
        public short p2p;
        public short secured;
        public short wpa;
        public short wpa2;
        public short wps;
        /// <summary>
        /// Holds a wpa_dot11_bsstype ordinal, 0 or 1.
        /// </summary>
        public wpa_dot11_bsstype type;
    }

    /// <summary>
    /// Has the same parameters as WpaCtlEvent, so a method of this delegate type can handle that
    /// event. ComVisible(false) keeps the delegate out of what COM sees.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler([System.Runtime.InteropServices.InAttribute()] uint level, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);

    /// <summary>
    /// Matches the WpaTraceEvent signature and, like the other delegate, is hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IDCWpaCtlMsgEvents_WpaTraceEventEventHandler([System.Runtime.InteropServices.InAttribute()] uint level, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);

    /// <summary>
    /// The implicit values are 0 and 1 in declared order; tag_WPA_BSS.type uses this enum.
    /// </summary>
    public enum wpa_dot11_bsstype {
        dot11_BSS_type_independent,
        dot11_BSS_type_infrastructure,
    }

    /// <summary>
    /// Uses the same Pack=4 sequential layout as tag_WPA_BSS: the mac array comes first, then the
    /// name and type BSTR strings.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    [System.Runtime.InteropServices.GuidAttribute("BE95CA71-C90C-4186-86AB-4CE7C35EDD4A")]
    public struct tag_sta_info {
        public byte[] mac;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string name;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string type;
    }

    /// <summary>
    /// Implicit values run from 0 to 8 in declared order, so WPA_COMPLETED is 8. Appending a member
    /// keeps the existing values, while inserting one shifts every member after it.
    /// </summary>
    public enum tag_wpa_states {
        WPA_DISCONNECTED,
        WPA_INACTIVE,
        WPA_SCANNING,
        WPA_AUTHENTICATING,
        WPA_ASSOCIATING,
        WPA_ASSOCIATED,
        WPA_4WAY_HANDSHAKE,
        WPA_GROUP_HANDSHAKE,
        WPA_COMPLETED,
    }

    /// <summary>
    /// MSG_EXCESSIVE through MSG_ERROR take 0 to 5 in order. MSG_TRACE_NONE is set explicitly to
    /// 10, which leaves 6 to 9 unnamed. Start receives one of these values as its trace level.
    /// </summary>
    public enum tag_wpa_trace_level {
        MSG_EXCESSIVE,
        MSG_MSGDUMP,
        MSG_DEBUG,
        MSG_INFO,
        MSG_WARNING,
        MSG_ERROR,
        MSG_TRACE_NONE = 10,
    }
}
