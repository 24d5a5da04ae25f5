/*
 * Declares MAPI structures and the IMAPIProp COM interface so managed code can exchange address
 * lists, property values and address-book dialog parameters with native MAPI. The structs use
 * sequential layout, so their field order is their native memory layout and must not be reordered.
 * IMAPIProp is imported as an IUnknown-based interface, so calls go through its vtable in
 * declaration order. Each of its methods reports failure through its int HRESULT rather than by
 * throwing.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices.ComTypes;

namespace ObroVik.Addins.AutoBCC
{
    [StructLayout(LayoutKind.Sequential)]
    public struct ADRENTRY
    {
        /// <summary>
        /// Reserved by MAPI; it must stay so that the following fields sit at their native offsets.
        /// </summary>
        public UInt32 ulReserved;
        public UInt32 cValues;
        /// <summary>
        /// Native pointer to an array of cValues property value structures; the runtime does not
        /// marshal it automatically.
        /// </summary>
        public IntPtr rgPropVals;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct ADRLIST
    {
        /// <summary>
        /// Only the first entry is declared inline; any further entries follow it in native memory
        /// at ADRENTRY-sized steps.
        /// </summary>
        public UInt32 cEntries;
        /* Note that there may actually be more than cEntries entries. */
        public ADRENTRY aEntries;
    };

    /// <summary>
    /// Methods must stay in exactly this order, because the runtime maps each one to the vtable
    /// slot at the same position in the native interface.
    /// </summary>
    [ComImport, Guid("00020303-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(false)]
    public interface IMAPIProp
    {
    int GetLastError(
        int hResult,
        uint ulFlags,
        out IntPtr lppMAPIError);
    int SaveChanges(
        uint ulFlags);
    int GetProps(
        IntPtr lpPropTagArray,
        uint ulFlags,
        out uint lpcValues,
        out IntPtr lppPropArray);
    int GetPropList(
        uint ulFlags,
        out IntPtr lppPropTagArray);
    int OpenProperty(
        uint ulPropTag,
        ref Guid lpiid,
        uint ulInterfaceOptions,
        uint ulFlags,
        out IntPtr lppUnk);
    int SetProps(
        uint cValues,
        IntPtr lpPropArray,
        out IntPtr lppProblems);
    int DeleteProps(
        IntPtr lpPropTagArray,
        out IntPtr lppProblems);
    int CopyTo(
        uint ciidExclude,
        ref Guid rgiidExclude,
        IntPtr lpExcludeProps,
        uint ulUIParam,
        IntPtr lpProgress,
        ref Guid lpInterface,
        IntPtr lpDestObj,
        uint ulFlags,
        out IntPtr lppProblems);
    int CopyProps(
        IntPtr lpIncludeProps,
        uint ulUIParam,
        IntPtr lpProgress,
        ref Guid lpInterface,
        IntPtr lpDestObj,
        uint ulFlags,
        out IntPtr lppProblems);
    int GetNamesFromIDs(
        out IntPtr lppPropTags,
        ref Guid lpPropSetGuid,
        uint ulFlags,
        out uint lpcPropNames,
        out IntPtr lpppPropNames);
    int GetIDsFromNames(
        uint cPropNames,
        ref IntPtr lppPropNames,
        uint ulFlags,
        out IntPtr lppPropTags);
    };

    /// <summary>
    /// String, callback and restriction fields are raw pointers, so whatever they point to has to
    /// be marshaled by hand.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ADRPARM
    {
        public UInt32 cbABContEntryID;
        public IntPtr lpABContEntryID;
        public UInt32 ulFlags;
        public IntPtr lpReserved;
        public UInt32 ulHelpContext;
        public IntPtr lpszHelpFileName;
        public IntPtr lpfnABSDI;
        public IntPtr lpfnDismiss;
        public IntPtr lpvDismissContext;
        public IntPtr lpszCaption;
        public IntPtr lpszNewEntryTitle;
        public IntPtr lpszDestWellsTitle;
        public UInt32 cDestFields;
        public UInt32 nDestFieldFocus;
        public IntPtr lppszDestTitles;
        public IntPtr lpulDestComps;
        public IntPtr lpContRestriction;
        public IntPtr lpHierRestriction;
    };

}
