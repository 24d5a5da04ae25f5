// Stand-in for Outlook's select-names dialog: a small window listing the address book, with one
// button per recipient selector (To, Cc, Bcc) and OK/Cancel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    public class SelectNamesDialog : Outlook.SelectNamesDialog
    {
        /// <summary>
        /// When set, Display calls it instead of showing the window. It returns, per selector
        /// (index 0 is the first selector), the names or addresses chosen; null means Cancel.
        /// </summary>
        public static Func<SelectNamesDialog, IList<string>[]> Chooser;

        private readonly OutlookNameSpace session;
        private readonly OutlookRecipients recipients;

        internal SelectNamesDialog(OutlookNameSpace session)
        {
            this.session = session;
            this.recipients = new OutlookRecipients(session);
            this.Caption = "Select Names";
            this.ToLabel = "To";
            this.CcLabel = "Cc";
            this.BccLabel = "Bcc";
            this.NumberOfRecipientSelectors = 3;
        }

        public string Caption { get; set; }
        public string ToLabel { get; set; }
        public string CcLabel { get; set; }
        public string BccLabel { get; set; }
        public int NumberOfRecipientSelectors { get; set; }
        public AddressList InitialAddressList { get; set; }

        /// <summary>
        /// Before Display: the recipients shown at start. After Display returned true: the chosen
        /// ones, each with Type = its selector's number (1 to NumberOfRecipientSelectors).
        /// </summary>
        public Recipients Recipients
        {
            get { return recipients; }
        }

        /// <summary>
        /// Captions of the selectors shown.
        /// </summary>
        public string[] SelectorLabels
        {
            get { return new string[] { ToLabel, CcLabel, BccLabel }.Take(Math.Max(0, Math.Min(3, NumberOfRecipientSelectors))).ToArray(); }
        }

        public bool Display()
        {
            IList<string>[] chosen = Chooser != null ? Chooser(this) : showForm();
            if (chosen == null)
                return false;
            recipients.Clear();
            for (int i = 0; i < chosen.Length && i < SelectorLabels.Length; i++)
            {
                if (chosen[i] == null)
                    continue;
                foreach (string name in chosen[i])
                {
                    Recipient recipient = recipients.Add(name);
                    recipient.Type = i + 1;
                    recipient.Resolve();
                }
            }
            return true;
        }

        private string recipientText(Recipient recipient)
        {
            return recipient.Resolved ? string.Format("{0} <{1}>", recipient.Name, recipient.Address) : recipient.Name;
        }

        private IList<string>[] showForm()
        {
            string[] labels = SelectorLabels;
            // Outlook opens the dialog on whatever list InitialAddressList holds; this stub uses
            // it only when it is an OutlookAddressList and otherwise falls back to the profile's
            // contacts.
            OutlookAddressList addressList = InitialAddressList as OutlookAddressList ?? session.Contacts;
            using (Form form = new Form())
            {
                form.Text = Caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;

                ListBox list = new ListBox();
                list.Bounds = new Rectangle(10, 10, 440, 160);
                foreach (AddressEntry entry in addressList)
                    list.Items.Add(string.Format("{0} <{1}>", entry.Name, entry.Address));
                form.Controls.Add(list);

                TextBox[] boxes = new TextBox[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                {
                    TextBox box = new TextBox();
                    box.Bounds = new Rectangle(100, 180 + 30 * i, 350, 23);
                    int selector = i + 1;
                    box.Text = string.Join("; ", recipients.items.Where(r => r.Type == selector).Select(recipientText).ToArray());
                    boxes[i] = box;

                    Button button = new Button();
                    button.Text = labels[i] + " ->";
                    button.Bounds = new Rectangle(10, 180 + 30 * i, 80, 23);
                    button.Click += delegate
                    {
                        if (list.SelectedItem != null)
                            box.Text = box.Text.Trim().Length == 0 ? list.SelectedItem.ToString() : box.Text + "; " + list.SelectedItem;
                    };
                    form.Controls.Add(button);
                    form.Controls.Add(box);
                }

                int top = 190 + 30 * labels.Length;
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Bounds = new Rectangle(290, top, 75, 23);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Bounds = new Rectangle(375, top, 75, 23);
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.ClientSize = new Size(460, top + 33);

                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                return Array.ConvertAll(boxes, box => (IList<string>)box.Text.Split(';')
                    .Select(s => s.Trim()).Where(s => s.Length > 0).ToList());
            }
        }
    }
}
