/*
 * Edits a working copy of a mail rule: its name, its CC and BCC recipients, whether it applies to
 * every message or only to matched ones, and its include and except condition lists. Execute
 * builds the form, and the constructor copies the caller's rule into _rule. It then binds each
 * condition row (checkbox, read-only text box, "..." button) to one of _rule's lists through a
 * ConditionControlsGroup and fills the controls from _rule. While the dialog is open, the value
 * editors and the recipient picker change _rule's lists in place. On OK, ValidateData runs first
 * and throws RuleValidationException naming what to focus. Only when it passes does
 * AssignOutputRule copy _rule back into the caller's rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ObroVik.Addins.AutoBCC.Classes;
using ObroVik.Addins.AutoBCC.Controls;
using ObroVik.MSO;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using ObroVik.AddIns.Templates;

namespace ObroVik.Addins.AutoBCC.Forms
{
    public class frmRuleProperty : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Validation failure that can carry the control or condition group the OK handler should
        /// focus before showing the message.
        /// </summary>
        [Serializable]
		public class RuleValidationException : ApplicationException
        {
            /// <summary>
            /// Either a Control or a ConditionControlsGroup; it stays null for every constructor
            /// except (message, UIObject), and then the OK handler only shows the message.
            /// </summary>
            public readonly object UIObject;
            
            public RuleValidationException()
                : base()
            {
            }
            
            public RuleValidationException(String message, object UIObject)
                : base(message)
            {
                this.UIObject = UIObject;
            }

            public RuleValidationException(String message)
                : base(message)
            {
            }

            public RuleValidationException(String message, Exception inner)
                : base(message, inner)
            {
            }
            
            protected RuleValidationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }
        }
        
        /// <summary>
        /// One condition row. The constructor stores the group in the Tag of its three controls, so
        /// the shared click and CheckedChanged handlers can recover the group from the sender
        /// alone.
        /// </summary>
        internal class ConditionControlsGroup
        {
            public readonly string ListName;
            /// <summary>
            /// The live list object taken from _rule, edited in place. Its runtime type picks the
            /// editor in ShowValuesEditor and the formatting in GetValueAsText, and it must
            /// implement IList because RefreshControls and Validate cast it to IList.
            /// </summary>
            public readonly object DataValues;
            public readonly Control EditorButton;
            public readonly TextEdit EditorBox;
            public readonly CheckEdit Checkbox;
            public readonly RuleConditionType ConditionType;
            
            public ConditionControlsGroup(RuleConditionType ConditionType, string ListName, object DataValues, Control EditorButton, TextEdit EditorBox, CheckEdit Checkbox)
            {
                this.ConditionType = ConditionType;
                this.ListName = ListName;
                this.DataValues = DataValues;
                
                this.EditorButton = EditorButton;
                this.EditorButton.Tag = this;
                this.EditorBox = EditorBox;
                this.EditorBox.Tag = this;
                this.Checkbox = Checkbox;
                this.Checkbox.Tag = this;
            }
            
            /// <summary>
            /// Reference comparison only, so only the three controls given to the constructor
            /// match.
            /// </summary>
            public bool HasControl(Control AControl)
            {
                return (AControl == this.EditorButton) ||
                       (AControl == this.EditorBox) ||
                       (AControl == this.Checkbox);
            }

            /// <summary>
            /// Formats the list by passing " or " as the separator and a single quote to
            /// ListUtils.ToDelimitedText; any DataValues that is neither a ValueList nor a
            /// List&lt;MailAccount&gt; throws.
            /// </summary>
            public string GetValueAsText()
            {
                if (this.DataValues is ValueList)
                {
                    return ListUtils.ToDelimitedText(this.DataValues as ValueList, " or ", "'", true);
                }
                
                if (this.DataValues is List<MailAccount>)
                {
                    return ListUtils.ToDelimitedText(this.DataValues as List<MailAccount>, " or ", "'", true);
                }

                throw new ApplicationException(string.Format("Data type {0} is invalid for method GetValueAsText", this.DataValues.GetType().ToString()));
            }

            public void RefreshControls()
            {
                // The checked state is derived from the data: an empty list leaves the row
                // unchecked, and the next lines then disable its box and button.
                Checkbox.Checked = (this.DataValues as System.Collections.IList).Count > 0;
                EditorBox.Text = GetValueAsText();
                EditorBox.Enabled = this.Checkbox.Checked;
                this.EditorButton.Enabled = this.Checkbox.Checked;
            }
            
            /// <summary>
            /// A row that is checked but still has no values fails, and the group itself goes into
            /// the exception so the OK handler can switch to its tab.
            /// </summary>
            public void Validate()
            {
                if (this.Checkbox.Checked &&
                    (this.DataValues as System.Collections.IList).Count == 0)
                {
                    throw new RuleValidationException(
                        string.Format("The '{0}' field is empty!", this.Checkbox.Text), this);
                }
            }
        }

        internal class ConditionControlsGroupList : List<ConditionControlsGroup>
        {
            /// <summary>
            /// Returns the first group that owns the control, or null when none does.
            /// </summary>
            public ConditionControlsGroup FindByControl(Control AControl)
            {
                foreach (ConditionControlsGroup Group in this)
                {
                    if (Group.HasControl(AControl))
                    {
                        return Group;
                    }
                }

                return null;
            }
            
            /// <summary>
            /// This six-argument overload lets the collection initializer in
            /// CreateConditionControlsGroupList list six-value entries; the call below resolves to
            /// the base List Add with one argument.
            /// </summary>
            public ConditionControlsGroup Add(RuleConditionType ConditionType, string AListName, object ADataValues, Control AEditorButton, TextEdit AEditorBox, CheckEdit ACheckbox)
            {
                ConditionControlsGroup Result = new ConditionControlsGroup(
                    ConditionType, AListName, ADataValues,
                    AEditorButton, AEditorBox, ACheckbox);
                
                this.Add(Result);

                return Result;
            }
            
            public void RefreshControls()
            {
                foreach (ConditionControlsGroup Group in this)
                {
                    Group.RefreshControls();
                }
            }
            
            /// <summary>
            /// Each group is checked in list order, and the first failure throws. After that, at
            /// least one row on either tab must be checked, so a rule with only an except condition
            /// checked still passes.
            /// </summary>
            public void Validate()
            {
                bool GroupIsNotEmpty = false;
                
                foreach (ConditionControlsGroup Group in this)
                {
                    Group.Validate();
                    GroupIsNotEmpty |= Group.Checkbox.Checked; 
                }

                if (!GroupIsNotEmpty)
                {
                    // Carries no UIObject, so the OK handler shows the message without moving
                    // focus.
                    throw new RuleValidationException(
                        string.Format("Rule settings are not correct!"));
                }
            }
        }

        #region win controls

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private OptionsTemplate dialogTemplate;
        private XtraTabControl tcConditionsExceptions;
        private XtraTabPage tabIncludeConditions;
        private CheckEdit cbIfTO;
        public SimpleButton btnIfCC;
        private TextEdit textBoxIfCC;
        private CheckEdit cbIfCC;
        public SimpleButton btnIfTO;
        private TextEdit textBoxIfTO;
        public SimpleButton btnIfAttachment;
        private TextEdit textBoxIfAttachment;
        private CheckEdit cbIfAttachment;
        public SimpleButton btnIfSubject;
        private TextEdit textBoxIfSubject;
        private CheckEdit cbIfSubject;
        public SimpleButton btnIfFrom;
        private TextEdit textBoxIfFrom;
        public SimpleButton btnIfAccount;
        private TextEdit textBoxIfAccount;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private CheckEdit cbIfFrom;
        private CheckEdit cbIfAccount;
        private XtraTabPage tabExceptConditions;
        private CheckEdit cbExceptTO;
        public SimpleButton btnExceptCC;
        private TextEdit textBoxExceptCC;
        private CheckEdit cbExceptCC;
        public SimpleButton btnExceptTO;
        private TextEdit textBoxExceptTO;
        public SimpleButton btnExceptAttachment;
        private TextEdit textBoxExceptAttachment;
        private CheckEdit cbExceptAttachment;
        public SimpleButton btnExceptSubject;
        private TextEdit textBoxExceptSubject;
        private CheckEdit cbExceptSubject;
        public SimpleButton btnExceptFrom;
        private TextEdit textBoxExceptFrom;
        public SimpleButton btnExceptAccount;
        private TextEdit textBoxExceptAccount;
        private LabelControl labelControl3;
        private CheckEdit cbExceptFrom;
        private CheckEdit cbExceptAccount;
        private Panel panel1;
        private MemoEdit memoRecipients;
        private CheckEdit rbApplyMatched;
        private CheckEdit rbApplyAll;
        private LabelControl labelControl1;
        private TextEdit textBoxRuleName;
        private LabelControl lblAddText;
        private SimpleButton btnSelectRecipients;
        #endregion
        
        /// <summary>
        /// The caller's rule; it is written only on a validated OK, through Assign in
        /// AssignOutputRule.
        /// </summary>
        private readonly Rule InOutRule;
        /// <summary>
        /// Working copy made by the Rule copy constructor; every control and editor reads and
        /// changes this object, never InOutRule.
        /// </summary>
        private readonly Rule _rule;
        private readonly AddinModule currentModule;
        private readonly adxAddressBook addressBookInForm;
        /// <summary>
        /// CC and BCC recipients combined into one list, given to the address book dialog as its
        /// starting selection.
        /// </summary>
        private readonly List<adxRecipient> lstRecipient;
        /// <summary>
        /// Built once in the constructor, after _rule exists, because each group holds references
        /// to _rule's lists.
        /// </summary>
        private ConditionControlsGroupList ctrlGroups;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
			base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.tcConditionsExceptions = new DevExpress.XtraTab.XtraTabControl();
            this.tabIncludeConditions = new DevExpress.XtraTab.XtraTabPage();
            this.cbIfTO = new DevExpress.XtraEditors.CheckEdit();
            this.btnIfCC = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxIfCC = new DevExpress.XtraEditors.TextEdit();
            this.cbIfCC = new DevExpress.XtraEditors.CheckEdit();
            this.btnIfTO = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxIfTO = new DevExpress.XtraEditors.TextEdit();
            this.btnIfAttachment = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxIfAttachment = new DevExpress.XtraEditors.TextEdit();
            this.cbIfAttachment = new DevExpress.XtraEditors.CheckEdit();
            this.btnIfSubject = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxIfSubject = new DevExpress.XtraEditors.TextEdit();
            this.cbIfSubject = new DevExpress.XtraEditors.CheckEdit();
            this.btnIfFrom = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxIfFrom = new DevExpress.XtraEditors.TextEdit();
            this.btnIfAccount = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxIfAccount = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbIfFrom = new DevExpress.XtraEditors.CheckEdit();
            this.cbIfAccount = new DevExpress.XtraEditors.CheckEdit();
            this.tabExceptConditions = new DevExpress.XtraTab.XtraTabPage();
            this.cbExceptTO = new DevExpress.XtraEditors.CheckEdit();
            this.btnExceptCC = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxExceptCC = new DevExpress.XtraEditors.TextEdit();
            this.cbExceptCC = new DevExpress.XtraEditors.CheckEdit();
            this.btnExceptTO = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxExceptTO = new DevExpress.XtraEditors.TextEdit();
            this.btnExceptAttachment = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxExceptAttachment = new DevExpress.XtraEditors.TextEdit();
            this.cbExceptAttachment = new DevExpress.XtraEditors.CheckEdit();
            this.btnExceptSubject = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxExceptSubject = new DevExpress.XtraEditors.TextEdit();
            this.cbExceptSubject = new DevExpress.XtraEditors.CheckEdit();
            this.btnExceptFrom = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxExceptFrom = new DevExpress.XtraEditors.TextEdit();
            this.btnExceptAccount = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxExceptAccount = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cbExceptFrom = new DevExpress.XtraEditors.CheckEdit();
            this.cbExceptAccount = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSelectRecipients = new DevExpress.XtraEditors.SimpleButton();
            this.memoRecipients = new DevExpress.XtraEditors.MemoEdit();
            this.rbApplyMatched = new DevExpress.XtraEditors.CheckEdit();
            this.rbApplyAll = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textBoxRuleName = new DevExpress.XtraEditors.TextEdit();
            this.lblAddText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcConditionsExceptions)).BeginInit();
            this.tcConditionsExceptions.SuspendLayout();
            this.tabIncludeConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfTO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfCC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfCC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfTO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfAttachment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfAttachment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfAccount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfAccount.Properties)).BeginInit();
            this.tabExceptConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptTO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptCC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptCC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptTO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptAttachment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptAttachment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptAccount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptAccount.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoRecipients.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbApplyMatched.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbApplyAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRuleName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTemplate
            // 
            // 
            // ButtomPanel
            // 
            this.dialogTemplate.ButtomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dialogTemplate.ButtomPanel.BackColor = System.Drawing.Color.Transparent;
            this.dialogTemplate.ButtomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.ButtomPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.ButtomPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this.dialogTemplate.ButtomPanel.Name = "BPanel";
            this.dialogTemplate.ButtomPanel.Size = new System.Drawing.Size(312, 32);
            this.dialogTemplate.ButtomPanel.TabIndex = 6;
            this.dialogTemplate.ButtomPanel.TabStop = true;
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // dialogTemplate.InnerPanel
            // 
            this.dialogTemplate.InnerPanel.AutoSize = true;
            this.dialogTemplate.InnerPanel.Controls.Add(this.tcConditionsExceptions);
            this.dialogTemplate.InnerPanel.Controls.Add(this.panel1);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate.InnerPanel.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.dialogTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Padding = new System.Windows.Forms.Padding(4);
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(440, 440);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dialogTemplate.MinimumSize = new System.Drawing.Size(220, 180);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.Size = new System.Drawing.Size(452, 478);
            this.dialogTemplate.TabIndex = 0;
            this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
            // 
            // tcConditionsExceptions
            // 
            this.tcConditionsExceptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcConditionsExceptions.Enabled = false;
            this.tcConditionsExceptions.Location = new System.Drawing.Point(4, 168);
            this.tcConditionsExceptions.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.tcConditionsExceptions.Name = "tcConditionsExceptions";
            this.tcConditionsExceptions.Padding = new System.Windows.Forms.Padding(3);
            this.tcConditionsExceptions.SelectedTabPage = this.tabIncludeConditions;
            this.tcConditionsExceptions.Size = new System.Drawing.Size(432, 268);
            this.tcConditionsExceptions.TabIndex = 1;
            this.tcConditionsExceptions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabIncludeConditions,
            this.tabExceptConditions});
            // 
            // tabIncludeConditions
            // 
            this.tabIncludeConditions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tabIncludeConditions.Controls.Add(this.cbIfTO);
            this.tabIncludeConditions.Controls.Add(this.btnIfCC);
            this.tabIncludeConditions.Controls.Add(this.textBoxIfCC);
            this.tabIncludeConditions.Controls.Add(this.cbIfCC);
            this.tabIncludeConditions.Controls.Add(this.btnIfTO);
            this.tabIncludeConditions.Controls.Add(this.textBoxIfTO);
            this.tabIncludeConditions.Controls.Add(this.btnIfAttachment);
            this.tabIncludeConditions.Controls.Add(this.textBoxIfAttachment);
            this.tabIncludeConditions.Controls.Add(this.cbIfAttachment);
            this.tabIncludeConditions.Controls.Add(this.btnIfSubject);
            this.tabIncludeConditions.Controls.Add(this.textBoxIfSubject);
            this.tabIncludeConditions.Controls.Add(this.cbIfSubject);
            this.tabIncludeConditions.Controls.Add(this.btnIfFrom);
            this.tabIncludeConditions.Controls.Add(this.textBoxIfFrom);
            this.tabIncludeConditions.Controls.Add(this.btnIfAccount);
            this.tabIncludeConditions.Controls.Add(this.textBoxIfAccount);
            this.tabIncludeConditions.Controls.Add(this.labelControl2);
            this.tabIncludeConditions.Controls.Add(this.cbIfFrom);
            this.tabIncludeConditions.Controls.Add(this.cbIfAccount);
            this.tabIncludeConditions.Name = "tabIncludeConditions";
            this.tabIncludeConditions.Size = new System.Drawing.Size(423, 238);
            this.tabIncludeConditions.Text = "Conditions";
            // 
            // cbIfTO
            // 
            this.cbIfTO.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbIfTO.AutoSizeInLayoutControl = true;
            this.cbIfTO.Location = new System.Drawing.Point(7, 177);
            this.cbIfTO.Name = "cbIfTO";
            this.cbIfTO.Properties.Caption = "\"To:\" address contains:";
            this.cbIfTO.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbIfTO.Size = new System.Drawing.Size(183, 18);
            this.cbIfTO.TabIndex = 13;
            this.cbIfTO.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnIfCC
            // 
            this.btnIfCC.AllowFocus = false;
            this.btnIfCC.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnIfCC.Enabled = false;
            this.btnIfCC.Location = new System.Drawing.Point(395, 209);
            this.btnIfCC.Name = "btnIfCC";
            this.btnIfCC.Size = new System.Drawing.Size(22, 22);
            this.btnIfCC.TabIndex = 18;
            this.btnIfCC.Text = "...";
            this.btnIfCC.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxIfCC
            // 
            this.textBoxIfCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIfCC.Enabled = false;
            this.textBoxIfCC.Location = new System.Drawing.Point(196, 211);
            this.textBoxIfCC.Name = "textBoxIfCC";
            this.textBoxIfCC.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxIfCC.Properties.ReadOnly = true;
            this.textBoxIfCC.Size = new System.Drawing.Size(187, 20);
            this.textBoxIfCC.TabIndex = 17;
            // 
            // cbIfCC
            // 
            this.cbIfCC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbIfCC.AutoSizeInLayoutControl = true;
            this.cbIfCC.Location = new System.Drawing.Point(7, 212);
            this.cbIfCC.Name = "cbIfCC";
            this.cbIfCC.Properties.Caption = "\"CC:\" address contains:";
            this.cbIfCC.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbIfCC.Size = new System.Drawing.Size(183, 18);
            this.cbIfCC.TabIndex = 16;
            this.cbIfCC.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnIfTO
            // 
            this.btnIfTO.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnIfTO.Enabled = false;
            this.btnIfTO.Location = new System.Drawing.Point(395, 174);
            this.btnIfTO.Name = "btnIfTO";
            this.btnIfTO.Size = new System.Drawing.Size(22, 22);
            this.btnIfTO.TabIndex = 15;
            this.btnIfTO.Text = "...";
            this.btnIfTO.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxIfTO
            // 
            this.textBoxIfTO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIfTO.Enabled = false;
            this.textBoxIfTO.Location = new System.Drawing.Point(196, 176);
            this.textBoxIfTO.Name = "textBoxIfTO";
            this.textBoxIfTO.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxIfTO.Properties.ReadOnly = true;
            this.textBoxIfTO.Size = new System.Drawing.Size(187, 20);
            this.textBoxIfTO.TabIndex = 14;
            // 
            // btnIfAttachment
            // 
            this.btnIfAttachment.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnIfAttachment.Enabled = false;
            this.btnIfAttachment.Location = new System.Drawing.Point(395, 139);
            this.btnIfAttachment.Name = "btnIfAttachment";
            this.btnIfAttachment.Size = new System.Drawing.Size(22, 22);
            this.btnIfAttachment.TabIndex = 12;
            this.btnIfAttachment.Text = "...";
            this.btnIfAttachment.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxIfAttachment
            // 
            this.textBoxIfAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIfAttachment.Enabled = false;
            this.textBoxIfAttachment.Location = new System.Drawing.Point(196, 141);
            this.textBoxIfAttachment.Name = "textBoxIfAttachment";
            this.textBoxIfAttachment.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxIfAttachment.Properties.ReadOnly = true;
            this.textBoxIfAttachment.Size = new System.Drawing.Size(187, 20);
            this.textBoxIfAttachment.TabIndex = 11;
            // 
            // cbIfAttachment
            // 
            this.cbIfAttachment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbIfAttachment.AutoSizeInLayoutControl = true;
            this.cbIfAttachment.Location = new System.Drawing.Point(7, 142);
            this.cbIfAttachment.Name = "cbIfAttachment";
            this.cbIfAttachment.Properties.Caption = "Attachment name contains:";
            this.cbIfAttachment.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbIfAttachment.Size = new System.Drawing.Size(183, 18);
            this.cbIfAttachment.TabIndex = 10;
            this.cbIfAttachment.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnIfSubject
            // 
            this.btnIfSubject.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnIfSubject.Enabled = false;
            this.btnIfSubject.Location = new System.Drawing.Point(395, 104);
            this.btnIfSubject.Name = "btnIfSubject";
            this.btnIfSubject.Size = new System.Drawing.Size(22, 22);
            this.btnIfSubject.TabIndex = 9;
            this.btnIfSubject.Text = "...";
            this.btnIfSubject.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxIfSubject
            // 
            this.textBoxIfSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIfSubject.Enabled = false;
            this.textBoxIfSubject.Location = new System.Drawing.Point(196, 106);
            this.textBoxIfSubject.Name = "textBoxIfSubject";
            this.textBoxIfSubject.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxIfSubject.Properties.ReadOnly = true;
            this.textBoxIfSubject.Size = new System.Drawing.Size(187, 20);
            this.textBoxIfSubject.TabIndex = 8;
            // 
            // cbIfSubject
            // 
            this.cbIfSubject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbIfSubject.AutoSizeInLayoutControl = true;
            this.cbIfSubject.Location = new System.Drawing.Point(7, 107);
            this.cbIfSubject.Name = "cbIfSubject";
            this.cbIfSubject.Properties.Caption = "Subject contains:";
            this.cbIfSubject.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbIfSubject.Size = new System.Drawing.Size(183, 18);
            this.cbIfSubject.TabIndex = 7;
            this.cbIfSubject.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnIfFrom
            // 
            this.btnIfFrom.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnIfFrom.Enabled = false;
            this.btnIfFrom.Location = new System.Drawing.Point(395, 69);
            this.btnIfFrom.Name = "btnIfFrom";
            this.btnIfFrom.Size = new System.Drawing.Size(22, 22);
            this.btnIfFrom.TabIndex = 6;
            this.btnIfFrom.Text = "...";
            this.btnIfFrom.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxIfFrom
            // 
            this.textBoxIfFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIfFrom.Enabled = false;
            this.textBoxIfFrom.Location = new System.Drawing.Point(196, 71);
            this.textBoxIfFrom.Name = "textBoxIfFrom";
            this.textBoxIfFrom.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxIfFrom.Properties.ReadOnly = true;
            this.textBoxIfFrom.Size = new System.Drawing.Size(187, 20);
            this.textBoxIfFrom.TabIndex = 5;
            // 
            // btnIfAccount
            // 
            this.btnIfAccount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnIfAccount.Enabled = false;
            this.btnIfAccount.Location = new System.Drawing.Point(395, 34);
            this.btnIfAccount.Name = "btnIfAccount";
            this.btnIfAccount.Size = new System.Drawing.Size(22, 22);
            this.btnIfAccount.TabIndex = 3;
            this.btnIfAccount.Text = "...";
            this.btnIfAccount.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxIfAccount
            // 
            this.textBoxIfAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIfAccount.Enabled = false;
            this.textBoxIfAccount.Location = new System.Drawing.Point(196, 36);
            this.textBoxIfAccount.Name = "textBoxIfAccount";
            this.textBoxIfAccount.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxIfAccount.Properties.ReadOnly = true;
            this.textBoxIfAccount.Size = new System.Drawing.Size(187, 20);
            this.textBoxIfAccount.TabIndex = 2;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Location = new System.Drawing.Point(7, 10);
            this.labelControl2.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(272, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Apply the rule when ALL checked conditions are matched";
            // 
            // cbIfFrom
            // 
            this.cbIfFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbIfFrom.AutoSizeInLayoutControl = true;
            this.cbIfFrom.Location = new System.Drawing.Point(7, 66);
            this.cbIfFrom.Name = "cbIfFrom";
            this.cbIfFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.cbIfFrom.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbIfFrom.Properties.Caption = "\"Sent On Behalf Of\" address contains:";
            this.cbIfFrom.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbIfFrom.Size = new System.Drawing.Size(183, 31);
            this.cbIfFrom.TabIndex = 4;
            this.cbIfFrom.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // cbIfAccount
            // 
            this.cbIfAccount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbIfAccount.Location = new System.Drawing.Point(7, 37);
            this.cbIfAccount.Name = "cbIfAccount";
            this.cbIfAccount.Properties.Appearance.Options.UseTextOptions = true;
            this.cbIfAccount.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbIfAccount.Properties.Caption = "Account is:";
            this.cbIfAccount.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbIfAccount.Size = new System.Drawing.Size(183, 18);
            this.cbIfAccount.TabIndex = 1;
            this.cbIfAccount.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // tabExceptConditions
            // 
            this.tabExceptConditions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tabExceptConditions.Controls.Add(this.cbExceptTO);
            this.tabExceptConditions.Controls.Add(this.btnExceptCC);
            this.tabExceptConditions.Controls.Add(this.textBoxExceptCC);
            this.tabExceptConditions.Controls.Add(this.cbExceptCC);
            this.tabExceptConditions.Controls.Add(this.btnExceptTO);
            this.tabExceptConditions.Controls.Add(this.textBoxExceptTO);
            this.tabExceptConditions.Controls.Add(this.btnExceptAttachment);
            this.tabExceptConditions.Controls.Add(this.textBoxExceptAttachment);
            this.tabExceptConditions.Controls.Add(this.cbExceptAttachment);
            this.tabExceptConditions.Controls.Add(this.btnExceptSubject);
            this.tabExceptConditions.Controls.Add(this.textBoxExceptSubject);
            this.tabExceptConditions.Controls.Add(this.cbExceptSubject);
            this.tabExceptConditions.Controls.Add(this.btnExceptFrom);
            this.tabExceptConditions.Controls.Add(this.textBoxExceptFrom);
            this.tabExceptConditions.Controls.Add(this.btnExceptAccount);
            this.tabExceptConditions.Controls.Add(this.textBoxExceptAccount);
            this.tabExceptConditions.Controls.Add(this.labelControl3);
            this.tabExceptConditions.Controls.Add(this.cbExceptFrom);
            this.tabExceptConditions.Controls.Add(this.cbExceptAccount);
            this.tabExceptConditions.Name = "tabExceptConditions";
            this.tabExceptConditions.Size = new System.Drawing.Size(423, 238);
            this.tabExceptConditions.Text = "Exceptions";
            // 
            // cbExceptTO
            // 
            this.cbExceptTO.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExceptTO.AutoSizeInLayoutControl = true;
            this.cbExceptTO.Location = new System.Drawing.Point(7, 177);
            this.cbExceptTO.Name = "cbExceptTO";
            this.cbExceptTO.Properties.Caption = "\"To:\" address contains:";
            this.cbExceptTO.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbExceptTO.Size = new System.Drawing.Size(183, 18);
            this.cbExceptTO.TabIndex = 55;
            this.cbExceptTO.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnExceptCC
            // 
            this.btnExceptCC.AllowFocus = false;
            this.btnExceptCC.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExceptCC.Enabled = false;
            this.btnExceptCC.Location = new System.Drawing.Point(395, 209);
            this.btnExceptCC.Name = "btnExceptCC";
            this.btnExceptCC.Size = new System.Drawing.Size(22, 22);
            this.btnExceptCC.TabIndex = 60;
            this.btnExceptCC.Text = "...";
            this.btnExceptCC.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxExceptCC
            // 
            this.textBoxExceptCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptCC.Enabled = false;
            this.textBoxExceptCC.Location = new System.Drawing.Point(196, 211);
            this.textBoxExceptCC.Name = "textBoxExceptCC";
            this.textBoxExceptCC.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxExceptCC.Properties.ReadOnly = true;
            this.textBoxExceptCC.Size = new System.Drawing.Size(187, 20);
            this.textBoxExceptCC.TabIndex = 59;
            // 
            // cbExceptCC
            // 
            this.cbExceptCC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExceptCC.AutoSizeInLayoutControl = true;
            this.cbExceptCC.Location = new System.Drawing.Point(7, 212);
            this.cbExceptCC.Name = "cbExceptCC";
            this.cbExceptCC.Properties.Caption = "\"CC:\" address contains:";
            this.cbExceptCC.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbExceptCC.Size = new System.Drawing.Size(183, 18);
            this.cbExceptCC.TabIndex = 58;
            this.cbExceptCC.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnExceptTO
            // 
            this.btnExceptTO.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExceptTO.Enabled = false;
            this.btnExceptTO.Location = new System.Drawing.Point(395, 174);
            this.btnExceptTO.Name = "btnExceptTO";
            this.btnExceptTO.Size = new System.Drawing.Size(22, 22);
            this.btnExceptTO.TabIndex = 57;
            this.btnExceptTO.Text = "...";
            this.btnExceptTO.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxExceptTO
            // 
            this.textBoxExceptTO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptTO.Enabled = false;
            this.textBoxExceptTO.Location = new System.Drawing.Point(196, 176);
            this.textBoxExceptTO.Name = "textBoxExceptTO";
            this.textBoxExceptTO.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxExceptTO.Properties.ReadOnly = true;
            this.textBoxExceptTO.Size = new System.Drawing.Size(187, 20);
            this.textBoxExceptTO.TabIndex = 56;
            // 
            // btnExceptAttachment
            // 
            this.btnExceptAttachment.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExceptAttachment.Enabled = false;
            this.btnExceptAttachment.Location = new System.Drawing.Point(395, 139);
            this.btnExceptAttachment.Name = "btnExceptAttachment";
            this.btnExceptAttachment.Size = new System.Drawing.Size(22, 22);
            this.btnExceptAttachment.TabIndex = 54;
            this.btnExceptAttachment.Text = "...";
            this.btnExceptAttachment.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxExceptAttachment
            // 
            this.textBoxExceptAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptAttachment.Enabled = false;
            this.textBoxExceptAttachment.Location = new System.Drawing.Point(196, 141);
            this.textBoxExceptAttachment.Name = "textBoxExceptAttachment";
            this.textBoxExceptAttachment.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxExceptAttachment.Properties.ReadOnly = true;
            this.textBoxExceptAttachment.Size = new System.Drawing.Size(187, 20);
            this.textBoxExceptAttachment.TabIndex = 53;
            // 
            // cbExceptAttachment
            // 
            this.cbExceptAttachment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExceptAttachment.AutoSizeInLayoutControl = true;
            this.cbExceptAttachment.Location = new System.Drawing.Point(7, 142);
            this.cbExceptAttachment.Name = "cbExceptAttachment";
            this.cbExceptAttachment.Properties.Caption = "Attachment name contains:";
            this.cbExceptAttachment.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbExceptAttachment.Size = new System.Drawing.Size(183, 18);
            this.cbExceptAttachment.TabIndex = 52;
            this.cbExceptAttachment.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnExceptSubject
            // 
            this.btnExceptSubject.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExceptSubject.Enabled = false;
            this.btnExceptSubject.Location = new System.Drawing.Point(395, 104);
            this.btnExceptSubject.Name = "btnExceptSubject";
            this.btnExceptSubject.Size = new System.Drawing.Size(22, 22);
            this.btnExceptSubject.TabIndex = 51;
            this.btnExceptSubject.Text = "...";
            this.btnExceptSubject.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxExceptSubject
            // 
            this.textBoxExceptSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptSubject.Enabled = false;
            this.textBoxExceptSubject.Location = new System.Drawing.Point(196, 106);
            this.textBoxExceptSubject.Name = "textBoxExceptSubject";
            this.textBoxExceptSubject.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxExceptSubject.Properties.ReadOnly = true;
            this.textBoxExceptSubject.Size = new System.Drawing.Size(187, 20);
            this.textBoxExceptSubject.TabIndex = 50;
            // 
            // cbExceptSubject
            // 
            this.cbExceptSubject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExceptSubject.AutoSizeInLayoutControl = true;
            this.cbExceptSubject.Location = new System.Drawing.Point(7, 107);
            this.cbExceptSubject.Name = "cbExceptSubject";
            this.cbExceptSubject.Properties.Caption = "Subject contains:";
            this.cbExceptSubject.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbExceptSubject.Size = new System.Drawing.Size(183, 18);
            this.cbExceptSubject.TabIndex = 49;
            this.cbExceptSubject.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // btnExceptFrom
            // 
            this.btnExceptFrom.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExceptFrom.Enabled = false;
            this.btnExceptFrom.Location = new System.Drawing.Point(395, 69);
            this.btnExceptFrom.Name = "btnExceptFrom";
            this.btnExceptFrom.Size = new System.Drawing.Size(22, 22);
            this.btnExceptFrom.TabIndex = 48;
            this.btnExceptFrom.Text = "...";
            this.btnExceptFrom.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxExceptFrom
            // 
            this.textBoxExceptFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptFrom.Enabled = false;
            this.textBoxExceptFrom.Location = new System.Drawing.Point(196, 71);
            this.textBoxExceptFrom.Name = "textBoxExceptFrom";
            this.textBoxExceptFrom.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxExceptFrom.Properties.ReadOnly = true;
            this.textBoxExceptFrom.Size = new System.Drawing.Size(187, 20);
            this.textBoxExceptFrom.TabIndex = 47;
            // 
            // btnExceptAccount
            // 
            this.btnExceptAccount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExceptAccount.Enabled = false;
            this.btnExceptAccount.Location = new System.Drawing.Point(395, 34);
            this.btnExceptAccount.Name = "btnExceptAccount";
            this.btnExceptAccount.Size = new System.Drawing.Size(22, 22);
            this.btnExceptAccount.TabIndex = 45;
            this.btnExceptAccount.Text = "...";
            this.btnExceptAccount.Click += new System.EventHandler(this.ConditionEditorButton_Click);
            // 
            // textBoxExceptAccount
            // 
            this.textBoxExceptAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptAccount.Enabled = false;
            this.textBoxExceptAccount.Location = new System.Drawing.Point(196, 36);
            this.textBoxExceptAccount.Name = "textBoxExceptAccount";
            this.textBoxExceptAccount.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxExceptAccount.Properties.ReadOnly = true;
            this.textBoxExceptAccount.Size = new System.Drawing.Size(187, 20);
            this.textBoxExceptAccount.TabIndex = 44;
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl3.Location = new System.Drawing.Point(7, 10);
            this.labelControl3.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(318, 13);
            this.labelControl3.TabIndex = 42;
            this.labelControl3.Text = "Do not appply the rule if ANY of the checked conditions is matched";
            // 
            // cbExceptFrom
            // 
            this.cbExceptFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExceptFrom.AutoSizeInLayoutControl = true;
            this.cbExceptFrom.Location = new System.Drawing.Point(7, 66);
            this.cbExceptFrom.Name = "cbExceptFrom";
            this.cbExceptFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.cbExceptFrom.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbExceptFrom.Properties.Caption = "\"Sent On Behalf Of\" address contains:";
            this.cbExceptFrom.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbExceptFrom.Size = new System.Drawing.Size(183, 31);
            this.cbExceptFrom.TabIndex = 46;
            this.cbExceptFrom.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // cbExceptAccount
            // 
            this.cbExceptAccount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExceptAccount.AutoSizeInLayoutControl = true;
            this.cbExceptAccount.Location = new System.Drawing.Point(7, 37);
            this.cbExceptAccount.Name = "cbExceptAccount";
            this.cbExceptAccount.Properties.Caption = "Account is:";
            this.cbExceptAccount.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.cbExceptAccount.Size = new System.Drawing.Size(183, 18);
            this.cbExceptAccount.TabIndex = 43;
            this.cbExceptAccount.CheckedChanged += new System.EventHandler(this.ConditionCheckbox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSelectRecipients);
            this.panel1.Controls.Add(this.memoRecipients);
            this.panel1.Controls.Add(this.rbApplyMatched);
            this.panel1.Controls.Add(this.rbApplyAll);
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Controls.Add(this.textBoxRuleName);
            this.panel1.Controls.Add(this.lblAddText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(432, 164);
            this.panel1.TabIndex = 33;
            // 
            // btnSelectRecipients
            // 
            this.btnSelectRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectRecipients.Location = new System.Drawing.Point(325, 110);
            this.btnSelectRecipients.Name = "btnSelectRecipients";
            this.btnSelectRecipients.Size = new System.Drawing.Size(105, 26);
            this.btnSelectRecipients.TabIndex = 6;
            this.btnSelectRecipients.Text = "Select recipients...";
            this.btnSelectRecipients.Click += new System.EventHandler(this.btnSelectRecipients_Click);
            // 
            // memoRecipients
            // 
            this.memoRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.memoRecipients.EditValue = "CC:\r\nBCC:";
            this.memoRecipients.Location = new System.Drawing.Point(2, 65);
            this.memoRecipients.Name = "memoRecipients";
            this.memoRecipients.Properties.LinesCount = 2;
            this.memoRecipients.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.memoRecipients.Properties.ReadOnly = true;
            this.memoRecipients.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoRecipients.Properties.WordWrap = false;
            this.memoRecipients.Size = new System.Drawing.Size(428, 35);
            this.memoRecipients.TabIndex = 3;
            // 
            // rbApplyMatched
            // 
            this.rbApplyMatched.Location = new System.Drawing.Point(2, 131);
            this.rbApplyMatched.Name = "rbApplyMatched";
            this.rbApplyMatched.Properties.AutoWidth = true;
            this.rbApplyMatched.Properties.Caption = "Apply the rule only if the message meets certain conditions";
            this.rbApplyMatched.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbApplyMatched.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.rbApplyMatched.Properties.RadioGroupIndex = 1;
            this.rbApplyMatched.Size = new System.Drawing.Size(302, 18);
            this.rbApplyMatched.TabIndex = 5;
            this.rbApplyMatched.TabStop = false;
            this.rbApplyMatched.CheckedChanged += new System.EventHandler(this.rbApplyAll_CheckedChanged);
            // 
            // rbApplyAll
            // 
            this.rbApplyAll.EditValue = true;
            this.rbApplyAll.Location = new System.Drawing.Point(2, 110);
            this.rbApplyAll.Name = "rbApplyAll";
            this.rbApplyAll.Properties.AutoWidth = true;
            this.rbApplyAll.Properties.Caption = "Apply the rule for all outgoing e-mail messages in all profiles";
            this.rbApplyAll.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbApplyAll.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.rbApplyAll.Properties.RadioGroupIndex = 1;
            this.rbApplyAll.Size = new System.Drawing.Size(305, 18);
            this.rbApplyAll.TabIndex = 4;
            this.rbApplyAll.CheckedChanged += new System.EventHandler(this.rbApplyAll_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(2, 48);
            this.labelControl1.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(229, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Send CC and/or BCC to the following recipients:";
            // 
            // textBoxRuleName
            // 
            this.textBoxRuleName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRuleName.Location = new System.Drawing.Point(2, 20);
            this.textBoxRuleName.Name = "textBoxRuleName";
            this.textBoxRuleName.Properties.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.textBoxRuleName.Size = new System.Drawing.Size(428, 20);
            this.textBoxRuleName.TabIndex = 1;
            // 
            // lblAddText
            // 
            this.lblAddText.Location = new System.Drawing.Point(2, 3);
            this.lblAddText.LookAndFeel.SkinName = "Ablebits_Blue1";
            this.lblAddText.Name = "lblAddText";
            this.lblAddText.Size = new System.Drawing.Size(54, 13);
            this.lblAddText.TabIndex = 0;
            this.lblAddText.Text = "Rule name:";
            // 
            // frmRuleProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(452, 478);
            this.Controls.Add(this.dialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRuleProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rule Settings";
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.ResumeLayout(false);
            this.dialogTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcConditionsExceptions)).EndInit();
            this.tcConditionsExceptions.ResumeLayout(false);
            this.tabIncludeConditions.ResumeLayout(false);
            this.tabIncludeConditions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfTO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfCC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfCC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfTO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfAttachment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfAttachment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIfAccount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIfAccount.Properties)).EndInit();
            this.tabExceptConditions.ResumeLayout(false);
            this.tabExceptConditions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptTO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptCC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptCC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptTO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptAttachment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptAttachment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxExceptAccount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExceptAccount.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoRecipients.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbApplyMatched.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbApplyAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRuleName.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns true only when DialogResult becomes OK, which the OK handler sets after
        /// validation and assignment; a cancelled dialog returns false and leaves InOutRule
        /// unchanged.
        /// </summary>
        public static bool Execute(Rule InOutRule)
        {
            frmRuleProperty frm = new frmRuleProperty(InOutRule);
            try
            {
                return (frm.ShowDialog() == DialogResult.OK);
            }
            finally
            {
                frm = null;
            }
        }

        private frmRuleProperty(Rule InOutRule)
        {
            this.InOutRule = InOutRule;

            // Registered before InitializeComponent, whose controls name a skin by SkinName.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
            
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.dialogTemplate.btnOk.Text = "OK";
            // With DialogResult.None, clicking OK does not close the form by itself;
            // dialogTemplate_AdxOkClick decides whether to close.
            this.dialogTemplate.btnOk.DialogResult = DialogResult.None;

            this.dialogTemplate.btnCancel.Text = "Cancel";
            this.dialogTemplate.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.dialogTemplate.btnOk;
            this.CancelButton = this.dialogTemplate.btnCancel;

            AdjustControls();

            this.currentModule = ADXAddinModule.CurrentInstance as AddinModule;
            this.lstRecipient = new List<adxRecipient>();
            this.addressBookInForm = new adxAddressBook();

            this.currentModule = ADXAddinModule.CurrentInstance as AddinModule;
            // _rule must exist before CreateConditionControlsGroupList and RefreshControls, which
            // both read its lists.
            this._rule = new Rule(this.InOutRule);
            this.ctrlGroups = CreateConditionControlsGroupList();

            RefreshControls();
        }

        /// <summary>
        /// Stretches the rule-name box and memo to the panel width minus 4 and right-aligns the
        /// recipients button with a 2 px margin. For example, a 432-wide panel gives 428-wide boxes
        /// and puts the 105-wide button at x = 325.
        /// </summary>
        private void AdjustControls()
        {
            Graphics gr = CreateGraphics();
            int new_width, new_height, new_x, new_y;

            new_width = panel1.Size.Width - 4;
            new_height = memoRecipients.Size.Height;
            memoRecipients.Size = new Size(new_width, new_height);
            textBoxRuleName.Size = new Size(new_width, textBoxRuleName.Size.Height);
            memoRecipients.Refresh();

            new_y = btnSelectRecipients.Location.Y;
            new_x = panel1.Size.Width - btnSelectRecipients.Size.Width - 2;
            btnSelectRecipients.Location = new Point(new_x, new_y);
            btnSelectRecipients.Refresh();

            //high DPI mode
            if (gr.DpiY > 120f)
            {
                memoRecipients.Properties.ScrollBars = ScrollBars.Both;
            }
        }

        /// <summary>
        /// Joins the recipients with "; " for the memo display.
        /// </summary>
        private static string GetDelimitedAddresses(List<adxRecipient> Addresses)
        {
            return ListUtils.ToDelimitedText(
                Addresses,
                "; ");
        }

        /// <summary>
        /// Rebuilds the combined list from the rule, with CC entries first and then BCC entries.
        /// </summary>
        private void FillRecipientListForAddressBookDialog(Rule tmpRule)
        {
            lstRecipient.Clear();
            lstRecipient.AddRange(tmpRule.AddressCC);
            lstRecipient.AddRange(tmpRule.AddressBCC);
        }

        /// <summary>
        /// Writes the state and caption into _rule, then empties the list of every unchecked row,
        /// and of every row when the state is rsAll. Because DataValues are _rule's own lists, this
        /// changes _rule directly before it is copied into outRule.
        /// </summary>
        private void AssignOutputRule(Rule outRule)
        {
            _rule.State = rbApplyAll.Checked ? RuleStateValues.rsAll : RuleStateValues.rsMatched;
            _rule.Caption = textBoxRuleName.Text;
            
            foreach (frmRuleProperty.ConditionControlsGroup Group in ctrlGroups)
            {
                if (!Group.Checkbox.Checked || _rule.State == RuleStateValues.rsAll)
                {
                    (Group.DataValues as System.Collections.IList).Clear();
                }
            }
            
            outRule.Assign(_rule);
        }

        /// <summary>
        /// Checks run in this order and the first failure throws: rule name, then recipients, then
        /// the condition rows (only in matched mode). Nothing is written back until all checks
        /// pass.
        /// </summary>
        private void ValidateData()
        {
            if (string.IsNullOrEmpty(textBoxRuleName.Text))
            {
                throw new RuleValidationException(
                    "The \"Rule name\" field is empty!", textBoxRuleName);
            }
            
            if (_rule.AddressBCC.Count == 0 && _rule.AddressCC.Count == 0)
            {
                throw new RuleValidationException(
                    "The recipients lists are empty! \n Please add at least one recipient address.", btnSelectRecipients);
            }
            
            if (rbApplyMatched.Checked)
            {
                ctrlGroups.Validate();
            }
        }

        /// <summary>
        /// Returns the existing list if one was already built. Otherwise it creates twelve groups,
        /// six per tab, each tying a row's controls to the matching list in _rule. ListName is the
        /// text handed to the value editor dialog.
        /// </summary>
        private ConditionControlsGroupList CreateConditionControlsGroupList()
        {
            if (ctrlGroups != null)
            {
                return ctrlGroups;
            }

            return new ConditionControlsGroupList()
            {
                { RuleConditionType.IfSubject, "the subject", this._rule.IfSubject, this.btnIfSubject, this.textBoxIfSubject, this.cbIfSubject},
                { RuleConditionType.IfAttachmentName, "the attachment name", this._rule.IfAttachment, this.btnIfAttachment, this.textBoxIfAttachment, this.cbIfAttachment},
                { RuleConditionType.IfTo, "\"To:\" address", this._rule.IfTo, this.btnIfTO, this.textBoxIfTO, this.cbIfTO},
                { RuleConditionType.IfCc, "\"CC:\" address", this._rule.IfCC, this.btnIfCC, this.textBoxIfCC, this.cbIfCC},
                { RuleConditionType.IfFrom, "\"Sent On Behalf Of\" address", this._rule.IfFrom, this.btnIfFrom, this.textBoxIfFrom, this.cbIfFrom},
                { RuleConditionType.IfAccount, "accounts", this._rule.IfAccounts, this.btnIfAccount, this.textBoxIfAccount, this.cbIfAccount},
                { RuleConditionType.ExceptSubject, "the subject", this._rule.ExceptSubject, this.btnExceptSubject, this.textBoxExceptSubject, this.cbExceptSubject},
                { RuleConditionType.ExceptAttachmentName, "the attachment name", this._rule.ExceptAttachment, this.btnExceptAttachment, this.textBoxExceptAttachment, this.cbExceptAttachment},
                { RuleConditionType.ExceptTo, "\"To:\" address", this._rule.ExceptTo, this.btnExceptTO, this.textBoxExceptTO, this.cbExceptTO},
                { RuleConditionType.ExceptCc, "\"CC:\" address", this._rule.ExceptCC, this.btnExceptCC, this.textBoxExceptCC, this.cbExceptCC},
                { RuleConditionType.ExceptFrom, "\"Sent On Behalf Of\" address", this._rule.ExceptFrom, this.btnExceptFrom, this.textBoxExceptFrom, this.cbExceptFrom},
                { RuleConditionType.ExceptAccount, "accounts", this._rule.ExceptAccounts, this.btnExceptAccount, this.textBoxExceptAccount, this.cbExceptAccount},
            };
        }

        private void ShowValuesEditor(Control sender)
        {
            // Controls without a group in Tag yield null and are ignored.
            ConditionControlsGroup Group = sender.Tag as ConditionControlsGroup;
            
            if (Group == null)
            {
                return;
            }

            // ConditionAddressList is tested before ValueList, so it gets the address editor even
            // if it would also match a later test.
            if (Group.DataValues is Rule.ConditionAddressList)
            {
                Rule.ConditionAddressList Values = Group.DataValues as Rule.ConditionAddressList;
                
                // The same list is passed as source and destination, so the edit lands in _rule;
                // the text box is refreshed only when the dialog reports true.
                if (AddressListEditDialog.Execute(Group.ListName, Values, Values, false))
                {
                    Group.EditorBox.Text = Group.GetValueAsText();
                }
            }
            else if (Group.DataValues is ValueList)
            {
                ValueList Values = Group.DataValues as ValueList;
                
                if (ListEditDialog.Execute(Group.ListName, Values, Values, false))
                {
                    Group.EditorBox.Text = Group.GetValueAsText();
                }
            }
            else if (Group.DataValues is List<MailAccount>)
            {
                MailAccounts Accounts = Group.DataValues as MailAccounts;
                
                if (SelectAccountsDialog.Execute(Accounts))
                {
                    Group.EditorBox.Text = Group.GetValueAsText();
                }
            }
        }
        
        /// <summary>
        /// Enables or disables the row's box and button to match the checkbox; a checkbox with no
        /// group in Tag is ignored.
        /// </summary>
        private void UpdateGroupControlsEnabledState(CheckEdit checkBox)
        {
            ConditionControlsGroup Group = checkBox.Tag as ConditionControlsGroup;
            
            if (Group != null)
            {
                Group.EditorBox.Enabled = checkBox.Checked;
                Group.EditorButton.Enabled = checkBox.Checked;
            }
        }

        private void ConditionEditorButton_Click(object sender, EventArgs e)
        {
            ShowValuesEditor(sender as Control);
        }

        private void ConditionCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGroupControlsEnabledState(sender as CheckEdit);
        }
        
        private void btnSelectRecipients_Click(object sender, EventArgs e)
        {
            bool selected;

            // The current combined list is the preselection; selected is true only when the user
            // confirms.
            addressBookInForm.ShowRecipientsDailog(lstRecipient, "Select Names", adxAddressBook.CcBccCaptions, out selected);
            if (selected)
            {
                lstRecipient.Clear();
                // Rebuilds the list from the confirmed selection and skips any entry that
                // MatchByAddressAndType pairs with one already kept, so duplicates are added only
                // once.
                foreach (adxRecipient selectedRecipient in addressBookInForm.SelectedRecipients)
                {
                    if (!lstRecipient.Exists(
                        delegate(adxRecipient item) { return adxRecipient.MatchByAddressAndType(item, selectedRecipient); } ))
                    {
                        lstRecipient.Add(selectedRecipient);
                    }
                }
                // The rule's lists are split by recipient type: CC entries go to AddressCC and BCC
                // entries to AddressBCC, and entries of any other type appear in neither.
                _rule.AddressCC.Assign(lstRecipient.FindAll(delegate(adxRecipient item) { return item.RecipientType == ObroVik.AddIns.Common.OL.OlMailRecipientType.olCC; }));
                _rule.AddressBCC.Assign(lstRecipient.FindAll(delegate(adxRecipient item) { return item.RecipientType == ObroVik.AddIns.Common.OL.OlMailRecipientType.olBCC; }));
                RefreshMemRecipients();
            }
        }

        /// <summary>
        /// Builds at most two lines, with a line break only when both lists have entries. For
        /// example, one CC recipient and no BCC gives a single "CC: ..." line, and no recipients at
        /// all clears the memo's designer text.
        /// </summary>
        private void RefreshMemRecipients()
        {
            StringBuilder sb = new StringBuilder();
            
            if (_rule.AddressCC.Count > 0)
            {
                sb.AppendFormat("CC: {0}", GetDelimitedAddresses(_rule.AddressCC));
            }

            if (_rule.AddressCC.Count > 0 && _rule.AddressBCC.Count > 0)
            {
                sb.AppendLine();
            }
            
            if (_rule.AddressBCC.Count > 0)
            {
                sb.AppendFormat("BCC: {0}", GetDelimitedAddresses(_rule.AddressBCC));
            }

            memoRecipients.Text = sb.ToString();
        }

        private void rbApplyAll_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and RadioGroupIndex 1 makes them exclusive,
            // so the condition tabs are enabled exactly while matched mode is selected.
            tcConditionsExceptions.Enabled = !rbApplyAll.Checked;
        }

        private void RefreshControls()
        {
            FillRecipientListForAddressBookDialog(this._rule);
            textBoxRuleName.Text = this._rule.Caption;

            // A fresh rule (apply to all, no recipients, caption "New rule") starts with the name
            // selected so the user can type over it.
            if (_rule.State == RuleStateValues.rsAll &&
                _rule.AddressBCC.Count == 0 &&
                _rule.AddressCC.Count == 0 &&
                _rule.Caption == "New rule")
            {
                this.ActiveControl = textBoxRuleName;
                textBoxRuleName.SelectAll();
            }

            RefreshMemRecipients();
            
            // Setting rbApplyAll here raises its CheckedChanged handler, which brings the tab
            // control's enabled state in line with the rule.
            this.rbApplyAll.Checked = (this._rule.State == RuleStateValues.rsAll);
            this.rbApplyMatched.Checked = !rbApplyAll.Checked;
            
            ctrlGroups.RefreshControls();
        }

        /// <summary>
        /// On a validation failure nothing is assigned and the form stays open. A Control target
        /// gets focus directly; for a group, the tab holding its button is selected and the button
        /// is focused. Exceptions other than RuleValidationException are not caught here.
        /// </summary>
        private void dialogTemplate_AdxOkClick(object sender, EventArgs e)
        {
            try
            {
                ValidateData();

                AssignOutputRule(InOutRule);

                DialogResult = DialogResult.OK;
            }
            catch (RuleValidationException validationError)
            {
                if (validationError.UIObject is Control)
                {
                    this.ActiveControl = validationError.UIObject as Control;
                }
                else if (validationError.UIObject is ConditionControlsGroup)
                {
                    ConditionControlsGroup Group = validationError.UIObject as ConditionControlsGroup;
                    tcConditionsExceptions.SelectedTabPage = Group.EditorButton.Parent as XtraTabPage;
                    this.ActiveControl = Group.EditorButton;
                }

                MessageBox.Show(validationError.Message, "Auto BCC/CC for Microsoft Outlook",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Resets the result so the dialog does not close after the warning.
                DialogResult = DialogResult.None;
            }
        }
    }
}
