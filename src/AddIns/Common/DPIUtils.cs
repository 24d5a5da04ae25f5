/*
 * Scales Windows Forms layouts to the screen DPI, taking 96 as the 100% baseline. DPI is measured
 * once from a temporary form and cached, and the size helpers multiply or divide by DPI/96 with
 * round-to-nearest. relocateDPI walks a control tree depth-first below the root, scaling positions
 * and sizes or only editor heights, and adjusts DevExpress editors and tree lists through
 * reflection keyed on full type names, swallowing reflection failures. The rest gives screen
 * working-area sizes, a font shrink for version-5 Windows, icon-to-bitmap conversion and fixed
 * icon sizes per DPI step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.Common
{
    public static class DPIUtils
    {
        /// <summary>
        /// Zero means not yet measured; the DPI getter replaces it on first read, and the value
        /// then stays fixed for the process even if the display setting changes.
        /// </summary>
        private static float dpi = 0;
        public static float DPI
        {
            get
            {
                if (dpi == 0)
                {
                    // A throwaway form supplies a Graphics whose DpiX is the horizontal DPI; only
                    // that axis is used for all scaling.
                    var frm = new Form();
                    Graphics graphics = frm.CreateGraphics();
                    dpi = graphics.DpiX;
                    if (graphics != null)
                       graphics.Dispose();
                    graphics = null;
                    frm.Dispose();
                    frm = null;
                }
                return dpi;
            }
        }

        /// <summary>
        /// Rounds with Convert.ToInt32, which sends halves to the even integer: at 120 DPI, 16
        /// becomes 20, but 10 gives 12.5 and becomes 12.
        /// </summary>
        public static int GetSizeFromDpiInt(int baseSize)
        {
            float floatSize = (float)baseSize * (DPI / 96);
            return Convert.ToInt32(floatSize);
        }

        /// <summary>
        /// Scales a 96-DPI design size to the given DPI, for example 20 at 144 DPI becomes 30.
        /// </summary>
        public static int GetDPISize(int baseSize, int dpi)
        {
            // The float cast keeps the ratio fractional; integer division would make 120/96 equal
            // 1 and leave sizes unscaled.
            float floatSize = (float)baseSize * ((float)dpi / 96);
            return Convert.ToInt32(floatSize);
        }

        public static int GetReverseSizeFromDpiInt(int baseSize)
        {
            // Undoes GetSizeFromDpiInt: at 144 DPI the factor is 96/144, so 30 becomes 20.
            float floatSize = (float)baseSize * (96 / DPI);
            return Convert.ToInt32(floatSize);
        }

        /// <summary>
        /// Scales the descendants of parentControl, not the control itself; this overload always
        /// scales tree lists too.
        /// </summary>
        public static void RelocateDPIManually(Control parentControl, bool changeLocationAndSize)
        {
            relocateDPI(parentControl, changeLocationAndSize, true, true);
        }

        public static void RelocateDPIManually(Control parentControl, bool changeLocationAndSize, bool changeTreeSize)
        {
            relocateDPI(parentControl, changeLocationAndSize, changeTreeSize, true);
        }

        /// <summary>
        /// Reads Count and Item from the button collection by reflection and sets every button's
        /// Width to two thirds of parentHeight using integer division, so a height of 30 or 31
        /// gives 20; a zero count or null collection changes nothing.
        /// </summary>
        public static void RelocateDPIButtons(int parentHeight, object buttons, string parentControlTypeName)
        {
            if (buttons != null)
            {
                int c = (int)buttons.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, buttons, null);
                if (c > 0)
                {
                    for (int i = 0; i < c; i++)
                    {
                        object button = buttons.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, buttons, new object[] { i });
                        if (button != null)
                        {
                            int newWidthValue = 2 * parentHeight / 3;
                            button.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, button, new object[] { newWidthValue });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// firstControl is true only for the root, whose own size and editor settings are left
        /// alone; each recursive call passes false.
        /// </summary>
        private static void relocateDPI(Control parentControl, bool changeLocationAndSize, bool changeTreeSize, bool firstControl)
        {
            if (parentControl == null)
                return;
            // The full type name drives every branch below, so a subclass of a listed control type
            // gets none of the special handling.
            System.Type parentControlType = parentControl.GetType();
            string parentControlTypeName = parentControlType != null ? parentControlType.FullName : String.Empty;
            if (!firstControl)
            {
                // Every descendant except ExpandButton gets location and size scaled; at 144 DPI a
                // control at (10, 20) sized 100 by 21 moves to (15, 30) and becomes 150 by 32,
                // since 31.5 rounds to the even 32.
                if (changeLocationAndSize)
                {
                    if (parentControlTypeName != "ObroVik.AddIns.Templates.CustomControls.ExpandButton")
                    {
                        parentControl.Location = new Point(GetSizeFromDpiInt(parentControl.Location.X), GetSizeFromDpiInt(parentControl.Location.Y));
                        parentControl.Size = new Size(GetSizeFromDpiInt(parentControl.Width), GetSizeFromDpiInt(parentControl.Height));
                    }
                }
                else
                {
                    // Without location and size scaling, only these edit types have their height
                    // scaled.
                    if (parentControlTypeName == "DevExpress.XtraEditors.ComboBoxEdit"
                        || parentControlTypeName == "DevExpress.XtraEditors.ButtonEdit"
                        || parentControlTypeName == "DevExpress.XtraEditors.SpinEdit"
                        || parentControlTypeName == "ObroVik.AddIns.Templates.CustomControls.SelectRangeButtonEdit"
                        || parentControlTypeName == "ObroVik.AddIns.XLMergeTables.MtwSelectRangeButtonEdit"
                        )
                        parentControl.Height = GetSizeFromDpiInt(parentControl.Height);
                }
                // Runs in both modes, after the height step above, so the values taken from Height
                // here are already scaled. Any exception, such as a missing Properties or Buttons
                // member, is swallowed and the control keeps whatever was set before it.
                if (parentControlTypeName == "DevExpress.XtraEditors.ComboBoxEdit"
                    || parentControlTypeName == "DevExpress.XtraEditors.ButtonEdit"
                    || parentControlTypeName == "DevExpress.XtraEditors.DateEdit"
                    || parentControlTypeName == "DevExpress.XtraEditors.SpinEdit"
                    || parentControlTypeName == "DevExpress.XtraEditors.PopupContainerEdit"
                    || parentControlTypeName == "DevExpress.XtraEditors.Repository.RepositoryItemComboBox"
                    )
                {
                    try
                    {
                        object buttons = null;
                        object properties = parentControlType.InvokeMember("Properties", BindingFlags.GetProperty, null, parentControl, null);
                        if (parentControlTypeName == "DevExpress.XtraEditors.ComboBoxEdit")
                        {
                            int old_DropDownItemHeight = (int)properties.GetType().InvokeMember("DropDownItemHeight", BindingFlags.GetProperty, null, properties, null);
                            // The drop-down item height is set equal to the editor's own height,
                            // not scaled from its old value.
                            properties.GetType().InvokeMember("DropDownItemHeight", BindingFlags.SetProperty, null, properties, new object[] { parentControl.Height });
                        }
                        buttons = properties.GetType().InvokeMember("Buttons", BindingFlags.GetProperty, null, properties, null);
                        if (buttons != null)
                        {
                            RelocateDPIButtons(parentControl.Height, buttons, parentControlTypeName);
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                    if (parentControlTypeName == "DevExpress.XtraTreeList.TreeList"
                        || parentControlTypeName == "ObroVik.AddIns.xlFindBrokenLinks.CustomDXTreeList"
                        || parentControlTypeName == "ObroVik.FuzzyDuplicateFinder.FuzzyFinderTreeList"
                        )
                    {
                        // Tree lists are left as they are when changeTreeSize is false.
                        if (changeTreeSize)
                        {
                            try
                            {
                                // Row height, column header row height and the widths of
                                // fixed-width columns are scaled; other columns keep their width.
                                int old_RowHeight = (int)parentControlType.InvokeMember("RowHeight", BindingFlags.GetProperty, null, parentControl, null);
                                parentControlType.InvokeMember("RowHeight", BindingFlags.SetProperty, null, parentControl, new object[] { GetSizeFromDpiInt(old_RowHeight) });
                                int old_ColumnPanelRowHeight = (int)parentControlType.InvokeMember("ColumnPanelRowHeight", BindingFlags.GetProperty, null, parentControl, null);
                                parentControlType.InvokeMember("ColumnPanelRowHeight", BindingFlags.SetProperty, null, parentControl, new object[] { GetSizeFromDpiInt(old_ColumnPanelRowHeight) });
                                object columns = parentControlType.InvokeMember("Columns", BindingFlags.GetProperty, null, parentControl, null);
                                if (columns != null)
                                {
                                    int cols = (int)columns.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, columns, null);
                                    if (cols > 0)
                                    {
                                        for (int j = 0; j < cols; j++)
                                        {
                                            object column = columns.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, columns, new object[] { j });
                                            if (column != null)
                                            {
                                                object optionsColumn = column.GetType().InvokeMember("OptionsColumn", BindingFlags.GetProperty, null, column, null);
                                                if (optionsColumn != null)
                                                {
                                                    bool fixedWidth = (bool)optionsColumn.GetType().InvokeMember("FixedWidth", BindingFlags.GetProperty, null, optionsColumn, null);
                                                    // FixedWidth is read from each column's
                                                    // OptionsColumn; a null column or options object is
                                                    // passed over.
                                                    if (fixedWidth)
                                                    {
                                                        int w = (int)column.GetType().InvokeMember("Width", BindingFlags.GetProperty, null, column, null);
                                                        column.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, column, new object[] { GetSizeFromDpiInt(w) });
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // A separate try block lets the repository-item step run even when the
                            // column step above threw.
                            try
                            {
                                object repositoryItems = parentControlType.InvokeMember("RepositoryItems", BindingFlags.GetProperty, null, parentControl, null);
                                if (repositoryItems != null)
                                {
                                    int repCount = (int)repositoryItems.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, repositoryItems, null);
                                    if (repCount > 0)
                                    {
                                        for (int j = 0; j < repCount; j++)
                                        {
                                            object repositoryItem = repositoryItems.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, repositoryItems, new object[] { j });
                                            // Only combo box repository items are touched; their
                                            // drop-down item height is scaled from its current
                                            // value.
                                            if (repositoryItem != null &&
                                                repositoryItem.GetType().FullName == "DevExpress.XtraEditors.Repository.RepositoryItemComboBox")
                                            {
                                                int old_DropDownItemHeight = (int)repositoryItem.GetType().InvokeMember("DropDownItemHeight", BindingFlags.GetProperty, null, repositoryItem, null);
                                                repositoryItem.GetType().InvokeMember("DropDownItemHeight", BindingFlags.SetProperty, null, repositoryItem, new object[] { GetSizeFromDpiInt(old_DropDownItemHeight) });
                                            }
                                        }
                                    }
                                }

                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

            }
            // Returning here means the children of these editor types are never visited, whatever
            // firstControl is.
            if (parentControlTypeName == "DevExpress.XtraEditors.ComboBoxEdit")
                return;
            if (parentControlTypeName == "DevExpress.XtraEditors.ButtonEdit")
                return;
            if (parentControlTypeName == "DevExpress.XtraEditors.SpinEdit")
                return;
            if (parentControlTypeName == "AddIns.Templates.CustomControls.SelectRangeButtonEdit")
                return;
            if (parentControlTypeName == "ObroVik.AddIns.XLMergeTables.SelectRangeButtonEdit")
                return;
            // Each child recurses with firstControl false, so a nested container's own bounds are
            // scaled before its children's.
            foreach (Control item in parentControl.Controls)
            {
                relocateDPI(item, changeLocationAndSize, changeTreeSize, false);
            }
        }

        /// <summary>
        /// Collects leaf controls only: a control with children is descended into but not itself
        /// added, and an empty container yields an empty list.
        /// </summary>
        private static List<Control> GetAllControls(Control container, List<Control> list)
        {
            foreach (Control c in container.Controls)
            {
                if (c.Controls.Count > 0)
                    list = GetAllControls(c, list);
                else
                    list.Add(c);
            }
            return list;
        }

        private static List<Control> getAllControls(Control container)
        {
            return GetAllControls(container, new List<Control>());
        }

        /// <summary>
        /// Major version 5 covers Windows 2000, XP and Server 2003; there, every leaf control
        /// except SimpleButton loses one point of font size.
        /// </summary>
        public static void DecreaseFontSize4XP(Control container)
        {
            if (Environment.OSVersion.Version.Major == 5)//XP
            {
                List<Control> controls = getAllControls(container);
                controls.ForEach(decreaseFont);
            }
        }

        private static void decreaseFont(Control control)
        {
            if (control.GetType().FullName != "DevExpress.XtraEditors.SimpleButton")
                control.Font = new Font(control.Font.Name, control.Font.Size - 1);
            
        }

        /// <summary>
        /// Returns the working-area width, which excludes taskbars, of the screen showing the
        /// window, or 0 if the lookup throws.
        /// </summary>
        public static int GetScreenWidth(IntPtr excelWindowHandle)
        {
            try
            {
                Screen screen = Screen.FromHandle(excelWindowHandle);
                if (screen == null)
                    return 0;
                return screen.WorkingArea.Width;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        public static int GetScreenHeight(IntPtr excelWindowHandle)
        {
            try
            {
                Screen screen = Screen.FromHandle(excelWindowHandle);
                if (screen == null)
                    return 0;
                return screen.WorkingArea.Height;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// True from 144 DPI (150%) upward when the working area is under 2560 pixels wide; a
        /// failed width lookup returns 0 and so also counts as narrow.
        /// </summary>
        public static bool IsShortRibbonTabNames(IntPtr excelWindowHandle)
        {
            if (DPI >= 144 && GetScreenWidth(excelWindowHandle) < 2560)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a square icon of the given width from the source icon and renders it to a bitmap.
        /// </summary>
        public static Image GetImageFromIcon(Icon icon, int width)
        {
            Icon newIcon = new Icon(icon, new Size(width, width));
            return newIcon.ToBitmap();
        }

        public static Image GetImageFromIcon(Icon icon, Size size)
        {
            // Same as the width overload, but a non-square size is allowed.
            Icon newIcon = new Icon(icon, size);
            return newIcon.ToBitmap();
        }

        /// <summary>
        /// Steps at 120, 144, 168 and 192 DPI (125% to 200%) and is not interpolated: 130 DPI
        /// returns 16, the same as 120.
        /// </summary>
        public static int BadgeSize
        {
            get
            {
                if (DPI >= 192)
                    return 26;
                if (DPI >= 168)
                    return 23;
                if (DPI >= 144)
                    return 19;
                if (DPI >= 120)
                    return 16;
                return 13;
            }
        }

        /// <summary>
        /// Each step is 16 times the step's scale, for example 24 at 150%.
        /// </summary>
        public static int SmallIconSize
        {
            get
            {
                if (DPI >= 192)
                    return 32;
                if (DPI >= 168)
                    return 28;
                if (DPI >= 144)
                    return 24;
                if (DPI >= 120)
                    return 20;
                return 16;
            }
        }

        /// <summary>
        /// Each step is 32 times the step's scale, for example 48 at 150%; DPI below 120 gives 32.
        /// </summary>
        public static int RibbonBigconSize
        {
            get
            {
                if (DPI >= 192)
                    return 64;
                if (DPI >= 168)
                    return 56;
                if (DPI >= 144)
                    return 48;
                if (DPI >= 120)
                    return 40;
                return 32;
            }
        }

    }
}
