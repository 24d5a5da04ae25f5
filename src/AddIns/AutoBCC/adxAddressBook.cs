/*
 * Opens an address-book picker preloaded with given recipients and collects what the user picks
 * into SelectedRecipients. ShowRecipientsDailog clears that list and picks one of two paths by the
 * host's major version. From version 12 up it drives Outlook's select-names dialog through
 * late-bound calls. Below that it logs on to raw MAPI, builds and resolves an ADRLIST by hand,
 * shows IAddrBook.Address and parses the returned list. Both paths use a list of
 * RecipientButtonCaption to tie each selector's caption and position to a MAPI recipient type, and
 * errors are logged or swallowed rather than thrown to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using System.Runtime.InteropServices;
using ObroVik.AddIns.AutoBCC.Classes;

namespace ObroVik.AddIns.AutoBCC
{
    using MAPI = global::MAPI.MAPI;
    using static global::MAPI.MAPI;

    /// <summary>
    /// Not exposed to COM. Its only state shared between methods is SelectedRecipients, which each
    /// dialog path fills and which the MAPI path then updates in place with SMTP addresses.
    /// </summary>
    [ComVisible(false)]
    class adxAddressBook
    {
        /// <summary>
        /// Pairs the caption of one selector button in the dialog with the MAPI recipient type its
        /// picks should get. A list of these fixes both the number of selectors and their order.
        /// </summary>
        [ComVisible(false)]
        public struct RecipientButtonCaption
        {
            public readonly string Caption;
            /// <summary>
            /// On the MAPI path this is written as the destination component for the selector. On
            /// the Outlook path it is matched against adxRecipient.RecipientType in both
            /// directions.
            /// </summary>
            public readonly uint RecipientType;

            public RecipientButtonCaption(string caption, uint recipientType)
            {
                RecipientType = recipientType;
                Caption = caption;
            }
        }

        /// <summary>
        /// Read-only preset with two selectors captioned CC and BCC, carrying MAPI recipient types
        /// 2 and 3. In the select-names path the CC caption lands on the first (To) label and BCC
        /// on the second (Cc) label, since captions go to labels by position.
        /// </summary>
        public static readonly IList<RecipientButtonCaption> CcBccCaptions = new List<RecipientButtonCaption>() {
            new RecipientButtonCaption( "CC", 2 ),
            new RecipientButtonCaption( "BCC", 3 )
        }.AsReadOnly();

        /// <summary>
        /// Host major version, read once from the add-in module when the object is built.
        /// </summary>
        int nVersion;

        /// <summary>
        /// MAPI's own allocator pair. Every ADRLIST and property block that ResolveName or Address
        /// may free or replace is taken from MAPIAllocateBuffer and given back through
        /// MAPIFreeBuffer.
        /// </summary>
        [DllImport("MAPI32.DLL")]
        private static extern int MAPIFreeBuffer(IntPtr pv);
        [DllImport("MAPI32.DLL")]
        private static extern int MAPIAllocateBuffer(uint cbSize, out IntPtr ppBuffer);
        /// <summary>
        /// Output of the latest dialog call. ShowRecipientsDailog clears it before each showing, so
        /// picks never carry over between calls.
        /// </summary>
        public List<adxRecipient> SelectedRecipients;
        public  adxAddressBook()
        {
            nVersion = AddinManager.Getinstance().Module.HostMajorVersion;
            SelectedRecipients = new List<adxRecipient>();
        }

        /// <summary>
        /// Builds the parameters for IAddrBook.Address with one destination field per selector. The
        /// caption is copied to unmanaged memory with StringToHGlobalAnsi, so the caller must free
        /// lpszCaption. The title and type arrays are taken by address but not pinned here; they
        /// must already be pinned, stay pinned until Address returns, and hold at least
        /// RecipientSelectors items each.
        /// </summary>
        private ADRPARM adrParm(string sCaption, IntPtr[] rglpszDestTitles, uint[] rgulDestComps, int RecipientSelectors)
        {

            return new ADRPARM
                    () {
                        cbABContEntryID = 0, lpABContEntryID = IntPtr.Zero, ulFlags = 33,   //AB_RESOLVE | DIALOG_MODAL
                        lpReserved = IntPtr.Zero, ulHelpContext = 0, lpszHelpFileName = IntPtr.Zero, lpfnABSDI = IntPtr.Zero,
                        lpfnDismiss = IntPtr.Zero, lpvDismissContext = IntPtr.Zero,
                        lpszCaption = Marshal.StringToHGlobalAnsi(sCaption), cDestFields = (uint)RecipientSelectors, nDestFieldFocus = 0,
                        lppszDestTitles = Marshal.UnsafeAddrOfPinnedArrayElement(rglpszDestTitles, 0),
                        lpulDestComps = Marshal.UnsafeAddrOfPinnedArrayElement(rgulDestComps, 0),
                        lpContRestriction = IntPtr.Zero, lpHierRestriction = IntPtr.Zero
                    };
            

            
        }

        /// <summary>
        /// Entry point. It clears SelectedRecipients, then reads the host version again at call
        /// time: 12 and up go to the late-bound select-names dialog, anything lower to the raw MAPI
        /// dialog. result starts false and only the chosen path can set it true. Exceptions are
        /// logged here and not rethrown.
        /// </summary>
        public void ShowRecipientsDailog(List<adxRecipient> addreses, string sCaption, IList<RecipientButtonCaption> buttonCaptions, out bool result)
        {
            result = false;
            try
            {
                SelectedRecipients.Clear();
                if (AddinManager.Getinstance().Module.HostMajorVersion >= 12)
                {
                    showRecipientsDailog12(addreses, sCaption, buttonCaptions, out result);
                }
                else
                {
                    showRecipientsDailogAdw10(addreses, sCaption, buttonCaptions, out result);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("adxAddressBook.ShowRecipientsDailog", ex);
            }
        }

        /// <summary>
        /// Looks through the session's address lists for one flagged IsInitialAddressList. It
        /// returns list 1 only when no list carries that flag. It returns null when one does, when
        /// there are no lists, or when AddressLists is null. A returned list is not released here
        /// and becomes the caller's to release.
        /// </summary>
        private object getInitialAddressList(Microsoft.Office.Interop.Outlook.NameSpace ns)
        {
            Microsoft.Office.Interop.Outlook.AddressLists addrLists = null;
            Microsoft.Office.Interop.Outlook.AddressList addrList = null;
            bool notFound = true;
            try
            {
                addrLists = ns.AddressLists;
                if (addrLists == null)
                {
                    return null;
                }
                int count = addrLists.Count;
                // Outlook collections are 1-based, so n runs from 1 to Count inclusive.
                for (int n = 1; n <= count; n++)
                {
                    Microsoft.Office.Interop.Outlook.AddressList curAddrList = null;
                    try
                    {
                        // List 1 is kept in addrList outside the loop so it can serve as the
                        // return value. Later lists use curAddrList, which the inner finally
                        // releases on every pass.
                        if (n == 1)
                        {
                            addrList = addrLists[n];
                            if (addrList.IsInitialAddressList)
                            {
                                notFound = false;
                                break;
                            }
                        }
                        else
                        {
                        
                            curAddrList = addrLists[n];
                            if (curAddrList.IsInitialAddressList)
                            {
                                notFound = false;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception while reading one list is logged, and the loop moves on to
                        // the next list.
                        AddinManager.Logger.AddException("adxAddressBook.getInitialAddressList", ex);
                    }
                    finally
                    {
                        if (curAddrList != null)
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(curAddrList);
                        curAddrList = null;
                    }
                }
                // Example: with three lists and list 2 flagged, notFound is false, so null is
                // returned and list 1 is released in the finally. With no list flagged, list 1 is
                // returned.
                if (notFound)
                    return addrList;
                else 
                    return null;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("adxAddressBook.getInitialAddressList", ex);
            }
            finally
            {
                // List 1 is released here only when a flagged list was found. Otherwise it is the
                // return value and must stay alive.
                if (!notFound)
                {
                    if (addrList != null) ObroVik.AddIns.Common.adxUtils.ReleaseComObject(addrList);
                    addrList = null;
                }
                if (addrLists != null) ObroVik.AddIns.Common.adxUtils.ReleaseComObject(addrLists);
                addrLists = null;
            }
            return null;
        }

        /// <summary>
        /// Drives Outlook's SelectNamesDialog through reflection. It sets the selector labels,
        /// caption and selector count, preloads the given recipients on their selectors, sets an
        /// initial address list when getInitialAddressList yields one, and shows the dialog. If
        /// Display returns true, each resolved recipient on a valid selector becomes an
        /// adxRecipient in SelectedRecipients. The selector position is mapped back to its
        /// caption's RecipientType. COM objects are released along the way, the session included.
        /// Any exception ends the run and is logged.
        /// </summary>
        private void showRecipientsDailog12(List<adxRecipient> recipients,
            string sCaption, IList<RecipientButtonCaption> buttonCaptions, out bool result)
        {
            result = false;
            try
            {
                AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "BEGIN"));
                object initialAddressList = null;

                Microsoft.Office.Interop.Outlook.NameSpace ns = AddinManager.Getinstance().olApp.Session;

                if (ns != null)
                {
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "ns != null"));
                    // The dialog is reached by late binding from the NameSpace, so it is typed
                    // only as object and every later member goes through InvokeMember.
                    var dialog = ns.GetType().InvokeMember("GetSelectNamesDialog", System.Reflection.BindingFlags.InvokeMethod,
                                    null, ns, null);
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Get dialog"));
                    // Caption i goes to the i-th label property, so at most three captions fit. A
                    // fourth would index past this array, throw, and end the run through the outer
                    // catch.
                    string[] selectorButtonNames = new string[] { "ToLabel", "CcLabel", "BccLabel" };
                    for (int i = 0; i < buttonCaptions.Count; i++)
                    {
                        dialog.GetType().InvokeMember(selectorButtonNames[i],
                            System.Reflection.BindingFlags.SetProperty, null, dialog,
                            new object[] { buttonCaptions[i].Caption } );
                    }
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Get selectorButtonNames"));
                            
                             

                    dialog.GetType().InvokeMember("Caption",
                        System.Reflection.BindingFlags.SetProperty, null, dialog,
                        new object[] { sCaption });
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Set Caption"));
                    

                    // The number of visible selectors follows the caption list; a two-item list
                    // shows two selectors.
                    dialog.GetType().InvokeMember("NumberOfRecipientSelectors",
                        System.Reflection.BindingFlags.SetProperty, null, dialog,
                        new object[] { buttonCaptions.Count });
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Set NumberOfRecipientSelectors"));

                    if (recipients.Count > 0)
                    {
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "recipients.Count = " + recipients.Count.ToString()));
                        Microsoft.Office.Interop.Outlook.Recipients prev =
                            (Microsoft.Office.Interop.Outlook.Recipients)dialog.GetType().InvokeMember("Recipients",
                            System.Reflection.BindingFlags.GetProperty, null, dialog, null);
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Get Recipients -> begin")); 
                        foreach(var addr in recipients)
                        {
                            AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Recipient -> " + addr.OneOffAddress));  
                            // Each preset recipient is added by its OneOffAddress text, and is
                            // resolved only after its type is set.
                            Microsoft.Office.Interop.Outlook.Recipient dialogRecipient = prev.Add(addr.OneOffAddress);
                            AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Add Recipient -> " + addr.OneOffAddress));
                            // The dialog's Type is the 1-based selector position, not the MAPI
                            // type. With CcBccCaptions, a recipient of type 3 matches index 1 and
                            // gets Type 2, the selector labelled BCC. A type that matches no
                            // caption keeps 0.
                            int buttonRecipientType = 0;
                            for(int i = 0; i < buttonCaptions.Count; i++)
                            {
                                if (buttonCaptions[i].RecipientType == addr.RecipientType)
                                { 
                                    buttonRecipientType = i + 1;
                                    break;
                                }
                            }
                            AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Get RecipientType -> " + addr.OneOffAddress)); 
                            dialogRecipient.Type = buttonRecipientType;
                            AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Set RecipientType -> " + addr.OneOffAddress));
                            dialogRecipient.Resolve();
                            AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "!dialogRecipient.Resolve() -> " + addr.OneOffAddress)); 
                            // Each recipient wrapper is released as soon as it is set up, while
                            // prev lives until all presets are added.
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(dialogRecipient);
                            dialogRecipient = null;
                        }
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Get Recipients -> end"));
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(prev);
                        prev = null;
                    }
                    else
                    {
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "recipients.Count == 0"));   
                    }

                    // A list returned here is set on the dialog and released after the dialog
                    // closes.
                    initialAddressList = getInitialAddressList(ns);
                    if (initialAddressList != null)
                    {
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Set initial address list"));
                        dialog.GetType().InvokeMember("InitialAddressList",
                            System.Reflection.BindingFlags.SetProperty, null, dialog,
                            new object[] { initialAddressList });
                    }
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Display"));
                    // Errors from Display are swallowed, so result stays false and nothing is read
                    // back.
                    try
                    {
                        result = Convert.ToBoolean(dialog.GetType().InvokeMember("Display",
                            System.Reflection.BindingFlags.InvokeMethod, null, dialog, null));
                    }catch(Exception)
                    {

                    }
                    AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Display _ 1"));
                    // The dialog's recipients are read back only when Display reported true.
                    if (result)
                    {
                        Microsoft.Office.Interop.Outlook.Recipients recipientsAfter =
                            (Microsoft.Office.Interop.Outlook.Recipients)dialog.GetType().InvokeMember("Recipients",
                            System.Reflection.BindingFlags.GetProperty, null, dialog, null);
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Display get Recipients"));  
                        // ResolveAll runs first so each entry's Resolved flag and AddressEntry
                        // reflect the final state. Unresolved entries are skipped below but still
                        // released.
                        recipientsAfter.ResolveAll();
                        AddinManager.Logger.AddMessage(String.Format("###Message -> ShowRecipientsDailog12: {0}", "Display ResolveAll()")); 
                        for (int i = 1; i <= recipientsAfter.Count; i++)
                        {
                            Microsoft.Office.Interop.Outlook.Recipient rec = recipientsAfter[i];
                            
                            if (rec.Resolved)
                            {
                                Microsoft.Office.Interop.Outlook.AddressEntry addrEntry = rec.AddressEntry;
                                // Entries with no address entry, or with a Type outside 1 to
                                // Count, are skipped. This keeps the caption lookup below in
                                // range.
                                if (addrEntry != null && rec.Type >= 1 && rec.Type <= buttonCaptions.Count)
                                {
                                    adxRecipient resultRecipient = new adxRecipient();
                                    // SourceAddressLine and EMailAddress both take rec.Address;
                                    // the SMTP form is derived separately by GetSMTPAddress.
                                    resultRecipient.SourceAddressLine = rec.Address;
                                    resultRecipient.EMailAddress = rec.Address;
                                    resultRecipient.DisplayName = rec.Name;
                                    resultRecipient.AddressType = addrEntry.Type;
                                    // This is the reverse of the preset mapping. Type 2 reads
                                    // buttonCaptions[1], so with CcBccCaptions the pick is stored
                                    // as MAPI type 3.
                                    int buttonIndex = rec.Type;
                                    resultRecipient.RecipientType = buttonCaptions[buttonIndex - 1].RecipientType;
                                    resultRecipient.DisplayType = (uint)rec.DisplayType;
                                    resultRecipient.SMTPAddress = GetSMTPAddress(addrEntry);
                                    SelectedRecipients.Add(resultRecipient);
                                }
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(addrEntry);
                                addrEntry = null;
                            }
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(rec);
                            rec = null;
                        }
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(recipientsAfter);
                        recipientsAfter = null;
                    }
                    // Release order is the initial address list, the dialog, then the session
                    // object taken from the application.
                    if (initialAddressList != null)
                    {
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(initialAddressList);
                    }
                    initialAddressList = null;
                    if (dialog != null)
                    {
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(dialog);
                    }
                    dialog = null;
                    if (ns != null)
                    {
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(ns);
                    }
                    ns = null;
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("adxAddressBook.ShowRecipientsDailog12", ex);
            }
            AddinManager.Logger.AddMessage("###Message -> ShowRecipientsDailog12: END");  
        }


        /// <summary>
        /// Returns an SMTP address for an Outlook address entry. SMTP entries give their Address
        /// directly. EX entries first try the Exchange user's PrimarySmtpAddress for local or
        /// remote Exchange users. If that is null or empty, they read a MAPI property through the
        /// PropertyAccessor. Any other type, and a failed property read, return an empty string.
        /// The entry must not be null, since its Type is read first.
        /// </summary>
        public static string GetSMTPAddress(Microsoft.Office.Interop.Outlook.AddressEntry addressEntry)
        {
            string type = addressEntry.Type;
            if (type.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase))
            {
                return addressEntry.Address;
            }
            if (type.Equals("EX", StringComparison.InvariantCultureIgnoreCase))
            {
                string str = null;
                // Only these two user types are asked for an Exchange user. Other EX entries go
                // straight to the property read.
                if (addressEntry.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry ||
                    addressEntry.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                {
                    Microsoft.Office.Interop.Outlook.ExchangeUser exchangeUser = null;
                    try
                    {
                        exchangeUser = addressEntry.GetExchangeUser();
                        if (exchangeUser != null)
                        {
                            str = exchangeUser.PrimarySmtpAddress;
                        }
                    }
                    finally
                    {
                        // The Exchange user is released even when reading its address throws. Such
                        // an exception is not caught in this method and reaches the caller.
                        if (exchangeUser != null)
                        {
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(exchangeUser);
                        }
                        exchangeUser = null;
                    }
                }
                if (string.IsNullOrEmpty(str))
                {
                    object propertyAccessor = null;
                    try
                    {
                        // PropertyAccessor and GetProperty are reached by late binding with the
                        // property's schema name, and the result is cast to string.
                        propertyAccessor = addressEntry.GetType().InvokeMember("PropertyAccessor", System.Reflection.BindingFlags.GetProperty, null, addressEntry, null);
                        str = (string)propertyAccessor.GetType().InvokeMember("GetProperty", System.Reflection.BindingFlags.InvokeMethod, null, propertyAccessor, new object[] { "http://schemas.microsoft.com/mapi/proptag/0x39FE001E" });
                    }
                    catch (Exception)
                    {
                        // Any failure in that read, including a value that is not a string, yields
                        // an empty string instead of an exception.
                        return string.Empty;
                    }
                    finally
                    {
                        if (propertyAccessor != null)
                        {
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(propertyAccessor);
                        }
                        propertyAccessor = null;
                    }
                }
                return str;
            }
            return string.Empty;
        }

        /// <summary>
        /// Older-host path over raw MAPI. It initializes MAPI, logs on, opens the address book, and
        /// preloads an ADRLIST built by setlpAddressList. It then shows IAddrBook.Address with an
        /// ADRPARM and parses the returned list into SelectedRecipients through getAddressData.
        /// Afterwards it fills SMTPAddress for each pick. Every exception is swallowed, so result
        /// is true only when Address returned zero and getAddressData finished.
        /// </summary>
        private void showRecipientsDailogAdw10(List<adxRecipient> addresses,
            string sCaption, IList<RecipientButtonCaption> buttonCaptions, out bool result)
        {
            result = false;
            int RecipientSelectors = buttonCaptions.Count;
            IntPtr pSession = IntPtr.Zero;
            try
            {
                // A zero result means MAPI started. Any other value skips the whole dialog and
                // result stays false.
                if (MAPI.MAPIInitialize(IntPtr.Zero) == 0)
                {
                    // The logon's return value is not checked; only a non-zero session pointer
                    // lets the code go on.
                    MAPI.MAPILogonEx(0, null, null, 0, out pSession);
                    if (pSession != IntPtr.Zero)
                    {
                        object pSessionObject = null;
                        try
                        {
                            try
                            {
                                // The raw session pointer is wrapped in a runtime callable
                                // wrapper, released in the inner finally. pSession itself is
                                // released in the outer finally.
                                pSessionObject = Marshal.GetObjectForIUnknown(pSession);
                                IMAPISession mapiSession = pSessionObject as IMAPISession;

                                if (mapiSession != null)
                                {
                                    IntPtr pAdrBook = IntPtr.Zero;
                                    // pAdrBook carries a reference from OpenAddressBook that this
                                    // method drops after the SMTP pass.
                                    mapiSession.OpenAddressBook(0, IntPtr.Zero, 1, out pAdrBook);
                                    if (pAdrBook != IntPtr.Zero)
                                    {
                                        IntPtr addrBookPtr = pAdrBook;
                                        try
                                        {
                                            object pAdrPtrObject = null;
                                            pAdrPtrObject = Marshal.GetObjectForIUnknown(addrBookPtr);
                                            IAddrBook adrBook = pAdrPtrObject as IAddrBook;
                                            if (adrBook != null)
                                            {
                                                IntPtr lpAddressList = IntPtr.Zero;
                                                if (addresses != null)
                                                {
                                                    // With null addresses no list is built and
                                                    // lpAddressList stays zero. setlpAddressList also
                                                    // returns zero when its final resolve fails, and the
                                                    // dialog then opens without presets.
                                                    lpAddressList = setlpAddressList(addresses, addrBookPtr);

                                                }
                                                // There is one title and one destination component
                                                // per selector, in caption order. The component is
                                                // the caption's MAPI recipient type.
                                                IntPtr[] destTitles = new IntPtr[RecipientSelectors];
                                                uint[] destCompls = new uint[RecipientSelectors];

                                                for (int i = 0; i < buttonCaptions.Count; i++)
                                                {
                                                    destTitles[i] = Marshal.StringToHGlobalAnsi(buttonCaptions[i].Caption);
                                                    destCompls[i] = buttonCaptions[i].RecipientType;
                                                }

                                                // Both arrays are pinned before adrParm takes their
                                                // addresses, and stay pinned until the finally,
                                                // after Address has returned.
                                                GCHandle destTitlesHandle = GCHandle.Alloc(destTitles, GCHandleType.Pinned);
                                                GCHandle destComplsHandle = GCHandle.Alloc(destCompls, GCHandleType.Pinned);
                                                ADRPARM adrParm = this.adrParm(sCaption, destTitles, destCompls, RecipientSelectors);

                                                uint uNumRes = 0;
                                                IntPtr addrParmPointer = IntPtr.Zero;

                                                try
                                                {
                                                    // The structure is copied to unmanaged memory
                                                    // because Address takes it by pointer. That copy is
                                                    // freed in the finally.
                                                    addrParmPointer = Marshal.AllocHGlobal(Marshal.SizeOf(adrParm));
                                                    Marshal.StructureToPtr(adrParm, addrParmPointer, true);
                                                    {
                                                        try
                                                        {
                                                            {


                                                                // lpAddressList holds the preset list when Address
                                                                // is called and receives the list the dialog
                                                                // returns. Only a zero result leads to parsing and
                                                                // result true.
                                                                if (adrBook.Address(out uNumRes, addrParmPointer, out lpAddressList) == 0)
                                                                {
                                                                    getAddressData(lpAddressList);
                                                                    result = true;
                                                                }
                                                                else
                                                                {
                                                                    result = false;
                                                                }
                                                            }

                                                        }
                                                        catch (ArithmeticException e)
                                                        {
                                                            string err = e.ToString();
                                                        }
                                                    }
                                                }
                                                catch { }
                                                finally
                                                {
                                                    // Cleanup runs whether Address succeeded, failed or
                                                    // threw: both arrays are unpinned, and the caption,
                                                    // the structure copy and every title string are
                                                    // freed.
                                                    destTitlesHandle.Free();
                                                    destComplsHandle.Free();
                                                    if (adrParm.lpszCaption != IntPtr.Zero)
                                                    {
                                                        Marshal.FreeHGlobal(adrParm.lpszCaption);
                                                    }
                                                    if (addrParmPointer != IntPtr.Zero)
                                                    {
                                                        Marshal.FreeHGlobal(addrParmPointer);
                                                    }
                                                    if (destTitles.Length != 0)
                                                    {
                                                        for (int i = 0; i < destTitles.Length; i++)
                                                        {
                                                            if (destTitles[i] != IntPtr.Zero)
                                                            {
                                                                Marshal.FreeHGlobal(destTitles[i]);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }

                                        // SMTP picks copy EMailAddress into SMTPAddress, and EX
                                        // picks are looked up in the address book. Any other type
                                        // keeps the SMTPAddress it had.
                                        for (int i = 0; i < SelectedRecipients.Count; i++)
                                        {
                                            if (SelectedRecipients[i].AddressType.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                var selectedRecipient = SelectedRecipients[i];
                                                selectedRecipient.SMTPAddress = selectedRecipient.EMailAddress;
                                                SelectedRecipients[i] = selectedRecipient;
                                            }
                                            else if (SelectedRecipients[i].AddressType.Equals("EX", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                var selectedRecipient = SelectedRecipients[i];
                                                // getSMTPAddress10 releases the pointer it is given,
                                                // so a reference is added before each call to keep
                                                // the book's count balanced.
                                                Marshal.AddRef(pAdrBook);
                                                selectedRecipient.SMTPAddress = getSMTPAddress10(SelectedRecipients[i].EMailAddress, pAdrBook);
                                                SelectedRecipients[i] = selectedRecipient;
                                            }
                                        }
                                        // Drops the reference that came with the book from
                                        // OpenAddressBook.
                                        Marshal.Release(pAdrBook);
                                    }
                                }
                            }
                            catch { }
                        }
                        finally
                        {
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(pSessionObject);
                        }
                    }
                }
                
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // The session reference from MAPILogonEx is released here on every exit path,
                // including the early return.
                if (pSession != IntPtr.Zero)
                {
                    Marshal.Release(pSession);
                }
            }
            
        }

        /// <summary>
        /// Parses an ADRLIST returned by Address into adxRecipient values appended to
        /// SelectedRecipients. For each entry it scans the property array and keeps the ANSI and
        /// Unicode variants of display name, e-mail address and address type apart, plus the
        /// recipient and display types. The Unicode variant wins when it is not empty. The entry ID
        /// and any unlisted tag are ignored. A zero pointer or an empty list adds nothing.
        /// </summary>
        private void getAddressData(IntPtr lppAdrList)
        {
            
            if (lppAdrList != IntPtr.Zero)
            {
                ADRLIST adrList = (ADRLIST)Marshal.PtrToStructure(lppAdrList, typeof(ADRLIST));
                if (adrList.cEntries > 0)
                {
                    // The list starts with a 4-byte entry count, so entry i sits at start + 4 + i
                    // times the ADRENTRY size. If ADRENTRY measures 12 bytes, entry 2 starts at
                    // byte 28. Addresses are computed through ToInt32, so this arithmetic works on
                    // 32-bit pointer values.
                    IntPtr firstEntryAdr = new IntPtr(lppAdrList.ToInt32() + 4);

                    int iLength = Marshal.SizeOf(typeof(ADRENTRY));
                    SPropValue props = new SPropValue();
                    int iPropsLength = Marshal.SizeOf(typeof(SPropValue));
                    for (int i = 0; i < adrList.cEntries; i++)
                    {
                        // All six strings start empty, so an entry that lacks a tag yields empty
                        // text rather than null.
                        string strEmailA = string.Empty;
                        string strEmailW = string.Empty;
                        string strDisplayNameA = string.Empty;
                        string strDisplayNameW = string.Empty;
                        string strAddrTypeA = string.Empty;
                        string strAddrTypeW = string.Empty;
                        uint recipientType = 0;
                        uint displayType = 0;
                        ADRENTRY adrEntry = (ADRENTRY)Marshal.PtrToStructure(
                            new IntPtr(firstEntryAdr.ToInt32() + iLength * i), typeof(ADRENTRY));
                        adxRecipient addr = new adxRecipient();

                        for (int j = 0; j < adrEntry.cValues; j++)
                        {
                            

                            // Property j is read at rgPropVals plus j times the marshalled
                            // SPropValue size.
                            props = (SPropValue)Marshal.PtrToStructure(new IntPtr(
                                adrEntry.rgPropVals.ToInt32() + iPropsLength * j), typeof(SPropValue));
                            switch (props.ulPropTag)
                            {
                                case CONSTANTS.PR_ENTRYID:
                                    
                                    break;
                                case CONSTANTS.PR_DISPLAY_NAME_A:
                                    strDisplayNameA = props.lpszA;
                                    break;
                                case CONSTANTS.PR_DISPLAY_NAME_W:
                                    strDisplayNameW = props.lpszW;
                                    break;
                                case CONSTANTS.PR_EMAIL_ADDRESS_A:
                                    strEmailA = props.lpszA;
                                    break;
                                case CONSTANTS.PR_EMAIL_ADDRESS_W:
                                    strEmailW = props.lpszW;
                                    break;
                                case CONSTANTS.PR_RECIPIENT_TYPE:
                                    recipientType = props.ul;
                                    break;
                                case CONSTANTS.PR_ADDRTYPE_A:
                                    strAddrTypeA = props.lpszA;
                                    break;
                                case CONSTANTS.PR_ADDRTYPE_W:
                                    strAddrTypeW = props.lpszW;
                                    break;
                                case CONSTANTS.PR_DISPLAY_TYPE:
                                    displayType = props.ul;
                                    break;
                            }
                        }
                        // Example: an entry with an empty Unicode name and a set ANSI name keeps
                        // the ANSI name. If neither tag is present, the name stays empty.
                        addr.DisplayName = !string.IsNullOrEmpty(strDisplayNameW) ? strDisplayNameW : strDisplayNameA;
                        addr.EMailAddress = !string.IsNullOrEmpty(strEmailW) ? strEmailW : strEmailA;
                        addr.AddressType = !string.IsNullOrEmpty(strAddrTypeW) ? strAddrTypeW : strAddrTypeA;
                        addr.DisplayType = displayType;
                        addr.RecipientType = recipientType;
                        SelectedRecipients.Add(addr);
                    }
                }
            }

            
        }

        /// <summary>
        /// Builds an unresolved entry with five properties. The value block comes from MAPI's allocator,
        /// as ResolveName frees and replaces it; the caller owns it and the string allocations.
        /// </summary>
        private ADRENTRY addrEntryOneOffAddress(adxRecipient recipient)
        {
            ADRENTRY addrEntry = new ADRENTRY();
            int iPropValLength = Marshal.SizeOf(typeof(SPropValue));
            IntPtr pPropVal = new IntPtr();
            // The block has room for five property values plus 8 spare bytes, and the values are
            // written at 16-byte steps from its start.
            MAPIAllocateBuffer((uint)(iPropValLength * 5 + 8), out pPropVal);

            IntPtr pTmp = new IntPtr();
            addrEntry.ulReserved = 0;
            addrEntry.cValues = 5;
            addrEntry.rgPropVals = pPropVal;

            SPropValue props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_EMAIL_ADDRESS_A;
            props.ptr = Marshal.StringToHGlobalAnsi(recipient.EMailAddress);
            // Values go in this order: e-mail address, display name, address type, display type,
            // recipient type. String values point to memory from StringToHGlobalAnsi.
            pTmp = pPropVal;
            Marshal.StructureToPtr(props, pTmp, true);


            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_DISPLAY_NAME_A;
            props.ptr = Marshal.StringToHGlobalAnsi(recipient.OneOffAddress);
            // Each value takes 16 bytes, so the five land at offsets 0, 16, 32, 48 and 64.
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);


            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_ADDRTYPE_A;
            props.ptr = Marshal.StringToHGlobalAnsi(recipient.AddressType);
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);


            // Display type and recipient type go into the numeric field instead of a string
            // pointer.
            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_DISPLAY_TYPE;
            props.ul = recipient.DisplayType;
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);

            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_RECIPIENT_TYPE;
            props.ul = recipient.RecipientType;
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);

            return addrEntry;
        }

        /// <summary>
        /// Builds a five-property entry for an address-book resolve, laid out like
        /// addrEntryOneOffAddress but with DisplayName in the display-name slot. The value block
        /// comes from MAPIAllocateBuffer and the strings from StringToHGlobalAnsi; the caller owns
        /// both.
        /// </summary>
        private ADRENTRY addrEntryAddress(adxRecipient recipient)
        {
            ADRENTRY addrEntry = new ADRENTRY();
            int iPropValLength = Marshal.SizeOf(typeof(SPropValue));
            IntPtr pPropVal = new IntPtr();
            // Same sizing as the one-off builder: five values at 16-byte steps plus 8 spare bytes.
            MAPIAllocateBuffer((uint)(iPropValLength * 5 + 8), out pPropVal);

            IntPtr pTmp = new IntPtr();
            addrEntry.ulReserved = 0;
            addrEntry.cValues = 5;
            addrEntry.rgPropVals = pPropVal;

            SPropValue props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_EMAIL_ADDRESS_A;
            props.ptr = Marshal.StringToHGlobalAnsi(recipient.EMailAddress);
            pTmp = pPropVal;
            Marshal.StructureToPtr(props, pTmp, true);


            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_DISPLAY_NAME_A;
            props.ptr = Marshal.StringToHGlobalAnsi(recipient.DisplayName);
            pTmp = new IntPtr( pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);


            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_ADDRTYPE_A;
            props.ptr = Marshal.StringToHGlobalAnsi(recipient.AddressType);
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);

            
            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_DISPLAY_TYPE;
            props.ul = recipient.DisplayType;
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);

            props = new SPropValue();
            props.ulPropTag = CONSTANTS.PR_RECIPIENT_TYPE;
            props.ul = recipient.RecipientType;
            pTmp = new IntPtr(pTmp.ToInt32() + 16);
            Marshal.StructureToPtr(props, pTmp, true);

            return addrEntry;
        }
        
        /// <summary>
        /// Turns the recipient list into a MAPI ADRLIST for presetting the dialog. Each recipient
        /// is first resolved alone in a one-entry list. A resolved entry moves into the combined
        /// list, and a failure puts a one-off entry in its slot instead. The combined list is then
        /// resolved as a whole and returned only on success, otherwise zero. The write pointer
        /// advances on both outcomes, so the list has one filled slot per recipient.
        /// </summary>
        private IntPtr setlpAddressList(List<adxRecipient> addreses, IntPtr addrBookPtr)
        {
            object addrBookObject = Marshal.GetObjectForIUnknown( addrBookPtr );
            IAddrBook adrBook = addrBookObject as IAddrBook;
            if (addreses != null)
            {
                int count = addreses.Count;

                int iLength = Marshal.SizeOf(typeof(ADRENTRY));
                IntPtr pADRENTRY;
                // One MAPI buffer holds the 4-byte count followed by count entries; for example,
                // three recipients need 4 + 3 times the ADRENTRY size.
                MAPIAllocateBuffer((uint)(4 + iLength * count), out pADRENTRY);
                // The count is written up front, and slots are filled in order as nextEntryPointer
                // moves.
                Marshal.WriteInt32(pADRENTRY, count);
                IntPtr nextEntryPointer = new IntPtr(pADRENTRY.ToInt32() + 4);
                for (int i = 0; i < count; i++)
                {
                    ADRENTRY addrEntry = addrEntryAddress(addreses[i]);
                    IntPtr adrListPtr;
                    // Each recipient gets its own one-entry list, so a name that fails to resolve
                    // affects only its own slot.
                    MAPIAllocateBuffer((uint)(4 + iLength), out adrListPtr);
                    Marshal.WriteInt32(adrListPtr, 1);//адрес арр(1)                    
                    IntPtr adrListEntryPtr = new IntPtr(adrListPtr.ToInt32() + 4);
                    Marshal.StructureToPtr(addrEntry, adrListEntryPtr, true);
                    try
                    {
                        if (adrBook.ResolveName(0, 0, null, adrListPtr) == 0)
                        {
                            // ResolveName has freed the entry's values and put the resolved ones in
                            // the one-entry list; those move to the combined list.
                            addrEntry = (ADRENTRY)Marshal.PtrToStructure(adrListEntryPtr, typeof(ADRENTRY));
                            Marshal.StructureToPtr(addrEntry, nextEntryPointer, true);
                            nextEntryPointer = new IntPtr(nextEntryPointer.ToInt32() + Marshal.SizeOf(typeof(ADRENTRY)));
                            if (adrListPtr != IntPtr.Zero)
                            {
                                // Only the one-entry list shell is freed on success. The resolved
                                // values it pointed to now belong to the combined list.
                                MAPIFreeBuffer(adrListPtr);
                            }
                        }
                        else
                        {
                            // A non-zero result is turned into an exception, so both kinds of
                            // failure go through the same cleanup and fallback in the catch.
                            throw new COMException("ResolveName failed");
                        }
                    }
                    catch
                    {
                        if (adrListPtr != IntPtr.Zero)
                        {
                            MAPIFreeBuffer(adrListPtr);
                        }

                        // After a failed resolve, addrEntry still holds the locally built entry,
                        // since it is reread from the one-entry list only on success. This
                        // therefore frees the block this method allocated.
                        if (addrEntry.rgPropVals != IntPtr.Zero)
                        {
                            MAPIFreeBuffer(addrEntry.rgPropVals);
                        }
                        // When the single resolve fails, a one-off entry is built instead. It
                        // uses OneOffAddress as the display name, so the recipient can still be
                        // shown.
                        addrEntry = addrEntryOneOffAddress(addreses[i]);
                        // The fallback entry fills the same slot a resolved entry would have
                        // taken.
                        Marshal.StructureToPtr(addrEntry, nextEntryPointer, true);
                        IntPtr p = new IntPtr(nextEntryPointer.ToInt32() + Marshal.SizeOf(typeof(ADRENTRY)));
                        nextEntryPointer = p;
                    }
                }              
                try
                {
                    // The second resolve covers every slot, resolved and one-off alike. Only a
                    // zero result returns the list; any other result or an exception yields zero.
                    if (adrBook.ResolveName(0, 0, null, pADRENTRY) == 0)
                    {
                        return pADRENTRY;
                    }
                    else
                    {
                        return IntPtr.Zero;    
                    }
                }
                catch
                {
                    return IntPtr.Zero; 
                }
            }
            else
            {
                return IntPtr.Zero;
            }
            
            
        }
       
        /// <summary>
        /// Looks up an SMTP address for an Exchange address through raw MAPI. It builds a one-entry
        /// ADRLIST by hand whose only property is the address as an ANSI display name, and resolves
        /// it. It then opens the entry by the returned entry ID and scans a property, given by
        /// numeric tag, for a value starting with "SMTP:". It consumes one reference on
        /// addrBookPtr, which is why the caller adds one first. It returns empty when the book
        /// cannot be wrapped or the resolve fails.
        /// </summary>
        private string getSMTPAddress10(string address, IntPtr addrBookPtr)
        {
            object addrBookObject = null;
            string result = string.Empty;
            try
            {
                addrBookObject = Marshal.GetObjectForIUnknown(addrBookPtr);
                IAddrBook adrBook = addrBookObject as IAddrBook;
                if (adrBook != null)
                {
                    IntPtr pstrAddr = IntPtr.Zero;
                    IntPtr sPropValPtr;
                    IntPtr lPropArrayPtr;
                    // Two 16-byte MAPI buffers are allocated: one for a single SPropValue and one
                    // for an ADRLIST with one entry.
                    MAPIAllocateBuffer(16, out sPropValPtr);
                    MAPIAllocateBuffer(16, out lPropArrayPtr);
                    // SPropValue layout as written: the tag at offset 0, a zero pad at 4, and the
                    // string pointer in the 8-byte value slot at 8.
                    Marshal.WriteInt32(sPropValPtr, (int)CONSTANTS.PR_DISPLAY_NAME_A);
                    Marshal.WriteInt32(new IntPtr(sPropValPtr.ToInt32() + 4), 0);
                    pstrAddr = Marshal.StringToHGlobalAnsi(address);
                    Marshal.WriteInt64(new IntPtr(sPropValPtr.ToInt32() + 8), pstrAddr.ToInt32());
                    // ADRLIST layout as written: entry count 1 at offset 0, then the entry's
                    // reserved word at 4, its value count 1 at 8 and its value pointer at 12.
                    Marshal.WriteInt32(lPropArrayPtr, 1);
                    Marshal.WriteInt32(new IntPtr(lPropArrayPtr.ToInt32() + 4), 0);
                    Marshal.WriteInt32(new IntPtr(lPropArrayPtr.ToInt32() + 8), 1);
                    Marshal.WriteInt32(new IntPtr(lPropArrayPtr.ToInt32() + 12), sPropValPtr.ToInt32());
                    try
                    {
                        // After a zero result, the value count and value pointer are read back
                        // from offsets 8 and 12 rather than reused, since the resolve may replace
                        // them.
                        if (adrBook.ResolveName(0, 8, null, lPropArrayPtr) == 0)
                        {
                            SPropValue spv = new SPropValue();

                            int count = Marshal.ReadInt32(new IntPtr(lPropArrayPtr.ToInt32() + 8));
                            IntPtr PropVal = new IntPtr(Marshal.ReadInt32(new IntPtr(lPropArrayPtr.ToInt32() + 12)));
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    IntPtr pPropVal = IntPtr.Zero;
                                    IntPtr mailuserObj = IntPtr.Zero;
                                    try
                                    {
                                        // Each returned value is read at a 16-byte stride from the
                                        // value pointer.
                                        spv = (SPropValue)Marshal.PtrToStructure(
                                            new IntPtr(PropVal.ToInt32() + 16 * i),
                                            typeof(SPropValue));
                                        if (spv.ulPropTag == CONSTANTS.PR_ENTRYID)
                                        {
                                            uint lpulObjType = 0;
                                            // For the entry ID, the 8-byte value holds a byte
                                            // count in its low 32 bits and a pointer in its high
                                            // 32 bits. A low half of 40 gives OpenEntry 40 bytes
                                            // at the address in the high half.
                                            uint cbEntryID = (uint)(spv.Value & 0xFFFFFFFF);
                                            IntPtr entryID = new IntPtr((int)(spv.Value >> 32));
                                            int openEntryResult = adrBook.OpenEntry(cbEntryID, entryID, IntPtr.Zero, 0, out lpulObjType, out mailuserObj);
                                            // The entry must open and the property must be read
                                            // before any address is taken. pPropVal and
                                            // mailuserObj are freed in the finally either way, and
                                            // errors for one value are swallowed so the loop goes
                                            // on.
                                            if ((openEntryResult == 0) && (MAPI.HrGetOneProp(mailuserObj, 2148470814u, out pPropVal) == 0))
                                            {
                                                IntPtr proxyAddressArray = IntPtr.Zero;
                                                SPropValue proxyAddressesProp = (SPropValue)Marshal.PtrToStructure(pPropVal, typeof(SPropValue));
                                                // The property value is split the same way, with a
                                                // count in the low half and an array pointer in the
                                                // high half. Each element is a 4-byte pointer to an
                                                // ANSI string.
                                                int cValues = (int)(proxyAddressesProp.Value & 0xFFFFFFFF); proxyAddressArray = new IntPtr((int)(proxyAddressesProp.Value >> 32));
                                                for (int ii = 0; ii < cValues; ii++)
                                                {
                                                    result = Marshal.PtrToStringAnsi(new IntPtr(Marshal.ReadInt32(new IntPtr(proxyAddressArray.ToInt32() + 4 * ii))));
                                                    // Only an upper-case "SMTP:" prefix at position 0
                                                    // matches. The five prefix characters are cut off,
                                                    // and the scan stops at the first match.
                                                    if (result.IndexOf("SMTP:") == 0)
                                                    {
                                                        result = result.Substring(5, result.Length - 5);
                                                        break;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    catch { }
                                    finally
                                    {
                                        if (pPropVal != IntPtr.Zero)
                                        {
                                            MAPIFreeBuffer(pPropVal);
                                        }
                                        if (mailuserObj != IntPtr.Zero)
                                        {
                                            Marshal.Release(mailuserObj);
                                        }
                                    }
                                }
                            } 
                        }
                    }
                    finally
                    {
                        if (pstrAddr != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(pstrAddr);
                        }
                        // The hand-built SPropValue block is freed here only while the list still
                        // points at it. Once the resolve has put a new value pointer in place,
                        // this block is not freed again here.
                        if (sPropValPtr != IntPtr.Zero && Marshal.ReadInt32(new IntPtr(lPropArrayPtr.ToInt32() + 12)) == sPropValPtr.ToInt32())
                        {
                            MAPIFreeBuffer(sPropValPtr);
                        }
                        if (lPropArrayPtr != IntPtr.Zero)
                        {
                            MAPIFreeBuffer(lPropArrayPtr);
                        }
                    }
                }
            }
            finally
            {
                // Releases the wrapper and the reference handed in by the caller before the result
                // string is returned.
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(addrBookObject);
                if (addrBookPtr != IntPtr.Zero)
                {
                    Marshal.Release(addrBookPtr);
                }
            }
            return result;
        }
    }
}
