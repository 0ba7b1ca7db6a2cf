// Plays the host window: feeds DCWlanUtility commands from standard input and prints the results
// and the window messages it posts.
using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using DCWlanWrap;
using Pritebex.DCWlan;
using Stubs;

// The block is unsafe for the char* and sbyte* pointers that the connect commands pass to
// DCWlanUtility.
unsafe
{
    const string Commands = "commands: run, discover, stop, peers, devices, connect <name> <method> [pin], connectaddr <address> <method> [pin], pin, cleanpin, disconnect, neighbors, profile, subnet <a.b.c.d>, intent <n>, config, unplug, plug, shutdown, quit";
    // This is a fixed handle value; after each command, WindowMessages.Take(hwnd) is read for the
    // messages posted to it.
    IntPtr hwnd = (IntPtr)1;
    // args[0] names the peers file; one radio object serves as both the supplicant adapter and the
    // control-message object.
    WpaSupplicantStub radio = new WpaSupplicantStub(args[0]);
    // The factories are read when a DCAdaptersManager is constructed, so they are set before
    // anything that can create one.
    DCWlanVInterface.wpaAdapterFactory = () => radio;
    DCWlanVInterface.wpaCtlMsgFactory = () => radio;
    DCWlanUtility utility = new DCWlanUtility();
    utility.SetWindowsHandle(hwnd);

    string line;
    // The loop stops at the end of input or at a line reading quit, and Dispose then runs once.
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            continue;
        }
        object result;
        switch (words[0])
        {
            case "run": result = utility.Run(); break;
            case "discover": result = utility.StartDiscovery(); break;
            case "stop": result = utility.StopDiscovery(); break;
            case "peers": result = string.Join(", ", utility.GetPeersList()); break;
            case "devices":
                result = string.Join(Environment.NewLine, utility.GetPeersDeviceList().Select(d => d._devAddress + " " + d._description));
                break;
            case "connect":
            case "connectaddr":
                // <target> <method> [pin]: the target may hold spaces, the method and pin are the last words.
                bool hasPin = words.Length > 3 && int.TryParse(words[words.Length - 2], out _);
                int method = int.Parse(words[words.Length - (hasPin ? 2 : 1)]);
                string target = string.Join(" ", words.Skip(1).Take(words.Length - (hasPin ? 3 : 2)));
                // IntPtr.Zero stands for no PIN, and Marshal.FreeCoTaskMem ignores a zero pointer,
                // so the free below needs no check.
                IntPtr pin = hasPin ? Marshal.StringToCoTaskMemAnsi(words[words.Length - 1]) : IntPtr.Zero;
                // fixed pins the target string, so its char pointer stays valid for the call;
                // ConnectByName takes the string itself instead.
                fixed (char* address = target)
                {
                    result = words[0] == "connect" ? utility.ConnectByName(target, (sbyte*)pin, method) : utility.ConnectByAddress(address, (sbyte*)pin, method);
                }
                Marshal.FreeCoTaskMem(pin);
                break;
            case "pin": result = utility.GetMyPin(); break;
            case "cleanpin": utility.CleanMyPin(); result = "done"; break;
            case "disconnect": result = utility.Disconnect(); break;
            case "neighbors":
                utility.GetNeighborList();
                // P2PNeighbors is read after GetNeighborList, and a null property prints "none".
                result = utility.P2PNeighbors == null ? "none" : string.Join(", ", utility.P2PNeighbors.Select(d => d.Address + " " + d.ipAddress));
                break;
            case "profile":
                DCHostProfile profile = utility.LoadHostProfile();
                result = profile == null ? "none" : profile.profileName + " subnet " + profile.dhcpSettings.subnet;
                break;
            case "subnet":
                // IPAddress.Parse throws FormatException on unreadable text, which ends the
                // program.
                byte[] b = IPAddress.Parse(words[1]).GetAddressBytes();
                result = utility.SetSubNetwork(b[0], b[1], b[2], b[3]);
                break;
            case "intent": utility.UpdateGroupIntent(int.Parse(words[1])); result = "done"; break;
            case "config":
                DCP2PConfig config = utility.GetP2PConfig();
                result = config == null ? "none" : config.devName + " " + config.manufacturer + " " + config.modelNum + " go_intent " + config.go_intent;
                break;
            // unplug and plug make the radio send driver STOPPED and STARTED messages, which the
            // adapter manager turns into adapter removal and arrival.
            case "unplug": radio.Unplug(); result = "done"; break;
            case "plug": radio.Plug(); result = "done"; break;
            case "shutdown": utility.ShutDownP2P(); result = "done"; break;
            default: result = Commands; break;
        }
        Console.WriteLine(result);
        // Window messages posted while the command ran are printed after its result.
        foreach (string message in WindowMessages.Take(hwnd))
        {
            Console.WriteLine(message);
        }
    }
    utility.Dispose();
}
