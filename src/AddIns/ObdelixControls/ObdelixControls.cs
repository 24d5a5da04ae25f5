/*
 * Thin wrappers over WinForms controls for the add-in kit. Enum properties pick a preset look and
 * apply it at once, through StyledButton.ApplyStyle for buttons and the background colour for
 * panels. PictureBox, like the StyledButton base, implements IDPIControl.
 * ControlDPIExtensions.ResetDPI can therefore pass it a new DPI while walking a window, and it
 * swaps in the matching sprite image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.ObdelixControls
{
    public enum ButtonType
    {
        Secondary,
        Primary
    }

    public enum LabelType
    {
        Regular,
        Paragraph
    }

    public enum PanelType
    {
        ClientArea,
        FormClientArea
    }

    /// <summary>
    /// Primary is the blue button of the main action; Secondary is a white bordered button.
    /// </summary>
    public class Button : StyledButton
    {
        private ButtonType buttonType = ButtonType.Secondary;

        public Button()
        {
            // DefaultValue keeps the designer from writing Secondary, so the constructor must
            // already apply the White style that Secondary stands for.
            this.ApplyStyle(CustomButtonStyle.White);
        }

        [Category("Custom"), DefaultValue(ButtonType.Secondary)]
        public ButtonType ButtonType
        {
            get { return this.buttonType; }
            set
            {
                this.buttonType = value;
                // Only Primary gets the Blue style; every other value falls back to White.
                this.ApplyStyle(value == ButtonType.Primary ? CustomButtonStyle.Blue : CustomButtonStyle.White);
            }
        }
    }

    public class Label : System.Windows.Forms.Label
    {
        [Category("Custom"), DefaultValue(LabelType.Regular)]
        public LabelType LabelType { get; set; }

        [Category("Layout"), DefaultValue(AutoSizeMode.GrowOnly)]
        public AutoSizeMode AutoSizeMode
        {
            get { return this.GetAutoSizeMode(); }
            set { this.SetAutoSizeMode(value); }
        }
    }

    public class SimpleLabel : System.Windows.Forms.Label
    {
    }

    /// <summary>
    /// A ClientArea panel shows the background of its parent; a FormClientArea panel is white.
    /// </summary>
    public class Panel : System.Windows.Forms.Panel
    {
        private PanelType panelType = PanelType.ClientArea;

        public Panel()
        {
            // Paints through an off-screen buffer, which keeps the panel from flickering while it
            // redraws.
            this.DoubleBuffered = true;
        }

        [Category("Custom"), DefaultValue(PanelType.ClientArea)]
        public PanelType PanelType
        {
            get { return this.panelType; }
            set
            {
                this.panelType = value;
                // ResetBackColor clears the explicit colour, so a ClientArea panel again takes its
                // background from its parent.
                if (value == PanelType.FormClientArea)
                    this.BackColor = Color.White;
                else
                    this.ResetBackColor();
            }
        }
    }

    public class SimplePanel : System.Windows.Forms.Panel
    {
        public SimplePanel()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// Shows the image of ImageSprite for the DPI of its window, or Image when no sprite set is
    /// given.
    /// </summary>
    public class PictureBox : System.Windows.Forms.PictureBox, IDPIControl
    {
        /// <summary>
        /// Starts at the system DPI, the same value ControlDPIExtensions assumes for a window it
        /// has not reset yet.
        /// </summary>
        private int dpi = Convert.ToInt32(DPIUtils.DPI);
        private SpriteSet imageSprite;

        [Category("Custom")]
        public SpriteSet ImageSprite
        {
            get { return this.imageSprite; }
            set
            {
                this.imageSprite = value;
                // Setting null keeps the image already shown.
                if (value != null)
                    this.Image = value.GetSprite(this.dpi);
            }
        }

        /// <summary>
        /// Reached through ResetDPI on the window. The new DPI is kept, so a sprite set assigned
        /// later also matches it.
        /// </summary>
        void IDPIControl.SetDPI(int dpi)
        {
            this.dpi = dpi;
            if (this.imageSprite != null)
                this.Image = this.imageSprite.GetSprite(dpi);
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
            // Neither clicking nor tabbing gives the separator focus.
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
        }

        [Category("Custom"), DefaultValue(false)]
        public bool UseDefaultStyle
        {
            get { return this.useDefaultStyle; }
            set { this.useDefaultStyle = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole client rectangle is filled, so the line is as thick as the control is
            // high.
            using (SolidBrush brush = new SolidBrush(this.useDefaultStyle ? StyleUtils.SeparatorColor : this.BackColor))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }
    }

    public static class Utils
    {
        public static void SetTooltip(Control control, string text)
        {
            StyleUtils.SetTooltip(control, text);
        }
    }
}
