/*
 * A string list used for rule values, whose lookups ignore case using invariant culture rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    public class ValueList : List<string>
    {
        /// <summary>
        /// Declared with new rather than override, so this case-insensitive exact match applies
        /// only when called through a ValueList reference; a List&lt;string&gt; reference still
        /// uses the base Contains.
        /// </summary>
        public new bool Contains(string s)
        {
            foreach (string item in this)
            {
                if (string.Compare(item, s, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if any entry appears inside s, ignoring case; for example "inv" matches
        /// "Invoice 12". An empty entry matches every non-empty s.
        /// </summary>
        public bool FindValuesInText(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            foreach (string x in this)
            {
                if (s.IndexOf(x, StringComparison.InvariantCultureIgnoreCase) >= 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike FindValuesInText, empty entries are skipped here. A null element in strings
        /// throws when it is reached.
        /// </summary>
        public bool FindValuesInStrings(List<string> strings)
        {
            if (strings.Count == 0)
                return false;
            foreach (string checkedString in this)
            {
                for (int i = 0; i < strings.Count; i++)
                {
                    if (!string.IsNullOrEmpty(checkedString) && (strings[i].IndexOf(checkedString, StringComparison.InvariantCultureIgnoreCase) >= 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the contents with source, keeping its order and any duplicates.
        /// </summary>
        public void Assign(IEnumerable<string> source)
        {
            Clear();
            AddRange(source);
        }
    }
}
