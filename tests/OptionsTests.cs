/*
 * Checks two parts of the add-in's common code: per-user options kept under a registry key in
 * HKEY_CURRENT_USER, and the daily log writer. The options test turns off three switches, saves
 * them, checks that Enable Logging is stored as 0 and reads the switches back. It then deletes the
 * key and checks that a new options object falls back to true for each switch and to a rules file
 * ending in AutoBCC-Options.xml. The log test creates twelve aged log files, runs one logger
 * session and checks which old files survive, the start and end lines, and that a disabled logger
 * creates no Logs folder.
 */
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ObroVik.AddIns.AutoBCC;
using ObroVik.AddIns.Common;
using Xunit;

namespace AutoBCC.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void UserOptionsAreSavedToAndReadFromTheUsersKeyAndAMissingKeyKeepsDefaults()
        {
            const string key = @"Software\AutoBCC.Tests\Options";
            try
            {
                var saved = new Options.UserOptionsClass(key);
                saved.ShowNotification = false;
                saved.EnableLogging = false;
                saved.ShowConfirmationOrInformation = false;
                saved.Save();
                using (var regKey = Registry.CurrentUser.OpenSubKey(key))
                    Assert.Equal(0, regKey.GetValue("Enable Logging"));

                var read = new Options.UserOptionsClass(key);
                Assert.False(read.ShowNotification);
                Assert.False(read.EnableLogging);
                Assert.False(read.ShowConfirmationOrInformation);
            }
            finally
            {
                // The key is removed even when an assertion above fails, so the defaults check
                // below always starts from a missing key.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }

            var defaults = new Options.UserOptionsClass(key);
            Assert.True(defaults.ShowNotification);
            Assert.True(defaults.EnableLogging);
            Assert.True(defaults.ShowConfirmationOrInformation);
            Assert.EndsWith("AutoBCC-Options.xml", defaults.RulesFileName);
        }

        [Fact]
        public void LogKeepsDailyFilesTheTenNewestAndWritesOnlyWhileEnabled()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string logs = Path.Combine(folder, "Logs");
            Directory.CreateDirectory(logs);
            for (int i = 0; i < 12; i++)
            {
                string old = Path.Combine(logs, "old" + i + ".log");
                File.WriteAllText(old, "x");
                // Last-write times run from 20 days back for old0 to 9 days back for old11, so
                // old0 and old1 are the two oldest files.
                File.SetLastWriteTime(old, System.DateTime.Now.AddDays(-20 + i));
            }

            var logger = new Logger(folder, "Auto BCC", "1.0", false, true);
            logger.AddMessage("hello");
            logger.Dispose();

            Assert.False(File.Exists(Path.Combine(logs, "old0.log")));
            Assert.False(File.Exists(Path.Combine(logs, "old1.log")));
            Assert.True(File.Exists(Path.Combine(logs, "old2.log")));
            // Today's log is named after the local date in MM-dd-yyyy form, plus .log.
            string today = File.ReadAllText(Path.Combine(logs, System.DateTime.Now.ToString("MM-dd-yyyy") + ".log"));
            Assert.Contains("*** Auto BCC version 1.0 started. ***", today);
            Assert.Contains("hello", today);
            Assert.Contains("*** Auto BCC version 1.0 ended. ***", today);

            string quiet = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var disabled = new Logger(quiet, "Auto BCC", "1.0", false, false);
            disabled.AddMessage("hidden");
            disabled.Dispose();
            // The disabled logger gets a new random folder that the test never creates, so a Logs
            // folder there could only come from the logger.
            Assert.False(Directory.Exists(Path.Combine(quiet, "Logs")));
        }
    }
}
