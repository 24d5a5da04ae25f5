using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.Styles
{
    /// <summary>
    /// Implemented by controls that pick their images for the DPI of their window.
    /// </summary>
    internal interface IDPIControl
    {
        void SetDPI(int dpi);
    }

    /// <summary>
    /// Colours, tooltip and drawing shared by the control kits.
    /// </summary>
    internal static class StyleUtils
    {
        public static Color FontColor = Color.FromArgb(38, 38, 38);
        public static Color SeparatorColor = Color.FromArgb(0xdd, 0xdd, 0xdd);
        public static Color BadgeTextColor = Color.White;

        /// <summary>
        /// One tooltip serves every control, so setting a text again replaces the previous one.
        /// </summary>
        private static ToolTip toolTip;

        public static void SetTooltip(Control control, string text)
        {
            if (toolTip == null)
                toolTip = new ToolTip();
            toolTip.SetToolTip(control, text);
        }

        /// <summary>
        /// Draws the badge in the top right corner of bounds, inside paddings: the badge image (the
        /// default badge when null) with the number centred on it.
        /// </summary>
        public static void DrawBadge(Graphics g, Rectangle bounds, int badge, Image image, Padding paddings)
        {
            int size = DPIUtils.BadgeSize;
            Rectangle rect = new Rectangle(bounds.Right - size - paddings.Right, bounds.Top + paddings.Top, size, size);
            if (image == null)
                image = DPIImages.Outlook.Badge;
            if (image != null)
                g.DrawImage(image, rect);
            TextRenderer.DrawText(g, badge.ToString(), CustomButtonUtils.BadgeFont, rect, BadgeTextColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.NoClipping);
        }

        /// <summary>
        /// Draws the drop-down arrow centred vertically against the right edge of bounds.
        /// </summary>
        public static void DrawArrow(Graphics g, Rectangle bounds, bool enabled)
        {
            Image arrow = DPIImages.Outlook.DropArrow;
            if (arrow == null)
                return;
            int x = bounds.Right - arrow.Width - DPIUtils.GetSizeFromDpiInt(4);
            int y = bounds.Top + (bounds.Height - arrow.Height) / 2;
            if (enabled)
                g.DrawImage(arrow, x, y, arrow.Width, arrow.Height);
            else
                ControlPaint.DrawImageDisabled(g, arrow, x, y, Color.Transparent);
        }
    }
}
