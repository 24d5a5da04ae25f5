using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.NativeMethods
{
    /// <summary>
    /// Shows dialogs with the calling thread switched to per-monitor DPI awareness, so the windows
    /// they create receive WM_DPICHANGED when moved to a monitor with another scale.
    /// </summary>
    public static class DialogExtensions
    {
        private static readonly IntPtr perMonitorAwareV2 = new IntPtr(-4);

        [DllImport("user32.dll", EntryPoint = "SetThreadDpiAwarenessContext")]
        private static extern IntPtr setThreadDpiAwarenessContext(IntPtr dpiContext);

        /// <summary>
        /// Returns the previous context, or IntPtr.Zero where the call is not available (before
        /// Windows 10 1703, or without user32); the dialog is then shown unchanged.
        /// </summary>
        private static IntPtr setDpiAwarenessContext(IntPtr dpiContext)
        {
            try
            {
                return setThreadDpiAwarenessContext(dpiContext);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return IntPtr.Zero;
        }

        internal static DialogResult ShowPerMonitorAware(Func<DialogResult> showDialog)
        {
            IntPtr oldContext = setDpiAwarenessContext(perMonitorAwareV2);
            try
            {
                return showDialog();
            }
            finally
            {
                if (oldContext != IntPtr.Zero)
                    setDpiAwarenessContext(oldContext);
            }
        }

        public static DialogResult ShowDialogEx(this CommonDialog dialog)
        {
            return ShowPerMonitorAware(() => dialog.ShowDialog());
        }
    }
}
