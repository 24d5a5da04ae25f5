/*
 * Shows the address book's "Select Names" dialog, pre-filled with the given recipients, and
 * collects what the user picks into SelectedRecipients with display name, address, address type,
 * display type, recipient type and, where one can be found, an SMTP address. ShowRecipientsDailog
 * is the entry point: it disables the active form, clears SelectedRecipients, then takes the
 * late-bound object-model path for Outlook major version 12 or above and the Extended MAPI path
 * through IAddrBook.Address otherwise. The MAPI path builds a pre-filled ADRLIST with
 * SetlpAddressList, passes captions and recipient types in an ADRPARM built by AdrParm, reads the
 * returned list in GetAddressData, and then looks up SMTP addresses for EX entries with
 * GetSMTPAddress10. On both paths the position of each RecipientButtonCaption in the caller's list
 * decides which selector button it labels and which recipient type that button assigns.
 */
using System; 
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ObroVik.MSO;
using ObroVik.Addins.Common;
using Outlook = Microsoft.Office.Interop.Outlook;

using System.Runtime.InteropServices;

namespace ObroVik.Addins.AutoBCC
{
	/// <summary>
	/// ADX Helper Class - ADXAddressBook
	/// </summary>

	public class adxAddressBook
	{
		/// <summary>
		/// Pairs a selector button's caption with the recipient type that button assigns. The MAPI
		/// path passes RecipientType through ADRPARM.lpulDestComps, while the object-model path
		/// converts between it and the 1-based selector position.
		/// </summary>
		public struct RecipientButtonCaption
		{
			public readonly string Caption;
			public readonly uint RecipientType;
			public RecipientButtonCaption(string Caption, uint RecipientType)
			{
				this.RecipientType = RecipientType;
				this.Caption = Caption;
			}
		}
		/// <summary>
		/// Read-only two-entry list mapping "CC" to type 2 and "BCC" to type 3, the MAPI_CC and
		/// MAPI_BCC recipient types. Passing it as buttonCaptions gives a dialog with two selector
		/// buttons.
		/// </summary>
		public static readonly System.Collections.Generic.IList<RecipientButtonCaption> CcBccCaptions;
		static adxAddressBook()
		{
			List<RecipientButtonCaption> lst = new List<RecipientButtonCaption>{
                                                                   new RecipientButtonCaption("CC",  2), 
                                                                   new RecipientButtonCaption("BCC", 3) };
			// AsReadOnly wraps the list so callers that share this static value cannot add, remove
			// or replace entries.
			CcBccCaptions = lst.AsReadOnly();
		}
		#region MAPI constants
		/// <summary>
		/// Each A/W pair differs only in the low word, the MAPI property type, so both read the
		/// same property as an 8-bit or a Unicode string. GetAddressData prefers the Unicode value
		/// when both are present.
		/// </summary>
		private const uint PR_RECIPIENT_TYPE = 0x0C150003;
		private const uint PR_ENTRYID = 0x0FFF0102;
		private const uint PR_DISPLAY_NAME_A = 0x3001001E;
		private const uint PR_DISPLAY_NAME_W = 0x3001001F;
		private const uint PR_ADDRTYPE_A = 0x3002001E;
		private const uint PR_ADDRTYPE_W = 0x3002001F;
		private const uint PR_EMAIL_ADDRESS_A = 0x3003001E;
		private const uint PR_EMAIL_ADDRESS_W = 0x3003001F;
		private const uint PR_DISPLAY_TYPE = 0x39000003;
		private const uint PR_EMS_AB_PROXY_ADDRESSES = 0x800F101E;
		private const uint ADRPARM_FLAGS = 0x21;
		private const uint MAPI_DIALOG = 0x8;
		/// <summary>
		/// AB_NO_DIALOG is passed to OpenAddressBook and MAPI_DIALOG to ResolveName in
		/// GetSMTPAddress10.
		/// </summary>
		private const uint AB_NO_DIALOG = 0x1;
		#endregion

		#region Private members
		/// <summary>
		/// Outlook major version read once in the constructor; 12 or higher selects the
		/// object-model dialog.
		/// </summary>
		private int nVersion;
		/// <summary>
		/// Buffers handed to IAddrBook, or built in the layout it expects, come from MAPI's
		/// allocator, so they are freed with MAPIFreeBuffer and not with Marshal.FreeHGlobal.
		/// </summary>
		[DllImport("MAPI32.DLL")]
		private static extern int MAPIFreeBuffer(IntPtr lpBuffer);
		[DllImport("MAPI32.DLL")]
		private static extern int MAPIAllocateBuffer(uint cbSize, out IntPtr lppBuffer);
		/// <summary>
		/// Field initializers run before the constructor body, so this is already set when the
		/// constructor reads the version. If the current instance is not an AddinModule, the cast
		/// yields null and the constructor throws NullReferenceException.
		/// </summary>
		private AddinModule currentModule = ADXAddinModule.CurrentInstance as AddinModule;
		#endregion

