/*
 * Wraps a Wi-Fi adapter so a caller can enable peer-to-peer mode, discover and connect to peers,
 * and manage the hosted-network profile. The constructor creates the adapter manager and
 * subscribes to its broadcasts. Run adopts the single adapter and hooks its events, and
 * EnableP2PMode saves a host profile and obtains the P2P and host interfaces. Discovery, connect
 * and peer-list calls then go through those interfaces, and most calls return false or null while
 * they are unset. Notifications reach the window given to SetWindowsHandle as posted messages
 * carrying strings in COM task memory. ShutDownP2P, or Dispose, tears everything down under a
 * mutex, and TRACE is defined so the Trace.WriteLine calls are compiled in.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Mono.Zeroconf;
using Pritebex.DCWlan;
using System.Runtime.InteropServices;

namespace DCWlanWrap
{
    public partial class DCWlanUtility : IDisposable
    {
        /// <summary>
        /// Window message numbers sent to _hwnd through PostMessageW. Run posts WM_DEVICE_RUN; the
        /// On... helpers post whatever msg value they are handed.
        /// </summary>
        private const int WM_DEVICE_RUN = 2040;
        private const int WM_DEVICE_FOUND = 2041;
        private const int WM_DEVICE_PROPERTY = 2042;
        private const int WM_DEVICE_SERVERIP = 2043;
        private const int WM_DEVICE_CONNECT_REQUEST = 2044;
        /// <summary>
        /// Method codes for Connect's method argument and results of GetConnectionIntFromReq. Any
        /// other value, including the 0 that GetConnectionIntFromReq returns for an unmatched type,
        /// makes Connect return false without touching the P2P interface.
        /// </summary>
        private const int CONNECT_METHOD_USETHISPIN = 2;
        private const int CONNECT_METHOD_USETHEIRPIN = 3;
        private const int CONNECT_METHOD_PBC = 4;

        /// <summary>
        /// Taken from the adopted adapter in InitAdapter. Profile reads and writes go through it,
        /// and it yields _p2pInf and _hostInterface; it is null until Run finds exactly one
        /// adapter.
        /// </summary>
        private DCWlanVInterface    _wlanInterface;
        /// <summary>
        /// Set only by a successful EnableP2PMode. Null means P2P is off, and the discovery and
        /// connect methods check it first.
        /// </summary>
        private DCP2PVInterface     _p2pInf;
        private DCHostVInterface    _hostInterface;
        private DCAdaptersManager   _adapterMngr;
        private DCAdapter           _adapter;
        
        /// <summary>
        /// The same object as the host profile's p2pSettings, or the last config passed to
        /// UpdateP2PConfig. UpdateGroupIntent edits this object in place.
        /// </summary>
        private DCP2PConfig         _currentP2PConfiguration;

        /// <summary>
        /// PIN generated by the P2P interface for a CONNECT_METHOD_USETHISPIN connect; it stays
        /// until CleanMyPin or the next such connect replaces it.
        /// </summary>
        private string              _myPIN;

        /// <summary>
        /// Target of every PostMessageW here; it is IntPtr.Zero until SetWindowsHandle is called.
        /// </summary>
        private IntPtr              _hwnd;

        private bool                bGo;

        /// <summary>
        /// Held by ShutDownP2P for the whole teardown; no other method in this class waits on it.
        /// </summary>
        private System.Threading.Mutex _mutx;
       
        /// <summary>
        /// Replaced by GetNeighborList with a read-only wrapper over a copy of the host's device
        /// list; it is null until that call runs with a host interface.
        /// </summary>
        public ReadOnlyObservableCollection<DCDevice>   P2PNeighbors;

        public event DCEventHandler P2PEventHandler;

        public DCWlanUtility()
        {
            // Init nulls every interface field first. The static wpaSupplicantEnabled flag is set
            // before the adapter manager is constructed, and because it is static it applies to
            // the type, not this instance.
            Init();
            DCWlanVInterface.wpaSupplicantEnabled = true;
            _adapterMngr = new DCAdaptersManager();
            // From here on, adapter-manager events reach this object; ShutDownP2P removes the same
            // handler, which works because delegate equality compares target and method.
            _adapterMngr.BroadcastEvent += new DCEventHandler(AdapterManagerEventHandler);
            _hwnd        = IntPtr.Zero;
            _myPIN       = null;
            _mutx        = new System.Threading.Mutex();
            bGo          = false;
        }

        private void ReleaseResources()
        {
            // Dispose(true) ends here, so disposing performs the same teardown as ShutDownP2P.
            ShutDownP2P();
        }

        public string GetMyPin()
        {
            return _myPIN;
        }

        public void CleanMyPin()
        {
            _myPIN = null;
        }

        /// <summary>
        /// Returns peer names in list order. A null peer list gives null, and an empty one gives an
        /// empty array.
        /// </summary>
        public string[] GetPeersList()
        {
            DCP2PDevice[] t_list = null;
            string[] dList = null;

            t_list = _p2pInf.GetPeerList();
            if (t_list != null)
            {
                dList = new string[t_list.Length];
                uint id = 0;
                foreach (DCP2PDevice t in t_list)
                {
                    dList[id] = t.name;
                    id += 1;
                }
            }
            return dList;
        }

        /// <summary>
        /// Stores the host's device list in P2PNeighbors; it is left as it was when no host interface
        /// is attached.
        /// </summary>
        public void GetNeighborList()
        {
            DCDevice[] t_list = null;
            if (_hostInterface != null)
            {
                t_list = _hostInterface.GetDeviceList();
                this.P2PNeighbors = new ReadOnlyObservableCollection<DCDevice>(new ObservableCollection<DCDevice>(t_list));
            }
        }

        /// <summary>
        /// Builds one P2PDevice per peer, with the address converted to its string form. Null and
        /// empty lists behave as in GetPeersList.
        /// </summary>
        public P2PDevice[] GetPeersDeviceList()
        {
            DCP2PDevice[] t_list = null;
            P2PDevice[] dList = null;
            t_list = _p2pInf.GetPeerList();
            if (t_list != null)
            {
                uint count=0;
                dList = new P2PDevice[t_list.Length];
                foreach (DCP2PDevice t in t_list)
                {
                    P2PDevice devDesc = new P2PDevice();
                    devDesc._description = t.Description;
                    devDesc._devAddress = t.Address.ToString();
                    devDesc._devManufac = t.manufacturer;
                    devDesc._devModle = t.model;
                    devDesc._devModuleNum = t.modelNumber;
                    devDesc._devname = t.name;
                    dList[count] = devDesc;
                    count++;
                }
            }
            return dList;
        }

        public void SetWindowsHandle(IntPtr hwnd)
        {
            _hwnd = hwnd;
        }

        #region P2P related methods - discovery,connect etc

        /// <summary>
        /// The WM_DEVICE_RUN message is posted whether or not InitAdapter succeeded, and
        /// PostMessageW's result is ignored. With IntPtr.Zero as the handle, the Win32 call posts
        /// to the calling thread's queue instead of a window.
        /// </summary>
        public bool Run()
        {
            bool bRet = InitAdapter();
            NativeMethods.PostMessageW(_hwnd, WM_DEVICE_RUN, IntPtr.Zero, IntPtr.Zero);
            return bRet;
        }

        /// <summary>
        /// True means only that the discovery request was issued; false means P2P was never
        /// enabled.
        /// </summary>
        public bool StartDiscovery()
        {
            bool bRet = false;
            if (_p2pInf != null)
            {
                DisplayMessage("[WiFi Direct] Starting Discover ...");
                _p2pInf.StartDiscovery();
                bRet = true;
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        public bool StopDiscovery()
        {
            bool bRet = false;
            if (_p2pInf != null)
            {
                DisplayMessage("[WiFi Direct] Stopping Discover ...");
                _p2pInf.StopDiscovery();
                bRet = true;
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Order of teardown: host interface, then P2P interface, then the adapter event is
        /// unhooked, then the adapter manager is disposed. Each interface is disposed only if it
        /// implements IDisposable, and the fields are nulled either way.
        /// </summary>
        public void ShutDownP2P()
        {
            _mutx.WaitOne();
            if (_hostInterface != null)
            {
                IDisposable hostInterface = _hostInterface as IDisposable;
                if (hostInterface != null)
                {
                    hostInterface.Dispose();
                }
            }
            _hostInterface = null;
            if (_p2pInf != null)
            {
                IDisposable dcP2PVInterface = _p2pInf as IDisposable;
                if (dcP2PVInterface != null)
                {
                    dcP2PVInterface.Dispose();
                }
            }
            _p2pInf = null;
            // The wlan interface is only unhooked and dropped here, whereas RemoveAdapter also
            // disposes it.
            if (_wlanInterface != null)
            {
                _wlanInterface.ProcessEvent -= new DCEventHandler(AdapterEventHandler);
                _wlanInterface = null;
            }
            if (_adapterMngr != null)
            {
                _adapterMngr.BroadcastEvent -= new DCEventHandler(AdapterManagerEventHandler);
                _adapterMngr.Dispose();
                _adapterMngr = null;
            }
            _mutx.ReleaseMutex();
        }

        /// <summary>
        /// Returns true only when the P2P call returned without a DCException. A null PIN with
        /// CONNECT_METHOD_USETHEIRPIN, or an unknown method, also returns false.
        /// </summary>
        public bool Connect(DCP2PDevice device, string pin, int method)
        {
            bool bRet = false;
            if (_p2pInf != null)
            {
                try
                {
                    // PBC needs no PIN; the peer list entry alone is passed.
                    if (method == CONNECT_METHOD_PBC)
                    {
                        _p2pInf.ConnectPeer(device);
                        bRet = true;
                    }
                    else if (method == CONNECT_METHOD_USETHEIRPIN)
                    {
                        if (pin != null)
                        {
                            _p2pInf.ConnectPeerUsingPeerPin(device, pin);
                            bRet = true;
                        }
                        else
                        {
                            Trace.WriteLine("************ pin is null");
                        }
                    }
                    else if (method == CONNECT_METHOD_USETHISPIN)
                    {
                        // The generated PIN is kept in _myPIN and exposed through GetMyPin.
                        _myPIN = _p2pInf.ConnectPeerUsingRandomPin(device);
                        Trace.WriteLine("************ pin generated");
                        bRet = true;
                    }
                }
                catch (DCException ex)
                {
                    Trace.WriteLine("Call to ConnectPeer failed Desc = "+ex.Message);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Finds the first peer whose address string equals the null-terminated UTF-16 text at
        /// strAdd, then delegates to Connect. The result is Connect's bool boxed as ValueType, and
        /// it is false when P2P is off, there is no list, or no address matches.
        /// </summary>
        public unsafe ValueType ConnectByAddress(char* strAdd, sbyte* strPin, int method)
        {
            string add = null;
            string pin = null;
            DCP2PDevice dev = null;
            DCP2PDevice[] devList = null;
            bool bRet = false;
            add = new string(strAdd);
            devList = _p2pInf != null ? _p2pInf.GetPeerList() : null;
            if (_p2pInf != null && devList != null)
            {
                foreach (DCP2PDevice d in devList)
                {
                    if (d.Address.ToString() == add)
                    {
                        dev = d;
                        break;
                    }
                }
                if (dev != null)
                {
                    // A null strPin leaves pin null, which Connect rejects only for
                    // CONNECT_METHOD_USETHEIRPIN. Otherwise the bytes are read as a
                    // null-terminated 8-bit string.
                    if (strPin != null)
                    {
                        pin = new string(strPin);
                    }
                    bRet = this.Connect(dev, pin, method);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Like ConnectByAddress but matches on the peer name with an exact, case-sensitive
        /// comparison; on duplicate names the first in list order wins.
        /// </summary>
        public unsafe bool ConnectByName(string devName, sbyte* strPin, int method)
        {
            DCP2PDevice dev = null;
            DCP2PDevice[] devList = null;
            string pin = null;
            bool bRet = false;
            devList = _p2pInf != null ? _p2pInf.GetPeerList() : null;
            if (_p2pInf != null && devList != null)
            {
                foreach (DCP2PDevice d in devList)
                {
                    if (d.name == devName)
                    {
                        dev = d;
                        break;
                    }
                }
                if (dev != null)
                {
                    if (strPin != null)
                    {
                        pin = new string(strPin);
                    }
                    bRet = this.Connect(dev, pin, method);
                }
            }
            return bRet;
        }

        /// <summary>
        /// True means the disconnect call was made on the host interface; false means none is
        /// attached.
        /// </summary>
        public bool Disconnect()
        {
            bool bRet = false;
            if (_hostInterface != null)
            {
                DisplayMessage("[WiFi Direct] Disconnect ...");
                _hostInterface.DisconnectNetwork();
                bRet = true;
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Replaces any profile of the same name: a failed delete is ignored and creation is still
        /// tried. userType is set on the caller's object itself. The result is false when the
        /// interface or profile is null or creation throws.
        /// </summary>
        public bool SaveHostProfile(DCHostProfile profile)
        {
            bool bStatus = true;
            if (_wlanInterface != null && profile != null)
            {
                try
                {
                    _wlanInterface.DeleteProfile(profile.profileName);
                }
                catch (Exception)
                {
                }
                profile.userType = DCProfileUserType.DC_PROFILE_USER_ALL;
                try
                {
                    _wlanInterface.CreateProfile(profile);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Failed to create profile:" + ex.Message);
                    bStatus = false;
                }
                return bStatus;
            }
            return false;
        }

        /// <summary>
        /// Returns the first host profile. If there is none, it builds a default hosted, WPA2-PSK
        /// profile named after the computer, saves it and returns it even if the save failed. It
        /// returns null when no wlan interface exists.
        /// </summary>
        public DCHostProfile LoadHostProfile()
        {
            DCHostProfile profile = null;
            if (_wlanInterface != null)
            {
                profile = _wlanInterface.GetFirstHostProfile();
                if (profile == null)
                {
                    profile = new DCHostProfile();
                    profile.autoConnect = false;
                    profile.networkType = DCNetworkType.DC_NETWORK_TYPE_HOSTED;
                    profile.hostapBand = DCAPWirelessBand.DC_AP_WIRELESS_band_a;
                    profile.hostChannel = 36;
                    profile.hostpreamble = DCPreamble.DC_PREAMBLE_SHORT;
                    profile.hostBeaconInterval = 100;
                    profile.hostDTIM = 1;
                    profile.hostKeyindex = 1;
                    profile.authentication = DCAuthMethod.DC_AUTH_OPEN;
                    profile.encryption = DCEncryptionMethod.DC_NET_AUTH_WPA2PSK;
                    profile.ssid = QueryComputerName();
                    SaveHostProfile(profile);
                }
            }
            return profile;
        }

        public DCP2PConfig GetP2PConfig()
        {
            return _currentP2PConfiguration;
        }

        /// <summary>
        /// The config is stored before it is pushed, so it stays current even if the push throws.
        /// </summary>
        public void UpdateP2PConfig(DCP2PConfig p2pConfig)
        {
            _currentP2PConfiguration = p2pConfig;
            _p2pInf.P2PConfigUpdate(p2pConfig);
        }

        /// <summary>
        /// Name and manufacturer fields are rewritten on every call, but the config is pushed only
        /// for an intent from 0 to 15. For example, nval 16 still edits the shared object in place,
        /// yet nothing is sent to the interface.
        /// </summary>
        public void UpdateGroupIntent(int nval)
        {
            DCP2PConfig config = GetP2PConfig();
            if (config != null)
            {
                config.devName = QueryComputerName();
                config.manufacturer = "Briveria";
                config.modelNum = "12345678";
                if (nval >= 0 && nval < 16)
                {
                    config.go_intent = nval;
                    this.UpdateP2PConfig(config);
                }
            }
        }

        public bool SetSubNetwork(byte b0, byte b1, byte b2, byte b3)
        {
            DCHostProfile profile = null;
            bool bStatus = false;
            string subStr = null;
            System.Net.IPAddress subnet = null;
            profile = LoadHostProfile();
            subStr = b0 + "." + b1 + "." + b2 + "." + b3;
            subnet = System.Net.IPAddress.Parse(subStr);
            if (subnet != null && profile != null && _wlanInterface != null)
            {
                try
                {
                    _wlanInterface.DeleteProfile(profile.profileName);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("delete profile failed : " + ex.Message);
                }
                profile.userType = DCProfileUserType.DC_PROFILE_USER_ALL;
                try
                {
                    // The subnet is set inside the try, so a failure here is traced like a failed
                    // create and returns false.
                    profile.dhcpSettings.subnet = subnet;
                    _wlanInterface.CreateProfile(profile);
                    bStatus = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("create profile failed : " + ex.Message);
                }
            }
            return bStatus;
        }

        /// <summary>
        /// Resets every interface and config field to null so the constructor starts from a known
        /// state.
        /// </summary>
        private void Init()
        {
            _wlanInterface = null;
            _p2pInf = null;
            _hostInterface = null;
            _adapterMngr = null;
            _adapter = null;
            _currentP2PConfiguration = null;
            this.P2PNeighbors = null;
        }

        /// <summary>
        /// Maps the request's password type to a Connect method code: default to PBC, the four PIN
        /// types to CONNECT_METHOD_USETHEIRPIN, X_PBC to CONNECT_METHOD_USETHISPIN. Any other type
        /// gives 0.
        /// </summary>
        private int GetConnectionIntFromReq(DCP2PConnectionRequest r)
        {
            int localConnMethod = 0;
            if (r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_DEFAULT)
            {
                localConnMethod = CONNECT_METHOD_PBC;
            }
            else if (r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_MACHINEADDRESSPIN || r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_PINCODE || r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_PINCODEDISPLAY || r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_REGISTRAR)
            {
                localConnMethod = CONNECT_METHOD_USETHEIRPIN;
            }
            else if (r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_X_PBC)
            {
                localConnMethod = CONNECT_METHOD_USETHISPIN;
            }
            return localConnMethod;
        }

        /// <summary>
        /// The same mapping as GetConnectionIntFromReq but to ConnectionTypes, with Unknown for
        /// unmatched types. The two must be changed together to stay consistent.
        /// </summary>
        private ConnectionTypes GetConnectionTypeFromReq(DCP2PConnectionRequest r)
        {
            ConnectionTypes localConnMethod = ConnectionTypes.Unknown;
            if (r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_DEFAULT)
            {
                localConnMethod = ConnectionTypes.QuickConnect;
            }
            else if (r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_MACHINEADDRESSPIN || r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_PINCODE || r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_PINCODEDISPLAY || r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_REGISTRAR)
            {
                localConnMethod = ConnectionTypes.UseTheirPin;
            }
            else if (r.connMethod == DCP2PDevicePasswordType.DC_P2P_PW_X_PBC)
            {
                localConnMethod = ConnectionTypes.UseMyPin;
            }
            return localConnMethod;
        }

        private void DisplayMessage(string msg)
        {
            Trace.WriteLine(msg);
        }

        /// <summary>
        /// An adapter is adopted only when the manager lists exactly one. With zero or several,
        /// _wlanInterface keeps its previous value, which is null on the first Run.
        /// </summary>
        private bool InitAdapter()
        {
            bool bInitAdapterSuccess = false;
            if (_adapterMngr.m_adapters != null && _adapterMngr.m_adapters.Length == 1)
            {
                _adapter = _adapterMngr.m_adapters[0];
                _wlanInterface = _adapter.wlanInterface;
            }
            if (_wlanInterface != null)
            {
                // Removing before adding keeps repeated Run calls from subscribing twice; removing
                // a handler that is not attached does nothing.
                _wlanInterface.ProcessEvent -= new DCEventHandler(AdapterEventHandler);
                _wlanInterface.ProcessEvent += new DCEventHandler(AdapterEventHandler);
                bInitAdapterSuccess = EnableP2PMode(true);
            }
            return bInitAdapterSuccess;
        }

        /// <summary>
        /// Acts only when an adapter was adopted and the manager now lists none. Discovery is
        /// stopped and the network disconnected while the interfaces still exist, and only then are
        /// they dropped.
        /// </summary>
        private void RemoveAdapter()
        {
            if (_adapter != null)
            {
                if (_adapterMngr.m_adapters == null || _adapterMngr.m_adapters.Length == 0)
                {
                    StopDiscovery();
                    Disconnect();
                    _hostInterface = null;
                    _p2pInf = null;
                    if (_wlanInterface != null)
                    {
                        _wlanInterface.ProcessEvent -= new DCEventHandler(AdapterEventHandler);
                        _wlanInterface.Dispose();
                        _wlanInterface = null;
                    }
                    _adapter = null;
                }
            }
        }

        /// <summary>
        /// Returns true once the P2P interface is set. A thrown failure is traced and returns false.
        /// </summary>
        private bool EnableP2PMode(bool enable)
        {
            DCHostProfile profile = null;
            bool bRet = false;
            try
            {
                if (_wlanInterface != null)
                {
                    // Same default profile as LoadHostProfile, but it is not saved until the P2P
                    // identity fields are filled in.
                    profile = _wlanInterface.GetFirstHostProfile();
                    if (profile == null)
                    {
                        profile = new DCHostProfile();
                        profile.autoConnect = false;
                        profile.networkType = DCNetworkType.DC_NETWORK_TYPE_HOSTED;
                        profile.hostapBand = DCAPWirelessBand.DC_AP_WIRELESS_band_a;
                        profile.hostChannel = 36;
                        profile.hostpreamble = DCPreamble.DC_PREAMBLE_SHORT;
                        profile.hostBeaconInterval = 100;
                        profile.hostDTIM = 1;
                        profile.hostKeyindex = 1;
                        profile.authentication = DCAuthMethod.DC_AUTH_OPEN;
                        profile.encryption = DCEncryptionMethod.DC_NET_AUTH_WPA2PSK;
                        profile.ssid = QueryComputerName();
                    }
                    // The P2P device name, manufacturer and model number are overwritten on every
                    // call, even for an existing profile.
                    profile.p2pSettings.devName = QueryComputerName();
                    profile.p2pSettings.manufacturer = "BRIVERIA";
                    profile.p2pSettings.modelNum = "0255501234";
                    // SaveHostProfile's result is ignored; P2P is enabled with these settings
                    // whether or not the save worked.
                    SaveHostProfile(profile);
                    _p2pInf = _wlanInterface.EnableP2PMode(enable, profile.p2pSettings);
                    if (_p2pInf != null)
                    {
                        // The config field and the profile now share one p2pSettings object.
                        _currentP2PConfiguration = profile.p2pSettings;
                        _hostInterface = _wlanInterface.hostInterface;
                        bRet = true;
                    }
                    else
                    {
                        DisplayMessage("[WiFi Direct] Failed to EnableP2PMode !");
                        return bRet;
                    }
                }
            }
            catch (Exception ex)
            {
                DisplayMessage("[WiFi Direct] Failed to EnableP2PMode : " + ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// Rereads the first host profile, sets its DHCP flag and asks the host interface to
        /// reconfigure only the DHCP service. The change is not written back through CreateProfile.
        /// </summary>
        private void RunDhcpServer(bool bRun)
        {
            DCHostProfile profile = _wlanInterface.GetFirstHostProfile();
            profile.enableDHCP = bRun;
            _hostInterface.ReconfigHostServices(profile, DCHostServiceType.DC_HOST_SERV_DHCP);
        }

        private void OnDevicePropertyFound(uint msg, DCEventArgs e)
        {
            // The ANSI copy is allocated in COM task memory and its pointer is passed as wParam.
            // The receiving window must free it with CoTaskMemFree. If the post fails, it is freed
            // here.
            IntPtr descPtr = Marshal.StringToCoTaskMemAnsi(e.description);
            IntPtr ret = NativeMethods.PostMessageW(_hwnd, msg, descPtr, IntPtr.Zero);
            if (ret == IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(descPtr);
            }
        }

        /// <summary>
        /// Same ownership rule as OnDevicePropertyFound: the receiver frees the string, or it is
        /// freed here when the post fails.
        /// </summary>
        private void OnDeviceServerIPFound(uint msg, DCEventArgs e)
        {
            IntPtr descPtr = Marshal.StringToCoTaskMemAnsi(e.description);
            IntPtr ret = NativeMethods.PostMessageW(_hwnd, msg, descPtr, IntPtr.Zero);
            if (ret == IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(descPtr);
            }
        }

        /// <summary>
        /// Builds a text like "name : Laptop; add : &lt;address&gt;; is Go : False" and posts it
        /// with the same ownership rule as the other On... helpers. A null peer posts nothing.
        /// </summary>
        private void OnP2PDeviceDiscovered(uint msg, DCEventArgs e)
        {
            DCP2PDevice peer = (DCP2PDevice)e.eventObj;
            string desc = null;
            if (peer != null)
            {
                desc = "name : "+ peer.name + "; add : " + peer.Address.ToString() + "; is Go : " + peer.isNetworkHost;
                IntPtr descPtr = Marshal.StringToCoTaskMemAnsi(desc);
                IntPtr ret = NativeMethods.PostMessageW(_hwnd, msg, descPtr, IntPtr.Zero);
                if (ret == IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(descPtr);
                }
            }
        }

        #endregion
      
        #region Dispose Pattern

        /// <summary>
        /// Only the disposing path releases anything, and no finalizer is declared here, so a false
        /// argument does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }
     
        // Public implementation of Dispose pattern callable by consumers. 
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object, since its resources are
            // already released.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// The handler is copied to a local first so an unsubscribe on another thread between the
        /// null check and the call cannot make it null.
        /// </summary>
        protected void raise_P2PEventHandler(object sender, DCEventArgs e)
        {
            DCEventHandler handler = this.P2PEventHandler;
            if (handler != null)
            {
                handler(sender,e);
            }
        }
        #endregion
    }
}
