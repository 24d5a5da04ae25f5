/*
 * Captures a snapshot of one Outlook mail item: its recipients (also split into To, CC and BCC
 * lists), the names of visible attachments, the subject, the sent-on-behalf address and name, and
 * the sending account matched against the add-in's Outlook accounts. Connect, which the second
 * constructor also calls, first clears earlier state through disconnect and then fills each part
 * in order. If a step throws, the error is logged and the later parts keep their cleared values.
 * COM objects fetched along the way are released in finally blocks. Properties are read through
 * the late-bound PropertyAccessor, or on older hosts through raw MAPI calls in getMAPIProp.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Reflection;

namespace ObroVik.AddIns.AutoBCC {
   using MAPI = global::MAPI.MAPI;
   [ComVisible(false)]
   public sealed class MailItemInfo {
      /// <summary>
      /// Set by Connect and cleared by disconnect, which does not call a COM release on it.
      /// </summary>
      private Outlook.MailItem mailItem;
      private readonly Classes.AdxOutlookAccounts outlookAccounts;
      /// <summary>
      /// This list and AttachmentNames are created once and cleared on each Connect, so outside
      /// references see them refilled in place.
      /// </summary>
      public readonly List<Classes.adxRecipient> Recipients;
      public readonly List<string> AttachmentNames;
      /// <summary>
      /// Host major version, read once per instance. getSenderAccount compares it with 12 to choose
      /// between PropertyAccessor and raw MAPI.
      /// </summary>
      private int nVersion = AddinManager.Getinstance().Module.HostMajorVersion;
      /// <summary>
      /// Boolean property read for each attachment; attachments where it is true are left out of
      /// AttachmentNames.
      /// </summary>
      private const string PR_ATTACHMENT_HIDDEN
         = @"http://schemas.microsoft.com/mapi/proptag/0x7FFE000B";
      /// <summary>
      /// The three typed lists are built by FindAll after each fill. They are null between
      /// disconnect and the end of fillRecipientsList, and they do not follow later changes to
      /// Recipients.
      /// </summary>
      public List<Classes.adxRecipient> RecipientsTO { get; private set; }
      public List<Classes.adxRecipient> RecipientsCC { get; private set; }
      public List<Classes.adxRecipient> RecipientsBCC { get; private set; }
      public string Subject { get; private set; }
      public Classes.MailAccount SendUsingAccount { get; private set; }
      public string SenderRepresentingEmailAddress { get; private set; }
      public string SenderRepresentingName { get; private set; }

      /// <summary>
      /// Leaves the instance empty. SendUsingAccount is allocated here once and later filled in
      /// place by Assign.
      /// </summary>
      public MailItemInfo(Classes.AdxOutlookAccounts outlookAccounts) {
        this.outlookAccounts = outlookAccounts;
        this.AttachmentNames = new List<string>();
        this.Recipients = new List<Classes.adxRecipient>();
        this.SendUsingAccount = new Classes.MailAccount();
      }
      
      public MailItemInfo(Classes.AdxOutlookAccounts outlookAccounts, Outlook.MailItem item)
          : this(outlookAccounts) {
        this.Connect(item);
      }

      /// <summary>
      /// disconnect runs first so that a second Connect replaces the earlier data instead of
      /// appending to it. mailItem must be set before the fill and property helpers run, because
      /// they read it. If any step throws, the exception is logged and the remaining steps are
      /// skipped.
      /// </summary>
      public void Connect(Outlook.MailItem item) {
         try {
            this.disconnect();
            this.mailItem = item;
            fillRecipientsList(this.Recipients);
            fillAttachmentNames(this.AttachmentNames);
            this.Subject = item.Subject;
            this.SenderRepresentingEmailAddress = this.getRepresentingEMailAddress();
            this.SenderRepresentingName = getRepresentingName();
            // Look up sender account
            var senderAccount = this.getSenderAccount(this.mailItem);
            this.SendUsingAccount.Assign(this.findMatchedOutlookAccount(senderAccount));
         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.Connect", ex);
         }
      }

      /// <summary>
      /// If the message names no account, the account list is reloaded and the default account is
      /// used. Otherwise the match is tried against the current list and, if that fails, once more
      /// after Load() reloads the list. If nothing matches, it falls back to the default account.
      /// On an exception, the error is logged and the value found before it is returned, which may
      /// be null.
      /// </summary>
      private Classes.MailAccount findMatchedOutlookAccount(Classes.MailAccount senderAccount) {
         Classes.MailAccount result = null;
         try {
            if (string.IsNullOrEmpty(senderAccount.AccountName)) {
               outlookAccounts.Load();
               result = outlookAccounts.GetDefaultAccount();
            } else {
               for (int attempt = 1; attempt <= 2 && result == null; attempt++) {
                  if (attempt > 1) {
                     outlookAccounts.Load();
                  }
                  result = findSendUsingAccount(senderAccount);
                  if (result != null)
                     break;
               }
            }
            if (result == null) {
               result = outlookAccounts.GetDefaultAccount();
            }
         } catch(Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.findMatchedOutlookAccount", ex);
         }
         return result;
      }

      /// <summary>
      /// Tries the match rules from strictest to loosest and returns the first hit: number and
      /// address, then number and name (both only when the message carries an account number), then
      /// name and address. The last rule, address alone, is accepted only when exactly one account
      /// matches. A second match resets the result to null and stops, so two accounts sharing one
      /// address give null and the caller falls back to the default account.
      /// </summary>
      private Classes.MailAccount findSendUsingAccount(Classes.MailAccount senderAccount) {
         Classes.MailAccount result = null;
         try {
            if (!string.IsNullOrEmpty(senderAccount.AccountNumber)) {
               foreach (Classes.MailAccount account in outlookAccounts) {
                  if (account.Match(senderAccount, Classes.AccountMatchKind.NumberAndAddress)) {
                     return account;
                  }
               }
            }

            if (!string.IsNullOrEmpty(senderAccount.AccountNumber)) {
              foreach(Classes.MailAccount account in outlookAccounts) {
                if (account.Match(senderAccount, Classes.AccountMatchKind.NumberAndName)) {
                  return account;
                }
              }
            }

            foreach(Classes.MailAccount account in outlookAccounts) {
              if (account.Match(senderAccount, Classes.AccountMatchKind.NameAndAddress)) {
                return account;
              }
            }

            foreach(Classes.MailAccount account in outlookAccounts) {
              if (account.Match(senderAccount, Classes.AccountMatchKind.Address)) {
                if (result == null) {
                  result = account;
                } else {
                  result = null;
                  break;
                }
              }
            }
         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.findSendUsingAccount", ex);
         }
         return result;
      }

      //=========================================================================

      private void disconnect() {
         // Resets every field that Connect fills. The lists keep their instances, and
         // SendUsingAccount is cleared in place rather than replaced.
         try {
            this.mailItem = null;
            this.Subject = string.Empty;
            this.SenderRepresentingEmailAddress = string.Empty;
            this.SenderRepresentingName = string.Empty;
            this.Recipients.Clear();
            this.RecipientsTO = null;
            this.RecipientsCC = null;
            this.RecipientsBCC = null;
            this.AttachmentNames.Clear();
            this.SendUsingAccount.Clear();
         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.disconnect", ex);
         }
      }

      //=========================================================================

      private string getRepresentingEMailAddress() {
         // Reads the property named in the URI through PropertyAccessor, resolving both the
         // accessor and its GetProperty call late-bound by name. Any failure, including a missing
         // property, leaves the empty string.
         string result = string.Empty;

         object propertyAccessorObject = null;
         try {
            // This Invoke syntax only works for Outlook 2007+
            propertyAccessorObject
                    = mailItem.GetType()
                              .InvokeMember("PropertyAccessor",
                                            BindingFlags.GetProperty, null,
                                            mailItem, null);
            result
                = (string) propertyAccessorObject.GetType()
                                                 .InvokeMember("GetProperty",
                                                               BindingFlags.GetProperty, null,
                                                               propertyAccessorObject,
                                                               new object[] {
                                                                 @"http://schemas.microsoft.com/mapi/proptag/0x0065001E"
                                                               });
         } catch(Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.getRepresentingEMailAddress", ex);
         } finally {
            // The accessor is released whether or not GetProperty succeeded; mailItem itself is
            // not released here.
            if (propertyAccessorObject != null) {
               ObroVik.AddIns.Common.adxUtils.ReleaseComObject(propertyAccessorObject);
            }
            propertyAccessorObject = null;
         }

         return result;
      }

      private string getRepresentingName() {
         // Performs the same late-bound read as getRepresentingEMailAddress for a different
         // property tag and returns empty on failure.
         string result = string.Empty;

         object propertyAccessorObject = null;
         try {
            // This Invoke syntax only works for Outlook 2007+
            propertyAccessorObject
                    = mailItem.GetType()
                              .InvokeMember("PropertyAccessor",
                                            BindingFlags.GetProperty, null,
                                            mailItem, null);
            result
                = (string) propertyAccessorObject.GetType()
                                                 .InvokeMember("GetProperty",
                                                               BindingFlags.GetProperty, null,
                                                               propertyAccessorObject,
                                                               new object[] {
                                                                 @"http://schemas.microsoft.com/mapi/proptag/0x0042001F"
                                                               });
         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.getRepresentingName", ex);
         } finally {
            if (propertyAccessorObject != null) {
               ObroVik.AddIns.Common.adxUtils.ReleaseComObject(propertyAccessorObject);
            }
            propertyAccessorObject = null;
         }

         return result;
      }

      private Classes.MailAccount getSenderAccount(Outlook.MailItem item) {
         // ProfileName is always set from the current profile. The account fields are filled only
         // when the account property is non-empty.
         Classes.MailAccount result = new Classes.MailAccount();
         try {
            string acctInfo = string.Empty;
            // Hosts with major version 12 or above go through PropertyAccessor; older hosts read
            // the same tag through MAPIOBJECT and getMAPIProp.
            if (nVersion >= 12) {
               object propertyAccessorObject
                    = item.GetType()
                          .InvokeMember("PropertyAccessor",
                                        BindingFlags.GetProperty, null,
                                        item, null);
               acctInfo
                   = (string) propertyAccessorObject.GetType()
                                                    .InvokeMember("GetProperty",
                                                                  BindingFlags.GetProperty, null,
                                                                  propertyAccessorObject,
                                                                  new object[] {
                                                                @"http://schemas.microsoft.com/mapi/proptag/0x0E28001E"
                                                                  });
            } else {
               acctInfo = getMAPIProp(item.MAPIOBJECT, 0x0E28001E);
            }
            result.ProfileName = AddinManager.Getinstance().Module.OutlookProfileName;
            if (!string.IsNullOrEmpty(acctInfo)) {
               result.longNameForLog = acctInfo;
               char sep = (char) 1;
               string[] values = acctInfo.Split(sep);
               result.AccountNumber = values[0];
               result.EMailAddress = values[1];
               result.AccountName = values[2];
            }
         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.getSenderAccount", ex);
         }
         return result;
      }

      /// <summary>
      /// Clears the list, then walks the 1-based Attachments collection. Embedded OLE objects are
      /// skipped, and so are attachments whose hidden property reads true. If that property cannot
      /// be read, the attachment counts as visible and its name is kept.
      /// </summary>
      private void fillAttachmentNames(List<string> aAttachmentNames) {
         Outlook.Attachments tempAttachments = null;
         try {
            aAttachmentNames.Clear();

            tempAttachments = this.mailItem.Attachments;
            for (int i = 1; i <= tempAttachments.Count; i++) {
               Outlook.Attachment attachment = null;
               Outlook.PropertyAccessor accessor = null;
               try {
                  attachment = tempAttachments[i];
                  if (attachment.Type == Outlook.OlAttachmentType.olOLE)
                     continue;

                  accessor = attachment.PropertyAccessor;
                  object tempValue = null;

                  try {
                     tempValue = accessor.GetProperty(PR_ATTACHMENT_HIDDEN);
                  } catch (Exception) {
                     // PropertyAccessor.GetProperty issue
                  }

                  if (null != tempValue && (bool) tempValue)
                     continue;

                  aAttachmentNames.Add(attachment.FileName);
               } finally {
                  if (attachment != null)
                     Common.adxUtils.ReleaseComObject(attachment);
                  attachment = null;
                  if (accessor != null)
                     Common.adxUtils.ReleaseComObject(accessor);
                  accessor = null;
               }
            }
         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.fillAttachmentNames", ex);
         } finally {
            Common.adxUtils.ReleaseComObject(tempAttachments);
            tempAttachments = null;
         }
      }

      //=========================================================================

      private void fillRecipientsList(List<Classes.adxRecipient> aRecipients) {
         Outlook.Recipients tempRecipients = null;
         try {
            // Clears the list, then walks the 1-based Recipients collection.
            aRecipients.Clear();

            tempRecipients = this.mailItem.Recipients;
            if (null != tempRecipients) {
               for (int i = 1; i <= tempRecipients.Count; i++) {
                  Outlook.Recipient recipient = null;
                  Outlook.AddressEntry addressEntry = null;
                  recipient = tempRecipients[i];

                  if (null != recipient) {

                     // Resolve asks Outlook to resolve the recipient against the address book
                     // before AddressEntry is read. Recipients that still have no AddressEntry are
                     // skipped.
                     recipient.Resolve();

                     addressEntry = recipient.AddressEntry;
                     if (null != addressEntry && null != addressEntry) {
                        var item = new Classes.adxRecipient();
                        item.EMailAddress = recipient.Address;
                        item.DisplayName = recipient.Name;
                        item.RecipientType = (uint) recipient.Type;
                        // SMTPAddress comes from adxAddressBook for every entry type; how
                        // EMailAddressEX is set depends on the type below.
                        item.SMTPAddress = adxAddressBook.GetSMTPAddress(addressEntry);
                        item.AddressType = addressEntry.Type;
                        // Exchange entries take EMailAddressEX from the Exchange user's primary
                        // SMTP address through late binding; if that read throws, the field stays
                        // null. Other types reuse recipient.Address.
                        if (addressEntry.Type == "EX") {
                           object exchangeUser = addressEntry.GetType()
                                                             .InvokeMember("GetExchangeUser",
                                                                           BindingFlags.InvokeMethod, null,
                                                                           addressEntry, null);
                           try {
                              try {
                                 item.EMailAddressEX = (string) exchangeUser.GetType()
                                                                            .InvokeMember("PrimarySmtpAddress",
                                                                                          BindingFlags.GetProperty, null,
                                                                                          exchangeUser, null);
                              } catch (Exception) { }
                           } finally {
                              if (exchangeUser != null) {
                                 ObroVik.AddIns.Common.adxUtils.ReleaseComObject(exchangeUser);
                              }
                           }
                        } else {
                           item.EMailAddressEX = recipient.Address;
                        }
                        aRecipients.Add(item);
                     }
                     // Each recipient and its entry are released inside the loop, before the next
                     // index is read.
                     if (null != addressEntry) {
                        Common.adxUtils.ReleaseComObject(addressEntry);
                        addressEntry = null;
                     }
                     if (null != recipient) {
                        Common.adxUtils.ReleaseComObject(recipient);
                        recipient = null;
                     }
                  }
               }
            }
         } catch(Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.fillRecipientsList", ex);
         } finally {
            Common.adxUtils.ReleaseComObject(tempRecipients);
         }

          // Runs after the try, so even when an exception cut the loop short, the lists are built
          // from the recipients added before it.
          RecipientsTO = Recipients.FindAll(recipientItem => 
             recipientItem.RecipientType == (uint) Outlook.OlMailRecipientType.olTo);
          RecipientsCC = Recipients.FindAll(recipientItem => 
             recipientItem.RecipientType == (uint) Outlook.OlMailRecipientType.olCC);
          RecipientsBCC = Recipients.FindAll(recipientItem => 
             recipientItem.RecipientType == (uint) Outlook.OlMailRecipientType.olBCC);
      }

      /// <summary>
      /// Contact record built by processAddresList, where Email3Address is always set to empty.
      /// </summary>
      struct olContact {
         public string EntryID;
         public string FullName;
         public string Email1Address;
         public string Email2Address;
         public string Email3Address;
         public string FirstName;
         public string LastName;
      }
      //=========================================================================
      private List<olContact> processAddresList(Outlook.AddressList addresList) {
         // Collects one olContact for each Exchange user entry in the address list and skips other
         // entry types. Email1Address holds the primary SMTP address and Email2Address the entry's
         // own address. An exception ends the scan, and the contacts gathered up to that point are
         // returned.
         List<olContact> result = new List<olContact>();
         Outlook.AddressEntries entries = null;
         try {
            entries = addresList.AddressEntries;

            for (int i = 1; i <= entries.Count; i++) {
               Outlook.AddressEntry entry = null;
               try {
                  entry = entries[i];

                  // AddressEntryUserType and the Exchange user members are read late-bound by
                  // name.
                  if ((int)entry.GetType().InvokeMember("AddressEntryUserType", BindingFlags.GetProperty, null, entry, null)
                      != (int) Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
                     continue;

                  object exchangeUser = entry.GetType().InvokeMember("GetExchangeUser", BindingFlags.InvokeMethod, null, entry, null);
                  try {
                     string emailAddress = (string)exchangeUser.GetType().InvokeMember("PrimarySmtpAddress", BindingFlags.GetProperty, null, exchangeUser, null);
                     string firstName = (string)exchangeUser.GetType().InvokeMember("FirstName", BindingFlags.GetProperty, null, exchangeUser, null);
                     string fullName = (string)exchangeUser.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, exchangeUser, null);
                     string lastName = (string)exchangeUser.GetType().InvokeMember("LastName", BindingFlags.GetProperty, null, exchangeUser, null);
                     olContact item;
                     item.EntryID = entry.ID;
                     item.FullName = fullName;
                     item.FirstName = firstName;
                     item.LastName = lastName;
                     item.Email1Address = emailAddress;
                     item.Email2Address = entry.Address;
                     item.Email3Address = "";
                     result.Add(item);
                  } finally {
                     if (exchangeUser != null) {
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(exchangeUser);
                     }
                  }
               } finally {
                  // Each entry is released on every iteration, whether or not it was an Exchange
                  // user.
                  if (entry != null) {
                     ObroVik.AddIns.Common.adxUtils.ReleaseComObject(entry);
                  }
               }
            }

         } catch (Exception ex) {
            AddinManager.Logger.AddException("MailItemInfo.processAddresList", ex);
         } finally {
            if (entries != null) {
               ObroVik.AddIns.Common.adxUtils.ReleaseComObject(entries);
               entries = null;
            }
         }

         return result;
      }

      #region MAPI

      /// <summary>
      /// Returns empty for a null object, a failed QueryInterface or a missing property; otherwise
      /// it returns the property value read as an ANSI string. MAPIInitialize is called on every
      /// call.
      /// </summary>
      private static string getMAPIProp(object oMAPIObject, uint uiPropertyTag) {
        if (null == oMAPIObject) {
          return string.Empty;
        }
        var result = string.Empty;
        IntPtr pPropValue = IntPtr.Zero, iUnknown = IntPtr.Zero, pUnknown = IntPtr.Zero;
        try {
          MAPI.MAPIInitialize(IntPtr.Zero);
          // Two interface pointers are held, iUnknown from the object and pUnknown from
          // QueryInterface. The finally releases each one once and frees the property buffer with
          // MAPIFreeBuffer, and the early returns inside the try still pass through it.
          iUnknown = Marshal.GetIUnknownForObject(oMAPIObject);
          Guid guidMessageObject = new Guid("{00020303-0000-0000-C000-000000000046}");
          int hr = Marshal.QueryInterface(iUnknown, ref guidMessageObject, out pUnknown);
          if (hr != 0) {
            return string.Empty;
          }
          try {
            MAPI.HrGetOneProp(pUnknown, uiPropertyTag, out pPropValue);
            if (pPropValue == IntPtr.Zero) {
              return string.Empty;
            }
            // The 8-byte union at offset 8 of the returned SPropValue is taken as a pointer to the
            // string.
            var prop = (SPropValue) (Marshal.PtrToStructure(pPropValue, typeof(SPropValue)));
            result = Marshal.PtrToStringAnsi(new IntPtr(prop.Value));
          } catch (Exception ex) {
            throw ex;
          }
        } finally {
          if (pPropValue != IntPtr.Zero) {
            MAPI.MAPIFreeBuffer(pPropValue);
          }
          if (pUnknown != IntPtr.Zero) {
            Marshal.Release(pUnknown);
          }
          if (iUnknown != IntPtr.Zero) {
            Marshal.Release(iUnknown);
          }
        }
        return result;
      }

      #endregion
   }

   /// <summary>
   /// Managed view of a MAPI property value, 16 bytes in total: the tag at offset 0, padding at 4,
   /// and every value field overlapping at offset 8. Which field is meaningful depends on the type
   /// encoded in ulPropTag, and value and Value read the same 8 bytes.
   /// </summary>
   [StructLayout(LayoutKind.Explicit, Size = 16)]
   internal struct SPropValue {
     [FieldOffset(0)]
     public uint ulPropTag;
     [FieldOffset(4)]
     public Int32 dwAlignPad;
     [FieldOffset(8)]
     public Int16 i;
     [FieldOffset(8)]
     public Int32 l;
     [FieldOffset(8)]
     public uint ul;
     [FieldOffset(8)]
     public Int64 value;
     [FieldOffset(8)]
     public IntPtr ptr;
     [FieldOffset(8)]
     public Int64 Value;

     /// <summary>
     /// These two properties read ptr as a null-terminated ANSI or Unicode string.
     /// </summary>
     public string lpszA { get { return Marshal.PtrToStringAnsi(ptr); } }

     public string lpszW { get { return Marshal.PtrToStringUni(ptr); } }
   }
}
