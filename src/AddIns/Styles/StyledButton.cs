using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.Styles
{
    /// <summary>
    /// Base of the kit buttons. The image comes from a sprite set for the DPI of the window when
    /// one is set, and a separate image or sprite set can be shown while the button is disabled. A
    /// badge number and a drop-down arrow can be drawn over the button.
    /// </summary>
    public class StyledButton : System.Windows.Forms.Button, IDPIControl
    {
        private int dpi = Convert.ToInt32(DPIUtils.DPI);
        private Image image;
        private Image disabledImage;
        private SpriteSet imageSprite;
        private SpriteSet disabledImageSprite;
        private int badge = -1;
        private Image badgeImage;
        private Image disabledBadgeImage;
        private Padding badgePaddings = Padding.Empty;
        private bool withArrow;

        /// <summary>
        /// -1 shows no badge; 0 and above are drawn as the badge number.
        /// </summary>
        [Category("Custom"), DefaultValue(-1)]
        public int Badge
        {
            get { return this.badge; }
            set { this.badge = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Image BadgeImage
        {
            get { return this.badgeImage; }
            set { this.badgeImage = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Image DisabledBadgeImage
        {
            get { return this.disabledBadgeImage; }
            set { this.disabledBadgeImage = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public Padding BadgePaddings
        {
            get { return this.badgePaddings; }
            set { this.badgePaddings = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public bool WithArrow
        {
            get { return this.withArrow; }
            set { this.withArrow = value; this.Invalidate(); }
        }

        [Category("Custom")]
        public bool DisableTableStyle { get; set; }

        /// <summary>
        /// The image shown when no ImageSprite is set.
        /// </summary>
        [Category("Custom")]
        public new Image Image
        {
            get { return this.image; }
            set { this.image = value; this.updateImage(); }
        }

        [Category("Custom")]
        public Image DisabledImage
        {
            get { return this.disabledImage; }
            set { this.disabledImage = value; this.updateImage(); }
        }

        [Category("Custom")]
        public SpriteSet ImageSprite
        {
            get { return this.imageSprite; }
            set { this.imageSprite = value; this.updateImage(); }
        }

        [Category("Custom")]
        public SpriteSet DisabledImageSprite
        {
            get { return this.disabledImageSprite; }
            set { this.disabledImageSprite = value; this.updateImage(); }
        }

        void IDPIControl.SetDPI(int dpi)
        {
            this.dpi = dpi;
            this.updateImage();
        }

        private void updateImage()
        {
            Image normal = this.imageSprite != null ? this.imageSprite.GetSprite(this.dpi) : this.image;
            Image disabled = this.disabledImageSprite != null ? this.disabledImageSprite.GetSprite(this.dpi) : this.disabledImage;
            // Without a disabled image the button greys the normal one itself.
            base.Image = !this.Enabled && disabled != null ? disabled : normal;
        }

        /// <summary>
        /// Draws the button flat in the colours CustomButtonUtils gives the style.
        /// </summary>
        protected void ApplyStyle(CustomButtonStyle style)
        {
            this.FlatStyle = FlatStyle.Flat;
            this.UseVisualStyleBackColor = false;
            this.BackColor = CustomButtonUtils.GetBackgroundColor(style, Color.Transparent);
            this.ForeColor = CustomButtonUtils.GetTextColor(style, StyleUtils.FontColor);
            // Flat borders cannot be transparent, so a transparent border is drawn with width 0.
            Color borderColor = CustomButtonUtils.GetBordersColor(style, Color.Transparent);
            this.FlatAppearance.BorderSize = borderColor == Color.Transparent ? 0 : 1;
            if (borderColor != Color.Transparent)
                this.FlatAppearance.BorderColor = borderColor;
            this.FlatAppearance.MouseOverBackColor = CustomButtonUtils.GetHighlitedColor(style, Color.Transparent);
            this.FlatAppearance.MouseDownBackColor = CustomButtonUtils.GetPressedColor(style, Color.Transparent);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.updateImage();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (this.withArrow)
                StyleUtils.DrawArrow(pevent.Graphics, this.ClientRectangle, this.Enabled);
            if (this.badge >= 0)
            {
                Image image = !this.Enabled && this.disabledBadgeImage != null ? this.disabledBadgeImage : this.badgeImage;
                StyleUtils.DrawBadge(pevent.Graphics, this.ClientRectangle, this.badge, image, this.badgePaddings);
            }
        }
    }
}
