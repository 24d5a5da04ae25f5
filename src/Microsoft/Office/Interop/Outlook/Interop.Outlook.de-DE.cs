/*
 * Declares local copies of Outlook object model types marked with TypeIdentifier, which lets the
 * runtime treat each one as equivalent to the Outlook type with the same identity. Interfaces
 * carry the Outlook GUID and enums the type library scope and full name, so these must not be
 * edited. Members are reached by late-bound dispatch through their DispId values, which must match
 * Outlook's type library exactly. The collection interfaces (Attachments, AddressEntries,
 * AddressLists) expose Count, a default indexer and IEnumerable, so callers can either index them
 * or use foreach.
 */
namespace Microsoft.Office.Interop.Outlook
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Kinds of address book entry; the numbers must match Outlook's own values, because values
	/// received from Outlook are cast directly to this enum.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlDisplayType")]
	public enum OlDisplayType
	{
		olUser = 0,
		olDistList = 1,
		olForum = 2,
		olAgent = 3,
		olOrganization = 4,
		olPrivateDistList = 5,
		olRemoteUser = 6,
	}

	/// <summary>
	/// An address list, which gives access to its entries and tells whether it is the list Outlook
	/// uses first.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00063049-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface AddressList
	{
		[System.Runtime.InteropServices.DispIdAttribute(256)]
		AddressEntries AddressEntries
		{
			// InternalCall with a Runtime code type means the getter has no managed body; the
			// runtime forwards each call through COM to Outlook.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(256)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Read-only; it reports whether this list is Outlook's initial address list.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(64248)]
		bool IsInitialAddressList
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(64248)]
			get;
		}

	}

	/// <summary>
	/// A single attachment on an item, exposing its file name, its kind and a property accessor for
	/// reading further properties.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00063007-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Attachment
	{
		[System.Runtime.InteropServices.DispIdAttribute(14084)]
		string FileName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(14084)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Returned as OlAttachmentType, so callers can switch on by-value, by-reference, embedded
		/// or OLE attachments.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(14085)]
		OlAttachmentType Type
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(14085)]
			get;
		}

		/// <summary>
		/// Marshaled as an interface pointer; it gives access to the attachment's properties beyond
		/// the named ones here.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(64253)]
		PropertyAccessor PropertyAccessor
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(64253)]
			get;
		}

	}

	/// <summary>
	/// The attachments of one item; Count and the indexer give indexed access, and IEnumerable lets
	/// foreach walk the same set.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("0006303C-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Attachments : System.Collections.IEnumerable
	{
		[System.Runtime.InteropServices.DispIdAttribute(80)]
		int Count
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(80)]
			get;
		}

		/// <summary>
		/// DispId 0 makes this the default member, so obj[i] works. The index is marshaled as a
		/// VARIANT, so either a number or a name can be passed, and Outlook collections count from
		/// 1, so valid positions run from 1 to Count.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(0)]
		Attachment this[[System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index]
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispId(0)]
			get;
		}

	}

	/// <summary>
	/// Values are not contiguous, running 1, 4, 5, 6, so code must not treat them as a range or
	/// array index; any other number cast to this type has no named member.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAttachmentType")]
	public enum OlAttachmentType
	{
		olByValue = 1,
		olByReference = 4,
		olEmbeddeditem = 5,
		olOLE = 6,
	}

	/// <summary>
	/// One address book entry, exposing its address, ID, type and user type, and a way to get its
	/// Exchange user.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("0006304B-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifier]

	public interface AddressEntry
	{
		/// <summary>
		/// Read-write string passed as a BSTR in both directions, so the setter writes the new
		/// address back to Outlook.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(12291)]
		string Address
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(12291)]
			get;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispId(12291)]
			[param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Read-only identifier of the entry; unlike Address and Type it has no setter.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(61470)]
		string ID
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(61470)]
			get;
		}

		[System.Runtime.InteropServices.DispIdAttribute(12290)]
		string Type
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispId(12290)]
			get;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(12290)]
			[param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Returns the Exchange user behind this entry as an interface pointer; callers can use
		/// AddressEntryUserType to decide whether to ask for one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.InteropServices.DispIdAttribute(64241)]
		ExchangeUser GetExchangeUser();

		[System.Runtime.InteropServices.DispIdAttribute(64242)]
		OlAddressEntryUserType AddressEntryUserType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(64242)]
			get;
		}

	}

	/// <summary>
	/// The entries of one address list, indexed from 1 through the default indexer or walked with
	/// foreach.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("0006304A-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifier]

	public interface AddressEntries : System.Collections.IEnumerable
	{
		[System.Runtime.InteropServices.DispIdAttribute(80)]
		int Count
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(80)]
			get;
		}

		/// <summary>
		/// Default member taking a VARIANT index, so a position from 1 to Count or another index
		/// value Outlook accepts can be passed.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(0)]
		AddressEntry this[[System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index]
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispId(0)]
			get;
		}

	}
	/// <summary>
	/// Outlook item kinds numbered 0 to 7, with mail as zero; the values must match Outlook's,
	/// because they are passed to and from Outlook as plain numbers.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
	public enum OlItemType
	{
		olMailItem = 0,
		olAppointmentItem = 1,
		olContactItem = 2,
		olTaskItem = 3,
		olJournalItem = 4,
		olNoteItem = 5,
		olPostItem = 6,
		olDistributionListItem = 7,
	}

	/// <summary>
	/// All address lists in the session, each of which leads through AddressEntries to its entries.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00063048-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifier]

	public interface AddressLists : System.Collections.IEnumerable
	{
		[System.Runtime.InteropServices.DispIdAttribute(80)]
		int Count
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispIdAttribute(80)]
			get;
		}

		/// <summary>
		/// Default member; positions run from 1 to Count, as in the other Outlook collections here.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(0)]
		AddressList this[[System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index]
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
			[System.Runtime.InteropServices.DispId(0)]
			get;
		}

	}
}
