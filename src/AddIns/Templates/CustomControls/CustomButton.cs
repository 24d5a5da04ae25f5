/*
 * A self-painted flat button. Mouse events set the highlighted and pressed flags and invalidate,
 * and focus, text and enabled changes also repaint. OnPaint combines those flags with Enabled to
 * pick background and border colours. It fills and outlines the client area, then lays out image,
 * caption, arrow, badge and focus rectangle in that order. Mouse clicks, the Space key and
 * PerformClick all end in OnClick, which hands DialogResult to the form and then raises Click
 * followed by Clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Templates.CustomControls
{
    public enum CustomButtonStyle
    {
        Custom,
        Default,
        Blue,
        White
    }

    /// <summary>
    /// Where the image stands relative to the caption.
    /// </summary>
    public enum CustomButtonImageAlignment
    {
        Left
    }

    /// <summary>
    /// A flat button that paints itself in the colours of its style. With the Custom style the
    /// colour properties are used; any other style takes its colours from CustomButtonUtils. The
    /// image and caption are centred together, and a badge number and drop-down arrow can be drawn
    /// over them.
    /// </summary>
    public class CustomButton : Control, IButtonControl
    {
        /// <summary>
        /// With the default Custom style and every colour below left transparent, a new button
        /// paints neither background nor border, only image and caption.
        /// </summary>
        private CustomButtonStyle style = CustomButtonStyle.Custom;
        private Color backgroundColor = Color.Transparent;
        private Color highlightedBackColor = Color.Transparent;
        private Color pressedBackColor = Color.Transparent;
        private Color disabledBackColor = Color.Transparent;
        private Color bordersColor = Color.Transparent;
        private Color highlitedBordersColor = Color.Transparent;
        private Color disabledBordersColor = Color.Transparent;
        /// <summary>
        /// Used as the disabled caption colour by the Custom style.
        /// </summary>
        private Color disabledTextColor = Color.FromArgb(152, 152, 152);
        private Image image;
        private CustomButtonImageAlignment imageAlignment = CustomButtonImageAlignment.Left;
        private int badge = -1;
        private bool showCaption = true;
        private bool showFocusRectangle = true;
        private bool drawDisabledImage = true;
        private bool withArrow;
        /// <summary>
        /// Mouse state read by OnPaint. Highlighted holds while the pointer is over the button;
        /// pressed holds from a left-button press until any button is released or the pointer
        /// leaves.
        /// </summary>
        private bool isHighlighted;
        private bool isPressed;

        [Description("Raised after Click, for mouse and keyboard clicks alike"), Category("Custom")]
        public event EventHandler Clicked;

        public CustomButton()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer leaves all drawing to
            // OnPaint on a buffer. SupportsTransparentBackColor is needed before the transparent
            // BackColor below can be set. ResizeRedraw repaints everything on resize because the
            // content is centred.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            // Without standard double-click handling, a quick second click raises Click again
            // instead of DoubleClick.
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            // The parent shows through wherever OnPaint fills no background.
            this.BackColor = Color.Transparent;
        }

        #region Properties

        [Category("Custom")]
        public CustomButtonStyle Style
        {
            get { return this.style; }
            set { this.style = value; this.Invalidate(); }
        }

        /// <summary>
        /// The same value as Text.
        /// </summary>
        [Category("Custom")]
        public string Caption
        {
            // Goes through Text, so OnTextChanged repaints the button.
            get { return this.Text; }
            set { this.Text = value; }
        }

        [Category("Custom")]
        public bool ShowCaption
        {
            get { return this.showCaption; }
            set { this.showCaption = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Image Image
        {
            get { return this.image; }
            set { this.image = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public CustomButtonImageAlignment ImageAlignment
        {
            get { return this.imageAlignment; }
            set { this.imageAlignment = value; this.Invalidate(); }
        }

        /// <summary>
        /// When false a disabled button shows its image in colour.
        /// </summary>
        [Category("Custom")]
        public bool DrawDisabledImage
        {
            get { return this.drawDisabledImage; }
            set { this.drawDisabledImage = value; this.Invalidate(); }
        }

        /// <summary>
        /// -1 shows no badge; 0 and above are drawn as the badge number.
        /// </summary>
        [Category("Custom")]
        public int Badge
        {
            get { return this.badge; }
            set { this.badge = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public bool WithArrow
        {
            get { return this.withArrow; }
            set { this.withArrow = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public bool ShowFocusRectangle
        {
            get { return this.showFocusRectangle; }
            set { this.showFocusRectangle = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color HighlightedBackColor
        {
            get { return this.highlightedBackColor; }
            set { this.highlightedBackColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color PressedBackColor
        {
            get { return this.pressedBackColor; }
            set { this.pressedBackColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color DisabledBackColor
        {
            get { return this.disabledBackColor; }
            set { this.disabledBackColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color BordersColor
        {
            get { return this.bordersColor; }
            set { this.bordersColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color HighlitedBordersColor
        {
            get { return this.highlitedBordersColor; }
            set { this.highlitedBordersColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color DisabledBordersColor
        {
            get { return this.disabledBordersColor; }
            set { this.disabledBordersColor = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Color DisabledTextColor
        {
            get { return this.disabledTextColor; }
            set { this.disabledTextColor = value; this.Invalidate(); }
        }

        #endregion

        #region IButtonControl

        /// <summary>
        /// A value other than None is passed to the form on click, which closes a modal form.
        /// </summary>
        [Category("Behavior"), DefaultValue(DialogResult.None)]
        public DialogResult DialogResult { get; set; }

        /// <summary>
        /// The button draws no default-button look, so being made the form's default changes
        /// nothing.
        /// </summary>
        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            // CanSelect is false while the button or a parent is hidden or disabled, so a disabled
            // button ignores PerformClick and the Space key.
            if (this.CanSelect)
                this.OnClick(EventArgs.Empty);
        }

        #endregion

        protected override void OnClick(EventArgs e)
        {
            // As with a standard button, the form gets the result before the Click handlers run,
            // so a handler can still set another one.
            Form form = this.FindForm();
            if (form != null && this.DialogResult != DialogResult.None)
                form.DialogResult = this.DialogResult;
            base.OnClick(e);
            // Clicked follows the Click handlers, so it sees any DialogResult they changed.
            if (this.Clicked != null)
                this.Clicked(this, e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isHighlighted = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isHighlighted = false;
            // Leaving also drops the pressed look; moving back in with the button still held does
            // not bring it back.
            this.isPressed = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // Taking focus on press lets the focus rectangle and the Space key follow the
                // mouse.
                this.Focus();
                this.isPressed = true;
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends the pressed look, not only the left one.
            this.isPressed = false;
            this.Invalidate();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Acts on key up, so holding Space clicks only once, when the key is released.
            if (e.KeyCode == Keys.Space)
                this.PerformClick();
        }

        /// <summary>
        /// Focus changes only repaint, for the focus rectangle.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle rc = this.ClientRectangle;

            Color backColor;
            Color borderColor;
            // Disabled wins over pressed and pressed over highlighted, so a disabled button never
            // shows hover colours.
            if (!this.Enabled)
            {
                backColor = CustomButtonUtils.GetDisabledColor(this.style, this.disabledBackColor);
                borderColor = CustomButtonUtils.GetDisabledBordersColor(this.style, this.disabledBordersColor);
            }
            else if (this.isPressed)
            {
                backColor = CustomButtonUtils.GetPressedColor(this.style, this.pressedBackColor);
                // A pressed button keeps the highlighted border colour, as there is no pressed
                // border colour.
                borderColor = CustomButtonUtils.GetHighlitedBordersColor(this.style, this.highlitedBordersColor);
            }
            else if (this.isHighlighted)
            {
                backColor = CustomButtonUtils.GetHighlitedColor(this.style, this.highlightedBackColor);
                borderColor = CustomButtonUtils.GetHighlitedBordersColor(this.style, this.highlitedBordersColor);
            }
            else
            {
                backColor = CustomButtonUtils.GetBackgroundColor(this.style, this.backgroundColor);
                borderColor = CustomButtonUtils.GetBordersColor(this.style, this.bordersColor);
            }

            // A colour with alpha 0 is not drawn at all, leaving the parent visible.
            if (backColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                    g.FillRectangle(brush, rc);
            }
            if (borderColor.A > 0)
            {
                // One pixel less on the right and bottom keeps the whole border inside the control.
                using (Pen pen = new Pen(borderColor, 1))
                    g.DrawRectangle(pen, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
            }

            // Gap between image, caption and arrow: 6 passed through DPIUtils.GetSizeFromDpiInt.
            int indent = DPIUtils.GetSizeFromDpiInt(6);
            string caption = this.showCaption ? this.Text : null;
            // A style without its own font yields null here, and the control's Font is used
            // instead.
            Font font = CustomButtonUtils.GetFont(this.style, this.Font) ?? this.Font;
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;
            // An empty proposed size measures the caption on one line at its natural width. No
            // caption gives zero width, which later skips both the gap and the text.
            Size textSize = string.IsNullOrEmpty(caption) ? Size.Empty : TextRenderer.MeasureText(g, caption, font, Size.Empty, flags);
            Image arrow = this.withArrow ? DPIImages.Outlook.DropArrow : null;
            // Room kept free at the right: the arrow plus one gap.
            int arrowWidth = arrow != null ? arrow.Width + indent : 0;

            // The image and the caption are centred as one block in the space left of the arrow.
            int contentWidth = (this.image != null ? this.image.Width : 0) + textSize.Width;
            if (this.image != null && textSize.Width > 0)
                contentWidth += indent;
            // For example, a width of 100 with no arrow, a 16-pixel image, 40-pixel text and a
            // 6-pixel gap gives a 62-pixel block starting at x = 19. Content wider than the space
            // starts at the left edge instead of at a negative offset.
            int x = rc.X + Math.Max(0, (rc.Width - arrowWidth - contentWidth) / 2);

            if (this.image != null)
            {
                // The image is centred vertically and drawn at its own size, without clipping to
                // the button.
                int y = rc.Y + (rc.Height - this.image.Height) / 2;
                // DrawImageDisabled blends against a background colour: the button's own when it
                // paints one, otherwise the first solid parent colour.
                if (!this.Enabled && this.drawDisabledImage)
                    ControlPaint.DrawImageDisabled(g, this.image, x, y, backColor.A > 0 ? backColor : this.getParentBackColor());
                else
                    g.DrawImage(this.image, x, y, this.image.Width, this.image.Height);
                x += this.image.Width + indent;
            }
            if (textSize.Width > 0)
            {
                Color textColor = this.Enabled ? CustomButtonUtils.GetTextColor(this.style, this.ForeColor) : CustomButtonUtils.GetDisabledTextColor(this.style, this.disabledTextColor);
                // The text box runs from just after the image to the reserved arrow space;
                // EndEllipsis shortens a caption that does not fit.
                TextRenderer.DrawText(g, caption, font, new Rectangle(x, rc.Y, Math.Max(0, rc.Right - arrowWidth - x), rc.Height), textColor, flags);
            }
            // DrawArrow places the arrow against the right edge itself; arrowWidth above only
            // keeps the content clear of it.
            if (arrow != null)
                StyleUtils.DrawArrow(g, rc, this.Enabled);
            // Passing null always draws the default badge image, with no padding.
            if (this.badge >= 0)
                StyleUtils.DrawBadge(g, rc, this.badge, null, Padding.Empty);

            // ShowFocusCues follows the window's keyboard-cue state, so the rectangle can stay
            // hidden until the keyboard is used.
            if (this.showFocusRectangle && this.Focused && this.ShowFocusCues)
            {
                // A fixed 3-pixel inset on each side, not scaled by DPI.
                Rectangle focusRect = new Rectangle(rc.X + 3, rc.Y + 3, rc.Width - 6, rc.Height - 6);
                ControlPaint.DrawFocusRectangle(g, focusRect, CustomButtonUtils.GetFocusRectColor(this.style, this.ForeColor), backColor);
            }
        }

        /// <summary>
        /// The first solid background up the parent chain, or white.
        /// </summary>
        private Color getParentBackColor()
        {
            for (Control c = this.Parent; c != null; c = c.Parent)
            {
                // Only fully opaque colours count, so transparent and semi-transparent parents are
                // skipped.
                if (c.BackColor.A == 255)
                    return c.BackColor;
            }
            return Color.White;
        }
    }
}
