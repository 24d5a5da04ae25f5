/*
 * Shows a modal dialog for editing an ordered list of rules that add CC and BCC recipients to
 * outgoing mail. The dialog works on a copy of the caller's list, and only the OK handler writes
 * that copy back. Execute checks the Office version and the licence state, then builds and shows
 * the form. The constructor copies the incoming Rules into FRules and fills the tree list with one
 * node per rule, keeping each Rule in its node's Tag. Focusing a node rebuilds the description
 * area as a column of link labels; clicking a label opens an editor that changes the selected Rule
 * in place, and the area is then redrawn. Tree clicks, keys and toolbar buttons keep FRules and
 * the node order in step, and UpdateControlStates enables controls and attaches the OK handler
 * according to activation and remaining trial days.
 */
namespace ObroVik.AddIns.AutoBCC.Forms {
	#region Using Directives
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;
	using DevExpress.XtraEditors;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraEditors.Repository;

	using DevExpress.XtraBars;
	using DevExpress.XtraEditors.Controls;
	
	using ObroVik.AddIns.AutoBCC.Classes;
	using ObroVik.AddIns.Common;
	using ObroVik.AddIns.Common.OL;
	using ObroVik.MSO;
    using ObroVik.AddIns.Templates;
	#endregion

  

	/// <summary>
	/// Options Form Class
	/// </summary>
    public class frmOptionPage : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Indexes into imageList1 for a node's picture: 0 for an enabled rule and 1 for a disabled
        /// one, matching the key names set in InitializeComponent.
        /// </summary>
        private const int EnabledRuleImageIndex = 0;
        private const int DisabledRuleImageIndex = 1;

        #region fields
        /// <summary>
        /// Owns the components created with it (image lists, bar manager, controller, bar images);
        /// Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.PanelControl Panel;
        private OptionsTemplate dialogTemplate;
        private ImageList imageList2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl TopPanel;
        /// <summary>
        /// One root node per rule, in FRules order. Each node's Tag holds its Rule, and Checked
        /// mirrors Rule.Enabled.
        /// </summary>
        public TreeList treeViewRul;
        private TreeListColumn treeListColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.PanelControl CommandButtonsPanel;
        private DevExpress.XtraEditors.CheckEdit cbEnabledLogging;
        private DevExpress.XtraEditors.PanelControl RuleDescriptionPanel;
        private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private System.Windows.Forms.LinkLabel lblLogFile;
        private BarManager barManager1;
        private Bar barRules;
        private BarButtonItem barButtonNewRule;
        private BarButtonItem barButtonChangeRule;
        private BarButtonItem barButtonDeleteRule;
        private BarButtonItem barButtonMoveDown;
        private BarButtonItem barButtonMoveUp;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.Utils.ImageCollection BarImages;
        private BarAndDockingController barAndDockingController1;
        private XtraScrollableControl RuleDescriptionScroll;
		/// <summary>
		/// Working copy built from InOutRules in the constructor. Adding, deleting, reordering and
		/// importing all change this list, and export writes from it.
		/// </summary>
		private readonly Rules FRules;
		private readonly AddinModule currentModule;
		/// <summary>
		/// One address book helper, reused by every CC/BCC link click; its SelectedRecipients is
		/// read after its dialog returns.
		/// </summary>
		private readonly adxAddressBook addressBookInForm;
        /// <summary>
        /// The list the caller passed to Execute. It receives FRules through Assign only in the OK
        /// handler.
        /// </summary>
        private readonly Rules InOutRules;
        #endregion

        /// <summary>
        /// Kept in a field so that DisconnectButtonHandlers and ConnectButtonHandlers add and
        /// remove the same delegate instance, which means the OK handler is never attached twice.
        /// </summary>
        private OptionsTemplate.ClickEventHandler okClickHandler;

