/*
 * Draws a horizontal strip of tabs itself and tracks which tab is selected, hovered and clicked.
 * getTabRects lays the tabs out from left to right, sizing each one from its image and its
 * measured title. OnPaint, the mouse handlers, the tooltip code and GetPreferredSize all use that
 * same layout, so hit tests line up with what is drawn. Each color and font lookup passes Style
 * and the property value to CustomTabsUtils, and a Transparent result falls back to the background
 * or parent color. Mouse movement drives a hover index that repaints the affected tabs and starts
 * a delay timer that later shows the tab's ToolTip; clicks and arrow keys change SelectedIndex,
 * which raises TabChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates.CustomControls
{
    /// <summary>
    /// Holds Tabs by reference, so changing a tab in place does not repaint the control until
    /// something else invalidates it.
    /// </summary>
    public class CustomTabs : UserControl
    {
        #region Custom
            /// <summary>
            /// Raised by the SelectedIndex setter only when the value actually changes, whether
            /// that change comes from a click, an arrow key or code.
            /// </summary>
            [Description("Tab Changed Event"), Category("Custom")]
            public event EventHandler TabChanged
            {
                // Adds the handler with a compare-and-swap loop: it combines onto the value last
                // read and retries if another thread replaced the field in between, so concurrent
                // subscriptions are not lost.
                add
                {
                    EventHandler previous;
                    EventHandler current = this.tabChangedHandler;
                    do
                    {
                        previous = current;
                        EventHandler updated = (EventHandler) Delegate.Combine(previous, value);
                        current = Interlocked.CompareExchange<EventHandler>(ref this.tabChangedHandler, updated, previous);
                    }
                    while (current != previous);
                }
                // Removes the handler with the same compare-and-swap retry loop as add, so a
                // concurrent add or remove is not overwritten.
                remove
                {
                    EventHandler previous;
                    EventHandler current = this.tabChangedHandler;
                    do
                    {
                        previous = current;
                        EventHandler updated = (EventHandler) Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange<EventHandler>(ref this.tabChangedHandler, updated, previous);
                    }
                    while (current != previous);
                }
            }
            /// <summary>
            /// Raised from OnMouseClick before SelectedIndex is assigned, so handlers see
            /// LastClickedTabIndex already updated while SelectedIndex still holds the old tab.
            /// </summary>
            [Description("Tab Clicked Event"), Category("Custom")]
            public event EventHandler TabClicked
            {
                // Same lock-free combine-and-retry pattern as TabChanged, applied to the click
                // handler field.
                add
                {
                    EventHandler previous;
                    EventHandler current = this.tabClickedHandler;
                    do
                    {
                        previous = current;
                        EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
                        current = Interlocked.CompareExchange<EventHandler>(ref this.tabClickedHandler, updated, previous);
                    }
                    while (current != previous);
                }
                // Same lock-free remove-and-retry pattern as TabChanged, applied to the click
                // handler field.
                remove
                {
                    EventHandler previous;
                    EventHandler current = this.tabClickedHandler;
                    do
                    {
                        previous = current;
                        EventHandler updated = (EventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange<EventHandler>(ref this.tabClickedHandler, updated, previous);
                    }
                    while (current != previous);
                }
            }
        #endregion

        /// <summary>
        /// Both handler fields start as no-op delegates, so raising them works with no subscribers,
        /// and Delegate.Remove of an outside handler cannot take this lambda out.
        /// </summary>
        private EventHandler tabChangedHandler = (sender, e) => { };
        private EventHandler tabClickedHandler = (sender, e) => { };

        /// <summary>
        /// Index of the tab last hit by a mouse click. It stays -1 until the first click on a tab,
        /// and keyboard or code changes do not touch it.
        /// </summary>
        public int LastClickedTabIndex = -1;
        private int selectedIndex;
        /// <summary>
        /// True only while ProcessCmdKey changes SelectedIndex, so TabChanged handlers can tell an
        /// arrow-key change from other changes. The SelectedIndex setter clears it after raising
        /// the event.
        /// </summary>
        public bool KeyboardChange;
        private CustomTabsStyle style = CustomTabsStyle.Custom;
        /// <summary>
        /// An empty array, so Tabs.Count() is 0 and no tab is laid out or drawn until Tabs is
        /// assigned.
        /// </summary>
        private CustomTab[] tabs = new List<CustomTab>().ToArray();
        private Color backgroundColor = defaultBackgroundColor;
        private Color tabColor = defaultTabColor;
        private Color activeTabColor = defaultActiveTabColor;
        private Color tabFontColor = defaultTabFontColor;
        private Color activeTabFontColor = defaultActiveTabFontColor;
        /// <summary>
        /// Transparent in these color fields means the feature is off: OnPaint skips the line or
        /// falls back to the background color.
        /// </summary>
        private Color topBorderColor = Color.Transparent;
        private Color tabHighlightColor = Color.Transparent;
        private int tooltipShowDelay = 500;
        private bool showCaptions = false;

        private Color minimizedBorderColor = Color.Transparent;
        private bool minimized;
        private Color activeTabBorderColor = Color.Transparent;
        private Color additionalTitleColor = defaultAdditionalTitleFontColor;
        private Font additionalTitleFont;

        /// <summary>
        /// -1 means the pointer is over no tab. It is changed only through the mouseOverIndex
        /// property, which repaints and handles tooltips.
        /// </summary>
        private int _mouseOverIndex = -1;
        /// <summary>
        /// The tab whose tooltip the running timer will show when it ticks.
        /// </summary>
        private int tooltipTimerIndex = -1;

        private static Color defaultBackgroundColor = Color.FromArgb(240, 240, 240);
        private static Color defaultTabColor = Color.FromArgb(240, 240, 240);
        private static Color defaultActiveTabColor = Color.FromArgb(255, 255, 255);
        private static Color defaultTabFontColor = Color.FromArgb(38, 38, 38);
        private static Color defaultActiveTabFontColor = Color.FromArgb(38, 38, 38);
        private static Color defaultAdditionalTitleFontColor = Color.FromArgb(0, 114, 198);
        /// <summary>
        /// Pixel insets. defaultTopIndent shapes the minimized separators and the Bordered right
        /// edge. defaultLeftIndent is the padding on each side of a tab (halved for OutlookBlue)
        /// and the image offset when captions show.
        /// </summary>
        private static int defaultTopIndent = 6;
        private static int defaultLeftIndent = 12;

        private System.Windows.Forms.Timer tooltipTimer;

        public CustomTabs()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering makes OnPaint the only
            // drawing path and renders it off-screen, so partial hover repaints do not flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.Cursor = Cursors.Hand;
            this.MinimumSize = new Size(0, 30);
            this.Size = new Size(150, 30);
        }

        /// <summary>
        /// Repaints about 100 ms later from a new thread; invalidate then marshals back to the UI
        /// thread. OnGotFocus uses this, and OnPaint draws the focus rectangle only while Focused
        /// is true.
        /// </summary>
        private void invalidateAsync()
        {
            Thread thread = new Thread(() =>
            {
                Thread.Sleep(100);
                this.invalidate();
            });
            thread.Start();
        }

        private void invalidate()
        {
            // Reached from invalidateAsync's worker thread, so it re-enters itself on the UI
            // thread through Invoke before touching the control.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(invalidate));
                return;
            }
            this.Invalidate();
        }

        #region Properties
        #region --- Custom properties

        [Description("Style"), Category("Custom")]
        public CustomTabsStyle Style
        {
            get { return this.style; }
            // Style also affects layout, because getTabRects halves the indent for OutlookBlue and
            // uses the font CustomTabsUtils.GetFont returns for the style. Width is not recomputed
            // here; SetPrefferedWidth does that.
            set { this.style = value; this.Invalidate(); }
        }

        [Description("Tabs"), Category("Custom")]
        public CustomTab[] Tabs
        {
            get { return this.tabs; }
            set { this.tabs = value; this.Invalidate(); }
        }

        [Description("Background Color"), Category("Custom")]
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set
            {
                // Color.Empty restores the default gray rather than being stored. The other color
                // setters follow the same rule, and the border and highlight colors fall back to
                // Transparent instead.
                if (value == Color.Empty)
                    this.backgroundColor = defaultBackgroundColor;
                else
                    this.backgroundColor = value;
                this.Invalidate();
            }
        }

        [Description("Tab Color"), Category("Custom")]
        public Color TabColor
        {
            get { return this.tabColor; }
            set
            {
                if (value == Color.Empty)
                    this.tabColor = defaultTabColor;
                else
                    this.tabColor = value;
                this.Invalidate();
            }
        }

        [Description("Active Tab Color"), Category("Custom")]
        public Color ActiveTabColor
        {
            get { return this.activeTabColor; }
            set
            {
                if (value == Color.Empty)
                    this.activeTabColor = defaultActiveTabColor;
                else
                    this.activeTabColor = value;
                this.Invalidate();
            }
        }

        [Description("SelectedIndex"), Category("Custom")]
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                // Equal values return early, so TabChanged fires only on a real change. There is
                // no range check: an index outside Tabs simply matches no tab when painting.
                if (this.selectedIndex == value)
                    return;
                this.selectedIndex = value;
                if (this.tabChangedHandler != null)
                    this.tabChangedHandler(this, new EventArgs());
            
                // Cleared after the event, so handlers can read the flag during the call above but
                // it is false once the change completes.
                this.KeyboardChange = false;
                this.Invalidate();
            }
        }

        [Description("Tab Font Color"), Category("Custom")]
        public Color TabFontColor
        {
            get { return this.tabFontColor; }
            set
            {
                if (value == Color.Empty)
                    this.tabFontColor = defaultTabFontColor;
                else
                    this.tabFontColor = value;
                this.Invalidate();
            }
        }

        [Description("Active Tab Font Color"), Category("Custom")]
        public Color ActiveTabFontColor
        {
            get { return this.activeTabFontColor; }
            set
            {
                if (value == Color.Empty)
                    this.activeTabFontColor = defaultActiveTabFontColor;
                else
                    this.activeTabFontColor = value;
                this.Invalidate();
            }
        }

        [Description("Top Border Color"), Category("Custom")]
        public Color TopBorderColor
        {
            get { return this.topBorderColor; }
            set
            {
                if (value == Color.Empty)
                    this.topBorderColor = Color.Transparent;
                else
                    this.topBorderColor = value;
                this.Invalidate();
            }
        }

        [Description("Tab Highlight Color"), Category("Custom")]
        public Color TabHighlightColor
        {
            get { return this.tabHighlightColor; }
            set
            {
                if (value == Color.Empty)
                    this.tabHighlightColor = Color.Transparent;
                else
                    this.tabHighlightColor = value;
                this.Invalidate();
            }
        }

        [Description("Tooltip show delay"), Category("Custom")]
        public int TooltipShowDelay
        {
            get { return this.tooltipShowDelay; }
            set 
            {
                // Zero or a negative value falls back to 500 ms. The value is copied into the
                // timer only when tryShowTooltip first creates it, so later changes do not reach
                // an existing timer.
                if (value <= 0)
                    tooltipShowDelay = 500; 
                else
                    tooltipShowDelay = value;
            }
        }

        [Description("Show captions"), Category("Custom")]
        public bool ShowCaptions
        {
            get { return showCaptions; }
            set 
            {
                if (value == showCaptions)
                    return;

                showCaptions = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// While minimized, every tab is filled with the background color. Normal borders, the top
        /// border, the active image and the active font are dropped, and separator lines may be
        /// drawn instead.
        /// </summary>
        [Description("Minimized"), Category("Custom")]
        public bool Minimized
        {
            get { return this.minimized; }
            set
            {
                if (value == this.minimized)
                    return;

                this.minimized = value;
                this.Invalidate();
            }
        }

        [Description("Minimized Border Color"), Category("Custom")]
        public Color MinimizedBorderColor
        {
            get { return this.minimizedBorderColor; }
            set
            {
                if (value == Color.Empty)
                    this.minimizedBorderColor = Color.Transparent;
                else
                    this.minimizedBorderColor = value;
                this.Invalidate();
            }
        }

        [Description("Active Tab Border Color"), Category("Custom")]
        public Color ActiveTabBorderColor
        {
            get { return this.activeTabBorderColor; }
            set
            {
                if (value == Color.Empty)
                    this.activeTabBorderColor = Color.Transparent;
                else
                    this.activeTabBorderColor = value;
                this.Invalidate();
            }
        }

        [Description("Additional Title Color"), Category("Custom")]
        public Color AdditionalTitleColor
        {
            get { return this.additionalTitleColor; }
            set
            {
                if (value == Color.Empty)
                    this.additionalTitleColor = defaultAdditionalTitleFontColor;
                else
                    this.additionalTitleColor = value;
                this.Invalidate();
            }
        }

        [Description("Additional Title Font"), Category("Custom")]
        public Font AdditionalTitleFont
        {
	        get { return this.additionalTitleFont; }
	        set 
            { 
                // null falls back to the control's Font as it is at this moment; later Font
                // changes are not followed.
                if (value == null)
                    this.additionalTitleFont = this.Font;
                else
		            this.additionalTitleFont = value;
                this.Invalidate();
            }
        }

        #endregion

        #region --- Internal properties

        private int mouseOverIndex
        {
            get
            {
                return _mouseOverIndex;
            }
            // Repaints only the old and new hover tabs rather than the whole control, then
            // restarts the tooltip cycle. The index must be -1 or a valid position in the current
            // layout, because it indexes the rectangle list directly.
            set
            {
                if (_mouseOverIndex == value)
                    return;

                int lastMouseOverIndex = _mouseOverIndex;
                _mouseOverIndex = value;

                // The layout is recomputed here with no Graphics, so getTabRects creates and
                // disposes a temporary one.
                List<Rectangle> tabRects = getTabRects(null);
                if (lastMouseOverIndex != -1)
                    this.Invalidate(tabRects[lastMouseOverIndex]);

                // Any visible tooltip or pending timer is cleared before a new tab's delay starts,
                // so a tooltip never outlives the hover that caused it.
                hideTooltips();

                if (_mouseOverIndex != -1)
                {
                    this.Invalidate(tabRects[_mouseOverIndex]);
                    tryShowTooltip(_mouseOverIndex);
                }
            }
        }

        #endregion
        #endregion

        #region Logic/Drawing

        /// <summary>
        /// Walks up the parent chain past parents whose BackColor is Transparent and returns the
        /// first real color. With no parent it returns Transparent.
        /// </summary>
        private Color getParentBackColor(Control control)
        {
            if (control.Parent != null)
            {
                if (control.Parent.BackColor == Color.Transparent && control.Parent != null)
                    return getParentBackColor(control.Parent);
                else
                    return control.Parent.BackColor;
            }
            else
                return Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // ClipRectangle can be a single tab when the hover code invalidated part of the
            // control, so the background and bottom line below cover only that area.
            Rectangle clientRect = e.ClipRectangle;
            Color backGroundColor = CustomTabsUtils.GetBackgroundColor(this.Style, this.BackgroundColor);
            // A Transparent style background is replaced by the nearest non-transparent ancestor
            // color, so the strip blends into its container.
            if (backGroundColor == Color.Transparent) backGroundColor = getParentBackColor(this);

            #region Drawing background

            SolidBrush backBrush = new SolidBrush(backGroundColor);
            e.Graphics.FillRectangle(backBrush, clientRect);

            backBrush.Dispose();
            backBrush = null;

            // The style border color is looked up with no custom value. When it is not
            // Transparent, a 1-pixel line runs along the bottom of the painted area.
            Color borderColor = CustomTabsUtils.GetBordersColor(this.Style, Color.Transparent);
            Pen borderPen;
            if (borderColor != Color.Transparent)
            {
                borderPen = new Pen(borderColor, 1);
                e.Graphics.DrawLine(borderPen, clientRect.X, clientRect.Y + clientRect.Height - 1, clientRect.X + clientRect.Width, clientRect.Y + clientRect.Height - 1);

                if (borderPen != null)
                    borderPen.Dispose();
                borderPen = null;
            }

            #endregion

            // Uses the same layout as the hit tests, so tab i is drawn exactly where clicks and
            // hovers test for it.
            List<Rectangle> tabRects = getTabRects(e.Graphics);
            Color activeTabBordersColor = CustomTabsUtils.GetActiveTabBordersColor(this.Style, ActiveTabBorderColor);

            #region Drawing tabs

            for (int i = 0; i < this.Tabs.Count(); i++)
            {
                CustomTab currTab = this.Tabs[i];
                Rectangle tabRect = tabRects[i];

                // Fill color precedence: Minimized uses the background, then the selected tab
                // takes the active color, then the hovered tab takes the highlight, and otherwise
                // the plain tab color applies. Any Transparent result falls back to the
                // background.
                Color tabColor = CustomTabsUtils.GetTabColor(this.Style, this.TabColor);
                if (this.Minimized)
                    tabColor = backGroundColor;
                else if (i == this.SelectedIndex)
                    tabColor = CustomTabsUtils.GetActiveTabColor(this.Style, this.ActiveTabColor);
                else if (i == mouseOverIndex)
                    tabColor = CustomTabsUtils.GetTabHighlightedColor(this.Style, TabHighlightColor);

                if (tabColor == Color.Transparent)
                    tabColor = backGroundColor;

                SolidBrush tabBrush = new SolidBrush(tabColor);
                e.Graphics.FillRectangle(tabBrush, tabRect);  
                
                tabBrush.Dispose();
                tabBrush = null;

                Color minimizedBordersColor = CustomTabsUtils.GetMinimizedBordersColor(this.Style, MinimizedBorderColor);
                Pen minimizedBordersPen;
                        
                if (this.Minimized && minimizedBordersColor != Color.Transparent)
                {
                    minimizedBordersPen = new Pen(minimizedBordersColor, 1);

                    // Minimized separators: a vertical line at each tab's left edge and, for the
                    // last tab, at its right edge. With defaultTopIndent 6 the integer half is 3,
                    // so on a 30-pixel tab at y 0 the line runs from y 4 to y 21.
                    e.Graphics.DrawLine(minimizedBordersPen, new Point(tabRect.Left, tabRect.Y + Convert.ToInt32(defaultTopIndent / 2) + 1), new Point(tabRect.Left, tabRect.Height - defaultTopIndent - Convert.ToInt32(defaultTopIndent / 2)));

                    if (i == this.Tabs.Count() - 1)
                        e.Graphics.DrawLine(minimizedBordersPen, new Point(tabRect.Right, tabRect.Y + Convert.ToInt32(defaultTopIndent / 2) + 1), new Point(tabRect.Right, tabRect.Height - defaultTopIndent - Convert.ToInt32(defaultTopIndent / 2)));

                    minimizedBordersPen.Dispose();
                    minimizedBordersPen = null;
                }

                // The active border color replaces the style border only for the selected tab.
                if (activeTabBordersColor != Color.Transparent && i == this.SelectedIndex)
                    borderColor = activeTabBordersColor;
                else
                    borderColor = CustomTabsUtils.GetBordersColor(this.Style, Color.Transparent);

                Pen tabBorderPen;
                if (borderColor != Color.Transparent && !minimized)
                {
                    tabBorderPen = new Pen(borderColor, 1);

                    // With no active border color, the selected tab gets top, left and right edges
                    // and an open bottom. With an active border color it gets only a bottom line.
                    // Other tabs get a bottom line.
                    if (i == this.SelectedIndex)
                    {
                        if (activeTabBordersColor != Color.Transparent)
                            e.Graphics.DrawLine(tabBorderPen, tabRect.X, tabRect.Y + tabRect.Height - 1, tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height - 1);
                        else
                        {
                            e.Graphics.DrawLine(tabBorderPen, tabRect.X, tabRect.Y, tabRect.X + tabRect.Width - 1, tabRect.Y);
                            e.Graphics.DrawLine(tabBorderPen, tabRect.X, tabRect.Y, tabRect.X, tabRect.Y + tabRect.Height);
                            e.Graphics.DrawLine(tabBorderPen, tabRect.X + tabRect.Width - 1, tabRect.Y, tabRect.X + tabRect.Width - 1, tabRect.Y + tabRect.Height);
                        }
                    }                    
                    else
                        e.Graphics.DrawLine(tabBorderPen, tabRect.X, tabRect.Y + tabRect.Height - 1, tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height - 1);

                    // Bordered style closes the strip with a right edge on the last tab, unless
                    // that tab is selected and draws its own side edges.
                    if (Style == CustomTabsStyle.Bordered && i == this.Tabs.Count() - 1 && this.selectedIndex != this.Tabs.Count() - 1)
                        e.Graphics.DrawLine(tabBorderPen, tabRect.X + tabRect.Width, tabRect.Y + 1, tabRect.X + tabRect.Width, tabRect.Y + tabRect.Height - defaultTopIndent - 1);

                    if (tabBorderPen != null)
                        tabBorderPen.Dispose();
                    tabBorderPen = null;
                }

                // The top border marks only the selected tab and is skipped while minimized.
                if (i == this.SelectedIndex && this.TopBorderColor != Color.Transparent && !this.Minimized)
                {
                    tabBorderPen = new Pen(this.TopBorderColor, 1);
                    e.Graphics.DrawLine(tabBorderPen, new Point(tabRect.Left, tabRect.Y), new Point(tabRect.Right, tabRect.Y));

                    tabBorderPen.Dispose();
                    tabBorderPen = null;
                }

                // The active image replaces Image only for the selected tab and only while the
                // control is not minimized.
                Image currImage = currTab.Image;
                if (!this.Minimized && this.SelectedIndex == i && currTab.AcitveImage != null)
                    currImage = currTab.AcitveImage;

                Rectangle imageRect = Rectangle.Empty;
                if (currImage != null)
                {
                    // With captions, the image sits 12 pixels from the left and 2 pixels above
                    // vertical center, leaving room for the title; without captions it is
                    // centered. For a 40x30 tab with a 16x16 image, both placements give an x
                    // offset of 12, with y offsets of 5 and 7 respectively.
                    if (this.ShowCaptions)
                        imageRect = new Rectangle(tabRect.Left + defaultLeftIndent, tabRect.Top + Convert.ToInt32((tabRect.Height - currImage.Height) / 2) - 2, currImage.Width, currImage.Height);
                    else
                        imageRect = new Rectangle(tabRect.Left + Convert.ToInt32((tabRect.Width - currImage.Width) / 2), tabRect.Top + Convert.ToInt32((tabRect.Height - currImage.Height) / 2), currImage.Width, currImage.Height);
                    e.Graphics.DrawImage(currImage, imageRect);
                }

                // The title is drawn when the tab has no image or captions are on, which matches
                // the width getTabRects reserved for it.
                if (!string.IsNullOrEmpty(currTab.Title)
                    && (currImage == null || this.ShowCaptions))
                {
                    Font font = CustomTabsUtils.GetFont(this.Style, this.Font);
                    Color fontColor = CustomTabsUtils.GetTabFontColor(this.Style, this.TabFontColor);

                    // The selected tab switches to the active color and the active font. A hovered
                    // tab changes only its color, and only when the style defines a highlight font
                    // color.
                    if (i == this.SelectedIndex && !this.Minimized)
                    {
                        fontColor = CustomTabsUtils.GetActiveTabFontColor(this.Style, this.ActiveTabFontColor);
                        font = CustomTabsUtils.GetActiveTabFont(this.Style, CustomTabsUtils.ActiveTabFont);
                    }
                    else if (i == mouseOverIndex)
                    {
                        Color highlightedTabFontColor = CustomTabsUtils.GetHighlightedTabFontColor(this.Style, Color.Transparent);
                        if (highlightedTabFontColor != Color.Transparent)
                            fontColor = highlightedTabFontColor;
                    }

                    // The height shrinks by the DPI-scaled value DPIUtils.GetSizeFromDpiInt gives
                    // for 4, which moves the vertically centered text upward.
                    Rectangle textRect = new Rectangle(tabRect.X, tabRect.Y, tabRect.Width, tabRect.Height - DPIUtils.GetSizeFromDpiInt(4));
                    TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;

                    if (currImage != null && this.ShowCaptions)
                    {
                        // Text starts after the left indent, the image and a 4-pixel gap, and is
                        // left-aligned rather than centered.
                        int left = tabRect.X + imageRect.Width + defaultLeftIndent + 4;

                        textRect = new Rectangle(left, tabRect.Y, tabRect.Width - left, tabRect.Height - DPIUtils.GetSizeFromDpiInt(5));
                        flags = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
                    }

                    if (!string.IsNullOrEmpty(currTab.AdditionalTitle))
                    {
                        // When AdditionalTitle occurs in Title, the text is split there. The part
                        // before it is drawn in the tab font and color, then everything from it to
                        // the end is drawn in AdditionalTitleColor and AdditionalTitleFont. For
                        // Title "Inbox (3)" and AdditionalTitle "(3)", index is 6, so "Inbox " and
                        // "(3)" are drawn side by side. If it does not occur, the whole title is
                        // drawn normally.
                        int index = currTab.Title.IndexOf(currTab.AdditionalTitle);

                        if (index < 0)
                            TextRenderer.DrawText(e.Graphics, currTab.Title, font, textRect, fontColor, flags);
                        else
                        {
                            // The full title is measured so the two pieces can be centered as one
                            // string, since each piece is then drawn left-aligned.
                            Size size = TextRenderer.MeasureText(e.Graphics, currTab.Title, font, Size.Empty, flags);
                            textRect = new Rectangle(tabRect.Left + Convert.ToInt32((tabRect.Width - size.Width) / 2), tabRect.Y, tabRect.Width, tabRect.Height - DPIUtils.GetSizeFromDpiInt(4)); 

                            flags = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;

                            string resFirstPart = currTab.Title.Substring(0, index);
                            Size sizeResFirstPart = TextRenderer.MeasureText(e.Graphics, resFirstPart, font, Size.Empty, flags);

                            TextRenderer.DrawText(e.Graphics, resFirstPart, font, textRect, fontColor, flags);

                            // The second piece starts right after the measured width of the first,
                            // so the pieces meet without a gap or an overlap.
                            textRect = new Rectangle(textRect.Left + sizeResFirstPart.Width, textRect.Y, textRect.Width, textRect.Height);

                            string resSecondPart = currTab.Title.Substring(index, currTab.Title.Length - index);

                            fontColor = AdditionalTitleColor;
                            font = AdditionalTitleFont == null ? this.Font : AdditionalTitleFont;

                            TextRenderer.DrawText(e.Graphics, resSecondPart, font, textRect, fontColor, flags);                        
                        }
                    }
                    else
                        TextRenderer.DrawText(e.Graphics, currTab.Title, font, textRect, fontColor, flags);
                } 
                
                // Draws a focus rectangle inset 3 pixels on the selected tab, only while the
                // control has focus; OnGotFocus and OnLostFocus trigger those repaints.
                if (i == this.SelectedIndex && this.Focused)
                { 
                    #region Standard style

                    Rectangle focusRect = new Rectangle(tabRect.X + 3, tabRect.Y + 3, tabRect.Width - 6, tabRect.Height - 6);
                    ControlPaint.DrawFocusRectangle(e.Graphics, focusRect);

                    #endregion
                }
            }

            #endregion
        }
        
        /// <summary>
        /// Lays the tabs out from the client rectangle's left edge, each spanning the full client
        /// height. A tab's width is twice the side indent (12, or 6 for OutlookBlue), plus the
        /// image width, plus the measured title width when the title is shown. For example, indent
        /// 12, a 16-pixel image and a title measuring 30 with captions on give 24+16+30 = 70, and
        /// the next tab starts 70 pixels further right. When g is null, a temporary Graphics is
        /// created and disposed in finally.
        /// </summary>
        private List<Rectangle> getTabRects(System.Drawing.Graphics g)
        {
            bool graphicsFlg = false;

            List<Rectangle> tabsRects = new List<Rectangle>();

            try
            {
                if (g == null)
                {
                    g = this.CreateGraphics();
                    graphicsFlg = true;
                }

                Rectangle clientRect = this.ClientRectangle;
            
                int left  = clientRect.X;
                const TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
                Font font = CustomTabsUtils.GetFont(this.Style, this.Font);

                int indent = this.Style == CustomTabsStyle.OutlookBlue ? Convert.ToInt32(defaultLeftIndent / 2) : defaultLeftIndent;

                for (int i = 0; i < this.Tabs.Count(); i++)
                {
                    int tabWidth =  this.ShowCaptions ? indent*2 :indent*2;
                    
                    string title = this.Tabs[i].Title;
                    Image image = this.Tabs[i].Image;

                    if (image != null)
                        tabWidth += image.Width;

                    if (!string.IsNullOrEmpty(title))
                    {
                        if (image == null  || this.ShowCaptions)
                        {
                            var size = TextRenderer.MeasureText(title, font, Size.Empty, flags);
                            tabWidth += size.Width;
                        }
                   }

                    Rectangle tabRect = new Rectangle(left, clientRect.Y, tabWidth, clientRect.Height);
                    tabsRects.Add(tabRect);
                    left += tabWidth;
                }
            }
            finally
            {
                if (graphicsFlg)
                    g.Dispose();
                g = null;
            }
            return tabsRects;
        }

        /// <summary>
        /// For Size.Empty, returns the sum of the tab widths plus 2 pixels, at the current height;
        /// tabs 40 and 70 wide give 112. Any other proposal goes to the base implementation.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (proposedSize == Size.Empty)
            {
                var rects = getTabRects(null);
                var summWidth = 0;
                foreach (var rect in rects)
                    summWidth += rect.Width;

                return new Size(summWidth + 2, this.Height);
            }

            return base.GetPreferredSize(proposedSize);
        }

        /// <summary>
        /// Resizes the control to fit all tabs. Setting Tabs, Style, ShowCaptions or the fonts only
        /// repaints, so this must be called to refit the width.
        /// </summary>
        public void SetPrefferedWidth()
        {
            this.Width = this.GetPreferredSize(Size.Empty).Width;
        }

        #endregion

        #region Events implementation

        /// <summary>
        /// Hides tooltips, then hit-tests the click against the current layout. For the first tab
        /// that contains the point, LastClickedTabIndex is set, TabClicked is raised, and only then
        /// is SelectedIndex assigned. Clicking the selected tab raises TabClicked but not
        /// TabChanged; clicks past the last tab do nothing.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            this.hideTooltips();

            List<Rectangle> rectangles = getTabRects(null);
            for (int i = 0; i < rectangles.Count; i++)
            {
                if (rectangles[i].Contains(e.Location))
                {
                    LastClickedTabIndex = i;
                    if (tabClickedHandler != null)
                        tabClickedHandler(this, EventArgs.Empty);
                    SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the tab under the pointer, or -1. The mouseOverIndex setter repaints and handles
        /// the tooltip only when that index changes.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
      
            List<Rectangle> rectangles = getTabRects(null);

            int newMouseOverIndex = -1;

            for (int i = 0; i < rectangles.Count; i++)
            {
                if (rectangles[i].Contains(e.Location))
                {
                    newMouseOverIndex = i;
                    break;
                }
            }

            mouseOverIndex = newMouseOverIndex;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
                // Clearing the hover repaints the last hovered tab and hides its tooltip.
                mouseOverIndex = -1;
        }

        /// <summary>
        /// All four arrow keys are consumed by returning true, including Up and Down, which change
        /// nothing. Right stops at the last tab and Left stops at 0.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Right
                || keyData == Keys.Left
                || keyData == Keys.Up
                || keyData == Keys.Down)
            {
                // Set before the change so that TabChanged handlers, called from inside the
                // setter, can see it.
                this.KeyboardChange = true;
                if (keyData == Keys.Right && this.SelectedIndex + 1 < Tabs.Count())
                    this.SelectedIndex++;
                else if (keyData == Keys.Left && this.SelectedIndex > 0)
                    this.SelectedIndex--;

                // Also reset here because the setter, which clears the flag, is not reached when
                // the key is at an end of the strip.
                this.KeyboardChange = false;
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints after a short delay so the focus rectangle appears on the selected tab.
            this.invalidateAsync();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Repaints immediately to remove the focus rectangle.
            invalidate();
        }

        #endregion

        #region ToolTip

        /// <summary>
        /// Restarts the delay for index: a running timer is stopped, the timer is created on first
        /// use with the current TooltipShowDelay, and the index is recorded before starting. Moving
        /// to another tab before the timer fires therefore shows only the newest tab's tooltip.
        /// </summary>
        private void tryShowTooltip(int index)
        {
            if (this.tooltipTimer != null && this.tooltipTimer.Enabled)
                tooltipTimer.Stop();

            if (tooltipTimer == null)
            {
                this.tooltipTimer = new System.Windows.Forms.Timer();
                this.tooltipTimer.Interval = this.TooltipShowDelay;
                this.tooltipTimer.Tick += this.onTimer;
            }

            this.tooltipTimerIndex = index;
            this.tooltipTimer.Start();
        }

        /// <summary>
        /// Acts as a single shot: the timer stops on its first tick, then shows the tooltip of the
        /// recorded tab.
        /// </summary>
        private void onTimer(object sender, EventArgs e)
        {
            this.tooltipTimer.Stop();
            if (this.tooltipTimerIndex == -1)
                return;

            this.showTooltip(this.tooltipTimerIndex);
        }
   
        /// <summary>
        /// Hides all tooltips first, so at most one is visible. A tab whose tooltip text is empty
        /// or whitespace gets none. Each tab keeps its own ToolTip, created on first use and then
        /// reused, and shown at the bottom-left corner of the tab.
        /// </summary>
        private void showTooltip(int index)
        {
            this.hideTooltips();

            if (index == -1)
                return;

            CustomTab tab = this.Tabs[index];
            if (string.IsNullOrEmpty(tab.TooltipText.Trim()))
                return;

            if (tab.Tooltip == null)
            {
                tab.Tooltip = new ToolTip();
                tab.Tooltip.ReshowDelay = 0;
                tab.Tooltip.AutoPopDelay = 0;
                // ShowAlways lets the tooltip appear even when the owning form is not active.
                tab.Tooltip.ShowAlways = true;           
            }        

            // The title is assigned only when it is non-empty, so an earlier title stays on the
            // ToolTip if TooltipTitle is later cleared.
            if (!string.IsNullOrEmpty(tab.TooltipTitle))
                tab.Tooltip.ToolTipTitle = tab.TooltipTitle;

            Rectangle rect = this.getTabRects(null)[index];
            tab.Tooltip.Show(tab.TooltipText, this, new Point(rect.X, rect.Bottom));
        }

        /// <summary>
        /// Stops a pending timer and hides every existing tab ToolTip. It runs on every hover
        /// change, on each click and before a tooltip is shown.
        /// </summary>
        private void hideTooltips()
        {
            if (this.tooltipTimer != null && this.tooltipTimer.Enabled)
                this.tooltipTimer.Stop();

            for (int i = 0; i < this.Tabs.Count(); i++)
            {
                if (this.Tabs[i].Tooltip != null)
                    this.Tabs[i].Tooltip.Hide(this);
            }
        }

        #endregion
    }

    /// <summary>
    /// Passed with each color and font lookup to CustomTabsUtils. Within this control, only
    /// Bordered (right edge of the last tab) and OutlookBlue (half side indent) are also tested
    /// directly.
    /// </summary>
    public enum CustomTabsStyle
    {
        Custom,
        Default,
        Bordered,
        Red,
        OutlookBlue
    }
}
