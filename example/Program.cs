// A small host for the add-in: loads the Outlook stand-in from profile.xml, makes the connection
// calls Office makes on ObroVik.AddIns.AutoBCC.AddinModule, and shows the host window.
// Usage: AutoBCC.Example.exe [--version 12]
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Extensibility;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace ObroVik.AddIns.AutoBCC.Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string profileFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "profile.xml");
            int index = Array.IndexOf(args, "--version");
            if (index >= 0 && index + 1 < args.Length)
                profileFile = withVersion(profileFile, args[index + 1]);

            OutlookApplication app = OutlookApplication.Load(profileFile);
            AddinModule module = new AddinModule();
            Array custom = new object[0];
            module.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            module.OnStartupComplete(ref custom);

            HostForm form = new HostForm(app, module);
            form.FormClosed += (sender, e) =>
            {
                module.OnBeginShutdown(ref custom);
                module.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            };
            Application.Run(form);
        }

        // The stand-in takes its version from the profile, so a copy of the profile carries the
        // version given on the command line ("12" means "12.0.0.0").
        private static string withVersion(string profileFile, string version)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(profileFile);
            doc.DocumentElement.SetAttribute("version", version.Contains(".") ? version : version + ".0.0.0");
            string result = Path.Combine(Path.GetTempPath(), "AutoBCC.Example.profile.xml");
            doc.Save(result);
            return result;
        }
    }
}