		/// <summary>
		/// Holds the result of the most recent dialog. It is cleared at the start of each call and
		/// then appended to, so callers read it after ShowRecipientsDailog returns.
		/// </summary>
		public System.Collections.Generic.List<Addins.AutoBCC.Classes.adxRecipient> SelectedRecipients;

		public adxAddressBook()
		{
			nVersion = currentModule.adxOutlookVersionInfo.VersionMajor;
			SelectedRecipients = new System.Collections.Generic.List<Addins.AutoBCC.Classes.adxRecipient>();
		}

		#region Filling of ADRPARM structure (MAPI)
		/// <summary>
		/// Returns an ADRPARM describing the dialog. The caption is copied to unmanaged ANSI memory
		/// that the caller must free (see the cleanup after Address). The title and type arrays are
		/// referenced by address, not copied, so they must remain in place until Address returns.
		/// cDestFields is the number of selector buttons and nDestFieldFocus 0 focuses the first
		/// one.
		/// </summary>
		private ADRPARM AdrParm(string sCaption, IntPtr[] rglpszDestTitles, uint[] rgulDestComps, int RecipientSelectors)
		{
            ADRPARM adrParm = new ADRPARM();
            adrParm.cbABContEntryID = 0;
            adrParm.lpABContEntryID = IntPtr.Zero;
            adrParm.ulFlags = ADRPARM_FLAGS;
            adrParm.lpReserved = IntPtr.Zero;
            adrParm.ulHelpContext = 0;
            adrParm.lpszHelpFileName = IntPtr.Zero;
            adrParm.lpfnABSDI = IntPtr.Zero;
            adrParm.lpfnDismiss = IntPtr.Zero;
            adrParm.lpvDismissContext = IntPtr.Zero;
            adrParm.lpszCaption = Marshal.StringToHGlobalAnsi(sCaption);
            adrParm.cDestFields = (UInt32)RecipientSelectors;
            adrParm.nDestFieldFocus = 0;
            adrParm.lppszDestTitles = Marshal.UnsafeAddrOfPinnedArrayElement(rglpszDestTitles, 0);
            adrParm.lpulDestComps = Marshal.UnsafeAddrOfPinnedArrayElement(rgulDestComps, 0);
            adrParm.lpContRestriction = IntPtr.Zero;
            adrParm.lpHierRestriction = IntPtr.Zero;

            return adrParm;
		}
		#endregion

		#region Entry point for creating "Select Names" forms
		/// <summary>
		/// Shows the dialog pre-filled with addreses and sets result to true only when the chosen
		/// path reports that the user confirmed. The recipients chosen by the user are left in
		/// SelectedRecipients.
		/// </summary>
		public void ShowRecipientsDailog
			(System.Collections.Generic.List<Addins.AutoBCC.Classes.adxRecipient> addreses, string sCaption,
			System.Collections.Generic.IList<RecipientButtonCaption> buttonCaptions, out bool result)
		{
			// The active form is disabled while the modal dialog is open. The finally block
			// re-enables it even if either path throws.
			Form addinForm = Form.ActiveForm;
			try
			{
                if (addinForm != null)
                {
                    addinForm.Enabled = false;
                }

				// Clearing here is required because both paths only append to SelectedRecipients;
				// without it, results from earlier calls would remain in the list.
				SelectedRecipients.Clear();
				result = false;
				if (nVersion >= 12)
				{
					#region OL2007
					ShowRecipientsDailog12(addreses, sCaption, buttonCaptions, out result);
					#endregion
				}
				else
				{
					#region OL2000/OL2003
					ShowRecipientsDailogAdw10(addreses, sCaption, buttonCaptions, out result);
					#endregion
				}
			}
			finally
			{
                if (addinForm != null)
                {
                    addinForm.Enabled = true;
                }
			}
		}
		#endregion

