using System.Collections.Generic;
using System.Linq;
using System.Net;
using Pritebex.DCWlan;
using Stubs;
using Xunit;

namespace DCWlan.Tests
{
    /// <summary>
    /// Pritebex.DCWlan as the adapter manager builds it over the supplicant stand-in.
    /// </summary>
    public class DCWlanTests
    {
        private WpaSupplicantStub _radio;
        private DCWlanVInterface _wlan;
        private DCP2PVInterface _p2p;
        private List<DCEventArgs> _events = new List<DCEventArgs>();

        public DCWlanTests()
        {
            // The factories and the supplicant flag are static, so each test replaces what the
            // previous test left before the interface and P2P mode are built.
            _radio = Radio.PlugIn();
            DCWlanVInterface.wpaSupplicantEnabled = true;
            _wlan = new DCAdaptersManager().m_adapters[0].wlanInterface;
            _wlan.ProcessEvent += (sender, e) => _events.Add(e);
            _p2p = _wlan.EnableP2PMode(true, new DCP2PConfig());
        }

        private DCP2PDevice Peer(string name)
        {
            // First throws if discovery has not reported a peer with exactly this name, so the
            // tests call StartDiscovery before any lookup.
            return _p2p.GetPeerList().First(d => d.name == name);
        }

        [Fact]
        public void DiscoveryRaisesFoundPropertyAndRequest()
        {
            _p2p.StartDiscovery();

            Assert.Equal(new[] { DCEventType.DC_EVENT_P2P_DEVICE_FOUND, DCEventType.DC_EVENT_P2P_DEVICE_PROPERTY, DCEventType.DC_EVENT_P2P_DEVICE_FOUND, DCEventType.DC_EVENT_P2P_DEVICE_FOUND, DCEventType.DC_EVENT_P2P_CONNECTION_REQUEST }, _events.Select(e => e.eventType));
            Assert.Equal("Living Room TV (Acme TV1 100)", ((DCP2PDevice)_events[0].eventObj).Description);
            Assert.Equal("add : 021122334455; wfd_dev_info=0x00111c440032", _events[1].description);
            Assert.True(((DCP2PDevice)_events[2].eventObj).isNetworkHost);
            DCP2PConnectionRequest request = (DCP2PConnectionRequest)_events[4].eventObj;
            Assert.Equal("Printer", request.device.name);
            Assert.Equal(DCP2PDevicePasswordType.DC_P2P_PW_X_PBC, request.connMethod);
        }

        [Fact]
        public void GroupOwnerLeasesOnlyWhileDhcpRuns()
        {
            DCHostProfile profile = new DCHostProfile();
            _p2p.StartDiscovery();
            // Cleared so the asserted sequence starts with the connects and leaves out the
            // discovery events.
            _events.Clear();

            _p2p.ConnectPeer(Peer("Living Room TV"));
            // Read before DHCP is enabled; the null address asserted below shows that a peer
            // joining then gets no lease.
            DCDevice unleased = _wlan.hostInterface.GetDeviceList().Single();
            profile.enableDHCP = true;
            _wlan.hostInterface.ReconfigHostServices(profile, DCHostServiceType.DC_HOST_SERV_DHCP);
            _p2p.ConnectPeer(Peer("Printer"));
            _wlan.hostInterface.DisconnectNetwork();

            // Each connect raises a host-started event, but only the second one, made after DHCP
            // was enabled, adds a server-IP event; the disconnect ends with a stopped event and an
            // empty device list.
            Assert.Equal(new[] { DCEventType.DC_EVENT_HOST_STARTED, DCEventType.DC_EVENT_HOST_STARTED, DCEventType.DC_EVENT_SERVER_IP, DCEventType.DC_EVENT_HOST_STOPPED }, _events.Select(e => e.eventType));
            Assert.Null(unleased.ipAddress);
            Assert.Equal("192.168.137.3", _events[2].description);
            Assert.Equal(IPAddress.Parse("192.168.137.3"), ((DCDevice)_events[2].eventObj).ipAddress);
            Assert.Empty(_wlan.hostInterface.GetDeviceList());
        }

        [Fact]
        public void ClientReportsGoAddressAndOtherLinesAreIgnored()
        {
            // Intent 0 makes this side join as a client, so the only expected event is the server
            // IP carrying the group owner's address; neither the disconnect nor the scan-results
            // line adds one.
            _p2p.P2PConfigUpdate(new DCP2PConfig { go_intent = 0 });
            _p2p.StartDiscovery();
            _events.Clear();

            _p2p.ConnectPeer(Peer("Phone"));
            _wlan.hostInterface.DisconnectNetwork();
            _radio.SendCtlEvent("CTRL-EVENT-SCAN-RESULTS");

            DCEventArgs serverIp = Assert.Single(_events);
            Assert.Equal(DCEventType.DC_EVENT_SERVER_IP, serverIp.eventType);
            Assert.Equal("192.168.49.1", serverIp.description);
        }

        [Fact]
        public void ProfileStoreRejectsDuplicateAndMissingNames()
        {
            _wlan.CreateProfile(new DCHostProfile { ssid = "home" });

            Assert.Throws<DCException>(() => _wlan.CreateProfile(new DCHostProfile { ssid = "home" }));
            Assert.Throws<DCException>(() => _wlan.DeleteProfile("away"));
            // The rejected second create and the failed delete leave the first profile in place as
            // the first host profile.
            Assert.Equal("home", _wlan.GetFirstHostProfile().profileName);
        }

    }
}
