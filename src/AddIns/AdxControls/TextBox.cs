using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
    public enum TextBoxErrorMode
    {
        None,
        Error
    }

    /// <summary>
    /// A text box that can show a placeholder while empty, accept digits only, and mark its
    /// content as wrong with a light red background.
    /// </summary>
    public class TextBox : System.Windows.Forms.TextBox
    {
        private static Color errorBackColor = Color.FromArgb(255, 235, 235);
        private TextBoxErrorMode errorMode = TextBoxErrorMode.None;
        private bool useDefaultStyle;
        private string placeholder;

        [Category("Custom"), DefaultValue(false)]
        public bool AllowOnlyNumbers { get; set; }

        /// <summary>
        /// When set, editing the text clears the error mode.
        /// </summary>
        [Category("Custom"), DefaultValue(false)]
        public bool AutoResetErrorMode { get; set; }

        /// <summary>
        /// The text shown for an empty value, for example by a caller that displays the box
        /// read-only.
        /// </summary>
        [Category("Custom"), DefaultValue(null)]
        public string NullValue { get; set; }

        [Category("Custom"), DefaultValue(false)]
        public bool ShowButtonsOnlyFocused { get; set; }

        /// <summary>
        /// Shows a vertical scroll bar for multiline text.
        /// </summary>
        [Category("Custom"), DefaultValue(false)]
        public bool AutoScroll
        {
            get { return this.ScrollBars != ScrollBars.None; }
            set { this.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        [Category("Custom"), DefaultValue(TextBoxErrorMode.None)]
        public TextBoxErrorMode ErrorMode
        {
            get { return this.errorMode; }
            set
            {
                if (this.errorMode == value)
                    return;
                this.errorMode = value;
                if (value == TextBoxErrorMode.Error)
                    this.BackColor = errorBackColor;
                else
                    this.ResetBackColor();
            }
        }

        [Category("Custom"), DefaultValue(null)]
        public string Placeholder
        {
            get { return this.placeholder; }
            set { this.placeholder = value; this.Invalidate(); }
        }

        [Category("Custom"), DefaultValue(false)]
        public bool UseDefaultStyle
        {
            get { return this.useDefaultStyle; }
            set
            {
                this.useDefaultStyle = value;
                if (value)
                {
                    this.ForeColor = StyleUtils.FontColor;
                    this.BorderStyle = BorderStyle.FixedSingle;
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace stay allowed.
            if (this.AllowOnlyNumbers && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (this.AutoResetErrorMode)
                this.ErrorMode = TextBoxErrorMode.None;
            base.OnTextChanged(e);
        }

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

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The placeholder is drawn over the empty box after the control has painted itself.
            if (m.Msg == 0x000F /*WM_PAINT*/ && !string.IsNullOrEmpty(this.placeholder) && this.TextLength == 0 && !this.Focused)
            {
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    TextRenderer.DrawText(g, this.placeholder, this.Font, this.ClientRectangle, SystemColors.GrayText, this.BackColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }
    }
}
