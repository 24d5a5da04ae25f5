using System.Drawing;

namespace ObroVik.AddIns.Common.OL
{
    /// <summary>
    /// Font and list colours of the Outlook-style add-in windows.
    /// </summary>
    public static class obdelixSkinOL
    {
        public static Font DefaultFont = new Font("Segoe UI", 9F, FontStyle.Regular);
        /// <summary>
        /// The selected row while the list has focus is a darker blue than while it has not.
        /// </summary>
        public static Color RowFocusedSelectedColor = Color.FromArgb(205, 230, 247);
        public static Color RowSelectedColor = Color.FromArgb(242, 242, 242);
    }
}
