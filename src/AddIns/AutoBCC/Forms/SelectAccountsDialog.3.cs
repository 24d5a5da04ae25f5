/*
 * Shows a modal dialog that lists the current Outlook accounts as checkboxes and writes the
 * checked ones back into a caller's list. Execute builds the dialog and shows it. The constructor
 * loads the accounts, fills the list and pre-checks entries whose names match the caller's list.
 * Clicking OK clears that same list and refills it with copies of the checked accounts, so the
 * caller sees the new choice in the object it passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using DevExpress.Skins;
using DevExpress.UserSkins;
using ObroVik.Addins.AutoBCC.Classes;

namespace ObroVik.Addins.AutoBCC.Forms
{
    public class SelectAccountsDialog : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Returns true only when the dialog closes with OK; InOutAccounts has then been replaced
        /// by the OK handler.
        /// </summary>
        public static bool Execute(List<MailAccount> InOutAccounts)
        {
            bool result = false;
            SelectAccountsDialog dialog = new SelectAccountsDialog(InOutAccounts);
            try
            {
                result = dialog.ShowDialog() == DialogResult.OK;
            }
            finally
            {
                dialog = null;
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.AccountsListBox = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dialogTemplate
            // 
            // 
            // dialogTemplate.ButtomPanel
            // 
            this.dialogTemplate.ButtomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.ButtomPanel.BackColor = System.Drawing.Color.Transparent;
            this.dialogTemplate.ButtomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.ButtomPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.ButtomPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this.dialogTemplate.ButtomPanel.Name = "BPanel";
            this.dialogTemplate.ButtomPanel.Size = new System.Drawing.Size(152, 32);
            this.dialogTemplate.ButtomPanel.TabIndex = 6;
            this.dialogTemplate.ButtomPanel.TabStop = true;
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // dialogTemplate.InnerPanel
            // 
            this.dialogTemplate.InnerPanel.AutoSize = true;
            this.dialogTemplate.InnerPanel.Controls.Add(this.AccountsListBox);
            this.dialogTemplate.InnerPanel.Controls.Add(this.panelControl1);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate.InnerPanel.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(280, 148);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.MinimumSize = new System.Drawing.Size(280, 180);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.Size = new System.Drawing.Size(292, 186);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
            // 
            // AccountsListBox
            // 
            this.AccountsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountsListBox.Location = new System.Drawing.Point(2, 22);
            this.AccountsListBox.Name = "AccountsListBox";
            this.AccountsListBox.Size = new System.Drawing.Size(276, 124);
            this.AccountsListBox.TabIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(2, 2);
            this.panelControl1.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(276, 20);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(65, 2);
            this.labelControl1.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(138, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "[Profile name] Account name";
            // 
            // SelectAccountsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 186);
            this.Controls.Add(this.dialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectAccountsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select accounts";
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.ResumeLayout(false);
            this.dialogTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Member Variables

        private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckedListBoxControl AccountsListBox;

        private AdxOutlookAccounts outlookAccounts;
        private AddinModule currentModule;
        /// <summary>
        /// The caller's own list: it is read to pre-check items and rewritten in place on OK.
        /// </summary>
        private readonly List<MailAccount> InOutAccounts;
        
        #endregion

        #region Constructors
        
        private SelectAccountsDialog(List<MailAccount> InOutAccounts)
        {
            // Registers the skin assembly before InitializeComponent, which assigns the
            // "Ablebits_Blue1" skin to several controls.
            SkinManager.Default.RegisterAssembly(typeof(AblebitsSP).Assembly);

            InitializeComponent();

            this.InOutAccounts = InOutAccounts;

            this.MinimumSize = base.Size;
            this.dialogTemplate.btnOk.Text = "OK";
            this.dialogTemplate.btnOk.DialogResult = DialogResult.OK;
            this.dialogTemplate.btnCancel.Text = "Cancel";
            this.dialogTemplate.btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = this.dialogTemplate.btnOk;
            CancelButton = this.dialogTemplate.btnCancel;

            // The module's profile name is used by FillAccountsListBox to decide which account
            // gets the default mark.
            this.currentModule = ADXAddinModule.CurrentInstance as AddinModule;

            this.outlookAccounts = new AdxOutlookAccounts();
            this.outlookAccounts.Load();

            // The list must be filled first, because SetCheckedItems matches against the items'
            // text.
            FillAccountsListBox();
            SetCheckedItems(this.InOutAccounts);
        }


        #endregion

        #region Methods

        private void FillAccountsListBox()    // fill account names in account-list-box
        {
            AccountsListBox.Items.BeginUpdate();
            try
            {
                AccountsListBox.Items.Clear();
                foreach (MailAccount account in outlookAccounts)
                {
                    // The " (default)" suffix is added only when the account is the default and
                    // belongs to the profile the add-in is running in.
                    AccountsListBox.Items.Add(account, account.AccountNameLong + ((account.Default && currentModule.OutlookProfileName == account.ProfileName) ? " (default)" : string.Empty));
                }
            }
            finally
            {
                AccountsListBox.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Checks each item whose string form, with any " (default)" suffix cut off, equals an
        /// account's AccountNameLong. For example, "Work (default)" is compared as "Work".
        /// </summary>
        private void SetCheckedItems(List<MailAccount> lstAccounts)
        {
            string savedAccountName = string.Empty;

            for (int i = 0; i < lstAccounts.Count; i++)
            {
                for (int j = 0; j < AccountsListBox.Items.Count; j++)
                {
                    // An entry with an empty name keeps the last non-empty name seen, so it
                    // matches whatever that earlier entry matched.
                    if (lstAccounts[i].AccountNameLong != "")
                        savedAccountName = lstAccounts[i].AccountNameLong;
                    
                    string accountNameLong = string.Empty;
                    // A suffix found at position 0 is not stripped, since the test is > 0.
                    if (AccountsListBox.Items[j].ToString().IndexOf(" (default)") > 0)
                    {
                        accountNameLong = AccountsListBox.Items[j].ToString().Substring(0, AccountsListBox.Items[j].ToString().IndexOf(" (default)"));
                    }
                    else
                    {
                        accountNameLong = AccountsListBox.Items[j].ToString();
                    }
                    
                    if ((savedAccountName == accountNameLong))
                    {
                        AccountsListBox.SetItemChecked(j, true);
                    }
                }
            }
        }

        private void dialogTemplate_AdxOkClick(object sender, System.EventArgs e)
        {
            CopyCheckedItemsToList(InOutAccounts);
        }

        /// <summary>
        /// Clears the list first, so checking nothing yields an empty list. Each checked item's
        /// account is copied through Assign into a new MailAccount rather than added as the same
        /// object.
        /// </summary>
        private void CopyCheckedItemsToList(List<MailAccount> accountList)
        {
            MailAccount account = null;
            accountList.Clear();

            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in AccountsListBox.Items)
            {
                    if (item.CheckState == CheckState.Checked)
                    {
                        account = new MailAccount();
                        account.Assign(item.Value as MailAccount);
                        accountList.Add(account);
                    }
            }
        }

        #endregion
    }
}
