/*
 * Routes every message, warning, information, error and question box through one private show
 * method that calls adxMessageBoxForm.Show. Public overloads fix the icon and default buttons,
 * while dummy locals stand in for the by-ref checkbox value when no checkbox is wanted. show picks
 * an owner, falling back to the active window, and when the owner is a Windows Forms control with
 * a SelectionManager property it disables that manager while the modal box is open and re-enables
 * it afterwards. The icon-taking overloads also write ProductIcon, static state shared with every
 * later caller.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Forms;

namespace ObroVik.AddIns.Common
{
    public static class Messages
    {
        /// <summary>
        /// Static and public, so a value set anywhere stays in force for all later boxes in the
        /// process; nothing in this class assigns it.
        /// </summary>
        public static System.Drawing.Icon MessageIcon;

        /// <summary>
        /// Written by the icon-taking overloads at the end of this class and kept between calls.
        /// </summary>
        public static System.Drawing.Icon ProductIcon;

        private static DialogResult show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // dummy only satisfies the ref parameter; whatever the dialog writes back is
            // discarded.
            bool dummy = false;
            return show(null, text, caption, buttons, icon, null, ref dummy, false);

        }

        private static DialogResult show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool dummy = false;
            return show(owner, text, caption, buttons, icon, null, ref dummy, false);
        }

        private static DialogResult show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string checkCaption, ref bool checkValue, bool showLink)
        {
            // This overload passes false for closeDialogWhenClickLink, so only ShowInformationLink
            // reaches the full version with true.
            return show(owner, text, caption, buttons, icon, checkCaption, ref checkValue, showLink, false);
        }

        private static DialogResult show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string checkCaption, ref bool checkValue, bool showLink, bool closeDialogWhenClickLink)
        {
            // A null owner, or one with no window handle yet, is replaced by an adapter around the
            // handle of the thread's active window.
            if (owner == null || owner.Handle == IntPtr.Zero)
            {
                owner = new Win32WindowAdapter(WinAPI.GetActiveWindow());
            }
            // Holds the owner's SelectionManager object when one is found, else stays null.
            object innerSelectionManager = null;
            // Boxed as object because it receives the result of a reflection getter; the true
            // default only matters when no manager is found, and is then never used.
            object isInnerSelectionManagerPrevEnabled = true;
            try
            {
                // Control.FromHandle returns null for a handle that is not a Windows Forms
                // control, which skips the whole manager step; any reflection error here is
                // swallowed and also skips it.
                var c = System.Windows.Forms.Control.FromHandle(owner.Handle);
                if (c != null)
                {
                    // Checking for the property first avoids an exception on controls that lack
                    // SelectionManager.
                    PropertyInfo p = c.GetType().GetProperty("SelectionManager");
                    if (p != null)
                    {
                        innerSelectionManager = c.GetType().InvokeMember("SelectionManager", BindingFlags.GetProperty, null, c, new object[] { });
                    }
                }
            }
            catch (Exception)
            {
            }
            if (innerSelectionManager != null)
            {
                // This read sits outside the try, so a manager whose Enabled cannot be read lets
                // the exception escape before any box is shown.
                isInnerSelectionManagerPrevEnabled = innerSelectionManager.GetType().InvokeMember("Enabled", BindingFlags.GetProperty, null, innerSelectionManager, null);
                if ((bool)isInnerSelectionManagerPrevEnabled)
                {
                    // The manager is switched off only while the modal box is open.
                    innerSelectionManager.GetType().InvokeMember("Enabled", BindingFlags.SetProperty, null, innerSelectionManager, new object[] { false });
                }
            }
            // The default button is always the first; checkCaption, checkValue and both link flags
            // pass straight to the form.
            DialogResult result = adxMessageBoxForm.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, checkCaption, ref checkValue, showLink, closeDialogWhenClickLink);
            // Re-enabled only when it was enabled before, so a manager that was already disabled
            // stays disabled.
            if (innerSelectionManager != null && (bool)isInnerSelectionManagerPrevEnabled)
            {
                // Writes back the boxed value read earlier, which is true on this path.
                innerSelectionManager.GetType().InvokeMember("Enabled", BindingFlags.SetProperty, null, innerSelectionManager, new object[] { isInnerSelectionManagerPrevEnabled });
            }
            return result;
        }

        /// <summary>
        /// ShowMessage shows an OK box with no icon.
        /// </summary>
        public static DialogResult ShowMessage(string text, string caption)
        {
            return ShowMessage(null, text, caption);
        }

        public static DialogResult ShowMessage(IWin32Window owner, string text, string caption)
        {
            return show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// The ShowWarning overloads all end in the six-argument version below, with OK buttons
        /// unless given and no checkbox caption.
        /// </summary>
        public static DialogResult ShowWarning(string text, string caption)
        {
            bool dummy = false;
            return ShowWarning(text, caption, MessageBoxButtons.OK, null, ref dummy);
        }

        public static DialogResult ShowWarning(string text, string caption, bool showLink)
        {
            bool dummy = false;
            return ShowWarning(text, caption, MessageBoxButtons.OK, null, ref dummy);
        }

        public static DialogResult ShowWarning(string text, string caption, MessageBoxButtons buttons)
        {
            bool dummy = false;
            return ShowWarning(text, caption, buttons, null, ref dummy);
        }

        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption)
        {
            bool dummy = false;
            return ShowWarning(owner, text, caption, MessageBoxButtons.OK, null, ref dummy);
        }

        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool dummy = false;
            return ShowWarning(owner, text, caption, buttons, null, ref dummy);
        }

        public static DialogResult ShowWarning(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return ShowWarning(null, text, caption, buttons, checkCaption, ref checkValue);
        }

        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            // Exclamation icon and false for showLink; the ShowWarningLink family differs only in
            // passing true.
            return show(owner, text, caption, buttons, MessageBoxIcon.Exclamation, checkCaption, ref checkValue, false);
        }

        /// <summary>
        /// ShowWarningLink overloads mirror ShowWarning one for one, each ending in the
        /// six-argument link version.
        /// </summary>
        public static DialogResult ShowWarningLink(string text, string caption)
        {
            bool dummy = false;
            return ShowWarningLink(text, caption, MessageBoxButtons.OK, null, ref dummy);
        }

        public static DialogResult ShowWarningLink(string text, string caption, bool showLink)
        {
            bool dummy = false;
            return ShowWarningLink(text, caption, MessageBoxButtons.OK, null, ref dummy);
        }

        public static DialogResult ShowWarningLink(string text, string caption, MessageBoxButtons buttons)
        {
            bool dummy = false;
            return ShowWarningLink(text, caption, buttons, null, ref dummy);
        }

        public static DialogResult ShowWarningLink(IWin32Window owner, string text, string caption)
        {
            bool dummy = false;
            return ShowWarningLink(owner, text, caption, MessageBoxButtons.OK, null, ref dummy);
        }

        public static DialogResult ShowWarningLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool dummy = false;
            return ShowWarningLink(owner, text, caption, buttons, null, ref dummy);
        }

        public static DialogResult ShowWarningLink(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return ShowWarningLink(null, text, caption, buttons, checkCaption, ref checkValue);
        }

        public static DialogResult ShowWarningLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Exclamation, checkCaption, ref checkValue, true);
        }

        /// <summary>
        /// ShowInformation overloads use the information icon and, without a checkbox, reach show
        /// through the short overloads with no link.
        /// </summary>
        public static DialogResult ShowInformation(string text, string caption)
        {
            return show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowInformation(IWin32Window owner, string text, string caption)
        {
            return show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This overload keeps the checkbox but shows no link.
        /// </summary>
        public static DialogResult ShowInformation(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return show(null, text, caption, buttons, MessageBoxIcon.Information, checkCaption, ref checkValue, false);
        }

        public static DialogResult ShowInformation(string text, string caption, MessageBoxButtons buttons)
        {
            return show(null, text, caption, buttons, MessageBoxIcon.Information);
        }

        public static DialogResult ShowInformation(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Forwards with a null owner, which show replaces with the active window.
        /// </summary>
        public static DialogResult ShowInformationLink(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowInformationLink(null, text, caption, buttons);
        }

        /// <summary>
        /// Passes an empty checkCaption, false for showLink and true for closeDialogWhenClickLink,
        /// whereas the overload with a checkbox below passes true for both flags.
        /// </summary>
        public static DialogResult ShowInformationLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool dummy = false;
            return show(owner, text, caption, buttons, MessageBoxIcon.Information, String.Empty, ref dummy, false, true);
        }

        public static DialogResult ShowInformationLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Information, checkCaption, ref checkValue, true, true);
        }

        /// <summary>
        /// checkValue is passed through by ref with a null checkCaption.
        /// </summary>
        public static DialogResult ShowInformationLink(string text, string caption, MessageBoxButtons buttons, ref bool checkValue)
        {
            return ShowInformationLink(text, caption, buttons, null, ref checkValue);
        }

        public static DialogResult ShowInformationLink(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return ShowInformationLink(null, text, caption, buttons, checkCaption, ref checkValue);
        }

        /// <summary>
        /// Errors always use OK buttons and the error icon.
        /// </summary>
        public static DialogResult ShowError(string text, string caption)
        {
            return ShowError(null, text, caption);
        }

        public static DialogResult ShowError(IWin32Window owner, string text, string caption)
        {
            return show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowQuestion(string text, string caption)
        {
            return ShowQuestion(null, text, caption);
        }

        /// <summary>
        /// Unlike the two-argument form, this one takes the buttons as given.
        /// </summary>
        public static DialogResult ShowQuestion(string text, string caption, MessageBoxButtons buttons)
        {
            return show(null, text, caption, buttons, MessageBoxIcon.Question);
        }

        public static DialogResult ShowQuestion(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Without explicit buttons a question offers OK and Cancel; the two-argument ShowQuestion
        /// above arrives here.
        /// </summary>
        public static DialogResult ShowQuestion(IWin32Window owner, string text, string caption)
        {
            return show(owner, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The checkbox question also defaults to OK and Cancel.
        /// </summary>
        public static DialogResult ShowQuestion(string text, string caption, string checkCaption, ref bool checkValue)
        {
            return show(null, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, checkCaption, ref checkValue, false);
        }

        public static DialogResult ShowQuestion(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return show(null, text, caption, buttons, MessageBoxIcon.Question, checkCaption, ref checkValue, false);
        }

        /// <summary>
        /// The icon-first overloads keep the product's icon in ProductIcon, then show the box as
        /// the overload without it does.
        /// </summary>
        public static DialogResult ShowWarning(System.Drawing.Icon icon, string text, string caption)
        {
            // The field keeps this icon after the box closes, until another icon overload assigns
            // it; a null icon clears it.
            ProductIcon = icon;
            return ShowWarning(text, caption);
        }

        public static DialogResult ShowWarning(IWin32Window owner, System.Drawing.Icon icon, string text, string caption)
        {
            ProductIcon = icon;
            return ShowWarning(owner, text, caption);
        }

        public static DialogResult ShowInformation(System.Drawing.Icon icon, string text, string caption)
        {
            ProductIcon = icon;
            return ShowInformation(text, caption);
        }

        /// <summary>
        /// Forwards to the ownerless overload, so show falls back to the active window.
        /// </summary>
        public static DialogResult ShowQuestion(System.Drawing.Icon icon, string text, string caption, MessageBoxButtons buttons)
        {
            ProductIcon = icon;
            return ShowQuestion(text, caption, buttons);
        }
    }
}
