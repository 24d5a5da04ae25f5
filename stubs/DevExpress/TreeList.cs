// Stand-in for the DevExpress WinForms controls: the XtraTreeList tree/list control, a plain
// WinForms control that keeps nodes with cell values and draws them as rows (check box, image,
// cells); mouse and keys move the focus and change the checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// Only AllowEdit and ReadOnly (on a click in a check edit cell) and FixedWidth (in the width
    /// split) are read; headers here cannot be dragged, resized or clicked to sort, so the other
    /// flags are only stored, unlike the DevExpress control.
    /// </summary>
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowEdit = true;
            AllowMove = true;
            AllowMoveToCustomizationForm = true;
            AllowSize = true;
            AllowSort = true;
            ShowInCustomizationForm = true;
        }

        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; }
    }

    public class TreeListColumn
    {
        private readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();
        private bool visible;
        private int visibleIndex = -1;
        private int width = 75;

        public TreeListColumn()
        {
            Caption = string.Empty;
            FieldName = string.Empty;
            Name = string.Empty;
            ImageIndex = -1;
            MinWidth = 20;
            AllowIncrementalSearch = true;
        }

        public TreeList TreeList { get; internal set; }

        /// <summary>
        /// The position in TreeList.Columns; node values are kept by it.
        /// </summary>
        public int AbsoluteIndex
        {
            get { return TreeList != null ? TreeList.Columns.IndexOf(this) : -1; }
        }

        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public int ImageIndex { get; set; }
        public int MinWidth { get; set; }
        public bool AllowIncrementalSearch { get; set; }

        public TreeListOptionsColumn OptionsColumn
        {
            get { return optionsColumn; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; Changed(); }
        }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(0, value); Changed(); }
        }

        /// <summary>
        /// The drawn width: 0 for a hidden column; the visible columns fit into the tree's width.
        /// </summary>
        public int VisibleWidth
        {
            get { return TreeList != null ? TreeList.GetColumnWidth(this) : 0; }
        }

        private void Changed()
        {
            if (TreeList != null)
                TreeList.LayoutChanged();
        }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
                Add(column);
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = treeList;
            treeList.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].TreeList = null;
            base.RemoveItem(index);
            treeList.LayoutChanged();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();
        private readonly TreeList treeList;
        private readonly TreeListNodes nodes;
        private bool isChecked;
        private int imageIndex = -1;
        private int selectImageIndex = -1;

        internal TreeListNode(int id, TreeList treeList)
        {
            Id = id;
            this.treeList = treeList;
            nodes = new TreeListNodes(treeList, this);
        }

        internal TreeListNodes Owner { get; set; }

        public int Id { get; private set; }
        public object Tag { get; set; }

        public TreeList TreeList
        {
            get { return treeList; }
        }

        public TreeListNodes Nodes
        {
            get { return nodes; }
        }

        public TreeListNode ParentNode
        {
            get { return Owner != null ? Owner.ParentNode : null; }
        }

        public int Level
        {
            get { return ParentNode != null ? ParentNode.Level + 1 : 0; }
        }

        public TreeListNode NextNode
        {
            get
            {
                int index = Owner != null ? Owner.IndexOf(this) : -1;
                return index >= 0 && index + 1 < Owner.Count ? Owner[index + 1] : null;
            }
        }

        public TreeListNode PrevNode
        {
            get
            {
                int index = Owner != null ? Owner.IndexOf(this) : -1;
                return index > 0 ? Owner[index - 1] : null;
            }
        }

        /// <summary>
        /// Setting it from code does not raise AfterCheckNode; the control raises it when the
        /// user changes the check.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; treeList.NodeChanged(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; treeList.NodeChanged(); }
        }

        public int SelectImageIndex
        {
            get { return selectImageIndex; }
            set { selectImageIndex = value; treeList.NodeChanged(); }
        }

        /// <summary>
        /// The column is a TreeListColumn, its index in TreeList.Columns, or its FieldName.
        /// </summary>
        public object GetValue(object columnID)
        {
            object value;
            return values.TryGetValue(treeList.GetColumnIndex(columnID), out value) ? value : null;
        }

        public void SetValue(object columnID, object value)
        {
            int index = treeList.GetColumnIndex(columnID);
            if (index < 0)
                return;
            values[index] = value;
            treeList.NodeChanged();
        }

        internal void SetValues(object[] data)
        {
            for (int i = 0; i < data.Length; i++)
                values[i] = data[i];
        }

        internal bool HasAsParent(TreeListNode node)
        {
            for (TreeListNode parent = ParentNode; parent != null; parent = parent.ParentNode)
                if (parent == node)
                    return true;
            return false;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();
        private readonly TreeList treeList;

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            this.treeList = treeList;
            ParentNode = parentNode;
        }

        public TreeListNode ParentNode { get; private set; }

        public int Count
        {
            get { return nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return nodes[index]; }
        }

        public TreeListNode FirstNode
        {
            get { return nodes.Count > 0 ? nodes[0] : null; }
        }

        public TreeListNode LastNode
        {
            get { return nodes.Count > 0 ? nodes[nodes.Count - 1] : null; }
        }

        public int IndexOf(TreeListNode node)
        {
            return nodes.IndexOf(node);
        }

        /// <summary>
        /// When the focused node goes, the focus moves to the node in its place, else the one
        /// before it, else the parent.
        /// </summary>
        public void Remove(TreeListNode node)
        {
            int index = nodes.IndexOf(node);
            if (index < 0)
                return;
            TreeListNode focused = treeList.FocusedNode;
            bool focusLost = focused != null && (focused == node || focused.HasAsParent(node));
            nodes.RemoveAt(index);
            node.Owner = null;
            TreeListNode next = index < nodes.Count ? nodes[index] : (index > 0 ? nodes[index - 1] : ParentNode);
            treeList.NodesRemoved(focusLost, next);
        }

        public void Clear()
        {
            if (nodes.Count == 0)
                return;
            TreeListNode focused = treeList.FocusedNode;
            bool focusLost = focused != null && nodes.Exists(n => n == focused || focused.HasAsParent(n));
            foreach (TreeListNode node in nodes)
                node.Owner = null;
            nodes.Clear();
            treeList.NodesRemoved(focusLost, ParentNode);
        }

        internal void Add(TreeListNode node)
        {
            nodes.Add(node);
            node.Owner = this;
        }

        internal void Move(TreeListNode node, int index)
        {
            if (!nodes.Remove(node))
                return;
            nodes.Insert(Math.Max(0, Math.Min(index, nodes.Count)), node);
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; private set; }
    }

    public enum DrawFocusRectStyle
    {
        CellFocus,
        RowFocus
    }

    public enum ShowButtonModeEnum
    {
        Default,
        ShowForFocusedRow
    }

    /// <summary>
    /// Only Editable is read, and only for clicks in check edit cells; no in-place editor ever
    /// opens and nodes never collapse, so ImmediateEditor and AllowExpandOnDblClick change nothing
    /// here, unlike DevExpress.
    /// </summary>
    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior()
        {
            Editable = true;
            ImmediateEditor = true;
            AllowExpandOnDblClick = true;
        }

        public bool AllowExpandOnDblClick { get; set; }
        public bool Editable { get; set; }
        public bool ImmediateEditor { get; set; }
    }

    /// <summary>
    /// Only ShowCheckBoxes, ShowColumns, ShowHorzLines and ShowVertLines change what this stub
    /// draws; ShowIndicator, ShowButtons, ShowRoot, EnableAppearanceEvenRow and FocusRectStyle are
    /// only stored, whereas the DevExpress control draws a row indicator, expand buttons, tree
    /// lines, even-row colors and a focus rectangle from them.
    /// </summary>
    public class TreeListOptionsView
    {
        public TreeListOptionsView()
        {
            ShowButtons = true;
            ShowColumns = true;
            ShowHorzLines = true;
            ShowIndicator = true;
            ShowRoot = true;
            ShowVertLines = true;
        }

        public bool EnableAppearanceEvenRow { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public bool ShowButtons { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
        public bool ShowVertLines { get; set; }
    }

    /// <summary>
    /// Drawing reads only Row's fore color and font, the back and fore colors of FocusedRow
    /// (control focused) or HideSelectionRow (not focused) for the focused node, and HeaderPanel's
    /// font; FocusedCell, SelectedRow and every other member are ignored, where the DevExpress
    /// control paints with them.
    /// </summary>
    public class TreeListAppearanceCollection
    {
        private readonly AppearanceObject focusedCell = new AppearanceObject();
        private readonly AppearanceObject focusedRow = new AppearanceObject();
        private readonly AppearanceObject headerPanel = new AppearanceObject();
        private readonly AppearanceObject hideSelectionRow = new AppearanceObject();
        private readonly AppearanceObject row = new AppearanceObject();
        private readonly AppearanceObject selectedRow = new AppearanceObject();

        public AppearanceObject FocusedCell { get { return focusedCell; } }
        public AppearanceObject FocusedRow { get { return focusedRow; } }
        public AppearanceObject HeaderPanel { get { return headerPanel; } }
        public AppearanceObject HideSelectionRow { get { return hideSelectionRow; } }
        public AppearanceObject Row { get { return row; } }
        public AppearanceObject SelectedRow { get { return selectedRow; } }
    }

    /// <summary>
    /// Nodes are always shown expanded. FocusedNodeChanged is raised whenever the focused node
    /// changes; AfterCheckNode when a click on a node's check box or the space key changes it.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private const int LevelIndent = 16;
        private const int CheckBoxSize = 13;

        private readonly TreeListColumnCollection columns;
        private readonly TreeListNodes nodes;
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        private readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        private readonly TreeListAppearanceCollection appearance = new TreeListAppearanceCollection();
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private TreeListNode focusedNode;
        private int nextNodeId;
        private int updateCount;
        private int topRow;
        private int rowHeight = 18;
        private int columnPanelRowHeight = 20;

        public TreeList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            TabStop = true;
            columns = new TreeListColumnCollection(this);
            nodes = new TreeListNodes(this, null);
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterCheckNode;

        public TreeListColumnCollection Columns { get { return columns; } }
        public TreeListNodes Nodes { get { return nodes; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public TreeListOptionsView OptionsView { get { return optionsView; } }
        public TreeListAppearanceCollection Appearance { get { return appearance; } }
        /// <summary>
        /// Only stored: headers, rows and check boxes are drawn with system colors and ControlPaint
        /// whatever skin or style is set here, unlike DevExpress, where the look and feel chooses
        /// how the control is painted.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        /// <summary>
        /// Only stored; no border is painted for any value, unlike the DevExpress control.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>
        /// A click sets it, but no focused cell is drawn and no FocusedColumnChanged event is
        /// raised, unlike DevExpress.
        /// </summary>
        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>
        /// An ImageList; the focused node shows its SelectImageIndex, the others their ImageIndex.
        /// </summary>
        public object SelectImageList { get; set; }

        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = Math.Max(1, value); LayoutChanged(); }
        }

        public int ColumnPanelRowHeight
        {
            get { return columnPanelRowHeight; }
            set { columnPanelRowHeight = Math.Max(1, value); LayoutChanged(); }
        }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (value != null && (value.TreeList != this || !IsInTree(value)))
                    return;
                if (value != focusedNode)
                    ChangeFocus(value);
            }
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(nextNodeId++, this);
            var data = nodeData as object[];
            if (data != null)
                node.SetValues(data);
            (parentNode != null && parentNode.TreeList == this ? parentNode.Nodes : nodes).Add(node);
            NodeChanged();
            return node;
        }

        /// <summary>
        /// A parentNodeId of -1 (or of no node) appends at the root.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, FindNode(nodes, parentNodeId));
        }

        /// <summary>
        /// Focuses the first node and returns it (null when the tree is empty).
        /// </summary>
        public TreeListNode MoveFirst()
        {
            FocusedNode = nodes.FirstNode;
            return FocusedNode;
        }

        public int GetNodeIndex(TreeListNode node)
        {
            return node != null && node.Owner != null ? node.Owner.IndexOf(node) : -1;
        }

        public void SetNodeIndex(TreeListNode node, int index)
        {
            if (node == null || node.Owner == null)
                return;
            node.Owner.Move(node, index);
            NodeChanged();
        }

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            NodeChanged();
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            LayoutChanged();
        }

        internal void NodeChanged()
        {
            if (updateCount == 0)
                Invalidate();
        }

        internal void LayoutChanged()
        {
            NodeChanged();
        }

        internal void NodesRemoved(bool focusLost, TreeListNode next)
        {
            if (focusLost)
                ChangeFocus(next != null && IsInTree(next) ? next : null);
            topRow = Math.Max(0, Math.Min(topRow, GetRows().Count - 1));
            NodeChanged();
        }

        private void ChangeFocus(TreeListNode node)
        {
            TreeListNode oldNode = focusedNode;
            focusedNode = node;
            MakeFocusedVisible();
            NodeChanged();
            FocusedNodeChangedEventHandler handler = FocusedNodeChanged;
            if (handler != null)
                handler(this, new FocusedNodeChangedEventArgs(oldNode, node));
        }

        internal int GetColumnIndex(object columnID)
        {
            var column = columnID as TreeListColumn;
            if (column != null)
                return columns.IndexOf(column);
            if (columnID is int)
                return (int)columnID;
            var name = columnID as string;
            if (name != null)
            {
                for (int i = 0; i < columns.Count; i++)
                    if (columns[i].FieldName == name || columns[i].Name == name)
                        return i;
            }
            return -1;
        }

        /// <summary>
        /// Visible columns fit into the width: fixed-width columns keep their width, the others
        /// share the rest by their widths, none below its MinWidth.
        /// </summary>
        internal int GetColumnWidth(TreeListColumn column)
        {
            int width;
            return GetColumnWidths().TryGetValue(column, out width) ? width : 0;
        }

        private Dictionary<TreeListColumn, int> GetColumnWidths()
        {
            var widths = new Dictionary<TreeListColumn, int>();
            var sizing = new List<TreeListColumn>();
            int free = ClientSize.Width;
            foreach (TreeListColumn column in GetVisibleColumns())
            {
                if (column.OptionsColumn.FixedWidth)
                {
                    widths[column] = column.Width;
                    free -= column.Width;
                }
                else
                    sizing.Add(column);
            }
            TreeListColumn narrow;
            do
            {
                int total = Math.Max(1, sizing.Sum(c => c.Width));
                narrow = sizing.FirstOrDefault(c => c.Width * free / total < c.MinWidth);
                if (narrow != null)
                {
                    widths[narrow] = narrow.MinWidth;
                    free -= narrow.MinWidth;
                    sizing.Remove(narrow);
                }
            }
            while (narrow != null);
            int share = Math.Max(1, sizing.Sum(c => c.Width));
            int left = free;
            for (int i = 0; i < sizing.Count; i++)
            {
                int width = i < sizing.Count - 1 ? sizing[i].Width * free / share : Math.Max(sizing[i].MinWidth, left);
                widths[sizing[i]] = width;
                left -= width;
            }
            return widths;
        }

        private List<TreeListColumn> GetVisibleColumns()
        {
            var result = new List<TreeListColumn>();
            foreach (TreeListColumn column in columns)
                if (column.Visible)
                    result.Add(column);
            result.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            return result;
        }

        private List<TreeListNode> GetRows()
        {
            var rows = new List<TreeListNode>();
            AddRows(nodes, rows);
            return rows;
        }

        private static void AddRows(TreeListNodes list, List<TreeListNode> rows)
        {
            foreach (TreeListNode node in list)
            {
                rows.Add(node);
                AddRows(node.Nodes, rows);
            }
        }

        private static TreeListNode FindNode(TreeListNodes list, int id)
        {
            foreach (TreeListNode node in list)
            {
                if (node.Id == id)
                    return node;
                TreeListNode child = FindNode(node.Nodes, id);
                if (child != null)
                    return child;
            }
            return null;
        }

        private bool IsInTree(TreeListNode node)
        {
            TreeListNode root = node;
            while (root.ParentNode != null)
                root = root.ParentNode;
            return root.Owner == nodes;
        }

        private int HeaderHeight
        {
            get { return optionsView.ShowColumns && GetVisibleColumns().Count > 0 ? columnPanelRowHeight : 0; }
        }

        private int VisibleRowCount
        {
            get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / rowHeight); }
        }

        private void MakeFocusedVisible()
        {
            int index = GetRows().IndexOf(focusedNode);
            if (index < 0)
                return;
            if (index < topRow)
                topRow = index;
            else if (index >= topRow + VisibleRowCount)
                topRow = index - VisibleRowCount + 1;
        }

        private Rectangle GetCheckBoxBounds(TreeListNode node, int rowTop)
        {
            return new Rectangle(node.Level * LevelIndent + 3, rowTop + (rowHeight - CheckBoxSize) / 2, CheckBoxSize, CheckBoxSize);
        }

        private void ToggleCheck(TreeListNode node)
        {
            node.Checked = !node.Checked;
            NodeEventHandler handler = AfterCheckNode;
            if (handler != null)
                handler(this, new NodeEventArgs(node));
        }

        private static Color Pick(bool useIt, Color value, Color fallback)
        {
            return useIt && !value.IsEmpty ? value : fallback;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            List<TreeListColumn> visibleColumns = GetVisibleColumns();
            Font rowFont = appearance.Row.Font ?? Font;
            int top = 0;
            if (HeaderHeight > 0)
            {
                int left = 0;
                foreach (TreeListColumn column in visibleColumns)
                {
                    var cell = new Rectangle(left, 0, GetColumnWidth(column), columnPanelRowHeight);
                    g.FillRectangle(SystemBrushes.Control, cell);
                    g.DrawRectangle(SystemPens.ControlDark, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                    TextRenderer.DrawText(g, column.Caption, appearance.HeaderPanel.Font ?? Font, cell, SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    left += cell.Width;
                }
                top = columnPanelRowHeight;
            }
            List<TreeListNode> rows = GetRows();
            for (int i = topRow; i < rows.Count && top < ClientSize.Height; i++, top += rowHeight)
                DrawRow(g, rows[i], top, visibleColumns, rowFont);
        }

        private void DrawRow(Graphics g, TreeListNode node, int top, List<TreeListColumn> visibleColumns, Font rowFont)
        {
            var rowBounds = new Rectangle(0, top, ClientSize.Width, rowHeight);
            Color foreColor = Pick(appearance.Row.Options.UseForeColor, appearance.Row.ForeColor, ForeColor);
            if (node == focusedNode)
            {
                AppearanceObject focused = Focused ? appearance.FocusedRow : appearance.HideSelectionRow;
                Color back = Pick(focused.Options.UseBackColor, focused.BackColor, Focused ? SystemColors.Highlight : SystemColors.Control);
                foreColor = Pick(focused.Options.UseForeColor, focused.ForeColor, Focused ? SystemColors.HighlightText : SystemColors.ControlText);
                using (var brush = new SolidBrush(back))
                    g.FillRectangle(brush, rowBounds);
            }
            int contentLeft = node.Level * LevelIndent;
            if (optionsView.ShowCheckBoxes)
            {
                ControlPaint.DrawCheckBox(g, GetCheckBoxBounds(node, top), node.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
                contentLeft += CheckBoxSize + 5;
            }
            // Only a WinForms ImageList gives images; DevExpress also accepts an ImageCollection
            // here, which in this stub draws no image at all.
            var images = SelectImageList as ImageList;
            int imageIndex = node == focusedNode ? node.SelectImageIndex : node.ImageIndex;
            if (images != null && imageIndex >= 0 && imageIndex < images.Images.Count)
            {
                Image image = images.Images[imageIndex];
                g.DrawImage(image, contentLeft + 1, top + (rowHeight - image.Height) / 2, image.Width, image.Height);
                contentLeft += image.Width + 3;
            }
            int left = 0;
            foreach (TreeListColumn column in visibleColumns)
            {
                int width = GetColumnWidth(column);
                int cellLeft = Math.Max(left, contentLeft);
                var cell = new Rectangle(cellLeft, top, Math.Max(0, left + width - cellLeft), rowHeight);
                object value = node.GetValue(column);
                // Only RepositoryItemCheckEdit is painted as an editor; any other ColumnEdit shows
                // the value's ToString text, where DevExpress paints each cell with its repository
                // item.
                if (column.ColumnEdit is RepositoryItemCheckEdit)
                {
                    var box = new Rectangle(cell.X + (cell.Width - CheckBoxSize) / 2, top + (rowHeight - CheckBoxSize) / 2, CheckBoxSize, CheckBoxSize);
                    ControlPaint.DrawCheckBox(g, box, value is bool && (bool)value ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
                }
                else if (value != null)
                    TextRenderer.DrawText(g, value.ToString(), rowFont, cell, foreColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                if (optionsView.ShowVertLines)
                    g.DrawLine(SystemPens.ControlLight, left + width - 1, top, left + width - 1, top + rowHeight - 1);
                left += width;
            }
            if (optionsView.ShowHorzLines)
                g.DrawLine(SystemPens.ControlLight, 0, top + rowHeight - 1, ClientSize.Width, top + rowHeight - 1);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CanFocus && !Focused)
                Focus();
            if (e.Y < HeaderHeight)
                return;
            int row = topRow + (e.Y - HeaderHeight) / rowHeight;
            List<TreeListNode> rows = GetRows();
            if (row < 0 || row >= rows.Count)
                return;
            TreeListNode node = rows[row];
            int rowTop = HeaderHeight + (row - topRow) * rowHeight;
            TreeListColumn column = null;
            int left = 0;
            foreach (TreeListColumn c in GetVisibleColumns())
            {
                int width = GetColumnWidth(c);
                if (e.X >= left && e.X < left + width)
                    column = c;
                left += width;
            }
            FocusedNode = node;
            if (column != null)
                FocusedColumn = column;
            if (e.Button != MouseButtons.Left)
                return;
            if (optionsView.ShowCheckBoxes && GetCheckBoxBounds(node, rowTop).Contains(e.Location))
                ToggleCheck(node);
            else if (column != null && column.ColumnEdit is RepositoryItemCheckEdit && optionsBehavior.Editable
                && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly)
            {
                object value = node.GetValue(column);
                node.SetValue(column, !(value is bool && (bool)value));
            }
        }

        /// <summary>
        /// Each wheel event moves three rows whatever the delta's size; there is no scroll bar,
        /// unlike the DevExpress control, so besides moving the focus this is the only way to
        /// scroll.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int count = GetRows().Count;
            topRow = Math.Max(0, Math.Min(topRow - Math.Sign(e.Delta) * 3, count - VisibleRowCount));
            Invalidate();
        }

        /// <summary>
        /// Left, Right, PageUp and PageDown are not taken, unlike the DevExpress control, which
        /// collapses, expands and moves a page with them.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.Space:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            List<TreeListNode> rows = GetRows();
            if (rows.Count == 0)
                return;
            int index = rows.IndexOf(focusedNode);
            switch (e.KeyCode)
            {
                case Keys.Up:
                    FocusedNode = rows[Math.Max(0, index - 1)];
                    e.Handled = true;
                    break;
                case Keys.Down:
                    FocusedNode = rows[Math.Min(rows.Count - 1, index + 1)];
                    e.Handled = true;
                    break;
                case Keys.Home:
                    FocusedNode = rows[0];
                    e.Handled = true;
                    break;
                case Keys.End:
                    FocusedNode = rows[rows.Count - 1];
                    e.Handled = true;
                    break;
                case Keys.Space:
                    if (optionsView.ShowCheckBoxes && focusedNode != null && e.Modifiers == Keys.None)
                    {
                        ToggleCheck(focusedNode);
                        e.Handled = true;
                    }
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
