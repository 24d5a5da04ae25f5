// Stand-in for Outlook's mail items: recipients that resolve against the profile's address book,
// attachments, user properties and properties read or set by MAPI property tag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>
    /// Recipients resolve through the session's address book, the property accessor falls back to
    /// readProperty for the sending-account and sent-on-behalf tags, Display records the item in
    /// the application's DisplayedItems once, and Send lets the application's ItemSend handlers
    /// cancel before the item joins SentItems.
    /// </summary>
    public class OutlookMailItem : MailItem
    {
        private const string PR_SENT_REPRESENTING_NAME = "0042001F";
        private const string PR_SENT_REPRESENTING_EMAIL_ADDRESS = "0065001E";
        private const string PR_PRIMARY_SEND_ACCT = "0E28001E";

        private readonly OutlookApplication application;
        private readonly OutlookNameSpace session;
        private readonly OutlookRecipients recipients;
        private readonly OutlookAttachments attachments = new OutlookAttachments();
        private readonly OutlookUserProperties userProperties = new OutlookUserProperties();
        private OutlookInspector inspector;

        internal OutlookMailItem(OutlookApplication application, OutlookNameSpace session)
        {
            this.application = application;
            this.session = session;
            this.recipients = new OutlookRecipients(session);
            this.PropertyAccessor = new OutlookPropertyAccessor(readProperty);
            this.Subject = string.Empty;
            this.Body = string.Empty;
        }

        /// <summary>
        /// Set once Display has been called.
        /// </summary>
        public bool Displayed { get; private set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string To
        {
            get { return recipients.Names(OlMailRecipientType.olTo); }
        }

        public string CC
        {
            get { return recipients.Names(OlMailRecipientType.olCC); }
        }

        public string BCC
        {
            get { return recipients.Names(OlMailRecipientType.olBCC); }
        }

        public string SentOnBehalfOfName { get; set; }

        public Account SendUsingAccount { get; set; }

        /// <summary>
        /// Empty until the item is first saved.
        /// </summary>
        public string EntryID { get; private set; }

        public Recipients Recipients
        {
            get { return recipients; }
        }

        public Attachments Attachments
        {
            get { return attachments; }
        }

        public PropertyAccessor PropertyAccessor { get; private set; }

        public UserProperties UserProperties
        {
            get { return userProperties; }
        }

        /// <summary>
        /// The item's one inspector, made on first use.
        /// </summary>
        public Inspector GetInspector
        {
            get { return inspector ?? (inspector = new OutlookInspector(this)); }
        }

        public object MAPIOBJECT
        {
            // Null here, whereas Outlook returns the item's underlying MAPI message object; code
            // that hands it to MAPI gets nothing to work on.
            get { return null; }
        }

        public void Save()
        {
            // Gives a random 32-character hex string, not a real MAPI entry ID; a second Save
            // keeps the first one.
            if (string.IsNullOrEmpty(EntryID))
                EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        /// <summary>
        /// Shows the item in its inspector; the application lists it in DisplayedItems.
        /// </summary>
        public void Display(object Modal = null)
        {
            // Modal is ignored: the call never blocks, unlike a modal display in Outlook.
            if (!Displayed)
                application.DisplayedItems.Add(this);
            Displayed = true;
        }

        /// <summary>
        /// Raises the application's ItemSend; unless a handler cancels, the item goes to SentItems.
        /// </summary>
        public void Send()
        {
            // The item is listed in SentItems at once; Outlook would pass it through the Outbox
            // and its transport first.
            if (!application.RaiseItemSend(this))
                application.SentItems.Add(this);
        }

        private object readProperty(string tag)
        {
            if (tag == PR_PRIMARY_SEND_ACCT)
            {
                OutlookAccount account = sendingAccount();
                return account == null ? null : string.Format("{0}\x01{1}\x01{2}", account.Number, account.SmtpAddress, account.DisplayName);
            }
            if (tag == PR_SENT_REPRESENTING_NAME || tag == PR_SENT_REPRESENTING_EMAIL_ADDRESS)
            {
                bool wantAddress = tag == PR_SENT_REPRESENTING_EMAIL_ADDRESS;
                if (string.IsNullOrEmpty(SentOnBehalfOfName))
                {
                    OutlookAccount account = sendingAccount();
                    return account == null ? null : wantAddress ? account.SmtpAddress : account.UserName;
                }
                OutlookAddressEntry entry = session.Resolve(SentOnBehalfOfName);
                if (entry == null)
                    return wantAddress ? null : SentOnBehalfOfName;
                return wantAddress ? entry.Address : entry.Name;
            }
            return null;
        }

        private OutlookAccount sendingAccount()
        {
            return (SendUsingAccount as OutlookAccount) ?? session.DefaultAccount;
        }
    }

    /// <summary>
    /// Properties by MAPI tag (schema names such as http://schemas.microsoft.com/mapi/proptag/0x0065001E).
    /// Values set with SetProperty win over the owner's own values. Late-bound callers read a
    /// property with InvokeMember("GetProperty", BindingFlags.GetProperty, ...), which reaches the
    /// indexer below.
    /// </summary>
    public class OutlookPropertyAccessor : PropertyAccessor
    {
        private const int MAPI_E_NOT_FOUND = unchecked((int)0x8004010F);

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Func<string, object> ownValue;

        internal OutlookPropertyAccessor(Func<string, object> ownValue)
        {
            this.ownValue = ownValue;
        }

        [IndexerName("GetProperty")]
        public object this[string SchemaName]
        {
            get
            {
                string tag = tagOf(SchemaName);
                object value;
                if (!values.TryGetValue(tag, out value))
                    value = ownValue(tag);
                if (value == null)
                    throw new COMException(string.Format("The property \"{0}\" is unknown or cannot be found.", SchemaName), MAPI_E_NOT_FOUND);
                return value;
            }
        }

        object PropertyAccessor.GetProperty(string SchemaName)
        {
            return this[SchemaName];
        }

        public void SetProperty(string SchemaName, object Value)
        {
            values[tagOf(SchemaName)] = Value;
        }

        private static string tagOf(string schemaName)
        {
            int pos = schemaName.LastIndexOf("/0x", StringComparison.OrdinalIgnoreCase);
            return (pos >= 0 ? schemaName.Substring(pos + 3) : schemaName).ToUpperInvariant();
        }
    }

    public class OutlookRecipient : Recipient
    {
        private readonly OutlookNameSpace session;
        private readonly string text;
        private OutlookAddressEntry entry;
        internal OutlookRecipients Owner;

        internal OutlookRecipient(OutlookNameSpace session, OutlookRecipients owner, string text)
        {
            this.session = session;
            this.Owner = owner;
            this.text = text;
            this.Name = text;
            this.Type = (int)OlMailRecipientType.olTo;
        }

        public string Name { get; private set; }

        public string Address
        {
            get { return entry == null ? string.Empty : entry.Address; }
        }

        public int Type { get; set; }

        /// <summary>
        /// 1-based position in its collection; 0 once deleted or for a recipient of no collection.
        /// </summary>
        public int Index
        {
            get { return Owner == null ? 0 : Owner.items.IndexOf(this) + 1; }
        }

        public bool Resolved
        {
            get { return entry != null; }
        }

        public OlDisplayType DisplayType
        {
            // Always olUser, even for an entry that Outlook would report as a distribution list.
            get { return OlDisplayType.olUser; }
        }

        /// <summary>
        /// Null until resolved.
        /// </summary>
        public AddressEntry AddressEntry
        {
            get { return entry; }
        }

        public bool Resolve()
        {
            if (entry == null)
            {
                entry = session.Resolve(text);
                if (entry != null)
                    Name = entry.Name;
            }
            return entry != null;
        }

        public void Delete()
        {
            if (Owner != null)
                Owner.items.Remove(this);
            Owner = null;
        }
    }

    public class OutlookRecipients : OutlookCollection<Recipient>, Recipients
    {
        private readonly OutlookNameSpace session;

        internal OutlookRecipients(OutlookNameSpace session)
        {
            this.session = session;
        }

        public Recipient Add(string Name)
        {
            OutlookRecipient recipient = new OutlookRecipient(session, this, Name);
            items.Add(recipient);
            return recipient;
        }

        public void Remove(int Index)
        {
            ((OutlookRecipient)items[Index - 1]).Delete();
        }

        public bool ResolveAll()
        {
            bool result = true;
            foreach (Recipient recipient in items)
                result &= recipient.Resolve();
            return result;
        }

        internal void Clear()
        {
            foreach (OutlookRecipient recipient in items)
                recipient.Owner = null;
            items.Clear();
        }

        internal string Names(OlMailRecipientType type)
        {
            return string.Join("; ", items.Where(recipient => recipient.Type == (int)type).Select(recipient => recipient.Name).ToArray());
        }
    }

    public class OutlookAttachment : Attachment
    {
        private const string PR_ATTACHMENT_HIDDEN = "7FFE000B";

        internal OutlookAttachment(string path, string displayName)
        {
            this.PathName = path;
            this.FileName = Path.GetFileName(path);
            this.DisplayName = string.IsNullOrEmpty(displayName) ? FileName : displayName;
            // PR_ATTACHMENT_HIDDEN always reads false here, and every other tag throws unless it
            // was set first.
            this.PropertyAccessor = new OutlookPropertyAccessor(tag => tag == PR_ATTACHMENT_HIDDEN ? (object)false : null);
        }

        public string PathName { get; private set; }
        public string FileName { get; private set; }
        public string DisplayName { get; private set; }

        public OlAttachmentType Type
        {
            get { return OlAttachmentType.olByValue; }
        }

        public PropertyAccessor PropertyAccessor { get; private set; }
    }

    public class OutlookAttachments : OutlookCollection<Attachment>, Attachments
    {
        /// <summary>
        /// Type, Position and a non-string DisplayName are ignored, so every attachment is stored
        /// by value under its file name.
        /// </summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            OutlookAttachment attachment = new OutlookAttachment(Convert.ToString(Source), DisplayName as string);
            items.Add(attachment);
            return attachment;
        }
    }

    public class OutlookUserProperty : UserProperty
    {
        private OutlookUserProperties owner;

        internal OutlookUserProperty(OutlookUserProperties owner, string name)
        {
            this.owner = owner;
            this.Name = name;
        }

        public string Name { get; private set; }

        public object Value { get; set; }

        public void Delete()
        {
            if (owner != null)
                owner.items.Remove(this);
            owner = null;
        }
    }

    public class OutlookUserProperties : OutlookCollection<UserProperty>, UserProperties
    {
        /// <summary>
        /// Type, AddToFolderFields and DisplayFormat are ignored; Value stays null until set.
        /// </summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            OutlookUserProperty property = new OutlookUserProperty(this, Name);
            items.Add(property);
            return property;
        }

        public UserProperty Find(string Name, object Custom = null)
        {
            return items.Find(property => string.Equals(property.Name, Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
