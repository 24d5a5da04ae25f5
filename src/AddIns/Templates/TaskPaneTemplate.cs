/*
 * Builds a skinnable task pane frame. It has a header strip, two narrow side strips, a fill panel
 * for add-in content, and a footer holding a clickable logo. The command bar of About, Help,
 * Support, Options and Reg buttons is added to the footer later. On load the frame is painted for
 * the current default DevExpress skin, and a worker thread posts a private window message after a
 * short delay; WndProc receives it on the UI thread and calls GetCommandBar(true) to build and
 * place the bar. Clicks on the bar buttons and the logo are forwarded through private delegates to
 * the public Adx...Click events, and a handler on the default look-and-feel repaints the frame
 * whenever the application skin changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.Skins;
using DevExpress.XtraEditors;


namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// User control whose innerPanel holds add-in content; the designer type in the attribute is
    /// used when the control is edited in the form designer.
    /// </summary>
    [Designer(typeof(myControlDesigner))]
    public class TaskPaneTemplate : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Private message number that WndProc listens for; the worker thread started in
        /// TaskPaneTemplate_Load posts it with an AsyncCommand value in WParam.
        /// </summary>
        private const int WM_USERCOMMAND = 0x407;
        /// <summary>
        /// Values carried in WParam of WM_USERCOMMAND; WndProc compares WParam with these.
        /// </summary>
        private enum AsyncCommand
        {
            acInitCommandBar = 102 
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases designer components, then detaches from the static default look-and-feel, then
        /// lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // UserLookAndFeel.Default outlives this control, so without this line its StyleChanged
            // list would keep the control reachable and call ApplyDefaultSkinStyle on a disposed
            // control.
            if (disposing)
            {
                UserLookAndFeel.Default.StyleChanged -= new EventHandler(DefaultLookAndFeel_StyleChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is done by docking. innerPanel is added first and panelControl2 last, and
        /// WinForms docks in reverse of that order. So the footer takes the bottom 32 pixels, the
        /// header the top 34, the 6-pixel strips the left and right edges, and innerPanel fills the
        /// rest: 243 by 178 at the default 255 by 244 size.
        /// </summary>
        private void InitializeComponent()
        {
            this.headerPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.innerPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.innerPanel)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_footer_2;
            this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(255, 34);
            this.headerPanel.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(87)))), ((int)(((byte)(140)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(6, 178);
            this.panel1.TabIndex = 9;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(87)))), ((int)(((byte)(140)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(249, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(6, 178);
            this.panel2.TabIndex = 10;
            // 
            // innerPanel
            // 
            this.innerPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.innerPanel.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.innerPanel.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(87)))), ((int)(((byte)(140)))));
            this.innerPanel.Appearance.Options.UseBackColor = true;
            this.innerPanel.Appearance.Options.UseBorderColor = true;
            this.innerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.innerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerPanel.Location = new System.Drawing.Point(6, 34);
            this.innerPanel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.innerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.innerPanel.LookAndFeel.UseWindowsXPTheme = true;
            this.innerPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Size = new System.Drawing.Size(243, 178);
            this.innerPanel.TabIndex = 11;
            // 
            // panelControl2
            // 
            this.panelControl2.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_footer_2;
            this.panelControl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelControl2.Controls.Add(this.panel3);
            this.panelControl2.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 212);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.panelControl2.Size = new System.Drawing.Size(255, 32);
            this.panelControl2.TabIndex = 6;
            this.panelControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControl2_Paint);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = global::AddIns.Templates.Properties.Resources.logotype;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(143, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(109, 26);
            this.panel3.TabIndex = 1;
            this.panel3.Click += new System.EventHandler(this.panel3_Click);
            // 
            // TaskPaneTemplate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.innerPanel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.panelControl2);
            this.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.MinimumSize = new System.Drawing.Size(125, 125);
            this.Name = "TaskPaneTemplate";
            this.Size = new System.Drawing.Size(255, 244);
            this.Load += new System.EventHandler(this.TaskPaneTemplate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.innerPanel)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Footer docked at the bottom; GetCommandBar adds the command bar into it next to panel3.
        /// </summary>
        private System.Windows.Forms.Panel panelControl2;
        /// <summary>
        /// Left and right edge strips; ApplyDefaultSkinStyle always gives panel2 the same colour as
        /// panel1.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Handle copied on the UI thread in TaskPaneTemplate_Load so the worker thread can post to
        /// it without reading Control.Handle itself; IntPtr.Zero until Load runs.
        /// </summary>
        private System.IntPtr thisHandle = System.IntPtr.Zero;

        public TaskPaneTemplate()
        {
            // The Ixnenex skin assembly is registered before InitializeComponent, because the
            // designer code assigns the skin name "Ixnenex_Blue1" to this control and to
            // innerPanel.
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            InitializeComponent();
            // Detached again in Dispose.
            UserLookAndFeel.Default.StyleChanged += new EventHandler(DefaultLookAndFeel_StyleChanged);
        }
        
        /// <summary>
        /// Each forwarding delegate starts as an empty lambda, so it is never null: the forwarders
        /// invoke it directly even with no outside subscriber, and removing a handler cannot remove
        /// that initial no-op.
        /// </summary>
        ClickEventHandler aboutClick = (sender, e) => { };
        ClickEventHandler helpClick = (sender, e) => { };
        ClickEventHandler supportClick = (sender, e) => { };
        ClickEventHandler optionsClick = (sender, e) => { };
        ClickEventHandler logoClick = (sender, e) => { };
        ClickEventHandler activateClick = (sender, e) => { };
        private System.Windows.Forms.Panel panel3;

        /// <summary>
        /// Same shape as EventHandler; the sender passed on is the bar item or the logo panel.
        /// </summary>
        public delegate void ClickEventHandler(object sender, EventArgs e);
        
        public void InjectControlToPane(UserControl ctrl)
        {
            
        }

        /// <summary>
        /// Handles the posted init command on the UI thread that owns this control. Every message,
        /// that one included, still goes on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            int m = msg.Msg;
            if (m == WM_USERCOMMAND)
            {
                if (msg.WParam == (IntPtr)AsyncCommand.acInitCommandBar)
                {
                    this.GetCommandBar(true);
                }
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Creates the command bar on the first call and wires its five buttons to the forwarders,
        /// so wiring happens once however many callers ask. With show false, as from the
        /// AddinBarManager getter, the bar is only built; with show true it is also placed in the
        /// footer. Returns the same instance every time.
        /// </summary>
        internal pnlCommandBar GetCommandBar(bool show)
        {
            if (this.bar1 == null)
            {
                this.bar1 = new pnlCommandBar(this);
                this.bar1.btnAbout.ItemClick += new ItemClickEventHandler(btnAbout_ItemClick);
                this.bar1.btnHelp.ItemClick += new ItemClickEventHandler(btnHelp_ItemClick);
                this.bar1.btnSupport.ItemClick += new ItemClickEventHandler(btnSupport_ItemClick);
                this.bar1.btnOptions.ItemClick += new ItemClickEventHandler(btnOptions_ItemClick);
                this.bar1.btnReg.ItemClick += new ItemClickEventHandler(btnReg_ItemClick);
            }
            if (show)
            {
                this.panelControl2.Controls.Add(this.bar1);
            }
            return this.bar1;
        }

        /// <summary>
        /// Runs on every skin change of the default look-and-feel, not only at load.
        /// </summary>
        private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            this.ApplyDefaultSkinStyle();
        }

        /// <summary>
        /// The handle is read here, on the UI thread, and the lambda only uses the copy. The worker
        /// sleeps 500 ms, then PostMessage queues WM_USERCOMMAND without waiting. The command bar
        /// is therefore built later, when the UI thread's message loop reaches the message after
        /// Load has returned.
        /// </summary>
        private void TaskPaneTemplate_Load(object sender, EventArgs e)
        {
            this.ApplyDefaultSkinStyle();
            this.thisHandle = this.Handle;
            System.Threading.Thread th = new System.Threading.Thread(
                delegate()
                {
                    System.Threading.Thread.Sleep(500);
                    ObroVik.AddIns.Common.Windows.WinAPI.PostMessage(this.thisHandle, WM_USERCOMMAND, (IntPtr)AsyncCommand.acInitCommandBar, IntPtr.Zero);
                }
                );
            th.Start();
        }

        /// <summary>
        /// Picks colours and images by the name of the default skin. The three Metro skins get a
        /// flat white frame and a different logo image, while Black1 and Gray1 get their own strip
        /// colour and header and footer images. Any other name falls back to the blue strip colour
        /// that InitializeComponent uses.
        /// </summary>
        private void ApplyDefaultSkinStyle()
        {
            // Cleared first; each branch then either sets a new header image or leaves it null.
            this.headerPanel.BackgroundImage = null;
            ComponentResourceManager res = new ComponentResourceManager(typeof(TaskPaneTemplate));
            switch (UserLookAndFeel.Default.SkinName)
            {
                // Metro skins drop the header and footer images entirely and rely on plain white
                // backgrounds.
                case "Ixnenex_MetroXL":
                case "Ixnenex_MetroOL":
                case "Ixnenex_MetroWD": 
                {
                    this.panel1.BackColor = Color.White;
                    this.panel2.BackColor = this.panel1.BackColor;
                    this.headerPanel.BackColor = Color.White;
                    this.headerPanel.BackgroundImage = null;
                    this.headerPanel.BackgroundImageLayout = ImageLayout.None;
                    this.panelControl2.BackgroundImage = null;
                    this.panelControl2.BackColor = Color.White;
                    this.panelControl2.BackgroundImageLayout = ImageLayout.None;
                    this.panel3.BackgroundImage = global::AddIns.Templates.Properties.Resources.m_logo_ico;
                    break;
                }
                
                
case "Ixnenex_Black1":
                    {
                        this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(49)))));
                        this.panel2.BackColor = this.panel1.BackColor;
                        this.headerPanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_header_black;
                        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                        this.panelControl2.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_footer_black;
                        this.panelControl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

                        break;
                    }
                case "Ixnenex_Gray1":
                    {
                        this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(186)))), ((int)(((byte)(195)))));
                        this.panel2.BackColor = this.panel1.BackColor;
                        this.headerPanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_header_gray;
                        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                        this.panelControl2.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_footer_gray;
                        this.panelControl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                        break;
                    }
                default:
                    {
                        this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(87)))), ((int)(((byte)(140)))));
                        this.panel2.BackColor = this.panel1.BackColor;
                        this.headerPanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_header_2;
                        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                        this.panelControl2.BackgroundImage = global::AddIns.Templates.Properties.Resources.bg_footer_2;
                        this.panelControl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                        break;
                    }
            }
        }

        
        /// <summary>
        /// Reading builds the command bar if needed, without placing it, so a bar manager is
        /// returned. Assigning has an effect only when the bar already exists.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DevExpress.XtraBars.BarManager AddinBarManager
        {
            get
            {
                if (this.bar1 != null)
                {
                    return this.bar1.addinBarManager;
                }
                else
                {
                    this.GetCommandBar(false);
                    return this.bar1.addinBarManager;
                }
            }
           
            set
            {
                if (this.bar1 != null)
                {
                    this.bar1.addinBarManager = value;
                }
                
            }
        }
        
        /// <summary>
        /// Content serialization makes the designer write the panel's own properties and children
        /// rather than a new reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DevExpress.XtraEditors.PanelControl InnerPanel
        {
            get
            {
                return this.innerPanel;
            }

            set
            {
                this.innerPanel = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Windows.Forms.Panel HeaderPanel
        {
            get
            {
                return this.headerPanel;
            }

            set
            {
                this.headerPanel = value;
            }
        }
        
        /// <summary>
        /// Kept in showOptionsButton and, once the bar exists, also read from and written to the
        /// bar button, so after creation the getter reports the button's actual state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BarItemVisibility ShowOptionsButton
        {
            get
            {
                return this.bar1 != null ? this.bar1.btnOptions.Visibility : this.showOptionsButton;
            }
            set
            {
                this.showOptionsButton = value; 
                if (this.bar1 != null)
                {
                    this.bar1.btnOptions.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Same scheme as ShowOptionsButton, using showHelpButton and btnHelp.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BarItemVisibility ShowHelpButton
        {
            get
            {
                return this.bar1 != null ? this.bar1.btnHelp.Visibility : this.showHelpButton;
            }
            set
            {
                this.showHelpButton = value;
                if (this.bar1 != null)
                {
                    this.bar1.btnHelp.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Same scheme, using showActivateButton and the bar's btnReg button.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BarItemVisibility ShowActivateButton
        {
            get
            {
                return this.bar1 != null ? this.bar1.btnReg.Visibility : this.showActivateButton;
            }
            set
            {
                this.showActivateButton = value;
                if (this.bar1 != null)
                {
                    this.bar1.btnReg.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Maps directly to panel3.Visible; hiding it also hides the clickable logo that raises
        /// AdxLogoClick.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowLogoPanel
        {
            get
            {
                return this.panel3.Visible;
            }
            set
            {
                this.panel3.Visible = value;
            }
        }

        /// <summary>
        /// Custom accessors keep subscribers in the private delegates instead of a generated field,
        /// so the forwarders below can invoke them directly; the other five events follow the same
        /// pattern.
        /// </summary>
        public event ClickEventHandler AdxAboutClick
        {
            add { aboutClick += value; }
            remove { aboutClick -= value; }
        }

        public event ClickEventHandler AdxHelpClick
        {
            add { helpClick += value; }
            remove { helpClick -= value; }
        }

        public event ClickEventHandler AdxSupportClick
        {
            add { supportClick += value; }
            remove { supportClick -= value; }
        }

        public event ClickEventHandler AdxOptionsClick
        {
            add { optionsClick += value; }
            remove { optionsClick -= value; }
        }

        public event ClickEventHandler AdxLogoClick
        {
            add { logoClick += value; }
            remove { logoClick -= value; }
        }

        public event ClickEventHandler AdxActivateClick
        {
            add { activateClick += value; }
            remove { activateClick -= value; }
        }

        /// <summary>
        /// Visibility values for the Show... properties, used while bar1 is still null.
        /// </summary>
        internal DevExpress.XtraBars.BarItemVisibility showHelpButton;

        internal DevExpress.XtraBars.BarItemVisibility showActivateButton;

        internal DevExpress.XtraBars.BarItemVisibility showOptionsButton;

        /// <summary>
        /// Command bar created by GetCommandBar; null until it first runs.
        /// </summary>
        internal pnlCommandBar bar1;

        /// <summary>
        /// Each bar-button handler passes the DevExpress ItemClickEventArgs on as plain EventArgs
        /// to the matching delegate; btnReg is surfaced as AdxActivateClick.
        /// </summary>
        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            aboutClick(sender, e);
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            helpClick(sender, e);
        }

        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            supportClick(sender, e);
        }

        private void btnOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            optionsClick(sender, e);
        }

        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            activateClick(sender, e);
        }

        /// <summary>
        /// Also exposed through HeaderPanel; ApplyDefaultSkinStyle restyles whatever panel this
        /// field refers to.
        /// </summary>
        public System.Windows.Forms.Panel headerPanel;

        public DevExpress.XtraEditors.PanelControl innerPanel;

        /// <summary>
        /// The logo panel shows a hand cursor, and clicking it raises AdxLogoClick.
        /// </summary>
        private void panel3_Click(object sender, EventArgs e)
        {
            logoClick(sender, e);
        }

        private void panelControl2_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
