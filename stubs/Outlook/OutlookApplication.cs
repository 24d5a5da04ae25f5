// Stand-in for Outlook itself: an in-memory Outlook whose profile (accounts and an address book)
// is read from an XML file, and whose accounts are written to the current user's registry the way
// Outlook keeps them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Office.Core;
using Microsoft.Win32;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>
    /// The application object. Load reads a profile file of the form
    /// &lt;Profile name="Default" version="16.0.0.0"&gt;
    ///   &lt;Account name="Work" number="00000002" address="me@work.example" miniUid="1A2B3C4D" default="true"/&gt;
    ///   &lt;Contact name="Ann Lee" address="ann@corp.example"/&gt;
    /// &lt;/Profile&gt;
    /// (optional: Profile language="1033", Account userName="...").
    /// </summary>
    public class OutlookApplication : Application
    {
        public const string AccountsKeyName = "9375CFF0413111d3B88A00104B2A6676";
        public const string DefaultAccountValueName = "{ED475418-B0D6-11D2-8C3B-00104B2A6676}";

        /// <summary>
        /// Every mail sent and not cancelled by an ItemSend handler, in sending order.
        /// </summary>
        public readonly List<OutlookMailItem> SentItems = new List<OutlookMailItem>();

        /// <summary>
        /// Every mail shown in its own window by Display, in showing order.
        /// </summary>
        public readonly List<OutlookMailItem> DisplayedItems = new List<OutlookMailItem>();

        private readonly OutlookNameSpace session;
        private readonly OutlookLanguageSettings languageSettings;
        private ApplicationEvents_11_QuitEventHandler quit;

        private OutlookApplication(string profileName, string version, int languageID)
        {
            this.Version = version;
            this.session = new OutlookNameSpace(this, profileName);
            this.languageSettings = new OutlookLanguageSettings(languageID);
        }

        public static OutlookApplication Load(string profileFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(profileFile);
            XmlElement profile = doc.DocumentElement;
            string language = profile.GetAttribute("language");
            OutlookApplication app = new OutlookApplication(profile.GetAttribute("name"), profile.GetAttribute("version"),
                string.IsNullOrEmpty(language) ? 1033 : int.Parse(language, CultureInfo.InvariantCulture));

            foreach (XmlElement node in profile.SelectNodes("Account"))
            {
                string userName = node.GetAttribute("userName");
                app.session.AccountList.Add(new OutlookAccount(node.GetAttribute("name"), node.GetAttribute("address"),
                    string.IsNullOrEmpty(userName) ? node.GetAttribute("name") : userName,
                    node.GetAttribute("number"),
                    uint.Parse(node.GetAttribute("miniUid"), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                    string.Equals(node.GetAttribute("default"), "true", StringComparison.OrdinalIgnoreCase)));
            }
            foreach (XmlElement node in profile.SelectNodes("Contact"))
                app.session.Contacts.items.Add(new OutlookAddressEntry(node.GetAttribute("name"), node.GetAttribute("address")));

            app.writeAccounts();
            return app;
        }

        /// <summary>
        /// Registry path, under HKEY_CURRENT_USER, of the key holding the profile's accounts.
        /// </summary>
        public static string ProfilesKeyPath(int majorVersion, string profile)
        {
            string profilesKey = majorVersion >= 15
                ? string.Format(@"Software\Microsoft\Office\{0}.0\Outlook\Profiles", majorVersion)
                : @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
            return string.Format(@"{0}\{1}\{2}", profilesKey, profile, AccountsKeyName);
        }

        public int MajorVersion
        {
            get { return int.Parse(Version.Split('.')[0], CultureInfo.InvariantCulture); }
        }

        public string Version { get; private set; }

        public string Build
        {
            get { return Version; }
        }

        public string PathSeparator
        {
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        public string Name
        {
            get { return "Outlook"; }
        }

        public NameSpace Session
        {
            get { return session; }
        }

        public LanguageSettings LanguageSettings
        {
            get { return languageSettings; }
        }

        public NameSpace GetNamespace(string Type)
        {
            if (!string.Equals(Type, "MAPI", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Unknown namespace type: " + Type);
            return session;
        }

        public MailItem CreateItem(OlItemType ItemType)
        {
            // Outlook's CreateItem also makes appointments, contacts, tasks and other item types;
            // this stub makes only mail items and throws NotSupportedException for every other
            // type.
            if (ItemType != OlItemType.olMailItem)
                throw new NotSupportedException("Only mail items can be created.");
            return new OutlookMailItem(this, session);
        }

        /// <summary>
        /// This Outlook has no explorer window.
        /// </summary>
        public Explorer ActiveExplorer()
        {
            return null;
        }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event.Quit
        {
            add { quit += value; }
            remove { quit -= value; }
        }

        public void Quit()
        {
            // Outlook's Quit closes the application; in this stub it only raises the Quit event to
            // its handlers.
            if (quit != null)
                quit();
        }

        /// <summary>
        /// Raises ItemSend and returns whether a handler cancelled the send.
        /// </summary>
        internal bool RaiseItemSend(object item)
        {
            bool cancel = false;
            if (ItemSend != null)
                ItemSend(item, ref cancel);
            return cancel;
        }

        private void writeAccounts()
        {
            string path = ProfilesKeyPath(MajorVersion, session.CurrentProfileName);
            Registry.CurrentUser.DeleteSubKeyTree(path, false);
            using (RegistryKey accountsKey = Registry.CurrentUser.CreateSubKey(path))
            {
                foreach (OutlookAccount account in session.AccountList)
                {
                    using (RegistryKey accountKey = accountsKey.CreateSubKey(account.Number))
                    {
                        accountKey.SetValue("Account Name", Encoding.Unicode.GetBytes(account.DisplayName + "\0"), RegistryValueKind.Binary);
                        accountKey.SetValue("Email", Encoding.Unicode.GetBytes(account.SmtpAddress + "\0"), RegistryValueKind.Binary);
                        accountKey.SetValue("Mini UID", unchecked((int)account.MiniUid), RegistryValueKind.DWord);
                    }
                }
                OutlookAccount defaultAccount = session.DefaultAccount;
                if (defaultAccount != null)
                {
                    int number = Convert.ToInt32(defaultAccount.Number, 16);
                    accountsKey.SetValue(DefaultAccountValueName,
                        new byte[] { (byte)number, (byte)(number >> 8), (byte)(number >> 16), (byte)(number >> 24) },
                        RegistryValueKind.Binary);
                }
            }
        }
    }

    public class OutlookLanguageSettings : LanguageSettings
    {
        private readonly int languageID;

        internal OutlookLanguageSettings(int languageID)
        {
            this.languageID = languageID;
        }

        public int this[MsoAppLanguageID Id]
        {
            // The Id argument is ignored: every kind of language setting gives the profile's one
            // language ID, whereas Office can report a different ID for install, user interface,
            // help and the other kinds.
            get { return languageID; }
        }
    }

    /// <summary>
    /// A 1-based collection, as Outlook's collections are.
    /// </summary>
    public class OutlookCollection<T> : IEnumerable
    {
        internal readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public T this[object Index]
        {
            // Outlook collections also accept a name as Index and match it against the items'
            // default property; here Index must convert to a number, so a name such as "Work"
            // throws FormatException.
            get { return items[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class OutlookAccount : Account
    {
        public OutlookAccount(string displayName, string smtpAddress, string userName, string number, uint miniUid, bool isDefault)
        {
            this.DisplayName = displayName;
            this.SmtpAddress = smtpAddress;
            this.UserName = userName;
            this.Number = number;
            this.MiniUid = miniUid;
            this.IsDefault = isDefault;
        }

        public string DisplayName { get; private set; }
        public string SmtpAddress { get; private set; }
        public string UserName { get; private set; }
        public string Number { get; private set; }
        public uint MiniUid { get; private set; }
        public bool IsDefault { get; private set; }
    }

    public class OutlookAccounts : OutlookCollection<Account>, Accounts
    {
    }

    public class OutlookStores : OutlookCollection<Store>, Stores
    {
    }

    public class OutlookNameSpace : NameSpace
    {
        private static readonly Regex oneOffAddress = new Regex(@"^(.*?)\s*\[(\w+):([^\]]+)\]$");
        private static readonly Regex namedAddress = new Regex(@"^(.*?)\s*<([^>]+)>$");
        private static readonly Regex smtpAddress = new Regex(@"^[^@\s<>\[\];,""]+@[^@\s<>\[\];,""]+\.[^@\s<>\[\];,""]+$");

        internal readonly List<OutlookAccount> AccountList = new List<OutlookAccount>();
        internal readonly OutlookAddressList Contacts = new OutlookAddressList("Contacts");
        private readonly OutlookAddressLists addressLists = new OutlookAddressLists();

        internal OutlookNameSpace(OutlookApplication application, string profileName)
        {
            this.Application = application;
            this.CurrentProfileName = profileName;
            addressLists.items.Add(Contacts);
        }

        public OutlookApplication Application { get; private set; }

        public string CurrentProfileName { get; private set; }

        /// <summary>
        /// The account marked default, else the first one; null for a profile without accounts.
        /// </summary>
        public OutlookAccount DefaultAccount
        {
            get { return AccountList.Find(account => account.IsDefault) ?? (AccountList.Count > 0 ? AccountList[0] : null); }
        }

        public Accounts Accounts
        {
            get
            {
                OutlookAccounts result = new OutlookAccounts();
                result.items.AddRange(AccountList);
                return result;
            }
        }

        public Recipient CurrentUser
        {
            get
            {
                OutlookAccount account = DefaultAccount;
                if (account == null)
                    return null;
                Recipient result = CreateRecipient(string.Format("{0} <{1}>", account.UserName, account.SmtpAddress));
                result.Resolve();
                return result;
            }
        }

        public AddressLists AddressLists
        {
            get { return addressLists; }
        }

        public Stores Stores
        {
            // Each get returns a new, empty collection, whereas Outlook lists the stores of the
            // profile here.
            get { return new OutlookStores(); }
        }

        public Recipient CreateRecipient(string RecipientName)
        {
            return new OutlookRecipient(this, null, RecipientName);
        }

        public Outlook.SelectNamesDialog GetSelectNamesDialog()
        {
            return new SelectNamesDialog(this);
        }

        /// <summary>
        /// Resolves a recipient text: "address", "Name &lt;address&gt;", "Name[SMTP:address]" or a
        /// name. An address resolves when a contact has it or it is a valid SMTP address; a name
        /// resolves when a contact has it as name or address. Returns null when nothing matches.
        /// </summary>
        internal OutlookAddressEntry Resolve(string text)
        {
            string name = null;
            string address = null;
            text = (text ?? string.Empty).Trim();
            Match match = oneOffAddress.Match(text);
            if (match.Success)
            {
                if (!string.Equals(match.Groups[2].Value, "SMTP", StringComparison.OrdinalIgnoreCase))
                    return null;
                name = match.Groups[1].Value;
                address = match.Groups[3].Value.Trim();
            }
            else if ((match = namedAddress.Match(text)).Success)
            {
                name = match.Groups[1].Value;
                address = match.Groups[2].Value.Trim();
            }
            else if (text.IndexOf('@') >= 0)
                address = text;
            else
                name = text;
            name = (name ?? string.Empty).Trim(' ', '"', '\'');

            foreach (OutlookAddressEntry contact in Contacts.items)
            {
                bool found = address != null
                    ? string.Equals(contact.Address, address, StringComparison.OrdinalIgnoreCase)
                    : name.Length > 0 && (string.Equals(contact.Name, name, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(contact.Address, name, StringComparison.OrdinalIgnoreCase));
                if (found)
                    return name.Length == 0 || address == null ? contact : new OutlookAddressEntry(name, contact.Address);
            }
            if (address != null && smtpAddress.IsMatch(address))
                return new OutlookAddressEntry(name.Length > 0 ? name : address, address);
            return null;
        }
    }

    public class OutlookAddressEntry : AddressEntry
    {
        private const string PR_SMTP_ADDRESS = "39FE001E";

        public OutlookAddressEntry(string name, string address)
        {
            this.Name = name;
            this.Address = address;
            this.PropertyAccessor = new OutlookPropertyAccessor(tag => tag == PR_SMTP_ADDRESS ? Address : null);
        }

        public string Name { get; private set; }
        public string Address { get; private set; }

        public string ID
        {
            get { return BitConverter.ToString(Encoding.Unicode.GetBytes("SMTP:" + Address.ToUpperInvariant())).Replace("-", string.Empty); }
        }

        public string Type
        {
            get { return "SMTP"; }
        }

        public OlAddressEntryUserType AddressEntryUserType
        {
            // Every entry reports itself as an SMTP address entry; Outlook gives Exchange users,
            // distribution lists and contacts their own entry types.
            get { return OlAddressEntryUserType.olSmtpAddressEntry; }
        }

        public PropertyAccessor PropertyAccessor { get; private set; }

        /// <summary>
        /// Only Exchange entries have an Exchange user; these are all SMTP entries.
        /// </summary>
        public ExchangeUser GetExchangeUser()
        {
            return null;
        }
    }

    public class OutlookAddressList : OutlookCollection<AddressEntry>, AddressList, AddressEntries
    {
        internal OutlookAddressList(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public bool IsInitialAddressList
        {
            get { return true; }
        }

        public AddressEntries AddressEntries
        {
            get { return this; }
        }
    }

    public class OutlookAddressLists : OutlookCollection<AddressList>, AddressLists
    {
    }
}
