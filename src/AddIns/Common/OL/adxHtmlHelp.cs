/*
 * Opens help content. ShowHelp and ShowHelpWithHostVersion fill in a host-version placeholder and
 * pass the resulting path or URL to the shell. The two-argument ShowHelp starts "hh" with a file
 * and an optional topic.
 */
using System;
using System.Diagnostics;

namespace ObroVik.AddIns.Common.OL
{
    public static class adxHtmlHelp
    {
        public static void ShowHelp(string helpFile)
        {
            ShowHelpWithHostVersion(helpFile, string.Empty);
        }

        public static void ShowHelpWithHostVersion(string helpFile, string urlHostVersion)
        {
            var helpFileFormatted = TryAddParams(helpFile, urlHostVersion);
            Process.Start(helpFileFormatted);
        }

        /// <summary>
        /// With an empty version, the "&amp;r3={0}" part is removed first. A single remaining {…}
        /// placeholder then receives the version, so "x?v={0}" with "16" gives "x?v=16". With zero
        /// or several placeholders the string is returned unformatted.
        /// </summary>
        public static string TryAddParams(string helpFile, string urlHostVersion)
        {
            var helpFileFormatted = helpFile;
            if (urlHostVersion.Length == 0)
            {
                helpFileFormatted = helpFileFormatted.Replace("&r3={0}", string.Empty);
            }

            var regex = new System.Text.RegularExpressions.Regex(@"{(.*?)}");
            var res = regex.Matches(helpFileFormatted);
            int count = res.Count;
            if (count == 1)
            {
                var helpFileWithHostVersion = string.Format(helpFileFormatted, urlHostVersion);
                return helpFileWithHostVersion;
            }

            return helpFileFormatted;
        }

        public static void ShowHelp(string helpFile, string helpTopic)
        {
            Process.Start(new ProcessStartInfo
            {
                Verb = "open",
                FileName = "hh",
                Arguments = "\"" + (string.IsNullOrEmpty(helpTopic) ? helpFile : helpFile + "::" + helpTopic) + "\"",
                UseShellExecute = false,
                WindowStyle = ProcessWindowStyle.Normal
            });
        }
    }
}
