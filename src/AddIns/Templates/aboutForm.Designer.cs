using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Templates.CustomControls;

namespace ObroVik.AddIns.Templates
{
   public partial class aboutForm
   {
      private System.ComponentModel.IContainer components = null;

      private CustomButton btnOk;
      public Panel panelControl2;
      private CustomButton btnRegKey;
      private CustomButton btnBuyNow;
      private Label labelControl3;
      private Label labelVersion;
      private Label labelControl1;
      private Label lblUserName;
      public Label lblProductName;
      private Label lblVersion;
      private Label lblCopyRight;
      private Label lblRegKey;
      public Panel panelIxneNex;
      private Panel panelControl1;
      private LineControl lineControl1;
      private Label lblBeta;
      private PictureBox imgExcelColectionAbout;
      private CustomButton buttonSupport;
      private CustomButton buttonHelp;
      private CustomButton buttonHome;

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
         this.btnOk = new CustomButton();
         this.panelControl2 = new Panel();
         this.buttonSupport = new CustomButton();
         this.buttonHelp = new CustomButton();
         this.buttonHome = new CustomButton();
         this.lineControl1 = new LineControl();
         this.panelIxneNex = new Panel();
         this.imgExcelColectionAbout = new PictureBox();
         this.lblBeta = new Label();
         this.lblRegKey = new Label();
         this.lblCopyRight = new Label();
         this.btnRegKey = new CustomButton();
         this.btnBuyNow = new CustomButton();
         this.labelControl3 = new Label();
         this.labelVersion = new Label();
         this.labelControl1 = new Label();
         this.lblUserName = new Label();
         this.lblProductName = new Label();
         this.lblVersion = new Label();
         this.panelControl1 = new Panel();
         this.panelControl2.SuspendLayout();
         this.panelIxneNex.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.imgExcelColectionAbout)).BeginInit();
         this.panelControl1.SuspendLayout();
         this.SuspendLayout();
         // 
         // btnOk
         // 
         this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         this.btnOk.BackgroundColor = Color.Transparent;
         this.btnOk.Badge = -1;
         this.btnOk.BordersColor = Color.FromArgb(173, 173, 173);
         this.btnOk.Caption = "OK";
         this.btnOk.DialogResult = DialogResult.Cancel;
         this.btnOk.DisabledBackColor = Color.Transparent;
         this.btnOk.DisabledBordersColor = Color.Transparent;
         this.btnOk.DisabledTextColor = Color.FromArgb(152, 152, 152);
         this.btnOk.DrawDisabledImage = true;
         this.btnOk.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.btnOk.HighlightedBackColor = Color.White;
         this.btnOk.HighlitedBordersColor = Color.FromArgb(73, 73, 73);
         this.btnOk.Image = null;
         this.btnOk.ImageAlignment = CustomButtonImageAlignment.Left;
         this.btnOk.Location = new Point(260, 16);
         this.btnOk.MinimumSize = new Size(24, 24);
         this.btnOk.Name = "btnOk";
         this.btnOk.PressedBackColor = Color.FromArgb(240, 240, 240);
         this.btnOk.ShowCaption = true;
         this.btnOk.ShowFocusRectangle = true;
         this.btnOk.Size = new Size(78, 24);
         this.btnOk.Style = CustomButtonStyle.Blue;
         this.btnOk.TabIndex = 4;
         this.btnOk.Text = "OK";
         this.btnOk.WithArrow = false;
         this.btnOk.Click += new System.EventHandler(this.onOkClick);
         // 
         // panelControl2
         // 
         this.panelControl2.BackColor = Color.White;
         this.panelControl2.BackgroundImageLayout = ImageLayout.Stretch;
         this.panelControl2.Controls.Add(this.buttonSupport);
         this.panelControl2.Controls.Add(this.buttonHelp);
         this.panelControl2.Controls.Add(this.buttonHome);
         this.panelControl2.Controls.Add(this.lineControl1);
         this.panelControl2.Controls.Add(this.btnOk);
         this.panelControl2.Dock = DockStyle.Bottom;
         this.panelControl2.Location = new Point(0, 313);
         this.panelControl2.Name = "panelControl2";
         this.panelControl2.Size = new Size(360, 51);
         this.panelControl2.TabIndex = 1;
         // 
         // buttonSupport
         // 
         this.buttonSupport.BackgroundColor = Color.Transparent;
         this.buttonSupport.Badge = -1;
         this.buttonSupport.BordersColor = Color.Transparent;
         this.buttonSupport.Caption = "";
         this.buttonSupport.DisabledBackColor = Color.Transparent;
         this.buttonSupport.DisabledBordersColor = Color.Transparent;
         this.buttonSupport.DisabledTextColor = Color.FromArgb(152, 152, 152);
         this.buttonSupport.DrawDisabledImage = true;
         this.buttonSupport.HighlightedBackColor = Color.FromArgb(205, 230, 247);
         this.buttonSupport.HighlitedBordersColor = Color.Transparent;
         this.buttonSupport.Image = ImagesOutlook.btn_mail_96;
         this.buttonSupport.ImageAlignment = CustomButtonImageAlignment.Left;
         this.buttonSupport.Location = new Point(77, 16);
         this.buttonSupport.MinimumSize = new Size(24, 24);
         this.buttonSupport.Name = "buttonSupport";
         this.buttonSupport.PressedBackColor = Color.FromArgb(146, 192, 224);
         this.buttonSupport.ShowCaption = true;
         this.buttonSupport.ShowFocusRectangle = true;
         this.buttonSupport.Size = new Size(24, 24);
         this.buttonSupport.Style = CustomButtonStyle.Default;
         this.buttonSupport.TabIndex = 3;
         this.buttonSupport.WithArrow = false;
         this.buttonSupport.Click += new System.EventHandler(this.onSupportClick);
         // 
         // buttonHelp
         // 
         this.buttonHelp.BackgroundColor = Color.Transparent;
         this.buttonHelp.Badge = -1;
         this.buttonHelp.BordersColor = Color.Transparent;
         this.buttonHelp.Caption = "";
         this.buttonHelp.DisabledBackColor = Color.Transparent;
         this.buttonHelp.DisabledBordersColor = Color.Transparent;
         this.buttonHelp.DisabledTextColor = Color.FromArgb(152, 152, 152);
         this.buttonHelp.DrawDisabledImage = true;
         this.buttonHelp.HighlightedBackColor = Color.FromArgb(205, 230, 247);
         this.buttonHelp.HighlitedBordersColor = Color.Transparent;
         this.buttonHelp.Image = ImagesOutlook.btn_help_96;
         this.buttonHelp.ImageAlignment = CustomButtonImageAlignment.Left;
         this.buttonHelp.Location = new Point(47, 16);
         this.buttonHelp.MinimumSize = new Size(24, 24);
         this.buttonHelp.Name = "buttonHelp";
         this.buttonHelp.PressedBackColor = Color.FromArgb(146, 192, 224);
         this.buttonHelp.ShowCaption = true;
         this.buttonHelp.ShowFocusRectangle = true;
         this.buttonHelp.Size = new Size(24, 24);
         this.buttonHelp.Style = CustomButtonStyle.Default;
         this.buttonHelp.TabIndex = 2;
         this.buttonHelp.WithArrow = false;
         this.buttonHelp.Click += new System.EventHandler(this.onHelpClick);
         // 
         // buttonHome
         // 
         this.buttonHome.BackgroundColor = Color.Transparent;
         this.buttonHome.Badge = -1;
         this.buttonHome.BordersColor = Color.Transparent;
         this.buttonHome.Caption = "";
         this.buttonHome.DisabledBackColor = Color.Transparent;
         this.buttonHome.DisabledBordersColor = Color.Transparent;
         this.buttonHome.DisabledTextColor = Color.FromArgb(152, 152, 152);
         this.buttonHome.DrawDisabledImage = true;
         this.buttonHome.HighlightedBackColor = Color.FromArgb(205, 230, 247);
         this.buttonHome.HighlitedBordersColor = Color.Transparent;
         this.buttonHome.Image = ImagesOutlook.btn_home_96;
         this.buttonHome.ImageAlignment = CustomButtonImageAlignment.Left;
         this.buttonHome.Location = new Point(17, 16);
         this.buttonHome.MinimumSize = new Size(24, 24);
         this.buttonHome.Name = "buttonHome";
         this.buttonHome.PressedBackColor = Color.FromArgb(146, 192, 224);
         this.buttonHome.ShowCaption = true;
         this.buttonHome.ShowFocusRectangle = true;
         this.buttonHome.Size = new Size(24, 24);
         this.buttonHome.Style = CustomButtonStyle.Default;
         this.buttonHome.TabIndex = 1;
         this.buttonHome.WithArrow = false;
         this.buttonHome.Click += new System.EventHandler(this.onHomeClick);
         // 
         // lineControl1
         // 
         this.lineControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
         this.lineControl1.LineColor = Color.FromArgb(221, 221, 221);
         this.lineControl1.LineColor2 = Color.FromArgb(221, 221, 221);
         this.lineControl1.Location = new Point(6, 1);
         this.lineControl1.Name = "lineControl1";
         this.lineControl1.Size = new Size(348, 1);
         this.lineControl1.TabIndex = 10;
         this.lineControl1.TabStop = false;
         // 
         // panelIxneNex
         // 
         this.panelIxneNex.BackgroundImage = ImagesOutlook.m_about_pane_bg_ol;
         this.panelIxneNex.BackgroundImageLayout = ImageLayout.Stretch;
         this.panelIxneNex.Controls.Add(this.imgExcelColectionAbout);
         this.panelIxneNex.Controls.Add(this.lblBeta);
         this.panelIxneNex.Controls.Add(this.lblRegKey);
         this.panelIxneNex.Controls.Add(this.lblCopyRight);
         this.panelIxneNex.Controls.Add(this.btnRegKey);
         this.panelIxneNex.Controls.Add(this.btnBuyNow);
         this.panelIxneNex.Controls.Add(this.labelControl3);
         this.panelIxneNex.Controls.Add(this.labelVersion);
         this.panelIxneNex.Controls.Add(this.labelControl1);
         this.panelIxneNex.Controls.Add(this.lblUserName);
         this.panelIxneNex.Controls.Add(this.lblProductName);
         this.panelIxneNex.Controls.Add(this.lblVersion);
         this.panelIxneNex.Dock = DockStyle.Fill;
         this.panelIxneNex.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.panelIxneNex.Location = new Point(0, 0);
         this.panelIxneNex.Name = "panelIxneNex";
         this.panelIxneNex.Size = new Size(360, 313);
         this.panelIxneNex.TabIndex = 0;
         // 
         // imgExcelColectionAbout
         // 
         this.imgExcelColectionAbout.Location = new Point(273, 27);
         this.imgExcelColectionAbout.Name = "imgExcelColectionAbout";
         this.imgExcelColectionAbout.Size = new Size(85, 85);
         this.imgExcelColectionAbout.TabIndex = 25;
         this.imgExcelColectionAbout.TabStop = false;
         // 
         // lblBeta
         // 
         this.lblBeta.AutoSize = true;
         this.lblBeta.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.lblBeta.ForeColor = Color.DarkRed;
         this.lblBeta.Location = new Point(164, 89);
         this.lblBeta.Name = "lblBeta";
         this.lblBeta.Size = new Size(43, 15);
         this.lblBeta.TabIndex = 23;
         this.lblBeta.Text = "(BETA)";
         this.lblBeta.Visible = false;
         this.lblBeta.VisibleChanged += new System.EventHandler(this.onBetaVisibleChanged);
         // 
         // lblRegKey
         // 
         this.lblRegKey.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.lblRegKey.Location = new Point(15, 243);
         this.lblRegKey.Name = "lblRegKey";
         this.lblRegKey.Size = new Size(333, 18);
         this.lblRegKey.TabIndex = 22;
         this.lblRegKey.Text = "lblRegKey";
         this.lblRegKey.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // lblCopyRight
         // 
         this.lblCopyRight.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.lblCopyRight.ForeColor = Color.Black;
         this.lblCopyRight.Location = new Point(15, 130);
         this.lblCopyRight.Name = "lblCopyRight";
         this.lblCopyRight.Size = new Size(323, 42);
         this.lblCopyRight.TabIndex = 21;
         this.lblCopyRight.Text = "lblCopyRight";
         // 
         // btnRegKey
         // 
         this.btnRegKey.BackgroundColor = Color.Transparent;
         this.btnRegKey.Badge = -1;
         this.btnRegKey.BordersColor = Color.FromArgb(173, 173, 173);
         this.btnRegKey.Caption = "Enter key";
         this.btnRegKey.DisabledBackColor = Color.Transparent;
         this.btnRegKey.DisabledBordersColor = Color.Transparent;
         this.btnRegKey.DisabledTextColor = Color.FromArgb(152, 152, 152);
         this.btnRegKey.DrawDisabledImage = true;
         this.btnRegKey.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.btnRegKey.HighlightedBackColor = Color.White;
         this.btnRegKey.HighlitedBordersColor = Color.FromArgb(73, 73, 73);
         this.btnRegKey.Image = null;
         this.btnRegKey.ImageAlignment = CustomButtonImageAlignment.Left;
         this.btnRegKey.Location = new Point(110, 273);
         this.btnRegKey.MinimumSize = new Size(24, 24);
         this.btnRegKey.Name = "btnRegKey";
         this.btnRegKey.PressedBackColor = Color.FromArgb(240, 240, 240);
         this.btnRegKey.ShowCaption = true;
         this.btnRegKey.ShowFocusRectangle = true;
         this.btnRegKey.Size = new Size(88, 24);
         this.btnRegKey.Style = CustomButtonStyle.White;
         this.btnRegKey.TabIndex = 1;
         this.btnRegKey.Text = "Enter key";
         this.btnRegKey.WithArrow = false;
         this.btnRegKey.Click += new System.EventHandler(this.onRegKeyClick);
         // 
         // btnBuyNow
         // 
         this.btnBuyNow.BackgroundColor = Color.Transparent;
         this.btnBuyNow.Badge = -1;
         this.btnBuyNow.BordersColor = Color.FromArgb(173, 173, 173);
         this.btnBuyNow.Caption = "Buy now";
         this.btnBuyNow.DisabledBackColor = Color.Transparent;
         this.btnBuyNow.DisabledBordersColor = Color.Transparent;
         this.btnBuyNow.DisabledTextColor = Color.FromArgb(152, 152, 152);
         this.btnBuyNow.DrawDisabledImage = true;
         this.btnBuyNow.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.btnBuyNow.HighlightedBackColor = Color.White;
         this.btnBuyNow.HighlitedBordersColor = Color.FromArgb(73, 73, 73);
         this.btnBuyNow.Image = null;
         this.btnBuyNow.ImageAlignment = CustomButtonImageAlignment.Left;
         this.btnBuyNow.Location = new Point(15, 273);
         this.btnBuyNow.MinimumSize = new Size(24, 24);
         this.btnBuyNow.Name = "btnBuyNow";
         this.btnBuyNow.PressedBackColor = Color.FromArgb(240, 240, 240);
         this.btnBuyNow.ShowCaption = true;
         this.btnBuyNow.ShowFocusRectangle = true;
         this.btnBuyNow.Size = new Size(88, 24);
         this.btnBuyNow.Style = CustomButtonStyle.White;
         this.btnBuyNow.TabIndex = 0;
         this.btnBuyNow.Text = "Buy now";
         this.btnBuyNow.WithArrow = false;
         this.btnBuyNow.Click += new System.EventHandler(this.onBuyNowClick);
         // 
         // labelControl3
         // 
         this.labelControl3.AutoSize = true;
         this.labelControl3.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.labelControl3.Location = new Point(15, 224);
         this.labelControl3.Name = "labelControl3";
         this.labelControl3.Size = new Size(70, 15);
         this.labelControl3.TabIndex = 18;
         this.labelControl3.Text = "License key:";
         this.labelControl3.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // labelVersion
         // 
         this.labelVersion.AutoSize = true;
         this.labelVersion.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.labelVersion.ForeColor = Color.Black;
         this.labelVersion.Location = new Point(15, 89);
         this.labelVersion.Name = "labelVersion";
         this.labelVersion.Size = new Size(46, 15);
         this.labelVersion.TabIndex = 17;
         this.labelVersion.Text = "Version";
         // 
         // labelControl1
         // 
         this.labelControl1.AutoSize = true;
         this.labelControl1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.labelControl1.Location = new Point(15, 171);
         this.labelControl1.Name = "labelControl1";
         this.labelControl1.Size = new Size(148, 15);
         this.labelControl1.TabIndex = 16;
         this.labelControl1.Text = "This product is licensed to:";
         this.labelControl1.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // lblUserName
         // 
         this.lblUserName.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.lblUserName.ForeColor = Color.Black;
         this.lblUserName.Location = new Point(15, 191);
         this.lblUserName.Name = "lblUserName";
         this.lblUserName.Size = new Size(333, 19);
         this.lblUserName.TabIndex = 15;
         this.lblUserName.Text = "lblUserName";
         this.lblUserName.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // lblProductName
         // 
         this.lblProductName.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.lblProductName.ForeColor = Color.Black;
         this.lblProductName.Location = new Point(15, 27);
         this.lblProductName.Name = "lblProductName";
         this.lblProductName.Size = new Size(252, 62);
         this.lblProductName.TabIndex = 14;
         this.lblProductName.Text = "lblProductName";
         // 
         // lblVersion
         // 
         this.lblVersion.AutoSize = true;
         this.lblVersion.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.lblVersion.ForeColor = Color.Black;
         this.lblVersion.Location = new Point(65, 89);
         this.lblVersion.Name = "lblVersion";
         this.lblVersion.Size = new Size(59, 15);
         this.lblVersion.TabIndex = 13;
         this.lblVersion.Text = "lblVersion";
         // 
         // panelControl1
         // 
         this.panelControl1.BackColor = Color.White;
         this.panelControl1.Controls.Add(this.panelIxneNex);
         this.panelControl1.Controls.Add(this.panelControl2);
         this.panelControl1.Dock = DockStyle.Fill;
         this.panelControl1.Location = new Point(0, 0);
         this.panelControl1.Name = "panelControl1";
         this.panelControl1.Size = new Size(360, 364);
         this.panelControl1.TabIndex = 0;
         // 
         // aboutForm
         // 
         this.AutoScaleDimensions = new SizeF(96F, 96F);
         this.AutoScaleMode = AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.BackColor = SystemColors.Control;
         this.BackgroundImageLayout = ImageLayout.None;
         this.ClientSize = new Size(360, 364);
         this.Controls.Add(this.panelControl1);
         this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.MinimumSize = new Size(353, 346);
         this.Name = "aboutForm";
         this.ShowIcon = false;
         this.Text = "About ";
         this.KeyDown += new KeyEventHandler(this.onFormKeyDown);
         this.panelControl2.ResumeLayout(false);
         this.panelIxneNex.ResumeLayout(false);
         this.panelIxneNex.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.imgExcelColectionAbout)).EndInit();
         this.panelControl1.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
