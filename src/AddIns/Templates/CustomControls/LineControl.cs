/*
 * Draws a 2-pixel line across a small borderless control, horizontal when the control is wider
 * than tall and vertical otherwise. It first paints over its area with the parent's background
 * colour and then strokes the line with a left-to-right gradient between the two colour
 * properties. Both colour setters turn Color.Empty into a shared light grey and repaint
 * immediately.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates.CustomControls {
    public class LineControl : UserControl {
        /// <summary>
        /// Shared by both setters as the replacement for Color.Empty, and used as the starting
        /// value of the second colour.
        /// </summary>
        private static Color defaultLineColor = Color.FromArgb(0xdd, 0xdd, 0xdd);
        /// <summary>
        /// Starts as Color.Empty; only the setter swaps Empty for the default grey, so until
        /// LineColor is assigned the gradient begins from Empty.
        /// </summary>
        private Color lineColor = Color.Empty;
        private Color lineColor2 = defaultLineColor;

        [Category("Custom"), Description("Line color")]
        public Color LineColor {
            get {
                return this.lineColor;
            }
            set {
                // Assigning Color.Empty resets the colour to the default grey rather than storing
                // Empty.
                if (value == Color.Empty) {
                    this.lineColor = defaultLineColor;
                } else {
                    this.lineColor = value;
                }
                this.Invalidate();
            }
        }

        [Category("Custom"), Description("Line color 2")]
        public Color LineColor2 {
            get {
                return this.lineColor2;
            }
            set {
                if (value == Color.Empty) {
                    this.lineColor2 = defaultLineColor;
                } else {
                    this.lineColor2 = value;
                }
                this.Invalidate();
            }
        }

        public LineControl() {
            // The control is not selectable and not a tab stop, so keyboard focus skips over it.
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
        }

        protected override void OnPaint(PaintEventArgs e) {
            SolidBrush brush;
            // Filling with the parent's BackColor makes the control blend into its container; with
            // no parent this step is skipped.
            if (this.Parent != null) {
                brush = new SolidBrush(this.Parent.BackColor);
                e.Graphics.FillRectangle(brush, this.DisplayRectangle);
                brush.Dispose();
                brush = null;
            }

            Pen pen = null;
            Brush lineBrush = null;
            if (this.LineColor2 != Color.Empty) {
                // The gradient runs horizontally from x=0 to x=Width regardless of the line's
                // orientation.
                lineBrush = new LinearGradientBrush(new Point(0, 0), new Point(this.Width, 0), this.LineColor, this.LineColor2);
                pen = new Pen(lineBrush, 2);
            } else {
                pen = new Pen(this.LineColor, 2);
            }
            // For Width 100 and Padding Left=5, Right=5, the horizontal line runs from x=5 to
            // x=90, because the end subtracts both paddings from Width.
            if (this.Width > this.Height) {
                e.Graphics.DrawLine(pen, new Point(this.Padding.Left, 0), new Point(this.Width - this.Padding.Left - this.Padding.Right, 0));
            } else {
                e.Graphics.DrawLine(pen, new Point(0, this.Padding.Top), new Point(0, this.Height - this.Padding.Top - this.Padding.Bottom));
            }
            if (pen != null) {
                pen.Dispose();
            }
            if (lineBrush != null) {
                lineBrush.Dispose();
            }
        }
    }
}