        /// <summary>
        /// Disposes the components container only when called from Dispose(true), and then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. Containers are put into BeginInit/SuspendLayout before their
        /// properties are set and are released with EndInit/ResumeLayout at the end, so settings
        /// apply together. The toolbar buttons get Ids 0 to 4 with matching ImageIndex values into
        /// BarImages, and MaxItemId 5 is one above the highest Id.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptionPage));
            this.Panel = new DevExpress.XtraEditors.PanelControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.lblLogFile = new System.Windows.Forms.LinkLabel();
            this.RuleDescriptionPanel = new DevExpress.XtraEditors.PanelControl();
            this.RuleDescriptionScroll = new DevExpress.XtraEditors.XtraScrollableControl();
            this.cbEnabledLogging = new DevExpress.XtraEditors.CheckEdit();
            this.TopPanel = new DevExpress.XtraEditors.PanelControl();
            this.treeViewRul = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.CommandButtonsPanel = new DevExpress.XtraEditors.PanelControl();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barRules = new DevExpress.XtraBars.Bar();
            this.barButtonNewRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonChangeRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.BarImages = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RuleDescriptionPanel)).BeginInit();
            this.RuleDescriptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnabledLogging.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopPanel)).BeginInit();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewRul)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommandButtonsPanel)).BeginInit();
            this.CommandButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BarImages)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(6, 6);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(550, 368);
            this.Panel.TabIndex = 14;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "enable_rule.bmp");
            this.imageList1.Images.SetKeyName(1, "disable_rule.bmp");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList2.Images.SetKeyName(0, "enable_rule.bmp");
            this.imageList2.Images.SetKeyName(1, "disable_rule.bmp");
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.EnableOkButton = true;
            this.dialogTemplate.InnerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.InnerPanel.Controls.Add(this.lblLogFile);
            this.dialogTemplate.InnerPanel.Controls.Add(this.RuleDescriptionPanel);
            this.dialogTemplate.InnerPanel.Controls.Add(this.cbEnabledLogging);
            this.dialogTemplate.InnerPanel.Controls.Add(this.TopPanel);
            this.dialogTemplate.InnerPanel.Controls.Add(this.labelControl1);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(550, 407);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.dialogTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.dialogTemplate.MinimumSize = new System.Drawing.Size(280, 250);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.ShowActivateButton = true;
            this.dialogTemplate.ShowOptionsButton = false;
            this.dialogTemplate.ShowSupportButton = true;
            this.dialogTemplate.Size = new System.Drawing.Size(562, 445);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.TextOkButton = "OK";
            this.dialogTemplate.AdxSupportClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxSupportClick);
            this.dialogTemplate.AdxActivateClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxActivateClick);
            this.dialogTemplate.AdxAboutClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxAboutClick);
            this.dialogTemplate.AdxHelpClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxHelpClick);
            // 
            // lblLogFile
            // 
            this.lblLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogFile.AutoSize = true;
            this.lblLogFile.Location = new System.Drawing.Point(122, 384);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.Size = new System.Drawing.Size(63, 13);
            this.lblLogFile.TabIndex = 8;
            this.lblLogFile.TabStop = true;
            this.lblLogFile.Text = "View log file";
            this.lblLogFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLogFile_LinkClicked);
            // 
            // RuleDescriptionPanel
            // 
            this.RuleDescriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RuleDescriptionPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.RuleDescriptionPanel.Appearance.Options.UseBackColor = true;
            this.RuleDescriptionPanel.Controls.Add(this.RuleDescriptionScroll);
            this.RuleDescriptionPanel.Location = new System.Drawing.Point(6, 223);
            this.RuleDescriptionPanel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.RuleDescriptionPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.RuleDescriptionPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.RuleDescriptionPanel.Name = "RuleDescriptionPanel";
            this.RuleDescriptionPanel.ScrollBarSmallChange = 3;
            this.RuleDescriptionPanel.Size = new System.Drawing.Size(538, 152);
            this.RuleDescriptionPanel.TabIndex = 6;
            this.RuleDescriptionPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.TreeRuleDescr_Paint);
            this.RuleDescriptionPanel.Scroll += new DevExpress.XtraEditors.XtraScrollEventHandler(this.panelControl3_Scroll);
            // 
            // RuleDescriptionScroll
            // 
            this.RuleDescriptionScroll.Appearance.BackColor = System.Drawing.Color.White;
            this.RuleDescriptionScroll.Appearance.Options.UseBackColor = true;
            this.RuleDescriptionScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RuleDescriptionScroll.Location = new System.Drawing.Point(3, 3);
            this.RuleDescriptionScroll.Name = "RuleDescriptionScroll";
            this.RuleDescriptionScroll.Size = new System.Drawing.Size(532, 146);
            this.RuleDescriptionScroll.TabIndex = 0;
            this.RuleDescriptionScroll.TabStop = false;
            // 
            // cbEnabledLogging
            // 
            this.cbEnabledLogging.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbEnabledLogging.AutoSizeInLayoutControl = true;
            this.cbEnabledLogging.Location = new System.Drawing.Point(4, 381);
            this.cbEnabledLogging.Name = "cbEnabledLogging";
            this.cbEnabledLogging.Properties.Caption = "Enable logging";
            this.cbEnabledLogging.Size = new System.Drawing.Size(94, 18);
            this.cbEnabledLogging.TabIndex = 7;
            this.cbEnabledLogging.CheckedChanged += new System.EventHandler(this.cbEnabledLogging_CheckedChanged);
            // 
            // TopPanel
            // 
            this.TopPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TopPanel.Controls.Add(this.treeViewRul);
            this.TopPanel.Controls.Add(this.CommandButtonsPanel);
            this.TopPanel.Location = new System.Drawing.Point(6, 6);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(538, 195);
            this.TopPanel.TabIndex = 0;
            // 
            // treeViewRul
            // 
            this.treeViewRul.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.treeViewRul.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.treeViewRul.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeViewRul.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeViewRul.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.treeViewRul.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.treeViewRul.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeViewRul.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeViewRul.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.treeViewRul.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeViewRul.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.treeViewRul.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeViewRul.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeViewRul.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeViewRul.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeViewRul.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2});
            this.treeViewRul.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewRul.Location = new System.Drawing.Point(2, 29);
            this.treeViewRul.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.treeViewRul.Name = "treeViewRul";
            this.treeViewRul.OptionsBehavior.Editable = false;
            this.treeViewRul.OptionsBehavior.ImmediateEditor = false;
            this.treeViewRul.OptionsView.EnableAppearanceEvenRow = true;
            this.treeViewRul.OptionsView.ShowButtons = false;
            this.treeViewRul.OptionsView.ShowCheckBoxes = true;
            this.treeViewRul.OptionsView.ShowHorzLines = false;
            this.treeViewRul.OptionsView.ShowIndicator = false;
            this.treeViewRul.OptionsView.ShowRoot = false;
            this.treeViewRul.OptionsView.ShowVertLines = false;
            this.treeViewRul.Padding = new System.Windows.Forms.Padding(3);
            this.treeViewRul.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemHyperLinkEdit1});
            this.treeViewRul.SelectImageList = this.imageList1;
            this.treeViewRul.Size = new System.Drawing.Size(534, 164);
            this.treeViewRul.TabIndex = 1;
            this.treeViewRul.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewRul_KeyDown);
            this.treeViewRul.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeViewRul_FocusedNodeChanged);
            this.treeViewRul.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewRul_MouseClick);
            this.treeViewRul.Enter += new System.EventHandler(this.treeViewRul_Enter);
            this.treeViewRul.DoubleClick += new System.EventHandler(this.treeViewRul_DoubleClick);
            this.treeViewRul.Leave += new System.EventHandler(this.treeViewRul_Leave);
            this.treeViewRul.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeViewRul_AfterCheckNode);
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "Rule (applied in the order shown)";
            this.treeListColumn2.ColumnEdit = this.repositoryItemTextEdit1;
            this.treeListColumn2.FieldName = "Rules List";
            this.treeListColumn2.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.treeListColumn2.ImageIndex = 1;
            this.treeListColumn2.MinWidth = 35;
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowSort = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 0;
            this.treeListColumn2.Width = 88;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AppearanceReadOnly.Options.UseTextOptions = true;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.ReadOnly = true;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.Caption = "";
            this.repositoryItemCheckEdit1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemHyperLinkEdit1
            // 
            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
            // 
            // CommandButtonsPanel
            // 
            this.CommandButtonsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CommandButtonsPanel.Controls.Add(this.standaloneBarDockControl1);
            this.CommandButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CommandButtonsPanel.Location = new System.Drawing.Point(2, 2);
            this.CommandButtonsPanel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.CommandButtonsPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.CommandButtonsPanel.Name = "CommandButtonsPanel";
            this.CommandButtonsPanel.Size = new System.Drawing.Size(534, 27);
            this.CommandButtonsPanel.TabIndex = 0;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(534, 27);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl1.Location = new System.Drawing.Point(6, 207);
            this.labelControl1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(241, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Rule description (click an underlined value to edit):";
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRules});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.Form = this;
            this.barManager1.Images = this.BarImages;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonNewRule,
            this.barButtonChangeRule,
            this.barButtonDeleteRule,
            this.barButtonMoveDown,
            this.barButtonMoveUp});
            this.barManager1.MaxItemId = 5;
            // 
            // barRules
            // 
            this.barRules.BarName = "Tools";
            this.barRules.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.barRules.DockCol = 0;
            this.barRules.DockRow = 0;
            this.barRules.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barRules.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonNewRule),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonChangeRule),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteRule),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonMoveUp, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonMoveDown)});
            this.barRules.OptionsBar.DrawDragBorder = false;
            this.barRules.OptionsBar.UseWholeRow = true;
            this.barRules.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.barRules.Text = "Tools";
            // 
            // barButtonNewRule
            // 
            this.barButtonNewRule.Caption = "&New rule...";
            this.barButtonNewRule.Id = 0;
            this.barButtonNewRule.ImageIndex = 0;
            this.barButtonNewRule.Name = "barButtonNewRule";
            this.barButtonNewRule.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonNewRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonNewRule_ItemClick);
            // 
            // barButtonChangeRule
            // 
            this.barButtonChangeRule.Caption = "C&hange rule";
            this.barButtonChangeRule.Id = 1;
            this.barButtonChangeRule.ImageIndex = 1;
            this.barButtonChangeRule.Name = "barButtonChangeRule";
            this.barButtonChangeRule.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonChangeRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonChangeRule_ItemClick);
            // 
            // barButtonDeleteRule
            // 
            this.barButtonDeleteRule.Caption = "&Delete";
            this.barButtonDeleteRule.Id = 2;
            this.barButtonDeleteRule.ImageIndex = 2;
            this.barButtonDeleteRule.Name = "barButtonDeleteRule";
            this.barButtonDeleteRule.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonDeleteRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDeleteRule_ItemClick);
            // 
            // barButtonMoveUp
            // 
            this.barButtonMoveUp.Caption = "Move Up";
            this.barButtonMoveUp.Hint = "Move Up";
            this.barButtonMoveUp.Id = 4;
            this.barButtonMoveUp.ImageIndex = 4;
            this.barButtonMoveUp.Name = "barButtonMoveUp";
            this.barButtonMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonMoveUp_ItemClick);
            // 
            // barButtonMoveDown
            // 
            this.barButtonMoveDown.Caption = "Move Down";
            this.barButtonMoveDown.Hint = "Move Down";
            this.barButtonMoveDown.Id = 3;
            this.barButtonMoveDown.ImageIndex = 3;
            this.barButtonMoveDown.Name = "barButtonMoveDown";
            this.barButtonMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonMoveDown_ItemClick);
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.barAndDockingController1.PaintStyleName = "WindowsXP";
            // 
            // BarImages
            // 
            this.BarImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("BarImages.ImageStream")));
            this.BarImages.TransparentColor = System.Drawing.Color.Fuchsia;
            this.BarImages.Images.SetKeyName(0, "NewRuleX16.bmp");
            this.BarImages.Images.SetKeyName(1, "ChangeRuleX16.bmp");
            this.BarImages.Images.SetKeyName(2, "DeleteRuleX16.bmp");
            this.BarImages.Images.SetKeyName(3, "MoveDownRuleX16a.bmp");
            this.BarImages.Images.SetKeyName(4, "MoveUpRuleX16a.bmp");
            // 
            // frmOptionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 445);
            this.Controls.Add(this.dialogTemplate);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptionPage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto BCC/CC for Microsoft Outlook";
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.InnerPanel.PerformLayout();
            this.dialogTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RuleDescriptionPanel)).EndInit();
            this.RuleDescriptionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbEnabledLogging.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopPanel)).EndInit();
            this.TopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeViewRul)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommandButtonsPanel)).EndInit();
            this.CommandButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BarImages)).EndInit();
            this.ResumeLayout(false);

        }
		#region Public Methods
		/// <summary>
		/// Executes this instance.
		/// </summary>
        public static bool Execute(Rules InOuRules)
        {
            // Stays false unless the dialog closes with OK.
            bool retValue = false;
            // If the running Office version is not supported, the check shows
            // Consts.msgNotSupportedVersion and the dialog is never built.
            if (!adxOfficeUtils.CheckSupportedOfficeVersion(ADXAddinModule.CurrentInstance as AddinModule, "Auto BCC/CC", Consts.msgNotSupportedVersion))
            {
                return false;
            }
            frmOptionPage frm = null;
            bool revalidate = false;
            // The licence info is read once here and disposed before the dialog is shown.
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                // An activated copy opens the dialog straight away.
                if (threadInfo.ActivatedVersion)
                {
                    frm = new frmOptionPage(InOuRules, threadInfo);
                }
                else if (threadInfo.TrialDays < 1)
                {
                    // When less than one trial day remains, the trial form decides. OK builds the
                    // dialog and sets revalidate; any other result returns false without a dialog.
                    if (threadInfo.ShowTrialForm() == DialogResult.OK)
                    {
                        frm = new frmOptionPage(InOuRules, threadInfo);
                        revalidate = true;
                    }
                    else
                    {
                        frm = null;
                        return false;
                    }
                }
                else
                {
                    // Trial days remain, so the dialog opens and the constructor's
                    // UpdateControlStates shows the trial caption.
                    frm = new frmOptionPage(InOuRules, threadInfo);
                }
            }

            // After the trial form is accepted, the licence info is read again so that the control
            // states reflect what was stored once that form closed, not the values the constructor
            // saw.
            if (revalidate)
            {
                using (var thInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    frm.UpdateControlStates(thInfo);
                }
            }

            try
            {
                // ShowDialog blocks until OK, Cancel or a handler sets DialogResult. The result
                // counts only when it is OK.
                retValue = (System.Windows.Forms.DialogResult.OK == frm.ShowDialog());
            }
            finally
            {
                frm = null;
            }
			return retValue;
		}
		#endregion

		/// <summary>
		/// True when another rule of the dialog's list already has this rule's name.
		/// </summary>
		internal bool ContainsRuleName(Rule rule)
		{
			// The rule itself is excluded by reference, so an existing rule that keeps its own
			// name is not reported. Example: with captions A and B, checking rule A renamed to "B"
			// gives true, while checking A unchanged gives false.
			return FRules.Exists(item => item != rule && item.Caption == rule.Caption);
		}

		/// <summary>
		/// Writes the dialog's rules to a chosen file.
		/// </summary>
		internal void DoExport()
		{
			// Saves FRules, including edits not yet confirmed with OK, to the chosen XML file.
			// Cancelling the file dialog writes nothing.
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.DefaultExt = "xml";
			dialog.FileName = "auto-bcc-rules.xml";
			dialog.Filter = "xml files|*.xml";
			if (DialogResult.OK == dialog.ShowDialog(this))
				FRules.SaveToXML(dialog.FileName);
		}

		/// <summary>
		/// Adds the rules of a chosen file whose names the dialog's list does not hold yet.
		/// </summary>
		internal void DoImport()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.FileName = "auto-bcc-rules.xml";
			dialog.Filter = "xml files|*.xml";
			if (DialogResult.OK != dialog.ShowDialog(this))
				return;
			// A Rules object constructed from FRules is loaded from the chosen file.
			Rules imported = new Rules(FRules);
			imported.LoadFromXML(dialog.FileName);
			// Each loaded rule that FRules.ContainsRule does not match is appended, so repeated
			// imports of one file add nothing new.
			foreach (Rule rule in imported)
			{
				if (!FRules.ContainsRule(rule))
					FRules.Add(rule);
			}
			// Rebuilds every node from FRules, so imported rules appear at the end of the tree.
			LoadRulesData();
		}

		#region Private Methods
      

		private frmOptionPage(Rules InOuRules, AdxThreadInfo threadInfo)
		{
            // The skin assembly is registered before InitializeComponent because the designer code
            // assigns the "Ixnenex_Blue1" skin name to several controls.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            this.InitializeComponent();
		
			// The designed size becomes the smallest size the form and the top panel can shrink
			// to.
			this.MinimumSize = this.Size;
			TopPanel.MinimumSize = TopPanel.Size;
            // Giving the buttons DialogResult values lets ShowDialog close through them, and
            // AcceptButton/CancelButton map Enter and Escape onto them.
            dialogTemplate.btnOk.Text = "OK";
            dialogTemplate.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            dialogTemplate.btnCancel.Text = "Cancel";
            dialogTemplate.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AcceptButton = dialogTemplate.btnOk;
            this.CancelButton = dialogTemplate.btnCancel;
            // The handler is only created here. UpdateControlStates attaches it at the end, and
            // only when the licence state allows saving.
            this.okClickHandler = new OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
			AdjustControls();
			currentModule = ADXAddinModule.CurrentInstance as AddinModule;
			addressBookInForm = new adxAddressBook();

            InOutRules = InOuRules;
            // Edits go to this copy; InOutRules is only assigned in dialogTemplate_AdxOkClick.
            FRules = new Rules(InOutRules);
            // Fill the tree, focus the first node, then call selectRuleNode directly so the
            // description and button states are drawn for it. selectRuleNode handles a null node
            // by clearing the description.
            LoadRulesData();
            treeViewRul.FocusedNode = treeViewRul.MoveFirst();
            selectRuleNode(GetSelectedRuleNode());
            
            // The description panel gets the initial focus, so the tree's Enter handler has not
            // yet removed AcceptButton.
            this.ActiveControl = this.RuleDescriptionPanel;

            // Setting Checked can raise CheckedChanged, which writes the same value back to the
            // options and the logger.
            cbEnabledLogging.Checked = Options.UserOptions.EnableLogging;
            lblLogFile.Enabled = this.cbEnabledLogging.Checked;
            AddinManager.Logger.AddMessage(string.Format("{0} - AutoBCC Dialog loaded.", DateTime.Now.ToString("G")));
            // Called last because RefreshButtonsState, which it calls, reads the nodes loaded
            // above.
            this.UpdateControlStates(threadInfo);
		}
        private void AdjustControls()
        {

        }

        /// <summary>
        /// Rebuilds the tree from FRules. BeginUpdate/EndUpdate in try/finally makes the tree
        /// redraw once, and EndUpdate runs even if a rule throws.
        /// </summary>
        private void LoadRulesData()
        {
            treeViewRul.BeginUpdate();
            try
            {
                treeViewRul.Nodes.Clear();
                foreach (var rule in FRules)
                {
                    TreeListNode node = treeViewRul.AppendNode(null, null);
                    node.SetValue(0, rule.Caption);
                    node.Tag = rule;
                    node.Checked = rule.Enabled;
                    // A new node's picture follows Enabled; treeViewRul_AfterCheckNode keeps it in
                    // step when the box is toggled later.
                    node.ImageIndex = rule.Enabled ? EnabledRuleImageIndex : DisabledRuleImageIndex;
                    node.SelectImageIndex = node.ImageIndex;
                }
            }
            finally
            {
                treeViewRul.EndUpdate();
            }
        }

        /// <summary>
        /// Only LinkText is clickable. Example: "CC to " (6 chars) plus "a@x; b@y" (8 chars) gives
        /// Text "CC to a@x; b@y" with LinkArea(6, 8). An empty LinkText gives a zero-length link
        /// area, so nothing is underlined.
        /// </summary>
        private LinkLabel AddLinkLabel(string TextBeforeLink, string LinkText, Point Location)
        {
            int linkStartPos = TextBeforeLink.Length;
            string wholeText = TextBeforeLink + LinkText;
            LinkLabel linkLabel = new LinkLabel();
            linkLabel.BackColor = Color.Transparent;
            linkLabel.Text = wholeText;
            linkLabel.AutoSize = true;
            linkLabel.LinkArea = new LinkArea(linkStartPos, LinkText.Length);
            linkLabel.Location = Location;
            this.RuleDescriptionScroll.Controls.Add(linkLabel);
            return linkLabel;
        }

        /// <summary>
        /// The label's Tag holds the PropItem, which ShowValuesEditor reads to find out which list
        /// of the rule to edit.
        /// </summary>
        private LinkLabel AddConditionLabel(ConditionLabelProps.PropItem conditionLabelProp, string TextPrefix, Point Location)
        {
            LinkLabel linkLabel = AddLinkLabel(TextPrefix + conditionLabelProp.ConditionText, conditionLabelProp.GetValueAsText(), Location);
            linkLabel.Tag = conditionLabelProp;
            linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(conditionLabels_LinkClicked);
            return linkLabel;
        }

        /// <summary>
        /// Rebuilds the description area for one rule. All old labels are removed first, so a null
        /// rule leaves the area empty.
        /// </summary>
        private void RefreshDataListViewRuleDetails(Rule rule)
        {
            this.RuleDescriptionScroll.Controls.Clear();
            if (rule == null) return;
             
            // Rows start at (4, 4), and each one moves Y down by stepSize.
            Point ControlLocation = new Point(4, 4);
            int stepSize = 16;

            // Row height follows vertical DPI: 96 or below gives 16, 97 to 120 gives 18, 121 to
            // 143 gives 22, and 144 or more gives 26. Example: at 120 DPI the third row sits at Y
            // = 4 + 2 * 18 = 40.
            var graph = this.CreateGraphics();
            if (graph.DpiY == 96)
                stepSize = 16;
            if (graph.DpiY > 96 && graph.DpiY <= 120)
                stepSize = 18;

            if (graph.DpiY > 120 && graph.DpiY < 144)
                stepSize = 22;
            if (graph.DpiY >= 144)
                stepSize = 26;
            // Points the shared static PropItems at this rule's lists, so the labels below and any
            // editor opened from them work on the rule's own list objects.
            ConditionLabelProps.UpdateFrom(rule);

            LinkLabel linkLabel;
            // The CC and BCC lines share one click handler, which edits both lists at once. The
            // BCC line gets "and " in front only when a CC line is shown above it.
            if (rule.AddressCC.Count > 0)
            {
                linkLabel = AddLinkLabel("CC to ", ListUtils.ToDelimitedText(rule.AddressCC, "; "), ControlLocation);
                linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelCC_LinkClicked);
                ControlLocation.Y += stepSize;
            }
            if (rule.AddressBCC.Count > 0)
            {
                linkLabel = AddLinkLabel((rule.AddressCC.Count > 0 ? "and " : String.Empty) + "BCC to ", ListUtils.ToDelimitedText(rule.AddressBCC, "; "), ControlLocation);
                linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelCC_LinkClicked);
                ControlLocation.Y += stepSize;
            }

            // A rule in the rsAll state shows one plain line with an empty link and no conditions
            // or exceptions, even if lists exist.
            if (rule.State == RuleStateValues.rsAll)
            {
                AddLinkLabel("for all outgoung mail", string.Empty, ControlLocation);
                ControlLocation.Y += stepSize;
                return;
            }

            // Only non-empty lists are shown, in ConditionsOrder. The first gets "If " and later
            // ones get "    and if ". Example: with subject and To values set, the subject line
            // comes first because IfSubject precedes IfTo in the order list.
            int count = 0;
            foreach (RuleConditionType condition in ConditionLabelProps.ConditionsOrder)
            {
                ConditionLabelProps.PropItem prop = ConditionLabelProps.Conditions[condition];
                // DataValues is cast to IList to read Count, so each assigned value has to be a
                // list.
                if ((prop.DataValues as IList).Count > 0)
                {
                    AddConditionLabel(prop, count == 0 ? "If " : "    and if ", ControlLocation);
                    ControlLocation.Y += stepSize;
                    count++;
                }
            }

            // Exceptions use the same scheme, with "Except if " for the first and "    or except
            // if " for the rest.
            count = 0;
            foreach (RuleConditionType expCondition in ConditionLabelProps.ExceptionsOrder)
            {
                ConditionLabelProps.PropItem prop = ConditionLabelProps.Exceptions[expCondition];
                if ((prop.DataValues as IList).Count > 0)
                {
                    AddConditionLabel(prop, count == 0 ? "Except if " : "    or except if ", ControlLocation);
                    ControlLocation.Y += stepSize;
                    count++;
                }
            }
        }

        /// <summary>
        /// Two static lookup tables, conditions and exceptions, each mapping a condition type to
        /// its label text and to the current rule's list. The tables are shared by every instance
        /// of the form. The separate order lists fix the display order, which the dictionaries
        /// themselves do not guarantee. The private constructor leaves these two instances as the
        /// only ones.
        /// </summary>
        private class ConditionLabelProps : Dictionary<RuleConditionType, ConditionLabelProps.PropItem>
        {
            public static readonly ConditionLabelProps Conditions;
            public static readonly ConditionLabelProps Exceptions;

            public static readonly List<RuleConditionType> ConditionsOrder;
            public static readonly List<RuleConditionType> ExceptionsOrder;

            private ConditionLabelProps() { }

            static ConditionLabelProps()
            {
                // The display order is account, sender, subject, attachment name, To and CC; the
                // same order is used for exceptions.
                ConditionsOrder = new List<RuleConditionType>()
                {
                    RuleConditionType.IfAccount,
                    RuleConditionType.IfFrom,
                    RuleConditionType.IfSubject,
                    RuleConditionType.IfAttachmentName,
                    RuleConditionType.IfTo,
                    RuleConditionType.IfCc
                };

                ExceptionsOrder = new List<RuleConditionType>()
                {
                    RuleConditionType.ExceptAccount,
                    RuleConditionType.ExceptFrom,
                    RuleConditionType.ExceptSubject,
                    RuleConditionType.ExceptAttachmentName,
                    RuleConditionType.ExceptTo,
                    RuleConditionType.ExceptCc
                };

                // Each entry gets its sentence fragment and its editor caption here; DataValues
                // stays unset until UpdateFrom runs.
                Conditions = new ConditionLabelProps()
                {
                    {
                     RuleConditionType.IfSubject,
                     new PropItem() 
                     {
                         ConditionText = "the subject contains ",
                         ListName = "the subject"                                  
                     }
                    },
                    {
                     RuleConditionType.IfAttachmentName,
                     new PropItem()
                     {
                         ConditionText = "the attachment name contains ",
                         ListName = "the attachment name"
                     }
                    },
                    {
                     RuleConditionType.IfAccount,
                     new PropItem()
                     {
                         ConditionText = "the message is sent through account ",
                         ListName = "accounts"
                     }
                    },
                    {
                     RuleConditionType.IfTo,
                     new PropItem()
                     {
                         ConditionText = "\"TO\": address contains ",
                         ListName = "\"To:\" address"
                     }
                    },
                    {
                     RuleConditionType.IfCc,
                     new PropItem()
                     {
                         ConditionText = "\"CC\": address contains ",
                         ListName = "\"CC:\" address"
                     }
                    },
                    {
                     RuleConditionType.IfFrom,
                     new PropItem()
                     {
                         ConditionText = "\"Sent On Behalf Of\" address contains ",
                         ListName = "\"Sent On Behalf Of\" address"
                     }
                    }
                };

                Exceptions = new ConditionLabelProps()
                {
                    {
                     RuleConditionType.ExceptSubject,
                     new PropItem() 
                     {
                         ConditionText = "the subject contains ",
                         ListName = "the subject"                                  
                     }
                    },
                    {
                     RuleConditionType.ExceptAttachmentName,
                     new PropItem()
                     {
                         ConditionText = "the attachment name contains ",
                         ListName = "the attachment name"
                     }
                    },
                    {
                     RuleConditionType.ExceptAccount,
                     new PropItem()
                     {
                         ConditionText = "the message is sent through account ",
                         ListName = "accounts"
                     }
                    },
                    {
                     RuleConditionType.ExceptTo,
                     new PropItem()
                     {
                         ConditionText = "\"TO\": address contains ",
                         ListName = "\"To:\" address"
                     }
                    },
                    {
                     RuleConditionType.ExceptCc,
                     new PropItem()
                     {
                         ConditionText = "\"CC\": address contains ",
                         ListName = "\"CC:\" address"
                     }
                    },
                    {
                     RuleConditionType.ExceptFrom,
                     new PropItem()
                     {
                         ConditionText = "\"Sent On Behalf Of\" address contains ",
                         ListName = "\"Sent On Behalf Of\" address"
                     }
                    }
                };
            }

            /// <summary>
            /// Sets DataValues on all twelve entries from one rule. It has to run before any label
            /// is built or any editor is opened for that rule.
            /// </summary>
            public static void UpdateFrom(Rule rule)
            {
                Conditions[RuleConditionType.IfSubject].DataValues = rule.IfSubject;
                Conditions[RuleConditionType.IfAttachmentName].DataValues = rule.IfAttachment;
                Conditions[RuleConditionType.IfAccount].DataValues = rule.IfAccounts;
                Conditions[RuleConditionType.IfTo].DataValues = rule.IfTo;
                Conditions[RuleConditionType.IfCc].DataValues = rule.IfCC;
                Conditions[RuleConditionType.IfFrom].DataValues = rule.IfFrom;

                Exceptions[RuleConditionType.ExceptSubject].DataValues = rule.ExceptSubject;
                Exceptions[RuleConditionType.ExceptAttachmentName].DataValues = rule.ExceptAttachment;
                Exceptions[RuleConditionType.ExceptAccount].DataValues = rule.ExceptAccounts;
                Exceptions[RuleConditionType.ExceptTo].DataValues = rule.ExceptTo;
                Exceptions[RuleConditionType.ExceptCc].DataValues = rule.ExceptCC;
                Exceptions[RuleConditionType.ExceptFrom].DataValues = rule.ExceptFrom;
            }

            /// <summary>
            /// ConditionText is the sentence prefix shown before the values, ListName is the
            /// caption passed to the list editors, and DataValues is the rule's list being shown or
            /// edited.
            /// </summary>
            public class PropItem
            {
                public string ConditionText { get; set; }
                public string ListName { get; set; }
                public object DataValues { get; set; }

                public PropItem() { }
                public PropItem(string ConditionText, string ListName)
                    : this()
                {
                    this.ConditionText = ConditionText;
                    this.ListName = ListName;
                }

                /// <summary>
                /// Joins a ValueList or a List&lt;MailAccount&gt; with " or " through
                /// ListUtils.ToDelimitedText, passing "'" and true. Any other type throws
                /// ApplicationException naming that type.
                /// </summary>
                public string GetValueAsText()
                {
                    if (DataValues is ValueList)
                        return ListUtils.ToDelimitedText(DataValues as ValueList, " or ", "'", true);
                    if (DataValues is List<MailAccount>)
                        return ListUtils.ToDelimitedText(DataValues as List<MailAccount>, " or ", "'", true);
                    throw new ApplicationException(
                        String.Format("Data type {0} is invalid for method GetValueAsText", DataValues.GetType().ToString()));
                }
            }
        }

        /// <summary>
        /// Opens the address book on the selected rule's current CC/BCC recipients and, on OK,
        /// replaces both lists from the selection. Nothing happens when no node is focused.
        /// </summary>
        private void linkLabelCC_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var rule = GetSelectedRule();
            if (rule == null)
                return;

            // The Outlook version number is passed to listRecipients when the current recipients
            // are built.
            int outlookVersion = (int)adxOutlookUtils.Application.appVersion;
            var recipients = new List<adxRecipient>();
            recipients.AddRange(rule.listRecipients(outlookVersion));
            bool ok;
            addressBookInForm.ShowRecipientsDailog(recipients, "Select Names", adxAddressBook.CcBccCaptions, out ok);
            if (ok)
            {
                // The selection is rebuilt without duplicates: a recipient is skipped when
                // MatchByAddressAndType finds one with the same address and type already kept.
                // Example: the same address picked twice as CC is kept once, but once as CC and
                // once as BCC it is kept in both.
                recipients.Clear();
                foreach (var selectedRecipient in addressBookInForm.SelectedRecipients)
                {
                    if (!recipients.Exists((item) => 
                        adxRecipient.MatchByAddressAndType(item, selectedRecipient)))
                        recipients.Add(selectedRecipient);
                }

                // The list is split by recipient type. Recipients of any type other than CC or BCC
                // go into neither list.
                rule.AddressCC.Assign(recipients.FindAll((item) => item.RecipientType == OlMailRecipientType.olCC));
                rule.AddressBCC.Assign(recipients.FindAll((item) => item.RecipientType == OlMailRecipientType.olBCC));

                this.RefreshDataListViewRuleDetails(rule);
            }
        }

        private void conditionLabels_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowValuesEditor(sender as Control);
        }

        /// <summary>
        /// Chooses the editor from the runtime type of the label's DataValues, and the first
        /// matching test wins. The same list object is passed as both source and target, so the
        /// editor changes the rule's list directly.
        /// </summary>
        private void ShowValuesEditor(Control sender)
        {
            ConditionLabelProps.PropItem prop = sender.Tag as ConditionLabelProps.PropItem;
            if (prop == null)
                return;

            bool ResEdit = false;
            if (prop.DataValues is Rule.ConditionAddressList)
            {
                Rule.ConditionAddressList addressList = prop.DataValues as Rule.ConditionAddressList;
                ResEdit = AddressListEditDialog.Execute(prop.ListName, addressList, addressList, true);
            }
            else if (prop.DataValues is ValueList)
            {
                ValueList valueList = prop.DataValues as ValueList;
                ResEdit = ListEditDialog.Execute(prop.ListName, valueList, valueList, true);
            }
            else if (prop.DataValues is List<MailAccount>)
            {
                MailAccounts accounts = prop.DataValues as MailAccounts;
                ResEdit = selectAccountsDialog.Execute(accounts);
            }
            // The description is redrawn only when the editor reports a change.
            if (ResEdit)
            {
                RefreshDataListViewRuleDetails(GetSelectedRule());
            }
        }

        /// <summary>
        /// Focuses the node, if any, then redraws the description and the button states for it. A
        /// null node clears the description.
        /// </summary>
        private void selectRuleNode(TreeListNode node)
        {
            if (node != null)
                node.TreeList.FocusedNode = node;
            RefreshDataListViewRuleDetails(node != null ? node.Tag as Rule : null);
            RefreshButtonsState(node);
        }

        /// <summary>
        /// The focused node counts as the selected rule; the tree has no separate multi-selection
        /// handling here.
        /// </summary>
        private TreeListNode GetSelectedRuleNode()
        {
            return treeViewRul.FocusedNode;
        }

        private Rule GetSelectedRule()
        {
            if (treeViewRul.FocusedNode == null)
                return null;
            return treeViewRul.FocusedNode.Tag as Rule;
        }

        private void treeViewRul_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
           selectRuleNode(e.Node);
        }

        /// <summary>
        /// Example: with three nodes and the first focused, Move Up is disabled and Move Down is
        /// enabled. With one node, both move buttons are disabled. Change and Delete need at least
        /// one node.
        /// </summary>
        private void RefreshButtonsState(TreeListNode node)
        {
            barButtonMoveUp.Enabled = treeViewRul.Nodes.Count > 1 && node != treeViewRul.Nodes.FirstNode;
            barButtonMoveDown.Enabled = treeViewRul.Nodes.Count > 1 && node != treeViewRul.Nodes.LastNode;
            barButtonChangeRule.Enabled = treeViewRul.Nodes.Count > 0;
            barButtonDeleteRule.Enabled = treeViewRul.Nodes.Count > 0;
        }
        /// <summary>
        /// frmRuleProperty edits the Rule object in place. When it returns true, the node text and
        /// checkbox are refreshed from the rule and the description is redrawn.
        /// </summary>
        private void ShowRuleEditor(TreeListNode ruleNode)
        {
            if (ruleNode == null)
                return;
            var rule = ruleNode.Tag as Rule;
            if (frmRuleProperty.Execute(rule, this) && ruleNode != null)
            {
                ruleNode.SetValue(0, rule.Caption);
                ruleNode.Tag = rule;
                ruleNode.Checked = rule.Enabled;
                selectRuleNode(ruleNode);
            }
        }

        /// <summary>
        /// The rule is added only if the editor returns true. It goes to the end of both FRules and
        /// the tree, so both keep the same order.
        /// </summary>
        private void AddNewRule()
        {
            var rule = new Rule();
            rule.Caption = "New rule";
            if (frmRuleProperty.Execute(rule, this))
            {
                FRules.Add(rule);
                TreeListNode node = treeViewRul.AppendNode(null, null);
                node.SetValue(0, rule.Caption);
                node.Tag = rule;
                node.Checked = rule.Enabled;

                selectRuleNode(node);
            }
        }

        /// <summary>
        /// Asks for confirmation, removes the node and the rule, and then focuses a neighbour.
        /// </summary>
        private void DeleteRule(TreeListNode ruleNode)
        {
            if (ruleNode == null)
                return;
            var rule = ruleNode.Tag as Rule;
            if (DialogResult.Yes != MessageBox.Show(string.Format("Do you want to delete the rule '{0}'?", rule.Caption),
                "Auto BCC/CC for Microsoft Outlook", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;

            // The neighbour is chosen before removal: the next node, or the previous one when the
            // last node is deleted. Deleting the only rule gives null, which clears the
            // description.
            var nextNode = (ruleNode.NextNode != null) ? ruleNode.NextNode : ruleNode.PrevNode;
            treeViewRul.Nodes.Remove(ruleNode);
            FRules.Remove(rule);

            selectRuleNode(nextNode);
        }

        /// <summary>
        /// Swaps the rule with its predecessor in FRules and moves the node to the predecessor's
        /// index, so list order and tree order stay equal. Example: A, B, C with C moved up becomes
        /// A, C, B, and node C goes to index 1.
        /// </summary>
        private void MoveUpRule(TreeListNode ruleNode)
        {
            if (ruleNode != null && ruleNode != treeViewRul.Nodes.FirstNode)
            {
                var rule = ruleNode.Tag as Rule;
                var prevNode = ruleNode.PrevNode;
                var prevRule = prevNode.Tag as Rule;
                ListUtils.Exchange(FRules, rule, prevRule);
                treeViewRul.SetNodeIndex(ruleNode, treeViewRul.GetNodeIndex(prevNode));
            }

            // Button states are refreshed even when nothing moved.
            RefreshButtonsState(ruleNode);
        }
        /// <summary>
        /// The mirror image of MoveUpRule: the rule is swapped with its successor in FRules, and
        /// the node takes the successor's index.
        /// </summary>
        private void MoveDownRule(TreeListNode ruleNode)
        {
            if (ruleNode != null && ruleNode != treeViewRul.Nodes.LastNode)
            {
                var rule = ruleNode.Tag as Rule;
                var nextNode = ruleNode.NextNode;
                var nextRule = nextNode.Tag as Rule;
                ListUtils.Exchange(FRules, rule, nextRule);
                treeViewRul.SetNodeIndex(ruleNode, treeViewRul.GetNodeIndex(nextNode));
            }

            RefreshButtonsState(ruleNode);
        }
        #endregion

        /// <summary>
        /// Toggling a node's checkbox writes Enabled to its Rule at once and switches the node's
        /// picture to match.
        /// </summary>
        private void treeViewRul_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (e.Node == null)
                return;
            var node = e.Node;
            var rule = node.Tag as Rule;

            rule.Enabled = node.Checked;
            node.ImageIndex = node.Checked ? EnabledRuleImageIndex : DisabledRuleImageIndex;
            node.SelectImageIndex = node.ImageIndex;
        }
        /// <summary>
        /// Copies the working list into the caller's list with Assign and closes the dialog with
        /// OK. It is attached only through ConnectButtonHandlers.
        /// </summary>
        private void dialogTemplate_AdxOkClick(object sender, EventArgs e)
        {
            this.InOutRules.Assign(FRules);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Repaints the labels in the scroll area when the surrounding panel scrolls.
        /// </summary>
        private void panelControl3_Scroll(object sender, DevExpress.XtraEditors.XtraScrollEventArgs e)
        {
            this.RuleDescriptionScroll.Refresh();
        }

       

        /// <summary>
        /// The checkbox drives three things together: the saved user option, the live logger and
        /// the "View log file" link.
        /// </summary>
        private void cbEnabledLogging_CheckedChanged(object sender, EventArgs e)
        {
            Options.UserOptions.EnableLogging = this.cbEnabledLogging.Checked;
            AddinManager.Logger.Enabled = this.cbEnabledLogging.Checked;
            this.lblLogFile.Enabled = this.cbEnabledLogging.Checked;
        }

        /// <summary>
        /// Opens the logger's most recent file through AddinManager.Logger.
        /// </summary>
        private void lblLogFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddinManager.Logger.ShowLastFile();
        }

        private void treeViewRul_DoubleClick(object sender, EventArgs e)
        {
            ShowRuleEditor(GetSelectedRuleNode());
        }

        /// <summary>
        /// Handled is set so the tree does not also act on the key. Return opens the rule editor,
        /// and Delete asks before removing the focused rule.
        /// </summary>
        private void treeViewRul_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                ShowRuleEditor(GetSelectedRuleNode());
            }
            else if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteRule(GetSelectedRuleNode());
            }
        }

        /// <summary>
        /// While the tree has focus, Enter must open the rule editor rather than press OK, so
        /// AcceptButton is cleared here and restored in treeViewRul_Leave.
        /// </summary>
        private void treeViewRul_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = null;
        }

        private void treeViewRul_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = dialogTemplate.btnOk;
        }

        /// <summary>
        /// Clicking the tree gives it focus, which raises Enter and clears AcceptButton.
        /// </summary>
        private void treeViewRul_MouseClick(object sender, MouseEventArgs e)
        {
            (sender as Control).Focus();
        }

        private void barButtonNewRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.AddNewRule();
        }

        private void barButtonChangeRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ShowRuleEditor(this.GetSelectedRuleNode());
        }

        private void barButtonDeleteRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.DeleteRule(this.GetSelectedRuleNode());
        }

        private void barButtonMoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.MoveDownRule(this.GetSelectedRuleNode());
        }

        private void barButtonMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.MoveUpRule(this.GetSelectedRuleNode());
        }

        #region Methods

        /// <summary>
        /// Opens the product help file at Consts.ProductHelpFilePath.
        /// </summary>
        private void ShowHelp()
        {
            adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath);
        }

        private static void ShowBuyProductPage()
        {
            Process.Start("http://www.shop.example/purchase/index.php?r1=purchase&r2=bcc&r3=about");
        }

        /// <summary>
        /// After Method2 runs, a fresh AdxThreadInfo is created so the controls are updated from
        /// the licence state stored after that call.
        /// </summary>
        private void ActivateProduct()
        {
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                threadInfo.Method2("Auto BCC/CC for Microsoft Outlook", string.Empty, "Outlook");
            }

            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                UpdateControlStates(threadInfo);
            }
        }
        #endregion

        #region Event Handlers

        

        private void dialogTemplate_AdxHelpClick(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Shows the about form. If it returns Ignore, the active form's DialogResult is set to
        /// Cancel, which closes it. Otherwise the licence info is read again and the controls are
        /// updated.
        /// </summary>
        private void dialogTemplate_AdxAboutClick(object sender, EventArgs e)
        {
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                DialogResult dr = threadInfo.ShowAboutForm(false);
                if (dr == DialogResult.Ignore)
                {
                    Form.ActiveForm.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                UpdateControlStates(threadInfo);
            }
        }

        /// <summary>
        /// Sets the active form's DialogResult to Ignore, so Execute sees a result other than OK,
        /// and then opens the support mail text produced by GenerateSupportMail with Process.Start.
        /// </summary>
        private void dialogTemplate_AdxSupportClick(object sender, EventArgs e)
        {
            Form.ActiveForm.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                Process.Start(threadInfo.GenerateSupportMail());
            }
        }

        private void dialogTemplate_AdxActivateClick(object sender, EventArgs e)
        {
            this.ActivateProduct();
        }

        #endregion

        /// <summary>
        /// Sets the caption, the enabled controls and the OK handler from the licence state. The
        /// handler is removed first, so each of the three branches below decides again whether OK
        /// saves.
        /// </summary>
        private void UpdateControlStates(AdxThreadInfo thr)
        {
            DisconnectButtonHandlers();
            // A registered and activated copy gets full editing and hides the Activate button.
            if (thr.RegisteredVersion && thr.ActivatedVersion)
            { 
                this.Text = "Auto BCC/CC for Microsoft Outlook";
                this.treeViewRul.Enabled = true;
                this.cbEnabledLogging.Enabled = true;
                this.barButtonNewRule.Enabled = true;
                RefreshButtonsState(GetSelectedRuleNode());
                dialogTemplate.btnOk.Enabled = true;
                dialogTemplate.ShowActivateButton = false;
                
                ConnectButtonHandlers();
            }
            else
            { 
                // While trial days remain, editing works and the caption shows the count. Example:
                // 5 days gives "Auto BCC/CC for Microsoft Outlook - trial version: 5 days left".
                if(thr.TrialDays >= 1)
                {
                    this.Text = String.Format("{0} - trial version: {1} days left", "Auto BCC/CC for Microsoft Outlook", thr.TrialDays);
                    this.treeViewRul.Enabled = true;
                    this.cbEnabledLogging.Enabled = true;
                    this.barButtonNewRule.Enabled = true;
                    RefreshButtonsState(GetSelectedRuleNode());
                    dialogTemplate.btnOk.Enabled = true;
                    ConnectButtonHandlers();
                }
                else
                {
                    // Once the trial has expired, the tree, logging, every toolbar button and OK
                    // are disabled, and the OK handler stays detached.
                    this.Text = String.Format("{0} - Your trial period has expired.", "Auto BCC/CC for Microsoft Outlook");
                    this.treeViewRul.Enabled = false;
                    this.cbEnabledLogging.Enabled = false;
                    this.barButtonChangeRule.Enabled = false;
                    this.barButtonNewRule.Enabled = false;
                    this.barButtonDeleteRule.Enabled = false;
                    this.barButtonMoveDown.Enabled = false;
                    this.barButtonMoveUp.Enabled = false;
                    dialogTemplate.btnOk.Enabled = false;
                    DisconnectButtonHandlers();
                }
                // The Activate button stays visible in both unactivated cases.
                dialogTemplate.ShowActivateButton = true;
            }
        }
        /// <summary>
        /// Removing a delegate that is not attached has no effect, so this can be called in any
        /// state.
        /// </summary>
        private void DisconnectButtonHandlers()
        {
            dialogTemplate.AdxOkClick -= this.okClickHandler;
        }
        /// <summary>
        /// Detaching first means repeated calls leave exactly one OK handler attached.
        /// </summary>
        private void ConnectButtonHandlers()
        {
            DisconnectButtonHandlers();
            dialogTemplate.AdxOkClick += this.okClickHandler;
        }

        private void TreeRuleDescr_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        
    }
}
