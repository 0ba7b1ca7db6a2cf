// Stand-in for the WPA supplicant COM server and its Wi-Fi radio, which these machines lack.
// The radio's neighbourhood is a peers file: one peer a line, "#" starts a comment,
//   <address> name='<name>' [manufacturer='..'] [model='..'] [model_number='..'] [go_intent=<n>]
//   [pin=<pin>] [wfd_dev_info=0x<hex>] [request=<dev_passwd_id>] [ip=<go ip>] [go_state=<n>]
// Messages are raised synchronously, from inside the call that causes them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using DCWpaSupplicantLib;

namespace Stubs
{
    public class WpaSupplicantStub : IWpaAdapter, DCWpaCtlMsg
    {
        private List<Dictionary<string, string>> _peers = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> _found = new List<Dictionary<string, string>>();
        private List<_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler> _ctlHandlers = new List<_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler>();
        private int _goIntent;
        private string _devName;
        /// <summary>"GO" or "client" while a group is up, else null.</summary>
        private string _groupRole;

        public WpaSupplicantStub(string peersFile)
        {
            foreach (string line in File.ReadAllLines(peersFile))
            {
                string entry = line.Split('#')[0].Trim();
                if (entry.Length == 0)
                {
                    continue;
                }
                Dictionary<string, string> peer = new Dictionary<string, string>();
                peer["address"] = entry.Split(' ')[0];
                foreach (Match m in Regex.Matches(entry, "(\\w+)=(?:'([^']*)'|(\\S+))"))
                {
                    peer[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                }
                _peers.Add(peer);
            }
        }

        private static string Field(Dictionary<string, string> peer, string key)
        {
            string value;
            return peer.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>Sends a control message, as the server does, with the MSG_INFO level prefix.</summary>
        public void SendCtlEvent(string msg)
        {
            foreach (_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler handler in _ctlHandlers.ToArray())
            {
                handler((uint)tag_wpa_trace_level.MSG_INFO, "<" + (int)tag_wpa_trace_level.MSG_INFO + ">" + msg);
            }
        }

        /// <summary>The adapter is pulled out.</summary>
        public void Unplug()
        {
            SendCtlEvent("CTRL-EVENT-DRIVER-STATE STOPPED");
        }

        /// <summary>The adapter is plugged in again.</summary>
        public void Plug()
        {
            SendCtlEvent("CTRL-EVENT-DRIVER-STATE STARTED");
        }

        public uint Start(tag_wpa_trace_level trace_level)
        {
            return 0;
        }

        public void Stop()
        {
            _found.Clear();
            _groupRole = null;
        }

        public void P2PConfig(string devName, string devType, string manufacturer, string model, string modelNum, string serialNum, string ssidPosix)
        {
            _devName = devName;
        }

        public void P2PConfigOperation(int goIntent, int listenChannel, int opChannel, int listenClass, int opClass)
        {
            _goIntent = goIntent;
        }

        public void P2PDiscover(uint timeout, tag_p2p_discovery_type type)
        {
            _found = new List<Dictionary<string, string>>(_peers);
            foreach (Dictionary<string, string> peer in _peers)
            {
                string address = peer["address"];
                string wfdDevInfo = Field(peer, "wfd_dev_info");
                SendCtlEvent("P2P-DEVICE-FOUND " + address + " p2p_dev_addr=" + address + " name='" + peer["name"] + "'" + (wfdDevInfo != null ? " wfd_dev_info=" + wfdDevInfo : ""));
                if (Field(peer, "request") != null)
                {
                    SendCtlEvent("P2P-GO-NEG-REQUEST " + address + " dev_passwd_id=" + peer["request"] + " go_intent=" + PeerIntent(peer));
                }
            }
        }

        /// <summary>Discovery ends inside P2PDiscover, so there is no search left to stop.</summary>
        public void P2PStopDiscover()
        {
        }

        public tag_p2p_device[] get_p2pPeerList(bool discovered)
        {
            return _found.Select(peer => new tag_p2p_device
            {
                p2p_device_addr = PhysicalAddress.Parse(peer["address"]).GetAddressBytes(),
                device_name = peer["name"],
                manufacturer = Field(peer, "manufacturer"),
                model_name = Field(peer, "model"),
                model_number = Field(peer, "model_number"),
                go_state = (tag_p2p_go_state)int.Parse(Field(peer, "go_state") ?? "0")
            }).ToArray();
        }

        private static int PeerIntent(Dictionary<string, string> peer)
        {
            return int.Parse(Field(peer, "go_intent") ?? "7");
        }

        /// <summary>
        /// Keypad needs the peer's PIN; display hands back a new PIN. Then the side with the higher
        /// go intent becomes group owner, this side on a tie.
        /// </summary>
        public int P2PConnectPeer(byte[] peerAddr, string pin, tag_p2p_wps_method pinMethod, bool skipNegotiation, out string pNewPin)
        {
            pNewPin = null;
            Dictionary<string, string> peer = _found.Find(p => PhysicalAddress.Parse(p["address"]).Equals(new PhysicalAddress(peerAddr)));
            if (peer == null || (pinMethod == tag_p2p_wps_method.DC_WPS_PIN_KEYPAD && pin != Field(peer, "pin")))
            {
                return -1;
            }
            if (pinMethod == tag_p2p_wps_method.DC_WPS_PIN_DISPLAY)
            {
                pNewPin = NewWpsPin();
            }
            string address = peer["address"];
            // Equal intents always make this side group owner in this stub. In Wi-Fi Direct group
            // owner negotiation, a tie-breaker bit decides equal intents, and two intents of 15
            // fail.
            if (_goIntent >= PeerIntent(peer))
            {
                _groupRole = "GO";
                SendCtlEvent("P2P-GROUP-STARTED p2p-wlan0-0 GO ssid=\"DIRECT-" + _devName + "\" freq=2437");
                SendCtlEvent("AP-STA-CONNECTED " + address + " p2p_dev_addr=" + address);
            }
            else
            {
                _groupRole = "client";
                string ip = Field(peer, "ip");
                SendCtlEvent("P2P-GROUP-STARTED p2p-wlan0-0 client ssid=\"DIRECT-" + peer["name"] + "\" freq=2437 go_dev_addr=" + address + (ip != null ? " go_ip_addr=" + ip : ""));
            }
            return 0;
        }

        /// <summary>Seven random digits and the WPS checksum digit.</summary>
        private static string NewWpsPin()
        {
            int pin = Random.Shared.Next(10000000);
            int accum = 0;
            for (int rest = pin; rest > 0; rest /= 100)
            {
                accum += 3 * (rest % 10) + (rest / 10) % 10;
            }
            return (pin * 10 + (10 - accum % 10) % 10).ToString("D8");
        }

        public void Disconnect()
        {
            if (_groupRole != null)
            {
                SendCtlEvent("P2P-GROUP-REMOVED p2p-wlan0-0 " + _groupRole + " reason=REQUESTED");
                _groupRole = null;
            }
        }

        public void add_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler)
        {
            _ctlHandlers.Add(eventHandler);
        }

        public void remove_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler)
        {
            _ctlHandlers.Remove(eventHandler);
        }

