using System.Windows.Forms;

namespace ObroVik.AddIns.Common.OL
{
    /// <summary>
    /// Look of the Outlook-style add-in windows.
    /// </summary>
    public static class adxSkinOL
    {
        /// <summary>
        /// Gives the control a tooltip with a bold title. Each control gets its own tooltip, which
        /// is disposed with the control.
        /// </summary>
        public static void SetTooltip(Control control, string title, string text)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.ToolTipTitle = title;
            toolTip.SetToolTip(control, text);
            control.Disposed += (sender, e) => toolTip.Dispose();
        }
    }
}
