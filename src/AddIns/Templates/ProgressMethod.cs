using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Templates {

    /// <summary>
    /// The work a progress form runs; it reports through args and sets args.Cancel to stop.
    /// </summary>
    public delegate void ProgressMethod(ProgressValueArgs args);

    /// <summary>
    /// Commands posted to the progress form in its registered window message (wParam).
    /// </summary>
    internal enum ProgressCommand {
        cmdParamChanged = 1,
        cmdTerminateThread = 2
    }

    /// <summary>
    /// Progress state posted to the form in an unmanaged block (lParam).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ProgressValueParams {
        public int Position;
        public int MaxValue;
        public string Text;
    }
}
