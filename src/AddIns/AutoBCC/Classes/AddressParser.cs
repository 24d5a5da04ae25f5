/*
 * Splits a user-typed address line into an e-mail address, a display name and an address type.
 * ParseAddress first tries TryGetExchangeAddress, which looks for an "EX:" marker or an "/O=" path
 * anywhere in the line. Only when neither is found does it fall back to the "Name (address)" form,
 * through ExtractEMail, ExtractDisplayName and ExtractAddressType. The returned address and name
 * are trimmed and never null, and AddressType is "EX", "SMTP" or empty.
 */
using System;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    public static class AddressParser
    {
        public struct AddressRec
        {
            public string EMailAddress;
            public string DisplayName;
            public string AddressType;
        }
        private const string ADDRTYPE_SMTP = "SMTP";
        private const string ADDRTYPE_EXCHANGE = "EX";
        private const string ADDRESS_OPEN_BRACKET = "(";
        private const string ADDRESS_CLOSE_BRACKET = ")";

        public static AddressRec ParseAddress(string AddressLine)
        {
            AddressRec Res = new AddressRec();

            AddressRec exch = new AddressRec(); 
            if (TryGetExchangeAddress(AddressLine, out exch))
            {
                Res = exch;
            }
            else
            {
                Res.EMailAddress = ExtractEMail(AddressLine);
                Res.DisplayName = ExtractDisplayName(AddressLine);
                Res.AddressType = ExtractAddressType(Res.EMailAddress);
                if(!string.IsNullOrEmpty(Res.AddressType))
                {
                    var markup = Res.AddressType + ':';
                    var index = Res.EMailAddress.IndexOf(markup, StringComparison.InvariantCultureIgnoreCase);
                    var index_last_symbol = index + markup.Length;
                    Res.EMailAddress = Res.EMailAddress.Substring(index_last_symbol);
                }
                else
                {
                    var IsSMTP = ContainsSMTPAddress(Res.EMailAddress);
                    if (IsSMTP)
                    {
                        Res.AddressType = ADDRTYPE_SMTP;
                    }
                }
            }

            Res.EMailAddress = Res.EMailAddress.Trim();
            Res.DisplayName = Res.DisplayName.Trim();

            return Res;
        }

        private static string ExtractAddressType(string AEmailAddress)
        {
            string Res = string.Empty;
            if (AEmailAddress.StartsWith("SMTP:", StringComparison.InvariantCultureIgnoreCase))
            {
                Res = ADDRTYPE_SMTP;
            }
            else if (AEmailAddress.StartsWith("EX:", StringComparison.InvariantCultureIgnoreCase))
            {
                Res = ADDRTYPE_EXCHANGE;
            }
            return Res;
        }

        //Extracts e-mail address from legacy address
        private static string ExtractEMail(string s)
        {
            string Res = string.Empty;
            // The last '(' and the last ')' are used, so a bracket inside the name does not split
            // it; the ')' must come after the '('.
            int LeftBracketIndex = s.LastIndexOf(ADDRESS_OPEN_BRACKET);
            int RightBracketIndex = s.LastIndexOf(ADDRESS_CLOSE_BRACKET);
            if (-1 != LeftBracketIndex && -1 != RightBracketIndex && RightBracketIndex > LeftBracketIndex)
            {
                string displayName = s.Substring(0, Math.Max(0, LeftBracketIndex - 1));
                string result = s.Substring(LeftBracketIndex + 1, RightBracketIndex - LeftBracketIndex - 1);

                if (!string.IsNullOrEmpty(displayName.Trim()))
                {
                    Res = result;
                }
                else 
                {
                    // When there is nothing before the brackets, the whole input, brackets
                    // included, is kept if it looks like an SMTP address; otherwise the result
                    // stays empty.
                    var IsSMTP = ContainsSMTPAddress(s);
                    if (IsSMTP)
                        Res = s;
                }
            }
            else
            {
                // With no bracket pair, the whole line counts as the address only if it looks like
                // SMTP, so a plain name gives an empty address.
                var IsSMTP = ContainsSMTPAddress(s);
                if(IsSMTP)
                    Res = s;
            }
            return Res.Trim();
        }

        //Extracts display name from legacy address
        private static string ExtractDisplayName(string s)
        {
            string Res = s.Trim();
            int LeftBracketIndex = s.LastIndexOf(ADDRESS_OPEN_BRACKET);
            int RightBracketIndex = s.LastIndexOf(ADDRESS_CLOSE_BRACKET);
            if (-1 != LeftBracketIndex && -1 != RightBracketIndex && RightBracketIndex > LeftBracketIndex)
            {
                Res = s.Substring(0, Math.Max(0, LeftBracketIndex - 1));
                if (string.IsNullOrEmpty(Res.Trim()))
                {
                    Res = s.Trim();
                }
            }
            return Res.Trim();
        }

        private static bool ContainsSMTPAddress(string AAddress)
        {
            bool Res = false;
            var address = AAddress.Trim();
            var indexOfAt = address.IndexOf('@');
            Res = (indexOfAt > 0) && (address.IndexOf('.', indexOfAt + 1) > (indexOfAt + 1));

            return Res;
        }

        //Обработка Exchange адресов. В общем случае работает так же, как обычный метод ParseAddress. Кроме спец. адресов Exchange.
        private static bool TryGetExchangeAddress(string AddressLine, out AddressRec OutAddressRec)
        {
            bool result = false;

            OutAddressRec = new AddressRec();
            /*
             * Возможные входные значения:
             * sdf sdf <sfd/oba/ewq/fdfd>
             * sdf sdf(sfd/oba/ewq/fdfd)
             * sfd/oba/ewq/fdfd
             * fx:/.../../ewq:fdfd
             * 
             */
            int ExchangeAdderss_StartIndex = -1;
            int DisplayName_EndIndex = -1;

            string ExAddressMarkup = ADDRTYPE_EXCHANGE + ':';

            // The first case-insensitive occurrence of "EX:" anywhere in the line is taken as the
            // marker.
            var index = AddressLine.IndexOf(ExAddressMarkup, StringComparison.InvariantCultureIgnoreCase);
            
            if (index > -1)
            {
                //Есть явная метка начала EX адреса              
                ExchangeAdderss_StartIndex = index + ExAddressMarkup.Length;
                // The name ends one character before the marker, which drops the separator between
                // the name and the address.
                DisplayName_EndIndex = index - 1;
            }
            else
            {
                // Without the marker, the "/O=" path is itself the address, so the match position
                // is kept rather than skipped.
                ExchangeAdderss_StartIndex = AddressLine.IndexOf("/O=", StringComparison.InvariantCultureIgnoreCase);
                if (ExchangeAdderss_StartIndex > -1)
                {
                    DisplayName_EndIndex = ExchangeAdderss_StartIndex - 1;
                }
            }

            result = ExchangeAdderss_StartIndex > -1;

            if (result)
            {                
                //Есть явные признаки EX адреса
                OutAddressRec.AddressType = ADDRTYPE_EXCHANGE;
                OutAddressRec.EMailAddress = AddressLine.Substring(ExchangeAdderss_StartIndex).Trim();
                // This removes the closing bracket of the "Name (address)" form: "Jane
                // (/O=ORG/CN=JANE)" gives "/O=ORG/CN=JANE".
                if (OutAddressRec.EMailAddress.EndsWith(ADDRESS_CLOSE_BRACKET))
                {
                    OutAddressRec.EMailAddress = OutAddressRec.EMailAddress.Substring(0, OutAddressRec.EMailAddress.Length - 1);
                }
                //Display name
                OutAddressRec.DisplayName = string.Empty;
                // An end index of 0 or less means the marker is at or right after the start of the
                // line, so the name stays empty. In the example above the name is "Jane ", which
                // ParseAddress then trims.
                if (DisplayName_EndIndex > 0)
                {
                    OutAddressRec.DisplayName = AddressLine.Substring(0, DisplayName_EndIndex);
                    if (OutAddressRec.DisplayName.EndsWith(ADDRESS_OPEN_BRACKET))
                    {
                        OutAddressRec.DisplayName = OutAddressRec.DisplayName.Substring(0, OutAddressRec.DisplayName.Length - 1);
                    }
                }
            }

            return result;
        }
    }

}
