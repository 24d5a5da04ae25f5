/*
 * A Splitter that paints itself: it fills with the first non-transparent ancestor background,
 * white if none, then draws a one-pixel line across the middle inset by Padding and a grip image
 * centered in the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static ObroVik.AddIns.Common.DPIImages;

namespace ObroVik.AddIns.Templates.CustomControls
{
    public class CustomSplitter : Splitter
    {
        public static Color SplitterColor = Color.FromArgb(0xBD, 0xBD, 0xBD);

        public CustomSplitter()
        {
            // Custom double-buffered painting with no separate background erase avoids flicker,
            // and ResizeRedraw repaints the whole control on resize so the centered drawing stays
            // centered.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            ResizeRedraw = true;
        }

        /// <summary>
        /// Walks up the parent chain past transparent backgrounds; Transparent comes back only when
        /// no ancestor has another color.
        /// </summary>
        private Color getParentBackColor(Control control)
        {
            if (control.Parent != null)
            {
                if (control.Parent.BackColor == Color.Transparent && control.Parent != null)
                {
                    return getParentBackColor(control.Parent);
                }

                return control.Parent.BackColor;
            }
            else
            {
                return Color.Transparent;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle border = this.DisplayRectangle;

            Color color = getParentBackColor(this);

            if (color == Color.Transparent)
            {
                color = Color.White;
            }

            // Paint the background
            using (var fillBrush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(fillBrush, border);
            }

            // Draw the outer border.
            using (var pen = new Pen(SplitterColor, 1f))
            {
                // Integer division puts the line one pixel above the middle; a height of 7 gives
                // 7/2 = 3, so the line sits at Y + 2.
                e.Graphics.DrawLine(pen,
                new Point(border.X + this.Padding.Left, border.Y + Convert.ToInt32(border.Height / 2) -1),
                new Point(border.X + border.Width - this.Padding.Right, border.Y + Convert.ToInt32(border.Height / 2) -1));
            }

            Image image = ObroVik.AddIns.Common.DPIImages.Outlook.Splitter;

            //Point the splitter
            Rectangle splitterRect = new Rectangle(border.X + Convert.ToInt32((border.Width - image.Width) / 2), border.Y + Convert.ToInt32((border.Height - image.Height) / 2), image.Width, image.Height);
                
            e.Graphics.DrawImage(image, splitterRect);
        }
    }
}
