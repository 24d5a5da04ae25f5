// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook) and the Office core
// types it uses (Microsoft.Office.Core): the interfaces, enums and event delegates the add-in calls.
using System.Collections;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Declares only what the add-in uses: each enum holds a few of Office's or Outlook's values
    /// with their real numbers, and each interface a subset of its real members, so code that
    /// reaches for anything else will not compile against these types.
    /// </summary>
    public enum MsoAppLanguageID
    {
        msoLanguageIDUI = 2,
    }

    public interface LanguageSettings
    {
        [IndexerName("LanguageID")]
        int this[MsoAppLanguageID Id] { get; }
    }
}

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
    }

    public enum OlMailRecipientType
    {
        olTo = 1,
        olCC = 2,
        olBCC = 3,
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olOLE = 6,
    }

    public enum OlDisplayType
    {
        olUser = 0,
    }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0,
        olExchangeRemoteUserAddressEntry = 5,
        olSmtpAddressEntry = 30,
    }

    public enum OlExchangeStoreType
    {
        olExchangePublicFolder = 2,
    }

    public enum OlDefaultFolders
    {
        olFolderOutbox = 4,
    }

    public enum OlUserPropertyType
    {
        olText = 1,
    }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    public delegate void ApplicationEvents_11_QuitEventHandler();

    public interface _Application
    {
        NameSpace Session { get; }
        string Name { get; }
        string Version { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        NameSpace GetNamespace(string Type);
        MailItem CreateItem(OlItemType ItemType);
        Explorer ActiveExplorer();
        void Quit();
    }

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_QuitEventHandler Quit;
    }

    public interface Application : _Application, ApplicationEvents_11_Event
    {
    }

    public interface NameSpace
    {
        string CurrentProfileName { get; }
        Accounts Accounts { get; }
        Recipient CurrentUser { get; }
        AddressLists AddressLists { get; }
        Stores Stores { get; }
        Recipient CreateRecipient(string RecipientName);
        SelectNamesDialog GetSelectNamesDialog();
    }

    public interface Account
    {
        string DisplayName { get; }
        string SmtpAddress { get; }
        string UserName { get; }
    }

    public interface Accounts : IEnumerable
    {
        int Count { get; }
        Account this[object Index] { get; }
    }

    public interface Explorer
    {
        int Left { get; }
        int Top { get; }
        int Width { get; }
        int Height { get; }
    }

    public interface Inspector
    {
        object WordEditor { get; }
    }

    public interface _MailItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        string To { get; }
        string CC { get; }
        string BCC { get; }
        string SentOnBehalfOfName { get; set; }
        Account SendUsingAccount { get; set; }
        string EntryID { get; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
        PropertyAccessor PropertyAccessor { get; }
        UserProperties UserProperties { get; }
        Inspector GetInspector { get; }
        object MAPIOBJECT { get; }
        void Save();
        void Display(object Modal = null);
        void Send();
    }

    public interface MailItem : _MailItem
    {
    }

    public interface Recipient
    {
        string Name { get; }
        string Address { get; }
        int Type { get; set; }
        int Index { get; }
        bool Resolved { get; }
        OlDisplayType DisplayType { get; }
        AddressEntry AddressEntry { get; }
        bool Resolve();
        void Delete();
    }

    public interface Recipients : IEnumerable
    {
        int Count { get; }
        Recipient this[object Index] { get; }
        Recipient Add(string Name);
        void Remove(int Index);
        bool ResolveAll();
    }

    public interface AddressEntry
    {
        string Name { get; }
        string Address { get; }
        string ID { get; }
        string Type { get; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        PropertyAccessor PropertyAccessor { get; }
        ExchangeUser GetExchangeUser();
    }

    public interface AddressEntries : IEnumerable
    {
        int Count { get; }
        AddressEntry this[object Index] { get; }
    }

    public interface AddressList
    {
        string Name { get; }
        bool IsInitialAddressList { get; }
        AddressEntries AddressEntries { get; }
    }

    public interface AddressLists : IEnumerable
    {
        int Count { get; }
        AddressList this[object Index] { get; }
    }

    public interface ExchangeUser
    {
        string PrimarySmtpAddress { get; }
    }

    public interface Attachment
    {
        string FileName { get; }
        string DisplayName { get; }
        OlAttachmentType Type { get; }
        PropertyAccessor PropertyAccessor { get; }
    }

    public interface Attachments : IEnumerable
    {
        int Count { get; }
        Attachment this[object Index] { get; }
        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
    }

    public interface PropertyAccessor
    {
        object GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
    }

    public interface SelectNamesDialog
    {
        string Caption { get; set; }
        string ToLabel { get; set; }
        string CcLabel { get; set; }
        string BccLabel { get; set; }
        int NumberOfRecipientSelectors { get; set; }
        AddressList InitialAddressList { get; set; }
        Recipients Recipients { get; }
        bool Display();
    }

    public interface Stores : IEnumerable
    {
        int Count { get; }
        Store this[object Index] { get; }
    }

    public interface Store
    {
        OlExchangeStoreType ExchangeStoreType { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }

    public interface MAPIFolder
    {
        string EntryID { get; }
    }

    public interface UserProperties : IEnumerable
    {
        int Count { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
        UserProperty Find(string Name, object Custom = null);
    }

    public interface UserProperty
    {
        string Name { get; }
        object Value { get; set; }
        void Delete();
    }
}
