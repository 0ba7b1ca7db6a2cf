/*
 * Holds the settings of a hosted network profile. Most of them are plain fields. The nested P2P
 * and DHCP settings are created with each profile, so they are never null on a new instance. Each
 * enum has a single member. DCHostVInterface reads enableDHCP and dhcpSettings.subnet, and
 * DCWlanVInterface stores profiles by profileName, which is the SSID.
 */
using System.Net;

namespace Pritebex.DCWlan
{
    public enum DCProfileUserType
    {
        DC_PROFILE_USER_ALL
    }

    public enum DCNetworkType
    {
        DC_NETWORK_TYPE_HOSTED
    }

    public enum DCAPWirelessBand
    {
        DC_AP_WIRELESS_band_a
    }

    public enum DCPreamble
    {
        DC_PREAMBLE_SHORT
    }

    public enum DCAuthMethod
    {
        DC_AUTH_OPEN
    }

    public enum DCEncryptionMethod
    {
        DC_NET_AUTH_WPA2PSK
    }

    public enum DCHostServiceType
    {
        DC_HOST_SERV_DHCP
    }

    public class DCP2PConfig
    {
        public string   devName;
        public string   manufacturer;
        public string   modelNum;
        /// <summary>
        /// The default is 7. DCP2PVInterface.P2PConfigUpdate passes this value to the adapter's
        /// P2PConfigOperation as the group owner intent.
        /// </summary>
        public int      go_intent = 7;
    }

    public class DCDhcpSettings
    {
        /// <summary>
        /// The network that leases are taken from; null means 192.168.137.0.
        /// </summary>
        public IPAddress subnet;
    }

    public class DCHostProfile
    {
        public DCProfileUserType    userType;
        public bool                 autoConnect;
        public DCNetworkType        networkType;
        public DCAPWirelessBand     hostapBand;
        public int                  hostChannel;
        public DCPreamble           hostpreamble;
        public int                  hostBeaconInterval;
        public int                  hostDTIM;
        public int                  hostKeyindex;
        public DCAuthMethod         authentication;
        public DCEncryptionMethod   encryption;
        public string               ssid;
        public bool                 enableDHCP;
        public DCP2PConfig          p2pSettings = new DCP2PConfig();
        public DCDhcpSettings       dhcpSettings = new DCDhcpSettings();

        /// <summary>
        /// Profiles are stored under their SSID.
        /// </summary>
        public string profileName
        {
            // Two profiles with the same SSID therefore collide in CreateProfile, and a null SSID
            // gives a null name.
            get { return ssid; }
        }
    }
}
