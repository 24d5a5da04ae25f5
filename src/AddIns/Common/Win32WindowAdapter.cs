/*
 * Wraps a raw window handle as an IWin32Window so that it can serve as an owner for WinForms
 * calls.
 */
using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.Common
{
    public class Win32WindowAdapter : IWin32Window
    {
        public Win32WindowAdapter(IntPtr windowHandle)
        {
            this.Handle = windowHandle;
        }

        public IntPtr Handle { get; private set; }
    }
}
