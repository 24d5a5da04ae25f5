/*
 * Edits a list of search phrases in a list box where each entry is shown quoted and every entry
 * but the last ends with " or ", so the list reads as one alternation. Execute loads the strings,
 * shows the dialog modally and copies the unquoted entries back on OK. AddListItem and
 * DeleteListItem rewrap the neighbouring entry so that only the last one lacks the suffix, and
 * UnwrapListItem undoes the wrapping. UpdateButtonStates runs after each change to keep Add,
 * Remove and the Enter key in step with the text box and the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;

namespace ObroVik.AddIns.AutoBCC
{
    public partial class ListEditDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// OutputList is cleared and refilled only when the dialog closes with OK; on Cancel it
        /// keeps its contents.
        /// </summary>
        public static bool Execute(string SearchListName, List<string> InputList, List<string> OutputList, bool NonEmptyOutputList)
        {
            bool result = false;

            ListEditDialog d = new ListEditDialog();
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

        public bool NonEmptyOutputList { get; set; }

        public ListEditDialog()
        {
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
            InitializeComponent();

            dialogTemplate.btnOk.Text = "OK";
            dialogTemplate.btnOk.DialogResult = DialogResult.None;
            dialogTemplate.btnCancel.Text = "Cancel";
            dialogTemplate.btnCancel.DialogResult = DialogResult.Cancel;

            // OK stays disabled until an entry is added or removed, so leaving an unchanged list
            // takes Cancel.
            dialogTemplate.btnOk.Enabled = false;
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;

            // Enter adds the typed text at first; UpdateButtonStates later moves it to OK once the
            // text box is empty.
            AcceptButton = btnAdd;
            CancelButton = dialogTemplate.btnCancel;
            ActiveControl = edAddText;
        }

        /// <summary>
        /// The suffix depends on the current Count, so the item must already be in the list. With
        /// three items, indexes 0 and 1 get " or " and index 2 does not.
        /// </summary>
        private string WrapListItem(string s, int aItemIndex)
        {
            return "'" + s + "'" + (aItemIndex < lbTextList.Items.Count - 1 ? " or " : String.Empty);
        }

        private string UnwrapListItem(string s)
        {
            if (String.IsNullOrEmpty(s))
                return s;

            // Strips both quotes and any trailing " or ". For "'a' or " (7 chars), 6 are removed
            // and Substring(1, 1) gives "a"; for "'a'", 2 are removed, with the same result.
            int LenToRemove = "'".Length * 2 + (s.EndsWith(" or ", StringComparison.InvariantCultureIgnoreCase) ? " or ".Length : 0);
            string Result = s.Substring("'".Length - 1 + 1, s.Length - LenToRemove);
            return Result;
        }

        private void DeleteListItem(int aItemIndex)
        {
            lbTextList.Items.RemoveAt(aItemIndex);

            // Removing the last entry makes the previous one last, so rewrapping drops its " or ";
            // anywhere else the rewrap leaves it unchanged.
            var PrevItemIndex = aItemIndex - 1;
            if (PrevItemIndex != -1)
            {
                string PrevItem = UnwrapListItem(lbTextList.Items[PrevItemIndex].ToString());
                lbTextList.Items[PrevItemIndex] = WrapListItem(PrevItem, PrevItemIndex);
            }
        }

        public void AddListItem(string s)
        {
            if (String.IsNullOrEmpty(s))
                return;

            // An empty placeholder goes in first so that Count already includes the new item and
            // WrapListItem gives it no " or ". The former last item is then rewrapped to gain the
            // suffix: adding "a" then "b" yields "'a' or " and "'b'".
            var CurrItemIndex = lbTextList.Items.Add(String.Empty);
            lbTextList.Items[CurrItemIndex] = WrapListItem(s, CurrItemIndex);

            var PrevItemIndex = CurrItemIndex - 1;
            if (PrevItemIndex >= 0)
            {
                string PrevItem = UnwrapListItem(lbTextList.Items[PrevItemIndex].ToString());
                lbTextList.Items[PrevItemIndex] = WrapListItem(PrevItem, PrevItemIndex);
            }
        }

        public void FillListItemsFromStrings(List<string> AInputStrings)
        {
            // BeginUpdate and EndUpdate batch the repaint for the whole load; AddListItem skips
            // null or empty input strings.
            lbTextList.BeginUpdate();
            lbTextList.Items.Clear();
            foreach (var s in AInputStrings)
            {
                AddListItem(s);
            }
            lbTextList.EndUpdate();
        }

        protected void CopyListItemsToStrings(List<string> AOutputStrings)
        {
            // Replaces the caller's contents, in display order, with each entry stripped of its
            // quotes and " or ".
            AOutputStrings.Clear();
            for (int i = 0; i < lbTextList.Items.Count; i++)
            {
                AOutputStrings.Add(UnwrapListItem(lbTextList.Items[i].ToString()));
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(edAddText.Text))
            {
                AddListItem(edAddText.Text);
                edAddText.Text = string.Empty;

                ActiveControl = edAddText;
                dialogTemplate.btnOk.Enabled = true;

                UpdateButtonStates();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lbTextList.Items.Count > 0 && lbTextList.SelectedIndex > -1)
            {
                var DeleteAt = lbTextList.SelectedIndex;
                DeleteListItem(DeleteAt);

                // The selection stays at the same position, or moves to the new last entry when
                // the last one was removed; an emptied list sends focus back to the text box.
                int selectAfter = Math.Min(DeleteAt, lbTextList.Items.Count - 1);
                if (selectAfter > -1)
                {
                    lbTextList.SelectedIndex = selectAfter;
                }

                dialogTemplate.btnOk.Enabled = true;
                UpdateButtonStates();
                if (lbTextList.Items.Count == 0)
                    ActiveControl = edAddText;
            }
        }

        private void dialogTemplate_AdxOkClick(object sender, EventArgs e)
        {
            // With NonEmptyOutputList set, an empty list keeps the dialog open and shows a
            // warning; otherwise setting DialogResult closes the modal form.
            if (NonEmptyOutputList && lbTextList.Items.Count == 0)
            {
                ActiveControl = edAddText;
                MessageBox.Show("Please add at least one value to the search list.",
                                "Auto BCC/CC for Microsoft Outlook",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void edAddText_Enter(object sender, EventArgs e)
        {
            edAddText.SelectAll();
        }

        private void edAddText_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void lbTextList_Enter(object sender, EventArgs e)
        {
            if (lbTextList.Items.Count > 0)
            {
                if (lbTextList.SelectedIndex < 0)
                    lbTextList.SelectedIndex = 0;
            }

            UpdateButtonStates();
        }

        private void lbTextList_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplaySelectedValue();
        }

        private void lbTextList_Click(object sender, EventArgs e)
        {
            DisplaySelectedValue();
        }

        protected void UpdateButtonStates()
        {
            btnRemove.Enabled = (lbTextList.Items.Count > 0) && (lbTextList.SelectedIndex != -1);
            btnAdd.Enabled = !String.IsNullOrEmpty(edAddText.Text);

            // Enter adds while the text box has text and confirms the dialog otherwise.
            AcceptButton = btnAdd.Enabled ? btnAdd : dialogTemplate.btnOk;
        }

        private void DisplaySelectedValue()
        {
            // Copies the unwrapped selected entry into the text box. The resulting TextChanged
            // enables Add, so pressing it appends a new entry rather than replacing the selected
            // one.
            if (lbTextList.SelectedIndex != -1)
            {
                string SelectedText = lbTextList.SelectedItem.ToString();
                edAddText.Text = UnwrapListItem(SelectedText);
            }

            UpdateButtonStates();
        }
    }
}
