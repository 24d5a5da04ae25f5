/*
 * Declares managed mirrors of native MAPI address-list structures and of the IMAPIProp COM
 * interface, so that code can pass them across the interop boundary. The structs use sequential
 * layout, so their fields sit in declaration order as the native side expects. Pointer members are
 * IntPtr, so they carry unmanaged addresses rather than managed objects. IMAPIProp is bound by its
 * interface GUID and called through its vtable rather than through IDispatch.
 */
namespace ObroVik.AddIns.AutoBCC
{
	using System;
	using System.Runtime.InteropServices;

	using Microsoft.Office.Core;
	using O = Microsoft.Office.Interop.Outlook;

	using ObroVik.MSO;

	using ObroVik.AddIns.AutoBCC.Classes;
	using DevExpress.XtraEditors;

	/// <summary>
	/// One address entry: cValues counts the property values that rgPropVals points to, and because
	/// that member is an IntPtr the marshaler copies only the address, not the values behind it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	[ComVisible(false)]
	public struct ADRENTRY
	{
		public uint ulReserved;
		public uint cValues;
		public IntPtr rgPropVals;
	}

	/// <summary>
	/// cEntries gives the entry count, while aEntries holds just the first entry inline, so the
	/// struct's own size covers exactly one ADRENTRY.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[ComVisible(false)]
	public struct ADRLIST
	{
		public uint cEntries;
		public ADRENTRY aEntries;
	}

	/// <summary>
	/// Every string, callback and array member is an IntPtr, so the caller allocates, keeps alive
	/// and releases the memory they point to; the field order must stay as it is for the layout to
	/// match.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[ComVisible(false)]
	public struct ADRPARM
	{
		public uint cbABContEntryID;
		public IntPtr lpABContEntryID;
		public uint ulFlags;
		public IntPtr lpReserved;
		public uint ulHelpContext;
		public IntPtr lpszHelpFileName;
		public IntPtr lpfnABSDI;
		public IntPtr lpfnDismiss;
		public IntPtr lpvDismissContext;
		public IntPtr lpszCaption;
		public IntPtr lpszNewEntryTitle;
		public IntPtr lpszDestWellsTitle;
		public uint cDestFields;
		public uint nDestFieldFocus;
		public IntPtr lppszDestTitles;
		public IntPtr lpulDestComps;
		public IntPtr lpContRestriction;
		public IntPtr lpHierRestriction;
	}

	/// <summary>
	/// Methods are listed in vtable order because the interface derives from IUnknown; inserting,
	/// removing or reordering one would send calls to the wrong native slot.
	/// </summary>
	[ComVisible(false), ComImport(),
	 InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
	 Guid("00020303-0000-0000-C000-000000000046")]
	public interface IMAPIProp
	{
		int GetLastError([In] int hResult,
			[In]       uint ulFlags,
			[Out]      out IntPtr lppMAPIError);

		int SaveChanges([In] uint ulFlags);

		int GetProps([In]  IntPtr lpPropTagArray,
			[In]  uint ulFlags,
			[Out] out uint lpcValues,
			[Out] out IntPtr lppPropArray);

		int GetPropList([In]  uint ulFlags,
			[Out] out IntPtr lppPropTagArray);

		int OpenProperty
			([In]  uint ulPropTag,
			[In]  ref Guid lpiid,
			[In]  uint ulInterfaceOptions,
			[In]  uint ulFlags,
			[Out] out IntPtr lppUnk);

		int SetProps([In]  uint cValues,
		   [In]  IntPtr lpPropArray,
		   [Out] out IntPtr lppProblems);

		int DeleteProps([In]  IntPtr lpPropTagArray,
		   [Out] out IntPtr lppProblems);

		int CopyTo([In]    uint ciidExclude,
			[In]	ref Guid rgiidExclude,
			[In]    IntPtr lpExcludeProps,
			[In]    uint ulUIParam,
			[In]    IntPtr lpProgress,
			[In]    ref Guid lpInterface,
			[In]    IntPtr lpDestObj,
			[In]    uint ulFlags,
			[Out]   out IntPtr lppProblems);

		int CopyProps([In]    IntPtr lpIncludeProps,
			[In]    uint ulUIParam,
			[In]    IntPtr lpProgress,
			[In]    ref Guid lpInterface,
			[In]    IntPtr lpDestObj,
			[In]    uint ulFlags,
			[Out]   out IntPtr lppProblems);

		int GetNamesFromIDs([Out]  out IntPtr lppPropTags,
			[In]  ref Guid lpPropSetGuid,
			[In]  uint ulFlags,
			[Out] out uint lpcPropNames,
			[Out] out IntPtr lpppPropNames);

		int GetIDsFromNames([In]  uint cPropNames,
			[In] ref IntPtr lppPropNames,
			[In]  uint ulFlags,
			[Out] out IntPtr lppPropTags);

	};
}