		#region "Select Names" dialog (Object Model)
		/// <summary>
		/// Drives the dialog through late-bound InvokeMember calls on the session's
		/// GetSelectNamesDialog result. The method pre-fills the dialog, displays it, and on OK
		/// converts each resolved recipient into an adxRecipient. Each COM object is released as
		/// soon as it is no longer needed.
		/// </summary>
		private void ShowRecipientsDailog12
			(System.Collections.Generic.List<Addins.AutoBCC.Classes.adxRecipient> recipients, string sCaption,
			System.Collections.Generic.IList<RecipientButtonCaption> buttonCaptions, out bool result)
		{
			result = false;
			Outlook.NameSpace ns = currentModule.OutlookApp.Session;
			if (ns != null)
			{
				object selectNamesDialog = ns.GetType().InvokeMember("GetSelectNamesDialog", BindingFlags.InvokeMethod, null, ns, null);
				// Caption i goes to the i-th label, so CcBccCaptions labels the To button "CC" and
				// the Cc button "BCC". With more than three captions, indexing this array throws
				// IndexOutOfRangeException.
				string[] labelProperties = new string[] { "ToLabel", "CcLabel", "BccLabel" };
				for (int i = 0; i < buttonCaptions.Count; i++)
				{
					selectNamesDialog.GetType().InvokeMember(labelProperties[i], BindingFlags.SetProperty, null, selectNamesDialog, new object[] { buttonCaptions[i].Caption });
				}
				selectNamesDialog.GetType().InvokeMember("Caption", BindingFlags.SetProperty, null, selectNamesDialog, new object[] { sCaption });
				// Limits the visible buttons to as many as there are captions, so two captions
				// show two buttons.
				selectNamesDialog.GetType().InvokeMember("NumberOfRecipientSelectors", BindingFlags.SetProperty, null, selectNamesDialog, new object[] { buttonCaptions.Count });

				// pre-fill the dialog with the given recipients
				if (recipients.Count > 0)
				{
					Outlook.Recipients dialogRecipients = (Outlook.Recipients)selectNamesDialog.GetType().InvokeMember("Recipients", BindingFlags.GetProperty, null, selectNamesDialog, null);
					Outlook.Recipient newRecipient;
					int recipientSelector, k;
					foreach (Addins.AutoBCC.Classes.adxRecipient recipient in recipients)
					{
						// Each recipient is added by its OneOffAddress and then assigned to the
						// selector whose caption has the same RecipientType.
						newRecipient = dialogRecipients.Add(recipient.OneOffAddress);
						recipientSelector = 0;
						for (k = 0; k < buttonCaptions.Count; k++)
						{
							if (buttonCaptions[k].RecipientType == recipient.RecipientType)
							{
								// Selectors are 1-based. For example, a recipient of type 3 with
								// CcBccCaptions matches index 1, so its Type becomes 2, the second
								// button. A type that matches no caption leaves Type at 0.
								recipientSelector = k + 1;
								break;
							}
						}
						newRecipient.Type = recipientSelector;
						newRecipient.Resolve();
						adxUtils.ReleaseComObject(newRecipient);
						newRecipient = null;
					}
					adxUtils.ReleaseComObject(dialogRecipients);
					dialogRecipients = null;
				}

				// Display is modal and returns true when the user confirms, so the results are
				// read only after OK.
				result = Convert.ToBoolean(selectNamesDialog.GetType().InvokeMember("Display", BindingFlags.InvokeMethod, null, selectNamesDialog, null));
				if (result)
				{
					Outlook.Recipients selected = (Outlook.Recipients)selectNamesDialog.GetType().InvokeMember("Recipients", BindingFlags.GetProperty, null, selectNamesDialog, null);
					// Resolving all entries first lets the loop below skip those that still fail
					// to resolve, instead of reading their address entries.
					selected.ResolveAll();
					for (int i = 1; i <= selected.Count; i++)
					{
						Outlook.Recipient olRecipient = selected.Item(i);
						if (olRecipient.Resolved)
						{
							Outlook.AddressEntry addressEntry = olRecipient.AddressEntry;
							if (addressEntry != null)
							{
								Addins.AutoBCC.Classes.adxRecipient recipient = new Addins.AutoBCC.Classes.adxRecipient();
								recipient.EMailAddress = olRecipient.Address;
								recipient.DisplayName = olRecipient.Name;
								recipient.AddressType = addressEntry.Type;
								int recipientSelector = olRecipient.Type;
								// This reverses the pre-fill mapping: Type 2 becomes
								// buttonCaptions[1].RecipientType, which is 3 with CcBccCaptions.
								// The lookup assumes Type lies between 1 and buttonCaptions.Count.
								recipient.RecipientType = buttonCaptions[recipientSelector - 1].RecipientType;
								recipient.DisplayType = (uint)olRecipient.DisplayType;
								// For SMTP entries the address is already the SMTP address. EX
								// entries read it through the PropertyAccessor and fall back to
								// empty on any exception. Every other type gets an empty string.
								if (recipient.AddressType.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase))
								{
									recipient.SMTPAddress = recipient.EMailAddress;
								}
								else if (recipient.AddressType.Equals("EX", StringComparison.InvariantCultureIgnoreCase))
								{
									object propertyAccessor = addressEntry.GetType().InvokeMember("PropertyAccessor", BindingFlags.GetProperty, null, addressEntry, null);
									try
									{
										recipient.SMTPAddress = (string)propertyAccessor.GetType().InvokeMember("GetProperty", BindingFlags.InvokeMethod, null, propertyAccessor, new object[] { "http://schemas.microsoft.com/mapi/proptag/0x39FE001E" });
									}
									catch
									{
										recipient.SMTPAddress = string.Empty;
									}
								}
								else
								{
									recipient.SMTPAddress = string.Empty;
								}
								SelectedRecipients.Add(recipient);
							}
							adxUtils.ReleaseComObject(addressEntry);
							addressEntry = null;
						}
						adxUtils.ReleaseComObject(olRecipient);
						olRecipient = null;
					}
					adxUtils.ReleaseComObject(selected);
					selected = null;
				}
				adxUtils.ReleaseComObject(selectNamesDialog);
				selectNamesDialog = null;
				// Releases the session obtained from OutlookApp.Session after all objects taken
				// from it have been released.
				adxUtils.ReleaseComObject(ns);
				ns = null;
			}
		}
		#endregion

