/*
 * Opens help in two ways. ShowHelp and ShowHelpWithHostVersion start a help URL through the shell,
 * after TryAddParams fills in its single placeholder. The two-argument ShowHelp runs hh on a
 * compiled help file and can pass a topic.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;

namespace ObroVik.AddIns.Common
{
    public static class adxHtmlHelp
    {
        public static void ShowHelp(string helpFile)
        {
            ShowHelpWithHostVersion(helpFile, string.Empty);
        }

        public static void ShowHelpWithHostVersion(string helpFile, string urlHostVersion)
        {
            var helpUrl = TryAddParams(helpFile, urlHostVersion);
            Process.Start(helpUrl);
        }

        public static string TryAddParams(string helpFile)
        {
            return TryAddParams(helpFile, string.Empty);
        }

        public static string TryAddParams(string helpFile, string urlHostVersion)
        {
            var helpUrl = helpFile;
            // An empty version also removes the literal "&r3={0}" parameter, so "x?a=1&r3={0}"
            // becomes "x?a=1".
            if (urlHostVersion.Length == 0)
            {
                helpUrl = helpUrl.Replace("&r3={0}", "");
            }

            var pattern = "{(.*?)}";
            var foundCount = Regex.Matches(helpUrl, pattern).Count;
            // Only a URL with exactly one braced group is formatted, so "x?r3={0}" with "16"
            // becomes "x?r3=16". A URL with none or several groups is returned unchanged.
            if (foundCount == 1)
            {
                var newUrl = string.Format(helpUrl, urlHostVersion);
                return newUrl;
            }

            return helpUrl;
        }

        public static void ShowHelp(string helpFile, string helpTopic)
        {
            ProcessStartInfo psi = new ProcessStartInfo();

            psi.Verb = "open";
            psi.FileName = "hh";
            // The argument is quoted as one piece, for example "guide.chm::topic.htm", or just the
            // file when the topic is null or empty.
            psi.Arguments = "\"" + (string.IsNullOrEmpty(helpTopic) ? helpFile : helpFile + "::" + helpTopic) + "\"";
            psi.UseShellExecute = false;
            psi.WindowStyle = ProcessWindowStyle.Normal;
            Process pC = null;
            try
            {
                pC = Process.Start(psi);
            }
            finally
            {
                // The Process object is released right after start; this does not close the help
                // window it opened.
                if (pC != null)
                {
                    pC.Dispose();
                }
                pC = null;
            }
        }
    }
}
