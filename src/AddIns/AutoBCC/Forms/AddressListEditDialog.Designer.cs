namespace ObroVik.AddIns.AutoBCC.Forms
{
    partial class AddressListEditDialog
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
            this.btnAddressBook = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbTextList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddText.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(322, 119);
            this.btnRemove.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.btnRemove.Margin = new System.Windows.Forms.Padding(2);
            this.btnRemove.TabIndex = 4;
            // 
            // btnAdd
            // 
            this.btnAdd.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.btnAdd.Margin = new System.Windows.Forms.Padding(2);
            // 
            // dialogTemplate.InnerPanel
            // 
            this.dialogTemplate.InnerPanel.Controls.Add(this.btnAddressBook);
            this.dialogTemplate.InnerPanel.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.dialogTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.LookAndFeel.SkinName = "Ablebits_Blue1";
            // 
            // lbTextList
            // 
            this.lbTextList.LookAndFeel.SkinName = "Ablebits_Blue1";
            // 
            // edAddText
            // 
            this.edAddText.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            // 
            // lblAddText
            // 
            this.lblAddText.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.lblAddText.Margin = new System.Windows.Forms.Padding(2);
            this.lblAddText.Size = new System.Drawing.Size(203, 13);
            this.lblAddText.Text = "Specify a word or pharse to search for in :";
            // 
            // btnAddressBook
            // 
            this.btnAddressBook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddressBook.Location = new System.Drawing.Point(322, 68);
            this.btnAddressBook.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.btnAddressBook.Name = "btnAddressBook";
            this.btnAddressBook.Size = new System.Drawing.Size(90, 23);
            this.btnAddressBook.TabIndex = 3;
            this.btnAddressBook.Text = "Address Book ...";
            this.btnAddressBook.Click += new System.EventHandler(this.btnAddressBook_Click);
            // 
            // AddressListEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 248);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AddressListEditDialog";
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.InnerPanel.PerformLayout();
            this.dialogTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbTextList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddText.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton btnAddressBook;
    }
}
