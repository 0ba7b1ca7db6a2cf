/*
 * Represents one adapter. It keeps host profiles in an in-memory list keyed by profileName, builds
 * the P2P and host interfaces in EnableP2PMode, and subscribes to the supplicant's control
 * messages in its constructor. WpaCtlEventHandler strips the level prefix, switches on the first
 * word and raises ProcessEvent with a peer, a connection request or null as eventObj.
 * AP-STA-CONNECTED messages go to the host interface, which raises SERVER_IP back through
 * RaiseEvent. The static factories are read by the adapter manager's constructor, so they must be
 * set before it is created.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using DCWpaSupplicantLib;

namespace Pritebex.DCWlan
{
    /// <summary>
    /// One WLAN adapter: keeps its host profiles in memory and turns the supplicant's control
    /// messages into ProcessEvent events.
    /// </summary>
    public class DCWlanVInterface : IDisposable
    {
        /// <summary>
        /// When this is false, DCAdaptersManager creates no supplicant objects and no adapters.
        /// </summary>
        public static bool wpaSupplicantEnabled;
        /// <summary>
        /// Create the supplicant objects; where COM is absent a stand-in is put here before the
        /// adapter manager is created.
        /// </summary>
        public static Func<IWpaAdapter> wpaAdapterFactory = () => new WpaAdapterClass();
        public static Func<DCWpaCtlMsg> wpaCtlMsgFactory = () => new DCWpaCtlMsgClass();

        private IWpaAdapter         _wpaAdapter;
        private DCWpaCtlMsg         _wpaCtlMsg;
        private DCP2PVInterface     _p2pInterface;
        private DCHostVInterface    _hostInterface;
        private List<DCHostProfile> _profiles;

        public event DCEventHandler ProcessEvent;

        internal DCWlanVInterface(IWpaAdapter wpaAdapter, DCWpaCtlMsg wpaCtlMsg)
        {
            _wpaAdapter = wpaAdapter;
            _wpaCtlMsg = wpaCtlMsg;
            _profiles = new List<DCHostProfile>();
            _wpaCtlMsg.add_WpaCtlEvent(new _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler(WpaCtlEventHandler));
        }

        /// <summary>
        /// Null until EnableP2PMode.
        /// </summary>
        public DCHostVInterface hostInterface
        {
            get { return _hostInterface; }
        }

        public void CreateProfile(DCHostProfile profile)
        {
            // Names are compared with ==, so the check is case-sensitive; a duplicate throws and
            // leaves the list unchanged.
            if (FindProfile(profile.profileName) != null)
            {
                throw new DCException("Profile " + profile.profileName + " already exists");
            }
            _profiles.Add(profile);
        }

        public void DeleteProfile(string profileName)
        {
            DCHostProfile profile = FindProfile(profileName);
            if (profile == null)
            {
                throw new DCException("Profile " + profileName + " does not exist");
            }
            _profiles.Remove(profile);
        }

        public DCHostProfile GetFirstHostProfile()
        {
            // DC_NETWORK_TYPE_HOSTED is the enum's only and default value, so this normally
            // returns the first profile added, or null when there are none.
            return _profiles.Find(p => p.networkType == DCNetworkType.DC_NETWORK_TYPE_HOSTED);
        }

        private DCHostProfile FindProfile(string profileName)
        {
            return _profiles.Find(p => p.profileName == profileName);
        }

        /// <summary>
        /// Each call replaces both interfaces, so the host interface's station list starts empty
        /// again.
        /// </summary>
        public DCP2PVInterface EnableP2PMode(bool enable, DCP2PConfig config)
        {
            _p2pInterface = new DCP2PVInterface(_wpaAdapter);
            _p2pInterface.P2PConfigUpdate(config);
            _hostInterface = new DCHostVInterface(this, _wpaAdapter);
            return _p2pInterface;
        }

        /// <summary>
        /// The message without its leading "&lt;level&gt;".
        /// </summary>
        internal static string MessageText(string msg)
        {
            // For example, "<3>AP-STA-CONNECTED 02:00:00:00:00:01" becomes "AP-STA-CONNECTED
            // 02:00:00:00:00:01"; only a prefix at the very start is removed.
            return Regex.Replace(msg, "^<[0-9]+>", "");
        }

        /// <summary>
        /// The value of "key=value" in a message, or null when the message has no such key.
        /// </summary>
        private static string MessageValue(string text, string key)
        {
            // The pattern needs a space before the key, and the value stops at the next
            // whitespace. For example, key dev_passwd_id in "P2P-GO-NEG-REQUEST 02:00:00:00:00:01
            // dev_passwd_id=4 go_intent=7" gives "4".
            Match m = Regex.Match(text, " " + key + "=(\\S+)");
            return m.Success ? m.Groups[1].Value : null;
        }

        private void WpaCtlEventHandler(uint level, string msg)
        {
            string text = MessageText(msg);
            // For device, request and station messages, words[1] is an address; for group
            // messages, words[2] is the role, as in "P2P-GROUP-STARTED p2p-wlan0-0 GO ...".
            string[] words = text.Split(' ');
            switch (words[0])
            {
                case "P2P-DEVICE-FOUND":
                    // FindPeer reads the adapter's current peer list, so the peer is null when the
                    // address is not listed there.
                    DCP2PDevice peer = _p2pInterface.FindPeer(words[1]);
                    RaiseEvent(DCEventType.DC_EVENT_P2P_DEVICE_FOUND, text, peer);
                    string wfdDevInfo = MessageValue(text, "wfd_dev_info");
                    if (wfdDevInfo != null)
                    {
                        // This is raised after DEVICE_FOUND and only when wfd_dev_info is present.
                        // The address is printed by PhysicalAddress.ToString as hex without
                        // separators, so 02:00:00:00:00:01 appears as 020000000001.
                        RaiseEvent(DCEventType.DC_EVENT_P2P_DEVICE_PROPERTY, "add : " + PhysicalAddress.Parse(words[1]) + "; wfd_dev_info=" + wfdDevInfo, peer);
                    }
                    break;
                case "P2P-GO-NEG-REQUEST":
                    DCP2PConnectionRequest request = new DCP2PConnectionRequest();
                    request.device = _p2pInterface.FindPeer(words[1]);
                    // The id is cast straight to the enum, so 4 gives DC_P2P_PW_X_PBC; a message
                    // without dev_passwd_id makes int.Parse throw ArgumentNullException.
                    request.connMethod = (DCP2PDevicePasswordType)int.Parse(MessageValue(text, "dev_passwd_id"));
                    RaiseEvent(DCEventType.DC_EVENT_P2P_CONNECTION_REQUEST, text, request);
                    break;
                case "P2P-GROUP-STARTED":
                    string goIpAddress = MessageValue(text, "go_ip_addr");
                    // As group owner this side raises HOST_STARTED. As a client it reports the
                    // owner's address as SERVER_IP with no device object, but only when go_ip_addr
                    // is present.
                    if (words[2] == "GO")
                    {
                        RaiseEvent(DCEventType.DC_EVENT_HOST_STARTED, text, null);
                    }
                    else if (goIpAddress != null)
                    {
                        RaiseEvent(DCEventType.DC_EVENT_SERVER_IP, goIpAddress, null);
                    }
                    break;
                case "P2P-GROUP-REMOVED":
                    if (words[2] == "GO")
                    {
                        // The stations are forgotten before HOST_STOPPED is raised, so handlers
                        // already see an empty device list.
                        _hostInterface.ForgetStations();
                        RaiseEvent(DCEventType.DC_EVENT_HOST_STOPPED, text, null);
                    }
                    break;
                case "AP-STA-CONNECTED":
                    // The host interface records the station and, while DHCP is on, raises
                    // SERVER_IP back through RaiseEvent.
                    _hostInterface.AddStation(PhysicalAddress.Parse(words[1]));
                    break;
            }
        }

        internal void RaiseEvent(DCEventType eventType, string description, object eventObj)
        {
            // Copying the handler to a local means that a handler removed between the check and
            // the call cannot turn it into a null call.
            DCEventHandler handler = ProcessEvent;
            if (handler != null)
            {
                handler(this, new DCEventArgs { eventType = eventType, description = description, eventObj = eventObj });
            }
        }

        public void Dispose()
        {
            // The new delegate equals the one added in the constructor because both wrap the same
            // method on the same instance.
            _wpaCtlMsg.remove_WpaCtlEvent(new _IDCWpaCtlMsgEvents_WpaCtlEventEventHandler(WpaCtlEventHandler));
        }
    }
}
