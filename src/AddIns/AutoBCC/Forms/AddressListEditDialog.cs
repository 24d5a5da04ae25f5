/*
 * Extends the list-editing template with an address book button, so users can add SMTP addresses
 * picked from an address book as well as typed entries. Execute builds the dialog, captions it
 * with the list name, fills it from inputList, shows it modally and copies the items back only on
 * OK. The constructor first places the address book button where Remove sits and moves Remove
 * below it, then sets localized captions and button roles.
 */
using ObroVik.AddIns.AdxControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.AutoBCC.Localization;
using Ixnenex.Common.UI.Runtime;

namespace ObroVik.AddIns.AutoBCC.Forms
{
    /// <summary>
    /// This is too special case for template ListEditDialog
    /// </summary>
    [ComVisible(false)]
    internal class AddressListEditDialog : ListEditDialog
    {
        private ObroVik.AddIns.AdxControls.Button buttonAddressBook;

        /// <summary>
        /// Returns true only when the dialog closes with OK, and only then is outputList written;
        /// on cancel it is left as passed in.
        /// </summary>
        public static bool Execute(string searchListName, List<string> inputList, List<string> outputList, bool nonEmptyOutputList)
        {
            bool result = false;

            AddressListEditDialog dialog = new AddressListEditDialog();
            try
            {
                dialog.NonEmptyOutputList = nonEmptyOutputList;
                // Replaces the empty-name caption that applyLanguage set in the constructor with
                // one naming this list.
                dialog.labelAddText.Text = string.Format(ui.SearchListEditBoxCaption, searchListName);
                dialog.FillListItemsFromStrings(inputList);
                result = (dialog.ShowDialogEx(null) == DialogResult.OK);
                if (result)
                {
                    dialog.CopyListItemsToStrings(outputList);
                }
            }
            finally
            {
                dialog = null;
            }

            return result;
        }

        public AddressListEditDialog()
            : base()
        {
            addAddressBookButton();
            applyLanguage();
        }


        private void applyLanguage()
        {
            // Placeholder caption with an empty name until Execute supplies the real list name.
            this.labelAddText.Text = string.Format(ui.SearchListEditBoxCaption, "");

            this.buttonAddressBook.Text = string.Empty;
            this.dialogTemplate.buttonOK.Text = ui.ButtonOK_Text;
            // With DialogResult.None, pressing OK (or Enter, since it is the AcceptButton) does
            // not close the form by itself.
            this.dialogTemplate.buttonOK.DialogResult = DialogResult.None;
            this.dialogTemplate.buttonCancel.Text = ui.ButtonCancel_Text;
            this.dialogTemplate.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.dialogTemplate.buttonOK;
            this.CancelButton = dialogTemplate.buttonCancel;
         }

        private void addAddressBookButton()
        {
            // Address book button takes the place of the Remove button
            buttonAddressBook = new ObroVik.AddIns.AdxControls.Button();
            // Copies Remove's size, font and position, so this must run before Remove is moved
            // down at the end of this method.
            this.buttonAddressBook.Size = this.buttonRemove.Size;
            this.buttonAddressBook.Font = this.buttonRemove.Font;
            this.buttonAddressBook.Location = this.buttonRemove.Location;

            this.buttonAddressBook.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Bitmap;
            this.buttonAddressBook.TabIndex = 3;

            this.buttonAddressBook.Text = string.Empty;
            this.buttonAddressBook.Click += new EventHandler(onButtonAddressBook_Click);

            this.buttonAddressBook.ImageSprite = AddinDPISprites.AddressBook;

            this.panelMain.Controls.Add(this.buttonAddressBook);

            // After this, Remove is moved down by the horizontal gap between the list panel and
            // Remove. For example, Remove.Left 400, panelList.Right 390 and an address book button
            // bottom of 60 put Remove's top at 70.
            ObroVik.AddIns.AdxControls.Utils.SetTooltip(this.buttonAddressBook, ui.btnAddressBookTooltip);

            //move the RemoveRecord button below the address book button
            buttonRemove.Location = new Point(buttonRemove.Location.X,
                buttonAddressBook.Bottom + (buttonRemove.Left - panelList.Right));
        }

