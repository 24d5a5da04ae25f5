using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.ObdelixControls
{
    /// <summary>
    /// Rescales the content of a window after it moved to a monitor with another DPI.
    /// </summary>
    public static class ControlDPIExtensions
    {
        /// <summary>
        /// The DPI each reset window is laid out for. A window not reset yet is laid out for the
        /// system DPI, the scale DPIUtils.RelocateDPIManually applies when it is built.
        /// </summary>
        private static readonly ConditionalWeakTable<Control, StrongBox<int>> dpiValues = new ConditionalWeakTable<Control, StrongBox<int>>();

        /// <summary>
        /// Scales the location, size and own font of the child controls from the DPI the control
        /// was laid out for to the new one, and gives sprite controls their images for it. The
        /// control itself keeps its bounds, which the caller sets, and scales only its font, unless
        /// font-based autoscaling would then scale the children a second time. With recursive the
        /// whole tree is handled, otherwise only the direct children.
        /// </summary>
        public static void ResetDPI(this Control control, int dpi, float dpiFactor, bool recursive)
        {
            StrongBox<int> box = dpiValues.GetValue(control, c => new StrongBox<int>(Convert.ToInt32(DPIUtils.DPI)));
            float scale = (float)dpi / box.Value;
            box.Value = dpi;
            ContainerControl container = control as ContainerControl;
            if (scale != 1f && (container == null || container.AutoScaleMode != AutoScaleMode.Font))
                control.Font = scaleFont(control.Font, scale);
            resetDPI(control, dpi, scale, recursive);
        }

        private static Font scaleFont(Font font, float scale)
        {
            return new Font(font.FontFamily, font.Size * scale, font.Style, font.Unit, font.GdiCharSet);
        }

        private static void resetDPI(Control parent, int dpi, float scale, bool recursive)
        {
            foreach (Control child in parent.Controls)
            {
                if (scale != 1f)
                {
                    child.Bounds = new Rectangle(Convert.ToInt32(child.Left * scale), Convert.ToInt32(child.Top * scale),
                        Convert.ToInt32(child.Width * scale), Convert.ToInt32(child.Height * scale));
                    // A font inherited from the parent is the parent's own object and is left to
                    // follow it.
                    if (!ReferenceEquals(child.Font, parent.Font))
                        child.Font = scaleFont(child.Font, scale);
                }
                IDPIControl dpiControl = child as IDPIControl;
                if (dpiControl != null)
                    dpiControl.SetDPI(dpi);
                if (recursive)
                    resetDPI(child, dpi, scale, true);
            }
        }
    }
}
