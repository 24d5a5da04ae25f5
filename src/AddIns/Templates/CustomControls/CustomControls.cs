/*
 * Owner-drawn WinForms context menu pieces and a style lookup for tabs. Every menu override reads
 * its colors, fonts and sizes from the shared static style class, and most sizes go through
 * DPIUtils.GetSizeFromDpiInt before use. The strip fills a solid background and draws a one-pixel
 * border over the painted items. Each item paints its background, an optional highlight, a check
 * mark or image, the text, a shortcut column and a submenu arrow, and each separator kind sets its
 * own height. The tab part maps a CustomTabsStyle value, plus a caller-supplied custom value, to
 * fonts and colors, and CustomTab holds per-tab data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates.CustomControls
{
    #region CustomContextMenuStrip
    /// <summary>
    /// Public mutable statics shared by every menu class below, so any assignment changes all menus
    /// painted afterwards. Sizes are unscaled units that callers pass through
    /// DPIUtils.GetSizeFromDpiInt, except where the titled separator uses Indent directly.
    /// </summary>
    public static class CustomContextMenuStripStyles
    {
        public static Color BackColor = Color.White;
        public static Color HoverColor = Color.FromArgb(230, 242, 250);
        public static Color SelectedColor = Color.FromArgb(205, 230, 247);
        public static Color SeparatorColor = Color.FromArgb(222, 222, 222);
        public static Color FontColor = Color.FromArgb(33, 33, 33);
        public static Color FontColorDisabled = Color.FromArgb(189, 189, 189);
        public static Color FontColorShortcuts = Color.FromArgb(189, 189, 189);
        public static Color GlyphColor = Color.FromArgb(68, 68, 68);
        /// <summary>
        /// Every CustomToolstripMenuItem takes this height after scaling, whatever its font or
        /// image.
        /// </summary>
        public static int ItemHeight = 30;
        public static int Indent = 8;
        public static int SeparatorIndent = 3;
        public static int ImageSize = 16;
        /// <summary>
        /// Font objects are created once and shared by all items, so disposing one of them
        /// elsewhere would break painting of every menu.
        /// </summary>
        public static Font DefaultFont = new Font("Segoe UI", 9, FontStyle.Regular);
        public static Font SeparatorFont = new Font("Segoe UI", 9, FontStyle.Bold);
        /// <summary>
        /// EndEllipsis cuts long labels with an ellipsis, and VerticalCenter centers them in the
        /// row.
        /// </summary>
        public static TextFormatFlags TextFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
        /// <summary>
        /// Right alignment pushes the shortcut text against the right edge of its rectangle, which
        /// forms the shortcut column.
        /// </summary>
        public static TextFormatFlags TextShourtcatsFlags = TextFormatFlags.NoClipping | TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
    }

    public class CustomContextMenuStrip : ContextMenuStrip
    {
        public CustomContextMenuStrip() : base()
        {
            // Zero padding and margin let the custom-painted items reach the strip edges.
            this.Padding = new Padding(0);
            this.Margin = new Padding(0);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            // Adds three scaled indents to the width. For example, if the helper returns 8 for
            // Indent, the strip grows by 24 pixels, which is the same amount each item adds to
            // itself.
            size.Width += DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.Indent) * 3 ;
            return size;
        }

        /// <summary>
        /// The base background is not painted; the whole client area gets a solid BackColor fill
        /// instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle rc = this.ClientRectangle;
            var bkBrush = new SolidBrush(CustomContextMenuStripStyles.BackColor);
            e.Graphics.FillRectangle(bkBrush, rc);
            bkBrush.Dispose();
            bkBrush = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paints the items first, so the border drawn next stays on top of them.
            base.OnPaint(e);
            var rc = this.ClientRectangle;

            var pen = new Pen(CustomContextMenuStripStyles.SeparatorColor, 1);
            // A one-pixel pen draws the right and bottom edges at X+Width and Y+Height, so one
            // pixel is subtracted to keep the whole border inside the client area.
            e.Graphics.DrawRectangle(pen, new Rectangle(rc.X, rc.Y, rc.Width - 1, rc.Height - 1));

            pen.Dispose();
            pen = null;
        }
    }

    public class CustomToolstripMenuItem : ToolStripMenuItem
    {
        public CustomToolstripMenuItem() : base()
        {
            this.Padding = new Padding(0);
            this.Margin = new Padding(0);
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            Size size = base.GetPreferredSize(constrainingSize);
            // Width grows by three scaled indents for the image column and gaps, while the base
            // height is replaced by the scaled ItemHeight.
            size.Width = size.Width + DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.Indent) * 3;
            size.Height = DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.ItemHeight);
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base output is covered by the fill that follows, so what is visible comes from
            // the drawing below.
            base.OnPaint(e);
            // All positions below are measured from the clip rectangle rather than from the item
            // bounds.
            var rc = e.ClipRectangle;            
            Color colorBk = CustomContextMenuStripStyles.BackColor;
            var bkBrush = new SolidBrush(colorBk);
            e.Graphics.FillRectangle(bkBrush, rc);
            bkBrush.Dispose();
            bkBrush = null;

            // Only an enabled item under selection gets the highlight; a disabled item keeps the
            // plain background when hovered.
            if (this.Selected && this.Enabled)
            {
                // The highlight is inset 2 pixels on the left and 1 on the right, so it does not
                // touch the strip border.
                var rcHot = new Rectangle(rc.X + 2, rc.Y, rc.Width - 3, rc.Height);
                // colorBk is replaced so that the text, shortcut, disabled image and arrow painted
                // later blend into the highlight.
                colorBk = CustomContextMenuStripStyles.SelectedColor;
                bkBrush = new SolidBrush(colorBk);
                e.Graphics.FillRectangle(bkBrush, rcHot);
                bkBrush.Dispose();
                bkBrush = null;
            }

            var indent = DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.Indent);
            var imgSize = DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.ImageSize);
            // The image square sits one indent from the left and is centered vertically. For
            // example, with a height of 30 and a size of 16, its top is 7 pixels down.
            Rectangle rcImg = new Rectangle(rc.X + indent, rc.Top + Convert.ToInt32((rc.Height - imgSize) / 2), imgSize, imgSize);
            // A checked item shows the check image instead of its own image.
            if (this.CheckState == CheckState.Checked)
            {
                e.Graphics.DrawImage(DPIImages.Outlook.Check, rcImg);
            }
            else if (this.Image != null)
            {
                if (this.Enabled)
                {
                    e.Graphics.DrawImage(this.Image, rcImg);
                }
                else
                {
                    // The disabled image is placed at the square's corner and drawn with the
                    // current background color for the grayed effect.
                    ControlPaint.DrawImageDisabled(e.Graphics, this.Image, rcImg.X, rcImg.Y, colorBk);
                }
            }

            Color colorText = this.Enabled ? CustomContextMenuStripStyles.FontColor : CustomContextMenuStripStyles.FontColorDisabled;
            // Text starts one indent after the image column even when there is no image, so all
            // labels line up.
            Rectangle rcText = new Rectangle(rcImg.Right + indent, rc.Y, rc.Width - rcImg.Right - indent, rc.Height - 1);
            TextRenderer.DrawText(e.Graphics, this.Text, CustomContextMenuStripStyles.DefaultFont, rcText, colorText, colorBk, CustomContextMenuStripStyles.TextFlags);

            // The shortcut column appears when keys are set and shown, or whenever a display
            // string is given, even if ShowShortcutKeys is false.
            if ((this.ShowShortcutKeys && this.ShortcutKeys != Keys.None) || !string.IsNullOrEmpty(this.ShortcutKeyDisplayString))
            {
                // This rectangle's right edge ends two indents before the right side (when rc.X is
                // 0). For example, with an indent of 8, the shortcut ends 16 pixels from the edge,
                // which leaves room for the submenu arrow.
                rcText = new Rectangle(rcImg.Right + indent, rc.Y, rc.Width - rcImg.Right - indent * 3, rc.Height - 1);

                string shortcutKey = this.ShortcutKeyDisplayString;
                // A display string is preferred; otherwise KeysConverter formats the Keys value as
                // text.
                if (String.IsNullOrEmpty(shortcutKey))
                {
                    KeysConverter kc = new KeysConverter();
                    shortcutKey = kc.ConvertToString(this.ShortcutKeys);
                }

                TextRenderer.DrawText(e.Graphics, shortcutKey, CustomContextMenuStripStyles.DefaultFont, rcText, CustomContextMenuStripStyles.FontColorShortcuts, colorBk, CustomContextMenuStripStyles.TextShourtcatsFlags);
            }

            // The arrow is drawn only when the item has child items, which marks a submenu.
            if (this.DropDownItems != null && this.DropDownItems.Count > 0)
            {
                var menuArrowSize = DPIUtils.GetSizeFromDpiInt(16);
                // The arrow square is right-aligned and centered by height. For example, with a
                // height of 30 and a size of 16, it starts 7 pixels down.
                var menuArrowPoint = new Point(rc.Right - menuArrowSize, Convert.ToInt32((rc.Height - menuArrowSize) / 2));
                var menuArrowRect = new Rectangle(menuArrowPoint, new Size(menuArrowSize, menuArrowSize));

                ControlPaint.DrawMenuGlyph(e.Graphics, menuArrowRect, MenuGlyph.Arrow, CustomContextMenuStripStyles.GlyphColor, colorBk);
            }
        }
    }


    public class CustomToolStripSeparator : ToolStripSeparator
    {
        public CustomToolStripSeparator() : base()
        {
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            var size = base.GetPreferredSize(constrainingSize);
            // Height is two scaled indents plus one pixel, for example 7 when the indent stays 3,
            // and the line is drawn at the indent offset, which is its middle row.
            size.Height = DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.SeparatorIndent) * 2 + 1 ;
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rc = e.ClipRectangle;
            var bkBrush = new SolidBrush(CustomContextMenuStripStyles.BackColor);
            e.Graphics.FillRectangle(bkBrush, rc);
            bkBrush.Dispose();
            bkBrush = null;

            var pen = new Pen(CustomContextMenuStripStyles.SeparatorColor, 1);
            // The line spans the full clip width, one scaled SeparatorIndent below the top.
            e.Graphics.DrawLine(pen,
                                new Point(rc.X, rc.Y + DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.SeparatorIndent)),
                                new Point(rc.X + rc.Width, rc.Y + DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.SeparatorIndent)));
            pen.Dispose();
            pen = null;
        }
    }
    /// <summary>
    /// A spacer with no line: height is the scaled SeparatorIndent minus one, for example 2 when it
    /// stays 3, and only the background is painted.
    /// </summary>
    public class CustomToolStripEmptySeparator : ToolStripSeparator
    {
        public CustomToolStripEmptySeparator() : base()
        {
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            var size = base.GetPreferredSize(constrainingSize);
            size.Height = DPIUtils.GetSizeFromDpiInt(CustomContextMenuStripStyles.SeparatorIndent) - 1;
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rc = e.ClipRectangle;
            var bkBrush = new SolidBrush(CustomContextMenuStripStyles.BackColor);
            e.Graphics.FillRectangle(bkBrush, rc);
            bkBrush.Dispose();
            bkBrush = null;
        }
    }

    /// <summary>
    /// A separator row that shows bold caption text on a SeparatorColor band.
    /// </summary>
    public class CustomToolStripSeparatorWithTitle : ToolStripSeparator
    {
        #region caption
        
        private string caption = null;

        [Description("Caption"), Category("Custom")]
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                // Invalidate makes a changed caption appear without waiting for another repaint.
                this.Invalidate();
            }
        }

        #endregion

        public CustomToolStripSeparatorWithTitle() : base()
        {
        }
        public override Size GetPreferredSize(Size constrainingSize)
        {
            var size = base.GetPreferredSize(constrainingSize);
            // Fixed height of 23 units after scaling, independent of the caption font.
            size.Height = DPIUtils.GetSizeFromDpiInt(23);
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rc = e.ClipRectangle;
            // The whole row is filled with SeparatorColor, and the caption is later drawn with
            // that same color as its background.
            var bkBrush = new SolidBrush(CustomContextMenuStripStyles.SeparatorColor);
            e.Graphics.FillRectangle(bkBrush, rc);
            bkBrush.Dispose();
            bkBrush = null;

            // Indent is used unscaled here, unlike the scaled indents in the menu items.
            Rectangle rcText = new Rectangle(rc.X + CustomContextMenuStripStyles.Indent, rc.Y, rc.Width - CustomContextMenuStripStyles.Indent, rc.Height);
            // NoPrefix makes an ampersand in the caption show literally instead of underlining the
            // next character.
            TextRenderer.DrawText(e.Graphics, this.Caption, CustomContextMenuStripStyles.SeparatorFont, rcText, CustomContextMenuStripStyles.FontColor, CustomContextMenuStripStyles.SeparatorColor, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }
    #endregion

    #region CustomTabs

    /// <summary>
    /// Custom returns the caller's value unchanged, each other known style returns a fixed value,
    /// and an unlisted style falls to the default arm.
    /// </summary>
    public static class CustomTabsUtils
    {
        public static Font DefaultFont = new Font("Segoe UI", 9, FontStyle.Regular);
        public static Font ActiveTabFont = new Font("Segoe UI", 9, FontStyle.Bold);
        public static Font OutlookBlueFont = new Font("Segoe UI", 13, FontStyle.Regular);

        /// <summary>
        /// Custom gives the custom font, OutlookBlue gives the 13-point font, and Default, Bordered
        /// and Red share the regular 9-point font.
        /// </summary>
        public static Font GetFont(CustomTabsStyle style, Font customFont)
        {
            if (style == CustomTabsStyle.Custom)
            {
                return customFont;
            }
            if (style == CustomTabsStyle.OutlookBlue)
            {
                return OutlookBlueFont;
            }

            return DefaultFont;
        }

        /// <summary>
        /// The bold font is used only by Default, Red and unlisted styles; Bordered keeps the
        /// regular font and OutlookBlue its larger font.
        /// </summary>
        public static Font GetActiveTabFont(CustomTabsStyle style, Font customFont)
        {
            if (style == CustomTabsStyle.Custom)
            {
                return customFont;
            }
            else if (style == CustomTabsStyle.Bordered)
            {
                return DefaultFont;
            }
            else if (style == CustomTabsStyle.OutlookBlue)
            {
                return OutlookBlueFont;
            }

            return ActiveTabFont;
        }

        /// <summary>
        /// Every style except Custom returns Transparent.
        /// </summary>
        public static Color GetBackgroundColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.Transparent;
                case CustomTabsStyle.Bordered:
                    return Color.Transparent;
                case CustomTabsStyle.Red:
                    return Color.Transparent;
                case CustomTabsStyle.OutlookBlue:
                    return Color.Transparent;
                default:
                    return Color.Transparent;
            }
        }

        public static Color GetTabColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.Transparent;
                case CustomTabsStyle.Bordered:
                    return Color.Transparent;
                case CustomTabsStyle.Red:
                    return Color.Transparent;
                case CustomTabsStyle.OutlookBlue:
                    return Color.Transparent;
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Only Default and Red give the active tab an opaque white color; the other styles except
        /// Custom return Transparent.
        /// </summary>
        public static Color GetActiveTabColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.White;
                case CustomTabsStyle.Bordered:
                    return Color.Transparent;
                case CustomTabsStyle.Red:
                    return Color.White;
                case CustomTabsStyle.OutlookBlue:
                    return Color.Transparent;
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Default and Bordered share a near-white hover color; Red and OutlookBlue return
        /// Transparent.
        /// </summary>
        public static Color GetTabHighlightedColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.FromArgb(252, 252, 252);
                case CustomTabsStyle.Bordered:
                    return Color.FromArgb(252, 252, 252);
                case CustomTabsStyle.Red:
                    return Color.Transparent;
                case CustomTabsStyle.OutlookBlue:
                    return Color.Transparent;
                default:
                    return Color.Transparent;
            }
        }

        public static Color GetTabFontColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.FromArgb(38, 38, 38);
                case CustomTabsStyle.Bordered:
                    return Color.FromArgb(38, 38, 38);
                case CustomTabsStyle.Red:
                    return Color.White;
                case CustomTabsStyle.OutlookBlue:
                    return Color.FromArgb(33, 33, 33);
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Red returns Transparent here, so its hovered text color comes out transparent unless the
        /// caller handles that case.
        /// </summary>
        public static Color GetHighlightedTabFontColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.Black;
                case CustomTabsStyle.Bordered:
                    return Color.Black;
                case CustomTabsStyle.Red:
                    return Color.Transparent;
                case CustomTabsStyle.OutlookBlue:
                    return Color.FromArgb(33, 150, 243);
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Default, Bordered and Red share one dark gray, while OutlookBlue matches its active
        /// border color.
        /// </summary>
        public static Color GetActiveTabFontColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.FromArgb(38, 38, 38);
                case CustomTabsStyle.Bordered:
                    return Color.FromArgb(38, 38, 38);
                case CustomTabsStyle.Red:
                    return Color.FromArgb(38, 38, 38);
                case CustomTabsStyle.OutlookBlue:
                    return Color.FromArgb(33, 150, 243);
                default:
                    return Color.Transparent;
            }
        }
        /// <summary>
        /// The only color lookup that gives each known style its own opaque value.
        /// </summary>
        public static Color GetMinimizedBordersColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.FromArgb(198, 198, 198);
                case CustomTabsStyle.Bordered:
                    return Color.FromArgb(225, 225, 225);
                case CustomTabsStyle.Red:
                    return Color.FromArgb(232, 161, 143);
                case CustomTabsStyle.OutlookBlue:
                    return Color.FromArgb(189, 189, 189);
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Among the fixed styles, only Bordered gets a visible border color.
        /// </summary>
        public static Color GetBordersColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.Default:
                    return Color.Transparent;
                case CustomTabsStyle.Bordered:
                    return Color.FromArgb(225, 225, 225);
                case CustomTabsStyle.Red:
                    return Color.Transparent;
                case CustomTabsStyle.OutlookBlue:
                    return Color.Transparent;
                default:
                    return Color.Transparent;
            }
        }
        /// <summary>
        /// Only Custom and OutlookBlue are listed; Default, Bordered and Red fall to the
        /// Transparent default.
        /// </summary>
        public static Color GetActiveTabBordersColor(CustomTabsStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomTabsStyle.Custom:
                    return customColor;
                case CustomTabsStyle.OutlookBlue:
                    return Color.FromArgb(33, 150, 243);
                default:
                    return Color.Transparent;
            }
        }
    }

    /// <summary>
    /// Plain data for one tab, with text, normal and active images, tooltip strings and an optional
    /// extra title.
    /// </summary>
    public class CustomTab
    {
        public string Title { get; set; }
        public Image Image { get; set; }
        public Image AcitveImage { get; set; }
        public string TooltipTitle { get; set; }
        public string TooltipText { get; set; }

        public string AdditionalTitle { get; set; }

        /// <summary>
        /// Starts null, and initDefault does not set it.
        /// </summary>
        internal ToolTip Tooltip = null;

        public CustomTab()
        {
            initDefault();
        }

        /// <summary>
        /// All strings are set to empty except AdditionalTitle, which stays null, so callers have
        /// to test it for null rather than for empty.
        /// </summary>
        private void initDefault()
        {
            this.Title = string.Empty;
            this.Image = null;
            this.AcitveImage = null;
            this.TooltipTitle = string.Empty;
            this.TooltipText = string.Empty;
            this.AdditionalTitle = null;
        }
    }
    #endregion
}
