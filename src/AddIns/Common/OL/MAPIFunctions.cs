/*
 * Reads single MAPI properties from COM objects and resolves a display name to an SMTP address by
 * working directly with unmanaged pointers and buffers. Each property reader takes an IUnknown
 * pointer for the object, fetches one property with HrGetOneProp and converts the returned
 * SPropValue. A finally block then frees the property buffer with MAPIFreeBuffer and releases the
 * pointer, so nothing is held if a step throws. GetSMTPAddress gets its address book from
 * GetAddrBook, which initializes MAPI, logs on and hands back a COM object that the caller must
 * release.
 */
using System;
using System.Runtime.InteropServices;

using MAPI;

namespace ObroVik.AddIns.Common.OL
{
    /// <summary>
    /// Has no state: every member is static, and each call acquires and frees its own MAPI
    /// resources.
    /// </summary>
    public class MAPIFunctions
    {
        /// <summary>
        /// Returns the body as an ANSI string, or an empty string when the property can't be read.
        /// The SPropValue's Value field is taken as a pointer to text inside the buffer that is
        /// freed in finally. PtrToStringAnsi copies that text out before the buffer goes away.
        /// </summary>
        public static string GetBody(Object oMAPIObject)
        {
            //Marshal MAPi object pointer
            IntPtr pUnkObject = IntPtr.Zero;
            string strText = String.Empty;
            IntPtr ipOneProps = IntPtr.Zero;
            try
            {
                // GetIUnknownForObject adds a reference, which the finally block balances with
                // Marshal.Release.
                pUnkObject = Marshal.GetIUnknownForObject(oMAPIObject);
                //0x1000001E = PR_BODY
                int result = MAPI.MAPI.HrGetOneProp(pUnkObject, 0x1000001E, out ipOneProps);
                // Any other HRESULT leaves strText empty, so a missing property is an ordinary
                // result and not an exception.
                if (result == MAPI.MAPI.S_OK)
                {
                    // true, we got the data
                    strText = Marshal.PtrToStringAnsi(new IntPtr(((MAPI.MAPI.SPropValue)Marshal.PtrToStructure(ipOneProps, typeof(MAPI.MAPI.SPropValue))).Value));
                }
            }
            finally
            {
                // Both pointers start as IntPtr.Zero, so cleanup is correct even when an earlier
                // step threw before they were set.
                if (ipOneProps != IntPtr.Zero)
                {
                    MAPI.MAPI.MAPIFreeBuffer(ipOneProps);
                }
                if (pUnkObject != IntPtr.Zero)
                {
                    Marshal.Release(pUnkObject);
                }
            }
            return strText;
        }

        /// <summary>
        /// Uses the same pattern as GetBody, but for the transport headers. A message without them
        /// yields an empty string.
        /// </summary>
        public static string GetTransportHeader(Object oMAPIObject)
        {
            //Marshal MAPi object pointer
            IntPtr pUnkObject = IntPtr.Zero;
            string strText = String.Empty;
            IntPtr ipOneProps = IntPtr.Zero;
            try
            {
                pUnkObject = Marshal.GetIUnknownForObject(oMAPIObject);
                //0x007D001E = PR_TRANSPORT_MESSAGE_HEADERS
                int result = MAPI.MAPI.HrGetOneProp(pUnkObject, 0x007D001E, out ipOneProps);
                if (result == MAPI.MAPI.S_OK)
                {
                    strText = Marshal.PtrToStringAnsi(new IntPtr(((MAPI.MAPI.SPropValue)Marshal.PtrToStructure(ipOneProps, typeof(MAPI.MAPI.SPropValue))).Value));
                }
            }
            finally
            {
                if (ipOneProps != IntPtr.Zero)
                {
                    MAPI.MAPI.MAPIFreeBuffer(ipOneProps);
                }
                if (pUnkObject != IntPtr.Zero)
                {
                    Marshal.Release(pUnkObject);
                }
            }
            return strText;
        }

