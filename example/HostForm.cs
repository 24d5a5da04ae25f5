// The host window: lists what the add-in put into the host (ribbon tab or explorer menu) with a
// button per clickable control, and a compose area that sends mail through the Outlook stand-in.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook.StandIn;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.AddIns.AutoBCC.Example
{
    /// <summary>
    /// Every add-in control shown here is rebuilt from the module's container after each click, so
    /// the list always reflects the states the last click produced.
    /// </summary>
    public class HostForm : Form
    {
        private readonly OutlookApplication app;
        private readonly AddinModule module;
        private readonly FlowLayoutPanel controlsPanel = new FlowLayoutPanel();
        private readonly ComboBox fromBox = new ComboBox();
        private readonly TextBox toBox = new TextBox();
        private readonly TextBox ccBox = new TextBox();
        private readonly TextBox bccBox = new TextBox();
        private readonly TextBox subjectBox = new TextBox();
        private readonly TextBox attachmentsBox = new TextBox();
        private readonly ListBox sentList = new ListBox();

        public HostForm(OutlookApplication app, AddinModule module)
        {
            this.app = app;
            this.module = module;
            Text = string.Format("Outlook {0} - profile {1} - {2}", app.Version, app.Session.CurrentProfileName, module.AddinName);
            Size = new Size(1020, 640);

            // The version 14 test must agree with the one in showAddinControls, which picks ribbon
            // tabs or the explorer menu by the same rule.
            GroupBox hostBox = new GroupBox { Text = app.MajorVersion >= 14 ? "Ribbon" : "Explorer menu", Dock = DockStyle.Left, Width = 440 };
            controlsPanel.Dock = DockStyle.Fill;
            controlsPanel.FlowDirection = FlowDirection.TopDown;
            controlsPanel.WrapContents = false;
            controlsPanel.AutoScroll = true;
            hostBox.Controls.Add(controlsPanel);

            GroupBox composeBox = new GroupBox { Text = "New mail", Dock = DockStyle.Top, Height = 260 };
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            fromBox.DropDownStyle = ComboBoxStyle.DropDownList;
            fromBox.FormattingEnabled = true;
            // Items are the Account objects themselves, so the list shows name and address while
            // SelectedItem still returns the account that send() assigns to SendUsingAccount.
            fromBox.Format += (sender, e) =>
            {
                Outlook.Account account = (Outlook.Account)e.ListItem;
                e.Value = string.Format("{0} <{1}>", account.DisplayName, account.SmtpAddress);
            };
            foreach (Outlook.Account account in app.Session.Accounts)
                fromBox.Items.Add(account);
            fromBox.SelectedItem = ((OutlookNameSpace)app.Session).DefaultAccount;
            addRow(table, "From", fromBox);
            addRow(table, "To", toBox);
            addRow(table, "CC", ccBox);
            addRow(table, "BCC", bccBox);
            addRow(table, "Subject", subjectBox);
            addRow(table, "Attachments", attachmentsBox);
            Button sendButton = new Button { Text = "Send", AutoSize = true };
            sendButton.Click += (sender, e) => send();
            // RowCount++ places the button in the value column on the row after the last field.
            table.Controls.Add(sendButton, 1, table.RowCount++);
            composeBox.Controls.Add(table);

            GroupBox sentBox = new GroupBox { Text = "Sent items", Dock = DockStyle.Fill };
            sentList.Dock = DockStyle.Fill;
            sentList.IntegralHeight = false;
            sentBox.Controls.Add(sentList);

            // Docked controls are laid out from the last added to the first, so hostBox takes the
            // left edge, composeBox the top of the rest, and sentBox fills what remains.
            Controls.Add(sentBox);
            Controls.Add(composeBox);
            Controls.Add(hostBox);
            showAddinControls();
        }

        /// <summary>
        /// Each call takes the next free row, with the caption in column 0 and the field in column
        /// 1, and grows RowCount by one.
        /// </summary>
        private static void addRow(TableLayoutPanel table, string caption, Control field)
        {
            field.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
            table.Controls.Add(field, 1, table.RowCount++);
        }

        // A host of version 14 and up shows the add-in's ribbon tabs, an older one its explorer menu.
        private void showAddinControls()
        {
            // Cleared first because every click rebuilds the whole list from scratch.
            controlsPanel.Controls.Clear();
            foreach (IComponent component in module.GetContainer().Components)
            {
                if (app.MajorVersion >= 14 ? component is ADXRibbonTab : component is ADXOlExplorerMainMenu)
                    addControl((ADXControl)component, 0);
            }
        }

        /// <summary>
        /// Lists one control, then its children depth-first, each level indented 16 pixels more.
        /// For example, depth 2 gives a left margin of 4 + 2 * 16 = 36.
        /// </summary>
        private void addControl(ADXControl control, int depth)
        {
            string caption = control.Caption;
            // A command bar may have no caption, so its CommandBarName is shown instead.
            if (string.IsNullOrEmpty(caption) && control is ADXCommandBar)
                caption = ((ADXCommandBar)control).CommandBarName;
            string text = string.Format("{0} \"{1}\" ({2}, {3})", control.GetType().Name, caption,
                control.Visible ? "visible" : "hidden", control.Enabled ? "enabled" : "disabled");
            Padding margin = new Padding(4 + depth * 16, 4, 4, 4);

            if (control is ADXRibbonButton || control is ADXCommandBarButton)
            {
                // A hidden or disabled control gets a button that cannot be clicked, as the host
                // would not let it be clicked either.
                Button button = new Button { Text = text, AutoSize = true, Margin = margin, Enabled = control.Enabled && control.Visible };
                button.Click += (sender, e) =>
                {
                    if (control is ADXRibbonButton)
                        ((ADXRibbonButton)control).PerformClick();
                    else
                        ((ADXCommandBarButton)control).PerformClick();
                    // Rebuilt after the click, so any caption or state the add-in changed shows at
                    // once.
                    showAddinControls();
                };
                controlsPanel.Controls.Add(button);
            }
            else
                controlsPanel.Controls.Add(new Label { Text = text, AutoSize = true, Margin = margin });

            // Only ADXControl children are listed. Other components in the collection are skipped.
            foreach (Component child in control.Controls)
            {
                if (child is ADXControl)
                    addControl((ADXControl)child, depth + 1);
            }
        }

        private void send()
        {
            Outlook.MailItem mail = app.CreateItem(Outlook.OlItemType.olMailItem);
            mail.SendUsingAccount = (Outlook.Account)fromBox.SelectedItem;
            addRecipients(mail, toBox.Text, Outlook.OlMailRecipientType.olTo);
            addRecipients(mail, ccBox.Text, Outlook.OlMailRecipientType.olCC);
            addRecipients(mail, bccBox.Text, Outlook.OlMailRecipientType.olBCC);
            mail.Subject = subjectBox.Text;
            // Attachment names are split on commas only. Names are trimmed and blank entries
            // skipped.
            foreach (string name in attachmentsBox.Text.Split(','))
            {
                if (name.Trim().Length > 0)
                    mail.Attachments.Add(name.Trim());
            }
            // As Outlook does, a mail whose recipients do not all resolve is not sent.
            if (mail.Recipients.Count == 0 || !mail.Recipients.ResolveAll())
            {
                MessageBox.Show(this, "Every recipient must be a contact or an e-mail address, and there must be one at least.", Text);
                return;
            }

            // Comparing the count before and after Send tells a sent mail from one an ItemSend
            // handler cancelled.
            int sentCount = app.SentItems.Count;
            mail.Send();
            if (app.SentItems.Count == sentCount)
            {
                log(string.Format("\"{0}\": the send was cancelled.", mail.Subject));
                return;
            }
            // The newest sent item is taken to be the last one in SentItems.
            OutlookMailItem sent = app.SentItems[app.SentItems.Count - 1];
            // A null SendUsingAccount is reported as the default account.
            log(string.Format("\"{0}\" sent from {1} with {2} attachment(s)", sent.Subject,
                sent.SendUsingAccount == null ? "the default account" : sent.SendUsingAccount.DisplayName, sent.Attachments.Count));
            log("    To:  " + sent.To);
            log("    CC:  " + sent.CC);
            log("    BCC: " + sent.BCC);
        }

        private static void addRecipients(Outlook.MailItem mail, string text, Outlook.OlMailRecipientType type)
        {
            // Recipients may be separated by semicolons or commas. Names are trimmed and blank
            // entries skipped.
            foreach (string name in text.Split(';', ','))
            {
                if (name.Trim().Length > 0)
                    mail.Recipients.Add(name.Trim()).Type = (int)type;
            }
        }

        private void log(string line)
        {
            sentList.Items.Add(line);
        }
    }
}
