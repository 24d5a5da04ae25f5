/*
 * Holds a process-wide, lazily created list of AdxThreadInfo records that Add fills and
 * GetThreadInfo searches, matching through AdxThreadInfoProperties.Equals, which compares
 * InterfaceType alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.AddIns.Common
{
    public static class AdxThreadInfoCache
    {
        /// <summary>
        /// Null until the first Add, which is why the lookup and Clear test it before use.
        /// </summary>
        private static List<AdxThreadInfo> items = null;
        public static AdxThreadInfo GetThreadInfo(AdxThreadInfoProperties properties)
        {
            if (items == null)
                return null;
            foreach (AdxThreadInfo ti in items)
            {
                if (ti.Properties.Equals(properties))
                    return ti;
            }
            return null;
        }

        public static void Add(AdxThreadInfo info)
        {
            if(items == null)
                items = new List<AdxThreadInfo>();
            // The cache keeps its own instance with the caller's values, so later assignments to
            // the caller's fields do not reach the entry; Properties is still the same object.
            AdxThreadInfo newInfo = new AdxThreadInfo();
            newInfo.Properties = info.Properties;
            newInfo.ActivatedVersion = info.ActivatedVersion;
            newInfo.RegisteredVersion = info.RegisteredVersion;
            newInfo.TrialDays = info.TrialDays;
            newInfo.InfRec = info.InfRec;
            newInfo.DataPtr = info.DataPtr;
            if (items.Contains(newInfo))
            {
                items.Remove(newInfo);
                items.Add(newInfo);
            }
            else
                items.Add(newInfo);
        }

        public static void Clear(AdxThreadInfo info)
        {
            if (items != null && items.Contains(info))
                items.Remove(info);
        }
    }
}
