/*
 * Wraps a raw window handle so it can be passed wherever IWin32Window is expected, such as the
 * owner argument of a WinForms dialog.
 */
using System;
using System.Windows.Forms;

namespace ObroVik.Addins.Common
{
    public class Win32WindowAdapter : IWin32Window
    {
        public Win32WindowAdapter(IntPtr windowHandle)
        {
            _handle = windowHandle;
        }

        private IntPtr _handle;
        public IntPtr Handle
        {
            get { return _handle; }
        }
    }
}
