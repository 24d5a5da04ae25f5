/*
 * Holds three rule counters, total, inactive and invalid, as a value type whose fields all start
 * at zero.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public struct RulesStats
    {
        public Int32 TotalNumber;
        public Int32 InactiveNumber;
        public Int32 InvalidNumber;
    }

}
