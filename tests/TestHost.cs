using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Extensibility;
using Microsoft.Office.Interop.Outlook.StandIn;
using ObroVik.AddIns.AutoBCC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoBCC.Tests
{
    /// <summary>
    /// Does Outlook's part for the tests: loads a profile into the Outlook stand-in and connects the
    /// add-in module to it the way Office does.
    /// </summary>
    internal static class TestHost
    {
        public static OutlookApplication LoadProfile(string version = "16.0.0.0", string homeAddress = "me@home.example")
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Profile name=\"Test\" version=\"" + version + "\">" +
                "<Account name=\"Work\" number=\"00000002\" address=\"me@work.example\" miniUid=\"1A2B3C4D\" default=\"true\"/>" +
                "<Account name=\"Home\" number=\"00000003\" address=\"" + homeAddress + "\" miniUid=\"0000002A\"/>" +
                "<Contact name=\"Ann Lee\" address=\"ann@corp.example\"/>" +
                "<Contact name=\"Bob Stone\" address=\"bob@corp.example\"/>" +
                "</Profile>");
            return OutlookApplication.Load(file);
        }

        public static AddinModule Connect(OutlookApplication app)
        {
            // The log is created once per process; each host session starts a new one.
            typeof(AddinManager).GetField("logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var module = new AddinModule();
            Array custom = new object[0];
            module.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            module.OnStartupComplete(ref custom);
            return module;
        }

        public static void Disconnect(AddinModule module)
        {
            Array custom = new object[0];
            module.OnBeginShutdown(ref custom);
            module.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        public static T Get<T>(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var property = target.GetType().GetProperty(name, flags);
            return (T)(property != null ? property.GetValue(target) : target.GetType().GetField(name, flags).GetValue(target));
        }

        /// <summary>
        /// Clicks the named button field of the next form of type T that shows, as a user would
        /// answer a modal dialog.
        /// </summary>
        public static void Answer<T>(string button) where T : System.Windows.Forms.Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                Get<System.Windows.Forms.IButtonControl>(form, button).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Mono hands a link or document to xdg-open, gnome-open or kfmclient. Where the machine has
        /// one, links are not clicked, so that no test starts a browser or an editor.
        /// </summary>
        public static bool SomethingOpensLinks()
        {
            string[] path = (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator);
            return path.Any(dir => new[] { "xdg-open", "gnome-open", "kfmclient" }.Any(h => File.Exists(Path.Combine(dir, h))));
        }

        public static string LogFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Add-in Express\\Auto BCC for Microsoft Outlook", "Logs"); }
        }

        public static string[] LogLines()
        {
            if (!Directory.Exists(LogFolder))
                return new string[0];
            string file = new DirectoryInfo(LogFolder).GetFiles().OrderBy(f => f.LastWriteTime).Last().FullName;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
