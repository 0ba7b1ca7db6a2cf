using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using DCWlanWrap;
using Pritebex.DCWlan;
using Stubs;
using Xunit;

namespace DCWlan.Tests
{
    /// <summary>
    /// DCWlanUtility as the host window uses it, over the supplicant and user32 stand-ins. Each test
    /// posts to a window of its own.
    /// </summary>
    public class DCWlanUtilityTests : IDisposable
    {
        /// <summary>
        /// Static and pre-incremented per instance, so every test gets a distinct handle and no
        /// test reads messages queued for another test's window.
        /// </summary>
        private static int _lastWindow = 100;
        private WpaSupplicantStub _radio;
        private DCWlanUtility _utility;
        private IntPtr _hwnd = (IntPtr)(++_lastWindow);
        private List<DCEventArgs> _events = new List<DCEventArgs>();

        public DCWlanUtilityTests()
        {
            _radio = Radio.PlugIn();
            _utility = new DCWlanUtility();
            // Set before Run, so the message Run posts lands on this test's window, as the first
            // test asserts.
            _utility.SetWindowsHandle(_hwnd);
            _utility.P2PEventHandler += (sender, e) => _events.Add(e);
        }

        public void Dispose()
        {
            _utility.Dispose();
        }

        /// <summary>Runs and discovers, and drops the messages that this posts.</summary>
        private void RunAndDiscover()
        {
            _utility.Run();
            _utility.StartDiscovery();
            WindowMessages.Take(_hwnd);
        }

        private unsafe bool Connect(string name, string pin, int method)
        {
            // The PIN is copied to CoTaskMem as ANSI for the sbyte* parameter and freed once the
            // call returns; a null pin yields a zero pointer, which the tests pass for methods
            // that take no PIN.
            IntPtr pinText = Marshal.StringToCoTaskMemAnsi(pin);
            bool connected = _utility.ConnectByName(name, (sbyte*)pinText, method);
            Marshal.FreeCoTaskMem(pinText);
            return connected;
        }

        [Fact]
        public void RunPostsRunMessageAndSucceeds()
        {
            Assert.True(_utility.Run());
            // Run posts exactly one message, code 2040, with no text.
            Assert.Equal(new[] { "msg 2040: " }, WindowMessages.Take(_hwnd));
        }

        [Fact]
        public void StartDiscoveryBeforeRunFails()
        {
            Assert.False(_utility.StartDiscovery());
        }

        [Fact]
        public void DiscoveryPostsPeersAndRequestsAndListsThem()
        {
            _utility.Run();
            WindowMessages.Take(_hwnd);

            Assert.True(_utility.StartDiscovery());
            List<string> messages = WindowMessages.Take(_hwnd);

            Assert.Equal("msg 2041: name : Living Room TV; add : 021122334455; is Go : False", messages[0]);
            Assert.Equal("msg 2042: add : 021122334455; wfd_dev_info=0x00111c440032", messages[1]);
            Assert.Equal("msg 2041: name : Phone; add : 02AABBCCDD01; is Go : True", messages[2]);
            // The last message is the connect request, code 2044, whose lParam carries the
            // request's connection method.
            Assert.Equal("msg 2044: 02AABBCCDD02 lParam=2", messages.Last());
            Assert.Equal(new[] { "Living Room TV", "Phone", "Printer" }, _utility.GetPeersList());
            P2PDevice[] devices = _utility.GetPeersDeviceList();
            Assert.Equal(new[] { "021122334455", "02AABBCCDD01", "02AABBCCDD02" }, devices.Select(d => d._devAddress));
            Assert.Equal("Living Room TV (Acme TV1 100)", devices[0]._description);
        }

        [Fact]
        public void ConnectByNameUsesEachMethod()
        {
            RunAndDiscover();

            Assert.True(Connect("Living Room TV", null, 4));
            Assert.True(Connect("Living Room TV", "12345670", 3));
            Assert.False(Connect("Living Room TV", "11111111", 3));
            Assert.False(Connect("Living Room TV", null, 3));
            Assert.False(Connect("Living Room TV", null, 9));
            Assert.Null(_utility.GetMyPin());
            Assert.True(Connect("Living Room TV", null, 2));
            Assert.Matches("^[0-9]{8}$", _utility.GetMyPin());
            _utility.CleanMyPin();
            Assert.Null(_utility.GetMyPin());
        }

