/*
 * Extends the search-list dialog with an Address Book button that appends e-mail addresses picked
 * from the address book. It reuses the base list helpers and the base OK handling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Skins;

namespace ObroVik.AddIns.AutoBCC.Forms
{
    public partial class AddressListEditDialog : ListEditDialog
    {
        /// <summary>
        /// Hides the base Execute, which would build a plain ListEditDialog, so callers get this
        /// subclass with its Address Book button. OutputList is cleared and refilled only when the
        /// dialog closes with OK.
        /// </summary>
        public static new bool Execute(string SearchListName, List<string> InputList, List<string> OutputList, bool NonEmptyOutputList)
        {
            bool result = false;

            AddressListEditDialog d = new AddressListEditDialog();
            try
            {
                d.NonEmptyOutputList = NonEmptyOutputList;

                d.lblAddText.Text = String.Format("Specify a word or pharse to search for in {0}:", SearchListName);
                d.FillListItemsFromStrings(InputList);

                result = (d.ShowDialog() == DialogResult.OK);
                if (result)
                {
                    d.CopyListItemsToStrings(OutputList);
                }
            }
            finally
            {
                d = null;
            }

            return result;
        }

        public AddressListEditDialog()
            : base()
        {
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
            InitializeComponent();

            dialogTemplate.btnOk.Text = "OK";
            // OK does not close the form by itself; the inherited dialogTemplate_AdxOkClick sets
            // DialogResult only after its empty-list check.
            dialogTemplate.btnOk.DialogResult = DialogResult.None;
            dialogTemplate.btnCancel.Text = "Cancel";
            dialogTemplate.btnCancel.DialogResult = DialogResult.Cancel;

            // Enter starts on OK here rather than on Add; UpdateButtonStates moves it to Add
            // whenever the text box holds text.
            AcceptButton = dialogTemplate.btnOk;
            CancelButton = dialogTemplate.btnCancel;

            AdjustControls();
        }

        private void AdjustControls()
        {
            // With the designer sizes (list at 8,68 and 309 by 132, buttons 23 high, text box at y
            // 23 and 20 high), all three buttons go to x 323, six pixels right of the list.
            // Address Book aligns with the list top at 68. Add's bottom meets the text box bottom
            // at y 20. Remove is centred on the list at 68 + 66 - 11 = 123.
            var BtnRight = lbTextList.Location.X + lbTextList.Size.Width + 6;
            var FromList_Top = lbTextList.Location.Y;

            btnAddressBook.Location = new System.Drawing.Point(BtnRight, FromList_Top);
            btnAddressBook.Size = btnAdd.Size;

            var middleButton_Top = edAddText.Location.Y + edAddText.Size.Height - btnAdd.Size.Height;
            btnAdd.Location = new System.Drawing.Point(BtnRight, middleButton_Top);
            var btnRemove_Top = lbTextList.Location.Y + lbTextList.Size.Height / 2 - btnRemove.Size.Height / 2;
            btnRemove.Location = new System.Drawing.Point(BtnRight, btnRemove_Top);
        }

        private void btnAddressBook_Click(object sender, EventArgs e)
        {
            var AddressBook = new adxAddressBook();
            var excludedItems = new List<Classes.adxRecipient>();
            var buttons = new List<adxAddressBook.RecipientButtonCaption>();
            buttons.Add(new adxAddressBook.RecipientButtonCaption("Address", 1));
            bool AWasClosedByDblClck = false;
            AddressBook.ShowRecipientsDailog(excludedItems, "Select Names", buttons, out AWasClosedByDblClck);

            // Entries are added only when the out flag reports a double-click close and something
            // is selected. AddListItem skips empty addresses, and OK is enabled because the list
            // changed.
            if (AWasClosedByDblClck && AddressBook.SelectedRecipients.Count > 0)
            {
                foreach (var recipient in AddressBook.SelectedRecipients)
                {
                    AddListItem(recipient.EMailAddress);
                }

                dialogTemplate.btnOk.Enabled = true;
                UpdateButtonStates();
            }
        }
    }
}
