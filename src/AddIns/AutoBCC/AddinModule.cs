/*
 * Sets up an Outlook add-in module. The designer code puts the event, menu, ribbon tab and skin
 * components into one container. The constructor then overrides the skin and passes the module to
 * an AddinManager, which fills the menu or the tab. When the add-in initializes, hosts with a
 * major version below 14 get the Explorer main menu built, and newer hosts only have the menu's
 * UseForRibbon flag cleared. Before the ribbon is created, an admin option either hides the tab or
 * sets its localized caption and lets the manager fill it.
 */
namespace ObroVik.AddIns.AutoBCC {
    using System;
    using ObroVik.MSO;
    using System.Windows;
    #region Designer generated code
    #pragma warning disable 1591

    [System.Runtime.InteropServices.Guid("74A584EC-770F-4A9C-A9F2-C9502DBF4546")]
    [System.Runtime.InteropServices.ProgId("ObroVik.Addins.AutoBCC.AddinModule")] 
    public class AddinModule : ObroVik.MSO.ADXAddinModule, ObroVik.AddIns.Common.IMainModule {
        private AddinManager manager;
        private ObroVik.MSO.ADXOutlookAppEvents adxOutlookEvents;
        private ObroVik.MSO.ADXOlExplorerMainMenu adxOlExplorerMainMenu;
        private ObroVik.MSO.ADXRibbonTab ribbonTab;
        public DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private System.ComponentModel.IContainer components;
        public AddinModule() : base() {
            // This call is required by the Windows.Forms Designer to fix a bug in the SystemInformation.MenuAccessKeysUnderlined property
            System.Windows.Forms.Application.EnableVisualStyles();
            // This call is required by the ObroVik Add-in Designer.
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces the designer's skin name; any
            // earlier and the designer would overwrite it.
            defaultLookAndFeel.LookAndFeel.SkinName = ObroVik.AddIns.Common.DPIImages.SkinName;
            // The manager is built after the components exist, so the menu and tab it later fills
            // are already there.
            manager = new AddinManager(this);
            RegisterForAllUsers = false;            
        }
        #region Component Designer generated code
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.adxOutlookEvents = new ObroVik.MSO.ADXOutlookAppEvents(this.components);
            this.adxOlExplorerMainMenu = new ObroVik.MSO.ADXOlExplorerMainMenu(this.components);
            this.ribbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            //
            // adxOutlookEvents
            //
            this.adxOutlookEvents.HandleEvents = new ObroVik.MSO.ADXOutlookAppEvents.HandledOutlookEvents(false, false);
            //
            // adxOlExplorerMainMenu
            //
            this.adxOlExplorerMainMenu.CommandBarName = "Menu Bar";
            this.adxOlExplorerMainMenu.CommandBarTag = "f363feab-5eef-400f-90d0-fe407160d77a";
            this.adxOlExplorerMainMenu.Temporary = true;
            this.adxOlExplorerMainMenu.UpdateCounter = 13;
            this.adxOlExplorerMainMenu.UseForRibbon = true;
            //
            // ribbonTab
            //
            this.ribbonTab.Caption = "IxneNex";
            this.ribbonTab.Id = "IXNENEX.OUTLOOK.RIBBON.TAB";
            this.ribbonTab.Ribbons = ADXRibbons.msrOutlookExplorer;
            this.ribbonTab.Shared = true;
            //
            // defaultLookAndFeel
            //
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Blue_buttons";
            //
            // AddinModule
            //
            this.AddinName = "IxneNex Auto BCC";
            this.Namespace = "Ixnenex";
            this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.onAddinInitialize);
            this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.OnRibbonBeforeCreate += new ObroVik.MSO.ADXRibbonBeforeCreate_EventHandler(this.onRibbonBeforeCreate);
        }
		
        public override System.ComponentModel.IContainer GetContainer() {
            // Creates the container on demand if GetContainer runs before InitializeComponent has
            // assigned it.
            if (components == null) {
                components = new System.ComponentModel.Container();
            }
            return components;
        }
        
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void AddinRegister(Type t) {
            ObroVik.MSO.ADXAddinModule.ADXRegister(t);
        }
        
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void AddinUnregister(Type t) {
            ObroVik.MSO.ADXAddinModule.ADXUnregister(t);
        }
        
        public override void UninstallControls() {
            base.UninstallControls();
        }
        #endregion

        #pragma warning restore 1591
        #endregion
        public Microsoft.Office.Interop.Outlook._Application OutlookApp {
            // The as-cast yields null when the host is not an Outlook application object.
            get { return (this.HostApplication as Microsoft.Office.Interop.Outlook._Application); }
        }

        public ADXOutlookAppEvents GetEvents() {
            return adxOutlookEvents;
        }

        public ObroVik.MSO.ADXAddinModule Instance {
            get { return this; }
        }

        private void CreateExplorerMainMenu() {
            if (manager != null) {
                manager.GetExplorerMainMenu(adxOlExplorerMainMenu);
            }
        }

        private void CreateRibbon() {
            ribbonTab.Caption = Localization.ui.adxIxnenexRibbonTab;
            if (manager != null) {
                manager.GetRibbonTab(ribbonTab);
            }
        }

        private void onRibbonBeforeCreate(object sender, string ribbonId) {
            // With the option off, the tab is hidden and never given a caption or manager content.
            if (!Options.AdminOptions.DisplayInOutlook)
            {
                ribbonTab.Visible = false;
                return;
            }
            CreateRibbon();
        }

        private void onAddinInitialize(object sender, EventArgs e) {
            // Only these hosts get the menu filled; otherwise the designer-set UseForRibbon flag
            // is cleared and the menu stays empty.
            if (this.HostMajorVersion < 14)
            {                
                CreateExplorerMainMenu();
            }
            else
            {
                adxOlExplorerMainMenu.UseForRibbon = false;
            }
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // Registers the assembly containing this skin type with the default skin manager once
            // startup has completed.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
        }
    }
}
