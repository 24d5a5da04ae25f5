/*
 * A titled drop-down list shown inside a ToolStripDropDown: callers set Title and Items, which
 * resize the control, then call ShowPopup at a screen point. The grid runs in virtual mode, so
 * rows hold no data; onCellValueNeeded reads from Items and onCellPainting draws each row, with a
 * check image beside the item equal to SelectedItem and a highlight on the row under the mouse or
 * keyboard cursor. Click, Space or Return copies the highlighted item into SelectedItem, raises
 * OnSelectedItemChanged and closes the popup. Opening and closing the popup set PopupOpened, which
 * raises OnPopupStateChanged only on a real change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates.CustomControls {
    public partial class CustomPopupWithTitle : UserControl {
        /// <summary>
        /// Width at 96 DPI of the left gutter that holds the check image; text is drawn after it,
        /// and setSize adds it twice to each item's text width.
        /// </summary>
        private const int viewRowIndent = 30;
        /// <summary>
        /// The grid stops growing past this many rows; longer lists use the vertical scroll bar.
        /// </summary>
        private const int viewMaxVisibleItems = 7;
        /// <summary>
        /// Row height at 96 DPI, scaled through DPIUtils for both row height and popup height; the
        /// designer also uses it for the title bar height.
        /// </summary>
        private const int viewRowHeight = 23;

        private static Color viewDefaultBackColor = Color.White;
        private static Color viewHighlightedBackColor = Color.FromArgb(205, 230, 247);
        private static Color viewRowTextColor = Color.FromArgb(85, 85, 85);

        /// <summary>
        /// Regular-weight copy of the title font, built in the constructor, used both to measure
        /// item widths in setSize and to draw item text.
        /// </summary>
        private Font viewRowFont;

        public event EventHandler OnPopupStateChanged;
        public event EventHandler OnSelectedItemChanged;

        #region Properties

        public string Title {
            get {
                return this.title;
            }
            set {
                this.title = value;
                this.labelTitle.Text = this.title == null ? string.Empty : this.title;
                this.setSize();
            }
        }

        public List<object> Items {
            get {
                return this.items;
            }
            // Replacing the list only resets the virtual row count; values arrive later through
            // onCellValueNeeded. A null list gives zero rows, and SelectedItem is kept as it was.
            set {
                this.items = value;
                this.view.Rows.Clear();
                this.view.RowCount = this.items == null ? 0 : this.items.Count;
                this.setSize();
            }
        }

        public object SelectedItem {
            get {
                return this.selectedItem;
            }
            // Repaints only the rows of the old and new item so their check marks update; it does
            // not raise OnSelectedItemChanged, which only changeSelectedItem does. An item not
            // found in Items is stored but repaints nothing.
            set {
                var previousItem = this.selectedItem;
                this.selectedItem = value;

                if (previousItem != null && Items != null && Items.Contains(previousItem)) {
                    var previousIndex = Items.IndexOf(previousItem);
                    if (previousIndex >= 0 && previousIndex < this.view.Rows.Count) {
                        this.view.InvalidateRow(previousIndex);
                    }
                }

                if (this.selectedItem != null && Items != null && Items.Contains(this.selectedItem)) {
                    var selectedIndex = Items.IndexOf(this.selectedItem);
                    if (selectedIndex >= 0 && selectedIndex < this.view.Rows.Count) {
                        this.view.InvalidateRow(selectedIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Gives -1 when SelectedItem is not in Items; both the getter and the setter need Items to
        /// be set, and the setter needs an index inside the list.
        /// </summary>
        public int SelectedIndex {
            get {
                return Items.IndexOf(SelectedItem);
            }
            set {
                SelectedItem = Items[value];
            }
        }

        public bool PopupOpened {
            get {
                return this.popupOpened;
            }
            // Both ClosePopup and the Closed handler set false, and this guard makes the second of
            // them a no-op.
            set {
                if (this.popupOpened == value)
                    return;
                this.popupOpened = value;
                if (OnPopupStateChanged != null) {
                    OnPopupStateChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Fileds

        private string title;
        private List<object> items;
        private object selectedItem;
        private bool popupOpened;
        private ToolStripDropDown popup;

        private int highlightedRowIndex {
            get {
                return this._highlightedRowIndex;
            }
            // Repaints only the old and new rows, skipping negative and past-the-end indexes, so
            // -1 means no row is highlighted.
            set {
                if (this._highlightedRowIndex == value)
                    return;

                var previousHighlightedRowIndex = this._highlightedRowIndex;
                this._highlightedRowIndex = value;

                if (previousHighlightedRowIndex >= 0 && previousHighlightedRowIndex < this.view.Rows.Count) {
                    this.view.InvalidateRow(previousHighlightedRowIndex);
                }

                if (this._highlightedRowIndex >= 0 && this._highlightedRowIndex < this.view.Rows.Count) {
                    this.view.InvalidateRow(this._highlightedRowIndex);
                }

            }
        }
        private int _highlightedRowIndex = -1;

        #endregion

        public CustomPopupWithTitle() {
            this.InitializeComponent();
            this.viewRowFont = new Font(this.labelTitle.Font, FontStyle.Regular);
            this.onViewSizeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Width is the larger of the title width and the widest item; height is the title bar
        /// bottom plus up to seven rows. Example taking scaled values as equal to their inputs: a
        /// title measuring 150 gives 150 + 6*3 + 12 = 180; an item measuring 100 gives 30*2 + 100 =
        /// 160, so width stays 180; ten items give a grid height of 7*23 = 161.
        /// </summary>
        private void setSize() {
            Size contentSize = Size.Empty;

            if (!string.IsNullOrEmpty(this.Title))
            {
                contentSize = TextRenderer.MeasureText(this.Title, this.labelTitle.Font);
            }

            var titleWidth = contentSize.Width + this.panelTop.Padding.Left * 3 + DPIUtils.GetSizeFromDpiInt( 12 );

            var maxWidth = 0;

            if (Items != null)
            {
                var indent = DPIUtils.GetSizeFromDpiInt(viewRowIndent);

                foreach (var item in Items)
                {
                    var itemWidth = 0;

                    if (!string.IsNullOrEmpty(item.ToString()))
                    {
                        itemWidth = indent * 2 + TextRenderer.MeasureText(item.ToString(), this.viewRowFont).Width;
                    }

                    if (itemWidth > maxWidth)
                    {
                        maxWidth = itemWidth;
                    }
                }
            }
            
            if (maxWidth > titleWidth)
            {
                titleWidth = maxWidth;
            }

            var viewHeight = Items == null ? 
                0 : 
                Items.Count > viewMaxVisibleItems ? viewMaxVisibleItems * DPIUtils.GetSizeFromDpiInt(viewRowHeight) : Items.Count * DPIUtils.GetSizeFromDpiInt(viewRowHeight);

            var height = this.panelTop.Bottom + viewHeight + this.panelMain.Padding.Bottom + DPIUtils.GetSizeFromDpiInt( 2 ); // Bottom panel padding
            this.Size = new Size(titleWidth, height);
        }

        /// <summary>
        /// Does nothing when no row is highlighted, so a click or Return outside the rows selects
        /// nothing; otherwise it commits, notifies, then closes the popup.
        /// </summary>
        private void changeSelectedItem() {
            if (this.highlightedRowIndex < 0) {
                return;
            }
            if (highlightedRowIndex >= Items.Count) {
                return;
            }
            SelectedItem = Items[highlightedRowIndex];
            if (this.OnSelectedItemChanged != null) {
                this.OnSelectedItemChanged(this, EventArgs.Empty);
            }
            this.ClosePopup();
        }

        /// <summary>
        /// Leaves the grid alone when the row is already visible; rows above the view scroll to the
        /// top edge, rows below are centred. Example: top 0, 7 rows shown, item 12 gives first
        /// displayed row 12 - 3 = 9. An index of -1 returns at once.
        /// </summary>
        private void scrollToItem(int itemIndex) {
            if (itemIndex < 0 || itemIndex >= this.view.Rows.Count) {
                return;
            }
            var top = this.view.FirstDisplayedScrollingRowIndex;
            if (itemIndex < top) {
                this.view.FirstDisplayedScrollingRowIndex = itemIndex;
            }
            else {
                var visibleItemCount = this.view.DisplayedRowCount(true);
                var bottom = top + visibleItemCount;
                if (itemIndex >= bottom) { // OnScreen not contains itemIndex
                    this.view.FirstDisplayedScrollingRowIndex = itemIndex - Convert.ToInt32(visibleItemCount / 2);
                }
            }
        }

        #region Popup
        /// <summary>
        /// Each call builds a new drop-down hosting this control at its current size with AutoSize
        /// off, so size changes after this call do not resize the host; focus goes to the grid so
        /// onPreviewKeyDown receives keys.
        /// </summary>
        public void ShowPopup(Point point) {
            this.popup = new ToolStripDropDown();
            this.popup.Opened += this.onPopupOpened;
            this.popup.Closed += this.onPopupClosed;
            this.popup.Margin = Padding.Empty;
            this.popup.Padding = Padding.Empty;
            this.popup.DropShadowEnabled = true;
            ToolStripControlHost hostItem = new ToolStripControlHost(this);
            hostItem.Margin = Padding.Empty;
            hostItem.Padding = Padding.Empty;
            hostItem.AutoSize = false;
            hostItem.Size = this.Size;
            this.popup.Items.Add(hostItem);
            this.popup.Show(point);
            this.view.Focus();
        }

        private void onPopupOpened(object sender, EventArgs e) {
            this.PopupOpened = true;
            // With no selection SelectedIndex is -1, which scrollToItem ignores.
            this.scrollToItem(SelectedIndex);
        }

        private void onPopupClosed(object sender, ToolStripDropDownClosedEventArgs e) {
            this.PopupOpened = false;
        }

        public void ClosePopup() {
            if (this.popup != null) {
                this.popup.Close();
                this.PopupOpened = false;
            }
        }
        #endregion

        #region DataGridEvents
        /// <summary>
        /// Every row gets the same scaled height that setSize multiplies by the row count, so the
        /// computed height fits whole rows.
        /// </summary>
        private void onRowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e) {
            e.Height = DPIUtils.GetSizeFromDpiInt(viewRowHeight); ;
        }

        /// <summary>
        /// Guards against the grid asking for rows while Items is null or shorter than RowCount.
        /// </summary>
        private void onCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            if (Items == null)
            {
                return;
            }
            if (e.RowIndex >= 0 && e.RowIndex < Items.Count)
            {
                e.Value = Items[e.RowIndex];
            }
        }

        private void onViewSizeChanged(object sender, EventArgs e) {
            // Keeps the single column as wide as the grid so the highlight fills the full row; the
            // constructor also calls this once.
            this.columnName.Width = view.Width;
        }

        private void onViewCellMouseLeave(object sender, DataGridViewCellEventArgs e) {
            highlightedRowIndex = -1;
        }

        private void onViewCellMouseEnter(object sender, DataGridViewCellEventArgs e) {
            highlightedRowIndex = e.RowIndex;
        }

        /// <summary>
        /// Paints each data row itself, with Handled set so the grid draws nothing more:
        /// background, then a check image centred in the gutter for the selected item, then text
        /// after the gutter. Cells with a negative row index are left to the grid.
        /// </summary>
        private void onCellPainting(object sender, DataGridViewCellPaintingEventArgs e) 
        {
            if (e.RowIndex < 0) 
            {
                return;
            }
            
            e.Handled = true;
            var bounds = e.CellBounds;
            var backColor = e.RowIndex == highlightedRowIndex ? viewHighlightedBackColor : viewDefaultBackColor;

            var backColorBrush = new SolidBrush(backColor);

            e.Graphics.FillRectangle(backColorBrush, bounds);

            if (backColorBrush != null)
            {
                backColorBrush.Dispose();
            }
            
            object value = e.Value;
            if (value == null)
            {
                return;
            }

            // Uses Equals, so an item equal to SelectedItem but not the same object also gets the
            // check mark.
            if (value.Equals(this.SelectedItem))
            {
                var checkImage = DPIImages.Outlook.Check;
                // Example: a 30-pixel gutter and a 16-pixel image in a 23-pixel row give an x
                // offset of 7 and a y offset of 3 + 1 = 4.
                var imageRect = new Rectangle(
                    bounds.X + Convert.ToInt32((DPIUtils.GetSizeFromDpiInt(viewRowIndent) - checkImage.Width) / 2),
                    bounds.Y + Convert.ToInt32((bounds.Height - checkImage.Height) / 2) + 1,
                    checkImage.Width,
                    checkImage.Height);

                    e.Graphics.DrawImage(checkImage, imageRect);

            }

            var resultString = value.ToString();

            var rect = new Rectangle(bounds.X + DPIUtils.GetSizeFromDpiInt(viewRowIndent), bounds.Y, bounds.Width, bounds.Height);

            TextRenderer.DrawText(e.Graphics,
                resultString,
                viewRowFont,
                rect, 
                viewRowTextColor,
                backColor,
                TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);

        }

        /// <summary>
        /// Up and Down move from the current highlight, so with nothing highlighted Up gives -2 and
        /// is ignored while Down lands on row 0; any target outside the rows leaves the highlight
        /// unchanged.
        /// </summary>
        private void onPreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            int newIndex = -1;
            if (e.KeyCode == Keys.Up) {
                newIndex = this.highlightedRowIndex - 1;
            }
            else if (e.KeyCode == Keys.Down) {
                newIndex = this.highlightedRowIndex + 1;
            }
            else if (e.KeyCode == Keys.Home) {
                newIndex = 0;
            }
            else if (e.KeyCode == Keys.End) {
                newIndex = this.view.Rows.Count - 1;
            }
            else if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return) {
                this.changeSelectedItem();
            }
            
            if (newIndex >= 0 && newIndex < this.view.Rows.Count) {
                this.highlightedRowIndex = newIndex;
            }

        }

        /// <summary>
        /// Works from highlightedRowIndex, set when the mouse enters a row, not from e.RowIndex.
        /// </summary>
        private void onViewCellClick(object sender, DataGridViewCellEventArgs e) {
            this.changeSelectedItem();
        }
        #endregion
    }
}
