/*
 * Wraps the supplicant adapter for P2P use. The discovery calls pass straight through. GetPeerList
 * converts the adapter's peer records into DCP2PDevice objects, and FindPeer searches a fresh copy
 * of that list by address. The three public connect methods differ only in the WPS method and PIN
 * they hand to Connect, which throws DCException on any non-zero result. P2PConfigUpdate pushes
 * the device name, manufacturer, model number and group owner intent.
 */
using System;
using System.Net.NetworkInformation;
using DCWpaSupplicantLib;

namespace Pritebex.DCWlan
{
    /// <summary>
    /// The P2P side of an adapter: discovery, the peer list and connecting to a peer.
    /// </summary>
    public class DCP2PVInterface
    {
        private IWpaAdapter _wpaAdapter;

        internal DCP2PVInterface(IWpaAdapter wpaAdapter)
        {
            _wpaAdapter = wpaAdapter;
        }

        public void StartDiscovery()
        {
            _wpaAdapter.P2PDiscover(0, tag_p2p_discovery_type.DC_P2P_FIND_START_WITH_FULL);
        }

        public void StopDiscovery()
        {
            _wpaAdapter.P2PStopDiscover();
        }

        public DCP2PDevice[] GetPeerList()
        {
            // Each call queries the adapter again and builds new objects, so callers such as
            // FindPeer always get fresh instances.
            tag_p2p_device[] records = _wpaAdapter.get_p2pPeerList(true);
            DCP2PDevice[] peers = new DCP2PDevice[records.Length];
            for (int i = 0; i < records.Length; i++)
            {
                DCP2PDevice peer = new DCP2PDevice();
                peer.Address = new PhysicalAddress(records[i].p2p_device_addr);
                peer.name = records[i].device_name;
                peer.manufacturer = records[i].manufacturer;
                peer.model = records[i].model_name;
                peer.modelNumber = records[i].model_number;
                // Only the DC_REMOTE_GO state counts as a network host; every other state gives
                // false.
                peer.isNetworkHost = records[i].go_state == tag_p2p_go_state.DC_REMOTE_GO;
                peers[i] = peer;
            }
            return peers;
        }

        /// <summary>
        /// The listed peer with this address, or null.
        /// </summary>
        internal DCP2PDevice FindPeer(string address)
        {
            // Text that PhysicalAddress.Parse cannot read throws FormatException; a matching
            // address compares by its bytes, so the separator style does not matter.
            PhysicalAddress peerAddress = PhysicalAddress.Parse(address);
            return Array.Find(GetPeerList(), d => d.Address.Equals(peerAddress));
        }

        public void ConnectPeer(DCP2PDevice device)
        {
            Connect(device, null, tag_p2p_wps_method.DC_WPS_PBC);
        }

        public void ConnectPeerUsingPeerPin(DCP2PDevice device, string pin)
        {
            Connect(device, pin, tag_p2p_wps_method.DC_WPS_PIN_KEYPAD);
        }

        /// <summary>
        /// Returns the PIN that this side shows and the peer enters.
        /// </summary>
        public string ConnectPeerUsingRandomPin(DCP2PDevice device)
        {
            return Connect(device, null, tag_p2p_wps_method.DC_WPS_PIN_DISPLAY);
        }

        private string Connect(DCP2PDevice device, string pin, tag_p2p_wps_method method)
        {
            string newPin = null;
            // The pin argument is null except in keypad mode; the adapter fills newPin, which only
            // display mode hands back to the caller.
            int result = _wpaAdapter.P2PConnectPeer(device.Address.GetAddressBytes(), pin, method, false, out newPin);
            if (result != 0)
            {
                throw new DCException("P2PConnectPeer failed: " + result);
            }
            return newPin;
        }

        public void P2PConfigUpdate(DCP2PConfig config)
        {
            _wpaAdapter.P2PConfig(config.devName, null, config.manufacturer, null, config.modelNum, null, null);
            _wpaAdapter.P2PConfigOperation(config.go_intent, 1, 1, 81, 81);
        }
    }
}
