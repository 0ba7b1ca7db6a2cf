/*
 * Routes events from the adapter manager and from an adapter. Adapter arrival and removal build or
 * drop the held adapter. P2P events become messages posted to the host window, and group-owner
 * start and stop switch the DHCP server on and off. Every event, handled or not, is then passed on
 * through raise_P2PEventHandler.
 */
using System;
using System.Runtime.InteropServices;
using Pritebex.DCWlan;

namespace DCWlanWrap
{
    public partial class DCWlanUtility
    {
        private void AdapterManagerEventHandler(object sender, DCEventArgs e)
        {
            if (e.eventType == DCEventType.DC_EVENT_ADAPTER_REMOVAL)
            {
                RemoveAdapter();
            }
            else if (e.eventType == DCEventType.DC_EVENT_ADAPTER_ARRIVAL && _adapter == null)
            {
                // The null check above means a second arrival while an adapter is held leaves that
                // adapter in place.
                InitAdapter();
            }
            // This runs after the adapter change, so listeners see the event with the adapter
            // already removed or initialized.
            raise_P2PEventHandler(this, e);
        }

        private void AdapterEventHandler(object sender, DCEventArgs e)
        {
            switch (e.eventType)
            {
                case DCEventType.DC_EVENT_P2P_DEVICE_FOUND:
                    OnP2PDeviceDiscovered(WM_DEVICE_FOUND, e);
                    break;
                case DCEventType.DC_EVENT_P2P_DEVICE_PROPERTY:
                    OnDevicePropertyFound(WM_DEVICE_PROPERTY, e);
                    break;
                case DCEventType.DC_EVENT_SERVER_IP:
                    OnDeviceServerIPFound(WM_DEVICE_SERVERIP, e);
                    break;
                case DCEventType.DC_EVENT_P2P_CONNECTION_REQUEST:
                    DCP2PConnectionRequest r = (DCP2PConnectionRequest)e.eventObj;
                    DisplayMessage("[WiFi Direct] Connection request : " + GetConnectionTypeFromReq(r));
                    // The host frees the address copy, as for the other messages.
                    IntPtr addPtr = Marshal.StringToCoTaskMemAnsi(r.device.Address.ToString());
                    // The peer address travels as wParam, an ANSI string in task memory, and the
                    // connection code travels as lParam.
                    IntPtr ret = NativeMethods.PostMessageW(_hwnd, WM_DEVICE_CONNECT_REQUEST, addPtr, (IntPtr)GetConnectionIntFromReq(r));
                    // A zero result means the message was not queued, so no receiver will free the
                    // copy and it must be freed here.
                    if (ret == IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(addPtr);
                    }
                    break;
                case DCEventType.DC_EVENT_HOST_STARTED:
                    // A group with this side as owner has started, so the DHCP server is switched
                    // on; HOST_STOPPED switches it off.
                    RunDhcpServer(true);
                    break;
                case DCEventType.DC_EVENT_HOST_STOPPED:
                    RunDhcpServer(false);
                    break;
            }
            raise_P2PEventHandler(this, e);
        }

        private string QueryComputerName()
        {
            return Environment.MachineName;
        }
    }
}
