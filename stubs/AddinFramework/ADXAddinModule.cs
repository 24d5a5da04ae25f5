// Stand-in for the add-in framework's module base (ObroVik.MSO.ADXAddinModule): takes the host's
// connection calls and raises the module's events.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Extensibility;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXError_EventHandler(ADXErrorEventArgs e);
    public delegate void ADXRibbonBeforeCreate_EventHandler(object sender, string ribbonId);

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaOutlook = 1
    }

    public enum ADXHostBitness
    {
        bit32,
        bit64
    }

    public enum OutlookShutdownBehavior
    {
        Default,
        SaveLoadedPanesAndDockedToolbars
    }

    public class ADXErrorEventArgs : EventArgs
    {
        public ADXErrorEventArgs(Exception error)
        {
            ADXError = error;
        }

        public Exception ADXError { get; private set; }
        public bool Handled { get; set; }
    }

    public class ADXAddinModule : Component, IDTExtensibility2
    {
        private const string OutlookExplorerRibbonId = "Microsoft.Outlook.Explorer";

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }

        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXEvents_EventHandler AddinFinalize;
        public event ADXError_EventHandler OnError;
        public event ADXRibbonBeforeCreate_EventHandler OnRibbonBeforeCreate;

        public string AddinName { get; set; }
        public string Namespace { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public bool HandleShortcuts { get; set; }
        public OutlookShutdownBehavior OutlookShutdownBehavior { get; set; }

        public object HostApplication { get; private set; }

        public string RegistryKey
        {
            get
            {
                object[] attrs = GetType().GetCustomAttributes(typeof(ProgIdAttribute), false);
                string progId = attrs.Length > 0 ? ((ProgIdAttribute)attrs[0]).Value : GetType().FullName;
                return @"Software\Microsoft\Office\Outlook\Addins\" + progId;
            }
        }

        public string HostVersion
        {
            get
            {
                Outlook._Application app = HostApplication as Outlook._Application;
                return app != null ? app.Version : string.Empty;
            }
        }

        public int HostMajorVersion
        {
            get
            {
                string version = HostVersion ?? string.Empty;
                int dot = version.IndexOf('.');
                int major;
                return int.TryParse(dot >= 0 ? version.Substring(0, dot) : version, out major) ? major : 0;
            }
        }

        public ADXHostBitness HostBitness
        {
            get { return IntPtr.Size == 8 ? ADXHostBitness.bit64 : ADXHostBitness.bit32; }
        }

        public string OutlookProfileName
        {
            get
            {
                Outlook._Application app = HostApplication as Outlook._Application;
                if (app == null || app.Session == null)
                    return string.Empty;
                return app.Session.CurrentProfileName;
            }
        }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        // Returns the native window handle of an Outlook window; the hosted windows have none.
        public IntPtr GetOutlookWindowHandle(object window)
        {
            return IntPtr.Zero;
        }

        #region IDTExtensibility2

        public void OnConnection(object application, ext_ConnectMode mode, object addInInst, ref Array custom)
        {
            HostApplication = application;
            Raise(() => { if (AddinInitialize != null) AddinInitialize(this, EventArgs.Empty); });
            if (HostMajorVersion >= 14)
                Raise(() => { if (OnRibbonBeforeCreate != null) OnRibbonBeforeCreate(this, OutlookExplorerRibbonId); });

            foreach (ADXOutlookAppEvents events in AppEventComponents())
                events.Connect(this, application);
        }

        public void OnStartupComplete(ref Array custom)
        {
            Raise(() => { if (AddinStartupComplete != null) AddinStartupComplete(this, EventArgs.Empty); });
        }

        public void OnBeginShutdown(ref Array custom)
        {
            Raise(() => { if (AddinBeginShutdown != null) AddinBeginShutdown(this, EventArgs.Empty); });
        }

        public void OnDisconnection(ext_DisconnectMode mode, ref Array custom)
        {
            try
            {
                Raise(() => { if (AddinFinalize != null) AddinFinalize(this, EventArgs.Empty); });
            }
            finally
            {
                foreach (ADXOutlookAppEvents events in AppEventComponents())
                    events.Disconnect();
                HostApplication = null;
            }
        }

        #endregion

        private System.Collections.Generic.List<ADXOutlookAppEvents> AppEventComponents()
        {
            var result = new System.Collections.Generic.List<ADXOutlookAppEvents>();
            IContainer container = GetContainer();
            if (container != null)
            {
                foreach (IComponent component in container.Components)
                {
                    if (component is ADXOutlookAppEvents)
                        result.Add((ADXOutlookAppEvents)component);
                }
            }
            return result;
        }

        // Runs an event handler; an exception goes to OnError when it is hooked, and goes on to the
        // caller when nobody handles it.
        internal void Raise(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception ex)
            {
                if (OnError == null)
                    throw;
                ADXErrorEventArgs args = new ADXErrorEventArgs(ex);
                OnError(args);
                if (!args.Handled)
                    throw;
            }
        }

        internal static void RaiseInCurrent(Action handler)
        {
            if (CurrentInstance != null)
                CurrentInstance.Raise(handler);
            else
                handler();
        }
    }
}
