namespace ObroVik.AddIns.AutoBCC
{
    partial class ListEditDialog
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

        private void InitializeComponent()
        {
            this.dialogTemplate = new global::ObroVik.AddIns.Templates.OptionsTemplate();
            this.lbTextList = new DevExpress.XtraEditors.ListBoxControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblAddText = new DevExpress.XtraEditors.LabelControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.edAddText = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbTextList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddText.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.BottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.dialogTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dialogTemplate.BottomPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.BottomPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this.dialogTemplate.BottomPanel.Name = "BPanel";
            this.dialogTemplate.BottomPanel.Size = new System.Drawing.Size(291, 58);
            this.dialogTemplate.BottomPanel.TabIndex = 6;
            this.dialogTemplate.BottomPanel.TabStop = true;
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // dialogTemplate.InnerPanel
            // 
            this.dialogTemplate.InnerPanel.Controls.Add(this.lbTextList);
            this.dialogTemplate.InnerPanel.Controls.Add(this.labelControl1);
            this.dialogTemplate.InnerPanel.Controls.Add(this.lblAddText);
            this.dialogTemplate.InnerPanel.Controls.Add(this.btnRemove);
            this.dialogTemplate.InnerPanel.Controls.Add(this.btnAdd);
            this.dialogTemplate.InnerPanel.Controls.Add(this.edAddText);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate.InnerPanel.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.dialogTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(419, 212);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.dialogTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dialogTemplate.MinimumSize = new System.Drawing.Size(250, 250);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.Size = new System.Drawing.Size(431, 250);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.AdxOkClick += new global::ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
            // 
            // lbTextList
            // 
            this.lbTextList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTextList.Location = new System.Drawing.Point(8, 68);
            this.lbTextList.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.lbTextList.Name = "lbTextList";
            this.lbTextList.Size = new System.Drawing.Size(309, 132);
            this.lbTextList.TabIndex = 2;
            this.lbTextList.Click += new System.EventHandler(this.lbTextList_Click);
            this.lbTextList.Enter += new System.EventHandler(this.lbTextList_Enter);
            this.lbTextList.SelectedIndexChanged += new System.EventHandler(this.lbTextList_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Location = new System.Drawing.Point(8, 51);
            this.labelControl1.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(53, 13);
            this.labelControl1.TabIndex = 22;
            this.labelControl1.Text = "Search list:";
            // 
            // lblAddText
            // 
            this.lblAddText.Location = new System.Drawing.Point(8, 4);
            this.lblAddText.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.lblAddText.Name = "lblAddText";
            this.lblAddText.Size = new System.Drawing.Size(53, 13);
            this.lblAddText.TabIndex = 20;
            this.lblAddText.Text = "Enter text:";
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(322, 114);
            this.btnRemove.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(90, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(322, 20);
            this.btnAdd.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // edAddText
            // 
            this.edAddText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edAddText.Location = new System.Drawing.Point(8, 23);
            this.edAddText.Name = "edAddText";
            this.edAddText.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.edAddText.Size = new System.Drawing.Size(309, 20);
            this.edAddText.TabIndex = 0;
            this.edAddText.Enter += new System.EventHandler(this.edAddText_Enter);
            this.edAddText.TextChanged += new System.EventHandler(this.edAddText_TextChanged);
            // 
            // ListEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 248);
            this.Controls.Add(this.dialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListEditDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search text";
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.InnerPanel.PerformLayout();
            this.dialogTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbTextList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddText.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.SimpleButton btnRemove;
        public DevExpress.XtraEditors.SimpleButton btnAdd;
        public global::ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
        public DevExpress.XtraEditors.ListBoxControl lbTextList;
        public DevExpress.XtraEditors.TextEdit edAddText;
        public DevExpress.XtraEditors.LabelControl lblAddText;
    }
}
