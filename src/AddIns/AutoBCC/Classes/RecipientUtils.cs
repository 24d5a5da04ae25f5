/*
 * Extension that maps recipients to their EMailAddress values in the same order, turning each null
 * into an empty string.
 */
using System.Collections.Generic;

namespace ObroVik.Addins.AutoBCC.Classes
{
    public static class RecipientUtils
    {
        public static List<string> GetAddresses(this List<adxRecipient> recipients)
        {
            List<string> Res = new List<string>();

            foreach (var r in recipients)
            {
                Res.Add(r.EMailAddress ?? string.Empty);
            }

            return Res;
        }
    }
}
