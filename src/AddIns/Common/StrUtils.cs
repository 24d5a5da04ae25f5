/*
 * Compares strings but counts null and empty as equal, so Equals(null, "") is true; the overload
 * passes its comparison type to string.Equals.
 */
using System;

namespace ObroVik.AddIns.Common
{
    public static class StrUtils
    {
        public static bool Equals(string a, string b)
        {
            return (string.Equals(a, b) || (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b)));
        }
        public static bool Equals(string a, string b, StringComparison comparisonType)
        {
            return (string.Equals(a, b, comparisonType) || (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b)));
        }
    }
}
