using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.AdxControls
{
    public enum ButtonType
    {
        PushButton,
        Image,
        ImageOnly
    }

    public enum LabelType
    {
        Normal,
        Text,
        Header,
        Description
    }

    public enum LinkLabelType
    {
        Normal
    }

    /// <summary>
    /// PushButton is a white bordered button; Image and ImageOnly are flat buttons that show only
    /// a background when the pointer is over them.
    /// </summary>
    public class Button : StyledButton
    {
        private ButtonType buttonType = ButtonType.PushButton;

        /// <summary>
        /// The White style is applied here because DefaultValue keeps the designer from writing
        /// PushButton out. A button never assigned a type must still look like a PushButton.
        /// </summary>
        public Button()
        {
            this.ApplyStyle(CustomButtonStyle.White);
        }

        [Category("Custom"), DefaultValue(ButtonType.PushButton)]
        public ButtonType ButtonType
        {
            get { return this.buttonType; }
            set
            {
                this.buttonType = value;
                // Image and ImageOnly both get the Default style. Nothing here tells them apart.
                this.ApplyStyle(value == ButtonType.PushButton ? CustomButtonStyle.White : CustomButtonStyle.Default);
            }
        }

        public void SetTooltip(string text)
        {
            StyleUtils.SetTooltip(this, text);
        }
    }

    public class Label : System.Windows.Forms.Label
    {
        [Category("Custom"), DefaultValue(LabelType.Normal)]
        public LabelType LabelType { get; set; }

        /// <summary>
        /// Exposes the protected auto-size mode to the designer. GrowOnly matches the base default,
        /// so only other values are serialized.
        /// </summary>
        [Category("Layout"), DefaultValue(AutoSizeMode.GrowOnly)]
        public AutoSizeMode AutoSizeMode
        {
            get { return this.GetAutoSizeMode(); }
            set { this.SetAutoSizeMode(value); }
        }
    }

    public class LinkLabel : System.Windows.Forms.LinkLabel
    {
        [Category("Custom"), DefaultValue(LinkLabelType.Normal)]
        public LinkLabelType LinkLabelType { get; set; }
    }

    /// <summary>
    /// With UseDefaultStyle the text takes the kit's dark grey.
    /// </summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        private bool useDefaultStyle;

        [Category("Custom"), DefaultValue(false)]
        public bool UseDefaultStyle
        {
            get { return this.useDefaultStyle; }
            // Turning the style off leaves ForeColor as it was. Only turning it on changes the
            // colour.
            set
            {
                this.useDefaultStyle = value;
                if (value)
                    this.ForeColor = StyleUtils.FontColor;
            }
        }
    }

    public class RadioButton : System.Windows.Forms.RadioButton
    {
        private bool useDefaultStyle;

        [Category("Custom"), DefaultValue(false)]
        public bool UseDefaultStyle
        {
            get { return this.useDefaultStyle; }
            set
            {
                this.useDefaultStyle = value;
                if (value)
                    this.ForeColor = StyleUtils.FontColor;
            }
        }
    }

    public class SimplePanel : System.Windows.Forms.Panel
    {
        public SimplePanel()
        {
            // Double buffering keeps the panel from flickering while it repaints.
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// A horizontal divider filling its bounds: the kit's separator grey with UseDefaultStyle,
    /// otherwise the BackColor.
    /// </summary>
    public class LineSeparator : Control
    {
        private bool useDefaultStyle;

        public LineSeparator()
        {
            // The separator never takes focus, so tabbing skips it.
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
        }

        [Category("Custom"), DefaultValue(false)]
        public bool UseDefaultStyle
        {
            get { return this.useDefaultStyle; }
            // Invalidate makes the new colour show at once.
            set { this.useDefaultStyle = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(this.useDefaultStyle ? StyleUtils.SeparatorColor : this.BackColor))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }
    }
}