        private void onButtonAddressBook_Click(object sender, EventArgs e)
        {
            // Open Address book dialog to select a person or more persons
            adxAddressBook addressBook = new adxAddressBook();
            List<adxRecipient> recipientList = new List<adxRecipient>();

            //Create validating recipient button
            List<adxAddressBook.RecipientButtonCaption> validateButtons = new List<adxAddressBook.RecipientButtonCaption>() { new adxAddressBook.RecipientButtonCaption(ui.RecipientButtonCaption, 1) };

            //show recipient dialog window
            bool isShowRecipient = false;
            // isShowRecipient reports whether the user confirmed the dialog; recipients are added
            // only when it is true and at least one is selected.
            addressBook.ShowRecipientsDailog(recipientList, ui.ShowRecipientsDailogCaption, validateButtons, out isShowRecipient);

            if (isShowRecipient && addressBook.SelectedRecipients.Count > 0)
            {
                //Add the selected addresses to the list
                foreach (adxRecipient recipient in addressBook.SelectedRecipients)
                {
                    AddListItem(recipient.SMTPAddress);
                }

                // OK is enabled once addresses have been added, before the other buttons are
                // refreshed.
                dialogTemplate.buttonOK.Enabled = true;

                UpdateButtonStates();
            }
        }

        /// <summary>
        /// Wired to the template's help click in InitializeComponent; opens the product help link.
        /// </summary>
        private void on_ADXHelpClick(object sender, EventArgs e)
        {
            // Launch a web page
            Process.Start(strings.ProductHelpLink);
        }

        /// <summary>
        /// Sets fonts, colours and sizes on the template panels. The inner panel (320 high) plus
        /// the bottom panel (58) gives the 378 client height.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddressListEditDialog));
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRemove
            // 
            this.buttonRemove.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonRemove.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Bitmap;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonAdd.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Bitmap;
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.BackColor = Color.FromArgb(241, 241, 241);
            this.dialogTemplate.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            // 
            // dialogTemplate.BPanel
            // 
            this.dialogTemplate.BottomPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.BottomPanel.BackColor = Color.Transparent;
            this.dialogTemplate.BottomPanel.Dock = DockStyle.Bottom;
            this.dialogTemplate.BottomPanel.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.BottomPanel.Location = new Point(0, 320);
            this.dialogTemplate.BottomPanel.Name = "BPanel";
            this.dialogTemplate.BottomPanel.Size = new Size(506, 58);
            this.dialogTemplate.BottomPanel.TabIndex = 6;
            this.dialogTemplate.BottomPanel.TabStop = true;
            // 
            // dialogTemplate.Panel
            // 
            this.dialogTemplate.InnerPanel.BackColor = Color.FromArgb(241, 241, 241);
            this.dialogTemplate.InnerPanel.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.dialogTemplate.InnerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.InnerPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dialogTemplate.InnerPanel.Controls.Add(this.panelMain);
            this.dialogTemplate.InnerPanel.Dock = DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new Point(0, 0);
            this.dialogTemplate.InnerPanel.Margin = new Padding(3, 4, 3, 4);
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Size = new Size(506, 320);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Size = new Size(506, 378);
            this.dialogTemplate.AdxHelpClick += new OptionsTemplate.ClickEventHandler(this.on_ADXHelpClick);
            // 
            // labelAddText
            // 
            this.labelAddText.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            // 
            // panelMain
            // 
            this.panelMain.Size = new Size(506, 320);
            // 
            // AddressListEditDialog
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.ClientSize = new Size(506, 378);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddressListEditDialog";
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelList.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
