using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using DCWpaSupplicantLib;

namespace Pritebex.DCWlan
{
    /// <summary>
    /// The group owner side of an adapter: the stations in our group and the DHCP leases they get.
    /// </summary>
    public class DCHostVInterface
    {
        private DCWlanVInterface    _wlanInterface;
        private IWpaAdapter         _wpaAdapter;
        private List<DCDevice>      _stations;
        /// <summary>
        /// The network leases are taken from; null while DHCP is stopped.
        /// </summary>
        private IPAddress           _dhcpSubnet;

        internal DCHostVInterface(DCWlanVInterface wlanInterface, IWpaAdapter wpaAdapter)
        {
            _wlanInterface = wlanInterface;
            _wpaAdapter = wpaAdapter;
            _stations = new List<DCDevice>();
        }

        public DCDevice[] GetDeviceList()
        {
            return _stations.ToArray();
        }

        public void DisconnectNetwork()
        {
            _wpaAdapter.Disconnect();
        }

        /// <summary>
        /// Starts DHCP leasing when the profile enables it, and stops it otherwise.
        /// </summary>
        public bool ReconfigHostServices(DCHostProfile profile, DCHostServiceType service)
        {
            _dhcpSubnet = null;
            if (profile.enableDHCP)
            {
                _dhcpSubnet = profile.dhcpSettings.subnet ?? IPAddress.Parse("192.168.137.0");
            }
            return true;
        }

        /// <summary>
        /// The group owner keeps subnet+1, so the n-th station to join gets subnet+1+n.
        /// </summary>
        internal void AddStation(PhysicalAddress address)
        {
            DCDevice station = new DCDevice();
            station.Address = address;
            _stations.Add(station);
            if (_dhcpSubnet != null)
            {
                byte[] ip = _dhcpSubnet.GetAddressBytes();
                ip[3] += (byte)(1 + _stations.Count);
                station.ipAddress = new IPAddress(ip);
                _wlanInterface.RaiseEvent(DCEventType.DC_EVENT_SERVER_IP, station.ipAddress.ToString(), station);
            }
        }

        internal void ForgetStations()
        {
            _stations.Clear();
        }
    }
}
