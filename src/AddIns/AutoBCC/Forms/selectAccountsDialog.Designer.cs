namespace ObroVik.AddIns.AutoBCC.Forms
{
  partial class selectAccountsDialog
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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(selectAccountsDialog));
      this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
      this.treeViewAcc = new DevExpress.XtraTreeList.TreeList();
      this.treeViewColumnCheck = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.treeViewColumnAccount = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeViewColumnColType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.panelHeader = new ObroVik.AddIns.ObdelixControls.SimplePanel();
      this.labelType = new ObroVik.AddIns.ObdelixControls.SimpleLabel();
      this.labelName = new ObroVik.AddIns.ObdelixControls.SimpleLabel();
      this.lineSeparator = new ObroVik.AddIns.ObdelixControls.LineSeparator();
      this.dialogTemplate.InnerPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeViewAcc)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheck)).BeginInit();
      this.panelHeader.SuspendLayout();
      this.SuspendLayout();
      // 
      // dialogTemplate
      // 
      this.dialogTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
      this.dialogTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
      this.dialogTemplate.BottomPanel.Location = new System.Drawing.Point(0, 0);
      this.dialogTemplate.BottomPanel.Name = "BPanel";
      this.dialogTemplate.BottomPanel.Size = new System.Drawing.Size(422, 58);
      this.dialogTemplate.BottomPanel.TabIndex = 6;
      this.dialogTemplate.BottomPanel.TabStop = true;
      this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dialogTemplate.EnableOkButton = true;
      this.dialogTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      // 
      // dialogTemplate.Panel
      // 
      this.dialogTemplate.InnerPanel.AutoSize = true;
      this.dialogTemplate.InnerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.dialogTemplate.InnerPanel.Controls.Add(this.treeViewAcc);
      this.dialogTemplate.InnerPanel.Controls.Add(this.panelHeader);
      this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
      this.dialogTemplate.InnerPanel.Name = "Panel";
      this.dialogTemplate.InnerPanel.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
      this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(422, 208);
      this.dialogTemplate.InnerPanel.TabIndex = 14;
      this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
      this.dialogTemplate.MinimumSize = new System.Drawing.Size(280, 180);
      this.dialogTemplate.Name = "dialogTemplate";
      this.dialogTemplate.ShowAboutButton = false;
      this.dialogTemplate.ShowActivateButton = false;
      this.dialogTemplate.ShowBarMenu = true;
      this.dialogTemplate.ShowCancelButton = true;
      this.dialogTemplate.ShowHelpButton = true;
      this.dialogTemplate.ShowLogoButton = false;
      this.dialogTemplate.ShowNoticeButton = false;
      this.dialogTemplate.ShowOptionsButton = false;
      this.dialogTemplate.ShowSupportButton = false;
      this.dialogTemplate.Size = new System.Drawing.Size(422, 208);
      this.dialogTemplate.TabIndex = 0;
      this.dialogTemplate.TextOkButton = "Ok";
      this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_OkClick);
      this.dialogTemplate.AdxHelpClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_HelpClick);
      // 
      // treeViewAcc
      // 
      this.treeViewAcc.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
      this.treeViewAcc.Appearance.FocusedCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.treeViewAcc.Appearance.FocusedCell.Options.UseBackColor = true;
      this.treeViewAcc.Appearance.FocusedCell.Options.UseForeColor = true;
      this.treeViewAcc.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
      this.treeViewAcc.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
      this.treeViewAcc.Appearance.FocusedRow.Options.UseBackColor = true;
      this.treeViewAcc.Appearance.FocusedRow.Options.UseForeColor = true;
      this.treeViewAcc.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.treeViewAcc.Appearance.HeaderPanel.Options.UseFont = true;
      this.treeViewAcc.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
      this.treeViewAcc.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.treeViewAcc.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.treeViewAcc.Appearance.HideSelectionRow.Options.UseBackColor = true;
      this.treeViewAcc.Appearance.HideSelectionRow.Options.UseFont = true;
      this.treeViewAcc.Appearance.HideSelectionRow.Options.UseForeColor = true;
      this.treeViewAcc.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.treeViewAcc.Appearance.Row.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.treeViewAcc.Appearance.Row.Options.UseFont = true;
      this.treeViewAcc.Appearance.Row.Options.UseForeColor = true;
      this.treeViewAcc.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
      this.treeViewAcc.Appearance.SelectedRow.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.treeViewAcc.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.treeViewAcc.Appearance.SelectedRow.Options.UseBackColor = true;
      this.treeViewAcc.Appearance.SelectedRow.Options.UseFont = true;
      this.treeViewAcc.Appearance.SelectedRow.Options.UseForeColor = true;
      this.treeViewAcc.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.treeViewAcc.ColumnPanelRowHeight = 23;
      this.treeViewAcc.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeViewColumnCheck,
            this.treeViewColumnAccount,
            this.treeViewColumnColType});
      this.treeViewAcc.CustomizationFormBounds = new System.Drawing.Rectangle(641, 212, 216, 204);
      this.treeViewAcc.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeViewAcc.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.treeViewAcc.Location = new System.Drawing.Point(6, 37);
      this.treeViewAcc.LookAndFeel.SkinName = "Blue_buttons";
      this.treeViewAcc.Name = "treeViewAcc";
      this.treeViewAcc.BeginUnboundLoad();
      this.treeViewAcc.AppendNode(new object[] {
            null,
            null,
            null}, -1);
      this.treeViewAcc.AppendNode(new object[] {
            null,
            null,
            null}, -1);
      this.treeViewAcc.AppendNode(new object[] {
            null,
            null,
            null}, -1);
      this.treeViewAcc.EndUnboundLoad();
      this.treeViewAcc.OptionsBehavior.AllowExpandOnDblClick = false;
      this.treeViewAcc.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
      this.treeViewAcc.OptionsView.ShowColumns = false;
      this.treeViewAcc.OptionsView.ShowIndicator = false;
      this.treeViewAcc.OptionsView.ShowRoot = false;
      this.treeViewAcc.OptionsView.ShowVertLines = false;
      this.treeViewAcc.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheck});
      this.treeViewAcc.RowHeight = 29;
      this.treeViewAcc.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
      this.treeViewAcc.Size = new System.Drawing.Size(410, 171);
      this.treeViewAcc.TabIndex = 1;
      this.treeViewAcc.Enter += new System.EventHandler(this.onTreeView_Enter);
      this.treeViewAcc.Leave += new System.EventHandler(this.onTreeView_Leave);
      this.treeViewAcc.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.onTreeView_PreviewKeyDown);
      this.treeViewAcc.Resize += new System.EventHandler(this.onTreeView_Resize);
      // 
      // treeViewColumnCheck
      // 
      this.treeViewColumnCheck.AllowIncrementalSearch = false;
      this.treeViewColumnCheck.Caption = " ";
      this.treeViewColumnCheck.ColumnEdit = this.repositoryItemCheck;
      this.treeViewColumnCheck.FieldName = " trcolCheck";
      this.treeViewColumnCheck.MinWidth = 36;
      this.treeViewColumnCheck.Name = "trcolCheck";
      this.treeViewColumnCheck.OptionsColumn.AllowMove = false;
      this.treeViewColumnCheck.OptionsColumn.AllowMoveToCustomizationForm = false;
      this.treeViewColumnCheck.OptionsColumn.AllowSize = false;
      this.treeViewColumnCheck.OptionsColumn.AllowSort = false;
      this.treeViewColumnCheck.OptionsColumn.FixedWidth = true;
      this.treeViewColumnCheck.OptionsColumn.ShowInCustomizationForm = false;
      this.treeViewColumnCheck.Visible = true;
      this.treeViewColumnCheck.VisibleIndex = 0;
      this.treeViewColumnCheck.Width = 36;
      // 
      // repositoryItemCheck
      // 
      this.repositoryItemCheck.AutoHeight = false;
      this.repositoryItemCheck.Name = "repositoryItemCheck";
      // 
      // treeViewColumnAccount
      // 
      this.treeViewColumnAccount.Caption = "Rule (applied in the order shown)";
      this.treeViewColumnAccount.FieldName = "Rules List";
      this.treeViewColumnAccount.ImageAlignment = System.Drawing.StringAlignment.Far;
      this.treeViewColumnAccount.ImageIndex = 1;
      this.treeViewColumnAccount.MinWidth = 150;
      this.treeViewColumnAccount.Name = "trcolAccount";
      this.treeViewColumnAccount.OptionsColumn.AllowEdit = false;
      this.treeViewColumnAccount.OptionsColumn.AllowMove = false;
      this.treeViewColumnAccount.OptionsColumn.AllowMoveToCustomizationForm = false;
      this.treeViewColumnAccount.OptionsColumn.AllowSize = false;
      this.treeViewColumnAccount.OptionsColumn.AllowSort = false;
      this.treeViewColumnAccount.OptionsColumn.ReadOnly = true;
      this.treeViewColumnAccount.OptionsColumn.ShowInCustomizationForm = false;
      this.treeViewColumnAccount.Visible = true;
      this.treeViewColumnAccount.VisibleIndex = 1;
      this.treeViewColumnAccount.Width = 510;
      // 
      // treeViewColumnColType
      // 
      this.treeViewColumnColType.Caption = "Type";
      this.treeViewColumnColType.FieldName = "Type";
      this.treeViewColumnColType.MinWidth = 104;
      this.treeViewColumnColType.Name = "trcolType";
      this.treeViewColumnColType.OptionsColumn.AllowEdit = false;
      this.treeViewColumnColType.OptionsColumn.AllowMove = false;
      this.treeViewColumnColType.OptionsColumn.AllowMoveToCustomizationForm = false;
      this.treeViewColumnColType.OptionsColumn.AllowSize = false;
      this.treeViewColumnColType.OptionsColumn.AllowSort = false;
      this.treeViewColumnColType.OptionsColumn.ReadOnly = true;
      this.treeViewColumnColType.OptionsColumn.ShowInCustomizationForm = false;
      this.treeViewColumnColType.Visible = true;
      this.treeViewColumnColType.VisibleIndex = 2;
      this.treeViewColumnColType.Width = 104;
      // 
      // panelHeader
      // 
      this.panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
      this.panelHeader.Controls.Add(this.labelType);
      this.panelHeader.Controls.Add(this.labelName);
      this.panelHeader.Controls.Add(this.lineSeparator);
      this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.panelHeader.Location = new System.Drawing.Point(6, 6);
      this.panelHeader.Name = "panelHeader";
      this.panelHeader.Size = new System.Drawing.Size(410, 31);
      this.panelHeader.TabIndex = 14;
      // 
      // labelType
      // 
      this.labelType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelType.AutoSize = true;
      this.labelType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
      this.labelType.Location = new System.Drawing.Point(311, 8);
      this.labelType.Name = "lblType";
      this.labelType.Size = new System.Drawing.Size(74, 15);
      this.labelType.TabIndex = 2;
      this.labelType.Text = "Profile name";
      // 
      // labelName
      // 
      this.labelName.AutoSize = true;
      this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
      this.labelName.Location = new System.Drawing.Point(10, 8);
      this.labelName.Name = "lblName";
      this.labelName.Size = new System.Drawing.Size(85, 15);
      this.labelName.TabIndex = 0;
      this.labelName.Text = "Account name";
      // 
      // lineSeparator
      // 
      this.lineSeparator.BackColor = System.Drawing.Color.White;
      this.lineSeparator.Dock = System.Windows.Forms.DockStyle.Top;
      this.lineSeparator.Location = new System.Drawing.Point(0, 0);
      this.lineSeparator.Name = "lineControl1";
      this.lineSeparator.Size = new System.Drawing.Size(410, 1);
      this.lineSeparator.TabIndex = 1;
      this.lineSeparator.TabStop = false;
      // 
      // selectAccountsDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(422, 208);
      this.Controls.Add(this.dialogTemplate);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "selectAccountsDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Select accounts";
      this.dialogTemplate.InnerPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeViewAcc)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheck)).EndInit();
      this.panelHeader.ResumeLayout(false);
      this.panelHeader.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    public static bool Execute(System.Collections.Generic.List<ObroVik.AddIns.AutoBCC.Classes.MailAccount> _inOutAccounts)
    {
      bool bReturnValue = false;
      selectAccountsDialog dialog = new selectAccountsDialog(_inOutAccounts);

      try
      {
        bReturnValue = dialog.ShowDialogEx(null) == System.Windows.Forms.DialogResult.OK;
      }
      finally
      {
        if (dialog != null)
        {
          dialog.Dispose();
          dialog = null;
        }
      }
      return bReturnValue;
    }

    private ObroVik.AddIns.AutoBCC.Classes.AdxOutlookAccounts               outlookAccounts;
    private readonly System.Collections.Generic.List<ObroVik.AddIns.AutoBCC.Classes.MailAccount> inOutAccounts;

    public DevExpress.XtraTreeList.TreeList treeViewAcc;
    private ObroVik.AddIns.ObdelixControls.SimplePanel panelHeader;
    private ObroVik.AddIns.ObdelixControls.SimpleLabel labelType;
    private ObroVik.AddIns.ObdelixControls.SimpleLabel labelName;
    private ObroVik.AddIns.ObdelixControls.LineSeparator lineSeparator;
    private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeViewColumnCheck;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeViewColumnAccount;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeViewColumnColType;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit
        repositoryItemCheck;

    private selectAccountsDialog(System.Collections.Generic.List<ObroVik.AddIns.AutoBCC.Classes.MailAccount> _inOutAccounts)
    {
      try
      {
        DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
        this.InitializeComponent();

        this.dialogTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

        applyLanguage();

        Common.DPIUtils.RelocateDPIManually(this, true);

        inOutAccounts = _inOutAccounts;

        this.MinimumSize = this.Size;

        this.dialogTemplate.ButtonOK.DialogResult      = System.Windows.Forms.DialogResult.None;
        this.dialogTemplate.ButtonCancel.DialogResult  = System.Windows.Forms.DialogResult.Cancel;
        this.AcceptButton = dialogTemplate.ButtonOK;
        this.CancelButton = dialogTemplate.ButtonCancel;

        outlookAccounts = new Classes.AdxOutlookAccounts();
        outlookAccounts.Load();

        fillAccountsListBox();
        setCheckedItems(inOutAccounts);

        this.ActiveControl = treeViewAcc;
      }
      catch (System.Exception ex)
      {
        AddinManager.Logger.AddException("selectAccountsDialog.selectAccountsDialog", ex);
      };
    }

    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      base.OnDPIChanged(dpi, dpiFactor);
      try
      {
        this.SuspendLayout();
        ObroVik.AddIns.ObdelixControls.ControlDPIExtensions.ResetDPI(this, DPI, DPIFactor, true);
        setDPI();
      }
      finally
      {
        this.ResumeLayout();
      }
    }

    private void setDPI()
    {
      this.treeViewAcc.LookAndFeel.UseDefaultLookAndFeel = false;
      this.treeViewAcc.LookAndFeel.SkinName = Common.DPISprites.GetSkinName(DPI);
      var font = ObroVik.AddIns.Styles.CachedFonts.GetFont(Common.OL.obdelixSkinOL.DefaultFont, DPI);
      treeViewAcc.Appearance.HeaderPanel.Font        = font; 
      treeViewAcc.Appearance.HideSelectionRow.Font    = font;
      treeViewAcc.Appearance.Row.Font                = font;
      treeViewAcc.Appearance.SelectedRow.Font        = font;
      this.treeViewAcc.ColumnPanelRowHeight        = Common.DPIUtils.GetDPISize(23, DPI);
      this.treeViewAcc.Font                          = font;
      this.treeViewAcc.RowHeight                    = Common.DPIUtils.GetDPISize(29, DPI);
      this.treeViewColumnCheck.MinWidth              = Common.DPIUtils.GetDPISize(36, DPI);
      this.treeViewColumnCheck.Width                 = Common.DPIUtils.GetDPISize(36, DPI);
      this.treeViewColumnAccount.MinWidth            = Common.DPIUtils.GetDPISize(150, DPI);
    }

    private void applyLanguage()
    {
      this.labelName.Text                            = Localization.ui.lblSelectAccountCaptionText;
      this.labelType.Text                            = Localization.ui.lblProfileName;
      this.dialogTemplate.ButtonOK.Text              = Localization.ui.ButtonOK_Text;
      this.dialogTemplate.ButtonOK.DialogResult      = System.Windows.Forms.DialogResult.OK;
      this.dialogTemplate.ButtonCancel.Text          = Localization.ui.ButtonCancel_Text;
      this.dialogTemplate.ButtonCancel.DialogResult  = System.Windows.Forms.DialogResult.Cancel;
      this.Text                                      = Localization.ui.SelectAccountsFormCaption;
      this.AcceptButton = dialogTemplate.ButtonOK;
      this.CancelButton = dialogTemplate.ButtonCancel;
    }

    private void fillAccountsListBox()
    {
      try
      {
        treeViewAcc.BeginUpdate();

        try
        {
          treeViewAcc.Nodes.Clear();

          foreach (Classes.MailAccount m in outlookAccounts)
          {
            DevExpress.XtraTreeList.Nodes.TreeListNode tn = treeViewAcc.AppendNode(null, null);
            tn.SetValue(treeViewColumnCheck,   false);
            tn.SetValue(treeViewColumnAccount, m.AccountName + (m.Default && (AddinManager.Getinstance().Module.OutlookProfileName == m.ProfileName) ? " (default)" : string.Empty));
            tn.SetValue(treeViewColumnColType, m.ProfileName);
            tn.Tag                     = m;
          }
        }
        finally
        {
          treeViewAcc.EndUpdate();
        }
      }
      catch (System.Exception ex)
      {
        AddinManager.Logger.AddException("selectAccountsDialog.fillAccountsListBox", ex); 
      }
    }

    private void setCheckedItems(System.Collections.Generic.List<Classes.MailAccount> lstAccounts)
    {
      try
      {
        string savedAccountName = string.Empty;
        for (int i = 0; i < lstAccounts.Count; i++)
        {
          for (int j = 0; j < treeViewAcc.Nodes.Count; j++)
          {
            if (lstAccounts[i].AccountName != "")
            {
              savedAccountName = lstAccounts[i].AccountName;
            }
            string nodeAccountName = string.Empty;
            if (treeViewAcc.Nodes[j].GetValue(treeViewColumnAccount).ToString().IndexOf(" (default)") > 0)
            {
              nodeAccountName = treeViewAcc.Nodes[j].GetValue(treeViewColumnAccount).ToString().Substring(0, treeViewAcc.Nodes[j].GetValue(treeViewColumnAccount).ToString().IndexOf(" (default)"));
            }
            else
            {
              nodeAccountName = treeViewAcc.Nodes[j].GetValue(treeViewColumnAccount).ToString();
            }
            if (savedAccountName == nodeAccountName)
            {
              treeViewAcc.Nodes[j].SetValue(treeViewColumnCheck, true);
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        AddinManager.Logger.AddException("selectAccountsDialog.setCheckedItems", ex); 
      }
    }

    private void copyCheckedItemsToList(System.Collections.Generic.List<Classes.MailAccount> accountList)
    {
      try
      {
        Classes.MailAccount account = null;

        accountList.Clear();

        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeViewAcc.Nodes)
        {
          if ((bool) node.GetValue(treeViewColumnCheck))
          {
            account       = new Classes.MailAccount();
            account.Assign(node.Tag as Classes.MailAccount);
            account.Valid = true;
            accountList.Add(account);
          }
        }
      }
      catch (System.Exception ex)
      {
        AddinManager.Logger.AddException("selectAccountsDialog.copyCheckedItemsToList", ex);
      }
    }

    private void updateHeaderLabels()
    {
      if (this.labelType == null)
        return;
      this.labelType.Location = new System.Drawing.Point(this.treeViewColumnAccount.VisibleWidth + this.treeViewColumnCheck.VisibleWidth + 3, this.labelType.Top);
    }

    protected override void OnShown(System.EventArgs e)
    {
      base.OnShown(e);
      updateHeaderLabels();
      treeViewAcc.FocusedColumn = treeViewColumnAccount;
    }

    private void on_OkClick(object sender, System.EventArgs e)
    {
      int chkCounter = 0;
      foreach (object obj in treeViewAcc.Nodes)
        if ((bool) (obj as DevExpress.XtraTreeList.Nodes.TreeListNode).GetValue(treeViewColumnCheck))
          chkCounter++;
      if (chkCounter == 0)
      {
        Common.Messages.ShowWarning(AddinImages.auto_bcc_cc, Localization.messages.msgSelectAccount, Localization.strings.ProductNameShort);
        return;
      }
      copyCheckedItemsToList(inOutAccounts);
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }
    private void onTreeView_Resize(object sender, System.EventArgs e)
    {
      updateHeaderLabels();
    }

    private void onTreeView_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
    {
      DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;

      if (treeList != null)
      {
        DevExpress.XtraTreeList.Nodes.TreeListNode fNode = treeList.FocusedNode;

        if ((fNode != null) && (e.KeyCode == System.Windows.Forms.Keys.Space) && (e.Modifiers == System.Windows.Forms.Keys.None))
        {
          fNode.SetValue(treeViewColumnCheck, !(bool) fNode.GetValue(treeViewColumnCheck));
        }
      }
    }

    private void on_HelpClick(object sender, System.EventArgs e)
    {
      System.Diagnostics.Process.Start(Localization.strings.ProductSelectAccountsHelpLink);
    }

    private void onTreeView_Enter(object sender, System.EventArgs e)
    {
      treeViewAcc.Appearance.SelectedRow.BackColor = Common.OL.obdelixSkinOL.RowFocusedSelectedColor;
      treeViewAcc.Appearance.FocusedCell.BackColor = Common.OL.obdelixSkinOL.RowFocusedSelectedColor;
      treeViewAcc.Appearance.FocusedRow.BackColor = Common.OL.obdelixSkinOL.RowFocusedSelectedColor;
      treeViewAcc.Appearance.HideSelectionRow.BackColor = Common.OL.obdelixSkinOL.RowFocusedSelectedColor;
    }

    private void onTreeView_Leave(object sender, System.EventArgs e)
    {
      treeViewAcc.Appearance.SelectedRow.BackColor = Common.OL.obdelixSkinOL.RowSelectedColor;
      treeViewAcc.Appearance.FocusedCell.BackColor = Common.OL.obdelixSkinOL.RowSelectedColor;
      treeViewAcc.Appearance.FocusedRow.BackColor = Common.OL.obdelixSkinOL.RowSelectedColor;
      treeViewAcc.Appearance.HideSelectionRow.BackColor = Common.OL.obdelixSkinOL.RowSelectedColor;
    }
  }
}
