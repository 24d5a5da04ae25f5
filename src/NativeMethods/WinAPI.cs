namespace ObroVik.NativeMethods
{
    /// <summary>
    /// The add-in's user32 declarations (ObroVik.AddIns.Common.Windows.WinAPI) under this
    /// namespace.
    /// </summary>
    public class WinAPI : ObroVik.AddIns.Common.Windows.WinAPI
    {
        protected WinAPI()
        {
        }
    }
}
