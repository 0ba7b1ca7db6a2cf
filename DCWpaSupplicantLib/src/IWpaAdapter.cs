/*
 * Declares the dual COM interface that a managed caller uses to drive the adapter. It covers start
 * and stop, config files, scanning and joining networks, WPS push-button and PIN setup, and P2P
 * discovery, groups, invitations and UPnP service discovery. Because the interface is ComImport,
 * each method's vtable slot follows its place in this list. Moving or inserting a member shifts
 * every later slot and breaks early-bound calls, even when its DispId stays the same.
 */
namespace DCWpaSupplicantLib {
    using System.Runtime.InteropServices;

    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("DFE0D9C6-4CE2-4580-8337-61A2D5A53760")]
    public interface IWpaAdapter {

        /// <summary>
        /// Starts the adapter at the given trace level and returns a uint result from the COM
        /// object; Stop is the matching call.
        /// </summary>
        [DispId(1)]
        uint Start([In()] tag_wpa_trace_level trace_level);
        
        [DispId(2)]
        void Stop();
        
        [DispId(3)]
        void ConfigFile([MarshalAs(UnmanagedType.BStr), In()] string filePath);
        
        [DispId(6)]
        void Scan();
        
        [DispId(7)]
        void ConnectNetwork([In()] uint id);
        
        /// <summary>
        /// Both ssid and psk go in as BSTRs; psk has no [In] attribute, which a string parameter
        /// already implies.
        /// </summary>
        [DispId(8)]
        void ConfigNetwork0_PSK([MarshalAs(UnmanagedType.BStr), In()] string ssid, [MarshalAs(UnmanagedType.BStr)] string psk);
        
        [DispId(9)]
        void Disconnect();
        
        /// <summary>
        /// Byte-array addresses, here and in the P2P calls below, use default COM interop array
        /// marshalling, so they travel as SAFEARRAYs.
        /// </summary>
        [DispId(13)]
        void StartWPSPushButtonControl([In()] byte[] bssid);
        
        /// <summary>
        /// Returns an int and also fills pNewPin with a BSTR through its out parameter.
        /// </summary>
        [DispId(14)]
        int P2PConnectPeer([In()] byte[] peerAddr, [MarshalAs(UnmanagedType.BStr), In()] string pin, [In()] tag_p2p_wps_method pinMethod, [In()] bool skipNegotiation, [MarshalAs(UnmanagedType.BStr)] out string pNewPin);
        
        [DispId(15)]
        void P2PDiscover([In()] uint timeout, tag_p2p_discovery_type type);
        
        [DispId(16)]
        void P2PStopDiscover();

        /// <summary>
        /// SpecialName makes this the getter of a p2pPeerList property that takes a discovered
        /// flag; it returns an array of tag_p2p_device.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [DispId(18)]
        tag_p2p_device[] get_p2pPeerList([In()] bool discovered);
        
        /// <summary>
        /// Returns a bool and also fills an SSID and a device address through its out parameters.
        /// </summary>
        [DispId(19)]
        bool P2PGetGOState([MarshalAs(UnmanagedType.BStr)] out string ssid, out byte[] devAddr);

        [DispId(21)]
        void P2PConfig([MarshalAs(UnmanagedType.BStr), In()] string devName, [MarshalAs(UnmanagedType.BStr), In()] string devType, [MarshalAs(UnmanagedType.BStr), In()] string manufacturer, [MarshalAs(UnmanagedType.BStr), In()] string model, [MarshalAs(UnmanagedType.BStr), In()] string modelNum, [MarshalAs(UnmanagedType.BStr), In()] string serialNum, [MarshalAs(UnmanagedType.BStr), In()] string ssidPosix);
        
        [DispId(22)]
        void P2PAddGroup([In()] bool persistent, [In()] int freq);
        
        [DispId(23)]
        void P2PInvite([MarshalAs(UnmanagedType.BStr), In()] string groupIntf, [In()] byte[] peerAddr, [In()] byte[] goDevAddr);
        
        [DispId(24)]
        void P2PSendProvReq([In()] byte[] peer, [In()] tag_p2p_wps_method provMethod);
        
        /// <summary>
        /// The return value is marshalled as a BSTR, unlike the other string results, which use the
        /// default.
        /// </summary>
        [DispId(25)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string StartWPSPinMethod([In()] byte[] bssid, [MarshalAs(UnmanagedType.BStr), In()] string pin);
        
        [DispId(26)]
        void P2PListen([In()] uint timeout);

        [DispId(28)]
        void P2PCancelConnecting();
        
        [DispId(29)]
        bool P2PStartPersitedGroup([MarshalAs(UnmanagedType.BStr), In()] string groupName, [In()] int freq);
        
        [DispId(30)]
        void P2PConfigPersistedGroup([MarshalAs(UnmanagedType.BStr), In()] string ssid, [MarshalAs(UnmanagedType.BStr), In()] string psk, [In()] bool go, [In()] byte[] bssid);
        
        [DispId(31)]
        bool P2PInivtePersistedGroup([MarshalAs(UnmanagedType.BStr), In()] string groupName, [In()] byte[] peerAddr);
        
        /// <summary>
        /// Returns the UPnP service entries as a string array.
        /// </summary>
        [DispId(32)]
        string[] P2PServiceListUpnp();
        
        [DispId(33)]
        void P2PServiceFlush();
        
        [DispId(34)]
        int P2PServiceAddUpnp([In()] byte version, [MarshalAs(UnmanagedType.BStr), In()] string service);
        
        [DispId(35)]
        int P2PServiceDelUpnp([In()] byte version, [MarshalAs(UnmanagedType.BStr), In()] string service);
        
        /// <summary>
        /// Sends a UPnP discovery request to one peer and returns an int; P2PServiceDiscoveryCancel
        /// takes an int reqId.
        /// </summary>
        [DispId(36)]
        int P2PServiceDiscoveryUpnp([In()] byte[] peerAddr, [In()] byte version, [MarshalAs(UnmanagedType.BStr), In()] string service);

        [DispId(37)]
        int P2PServiceDiscoveryCancel([In()] int reqId);
        
        [DispId(38)]
        void P2PConfigOperation([In()] int goIntent, [In()] int listenChannel, [In()] int opChannel, [In()] int listenClass, [In()] int opClass);
        
        [DispId(39)]
        void EnableHT40Mode([In()] bool enable);
        
        [DispId(40)]
        int SetDisplayIEsCmd([MarshalAs(UnmanagedType.BStr), In()] string iesCmd);
    }
}
