using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.Templates
{
   public partial class trialForm
   {
      private System.ComponentModel.IContainer components = null;

      private Panel panelTrial;
      private Panel panelBottom;
      private Label lblProductName;
      private Label labelVersion;
      private Label lblVersion;
      private Label lblTrialState;
      private Label lblTrialNote;
      private Label lblActivateResult;
      private Button btnBuyNow;
      private Button btnRegKey;
      private Button btnClose;
      private Button buttonHome;
      private Button buttonHelp;
      private Button buttonSupport;
      private LineControl lineControl1;
      private ToolTip toolTip;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.panelTrial = new Panel();
         this.panelBottom = new Panel();
         this.lblProductName = new Label();
         this.labelVersion = new Label();
         this.lblVersion = new Label();
         this.lblTrialState = new Label();
         this.lblTrialNote = new Label();
         this.lblActivateResult = new Label();
         this.btnBuyNow = new Button();
         this.btnRegKey = new Button();
         this.btnClose = new Button();
         this.buttonHome = new Button();
         this.buttonHelp = new Button();
         this.buttonSupport = new Button();
         this.lineControl1 = new LineControl();
         this.toolTip = new ToolTip(this.components);
         this.panelTrial.SuspendLayout();
         this.panelBottom.SuspendLayout();
         this.SuspendLayout();
         // 
         // panelTrial
         // 
         this.panelTrial.BackColor = Color.White;
         this.panelTrial.BackgroundImage = ImagesOutlook.m_trial_7_bg;
         this.panelTrial.BackgroundImageLayout = ImageLayout.Stretch;
         this.panelTrial.Controls.Add(this.lblProductName);
         this.panelTrial.Controls.Add(this.labelVersion);
         this.panelTrial.Controls.Add(this.lblVersion);
         this.panelTrial.Controls.Add(this.lblTrialState);
         this.panelTrial.Controls.Add(this.lblTrialNote);
         this.panelTrial.Controls.Add(this.lblActivateResult);
         this.panelTrial.Controls.Add(this.btnBuyNow);
         this.panelTrial.Controls.Add(this.btnRegKey);
         this.panelTrial.Dock = DockStyle.Fill;
         this.panelTrial.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.panelTrial.Name = "panelTrial";
         this.panelTrial.TabIndex = 0;
         // 
         // lblProductName
         // 
         this.lblProductName.BackColor = Color.Transparent;
         this.lblProductName.Font = new Font("Segoe UI Light", 12F);
         this.lblProductName.ForeColor = Color.FromArgb(34, 34, 34);
         this.lblProductName.Location = new Point(15, 20);
         this.lblProductName.Name = "lblProductName";
         this.lblProductName.Size = new Size(330, 50);
         this.lblProductName.Text = "lblProductName";
         // 
         // labelVersion
         // 
         this.labelVersion.AutoSize = true;
         this.labelVersion.BackColor = Color.Transparent;
         this.labelVersion.Location = new Point(15, 72);
         this.labelVersion.Name = "labelVersion";
         this.labelVersion.Text = "Version";
         // 
         // lblVersion
         // 
         this.lblVersion.AutoSize = true;
         this.lblVersion.BackColor = Color.Transparent;
         this.lblVersion.Location = new Point(65, 72);
         this.lblVersion.Name = "lblVersion";
         this.lblVersion.Text = "lblVersion";
         // 
         // lblTrialState
         // 
         this.lblTrialState.BackColor = Color.Transparent;
         this.lblTrialState.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.lblTrialState.Location = new Point(15, 105);
         this.lblTrialState.Name = "lblTrialState";
         this.lblTrialState.Size = new Size(330, 36);
         this.lblTrialState.Text = "lblTrialState";
         // 
         // lblTrialNote
         // 
         this.lblTrialNote.BackColor = Color.Transparent;
         this.lblTrialNote.Location = new Point(15, 143);
         this.lblTrialNote.Name = "lblTrialNote";
         this.lblTrialNote.Size = new Size(330, 36);
         this.lblTrialNote.Text = "lblTrialNote";
         // 
         // lblActivateResult
         // 
         this.lblActivateResult.BackColor = Color.Transparent;
         this.lblActivateResult.ForeColor = Color.DarkRed;
         this.lblActivateResult.Location = new Point(15, 181);
         this.lblActivateResult.Name = "lblActivateResult";
         this.lblActivateResult.Size = new Size(330, 18);
         this.lblActivateResult.Text = "lblActivateResult";
         this.lblActivateResult.Visible = false;
         // 
         // btnBuyNow
         // 
         this.btnBuyNow.Location = new Point(15, 205);
         this.btnBuyNow.Name = "btnBuyNow";
         this.btnBuyNow.Size = new Size(88, 24);
         this.btnBuyNow.TabIndex = 0;
         this.btnBuyNow.Text = "Buy now";
         this.btnBuyNow.UseVisualStyleBackColor = true;
         this.btnBuyNow.Click += new System.EventHandler(this.onBuyNowClick);
         // 
         // btnRegKey
         // 
         this.btnRegKey.Location = new Point(110, 205);
         this.btnRegKey.Name = "btnRegKey";
         this.btnRegKey.Size = new Size(88, 24);
         this.btnRegKey.TabIndex = 1;
         this.btnRegKey.Text = "Enter key";
         this.btnRegKey.UseVisualStyleBackColor = true;
         this.btnRegKey.Click += new System.EventHandler(this.onRegKeyClick);
         // 
         // panelBottom
         // 
         this.panelBottom.BackColor = Color.White;
         this.panelBottom.Controls.Add(this.buttonHome);
         this.panelBottom.Controls.Add(this.buttonHelp);
         this.panelBottom.Controls.Add(this.buttonSupport);
         this.panelBottom.Controls.Add(this.lineControl1);
         this.panelBottom.Controls.Add(this.btnClose);
         this.panelBottom.Dock = DockStyle.Bottom;
         this.panelBottom.Name = "panelBottom";
         this.panelBottom.Size = new Size(360, 51);
         this.panelBottom.TabIndex = 1;
         // 
         // buttonHome
         // 
         this.buttonHome.FlatAppearance.BorderSize = 0;
         this.buttonHome.FlatStyle = FlatStyle.Flat;
         this.buttonHome.Image = ImagesOutlook.btn_home_96;
         this.buttonHome.Location = new Point(17, 16);
         this.buttonHome.Name = "buttonHome";
         this.buttonHome.Size = new Size(24, 24);
         this.buttonHome.TabIndex = 1;
         this.buttonHome.Click += new System.EventHandler(this.onHomeClick);
         // 
         // buttonHelp
         // 
         this.buttonHelp.FlatAppearance.BorderSize = 0;
         this.buttonHelp.FlatStyle = FlatStyle.Flat;
         this.buttonHelp.Image = ImagesOutlook.btn_help_96;
         this.buttonHelp.Location = new Point(47, 16);
         this.buttonHelp.Name = "buttonHelp";
         this.buttonHelp.Size = new Size(24, 24);
         this.buttonHelp.TabIndex = 2;
         this.buttonHelp.Click += new System.EventHandler(this.onHelpClick);
         // 
         // buttonSupport
         // 
         this.buttonSupport.DialogResult = DialogResult.Ignore;
         this.buttonSupport.FlatAppearance.BorderSize = 0;
         this.buttonSupport.FlatStyle = FlatStyle.Flat;
         this.buttonSupport.Image = ImagesOutlook.btn_mail_96;
         this.buttonSupport.Location = new Point(77, 16);
         this.buttonSupport.Name = "buttonSupport";
         this.buttonSupport.Size = new Size(24, 24);
         this.buttonSupport.TabIndex = 3;
         // 
         // lineControl1
         // 
         this.lineControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
         this.lineControl1.LineColor = Color.FromArgb(221, 221, 221);
         this.lineControl1.LineColor2 = Color.FromArgb(221, 221, 221);
         this.lineControl1.Location = new Point(6, 1);
         this.lineControl1.Name = "lineControl1";
         this.lineControl1.Size = new Size(348, 1);
         this.lineControl1.TabStop = false;
         // 
         // btnClose
         // 
         this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         this.btnClose.DialogResult = DialogResult.Cancel;
         this.btnClose.Location = new Point(260, 16);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new Size(78, 24);
         this.btnClose.TabIndex = 4;
         this.btnClose.Text = "Continue";
         this.btnClose.UseVisualStyleBackColor = true;
         // 
         // trialForm
         // 
         this.AutoScaleDimensions = new SizeF(96F, 96F);
         this.AutoScaleMode = AutoScaleMode.Dpi;
         this.CancelButton = this.btnClose;
         this.ClientSize = new Size(360, 300);
         this.Controls.Add(this.panelTrial);
         this.Controls.Add(this.panelBottom);
         this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "trialForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterScreen;
         this.Text = "Trial - ";
         this.panelTrial.ResumeLayout(false);
         this.panelTrial.PerformLayout();
         this.panelBottom.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
