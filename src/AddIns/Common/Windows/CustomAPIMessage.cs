using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.Windows
{
    /// <summary>
    /// A window message registered by name, so every window of the session gets the same number
    /// for it.
    /// </summary>
    public class CustomAPIMessage
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegisterWindowMessage(string lpString);

        private readonly int message;

        public CustomAPIMessage(string name)
        {
            this.message = RegisterWindowMessage(name);
        }

        public bool PostMessage(IntPtr hWnd, IntPtr wParam, IntPtr lParam)
        {
            return WinAPI.PostMessage(hWnd, this.message, wParam, lParam);
        }

        public static explicit operator int(CustomAPIMessage msg)
        {
            return msg.message;
        }
    }
}
