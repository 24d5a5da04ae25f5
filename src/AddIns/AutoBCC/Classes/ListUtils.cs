/*
 * Extension helpers for lists. Exchange swaps the positions of two items already in a list.
 * ToDelimitedText joins any IList into one string, and its overloads differ only in how quoting is
 * chosen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    public static class ListUtils
    {
        /// <summary>
        /// Looks up both items by IndexOf, so the first equal occurrence of each is swapped, and
        /// the list must contain both or the indexer throws.
        /// </summary>
        public static void Exchange<T>(this List<T> list, T object1, T object2)
        {
            int idx1 = list.IndexOf(object1);
            int idx2 = list.IndexOf(object2);
            T tmp = object2;
            list[idx2] = object1;
            list[idx1] = tmp;
        }

        public static string ToDelimitedText(this IList Strings, string Delimiter)
        {
            return ToDelimitedText(Strings, Delimiter, string.Empty, false);
        }

        public static string ToDelimitedText(this IList Strings, string Delimiter, string QuoteMark)
        {
            return ToDelimitedText(Strings, Delimiter, QuoteMark, true);
        }

        public static string ToDelimitedText(this IList Strings, string Delimiter, string QuoteMark, bool QuoteSingleValue)
        {
            StringBuilder buf = new StringBuilder();
            // The quote mark is used only when it is non-empty, and for a single item only when
            // QuoteSingleValue is set; for example ["a","b"] with "," and "'" gives 'a','b'.
            bool BeQuoted = (!string.IsNullOrEmpty(QuoteMark) && (Strings.Count > 1 || QuoteSingleValue));
            for (int i = 0; i < Strings.Count; i++)
            {
                if (i > 0)
                {
                    buf.Append(Delimiter);
                }
                if (BeQuoted)
                {
                    buf.Append(QuoteMark);
                }
                // A null item throws here, because ToString is called on every element.
                buf.Append(Strings[i].ToString());
                if (BeQuoted)
                {
                    buf.Append(QuoteMark);
                }
            }
            return buf.ToString();
        }
    }
}