        /// <summary>
        /// Reads a time property stored as a FILETIME. On success the result has UTC Kind. On
        /// failure it is DateTime.Now, which has local Kind.
        /// </summary>
        public static DateTime GetMapiTimeProperty(System.Object oMAPIObject)
        {
            //Marshal MAPi object pointer
            DateTime dt = System.DateTime.Now;
            IntPtr pUnkObject = IntPtr.Zero;
            IntPtr ipOneProps = IntPtr.Zero;
            try
            {
                pUnkObject = Marshal.GetIUnknownForObject(oMAPIObject);
                int result = MAPI.MAPI.HrGetOneProp(pUnkObject, 0x0E060040, out ipOneProps);
                if (result == MAPI.MAPI.S_OK)
                {
                    // The whole 64-bit Value is the FILETIME, a count of 100-nanosecond intervals,
                    // which FromFileTimeUtc converts directly.
                    dt = System.DateTime.FromFileTimeUtc(((MAPI.MAPI.SPropValue)Marshal.PtrToStructure(ipOneProps, typeof(MAPI.MAPI.SPropValue))).Value);
                }
            }
            finally
            {
                if (ipOneProps != IntPtr.Zero)
                {
                    MAPI.MAPI.MAPIFreeBuffer(ipOneProps);
                }
                if (pUnkObject != IntPtr.Zero)
                {
                    Marshal.Release(pUnkObject);
                }
            }
            return dt;
        }

