using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.Windows
{
    /// <summary>
    /// A thread hook on the thread that owns the given window. OnCallHook receives every message
    /// the hook sees; the hook is removed on Dispose.
    /// </summary>
    public class CustomAPIHook : IDisposable
    {
        private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(WinAPI.HookType idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        public event WinAPI.CustomHookProc OnCallHook;

        /// <summary>
        /// The delegate is kept in a field so the collector does not free it while the system
        /// still calls it.
        /// </summary>
        private HookProc hookProc;
        private IntPtr hook = IntPtr.Zero;

        public CustomAPIHook(WinAPI.HookType hookType, IntPtr hWnd)
        {
            int processId;
            int threadId = GetWindowThreadProcessId(hWnd, out processId);
            this.hookProc = new HookProc(this.callHook);
            this.hook = SetWindowsHookEx(hookType, this.hookProc, IntPtr.Zero, threadId);
        }

        private IntPtr callHook(int code, IntPtr wParam, IntPtr lParam)
        {
            // A negative code must be passed on without processing.
            if (code >= 0 && this.OnCallHook != null)
            {
                bool handled = false;
                int result = this.OnCallHook(wParam, lParam, ref handled);
                if (handled)
                    return (IntPtr)result;
            }
            return CallNextHookEx(this.hook, code, wParam, lParam);
        }

        public void Dispose()
        {
            if (this.hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(this.hook);
                this.hook = IntPtr.Zero;
            }
            this.hookProc = null;
        }
    }
}