        // Members the library never calls.
        public void add_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler) => throw new NotSupportedException();
        public void remove_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler) => throw new NotSupportedException();
        public uint EnableTrace(string traceFilepath) => throw new NotSupportedException();
        public void ConfigFile(string filePath) => throw new NotSupportedException();
        public void Scan() => throw new NotSupportedException();
        public void ConnectNetwork(uint id) => throw new NotSupportedException();
        public void ConfigNetwork0_PSK(string ssid, string psk) => throw new NotSupportedException();
        public void StartWPSPushButtonControl(byte[] bssid) => throw new NotSupportedException();
        public bool P2PGetGOState(out string ssid, out byte[] devAddr) => throw new NotSupportedException();
        public void P2PAddGroup(bool persistent, int freq) => throw new NotSupportedException();
        public void P2PInvite(string groupIntf, byte[] peerAddr, byte[] goDevAddr) => throw new NotSupportedException();
        public void P2PSendProvReq(byte[] peer, tag_p2p_wps_method provMethod) => throw new NotSupportedException();
        public string StartWPSPinMethod(byte[] bssid, string pin) => throw new NotSupportedException();
        public void P2PListen(uint timeout) => throw new NotSupportedException();
        public void P2PCancelConnecting() => throw new NotSupportedException();
        public bool P2PStartPersitedGroup(string groupName, int freq) => throw new NotSupportedException();
        public void P2PConfigPersistedGroup(string ssid, string psk, bool go, byte[] bssid) => throw new NotSupportedException();
        public bool P2PInivtePersistedGroup(string groupName, byte[] peerAddr) => throw new NotSupportedException();
        public string[] P2PServiceListUpnp() => throw new NotSupportedException();
        public void P2PServiceFlush() => throw new NotSupportedException();
        public int P2PServiceAddUpnp(byte version, string service) => throw new NotSupportedException();
        public int P2PServiceDelUpnp(byte version, string service) => throw new NotSupportedException();
        public int P2PServiceDiscoveryUpnp(byte[] peerAddr, byte version, string service) => throw new NotSupportedException();
        public int P2PServiceDiscoveryCancel(int reqId) => throw new NotSupportedException();
        public void EnableHT40Mode(bool enable) => throw new NotSupportedException();
        public int SetDisplayIEsCmd(string iesCmd) => throw new NotSupportedException();
    }
}