        /// <summary>
        /// Resolves the name through the address book and opens the first resolved entry-ID
        /// property. It then scans that entry's proxy addresses for one starting with "SMTP:" and
        /// returns it without the prefix. The result is empty when there is no address book or
        /// nothing resolves. When no proxy address matches, the result is the last one read, prefix
        /// included.
        /// </summary>
        public static string GetSMTPAddress(string exchangeAddress)
        {
            string strSMTPAddress = String.Empty;
            MAPI.MAPI.IAddrBook iAddrBook = MAPIFunctions.GetAddrBook();
            if (iAddrBook != null)
            {
                try
                {
                    IntPtr ichDisplayName = IntPtr.Zero;
                    // Forms a one-entry address list in 16 bytes: entry count, a reserved zero,
                    // the property count and a pointer to the property array.
                    IntPtr ptrSRowSet = Marshal.AllocHGlobal(16);
                    // Forms one 16-byte SPropValue: the tag at offset 0, four bytes of padding at
                    // 4, and the value union at 8.
                    IntPtr ptrSRestriction = Marshal.AllocHGlobal(16);
                    //0x3001001E = PR_DISPLAY_NAME
                    Marshal.WriteInt32(ptrSRestriction, (int)MAPI.MAPI.CONSTANTS.PR_DISPLAY_NAME_A);
                    Marshal.WriteInt32(new System.IntPtr(ptrSRestriction.ToInt32() + 4), 0);
                    ichDisplayName = Marshal.StringToHGlobalAnsi(exchangeAddress);
                    // Puts the ANSI copy of the name into the value union as a string pointer.
                    Marshal.WriteInt64(new System.IntPtr(ptrSRestriction.ToInt32() + 8), ichDisplayName.ToInt32());
                    Marshal.WriteInt32(ptrSRowSet, 1);
                    Marshal.WriteInt32(new System.IntPtr(ptrSRowSet.ToInt32() + 4), 0);
                    Marshal.WriteInt32(new System.IntPtr(ptrSRowSet.ToInt32() + 8), 1);
                    // The entry's property array points at the restriction block, so both blocks
                    // must stay allocated until ResolveName returns.
                    Marshal.WriteInt32(new System.IntPtr(ptrSRowSet.ToInt32() + 12), ptrSRestriction.ToInt32());
                    try
                    {
                        // ResolveName rewrites the list in place. The property count at offset 8
                        // and the array pointer at offset 12 are read back below as its output.
                        if (iAddrBook.ResolveName(0, 8, null, ptrSRowSet) == MAPI.MAPI.S_OK)
                        {
                            MAPI.MAPI.SPropValue spropvalue;
                            spropvalue = new MAPI.MAPI.SPropValue();
                            // This is the property count of the single entry, written back by
                            // ResolveName.
                            int rowsetCount = Marshal.ReadInt32(new System.IntPtr(ptrSRowSet.ToInt32() + 8));
                            IntPtr pRows = new System.IntPtr(Marshal.ReadInt32(new System.IntPtr(ptrSRowSet.ToInt32() + 12)));
                            for (int i = 0; i < rowsetCount; i++)
                            {
                                // Each SPropValue is 16 bytes, so property i starts at pRows +
                                // 16*i. Property 2, for example, is at byte 32.
                                spropvalue = (MAPI.MAPI.SPropValue)Marshal.PtrToStructure(new System.IntPtr(pRows.ToInt32() + 16 * i), typeof(MAPI.MAPI.SPropValue));
                                if (spropvalue.ulPropTag == MAPI.MAPI.PR_ENTRYID)
                                {
                                    IntPtr pUnk = IntPtr.Zero;
                                    IntPtr ipOneProps = IntPtr.Zero;
                                    uint objType = 0;
                                    // For an entry ID the value union holds a binary blob: the low
                                    // 32 bits are the byte count and the high 32 bits point to the
                                    // bytes.
                                    uint cbEntryID = (uint)(spropvalue.Value & 0xFFFFFFFF);
                                    IntPtr lpEntryID = new System.IntPtr((int)(spropvalue.Value >> 32));
                                    // OpenEntry returns pUnk with a reference owned here, which
                                    // the inner finally releases.
                                    if (iAddrBook.OpenEntry(cbEntryID, lpEntryID, IntPtr.Zero, 0, out objType, out pUnk) == MAPI.MAPI.S_OK)
                                    {
                                        try
                                        {
                                            //0x800F101E = PR_EMS_AB_PROXY_ADDRESSES
                                            if (MAPI.MAPI.HrGetOneProp(pUnk, 0x800F101E, out ipOneProps) == MAPI.MAPI.S_OK)
                                            {
                                                IntPtr pEmail = IntPtr.Zero;
                                                MAPI.MAPI.SPropValue propValue = (MAPI.MAPI.SPropValue)Marshal.PtrToStructure(ipOneProps, typeof(MAPI.MAPI.SPropValue));
                                                // The proxy addresses are multi-valued strings. The
                                                // low half is the count and the high half points to
                                                // an array of 4-byte string pointers.
                                                int valuesCount = (int)(propValue.Value & 0xFFFFFFFF);
                                                IntPtr pValues = new System.IntPtr((int)(propValue.Value >> 32));
                                                for (int j = 0; j < valuesCount; j++)
                                                {

                                                    // Pointer j is at pValues + 4*j, so the third
                                                    // address is read from byte 8.
                                                    pEmail = new System.IntPtr(Marshal.ReadInt32(new System.IntPtr(pValues.ToInt32() + 4 * j)));
                                                    strSMTPAddress = Marshal.PtrToStringAnsi(pEmail);
                                                    // IndexOf is case-sensitive here, so only an
                                                    // uppercase "SMTP:" at position 0 ends the search.
                                                    if (strSMTPAddress.IndexOf("SMTP:") == 0)
                                                    {
                                                        // Drops the five-character prefix, so "SMTP:xyz"
                                                        // becomes "xyz".
                                                        strSMTPAddress = strSMTPAddress.Substring(5, strSMTPAddress.Length - 5);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            // Both pointers are declared per entry, so each opened
                                            // entry frees its own buffer and reference.
                                            if (ipOneProps != IntPtr.Zero)
                                            {
                                                MAPI.MAPI.MAPIFreeBuffer(ipOneProps);
                                            }
                                            if (pUnk != IntPtr.Zero)
                                            {
                                                Marshal.Release(pUnk);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The ANSI name copy is freed only after ResolveName and the scan are done
                        // with it.
                        Marshal.FreeHGlobal(ichDisplayName);
                        // ResolveName frees the original property array when it replaces it, so it
                        // is freed here only if the row set still points to it.
                        if (Marshal.ReadInt32(new System.IntPtr(ptrSRowSet.ToInt32() + 12)) == ptrSRestriction.ToInt32())
                        {
                            Marshal.FreeHGlobal(ptrSRestriction);
                        }
                        // The list block is owned here in every case and is freed last, after its
                        // array pointer was read just above.
                        Marshal.FreeHGlobal(ptrSRowSet);
                    }
                }
                finally
                {
                    // Balances the address-book object returned by GetAddrBook.
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(iAddrBook);
                }
            }
            return strSMTPAddress;
        }

        /// <summary>
        /// Initializes MAPI, logs on and opens the address book. Returns it as a COM object the
        /// caller must release. Returns null when logon or opening fails, and throws
        /// ApplicationException when MAPIInitialize fails. Logon first tries to share an existing
        /// session and starts a new default-profile session only if that gives no pointer.
        /// </summary>
        public static MAPI.MAPI.IAddrBook GetAddrBook()
        {
            if (MAPI.MAPI.MAPIInitialize(IntPtr.Zero) == MAPI.MAPI.S_OK)
            {
                IntPtr ptrMAPISession = IntPtr.Zero;
                //0x28 = MAPI_EXTENDED | MAPI_ALLOW_OTHERS
                MAPI.MAPI.MAPILogonEx(0, null, null, 0x28, out ptrMAPISession);
                if (ptrMAPISession == IntPtr.Zero)
                {
                    //0x62 = MAPI_USE_DEFAULT | MAPI_EXTENDED | MAPI_NEW_SESSION
                    MAPI.MAPI.MAPILogonEx(0, null, null, 0x62, out ptrMAPISession);
                }
                if (ptrMAPISession != IntPtr.Zero)
                {
                    try
                    {
                        MAPI.MAPI.IMAPISession iSession = null;
                        // GetObjectForIUnknown holds its own reference, so releasing
                        // ptrMAPISession in the outer finally leaves sessionObject usable.
                        object sessionObject = Marshal.GetObjectForIUnknown(ptrMAPISession);
                        if (sessionObject != null)
                        {
                            try
                            {
                                iSession = sessionObject as MAPI.MAPI.IMAPISession;
                                if (iSession != null)
                                {
                                    IntPtr ipOpenedAddrBook = IntPtr.Zero;
                                    // Here too only a zero pointer signals failure; the HRESULT is
                                    // not checked.
                                    iSession.OpenAddressBook(0, System.IntPtr.Zero, 1, out ipOpenedAddrBook);
                                    if (ipOpenedAddrBook != IntPtr.Zero)
                                    {
                                        try
                                        {
                                            object addrBookObject = Marshal.GetObjectForIUnknown(ipOpenedAddrBook);
                                            if (addrBookObject != null)
                                            {
                                                // Returning inside the try still runs all three
                                                // finally blocks. The raw address-book pointer and
                                                // the session are released, while the returned
                                                // wrapper keeps its own reference.
                                                return addrBookObject as MAPI.MAPI.IAddrBook;
                                            }
                                        }
                                        finally
                                        {
                                            Marshal.Release(ipOpenedAddrBook);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(sessionObject);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.Release(ptrMAPISession);
                    }
                }
            }
            else
            {
                throw new System.ApplicationException("MAPI can not be initialized.");
            }
            return null;
        }

        /// <summary>
        /// Reads a property by tag after querying the object for the interface with the given GUID,
        /// and reads the value as an ANSI string pointer, so it suits string-typed tags. Returns an
        /// empty string for a null object, a failed QueryInterface or a missing property.
        /// </summary>
        public static string GetMAPIProp(Object oMAPIObject, uint uiPropertyTag)
        {
            if (oMAPIObject == null)
                return "";
            string strText = "";
            IntPtr ipOneProps = IntPtr.Zero;
            IntPtr pUnkObject = IntPtr.Zero;
            IntPtr pIMailUserObject = IntPtr.Zero;
            try
            {
                MAPI.MAPI.MAPIInitialize(IntPtr.Zero);
                pUnkObject = Marshal.GetIUnknownForObject(oMAPIObject);
                Guid iid1 = new Guid("00020303-0000-0000-C000-000000000046");
                int HR = Marshal.QueryInterface(pUnkObject, ref iid1, out pIMailUserObject);
                if (HR != MAPI.MAPI.S_OK)
                    return "";
                try
                {
                    MAPI.MAPI.HrGetOneProp(pIMailUserObject, uiPropertyTag, out ipOneProps);
                    // Failure is detected by a null buffer rather than by the HRESULT.
                    if (ipOneProps == IntPtr.Zero)
                        return "";
                    MAPI.MAPI.SPropValue spv = (MAPI.MAPI.SPropValue)Marshal.PtrToStructure(ipOneProps, typeof(MAPI.MAPI.SPropValue));
                    strText = Marshal.PtrToStringAnsi(new IntPtr(spv.Value));
                }
                catch (Exception e)
                {
                    throw(e);
                }
            }
            finally
            {
                if (ipOneProps != IntPtr.Zero)
                {
                    MAPI.MAPI.MAPIFreeBuffer(ipOneProps);
                }
                // Releases in reverse order of acquisition: the queried interface first, then the
                // IUnknown it came from.
                if (pIMailUserObject != IntPtr.Zero)
                {
                    Marshal.Release(pIMailUserObject);
                }
                if (pUnkObject != IntPtr.Zero)
                {
                    Marshal.Release(pUnkObject);
                }
            }
            return strText;
        }

        /// <summary>
        /// Uses the same lookup as GetMAPIProp but reads the value as a flag. Returns false for a
        /// null object, a failed QueryInterface or a missing property.
        /// </summary>
        public static bool GetBoolMAPIProp(Object oMAPIObject, uint uiPropertyTag)
        {
            if (oMAPIObject == null)
                return false;
            bool bOutPut = false;
            IntPtr ipOneProps = IntPtr.Zero;
            IntPtr pUnkObject = IntPtr.Zero;
            IntPtr pIMailUserObject = IntPtr.Zero;
            try
            {
                MAPI.MAPI.MAPIInitialize(IntPtr.Zero);
                pUnkObject = Marshal.GetIUnknownForObject(oMAPIObject);
                Guid iid1 = new Guid("00020303-0000-0000-C000-000000000046");
                int HR = Marshal.QueryInterface(pUnkObject, ref iid1, out pIMailUserObject);
                if (HR != MAPI.MAPI.S_OK)
                    return false;
                try
                {
                    MAPI.MAPI.HrGetOneProp(pIMailUserObject, uiPropertyTag, out ipOneProps);
                    if (ipOneProps == IntPtr.Zero)
                        return false;
                    MAPI.MAPI.SPropValue spv = (MAPI.MAPI.SPropValue)Marshal.PtrToStructure(ipOneProps, typeof(MAPI.MAPI.SPropValue));
                    if (spv.Value == 0)
                        bOutPut = true;
                    else
                        bOutPut = false;
                }
                catch (Exception e)
                {
                    throw(e);
                }
            }
            finally
            {
                if (ipOneProps != IntPtr.Zero)
                {
                    MAPI.MAPI.MAPIFreeBuffer(ipOneProps);
                }
                if (pIMailUserObject != IntPtr.Zero)
                {
                    Marshal.Release(pIMailUserObject);
                }
                if (pUnkObject != IntPtr.Zero)
                {
                    Marshal.Release(pUnkObject);
                }
            }
            return bOutPut;
        }
    }
}
