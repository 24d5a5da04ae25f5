using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.Windows
{
    /// <summary>
    /// User32 and GDI32 declarations used by the add-in forms. The class is not static so that
    /// ObroVik.NativeMethods.WinAPI can expose the same members under its own namespace.
    /// </summary>
    public class WinAPI
    {
        protected WinAPI()
        {
        }

        public enum HookType
        {
            WH_KEYBOARD = 2
        }

        /// <summary>
        /// Called for each hooked message. Setting handled to true returns the result to the system
        /// instead of passing the message on to the next hook.
        /// </summary>
        public delegate int CustomHookProc(IntPtr wParam, IntPtr lParam, ref bool handled);

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        private static extern IntPtr getActiveWindow();

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr getForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Returns IntPtr.Zero where user32 is not available, which callers treat as "no window".
        /// </summary>
        public static IntPtr GetActiveWindow()
        {
            try
            {
                return getActiveWindow();
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return IntPtr.Zero;
        }

        public static IntPtr GetForegroundWindow()
        {
            try
            {
                return getForegroundWindow();
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Horizontal DPI of the screen device context (LOGPIXELSX). Where the native call is not
        /// available the DPI measured by DPIUtils is returned.
        /// </summary>
        public static int GetSystemDpi
        {
            get
            {
                try
                {
                    IntPtr hdc = GetDC(IntPtr.Zero);
                    try
                    {
                        return GetDeviceCaps(hdc, 88 /*LOGPIXELSX*/);
                    }
                    finally
                    {
                        ReleaseDC(IntPtr.Zero, hdc);
                    }
                }
                catch (DllNotFoundException)
                {
                }
                catch (EntryPointNotFoundException)
                {
                }
                return Convert.ToInt32(DPIUtils.DPI);
            }
        }
    }
}
