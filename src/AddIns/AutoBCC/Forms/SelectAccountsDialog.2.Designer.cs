namespace ObroVik.AddIns.AutoBCC.Forms
{
    partial class SelectAccountsDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.AccountsListBox = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.ButtomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.ButtomPanel.BackColor = System.Drawing.Color.Transparent;
            this.dialogTemplate.ButtomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.ButtomPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.ButtomPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this.dialogTemplate.ButtomPanel.Name = "BPanel";
            this.dialogTemplate.ButtomPanel.Size = new System.Drawing.Size(152, 32);
            this.dialogTemplate.ButtomPanel.TabIndex = 6;
            this.dialogTemplate.ButtomPanel.TabStop = true;
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.EnableOkButton = true;
            // 
            // dialogTemplate.InnerPanel
            // 
            this.dialogTemplate.InnerPanel.AutoSize = true;
            this.dialogTemplate.InnerPanel.Controls.Add(this.AccountsListBox);
            this.dialogTemplate.InnerPanel.Controls.Add(this.panelControl1);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate.InnerPanel.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(280, 148);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.MinimumSize = new System.Drawing.Size(280, 180);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.Size = new System.Drawing.Size(292, 186);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.TextOkButton = "Ok";
            this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
            // 
            // AccountsListBox
            // 
            this.AccountsListBox.CheckOnClick = true;
            this.AccountsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountsListBox.Location = new System.Drawing.Point(2, 22);
            this.AccountsListBox.Name = "AccountsListBox";
            this.AccountsListBox.Size = new System.Drawing.Size(276, 124);
            this.AccountsListBox.TabIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(2, 2);
            this.panelControl1.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(276, 20);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(65, 2);
            this.labelControl1.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(138, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "[Profile name] Account name";
            // 
            // SelectAccountsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(292, 186);
            this.Controls.Add(this.dialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectAccountsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select accounts";
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.ResumeLayout(false);
            this.dialogTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckedListBoxControl AccountsListBox;
    }
}
