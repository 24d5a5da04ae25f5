// Stand-in for the DevExpress WinForms controls: the XtraBars bar manager, bars and bar items.
// The manager and bars keep their items and links; a button item raises ItemClick through
// PerformClick. A bar shows its links as a ToolStrip in the standalone dock control it is docked
// into.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never
    }

    public enum BarItemPaintStyle
    {
        Standard,
        CaptionGlyph
    }

    public enum BarCanDockStyle
    {
        All,
        Standalone
    }

    public enum BarDockStyle
    {
        None,
        Standalone
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private int imageIndex = -1;
        private BarItemVisibility visibility = BarItemVisibility.Always;

        public event ItemClickEventHandler ItemClick;

        /// <summary>
        /// Raised when a property that a shown link draws changes.
        /// </summary>
        internal event EventHandler Changed;

        /// <summary>
        /// Setting Hint does not raise Changed, so a later change never reaches a shown button's
        /// tooltip. DevExpress, by contrast, shows the current hint.
        /// </summary>
        public string Hint { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnChanged(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; OnChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; OnChanged(); }
        }

        protected void OnItemClick()
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, new ItemClickEventArgs(this));
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class BarButtonItem : BarItem
    {
        /// <summary>
        /// Clicks the item as the user would: nothing happens while it is disabled or hidden.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled && Visibility != BarItemVisibility.Never)
                OnItemClick();
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly Bar bar;

        internal LinksInfo(Bar bar)
        {
            this.bar = bar;
        }

        /// <summary>
        /// Only adding a link refreshes the shown bar, because SetItem, RemoveItem and ClearItems
        /// are not overridden. A removed or replaced link keeps its button until the bar is shown
        /// again, unlike DevExpress, which updates the bar at once.
        /// </summary>
        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            base.InsertItem(index, item);
            bar.Show();
        }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
                Add(link);
        }
    }

    public class BarOptions
    {
        public BarOptions()
        {
            DrawDragBorder = true;
        }

        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>
    /// A bar is shown only when it is docked into a StandaloneBarDockControl. DockStyle, DockRow,
    /// DockCol and OptionsBar are kept but ignored, unlike DevExpress, where bars docked elsewhere
    /// appear in the form's dock areas.
    /// </summary>
    public class Bar
    {
        private readonly LinksInfo linksPersistInfo;
        private readonly BarOptions optionsBar = new BarOptions();
        private StandaloneBarDockControl standaloneBarDockControl;

        public Bar()
        {
            linksPersistInfo = new LinksInfo(this);
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }

        /// <summary>
        /// The manager whose Bars hold this bar; its Images give the links' images.
        /// </summary>
        internal BarManager Manager { get; set; }

        public StandaloneBarDockControl StandaloneBarDockControl
        {
            get { return standaloneBarDockControl; }
            set
            {
                if (standaloneBarDockControl != null && standaloneBarDockControl != value)
                    standaloneBarDockControl.ShowBar(null);
                standaloneBarDockControl = value;
                Show();
            }
        }

        public LinksInfo LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        public BarOptions OptionsBar
        {
            get { return optionsBar; }
        }

        internal void Show()
        {
            if (standaloneBarDockControl != null)
                standaloneBarDockControl.ShowBar(this);
        }
    }

    public class Bars : Collection<Bar>
    {
        private readonly BarManager manager;

        internal Bars(BarManager manager)
        {
            this.manager = manager;
        }

        protected override void InsertItem(int index, Bar item)
        {
            base.InsertItem(index, item);
            item.Manager = manager;
            item.Show();
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
                Add(bar);
        }
    }

    public class BarItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }
    }

    public class BarDockControl : Control
    {
    }

    /// <summary>
    /// Shows the links of the bar docked into it as ToolStrip buttons (caption and image); a
    /// button follows its item's Caption, Enabled and Visibility, and its click clicks the item.
    /// </summary>
    public class StandaloneBarDockControl : BarDockControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private Bar bar;

        public StandaloneBarDockControl()
        {
            toolStrip.Dock = DockStyle.Fill;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(toolStrip);
        }

        internal void ShowBar(Bar shown)
        {
            foreach (ToolStripItem button in toolStrip.Items)
                if (button.Tag != null)
                    ((BarItem)button.Tag).Changed -= ItemChanged;
            toolStrip.Items.Clear();
            bar = shown;
            if (bar == null)
                return;
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
                if (link.BeginGroup && toolStrip.Items.Count > 0)
                    toolStrip.Items.Add(new ToolStripSeparator());
                BarItem item = link.Item;
                // Every button shows both image and text through a WinForms ToolStrip, and the
                // item's PaintStyle and DevExpress skins play no part. In DevExpress, PaintStyle
                // decides whether the caption is drawn.
                var button = new ToolStripButton { Tag = item, ToolTipText = item.Hint, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
                button.Click += delegate
                {
                    var buttonItem = item as BarButtonItem;
                    if (buttonItem != null)
                        buttonItem.PerformClick();
                };
                item.Changed += ItemChanged;
                toolStrip.Items.Add(button);
                ShowItem(button);
            }
        }

        private void ItemChanged(object sender, EventArgs e)
        {
            foreach (ToolStripItem button in toolStrip.Items)
                if (button.Tag == sender)
                    ShowItem(button);
        }

        private void ShowItem(ToolStripItem button)
        {
            var item = (BarItem)button.Tag;
            button.Text = item.Caption;
            button.Enabled = item.Enabled;
            button.Available = item.Visibility != BarItemVisibility.Never;
            // Images is used only when it is an ImageCollection, so an ImageList or any other
            // object gives no image. DevExpress also accepts an ImageList here.
            var images = bar.Manager != null ? bar.Manager.Images as ImageCollection : null;
            button.Image = images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count ? images.Images[item.ImageIndex] : null;
        }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public string PaintStyleName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        private readonly Bars bars;
        private readonly BarItems items = new BarItems();
        private readonly List<BarDockControl> dockControls = new List<BarDockControl>();

        public BarManager()
        {
            bars = new Bars(this);
        }

        public BarManager(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public BarAndDockingController Controller { get; set; }
        /// <summary>
        /// Form is only stored and no dock controls are placed on it, unlike DevExpress, where the
        /// manager creates its dock controls on that form.
        /// </summary>
        public Control Form { get; set; }
        public object Images { get; set; }
        public int MaxItemId { get; set; }

        public Bars Bars
        {
            get { return bars; }
        }

        public BarItems Items
        {
            get { return items; }
        }

        public List<BarDockControl> DockControls
        {
            get { return dockControls; }
        }

        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, where it suspends bar updates until
        /// EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Shows the bars again: designer code sets the images after the bars.
        /// </summary>
        public void EndInit()
        {
            foreach (Bar bar in bars)
                bar.Show();
        }
    }
}
