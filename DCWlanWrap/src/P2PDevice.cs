namespace DCWlanWrap
{
    /// <summary>
    /// A peer as plain strings, for the native caller.
    /// </summary>
    public class P2PDevice
    {
        public string _description;
        public string _devAddress;
        public string _devManufac;
        public string _devModle;
        public string _devModuleNum;
        public string _devname;
    }

    /// <summary>
    /// Each value equals the CONNECT_METHOD_* code of its group.
    /// </summary>
    public enum ConnectionTypes
    {
        Unknown = 0,
        UseMyPin = 2,
        UseTheirPin = 3,
        QuickConnect = 4
    }
}
