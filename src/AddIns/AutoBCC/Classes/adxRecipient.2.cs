/*
 * Holds one recipient's address, display name, address type and MAPI recipient and display types.
 * The constructor fills the address fields through AddressParser. The other members render the
 * recipient back as text in several forms, and GetLegacyAddressLine writes the "Name (address)"
 * form that the parser reads.
 */
using System;

namespace ObroVik.Addins.AutoBCC.Classes
{
    // original Outlook recipient
    public struct adxRecipient
    {
        public string EMailAddress;
        public string DisplayName;
        public string AddressType;
        public UInt32 RecipientType;
        public UInt32 DisplayType;
        public string SMTPAddress;

        /// <summary>
        /// Parses user friendly address line for e-mail address and display name
        /// </summary>
        /// <param name="AddressLine">Input address line</param>
        /// <param name="recipientType">Recipient type</param>
        public adxRecipient(string AddressLine, UInt32 recipientType)
            : this()
        {
            // ": this()" first zeroes every field, which C# requires before a struct constructor
            // can call an instance method. As a result, SMTPAddress and DisplayType stay null and
            // 0.
            ParseAddressLine(AddressLine);
            RecipientType = recipientType;
        }

        public string DisplayNameLong
        {
            get
            {
                // This test is case-sensitive. An empty EMailAddress is always found, so the plain
                // DisplayName is returned; a null EMailAddress throws.
                if (DisplayName.IndexOf(EMailAddress) == -1)
                {
                    var result = DisplayName;
                    if (AddressType == "SMTP")
                    {
                        if(DisplayName.IndexOf("@") < 0)
                        {
                            result = string.Format("{0} ({1})", DisplayName, EMailAddress);
                        }
                        else
                        {
                            result = DisplayName;
                        }
                        return result;
                    }
                    else if (AddressType == "EX")
                    {
                        // This shows SMTPAddress, which the parsing constructor leaves null;
                        // formatting a null gives "Name ()" unless SMTPAddress is set elsewhere.
                        result = string.Format("{0} ({1})", DisplayName, SMTPAddress);
                    }
                    return result;
                }
                else
                {
                    return DisplayName;
                }
            }
        }

        public string OneOffAddress
        {
            get
            {
                if (!string.IsNullOrEmpty(AddressType) && !string.IsNullOrEmpty(EMailAddress))
                    return string.Format("{0}[{1}:{2}]", DisplayName.Trim(), AddressType.Trim(), EMailAddress.Trim());

                if (string.IsNullOrEmpty(EMailAddress))
                    return DisplayName;
                else
                    return EMailAddress;
            }
        }

        public override string ToString()
        {
            string Res = string.Empty;
            
            if (string.IsNullOrEmpty(EMailAddress) || DisplayName.IndexOf(EMailAddress, StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                Res = DisplayName;
            }
            else
            {
                Res = string.Format("{0} <{1}>", DisplayName, EMailAddress);
            }
            return Res;
        }

        public string GetLegacyAddressLine()
        {
            string Res = string.Empty;

            if (string.IsNullOrEmpty(EMailAddress) || DisplayName.IndexOf(EMailAddress, StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                Res = DisplayName;
            }
            else
            {
                Res = string.Format("{0} ({1})", DisplayName, EMailAddress);
            }
            return Res;
        }

        public static bool MatchByAddressAndType(adxRecipient recipient1, adxRecipient recipient2)
        {
            bool Res = false;

            // Addresses are compared ignoring case, and display names are compared only when both
            // addresses are null or empty. RecipientType must match in every case.
            Res = (string.IsNullOrEmpty(recipient1.EMailAddress) && string.IsNullOrEmpty(recipient2.EMailAddress) ?
                              string.Equals(recipient1.DisplayName, recipient2.DisplayName, StringComparison.InvariantCultureIgnoreCase) :
                              string.Equals(recipient1.EMailAddress, recipient2.EMailAddress, StringComparison.InvariantCultureIgnoreCase))
                              && recipient1.RecipientType == recipient2.RecipientType;

            return Res;
        }

        public void ParseAddressLine(string AddressLine)
        {
            var result = AddressParser.ParseAddress(AddressLine);
            EMailAddress = result.EMailAddress;
            DisplayName = result.DisplayName;
            AddressType = result.AddressType;
        }

    }

}
