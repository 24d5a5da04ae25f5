// Stand-in for the DevExpress WinForms controls: the XtraBars bar manager, bars and bar items.
// The manager and bars keep their items and links; a button item raises ItemClick through
// PerformClick. Bars are not drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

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
        public BarItem()
        {
            Caption = string.Empty;
            Enabled = true;
            ImageIndex = -1;
            Visibility = BarItemVisibility.Always;
        }

        public event ItemClickEventHandler ItemClick;

        public string Caption { get; set; }
        public string Hint { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; }
        public bool Enabled { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }

        protected void OnItemClick()
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, new ItemClickEventArgs(this));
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

    public class Bar
    {
        private readonly LinksInfo linksPersistInfo = new LinksInfo();
        private readonly BarOptions optionsBar = new BarOptions();

        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }

        public LinksInfo LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        public BarOptions OptionsBar
        {
            get { return optionsBar; }
        }
    }

    public class Bars : Collection<Bar>
    {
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

    public class StandaloneBarDockControl : BarDockControl
    {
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
        private readonly Bars bars = new Bars();
        private readonly BarItems items = new BarItems();
        private readonly List<BarDockControl> dockControls = new List<BarDockControl>();

        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public BarAndDockingController Controller { get; set; }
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

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
