using System;
using System.Runtime.InteropServices;

namespace NotificationForm
{
    /// <summary>
    /// The user32 calls that gray or enable the Close item of a window's system menu.
    /// </summary>
    internal static class Win32API
    {
        public const int SC_CLOSE = 0xF060;

        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        public static extern int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);
    }
}
