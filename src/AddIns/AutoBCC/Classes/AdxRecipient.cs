/*
 * Models one mail recipient as a value type holding a display name, several address forms and a
 * recipient type, and formats it for display and matching. The constructor fills the name and
 * address from a raw address line through AddressParser, while MailItemInfo sets the fields one by
 * one from Outlook. RecipientUtils flattens a list of recipients into address strings. Equality
 * and hashing use only the three address fields, so recipients that differ only in name or type
 * compare equal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.AutoBCC.Classes {
  [ComVisible(false)]
  public static class RecipientUtils {
    public static List<string> GetAddresses(this List<adxRecipient> recipients) {
      return GetAddresses(recipients, true);
    }
    public static List<string> GetAddresses(this List<adxRecipient> recipients, bool twoAddreses) {
      var result = new List<string>();
      foreach (var item in recipients) {
        if (twoAddreses) {
          result.Add(item.EMailAddressEX ?? string.Empty);
          result.Add(item.SMTPAddress ?? string.Empty);
        } else if (item.EMailAddressEX != item.SMTPAddress) {
          result.Add("(" + item.SMTPAddress + ") " + item.EMailAddressEX ?? string.Empty);
        } else {
          result.Add(item.EMailAddressEX ?? string.Empty);
        }
      }
      return result;
    }
  }
  [ComVisible(false)]
  public struct adxRecipient {
    public string SourceAddressLine;

    public string EMailAddress;
    /// <summary>
    /// MailItemInfo sets this to the primary SMTP address for Exchange entries and to the
    /// recipient's own address for other entries.
    /// </summary>
    public string EMailAddressEX;
    public string DisplayName;
    public string AddressType;
    /// <summary>
    /// Holds an Outlook OlMailRecipientType value cast to uint; MailItemInfo uses it to build the
    /// To, CC and BCC lists.
    /// </summary>
    public uint RecipientType;
    public uint DisplayType;
    public string SMTPAddress;

    public adxRecipient(string addressLine, uint recipientType) {
      // Zeroing every field first lets the constructor call the instance method ParseAddressLine,
      // which a C# struct constructor may do only after all fields are assigned; SMTPAddress and
      // EMailAddressEX stay null.
      this = new adxRecipient();
      SourceAddressLine = addressLine;
      ParseAddressLine(addressLine);
      RecipientType = recipientType;
    }

    public string DisplayNameLong {
      get {
        if (DisplayName.IndexOf(EMailAddress) == -1) {
          var result = DisplayName;

          if (AddressType == "SMTP") {
            if (DisplayName.IndexOf("@") < 0) {
              result = string.Format("{0} ({1})", DisplayName, EMailAddress);
            } else {
              result = DisplayName;
            }
            return result;
          }
          if (AddressType == "EX") {
            result = string.Format("{0} ({1})", DisplayName, SMTPAddress);
          }
          return result;
        }
        return DisplayName;
      }
    }

    public string OneOffAddress { get { return string.IsNullOrEmpty(AddressType) || string.IsNullOrEmpty(EMailAddress)
                                                  ? !string.IsNullOrEmpty(EMailAddress) ? EMailAddress : DisplayName
                                                  : string.Format("{0}[{1}:{2}]", DisplayName.Trim(), AddressType.Trim(), EMailAddress.Trim()); } }

    /// <summary>
    /// Uses the bare name when there is no address or the name already contains it, ignoring case.
    /// Otherwise it returns "Name &lt;address&gt;", preferring SMTPAddress over EMailAddress.
    /// </summary>
    public override string ToString() {
      var result = string.Empty;
      if (string.IsNullOrEmpty(EMailAddress) || DisplayName.IndexOf(EMailAddress, StringComparison.InvariantCultureIgnoreCase) > -1) {
        result = DisplayName;
      }
      else {
        result
            = string.Format("{0} <{1}>",
                            DisplayName,
                            string.IsNullOrEmpty(SMTPAddress) 
                              ? string.IsNullOrEmpty(EMailAddress) ? SourceAddressLine : EMailAddress 
                              : SMTPAddress);
      }
      return result;
    }

    public string GetLegacyAddressLine() {
      string result = string.Empty;
      if (string.IsNullOrEmpty(EMailAddress)
          || DisplayName.IndexOf(EMailAddress, StringComparison.InvariantCultureIgnoreCase) > -1) {
        result = DisplayName;
      } else {
        result = string.Format("{0} ({1})", DisplayName, EMailAddress);
      }
      return result;
    }

    /// <summary>
    /// Two recipients match when their addresses are equal ignoring case; when both addresses are
    /// empty, their display names are compared instead. Their recipient types must also be equal.
    /// If only one address is empty, the match fails. Every comparison is written to the add-in
    /// log.
    /// </summary>
    public static bool MatchByAddressAndType(adxRecipient recipient1, adxRecipient recipient2) {
      var result = false;
      AddinManager.Logger.AddMessage("    Match by address and type");
      result = (string.IsNullOrEmpty(recipient1.EMailAddress) && string.IsNullOrEmpty(recipient2.EMailAddress))
                ? string.Equals(recipient1.DisplayName, recipient2.DisplayName, StringComparison.InvariantCultureIgnoreCase)
                : string.Equals(recipient1.EMailAddress, recipient2.EMailAddress, StringComparison.InvariantCultureIgnoreCase);
      result = result && (recipient1.RecipientType == recipient2.RecipientType);
      AddinManager.Logger.AddMessage(string.Format("        Existing EMailAddress: {0}; New EMailAddress: {1}", 
                                      recipient1.EMailAddress, recipient2.EMailAddress));
      AddinManager.Logger.AddMessage(string.Format("        Existing DisplayName: {0}; New DisplayName: {1}", 
                                      recipient1.DisplayName, recipient2.DisplayName));
      AddinManager.Logger.AddMessage(string.Format("        Existing RecipientType: {0}; New RecipientType: {1}", 
                                      recipient1.RecipientType, recipient2.RecipientType));
      AddinManager.Logger.AddMessage(string.Format("        Result: {0}", result.ToString()));
      return result;
    }

    public void ParseAddressLine(string addressLine) {
      var addrRec = AddressParser.ParseAddress(addressLine);
      this.EMailAddress = addrRec.EMailAddress;
      this.DisplayName = addrRec.DisplayName;
      this.AddressType = addrRec.AddressType;
    }

    /// <summary>
    /// Compares the three address fields with ordinal, case-sensitive equality and ignores
    /// DisplayName and RecipientType.
    /// </summary>
    public override bool Equals(object obj) {
      if (obj == null) return false;
      if(!(obj is adxRecipient)) return false;

      if (((adxRecipient)obj).EMailAddress != this.EMailAddress) return false;
      if (((adxRecipient)obj).SMTPAddress != this.SMTPAddress) return false;
      if (((adxRecipient)obj).EMailAddressEX != this.EMailAddressEX) return false;

      return true;
    }

    /// <summary>
    /// Combines the same three fields as Equals with the 17/31 multiply-add scheme, counting nulls
    /// as zero. The unchecked block lets the product wrap on overflow instead of throwing.
    /// </summary>
    public override int GetHashCode() {
      unchecked {
        var hash = 17;
        hash = hash * 31 + (EMailAddress == null ? 0 : EMailAddress.GetHashCode());
        hash = hash * 31 + (SMTPAddress == null ? 0 : SMTPAddress.GetHashCode());
        hash = hash * 31 + (EMailAddressEX == null ? 0 : EMailAddressEX.GetHashCode());
        return hash;
      }
    }
  }
}
