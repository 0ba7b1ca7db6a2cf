using Pritebex.DCWlan;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DCWlan.Tests
{
    /// <summary>
    /// Plugs a supplicant stand-in over stubs/peers.txt into the factories, as the example does.
    /// </summary>
    internal static class Radio
    {
        public static WpaSupplicantStub PlugIn()
        {
            WpaSupplicantStub radio = new WpaSupplicantStub("peers.txt");
            DCWlanVInterface.wpaAdapterFactory = () => radio;
            DCWlanVInterface.wpaCtlMsgFactory = () => radio;
            return radio;
        }
    }
}
