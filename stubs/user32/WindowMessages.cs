// The host window's side of the user32 stand-in: takes the queued messages off and frees their text.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Stubs
{
    public static class WindowMessages
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int ptX;
            public int ptY;
            public uint lPrivate;
        }

        private const int WM_DEVICE_CONNECT_REQUEST = 2044;

        [DllImport("user32.dll")]
        private static extern bool PeekMessageW(out MSG msg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        /// <summary>
        /// Every message queued for hwnd, oldest first, as "msg &lt;code&gt;: &lt;text&gt;", and a
        /// connect request with " lParam=&lt;method&gt;".
        /// </summary>
        public static List<string> Take(IntPtr hwnd)
        {
            List<string> lines = new List<string>();
            MSG m;
            while (PeekMessageW(out m, hwnd, 0, 0, 1))
            {
                string text = "";
                if (m.wParam != IntPtr.Zero)
                {
                    text = Marshal.PtrToStringAnsi(m.wParam);
                    Marshal.FreeCoTaskMem(m.wParam);
                }
                lines.Add("msg " + m.message + ": " + text + (m.message == WM_DEVICE_CONNECT_REQUEST ? " lParam=" + m.lParam : ""));
            }
            return lines;
        }
    }
}
