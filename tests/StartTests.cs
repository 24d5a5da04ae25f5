/*
 * Integration tests that start the add-in through a test host: each test loads an Outlook profile,
 * connects the module, checks what startup built and disconnects. The first test seeds a rules
 * file before startup. The second writes machine-wide registry options before connecting, then
 * resets and deletes them in a finally block. The third checks the closing log line after an
 * explicit disconnect and after the application quits. The tests share the rules file path, the
 * registry key and the log, so each test counts log lines or cleans up around its own work.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using ObroVik.AddIns.AutoBCC;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.MSO;
using Xunit;

namespace AutoBCC.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadCreatesManagerLoadsAccountsAndRulesAndBuildsTheRibbon()
        {
            // One rule with a CC address is saved to the user rules file before connecting, so
            // startup has exactly one rule to load.
            var rules = new Rules(new AdxOutlookAccounts("Test"));
            rules.Add(new Rule { Caption = "Always copy", Enabled = true });
            rules[0].AddressCC.Add(new adxRecipient("ann@corp.example", ObroVik.AddIns.Common.OL.OlMailRecipientType.olCC));
            rules.SaveToXML(Options.UserOptions.RulesFileName);

            // Log lines are counted before connecting so that only lines written by this startup
            // are searched, since the log is shared with earlier runs.
            int logged = TestHost.LogLines().Length;
            var app = TestHost.LoadProfile();
            var module = TestHost.Connect(app);
            var manager = AddinManager.Getinstance();

            Assert.Same(module, manager.Module);
            Assert.Equal(new[] { "Work", "Home" }, manager.OutlookAccounts.Select(a => a.AccountName));
            Assert.Equal(0x1A2B3C4Du, manager.OutlookAccounts.GetDefaultAccount().MiniUID);
            // TestHost.Get reads the manager's MailRules member, which shows the rule saved above
            // was loaded at startup.
            Assert.Equal("Always copy", Assert.Single(TestHost.Get<Rules>(manager, "MailRules")).Caption);
            Assert.Contains(TestHost.LogLines().Skip(logged), line => line.Contains("Add-in initialization started."));

            var tab = module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
            // Single throws unless the tab holds exactly one group containing exactly one button.
            var button = (ADXRibbonButton)((ADXRibbonGroup)Assert.Single(tab.Controls)).Controls.Single();
            Assert.True(tab.Visible);
            Assert.True(button.Enabled);

            // The protection component refuses, so the send handler is never hooked: mail goes out unchanged.
            var mail = (MailItem)app.CreateItem(OlItemType.olMailItem);
            mail.Recipients.Add("bob@corp.example").Type = (int)OlMailRecipientType.olTo;
            mail.Send();
            // The sent item still has only its one To recipient, so the rule's CC address was
            // never added.
            Assert.Equal(1, app.SentItems.Single().Recipients.Count);
            TestHost.Disconnect(module);
            File.Delete(Options.UserOptions.RulesFileName);
        }
    
        [Fact]
        public void RibbonFollowsTheMachineOptionsAndOldHostsGetTheToolsMenu()
        {
            const string key = @"Software\Add-in Express\Auto BCC for Outlook";
            try
            {
                using (var options = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
                    options.SetValue("DisplayInOutlook", 0, Microsoft.Win32.RegistryValueKind.DWord);
                // Load re-reads the registry after the write; without it the add-in would connect
                // with the previously cached admin options.
                Options.AdminOptions.Load();
                var module = TestHost.Connect(TestHost.LoadProfile());
                var tab = module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
                // With DisplayInOutlook set to 0 the tab is still created, but it is hidden and
                // has no controls.
                Assert.False(tab.Visible);
                Assert.Empty(tab.Controls);
                TestHost.Disconnect(module);

                using (var options = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
                {
                    options.SetValue("DisplayInOutlook", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    // LockInOutlook set to 1 keeps the tab shown but disables its button.
                    options.SetValue("LockInOutlook", 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
                Options.AdminOptions.Load();
                module = TestHost.Connect(TestHost.LoadProfile());
                tab = module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
                Assert.False(((ADXRibbonButton)((ADXRibbonGroup)tab.Controls.Single()).Controls.Single()).Enabled);
                TestHost.Disconnect(module);
            }
            finally
            {
                // LockInOutlook is reset to 0 and reloaded before the key is deleted, so the
                // cached admin options do not carry the lock into later tests.
                using (var options = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
                    options.SetValue("LockInOutlook", 0, Microsoft.Win32.RegistryValueKind.DWord);
                Options.AdminOptions.Load();
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }

            // A version 12.0 host gets a Tools popup with one button in the Explorer main menu,
            // while its ribbon tab exists but stays empty.
            var oldHost = TestHost.Connect(TestHost.LoadProfile("12.0.6425.1000"));
            Assert.Equal("SP2", ObroVik.AddIns.Common.OL.adxOutlookUtils.Application.ProductServicePack);
            var menu = oldHost.GetContainer().Components.OfType<ADXOlExplorerMainMenu>().Single();
            var tools = (ADXCommandBarPopup)menu.Controls.Single();
            Assert.IsType<ADXCommandBarButton>(tools.Controls.Single());
            Assert.Empty(oldHost.GetContainer().Components.OfType<ADXRibbonTab>().Single().Controls);
            TestHost.Disconnect(oldHost);
        }

        [Fact]
        public void ShutdownClosesTheLogWithItsEndLine()
        {
            var module = TestHost.Connect(TestHost.LoadProfile());
            int logged = TestHost.LogLines().Length;
            TestHost.Disconnect(module);
            Assert.Contains(TestHost.LogLines().Skip(logged), line => line.Contains("ended. ***"));

            var app = TestHost.LoadProfile();
            module = TestHost.Connect(app);
            logged = TestHost.LogLines().Length;
            // Here the module is not disconnected by the test; quitting the application must still
            // write the end line.
            module.OutlookShutdownBehavior = OutlookShutdownBehavior.SaveLoadedPanesAndDockedToolbars;
            app.Quit();
            Assert.Contains(TestHost.LogLines().Skip(logged), line => line.Contains("ended. ***"));
        }
    }
}