		#region "Select Names" dialog (MAPI)
		/// <summary>
		/// Extended MAPI path. Its steps run in this order: initialize, log on, open the address
		/// book, build the pre-filled list, marshal ADRPARM, call Address, read the results, free
		/// the unmanaged strings, fill SMTP addresses, then release the address book and the
		/// session. Every exception is swallowed, so any failure leaves result false and
		/// SelectedRecipients holding whatever was added before the failure.
		/// </summary>
		private void ShowRecipientsDailogAdw10
			(System.Collections.Generic.List<Addins.AutoBCC.Classes.adxRecipient> addresses, string sCaption,
			System.Collections.Generic.IList<RecipientButtonCaption> buttonCaptions, out bool result)
		{
			result = false;
			int nSelectors = buttonCaptions.Count;
			IntPtr sessionPtr = IntPtr.Zero;
			try
			{
				try
				{
					// A nonzero return from MAPIInitialize skips everything, leaving result false.
					if (MAPI.MAPIInitialize(IntPtr.Zero) == 0)
					{
						MAPI.MAPILogonEx(0, null, null, 0, out sessionPtr);
						if (sessionPtr != IntPtr.Zero)
						{
							object session = null;
							try
							{
								try
								{
									// The RCW made from the raw session pointer is released in the
									// inner finally block, and the raw pointer itself in the outer
									// one. These are two separate references.
									session = Marshal.GetObjectForIUnknown(sessionPtr);
									IMAPISession mapiSession = session as IMAPISession;
									if (mapiSession != null)
									{
										IntPtr addrBookPtr = IntPtr.Zero;
										mapiSession.OpenAddressBook(0, IntPtr.Zero, AB_NO_DIALOG, out addrBookPtr);
										if (addrBookPtr != IntPtr.Zero)
										{
											object addrBook = null;
											try
											{
												addrBook = Marshal.GetObjectForIUnknown(addrBookPtr);
												IAddrBook ab = addrBook as IAddrBook;
												if (ab != null)
												{
													IntPtr lpAdrList = IntPtr.Zero;
													if (addresses != null)
													{
														// Builds the ADRLIST that pre-fills the dialog,
														// resolving each recipient against this address
														// book.
														lpAdrList = SetlpAddressList(addresses, addrBookPtr);
													}
													IntPtr[] rglpszDestTitles = new IntPtr[nSelectors];
													uint[] rgulDestComps = new uint[nSelectors];
													for (int i = 0; i < buttonCaptions.Count; i++)
													{
														// Each caption is copied to ANSI memory, which is
														// freed after Address returns. The matching type
														// goes into the same slot, so CcBccCaptions yields
														// titles {"CC","BCC"} and types {2,3}.
														rglpszDestTitles[i] = Marshal.StringToHGlobalAnsi(buttonCaptions[i].Caption);
														rgulDestComps[i] = buttonCaptions[i].RecipientType;
													}
													ADRPARM adrParm = AdrParm(sCaption, rglpszDestTitles, rgulDestComps, nSelectors);
													uint ulUIParam = 0;
													IntPtr lpAdrParm = IntPtr.Zero;
													try
													{
														// Address takes a pointer to ADRPARM, so the
														// structure is copied into HGlobal memory sized by
														// Marshal.SizeOf.
														int nSize = Marshal.SizeOf(adrParm);
														lpAdrParm = Marshal.AllocHGlobal(nSize);
														Marshal.StructureToPtr(adrParm, lpAdrParm, true);
														try
														{
															// A return of 0 means the user confirmed.
															// GetAddressData then appends every entry of the
															// list that Address returned.
															if (ab.Address(out ulUIParam, lpAdrParm, out lpAdrList) == 0)
															{
																GetAddressData(lpAdrList);
																result = true;
															}
															else
															{
																result = false;
															}
														}
														catch (ArithmeticException)
														{
														}
													}
													catch
													{
													}
													// These frees run after the Address attempt whether
													// it succeeded, failed or threw, because the
													// surrounding catch blocks swallow the exception.
													if (adrParm.lpszCaption != IntPtr.Zero)
													{
														Marshal.FreeHGlobal(adrParm.lpszCaption);
													}
													if (lpAdrParm != IntPtr.Zero)
													{
														Marshal.FreeHGlobal(lpAdrParm);
													}
													if (rglpszDestTitles.Length != 0)
													{
														for (int i = 0; i < rglpszDestTitles.Length; i++)
														{
															if (rglpszDestTitles[i] != IntPtr.Zero)
															{
																Marshal.FreeHGlobal(rglpszDestTitles[i]);
															}
														}
													}
												}
											}
											catch
											{
											}
											// fill SMTP addresses of the selected recipients
											for (int i = 0; i < SelectedRecipients.Count; i++)
											{
												// SMTP entries copy EMailAddress. EX entries, whose
												// EMailAddress is an Exchange address, go through
												// GetSMTPAddress10. The element is copied out,
												// changed and stored back in the list.
												if (SelectedRecipients[i].AddressType.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase))
												{
													Addins.AutoBCC.Classes.adxRecipient recipient = SelectedRecipients[i];
													recipient.SMTPAddress = recipient.EMailAddress;
													SelectedRecipients[i] = recipient;
												}
												else if (SelectedRecipients[i].AddressType.Equals("EX", StringComparison.InvariantCultureIgnoreCase))
												{
													Addins.AutoBCC.Classes.adxRecipient recipient = SelectedRecipients[i];
													// GetSMTPAddress10 adds and releases its own
													// reference to addrBookPtr, so the pointer stays
													// valid for the next iteration and is released once
													// below.
													recipient.SMTPAddress = GetSMTPAddress10(SelectedRecipients[i].EMailAddress, addrBookPtr);
													SelectedRecipients[i] = recipient;
												}
											}
											// Releases the reference that OpenAddressBook
											// returned.
											Marshal.Release(addrBookPtr);
										}
									}
								}
								catch
								{
								}
							}
							finally
							{
								adxUtils.ReleaseComObject(session);
							}
						}
					}
				}
				catch
				{
				}
			}
			finally
			{
				if (sessionPtr != IntPtr.Zero)
				{
					Marshal.Release(sessionPtr);
				}
			}
		}
		#endregion
		
		#region Filling of data structure (MAPI)
		/// <summary>
		/// Reads an ADRLIST: a 4-byte entry count followed by ADRENTRY structures. Each ADRENTRY
		/// points to cValues SPropValues. Known tags are copied into locals, and properties that
		/// are absent stay empty or 0. A null pointer or a count of 0 adds nothing.
		/// </summary>
		private void GetAddressData(IntPtr lppAdrList)
		{
			if (lppAdrList != IntPtr.Zero)
			{
				// get the first entry ID 

				// iterate only when at least one item in the selection 
				ADRLIST adrlist = (ADRLIST) Marshal.PtrToStructure(lppAdrList, typeof(ADRLIST));
				if (adrlist.cEntries > 0)
				{
					// The ADRENTRY array begins right after the 4-byte count.
					IntPtr iptrEntriesList = new IntPtr(lppAdrList.ToInt32()+4);

					int nSizeEntry = Marshal.SizeOf(typeof(ADRENTRY));
					IntPtr iptrEntry = IntPtr.Zero;
					
					SPropValue spv = new SPropValue();
					int nSizeProps = Marshal.SizeOf(typeof(SPropValue));
					IntPtr iptrProp = IntPtr.Zero;					
                    uint ulPropTag;
					// iterate through all ADRENTRY structures
					for (int i=0; i< (int) adrlist.cEntries; i++)
					{
                        string lpszA = string.Empty, lpszW = string.Empty, lpszA_name = string.Empty, lpszW_name = string.Empty, lpszA_addrtype = string.Empty, lpszW_addrtype = string.Empty;
						uint ulRecipientType = 0, ulDisplayType = 0; 

						// Entry i lies i whole ADRENTRY sizes past the start of the array.
						iptrEntry = new IntPtr(iptrEntriesList.ToInt32()+nSizeEntry*i);
						ADRENTRY ae = (ADRENTRY) Marshal.PtrToStructure(iptrEntry, typeof(ADRENTRY));
						
						// iterate through SPropValue array
						Addins.AutoBCC.Classes.adxRecipient recipient = new Addins.AutoBCC.Classes.adxRecipient();
						for (int j=0; j< ae.cValues; j++)
						{
							iptrProp = new IntPtr(ae.rgPropVals.ToInt32()+nSizeProps*j);
							spv = (SPropValue) Marshal.PtrToStructure(iptrProp, typeof(SPropValue));
							// fill the values
							ulPropTag = spv.ulPropTag;
							switch (ulPropTag)
							{
								// The entry ID is read but deliberately not stored.
								case PR_ENTRYID:
									break;
								case PR_EMAIL_ADDRESS_A:
									lpszA = spv.lpszA; 
									break;
								case PR_EMAIL_ADDRESS_W:
									lpszW = spv.lpszW; 
									break;
								case PR_DISPLAY_NAME_A:
									lpszA_name = spv.lpszA; 
									break;
								case PR_DISPLAY_NAME_W:
									lpszW_name = spv.lpszW; 
									break;
								case PR_RECIPIENT_TYPE:
									ulRecipientType = spv.ul; 
									break;
								case PR_ADDRTYPE_A: 
									lpszA_addrtype = spv.lpszA; 
									break;
								case PR_ADDRTYPE_W 	:
									lpszW_addrtype = spv.lpszW; 
									break;
								case PR_DISPLAY_TYPE:
									ulDisplayType = spv.ul; 
									break;
							}
						}
						// Unicode values win when non-empty. An entry with both a W name "X" and
						// an A name "Y" gets DisplayName "X", and one with only the A name gets
						// "Y".
						recipient.DisplayName	= !string.IsNullOrEmpty(lpszW_name) ? lpszW_name : lpszA_name;
						recipient.EMailAddress	= !string.IsNullOrEmpty(lpszW) ? lpszW : lpszA;
						recipient.AddressType	= !string.IsNullOrEmpty(lpszW_addrtype) ? lpszW_addrtype: lpszA_addrtype;
						recipient.DisplayType	= ulDisplayType;
						recipient.RecipientType = ulRecipientType;
						SelectedRecipients.Add(recipient);
					}
				}
			}
		}

		/// <summary>
		/// Builds the same five properties as AddrEntryAddress, except that PR_DISPLAY_NAME_A
		/// carries OneOffAddress instead of DisplayName. SetlpAddressList uses it when resolving a
		/// recipient fails. The property array comes from MAPIAllocateBuffer, and each string is
		/// copied to HGlobal memory.
		/// </summary>
		private ADRENTRY AddrEntryOneOffAddress(Addins.AutoBCC.Classes.adxRecipient recipient)
		{
			ADRENTRY adrEntry = new ADRENTRY();

			IntPtr rgPropVals;
			MAPIAllocateBuffer((uint)(Marshal.SizeOf(typeof(SPropValue))*5 + 8), out rgPropVals);
			IntPtr _iptr = IntPtr.Zero;

			// ADRENTRY structure - common information about the recipient 
			adrEntry.ulReserved = 0;
			// cValues must match the five values written below, stepping 16 bytes from one to the
			// next.
			adrEntry.cValues = 5;
			adrEntry.rgPropVals = rgPropVals;

			// This fills an array of SPropValue structures.
			SPropValue spValue = new SPropValue();
			spValue.ulPropTag = PR_EMAIL_ADDRESS_A;
			spValue.ptr = Marshal.StringToHGlobalAnsi(recipient.EMailAddress);
			_iptr = rgPropVals;
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_DISPLAY_NAME_A;
			spValue.ptr = Marshal.StringToHGlobalAnsi(recipient.OneOffAddress);
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_ADDRTYPE_A;
			spValue.ptr = Marshal.StringToHGlobalAnsi(recipient.AddressType);
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_DISPLAY_TYPE;
			spValue.ul = recipient.DisplayType;
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_RECIPIENT_TYPE;
			spValue.ul = recipient.RecipientType;
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			return adrEntry;
		}
		
		/// <summary>
		/// Builds an ADRENTRY with five properties: email address, display name, address type,
		/// display type and recipient type. SetlpAddressList resolves this entry first.
		/// </summary>
		private ADRENTRY AddrEntryAddress(Addins.AutoBCC.Classes.adxRecipient recipient)
		{
			ADRENTRY adrEntry = new ADRENTRY();

			IntPtr rgPropVals;
			MAPIAllocateBuffer((uint)(Marshal.SizeOf(typeof(SPropValue))*5 + 8), out rgPropVals);
			IntPtr _iptr = IntPtr.Zero;

			// ADRENTRY structure - common information about the recipient 
			adrEntry.ulReserved = 0;
			adrEntry.cValues = 5;
			adrEntry.rgPropVals = rgPropVals;

			// This fills an array of SPropValue structures.
			SPropValue spValue = new SPropValue();
			spValue.ulPropTag = PR_EMAIL_ADDRESS_A;
			spValue.ptr = Marshal.StringToHGlobalAnsi(recipient.EMailAddress);
			_iptr = rgPropVals;
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_DISPLAY_NAME_A;
			spValue.ptr = Marshal.StringToHGlobalAnsi(recipient.DisplayName);
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_ADDRTYPE_A;
			spValue.ptr = Marshal.StringToHGlobalAnsi(recipient.AddressType);
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_DISPLAY_TYPE;
			spValue.ul = recipient.DisplayType;
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			spValue = new SPropValue();
			spValue.ulPropTag = PR_RECIPIENT_TYPE;
			spValue.ul = recipient.RecipientType;
			_iptr = new IntPtr(_iptr.ToInt32()+16);
			Marshal.StructureToPtr(spValue, _iptr, true);

			return adrEntry;
		}
		#endregion 
		/// <summary>
		/// Returns a MAPI-allocated ADRLIST with one entry per input recipient, in order. Each
		/// recipient is first resolved alone in a one-entry list. On success, the resolved entry is
		/// copied into the combined list; on failure or an exception, the one-off entry from
		/// AddrEntryOneOffAddress is written instead. For three recipients where only the second
		/// fails, the slots are resolved, one-off, resolved. The whole list is then resolved once
		/// more and returned only if that succeeds; otherwise, or for null input, the method
		/// returns IntPtr.Zero.
		/// </summary>
		private IntPtr SetlpAddressList(System.Collections.Generic.List<Addins.AutoBCC.Classes.adxRecipient> addreses, IntPtr addrBookPtr)
		{
			object addrBook = null;
			addrBook = Marshal.GetObjectForIUnknown(addrBookPtr);
			IAddrBook ab = addrBook as IAddrBook; 

			if (addreses != null)
			{
				int nEntriesCount = addreses.Count;
				int nSize = Marshal.SizeOf(typeof(ADRENTRY));

				// create ansi LpADRLIST
				IntPtr lpAddrList;
				// The size is 4 bytes for the count plus one ADRENTRY per recipient, so two
				// recipients need 4 + 2 × nSize.
				MAPIAllocateBuffer((uint)(4+nSize*nEntriesCount), out lpAddrList);
				Marshal.WriteInt32(lpAddrList, nEntriesCount);
				IntPtr iptrList = new IntPtr(lpAddrList.ToInt32()+4);
				
					for (int i=0; i<nEntriesCount; i++)
					{
						ADRENTRY entry = AddrEntryAddress(addreses[i]);

						IntPtr  lpAdrList;
						MAPIAllocateBuffer((uint)(4 + nSize), out lpAdrList);
						Marshal.WriteInt32(lpAdrList, 1);
						IntPtr iptrList1 = new IntPtr (lpAdrList.ToInt32()+4);
						Marshal.StructureToPtr(entry, iptrList1, true);
						try
						{
							// Flags 0 and a zero UI parameter are passed to ResolveName.
							int nResolvedNamesRes = ab.ResolveName (0, 0, null, lpAdrList);
							if (nResolvedNamesRes == 0)
							{
								// On success, the resolved entry that ResolveName left in the one-entry
								// list is appended to the combined list and the write position moves on
								// by one ADRENTRY.
								entry = (ADRENTRY)Marshal.PtrToStructure(iptrList1, typeof(ADRENTRY));
								Marshal.StructureToPtr(entry, iptrList, true);
								nSize = Marshal.SizeOf(typeof(ADRENTRY));
								iptrList = new IntPtr(iptrList.ToInt32()+nSize);
								if (lpAdrList != IntPtr.Zero)
								{
									MAPIFreeBuffer(lpAdrList);
								}
							}
							else
							{
								// Throwing here sends a nonzero HRESULT into the same catch as an
								// exception from ResolveName, so both cases get the one-off
								// fallback.
								throw new COMException("ResolveName failed", nResolvedNamesRes);
							}
						}
						catch
						{
							if (lpAdrList != IntPtr.Zero)
							{
								MAPIFreeBuffer(lpAdrList);
							}
							if (entry.rgPropVals != IntPtr.Zero)
							{
								MAPIFreeBuffer(entry.rgPropVals);
							}

							// The fallback still fills this slot and advances the write position,
							// so later recipients land in the correct positions.
							entry = AddrEntryOneOffAddress(addreses[i]);
							Marshal.StructureToPtr(entry, iptrList, true);
							nSize = Marshal.SizeOf(typeof(ADRENTRY));
							iptrList = new IntPtr(iptrList.ToInt32()+nSize);
						}
					}
				
				try
				{
					// The assembled list is resolved as a whole. Any nonzero result or exception
					// discards it by returning IntPtr.Zero.
					int nResolvedNamesRes = ab.ResolveName (0, 0, null, lpAddrList);
					if (nResolvedNamesRes == 0)
					{
						return lpAddrList;
					}
					return IntPtr.Zero;
				}
				catch
				{
					return IntPtr.Zero;
				}
			}
			return IntPtr.Zero;
		}
        /// <summary>
        /// Finds the SMTP address for an Exchange address. It resolves the address, opens each
        /// returned PR_ENTRYID with OpenEntry, reads PR_EMS_AB_PROXY_ADDRESSES, and stops at the
        /// first proxy that begins with "SMTP:". It returns an empty string when resolving fails or
        /// no entry ID is found.
        /// </summary>
        private string GetSMTPAddress10(string address, IntPtr addrBookPtr)
		{
			object addrBook = null;
			string strSmtpAdddress = string.Empty;
			if (addrBookPtr != IntPtr.Zero)
			{
				// The extra reference is balanced by the Release in the outer finally block, so
				// the caller's own reference to addrBookPtr is left untouched.
				Marshal.AddRef(addrBookPtr);
			}
			try
			{
				addrBook = Marshal.GetObjectForIUnknown(addrBookPtr);
				IAddrBook ab = addrBook as IAddrBook; 
				if (ab !=  null)
				{
                    IntPtr iptrName = IntPtr.Zero;
                    IntPtr lpAdrList;
                    IntPtr lpColsResolve;
                    // Both 16-byte buffers are built by hand. lpAdrList is one SPropValue holding
                    // tag PR_DISPLAY_NAME_A and, at offset 8, the string pointer. lpColsResolve is
                    // a one-entry ADRLIST: the count at 0, then ulReserved, cValues = 1 and
                    // rgPropVals = lpAdrList at offsets 4, 8 and 12.
                    MAPIAllocateBuffer(16, out lpAdrList);
                    MAPIAllocateBuffer(16, out lpColsResolve);
                    Marshal.WriteInt32(lpAdrList, (int)PR_DISPLAY_NAME_A);
                    Marshal.WriteInt32(new IntPtr(lpAdrList.ToInt32() + 4), 0);
                    iptrName = Marshal.StringToHGlobalAnsi(address);
                    Marshal.WriteInt64(new IntPtr(lpAdrList.ToInt32() + 8), iptrName.ToInt32());
					
					Marshal.WriteInt32(lpColsResolve, 1);
                    Marshal.WriteInt32(new IntPtr(lpColsResolve.ToInt32() + 4), 0);
                    Marshal.WriteInt32(new IntPtr(lpColsResolve.ToInt32() + 8), 1);
                    Marshal.WriteInt32(new IntPtr(lpColsResolve.ToInt32() + 12), lpAdrList.ToInt32());

					try
					{
                        SPropValue spvTemp = new SPropValue();
						if (ab.ResolveName(0, MAPI_DIALOG, null, lpColsResolve) == 0)
						{
                            // Offsets 8 and 12 are read again because ResolveName replaces the
                            // entry's property array with the resolved properties and their count.
                            int nAmountEntrys = Marshal.ReadInt32(new IntPtr(lpColsResolve.ToInt32() + 8));
                            IntPtr itrRes = new IntPtr(Marshal.ReadInt32(new IntPtr(lpColsResolve.ToInt32() + 12)));

                            for (int j = 0; j < nAmountEntrys; j++)
							{
                                IntPtr lpEntryIDMail = IntPtr.Zero;
                                IntPtr lpSmtpAddressPropVal = IntPtr.Zero;
                                try
								{
                                    spvTemp = (SPropValue)Marshal.PtrToStructure(new IntPtr(itrRes.ToInt32() + (16 * j)), typeof(SPropValue));
                                    if (spvTemp.ulPropTag == PR_ENTRYID)
									{
                                        uint lpulObjType = 0;
                                        // For a binary property, the 64-bit value field packs the
                                        // byte count in its low 32 bits and the data pointer in
                                        // its high 32 bits.
                                        uint m_cbEntryId = (uint)(spvTemp.Value & 0xffffffff);
                                        IntPtr m_lpEntryId = new IntPtr((int)(spvTemp.Value >> 32));

                                        if (ab.OpenEntry(m_cbEntryId, m_lpEntryId,
                                         IntPtr.Zero, 0, out lpulObjType, out lpEntryIDMail) == 0)
										{
                                            if (MAPI.HrGetOneProp(lpEntryIDMail, PR_EMS_AB_PROXY_ADDRESSES, out lpSmtpAddressPropVal) == 0)
                                            {
                                                IntPtr itrSmtpAddress = IntPtr.Zero;
                                                SPropValue spv = (SPropValue)Marshal.PtrToStructure(lpSmtpAddressPropVal, typeof(SPropValue));
                                                // The multi-valued string property is unpacked the
                                                // same way: the count sits in the low half, and the
                                                // high half points to an array of 4-byte string
                                                // pointers.
                                                int nSmtpAddressCount = (int)(spv.Value & 0xffffffff);
                                                IntPtr iptrSmtpAddress = new IntPtr((int)(spv.Value >> 32));
                                                for (int k = 0; k < nSmtpAddressCount; k++)
												{
                                                    itrSmtpAddress = new IntPtr(Marshal.ReadInt32(new IntPtr(iptrSmtpAddress.ToInt32() + (4 * k))));
                                                    strSmtpAdddress = Marshal.PtrToStringAnsi(itrSmtpAddress);
                                                    // Only an exact uppercase prefix at position 0
                                                    // matches. Substring(5) drops the five characters of
                                                    // "SMTP:", so "SMTP:x" becomes "x".
                                                    if (strSmtpAdddress.IndexOf("SMTP:") == 0)
													{
                                                        strSmtpAdddress = strSmtpAdddress.Substring(5, strSmtpAdddress.Length - 5);
														break;
													}
												}
											}
										}
									}

								}
								catch
								{

								}
								finally
								{
                                    // The property buffer and the opened entry are freed for each
                                    // entry ID, including when reading it threw.
                                    if (lpSmtpAddressPropVal != IntPtr.Zero)
                                    {
                                        MAPIFreeBuffer(lpSmtpAddressPropVal);
                                    }
                                    if (lpEntryIDMail != IntPtr.Zero)
                                    {
                                        Marshal.Release(lpEntryIDMail);
                                    }
								}

							}

						}
					}
					finally
					{
                        if (iptrName != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(iptrName);
                        }
                        // The original property buffer is freed only while the entry still points
                        // to it, that is, when ResolveName did not replace it.
                        if (lpAdrList != IntPtr.Zero && Marshal.ReadInt32(new IntPtr(lpColsResolve.ToInt32() + 12)) == lpAdrList.ToInt32())
                        {
                            MAPIFreeBuffer(lpAdrList);
                        }
                        if (lpColsResolve != IntPtr.Zero)
                        {
                            MAPIFreeBuffer(lpColsResolve);
                        }
					}
					
				}
			}
			finally
			{
				// The RCW is released first, then the raw reference added at the start of the
				// method.
				adxUtils.ReleaseComObject(addrBook);
				if (addrBookPtr != IntPtr.Zero)
				{
					Marshal.Release(addrBookPtr);
				}

			}
			return strSmtpAdddress;
		}
	}
}
