using ObroVik.AddIns.Templates.CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Forms
{
    partial class adxMessageBoxForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelTextLink = new System.Windows.Forms.LinkLabel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.lineTop = new LineControl();
            this.checkEditDontShow = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.buttonYes = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.buttonNo = new ObroVik.AddIns.Templates.CustomControls.CustomButton();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Location = new System.Drawing.Point(17, 23);
            this.pictureBoxImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelText.AutoSize = false;
            this.labelText.Location = new System.Drawing.Point(66, 25);
            this.labelText.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(328, 30);
            this.labelText.TabIndex = 1;
            this.labelText.Text = "Please note that you will not be able to undo the changes. \r\nWould you like to cr" +
                "eate a backup copy of the worksheet?";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = Color.FromArgb(250, 250, 250);
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.panelTop.Controls.Add(this.labelTextLink);
            this.panelTop.Controls.Add(this.labelText);
            this.panelTop.Controls.Add(this.pictureBoxImage);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(25, 25, 25, 0);
            this.panelTop.Size = new System.Drawing.Size(412, 85);
            this.panelTop.TabIndex = 1;
            // 
            // labelTextLink
            // 
            this.labelTextLink.Cursor = Cursors.Hand;
            this.labelTextLink.Location = new System.Drawing.Point(66, 25);
            this.labelTextLink.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelTextLink.Name = "labelTextLink";
            this.labelTextLink.Size = new System.Drawing.Size(328, 30);
            this.labelTextLink.TabIndex = 1;
            this.labelTextLink.Text = "Please note that you will not be able to undo the changes. ";
            this.labelTextLink.Visible = false;
            this.labelTextLink.Click += new System.EventHandler(this.onLinkClick);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = Color.FromArgb(250, 250, 250);
            this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.panelBottom.Controls.Add(this.lineTop);
            this.panelBottom.Controls.Add(this.checkEditDontShow);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonYes);
            this.panelBottom.Controls.Add(this.buttonNo);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 85);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(412, 51);
            this.panelBottom.TabIndex = 2;
            // 
            // lineTop
            // 
            this.lineTop.LineColor = Color.FromArgb(221, 221, 221);
            this.lineTop.LineColor2 = Color.FromArgb(221, 221, 221);
            this.lineTop.Location = new System.Drawing.Point(6, 1);
            this.lineTop.Name = "lineTop";
            this.lineTop.Size = new System.Drawing.Size(400, 1);
            this.lineTop.TabIndex = 13;
            this.lineTop.TabStop = false;
            // 
            // checkEditDontShow
            // 
            this.checkEditDontShow.Location = new System.Drawing.Point(16, 16);
            this.checkEditDontShow.Name = "checkEditDontShow";
            this.checkEditDontShow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkEditDontShow.AutoSize = true;
            this.checkEditDontShow.Text = "Do not show this message again\u200B";
            this.checkEditDontShow.Size = new System.Drawing.Size(193, 19);
            this.checkEditDontShow.TabIndex = 0;
            this.checkEditDontShow.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(316, 14);
            this.buttonCancel.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.White;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(78, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonYes
            // 
            this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonYes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonYes.Location = new System.Drawing.Point(232, 14);
            this.buttonYes.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.Blue;
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(78, 24);
            this.buttonYes.TabIndex = 2;
            this.buttonYes.Text = "OK";
            // 
            // buttonNo
            // 
            this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNo.Location = new System.Drawing.Point(248, 14);
            this.buttonNo.Style = ObroVik.AddIns.Templates.CustomControls.CustomButtonStyle.White;
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(78, 24);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "button1";
            this.buttonNo.Visible = false;
            // 
            // adxMessageBoxForm
            // 
            this.AcceptButton = this.buttonYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(412, 136);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "adxMessageBoxForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "adxMessageBoxForm";
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private PictureBox pictureBoxImage;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelBottom;
        private CustomButton buttonCancel;
        private CustomButton buttonYes;
        private CheckBox checkEditDontShow;
        private CustomButton buttonNo;
        private LineControl lineTop;
        private LinkLabel labelTextLink;
    }
}
