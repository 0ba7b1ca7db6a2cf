/*
 * Declares the user32 PostMessageW call that queues messages to the host window.
 */
using System;
using System.Runtime.InteropServices;

namespace DCWlanWrap
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern IntPtr PostMessageW(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
    }
}