        [Fact]
        public unsafe void ConnectByAddressTakesNativeStrings()
        {
            RunAndDiscover();
            IntPtr pin = Marshal.StringToCoTaskMemAnsi("12345670");

            // fixed pins the managed strings so their UTF-16 pointers stay valid for the address
            // parameter, while the PIN goes as an ANSI sbyte pointer; an address absent from the
            // discovered peers fails even with a method that needs no PIN.
            fixed (char* known = "021122334455")
            fixed (char* unknown = "021122334466")
            {
                Assert.Equal(true, _utility.ConnectByAddress(known, (sbyte*)pin, 3));
                Assert.Equal(false, _utility.ConnectByAddress(unknown, null, 4));
            }
            Marshal.FreeCoTaskMem(pin);
        }

        [Fact]
        public void GroupOwnerLeasesInOrderFromItsSubnetUntilDisconnect()
        {
            RunAndDiscover();

            Assert.True(_utility.SetSubNetwork(10, 0, 0, 0));
            Connect("Living Room TV", null, 4);
            Connect("Printer", null, 4);
            _utility.GetNeighborList();

            Assert.Equal(new[] { "msg 2043: 10.0.0.2", "msg 2043: 10.0.0.3" }, WindowMessages.Take(_hwnd));
            Assert.Equal(new[] { "021122334455 10.0.0.2", "02AABBCCDD02 10.0.0.3" }, _utility.P2PNeighbors.Select(d => d.Address + " " + d.ipAddress));
            Assert.True(_utility.Disconnect());
            _utility.GetNeighborList();
            Assert.Empty(_utility.P2PNeighbors);
        }

        [Fact]
        public void ClientPostsTheGroupOwnersAddress()
        {
            RunAndDiscover();
            // Intent 0 makes this side a client, so the only message is the group owner's address
            // rather than a lease.
            _utility.UpdateGroupIntent(0);

            Connect("Phone", null, 4);

            Assert.Equal(new[] { "msg 2043: 192.168.49.1" }, WindowMessages.Take(_hwnd));
        }

        [Fact]
        public void HostProfileDefaultsAndGroupIntentRange()
        {
            RunAndDiscover();

            DCHostProfile profile = _utility.LoadHostProfile();

            Assert.Equal(Environment.MachineName, profile.profileName);
            Assert.Equal(DCEncryptionMethod.DC_NET_AUTH_WPA2PSK, profile.encryption);
            Assert.Equal("BRIVERIA", profile.p2pSettings.manufacturer);
            Assert.Same(profile.p2pSettings, _utility.GetP2PConfig());
            _utility.UpdateGroupIntent(0);
            _utility.UpdateGroupIntent(16);
            Connect("Living Room TV", null, 4);
            Assert.Equal(0, _utility.GetP2PConfig().go_intent);
            Assert.Equal("Briveria", _utility.GetP2PConfig().manufacturer);
            // Intent 0 was pushed and 16 was not, so this side joined as a client, with no lease.
            Assert.Empty(WindowMessages.Take(_hwnd));
        }

        [Fact]
        public void AdapterUnpluggedAndPluggedInAgain()
        {
            RunAndDiscover();
            _events.Clear();

            _radio.Unplug();
            // Discovery is tried while unplugged and must fail. Removal and arrival are the only
            // events recorded after the clear. Once plugged back in, discovery posts five messages
            // again: the three peers, the property line and the connect request.
            bool discoversUnplugged = _utility.StartDiscovery();
            _radio.Plug();

            Assert.False(discoversUnplugged);
            Assert.Equal(new[] { DCEventType.DC_EVENT_ADAPTER_REMOVAL, DCEventType.DC_EVENT_ADAPTER_ARRIVAL }, _events.Select(e => e.eventType));
            Assert.True(_utility.StartDiscovery());
            Assert.Equal(5, WindowMessages.Take(_hwnd).Count);
        }

        [Fact]
        public void ShutDownTwiceLeavesNothingAttached()
        {
            _utility.Run();

            _utility.ShutDownP2P();
            _utility.ShutDownP2P();
            _radio.Plug();

            Assert.False(_utility.StartDiscovery());
            Assert.Empty(_events);
        }
    }
}
