// Stand-in for the DevExpress WinForms controls: the XtraEditors forms, panels, buttons, labels
// and editors, each a plain WinForms control, with the repository items that hold their settings.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>
        /// LookAndFeel and Appearance are only stored on these items and controls and never change
        /// how anything is drawn. In DevExpress, they choose the skin, colours and fonts.
        /// </summary>
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private readonly AppearanceObject appearance = new AppearanceObject();
        private Control ownerEdit;
        private bool readOnly;

        public RepositoryItem()
        {
            AutoHeight = true;
        }

        public string Name { get; set; }
        public bool AutoHeight { get; set; }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; Apply(); }
        }

        /// <summary>
        /// The editor whose settings this item holds; null for an item used by a tree column.
        /// </summary>
        public Control OwnerEdit
        {
            get { return ownerEdit; }
        }

        internal void SetOwner(Control owner)
        {
            ownerEdit = owner;
            Apply();
        }

        /// <summary>
        /// Copies the stored settings to the owner editor.
        /// </summary>
        protected virtual void Apply()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Apply();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>
        /// AppearanceReadOnly is kept but never applied, unlike DevExpress, where it styles the
        /// editor while ReadOnly is set.
        /// </summary>
        private readonly AppearanceObject appearanceReadOnly = new AppearanceObject();

        public AppearanceObject AppearanceReadOnly
        {
            get { return appearanceReadOnly; }
        }

        protected override void Apply()
        {
            var textBox = OwnerEdit as TextBoxBase;
            if (textBox != null)
                textBox.ReadOnly = ReadOnly;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars scrollBars = ScrollBars.Vertical;
        private bool wordWrap = true;

        /// <summary>
        /// LinesCount is stored only and does not size the editor, unlike DevExpress, where it sets
        /// the editor's height in text lines while AutoHeight is on.
        /// </summary>
        public int LinesCount { get; set; }

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; Apply(); }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set { wordWrap = value; Apply(); }
        }

        protected override void Apply()
        {
            base.Apply();
            var textBox = OwnerEdit as TextBox;
            if (textBox != null)
            {
                textBox.ScrollBars = scrollBars;
                textBox.WordWrap = wordWrap;
            }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;

        public string Caption
        {
            get { return OwnerEdit != null ? OwnerEdit.Text : caption; }
            set { caption = value ?? string.Empty; Apply(); }
        }

        protected override void Apply()
        {
            if (OwnerEdit != null)
                OwnerEdit.Text = caption;
        }

        internal void KeepCaption(string text)
        {
            caption = text ?? string.Empty;
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum;
        private int maximum = 100;

        /// <summary>
        /// ShowTitle is stored only and no text is drawn on the bar, unlike DevExpress, where it
        /// shows the position as text on the bar.
        /// </summary>
        public bool ShowTitle { get; set; }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Apply(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Apply(); }
        }

        protected override void Apply()
        {
            var bar = OwnerEdit as ProgressBar;
            if (bar != null)
            {
                bar.Minimum = Math.Min(minimum, maximum);
                bar.Maximum = maximum;
            }
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                Add(item);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    public class XtraScrollEventArgs : ScrollEventArgs
    {
        public XtraScrollEventArgs(ScrollEventType type, int oldValue, int newValue, ScrollOrientation scroll)
            : base(type, oldValue, newValue, scroll)
        {
        }
    }

    public class XtraForm : Form
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    public class XtraUserControl : UserControl
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    public class XtraScrollableControl : XtraUserControl
    {
        private readonly AppearanceObject appearance = new AppearanceObject();

        public XtraScrollableControl()
        {
            AutoScroll = true;
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private readonly AppearanceObject appearance = new AppearanceObject();
        private BorderStyles borderStyle = BorderStyles.Default;

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                // Default maps to a single-line WinForms border, unlike DevExpress, where Default
                // draws the border of the current skin.
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public int ScrollBarSmallChange { get; set; }

        public new event XtraScrollEventHandler Scroll;

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            XtraScrollEventHandler handler = Scroll;
            if (handler != null)
                handler(this, new XtraScrollEventArgs(se.Type, se.OldValue, se.NewValue, se.ScrollOrientation));
        }

        /// <summary>
        /// Does nothing here, as does EndInit, unlike DevExpress, which defers layout and painting
        /// updates between the two calls.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SimpleButton : Button
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    public class LabelControl : Label
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public LabelControl()
        {
            AutoSize = true;
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public ListBoxControl()
        {
            IntegralHeight = false;
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A text box whose EditValue keeps the object assigned to it until the text is changed.
    /// </summary>
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit properties;
        private object editValue;

        public TextEdit()
            : this(new RepositoryItemTextEdit())
        {
        }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            this.properties = properties;
            properties.SetOwner(this);
        }

        public RepositoryItemTextEdit Properties
        {
            get { return properties; }
        }

        public object EditValue
        {
            get { return editValue ?? Text; }
            set
            {
                editValue = value;
                Text = value == null ? string.Empty : value.ToString();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (editValue != null && Text != editValue.ToString())
                editValue = null;
            base.OnTextChanged(e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
            : base(new RepositoryItemMemoEdit())
        {
            Multiline = true;
        }

        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }
    }

    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();

        public CheckEdit()
        {
            properties.SetOwner(this);
        }

        public RepositoryItemCheckEdit Properties
        {
            get { return properties; }
        }

        public bool AutoSizeInLayoutControl { get; set; }

        public object EditValue
        {
            get { return Checked; }
            // Any value that is not a bool, null included, unchecks the box, and the getter always
            // gives a bool. DevExpress instead maps values through ValueChecked, ValueUnchecked
            // and ValueGrayed.
            set { Checked = value is bool && (bool)value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            properties.KeepCaption(Text);
            base.OnTextChanged(e);
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemProgressBar properties = new RepositoryItemProgressBar();

        public ProgressBarControl()
        {
            properties.SetOwner(this);
        }

        public RepositoryItemProgressBar Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// The bar value, kept between Properties.Minimum and Properties.Maximum.
        /// </summary>
        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemMarqueeProgressBar properties = new RepositoryItemMarqueeProgressBar();

        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
            properties.SetOwner(this);
        }

        public RepositoryItemMarqueeProgressBar Properties
        {
            get { return properties; }
        }

        public object EditValue { get; set; }
    }
}
