using System.Net;
using System.Net.NetworkInformation;

namespace Pritebex.DCWlan
{
    public class DCDevice
    {
        public PhysicalAddress  Address;
        /// <summary>
        /// Null until an address is leased to the device.
        /// </summary>
        public IPAddress        ipAddress;
    }

    public class DCP2PDevice : DCDevice
    {
        public string   name;
        public string   manufacturer;
        public string   model;
        public string   modelNumber;
        /// <summary>
        /// True when the peer is the group owner of a group of its own.
        /// </summary>
        public bool     isNetworkHost;

        public string Description
        {
            get { return name + " (" + manufacturer + " " + model + " " + modelNumber + ")"; }
        }
    }

    /// <summary>
    /// The values are the WPS device-password ids that a peer's request carries.
    /// </summary>
    public enum DCP2PDevicePasswordType
    {
        DC_P2P_PW_DEFAULT = 0,
        DC_P2P_PW_PINCODE = 1,
        DC_P2P_PW_MACHINEADDRESSPIN = 2,
        DC_P2P_PW_PINCODEDISPLAY = 3,
        DC_P2P_PW_X_PBC = 4,
        DC_P2P_PW_REGISTRAR = 5
    }

    public class DCP2PConnectionRequest
    {
        public DCP2PDevice              device;
        public DCP2PDevicePasswordType  connMethod;
    }
}
