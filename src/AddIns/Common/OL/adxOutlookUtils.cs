/*
 * Wraps a running Outlook application object and works out facts about it: UI culture, major
 * version, build, service pack, bitness and the main window handle, plus static helpers for SMTP
 * addresses, Outbox folder EntryIDs and text user properties on items. Initialize must run first:
 * it builds the single instance behind Application and stores the application object in a static
 * field that the static Outbox lookup also reads. The instance's version, service-pack and
 * help-url members all start from the late-bound Version and Build strings. The item helpers use
 * late binding so any item exposing UserProperties or EntryID works, swallow their exceptions and
 * release each COM object they fetch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using Microsoft.Win32;
using System.Linq;

namespace ObroVik.AddIns.Common.OL
{
    /// <summary>
    /// Provides information about the running Outlook Application.
    /// </summary>
    [ComVisible(false)]
    public sealed class adxOutlookUtils
    {
        /// <summary>
        /// Major version number for this current version of the Collection Object Model. 
        /// </summary>
        public const string VersionCollectionOL = "1.0";

        /// <summary>
        /// Operation aborted.  
        /// </summary>
        public const int E_OUTLOOK_OPERATION_ABORTED = unchecked ((int)0x80004004);
        /// <summary>
        /// The name of the Outlook executable.
        /// </summary>
        public const string OUTLOOK_EXE_NAME = "Outlook.exe";

        /// <summary>
        /// English (United States) culture identifier.
        /// </summary>
        public const int ENGLISH_US_LCID = 1033; //English (United States)

        /// <summary>
        /// One row of the service-pack table: the Outlook version it belongs to, the lowest build
        /// that counts as this service pack, and the name to report. The parameterless constructor
        /// leaves the defaults, 0 and null.
        /// </summary>
        private sealed class HostServicePack
        {
            /// <summary>
            /// Version of Outlook from which SP created
            /// </summary>
            public OutlookVersion VersionMajorNumber { get; private set; }

            /// <summary>
            /// Build number from which the Service Pack starts
            /// </summary>
            public int VersionBuildNumber { get; private set; }

            /// <summary>
            /// Name of the Service Pack
            /// </summary>
            public string ServicePackName { get; private set; }

            public HostServicePack()
            {
            }

            public HostServicePack(OutlookVersion AVersionMajorNumber, int AVersionBuildNumber, string AServicePackName)
            {
                this.VersionMajorNumber = AVersionMajorNumber;
                this.VersionBuildNumber = AVersionBuildNumber;
                this.ServicePackName = AServicePackName;
            }
        }

        /// <summary>
        /// Rows are grouped by version in ascending build order, and ProductServicePack relies on
        /// that order because it takes the last matching row. A build threshold of 0 makes a base
        /// row that matches any build of that version.
        /// </summary>
        private static HostServicePack[] arrHostServicepacks = {
                                                                    //Microsoft Outlook 2000
                    new HostServicePack(OutlookVersion.OUTLOOK_2000, 2720, ""),
                    new HostServicePack(OutlookVersion.OUTLOOK_2000, 3821, "SR-1"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2000, 4402, "SP-2"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2000, 6926, "SP-3"),
                    //Microsoft Outlook 2002
                    new HostServicePack(OutlookVersion.OUTLOOK_2002, 2614, ""),
                    new HostServicePack(OutlookVersion.OUTLOOK_2002, 3506, "SP1"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2002, 4302, "SP2"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2002, 6501, "SP3"),
                    //Microsoft Outlook 2003
                    new HostServicePack(OutlookVersion.OUTLOOK_2003, 5612, ""),
                    new HostServicePack(OutlookVersion.OUTLOOK_2003, 6355, "SP1"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2003, 6560, "SP2"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2003, 8169, "SP3"),
                    //Microsoft Outlook 2007
                    new HostServicePack(OutlookVersion.OUTLOOK_2007, 4518, ""),
                    new HostServicePack(OutlookVersion.OUTLOOK_2007, 6214, "SP1"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2007, 6425, "SP2"),
                    //Microsoft Outlook 2010
                    new HostServicePack(OutlookVersion.OUTLOOK_2010, 0, ""),
                    new HostServicePack(OutlookVersion.OUTLOOK_2010, 6024, "SP1"),
                    new HostServicePack(OutlookVersion.OUTLOOK_2010, 7015, "SP2"),
                    //Microsoft Outlook 2013
                    new HostServicePack(OutlookVersion.OUTLOOK_2013, 0, "")
         };


        /// <summary>
        /// Static, so each Initialize call replaces it, and the static OutboxFoldersIDs reads it
        /// without an instance.
        /// </summary>
        private static Microsoft.Office.Interop.Outlook._Application _outlookApp;

        /// <summary>
        /// Default Outlook culture.
        /// </summary>
        private System.Globalization.CultureInfo _outlookCulture;

        /// <summary>
        /// English (United States) culture.
        /// </summary>
        private System.Globalization.CultureInfo _englishCulture;

        /// <summary>
        /// Store the version of the Outlook application.
        /// </summary>
        private OutlookVersion _appVersion;

        /// <summary>
        /// Set only by Initialize; until then Application returns null.
        /// </summary>
        private static adxOutlookUtils _Application = null;
        private string _outlookProfileName;

        public static adxOutlookUtils Application
        {
            get
            {
                return _Application;
            }
        }

        /// <summary>
        /// Runs the steps in order: the application and its UI culture are needed first, because
        /// the Version read below passes that culture to the late-bound call.
        /// </summary>
        private adxOutlookUtils(Microsoft.Office.Interop.Outlook._Application AOutlookApplication, string outlookProfileName)
        {
            this._outlookProfileName = outlookProfileName;
            _outlookApp = AOutlookApplication;
            this._outlookCulture = new System.Globalization.CultureInfo(_outlookApp.LanguageSettings[MsoAppLanguageID.msoLanguageIDUI]);
            this._englishCulture = new System.Globalization.CultureInfo(ENGLISH_US_LCID);

            //get Outlook internal version
            string sVersion = this.Version;
            // The text before the first dot is the major number, for example "14" from
            // "14.0.7015.1000"; a version string with no dot makes Substring throw here.
            int pos = sVersion.IndexOf(".");
            sVersion = sVersion.Substring(0, pos);
            this._appVersion = OutlookVersion.UNKNOWN;
            //transform programmatic alias from id version
            Type versionNameType = this._appVersion.GetType();
            // Enum.Parse accepts a numeric string, so "14" becomes the enum value numbered 14 even
            // if no member has that number, which is why IsDefined is checked next and an
            // undefined number falls back to UNKNOWN.
            this._appVersion = (OutlookVersion)Enum.Parse(versionNameType, sVersion);
            if (!Enum.IsDefined(versionNameType, this._appVersion))
            {
                this._appVersion = OutlookVersion.UNKNOWN;
            }

            this.Is64bit = false;

            if ((int)this._appVersion >= (int)OutlookVersion.OUTLOOK_2010)
            {
                // The key path uses the major number, such as "14.0". With no key, bits stays
                // empty and Is64bit is false.
                RegistryKey systemKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(String.Format("Software\\Microsoft\\Office\\{0}.0\\Outlook", sVersion), false);
                string bits = String.Empty;
                if (systemKey != null)
                {
                    // If the key exists but has no Bitness value, the "x86" default is used, so
                    // only an explicit "x64" gives a 64-bit result.
                    bits = (string)systemKey.GetValue("Bitness", "x86");
                    systemKey.Close();
                }
                this.Is64bit = (bits == "x64");
            }

            // Taken once here from the current process, so it holds whatever main window the
            // process had at initialization, IntPtr.Zero if none.
            this.MainWindowHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
        }

        /// <summary>
        /// Replaces any earlier instance and the shared application object; call it before
        /// Application, OutboxFoldersIDs or any instance member is used.
        /// </summary>
        public static void Initialize(Microsoft.Office.Interop.Outlook._Application AOutlookApplication, string outlookProfileName)
        {
            _Application = new adxOutlookUtils(AOutlookApplication, outlookProfileName);
        }

        public static int OutlookErrorToMAPIError(int AOutlookError)
        {
            // Keeps bit 31 and the low 20 bits and clears bits 20 to 30; for example 0x8FF00001
            // becomes 0x80000001, while a code with those bits already clear is returned
            // unchanged.
            return (AOutlookError & unchecked((int)0x800FFFFF));
        }

        /// <summary>
        /// Returns the major Outlook version in the help url format, such as "2010.x86" or "2010.x64",
        /// depending on the bitness of the host.
        /// </summary>
        public string HelpUrlOfficeVersion
        {
            get
            {
                // MajorVersionStr throws for an unknown version, so this property throws in that
                // case too.
                if (!Is64bit)
                    return MajorVersionStr + ".x86";
                else
                    return MajorVersionStr + ".x64";
            }
        }

        /// <summary>
        /// Returns the short version name for the Outlook Type.
        /// </summary>
        /// <param name="appVersion"></param>
        /// <returns></returns>
        private static string VersionName(OutlookVersion appVersion)
        {
            string sVersion = String.Empty;
            string sVersionLongName = appVersion.ToString();
            // Takes the text after the first underscore, so OUTLOOK_2010 gives "2010"; a name
            // without one, such as UNKNOWN, gives an empty string.
            int pos = sVersionLongName.IndexOf("_");
            if (pos >= 0)
            {
                sVersion = sVersionLongName.Substring(pos + 1);
            }
            return sVersion;
        }

        public static string GetSMTPAddress(Microsoft.Office.Interop.Outlook.AddressEntry addressEntry)
        {
            // A null entry or null Type throws here, since neither is checked before use.
            string cType = addressEntry.Type;
            // Type names are compared ignoring case; types other than SMTP and EX fall through to
            // the empty result at the end.
            if (cType.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase))
            {
                return addressEntry.Address;
            }
            else if (cType.Equals("EX", StringComparison.InvariantCultureIgnoreCase))
            {
                Object addrObject = null;
                try
                {
                    // Reaches PropertyAccessor and GetProperty by late binding and reads the
                    // property named by that schema tag; any failure, including a missing
                    // property, returns an empty string.
                    addrObject = addressEntry.GetType().InvokeMember("PropertyAccessor", BindingFlags.GetProperty,
                        null, addressEntry, null);
                    return (string)addrObject.GetType().InvokeMember("GetProperty", BindingFlags.InvokeMethod, null,
                            addrObject, new object[] { "http://schemas.microsoft.com/mapi/proptag/0x39FE001E" });
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                finally
                {
                    // The accessor object is released on every path, including the early return
                    // inside the try.
                    if (addrObject != null)
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(addrObject);
                    addrObject = null;
                }
            }

            return string.Empty;
        }
        public string OutlookProfileName
        {
            get
            {
                return this._outlookProfileName;
            }
        }
        /// <summary>
        /// Representing the Outlook _Application object which is the root object of the model.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application outlookApp
        {
            get
            {
                return _outlookApp;
            }
        }

        /// <summary>
        /// English (United States) culture.
        /// </summary>
        public System.Globalization.CultureInfo EnglishCulture
        {
            get
            {
                return this._englishCulture;
            }
        }

        /// <summary>
        /// Default Outlook culture.
        /// </summary>
        public System.Globalization.CultureInfo outlookCulture
        {
            get
            {
                return this._outlookCulture;
            }
        }

        /// <summary>
        /// Get 32/64 Bit Outlook Application.
        /// </summary>
        public bool Is64bit { get; private set; }

        /// <summary>
        /// Indicates the version of the Outlook application.
        /// </summary>
        public OutlookVersion appVersion
        {
            get
            {
                return _appVersion;
            }
        }

        /// <summary>
        /// Retrieves the name of the Outlook product, such as 
        /// Microsoft Outlook 2000.
        /// </summary>
        public string ProductName
        {
            get
            {
                // For UNKNOWN the short name is empty, so the result ends in a trailing space
                // after the application name.
                return _outlookApp.Name + " " + VersionName(this.appVersion);
            }
        }

        /// <summary>
        /// Retrieves the version of the product, such as 
        /// 4.0.0.1.
        /// </summary>
        public string ProductVersion
        {
            get
            {
                return this.Version;
            }
        }

        /// <summary>
        /// Retrieves the Service Pack Name of the product, such as 
        /// SP-1.
        /// </summary>
        public string ProductServicePack
        {
            get
            {
                // Scans the table from the last row back and stops at the first row with the same
                // version and a threshold not above the build. For Outlook 2010 build 6500: the
                // 2013 row is skipped, SP2 (7015) is too high, SP1 (6024) matches, so "SP1" is
                // returned. A version with no rows, such as UNKNOWN, returns an empty string.
                string ProductServicePack = String.Empty;
                OutlookVersion MajorVersion = this.appVersion;
                int BuildVersion = this.Build;

                for (int i = arrHostServicepacks.GetUpperBound(0); i >= arrHostServicepacks.GetLowerBound(0); i--)
                {
                    //check
                    if ((arrHostServicepacks[i].VersionMajorNumber == MajorVersion)
                        && (BuildVersion >= arrHostServicepacks[i].VersionBuildNumber))
                    {
                        ProductServicePack = arrHostServicepacks[i].ServicePackName;
                        break;
                    }
                }
                return ProductServicePack;
            }
        }

        /// <summary>
        /// Retrieves the version of the product, such as 
        /// 9.0.0.1.
        /// </summary>
        public string Version
        {
            get
            {
                // Read by late binding on each access, passing the Outlook UI culture to
                // InvokeMember; nothing is cached.
                return (string)_outlookApp.GetType().InvokeMember("Version",
                    BindingFlags.GetProperty, null, _outlookApp, null, _outlookCulture);
            }
        }

        public string MajorVersionStr
        {
            get
            {
                // Every value not listed, including UNKNOWN, throws, and HelpUrlOfficeVersion
                // passes that exception on.
                switch (this.appVersion)
                {
                    case OutlookVersion.OUTLOOK_2000:
                        return "2000";
                    case OutlookVersion.OUTLOOK_2002:
                        return "2002";
                    case OutlookVersion.OUTLOOK_2003:
                        return "2003";
                    case OutlookVersion.OUTLOOK_2007:
                        return "2007";
                    case OutlookVersion.OUTLOOK_2010:
                        return "2010";
                    case OutlookVersion.OUTLOOK_2013:
                        return "2013";
                    case OutlookVersion.OUTLOOK_2016:
                        return "2016";

                    default:
                        throw new Exception("MajorVersionStr: Unknown office version.");
                }
            }
        }

        /// <summary>
        /// Retrieves the build number of the Outlook product.
        /// </summary>
        public int Build
        {
            get
            {
                // Read by late binding each time, the same way as Version.
                string sBuild = (string)_outlookApp.GetType().InvokeMember("Build",
                    BindingFlags.GetProperty, null, _outlookApp, null, _outlookCulture);

                // A four-part version keeps its third part, so "14.0.7015.1000" becomes 7015; Outlook 2000's
                // "9.0.0.2720" has 0 there and keeps its last part. Then only the text after the last dot
                // is kept, so a plain "7015" is left unchanged. Non-numeric text makes ToInt32 throw.
                string[] versionParts = sBuild.Split('.');
                if (versionParts.Length == 4 && versionParts[2] != "0")
                {
                    sBuild = versionParts[2];
                }
                while (sBuild.IndexOf(".") >= 0)
                {
                    sBuild = sBuild.Remove(0, sBuild.IndexOf(".") + 1);
                };

                return System.Convert.ToInt32(sBuild);
            }
        }

        /// <summary>
        /// Retrieves the separator, such as "\" used by the operating system to divide directories in a path.
        /// For example, consider the path: "C:\My Documents\Work". In this case the separator is "\".
        /// </summary>
        public string PathSeparator
        {
            get
            {
                // Read by late binding each time, with the Outlook UI culture.
                return (string)_outlookApp.GetType().InvokeMember("PathSeparator",
                    BindingFlags.GetProperty, null, _outlookApp, null, _outlookCulture);
            }
        }

        public IntPtr MainWindowHandle { get; private set; }

        /// <summary>
        /// Filled on the first read of OutboxFoldersIDs and kept for the life of the process.
        /// </summary>
        private static List<string> outboxFoldersIDs = null;
        public static List<string> OutboxFoldersIDs
        {
            get
            {
                // After the first call the cached list is returned as is, even if that call
                // stopped early and left it partial or empty.
                if (outboxFoldersIDs != null)
                    return outboxFoldersIDs;

                // The list is stored before any stores are read, so a failure below still leaves
                // this list cached and later reads do not retry.
                outboxFoldersIDs = new List<string>();
                Outlook.NameSpace nameSpace = null;
                Outlook.Stores stores = null;
                try
                {
                    nameSpace = _outlookApp.Session;
                    if (nameSpace == null)
                        return outboxFoldersIDs;

                    stores = nameSpace.Stores;
                    if (stores == null)
                        return outboxFoldersIDs;

                    int count = stores.Count;
                    // Stores is a one-based COM collection, so the loop runs from 1 to Count
                    // inclusive.
                    for (int i = 1; i <= count; i++)
                    {
                        Outlook.Store store = null;
                        Outlook.MAPIFolder outboxFolder = null;
                        try
                        {
                            store = stores[i];
                            if (store == null)
                                continue;

                            // Unable to get Outbox of PUBLIC stores.
                            if (store.ExchangeStoreType == Outlook.OlExchangeStoreType.olExchangePublicFolder)
                                continue;

                            // Using reflection because of incorrect error mapping
                            outboxFolder = store.GetType().InvokeMember("GetDefaultFolder",
                            BindingFlags.InvokeMethod, null, store, new object[] { Outlook.OlDefaultFolders.olFolderOutbox }) as Outlook.MAPIFolder;

                            if (outboxFolder == null)
                                continue;

                            // Two stores that report the same Outbox EntryID add it only once.
                            if (!outboxFoldersIDs.Contains(outboxFolder.EntryID))
                                outboxFoldersIDs.Add(outboxFolder.EntryID);
                        }
                        catch (Exception)
                        {
                            // An exception on one store skips that store only; the finally below
                            // still releases its objects.
                            continue;
                        }
                        finally
                        {
                            if (store != null)
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(store);
                            store = null;
                            if (outboxFolder != null)
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(outboxFolder);
                            outboxFolder = null;
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The session and stores collection are released on every path, including the
                    // early returns when either is null.
                    if (nameSpace != null)
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(nameSpace);
                    nameSpace = null;
                    if (stores != null)
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(stores);
                    stores = null;
                }

                return outboxFoldersIDs;
            }
        }

        public static string GetUserProperty(object item, string propertyName)
        {
            // Null is returned when the item is null, has no UserProperties, lacks the property,
            // holds a null value, or any call throws; otherwise the value's ToString text.
            string propertyValue = null;

            if (item == null)
                return propertyValue;

            Outlook.UserProperties properties = null;

            Outlook.UserProperty property = null;

            try
            {
                properties = item.GetType().InvokeMember("UserProperties",
                BindingFlags.GetProperty, null, item, new object[] { }) as Outlook.UserProperties;

                if (properties == null)
                    return propertyValue;

                int count = properties.Count;
                // Missing.Value leaves Find's optional second argument at its default.
                property = properties.Find(propertyName, System.Reflection.Missing.Value);

                if (property == null)
                    return propertyValue;

                if (property.Value == null)
                    return propertyValue;

                propertyValue = property.Value.ToString();

            }
            catch (Exception)
            {
            }
            finally
            {
                if (properties != null)
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(properties);
                properties = null;

                if (property != null)
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(property);
                property = null;
            }

            return propertyValue;
        }

        public static void AddUserProperty(object item, string propertyName, string value)
        {
            // Adds a property that is hidden in the folder view and saves only through the
            // deletion step.
            AddUserProperty(item, propertyName, value, false, false);
        }
        public static void AddUserProperty(object item, string propertyName, string value, bool visibleInFolder)
        {
            AddUserProperty(item, propertyName, value, visibleInFolder, false);
        }

        /// <summary>
        /// Any existing property of the same name is removed first, so the item ends with one text
        /// property holding the new value. That removal calls the overload that saves, so an item
        /// that already had the property is saved even when save is false.
        /// </summary>
        public static void AddUserProperty(object item, string propertyName, string value, bool visibleInFolder, bool save)
        {
            if (item == null)
                return;

            DeleteUserProperty(item, propertyName);

            Outlook.UserProperties properties = null;

            Outlook.UserProperty property = null;

            try
            {
                properties = item.GetType().InvokeMember("UserProperties",
                    BindingFlags.GetProperty, null, item, new object[] { }) as Outlook.UserProperties;

                if (properties == null)
                    return;

                property = properties.Add(propertyName, Outlook.OlUserPropertyType.olText,
                        visibleInFolder, Outlook.OlUserPropertyType.olText);
                if (property != null)
                {
                    property.Value = value;

                    // Member 107 is read and written by dispatch id through late binding. Its
                    // value is parsed as a number and bit 4 is cleared, so for example 5 becomes 1
                    // before being written back.
                    object propertyFlags = property.GetType().InvokeMember("[DispID=107]",
                        BindingFlags.GetProperty, null, property, null);
                    if (propertyFlags != null)
                    {
                        long propertyFlagsValue = Int64.Parse(propertyFlags.ToString());
                        //remove Indexed value
                        propertyFlagsValue &= ~4L;

                        property.GetType().InvokeMember("[DispID=107]",
                            BindingFlags.SetProperty, null, property, new object[] { propertyFlagsValue });
                    }

                    // Save runs only after the value and flags are set; any exception before it
                    // skips the save and is swallowed.
                    if (save)
                        item.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, item, new object[] { });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Both COM objects are released on every path, whether the add succeeded, returned
                // early or threw.
                if (properties != null)
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(properties);
                properties = null;

                if (property != null)
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(property);
                property = null;
            }
        }

        public static void DeleteUserProperty(object item, string propertyName)
        {
            // Saves the item after a successful deletion; use the three-argument overload to skip
            // the save.
            DeleteUserProperty(item, propertyName, true);
        }

        public static void DeleteUserProperty(object item, string propertyName, bool save)
        {
            if (item == null)
                return;

            Outlook.UserProperties properties = null;

            Outlook.UserProperty property = null;
            try
            {
                // A failure to fetch UserProperties leaves properties null, so the method returns
                // quietly below instead of throwing.
                try
                {
                    properties = item.GetType().InvokeMember("UserProperties",
                        BindingFlags.GetProperty, null, item, new object[] { }) as Outlook.UserProperties;

                }
                catch (System.Exception)
                {
                }

                if (properties == null)
                    return;

                property = properties.Find(propertyName, System.Reflection.Missing.Value);

                if (property == null)
                    return;

                // Delete and the optional save run only when the property was found; an item
                // without it is neither changed nor saved.
                property.Delete();

                if (save)
                    item.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, item, new object[] { });

            }
            catch (Exception)
            {
            }
            finally
            {
                if (properties != null)
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(properties);
                properties = null;

                if (property != null)
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(property);
                property = null;
            }
        }

        /// <summary>
        /// Name of the hidden text user property that stores the source item's EntryID on a
        /// response item.
        /// </summary>
        private const string originalIDUserPropertyName = "ixnenex-original-id";

        /// <summary>
        /// Copies item's EntryID onto response as a user property; nothing happens when either
        /// argument is null or the EntryID cannot be read or is empty.
        /// </summary>
        public static void AddOriginalID(object item, object response)
        {
            if (item == null)
                return;

            if (response == null)
                return;

            string originalEntryId = null;
            try
            {
                originalEntryId = (string)item.GetType().InvokeMember("EntryID",
                BindingFlags.GetProperty, null, item, null);
            }
            catch (System.Exception)
            {
            }

            if (string.IsNullOrEmpty(originalEntryId))
                return;

            try
            {
                // The three-argument AddUserProperty does not save the response unless it already
                // held this property, since the prior deletion saves.
                AddUserProperty(response, originalIDUserPropertyName, originalEntryId);
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Returns the stored EntryID, or null for a null item, a missing property or any failure.
        /// </summary>
        public static string GetOriginalID(object item)
        {
            if (item == null)
                return null;

            string originalEntryId = null;

            try
            {
                originalEntryId = GetUserProperty(item, originalIDUserPropertyName);
            }
            catch (System.Exception)
            {
            }

            return originalEntryId;
        }
    }
}
