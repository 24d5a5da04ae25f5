/*
 * Builds a reusable options panel: a content area that fills the control above a fixed bottom bar
 * holding OK and Cancel plus a row of small icon buttons. Each visibility or trial-days property
 * stores its flag and then calls updateBarButtons, which hides the icons that are switched off and
 * packs the rest left to right. onSizeChanged keeps OK and Cancel anchored to the right edge and
 * runs on every resize and whenever the control becomes visible. Button clicks are re-raised as
 * Adx events, and About, Help and Support fall back to built-in behaviour when nobody subscribes,
 * because each event starts with one empty handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.Templates {
  public class OptionsTemplate : DevExpress.XtraEditors.XtraUserControl {
    private System.ComponentModel.IContainer components = null;
    public DevExpress.XtraEditors.PanelControl innerPanel;
    public ObroVik.AddIns.Templates.CustomControls.CustomButton btnCancel;
    public ObroVik.AddIns.Templates.CustomControls.CustomButton btnOk;
    public System.Windows.Forms.Panel panelControl;
    private ObroVik.AddIns.Templates.CustomControls.LineControl lineBorder;
    private ObroVik.AddIns.Templates.CustomControls.CustomButton buttonLogo;
    private ObroVik.AddIns.Templates.CustomControls.CustomButton buttonAbout;
    private ObroVik.AddIns.Templates.CustomControls.CustomButton buttonHelp;
    private ObroVik.AddIns.Templates.CustomControls.CustomButton buttonSupport;
    private ObroVik.AddIns.Templates.CustomControls.CustomButton buttonActivate;
    private ObroVik.AddIns.Templates.CustomControls.CustomButton buttonSettings;

    /// <summary>
    /// Must be assigned before DoActivate or the Help, Support and About fallbacks run; each of
    /// them reads its members, so a null value throws there.
    /// </summary>
    public AdxThreadInfoProperties ThreadInfoProperties;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Only the designer container is disposed here; the child controls are released by the base
      // control's own disposal.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.innerPanel = new DevExpress.XtraEditors.PanelControl();
      this.panelControl = new System.Windows.Forms.Panel();
      this.buttonSettings = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.buttonActivate = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.buttonSupport = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.buttonHelp = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.buttonAbout = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.buttonLogo = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.lineBorder = new ObroVik.AddIns.Templates.CustomControls.LineControl();
      this.btnCancel = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.btnOk = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
      this.panelControl.SuspendLayout();
      this.SuspendLayout();
      //
      // innerPanel
      //
      this.innerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
      this.innerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.innerPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.innerPanel.Location = new System.Drawing.Point(0, 0);
      this.innerPanel.Name = "innerPanel";
      this.innerPanel.Size = new System.Drawing.Size(500, 94);
      this.innerPanel.TabIndex = 0;
      //
      // panelControl
      //
      this.panelControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
      this.panelControl.Controls.Add(this.buttonSettings);
      this.panelControl.Controls.Add(this.buttonActivate);
      this.panelControl.Controls.Add(this.buttonSupport);
      this.panelControl.Controls.Add(this.buttonHelp);
      this.panelControl.Controls.Add(this.buttonAbout);
      this.panelControl.Controls.Add(this.buttonLogo);
      this.panelControl.Controls.Add(this.lineBorder);
      this.panelControl.Controls.Add(this.btnCancel);
      this.panelControl.Controls.Add(this.btnOk);
      this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.panelControl.Location = new System.Drawing.Point(0, 94);
      this.panelControl.Name = "panelControl";
      this.panelControl.Size = new System.Drawing.Size(500, 56);
      this.panelControl.TabIndex = 1;
      //
      // buttonSettings
      //
      this.buttonSettings.BackgroundColor = System.Drawing.Color.Transparent;
      this.buttonSettings.Badge = -1;
      this.buttonSettings.BordersColor = System.Drawing.Color.Transparent;
      this.buttonSettings.Caption = "";
      this.buttonSettings.DisabledBackColor = System.Drawing.Color.Transparent;
      this.buttonSettings.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.buttonSettings.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.buttonSettings.DrawDisabledImage = true;
      this.buttonSettings.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
      this.buttonSettings.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonSettings.Image = ImagesOutlook.btn_options_96;
      this.buttonSettings.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonSettings.Location = new System.Drawing.Point(234, 15);
      this.buttonSettings.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonSettings.Name = "buttonSettings";
      this.buttonSettings.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.buttonSettings.ShowCaption = true;
      this.buttonSettings.ShowFocusRectangle = true;
      this.buttonSettings.Size = new System.Drawing.Size(24, 24);
      this.buttonSettings.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Default;
      this.buttonSettings.TabIndex = 7;
      this.buttonSettings.WithArrow = false;
      //
      // buttonActivate
      //
      this.buttonActivate.BackgroundColor = System.Drawing.Color.Transparent;
      this.buttonActivate.Badge = 5;
      this.buttonActivate.BordersColor = System.Drawing.Color.Transparent;
      this.buttonActivate.Caption = "";
      this.buttonActivate.DisabledBackColor = System.Drawing.Color.Transparent;
      this.buttonActivate.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.buttonActivate.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.buttonActivate.DrawDisabledImage = true;
      this.buttonActivate.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
      this.buttonActivate.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonActivate.Image = ImagesOutlook.btn_key_gray_96;
      this.buttonActivate.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonActivate.Location = new System.Drawing.Point(205, 15);
      this.buttonActivate.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonActivate.Name = "buttonActivate";
      this.buttonActivate.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.buttonActivate.ShowCaption = true;
      this.buttonActivate.ShowFocusRectangle = true;
      this.buttonActivate.Size = new System.Drawing.Size(24, 24);
      this.buttonActivate.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Default;
      this.buttonActivate.TabIndex = 6;
      this.buttonActivate.WithArrow = false;
      //
      // buttonSupport
      //
      this.buttonSupport.BackgroundColor = System.Drawing.Color.Transparent;
      this.buttonSupport.Badge = -1;
      this.buttonSupport.BordersColor = System.Drawing.Color.Transparent;
      this.buttonSupport.Caption = "";
      this.buttonSupport.DisabledBackColor = System.Drawing.Color.Transparent;
      this.buttonSupport.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.buttonSupport.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.buttonSupport.DrawDisabledImage = true;
      this.buttonSupport.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
      this.buttonSupport.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonSupport.Image = ImagesOutlook.btn_mail_96;
      this.buttonSupport.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonSupport.Location = new System.Drawing.Point(175, 15);
      this.buttonSupport.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonSupport.Name = "buttonSupport";
      this.buttonSupport.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.buttonSupport.ShowCaption = true;
      this.buttonSupport.ShowFocusRectangle = true;
      this.buttonSupport.Size = new System.Drawing.Size(24, 24);
      this.buttonSupport.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Default;
      this.buttonSupport.TabIndex = 5;
      this.buttonSupport.WithArrow = false;
      //
      // buttonHelp
      //
      this.buttonHelp.BackgroundColor = System.Drawing.Color.Transparent;
      this.buttonHelp.Badge = -1;
      this.buttonHelp.BordersColor = System.Drawing.Color.Transparent;
      this.buttonHelp.Caption = "";
      this.buttonHelp.DisabledBackColor = System.Drawing.Color.Transparent;
      this.buttonHelp.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.buttonHelp.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.buttonHelp.DrawDisabledImage = true;
      this.buttonHelp.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
      this.buttonHelp.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonHelp.Image = ImagesOutlook.btn_help_96;
      this.buttonHelp.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonHelp.Location = new System.Drawing.Point(145, 15);
      this.buttonHelp.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.buttonHelp.ShowCaption = true;
      this.buttonHelp.ShowFocusRectangle = true;
      this.buttonHelp.Size = new System.Drawing.Size(24, 24);
      this.buttonHelp.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Default;
      this.buttonHelp.TabIndex = 4;
      this.buttonHelp.WithArrow = false;
      //
      // buttonAbout
      //
      this.buttonAbout.BackgroundColor = System.Drawing.Color.Transparent;
      this.buttonAbout.Badge = -1;
      this.buttonAbout.BordersColor = System.Drawing.Color.Transparent;
      this.buttonAbout.Caption = "";
      this.buttonAbout.DisabledBackColor = System.Drawing.Color.Transparent;
      this.buttonAbout.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.buttonAbout.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.buttonAbout.DrawDisabledImage = true;
      this.buttonAbout.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
      this.buttonAbout.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonAbout.Image = ImagesOutlook.btn_info_96;
      this.buttonAbout.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonAbout.Location = new System.Drawing.Point(115, 15);
      this.buttonAbout.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonAbout.Name = "buttonAbout";
      this.buttonAbout.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.buttonAbout.ShowCaption = true;
      this.buttonAbout.ShowFocusRectangle = true;
      this.buttonAbout.Size = new System.Drawing.Size(24, 24);
      this.buttonAbout.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Default;
      this.buttonAbout.TabIndex = 3;
      this.buttonAbout.WithArrow = false;
      //
      // buttonLogo
      //
      this.buttonLogo.BackgroundColor = System.Drawing.Color.Transparent;
      this.buttonLogo.Badge = -1;
      this.buttonLogo.BordersColor = System.Drawing.Color.Transparent;
      this.buttonLogo.Caption = "";
      this.buttonLogo.Cursor = System.Windows.Forms.Cursors.Hand;
      this.buttonLogo.DisabledBackColor = System.Drawing.Color.Transparent;
      this.buttonLogo.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.buttonLogo.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.buttonLogo.DrawDisabledImage = true;
      this.buttonLogo.HighlightedBackColor = System.Drawing.Color.Transparent;
      this.buttonLogo.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonLogo.Image = ImagesOutlook.logo_96;
      this.buttonLogo.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonLogo.Location = new System.Drawing.Point(18, 15);
      this.buttonLogo.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonLogo.Name = "buttonLogo";
      this.buttonLogo.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.buttonLogo.ShowCaption = true;
      this.buttonLogo.ShowFocusRectangle = true;
      this.buttonLogo.Size = new System.Drawing.Size(90, 24);
      this.buttonLogo.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Custom;
      this.buttonLogo.TabIndex = 2;
      this.buttonLogo.WithArrow = false;
      //
      // lineBorder
      //
      this.lineBorder.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
      this.lineBorder.LineColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
      this.lineBorder.Location = new System.Drawing.Point(6, 0);
      this.lineBorder.Name = "lineBorder";
      this.lineBorder.Size = new System.Drawing.Size(344, 1);
      this.lineBorder.TabIndex = 11;
      this.lineBorder.TabStop = false;
      //
      // btnCancel
      //
      this.btnCancel.BackgroundColor = System.Drawing.Color.White;
      this.btnCancel.Badge = -1;
      this.btnCancel.BordersColor = System.Drawing.Color.FromArgb(((int)(((byte)(173)))), ((int)(((byte)(173)))), ((int)(((byte)(173)))));
      this.btnCancel.Caption = "Cancel";
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.DisabledBackColor = System.Drawing.Color.Transparent;
      this.btnCancel.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.btnCancel.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.btnCancel.DrawDisabledImage = true;
      this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.btnCancel.HighlightedBackColor = System.Drawing.Color.White;
      this.btnCancel.HighlitedBordersColor = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(73)))), ((int)(((byte)(73)))));
      this.btnCancel.Image = null;
      this.btnCancel.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.btnCancel.Location = new System.Drawing.Point(398, 18);
      this.btnCancel.MinimumSize = new System.Drawing.Size(84, 24);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
      this.btnCancel.ShowCaption = true;
      this.btnCancel.ShowFocusRectangle = true;
      this.btnCancel.Size = new System.Drawing.Size(84, 24);
      this.btnCancel.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.White;
      this.btnCancel.TabIndex = 9;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.WithArrow = false;
      this.btnCancel.Click += new System.EventHandler(this.onCancelClicked);
      //
      // btnOk
      //
      this.btnOk.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(130)))), ((int)(((byte)(191)))));
      this.btnOk.Badge = -1;
      this.btnOk.BordersColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(130)))), ((int)(((byte)(191)))));
      this.btnOk.Caption = "OK";
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.DisabledBackColor = System.Drawing.Color.Transparent;
      this.btnOk.DisabledBordersColor = System.Drawing.Color.Transparent;
      this.btnOk.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
      this.btnOk.DrawDisabledImage = true;
      this.btnOk.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.btnOk.ForeColor = System.Drawing.Color.White;
      this.btnOk.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(146)))), ((int)(((byte)(199)))));
      this.btnOk.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.btnOk.Image = null;
      this.btnOk.ImageAlignment = ObroVik.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.btnOk.Location = new System.Drawing.Point(308, 18);
      this.btnOk.MinimumSize = new System.Drawing.Size(84, 24);
      this.btnOk.Name = "btnOk";
      this.btnOk.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(130)))), ((int)(((byte)(191)))));
      this.btnOk.ShowCaption = true;
      this.btnOk.ShowFocusRectangle = true;
      this.btnOk.Size = new System.Drawing.Size(84, 24);
      this.btnOk.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Blue;
      this.btnOk.TabIndex = 8;
      this.btnOk.Text = "OK";
      this.btnOk.WithArrow = false;
      this.btnOk.Click += new System.EventHandler(this.onOkClicked);
      //
      // OptionsTemplate
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
      this.Controls.Add(this.innerPanel);
      this.Controls.Add(this.panelControl);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.MinimumSize = new System.Drawing.Size(250, 150);
      this.Name = "OptionsTemplate";
      this.Size = new System.Drawing.Size(500, 150);
      this.SizeChanged += new System.EventHandler(this.onSizeChanged);
      this.panelControl.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

        /// <summary>
        /// Layout spacings in pixels at the designer's scale; the constructor rescales the right
        /// indent and control padding through DPIUtils, while the gap between bar icons keeps its
        /// literal value.
        /// </summary>
        private int defaultRightIndent = 18;
        private int defaultControlPadding = 6;
        private int defaultButtonsIndent = 6;

        /// <summary>
        /// Backing flags for the public Show properties; showBarMenu acts as a master switch for
        /// the six icon buttons.
        /// </summary>
        internal bool showBarMenu = true;
        internal bool showLogoButton = true;
        internal bool showActivateButton = false;
        internal bool showOptionsButton = false;
        internal bool showAboutButton = true;
        internal bool showHelpButton = true;
        internal bool showSupportButton = true;
        internal bool showCancelButton = true;
        internal bool showNoticeButton = false;
        /// <summary>
        /// Any value above zero shows the grey key with that number as its badge; zero or a
        /// negative value shows the red key with no badge.
        /// </summary>
        private int trialDays = -1;

        #region public properties

        /// <summary>
        /// Content serialization lets a designer persist controls placed inside the panel; the
        /// setter only swaps the field and does not change which panel sits in Controls.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DevExpress.XtraEditors.PanelControl InnerPanel {
            get {
                return this.innerPanel;
            }

            set {
                this.innerPanel = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel BottomPanel {
            get {
                return this.panelControl;
            }

            set {
                this.panelControl = value;
            }
        }

        /// <summary>
        /// Reads and writes btnOk.Enabled directly, so there is no separate stored state to keep in
        /// sync.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool EnableOkButton {
            get {
                return this.btnOk.Enabled;
            }

            set {
                this.btnOk.Enabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextOkButton {
            get {
                return this.btnOk.Text;
            }

            // The gap is measured before OK moves and reused afterwards. With the designer layout,
            // OK at 308 and 84 wide ends at 392 and Cancel starts at 398, so the gap is 6 and OK
            // lands again at 398 - 6 - 84 = 308; if the width changed with the new text, the
            // right-hand gap still stays 6.
            set {
                this.btnOk.Text = value;
                var spacing = this.btnCancel.Left - this.btnOk.Right;
                if (this.ShowCancelButton) {
                    this.btnOk.Location = new Point(this.btnCancel.Left - spacing - this.btnOk.Size.Width, this.btnOk.Location.Y);
                } else {
                    // With Cancel hidden, OK takes over Cancel's slot at the right edge.
                    this.btnOk.Location = new Point(this.btnCancel.Left, this.btnOk.Location.Y);
                }
            }
        }

        /// <summary>
        /// This and every other Show setter below stores its flag and relays out the bar
        /// immediately, so changes take effect at once without a separate refresh call.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowBarMenu {
            get { return this.showBarMenu; }
            set {
                this.showBarMenu = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowLogoButton {
            get { return this.showLogoButton; }
            set {
                this.showLogoButton = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowOptionsButton {
            get {
                return this.showOptionsButton;
            }

            set {
                this.showOptionsButton = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowSupportButton {
            get { return this.showSupportButton; }
            set {
                this.showSupportButton = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowAboutButton {
            get { return this.showAboutButton; }
            set {
                this.showAboutButton = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowHelpButton {
            get { return this.showHelpButton; }
            set {
                this.showHelpButton = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowCancelButton {
            get {
                return this.showCancelButton;
            }

            set {
                this.showCancelButton = value;
                this.updateBarButtons();
            }
        }

        /// <summary>
        /// Hidden from designer serialization, so the value is only ever set at runtime; the setter
        /// refreshes the activate button's key image and badge.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TrialDays {
            get {
                return this.trialDays;
            }

            set {
                this.trialDays = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowActivateButton {
            get {
                return this.showActivateButton;
            }

            set {
                this.showActivateButton = value;
                this.updateBarButtons();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowNoticeButton {
            get { return this.showNoticeButton; }
            set {
                this.showNoticeButton = value;
                this.updateBarButtons();
            }
        }

        /// <summary>
        /// Read-only aliases to the same controls as btnOk, btnCancel and buttonLogo, assigned once
        /// in the constructor.
        /// </summary>
        public readonly CustomButton ButtonOK;
        public readonly CustomButton ButtonCancel;
        public readonly CustomButton ButtonLogo;

        #endregion

        /// <summary>
        /// InitializeComponent must come first because the aliases, DPI images and event wiring all
        /// touch the controls it creates. The bar layout from updateBarButtons is not applied here;
        /// it waits until one of the Show or TrialDays properties is set.
        /// </summary>
        public OptionsTemplate() {
            this.InitializeComponent();

            this.ButtonCancel = this.btnCancel;
            this.ButtonOK = this.btnOk;
            this.ButtonLogo = this.buttonLogo;

            this.defaultRightIndent = DPIUtils.GetSizeFromDpiInt(this.defaultRightIndent);
            this.defaultControlPadding = DPIUtils.GetSizeFromDpiInt(this.defaultControlPadding);
            this.setDPI();
            this.initBarButtons();
            this.applyLanguage();
        }

        /// <summary>
        /// Gives each icon except the logo a localized tooltip title and hint.
        /// </summary>
        private void applyLanguage() {
            adxSkinOL.SetTooltip(this.buttonAbout, Localization.ui.barBtnAbout, Localization.ui.barBtnAboutHint);
            adxSkinOL.SetTooltip(this.buttonActivate, Localization.ui.barBtnReg, Localization.ui.barBtnRegHint);
            adxSkinOL.SetTooltip(this.buttonHelp, Localization.ui.barBtnHelp, Localization.ui.barBtnHelpHint);
            adxSkinOL.SetTooltip(this.buttonSupport, Localization.ui.barBtnSupport, Localization.ui.barBtnSupportHint);
            adxSkinOL.SetTooltip(this.buttonSettings, Localization.ui.barBtnOptions, Localization.ui.barBtnOptionsHint);
        }

        /// <summary>
        /// These icons raise Clicked, whereas OK and Cancel are wired to Click inside
        /// InitializeComponent.
        /// </summary>
        private void initBarButtons() {
            this.buttonLogo.Clicked += onLogoClicked;
            this.buttonAbout.Clicked += onAboutClicked;
            this.buttonHelp.Clicked += onHelpClicked;
            this.buttonSupport.Clicked += onSupportClicked;
            this.buttonActivate.Clicked += onActivateClicked;
            this.buttonSettings.Clicked += onSettingsClicked;
        }

        /// <summary>
        /// Replaces the designer's images with the set that DPIImages supplies.
        /// </summary>
        private void setDPI() {
            this.buttonLogo.Image = DPIImages.Outlook.Logo;
            this.buttonAbout.Image = DPIImages.Outlook.Info;
            this.buttonHelp.Image = DPIImages.Outlook.Help;
            this.buttonSupport.Image = DPIImages.Outlook.Mail;
            this.buttonActivate.Image = DPIImages.Outlook.Key;
            this.buttonSettings.Image = DPIImages.Outlook.Options;
        }

        /// <summary>
        /// An icon is visible only when ShowBarMenu and its own flag are both true, so turning
        /// ShowBarMenu off hides every icon whatever its own flag says.
        /// </summary>
        private void updateBarButtons() {
            bool showLogo = this.ShowBarMenu && (this.ShowLogoButton && true);
            bool showAbout = this.ShowBarMenu && (this.ShowAboutButton && true);
            bool showHelp = this.ShowBarMenu && (this.ShowHelpButton && true);
            bool showSupport = this.ShowBarMenu && (this.ShowSupportButton && true);
            bool showActivate = this.ShowBarMenu && (this.ShowActivateButton && true);
            bool showOptions = this.ShowBarMenu && (this.ShowOptionsButton && true);

            this.buttonLogo.Visible = showLogo;
            this.buttonAbout.Visible = showAbout;
            this.buttonHelp.Visible = showHelp;
            this.buttonSupport.Visible = showSupport;
            this.buttonActivate.Visible = showActivate;
            this.buttonSettings.Visible = showOptions;
            this.ButtonCancel.Visible = this.ShowCancelButton;

            // When Cancel is hidden, OK slides into its left edge.
            if (!this.ShowCancelButton) {
                this.btnOk.Left = this.btnCancel.Left;
            }

            if (this.TrialDays > 0) {
                this.buttonActivate.Image = DPIImages.Outlook.Key;
                this.buttonActivate.Badge = this.TrialDays;
            } else {
                this.buttonActivate.Image = DPIImages.Outlook.KeyRed;
                this.buttonActivate.Badge = -1;
            }

            // width is a running x cursor that starts at the logo's left edge. With the designer
            // values and the logo shown, the logo spans 18 to 108, so About goes at 114, Help at
            // 144 and Support at 174; with the logo hidden, About starts at 18 instead. Every
            // visible icon is aligned to OK's top edge.
            int width = this.buttonLogo.Left;
            this.buttonLogo.Location = new Point(this.buttonLogo.Left, this.btnOk.Top);
            if (showLogo)
                width = this.buttonLogo.Right + this.defaultButtonsIndent;
            if (showAbout) {
                this.buttonAbout.Location = new Point(width, this.btnOk.Top);
                width = width + this.buttonAbout.Width + this.defaultButtonsIndent;
            }

            if (showHelp) {
                this.buttonHelp.Location = new Point(width, this.btnOk.Top);
                width = width + this.buttonHelp.Width + this.defaultButtonsIndent;
            }

            if (showSupport) {
                this.buttonSupport.Location = new Point(width, this.btnOk.Top);
                width = width + this.buttonSupport.Width + this.defaultButtonsIndent;
            }

            if (showActivate) {
                this.buttonActivate.Location = new Point(width, this.btnOk.Top);
                width = width + this.buttonActivate.Width + this.defaultButtonsIndent;
            }

            // Settings is the last icon in the row, so the cursor is not advanced after it.
            if (showOptions) {
                this.buttonSettings.Location = new Point(width, this.btnOk.Top);
            }
        }

        /// <summary>
        /// Walks up the Parent chain recursively until it finds a Form; it returns null when the
        /// chain ends without one.
        /// </summary>
        private Form getParentForm(Control fromControl) {
            if (fromControl is Form) {
                return fromControl as Form;
            } else {
                if (fromControl.Parent != null) {
                    return this.getParentForm(fromControl.Parent);
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Right-aligns Cancel, then OK beside it. At width 500 with the indents unscaled at 18 and
        /// 6, Cancel goes to 500 - 18 - 84 = 398, OK to 500 - 18 - 6 - 84 - 84 = 308, and the
        /// border line spans 500 - 12 = 488, which reproduces the designer layout.
        /// </summary>
        private void onSizeChanged(object sender, EventArgs e) {
            this.BottomPanel.Size = new Size(this.Width, this.BottomPanel.Height);

            this.lineBorder.Width = this.BottomPanel.Width - this.defaultControlPadding * 2;
            this.btnCancel.Location = new Point((this.Width) - this.defaultRightIndent - this.btnCancel.Width, this.btnCancel.Location.Y);
            if (this.ShowCancelButton) {
                this.btnOk.Location = new Point((this.Width) - this.defaultRightIndent - this.defaultControlPadding - this.btnCancel.Width - this.btnOk.Width, this.btnOk.Location.Y);
            } else {
                this.btnOk.Location = new Point(this.btnCancel.Left, this.btnOk.Location.Y);
            }
        }

        /// <summary>
        /// Repeats the right-edge layout each time the control is shown, so a Cancel visibility
        /// change made while it was hidden is reflected in where OK and Cancel sit.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (this.Visible) {
                this.onSizeChanged(this, EventArgs.Empty);
            }
        }

        #region Events

        public delegate void ClickEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Each event starts with an empty handler, so it is never null and an invocation list
        /// longer than one means a real subscriber is attached; the click handlers below test
        /// exactly that.
        /// </summary>
        public event ClickEventHandler AdxOkClick = delegate { };
        public event ClickEventHandler AdxCancelClick = delegate { };

        public event ClickEventHandler AdxAboutClick = delegate { };
        public event ClickEventHandler AdxHelpClick = delegate { };
        public event ClickEventHandler AdxSupportClick = delegate { };

        public event ClickEventHandler AdxOptionsClick = delegate { };
        public event ClickEventHandler AdxActivateClick = delegate { };

        private void onOkClicked(object sender, EventArgs e) {
            // Raised only when a handler besides the empty default one is attached.
            if (this.AdxOkClick.GetInvocationList().Length > 1) {
                this.AdxOkClick(sender, e);
            }
        }

        /// <summary>
        /// Without a subscriber nothing is raised; the button's DialogResult is set separately in
        /// InitializeComponent.
        /// </summary>
        private void onCancelClicked(object sender, EventArgs e) {
            if (this.AdxCancelClick.GetInvocationList().Length > 1) {
                this.AdxCancelClick(sender, e);
            }
        }

        /// <summary>
        /// Settings has no built-in fallback, so without a subscriber the click does nothing.
        /// </summary>
        private void onSettingsClicked(object sender, EventArgs e) {
            if (this.AdxOptionsClick.GetInvocationList().Length > 1)
                this.AdxOptionsClick(sender, e);
        }

        /// <summary>
        /// Activation goes through the About path, which either raises AdxAboutClick or shows the
        /// about form; the original sender is replaced by this control.
        /// </summary>
        private void onActivateClicked(object sender, EventArgs e) {
            this.onAboutClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// The product name sent to Method2 is ProductCollectionName when that is non-empty and
        /// ProductName otherwise, together with the help file and the host name. A true result
        /// clears the cached entry for this info object; the activate button state is refreshed in
        /// either case before the info object is disposed.
        /// </summary>
        public void DoActivate() {
            using (var adxThreadInfo = new AdxThreadInfo(this.ThreadInfoProperties)) {
                if (adxThreadInfo.Method2(
                        string.IsNullOrEmpty(this.ThreadInfoProperties.ProductCollectionName)
                            ? this.ThreadInfoProperties.ProductName
                            : this.ThreadInfoProperties.ProductCollectionName,
                        this.ThreadInfoProperties.HelpFilename, "Outlook")) {
                    AdxThreadInfoCache.Clear(adxThreadInfo);
                }

                this.UpdateState(adxThreadInfo);
            }
        }

        /// <summary>
        /// A subscriber replaces the built-in behaviour entirely; otherwise the support email is
        /// opened with this control passed in.
        /// </summary>
        private void onSupportClicked(object sender, EventArgs e) {
            if (this.AdxSupportClick.GetInvocationList().Length > 1) {
                this.AdxSupportClick(sender, e);
            } else {
                using (var adxThreadInfo = new AdxThreadInfo(this.ThreadInfoProperties)) {
                    adxThreadInfo.OpenSupportEmail(this);
                }
            }
        }

        /// <summary>
        /// Without a subscriber the help file named in ThreadInfoProperties is shown.
        /// </summary>
        private void onHelpClicked(object sender, EventArgs e) {
            if (this.AdxHelpClick.GetInvocationList().Length > 1) {
                this.AdxHelpClick(sender, e);
            } else {
                adxHtmlHelp.ShowHelp(this.ThreadInfoProperties.HelpFilename);
            }
        }

        /// <summary>
        /// If the about form returns Ignore, the support email opens instead of a state refresh;
        /// any other result re-checks registration so the activate button can appear or disappear.
        /// </summary>
        private void onAboutClicked(object sender, EventArgs e) {
            if (this.AdxAboutClick.GetInvocationList().Length > 1) {
                this.AdxAboutClick(sender, e);
            } else {
                using (var adxThreadInfo = new AdxThreadInfo(this.ThreadInfoProperties)) {
                    if (adxThreadInfo.ShowAboutForm(false) == DialogResult.Ignore) {
                        adxThreadInfo.OpenSupportEmail(this);
                    } else {
                        this.UpdateState(adxThreadInfo);
                    }
                }
            }
        }

        /// <summary>
        /// The logo always opens the localized product link and raises no event.
        /// </summary>
        private void onLogoClicked(object sender, EventArgs e) {
            adxHtmlHelp.ShowHelp(Localization.strings.ProductLogoLink);
        }

        /// <summary>
        /// The activate button is hidden only when the version is both registered and activated;
        /// failing either check shows it.
        /// </summary>
        internal void UpdateState(AdxThreadInfo info) {
            if (info.RegisteredVersion && info.ActivatedVersion)
                this.ShowActivateButton = false;
            else
                this.ShowActivateButton = true;

            this.updateBarButtons();
        }

        #endregion
    }
}
