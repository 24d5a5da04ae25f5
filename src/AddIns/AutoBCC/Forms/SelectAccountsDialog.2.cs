/*
 * Shows a modal list of the current Outlook accounts with check boxes and prechecks those whose
 * names match accounts in the caller's list. On OK, it replaces that list's contents with copies
 * of the checked accounts. Execute builds the dialog around the caller's list, shows it, and
 * reports whether OK closed it. The constructor loads the accounts from the running add-in module,
 * fills the list box, then applies the checks, so SetCheckedItems sees the items
 * FillAccountsListBox added. The same list object is read on open and rewritten only in
 * dialogTemplate_AdxOkClick, so Cancel leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.AddIns.AutoBCC.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.AutoBCC;

namespace ObroVik.AddIns.AutoBCC.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class SelectAccountsDialog : XtraForm
    {
        readonly AdxOutlookAccounts outlookAccounts;
        readonly AddinModule currentModule;
        /// <summary>
        /// The caller's list, used both as input for the initial checks and as output on OK; it is
        /// modified in place, never replaced.
        /// </summary>
        readonly List<MailAccount> InOutAccounts;

        public static bool Execute(List<MailAccount> InOutAccounts)
        {
            bool result = false;
            SelectAccountsDialog dlg = new SelectAccountsDialog(InOutAccounts);
            try
            {
                // True only for DialogResult.OK; closing by Cancel, Escape or the close box
                // returns false.
                result = dlg.ShowDialog() == DialogResult.OK;
            }
            finally
            {
                dlg = null;
            }
            return result;
        }

        private SelectAccountsDialog(List<MailAccount> InOutAccounts)
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
            this.InOutAccounts = InOutAccounts;
            InitializeComponent();
            // Taken after InitializeComponent so the designed size becomes the minimum.
            this.MinimumSize = this.Size;
            dialogTemplate.btnOk.Text = "OK";
            dialogTemplate.btnOk.DialogResult = DialogResult.OK;
            dialogTemplate.btnCancel.Text = "Cancel";
            dialogTemplate.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = dialogTemplate.btnOk;
            this.CancelButton = dialogTemplate.btnCancel;

            // Requires the current add-in instance to be an AddinModule, since a failed 'as' cast
            // gives null and the next line dereferences it.
            currentModule = ObroVik.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            outlookAccounts = currentModule.OutlookAccounts;
            outlookAccounts.Load();
            // fill listbox
            FillAccountsListBox();
            //set checked items
            SetCheckedItems(this.InOutAccounts);
        }

        private void FillAccountsListBox()
        {
            AccountsListBox.Items.BeginUpdate();
            try
            {
                AccountsListBox.Items.Clear();
                foreach (MailAccount acnt in outlookAccounts)
                {
                    // Each item keeps the MailAccount as its value and shows AccountNameLong, with
                    // ' (default)' appended only when the account is the default of the profile
                    // currently open in Outlook.
                    AccountsListBox.Items.Add(acnt, acnt.AccountNameLong
                        + ((acnt.Default && currentModule.OutlookProfileName == acnt.ProfileName) ? " (default)" : String.Empty)
                        );
                }
            }
            finally
            {
                AccountsListBox.Items.EndUpdate();
            }
        }

        private void SetCheckedItems(List<MailAccount> lstAccounts)
        {
            string savedAccountName = string.Empty;
            // For every saved account, each list item whose name matches is checked; items are
            // never unchecked, and several items with the same name all get checked.
            for (int i = 0; i < lstAccounts.Count; i++)
            {
                for (int ii = 0; ii < AccountsListBox.Items.Count; ii++)
                {
                    // A saved account with an empty name keeps savedAccountName from the previous account, so
                    // it may match the wrong item.
                    if (lstAccounts[i].AccountNameLong != "")
                    {
                        savedAccountName = lstAccounts[i].AccountNameLong;
                    }
                    string itemAccountName = string.Empty;
                    // The marker is removed so a saved name such as 'Work' matches the item text
                    // 'Work (default)'; IndexOf must be above 0, so text that starts with the
                    // marker is compared whole.
                    if (AccountsListBox.Items[ii].ToString().IndexOf(" (default)") > 0)
                    {
                        itemAccountName = AccountsListBox.Items[ii].ToString().Substring(0,
                            AccountsListBox.Items[ii].ToString().IndexOf(" (default)"));
                    }
                    else
                    {
                        itemAccountName = AccountsListBox.Items[ii].ToString();
                    }
                    if (savedAccountName == itemAccountName)
                        AccountsListBox.SetItemChecked(ii, true);
                }
            }
        }

        private void dialogTemplate_AdxOkClick(object sender, EventArgs e)
        {
            CopyCheckedItemsToList(InOutAccounts);
        }

        private void CopyCheckedItemsToList(List<MailAccount> accountList)
        {
            MailAccount account = null;
            // Cleared first, so unchecking every item leaves the caller's list empty.
            accountList.Clear();
            foreach (CheckedListBoxItem CurItem in AccountsListBox.Items)
            {
                if (CurItem.CheckState == CheckState.Checked)
                {
                    account = new MailAccount();
                    // Assign fills a new MailAccount, so the caller's list holds its own objects
                    // rather than the list box values.
                    account.Assign(CurItem.Value as MailAccount);
                    accountList.Add(account);
                }
            }
        }
    }
}
