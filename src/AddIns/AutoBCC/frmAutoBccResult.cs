/*
 * Shows a modal dialog listing the rules that matched and the CC and BCC addresses they would add,
 * then returns the user's choice as a ResultAction. Execute creates the form, fills the rule
 * caption and the quoted rule names, and copies the raw lists and strings into fields. It then
 * shows the form modally and maps the DialogResult to a ResultAction before disposing the form.
 * The Load handler and DPI changes both call setMessageText. That method lays out the CC and BCC
 * labels from those fields and attaches wrapped tooltips built by the getToolTip helpers, so the
 * fields must be set before the form is shown.
 */
namespace ObroVik.AddIns.AutoBCC {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class frmAutoBccResult : ObroVik.AddIns.Templates.CustomControls.AdvancedForm {
    public enum ResultAction { AddToSend, RemoveFromSend, CancelSend }
    
    /// <summary>
    /// Rule names passed to Execute; setMessageText uses them to build the tooltip for the
    /// rule-name label.
    /// </summary>
    private System.Collections.Generic.List<string> valueRules;
    /// <summary>
    /// Preformatted address strings shown in the value labels; a null or empty valueCc switches
    /// setMessageText to the BCC-only layout.
    /// </summary>
    private string valueCc;
    private string valueBcc;
    
    /// <summary>
    /// Individual addresses, used only to build the wrapped CC and BCC tooltips.
    /// </summary>
    private System.Collections.Generic.List<string> listCC;
    private System.Collections.Generic.List<string> listBCC;
    
    private System.ComponentModel.IContainer components;
    
    private ObroVik.AddIns.ObdelixControls.Panel panelTop;
    private ObroVik.AddIns.ObdelixControls.Panel panelBottom;
    private ObroVik.AddIns.ObdelixControls.Panel panelInfo;
    private ObroVik.AddIns.ObdelixControls.Panel panelControls;
    private ObroVik.AddIns.ObdelixControls.Label labelRulesName;
    private ObroVik.AddIns.ObdelixControls.Label labelBccValue;
    private ObroVik.AddIns.ObdelixControls.Label labelCcValue;
    private ObroVik.AddIns.ObdelixControls.PictureBox pictureBoxIcon;
    private ObroVik.AddIns.ObdelixControls.Label labelRulesCaption;
    private ObroVik.AddIns.ObdelixControls.Label labelCcCaption;
    private ObroVik.AddIns.ObdelixControls.Label labelBccCaption;
    private ObroVik.AddIns.ObdelixControls.Button buttonSend;
    private ObroVik.AddIns.ObdelixControls.Button buttonSendWithout;
    private ObroVik.AddIns.ObdelixControls.Button buttonCancel;
    private ObroVik.AddIns.ObdelixControls.LineSeparator lineSeparatorBottom;

    /// <summary>
    /// Requires rules to be non-null, since its Count and items are read. The OK, Cancel and Ignore
    /// results map to AddToSend, CancelSend and RemoveFromSend; any other result keeps the
    /// AddToSend default.
    /// </summary>
    public static frmAutoBccResult.ResultAction Execute(System.Collections.Generic.List<string> rules, System.Collections.Generic.List<string> listCc, System.Collections.Generic.List<string> listBcc, string cc, string bcc) {
      frmAutoBccResult.ResultAction action = ObroVik.AddIns.AutoBCC.frmAutoBccResult.ResultAction.AddToSend;
      string ruleList = System.String.Empty;
      frmAutoBccResult frmAutoBCCResult = new ObroVik.AddIns.AutoBCC.frmAutoBccResult();
      try {
        // The second format argument is a plural suffix: "s" for every count except 1, including
        // zero.
        frmAutoBCCResult.labelRulesCaption.Text = System.String.Format(ObroVik.AddIns.AutoBCC.Localization.ui.lblRulesCaption, rules.Count == 1 ? "" : "s");
        
        // Builds a quoted, comma-separated list; for rules A and B the result is "A", "B". Each
        // item is quoted, so ruleList is never empty after the first pass and the first item never
        // gets a leading comma.
        foreach (string str in rules) 
          ruleList = System.String.Format("{0}{1}", ruleList, System.String.IsNullOrEmpty(ruleList) ? System.String.Format("\"{0}\"", str) : System.String.Format(", \"{0}\"", str));
        
        frmAutoBCCResult.labelRulesName.Text = ruleList;
        // These fields must be set before the dialog is shown, because the Load handler reads them
        // through setMessageText.
        frmAutoBCCResult.valueRules = rules;
        frmAutoBCCResult.valueCc = cc;
        frmAutoBCCResult.valueBcc = bcc;
        frmAutoBCCResult.listCC = listCc;
        frmAutoBCCResult.listBCC = listBcc;
        
        switch (frmAutoBCCResult.ShowDialogEx(null)) {
          case System.Windows.Forms.DialogResult.OK:
          action = ObroVik.AddIns.AutoBCC.frmAutoBccResult.ResultAction.AddToSend;
          break;
          case System.Windows.Forms.DialogResult.Cancel:
          action = ObroVik.AddIns.AutoBCC.frmAutoBccResult.ResultAction.CancelSend;
          break;
          case System.Windows.Forms.DialogResult.Ignore:
          action = ObroVik.AddIns.AutoBCC.frmAutoBccResult.ResultAction.RemoveFromSend;
          break;
        }
      } finally {
        // Runs even if showing the dialog throws, so the form is always disposed before Execute
        // returns or rethrows.
        if (frmAutoBCCResult != null) {
          frmAutoBCCResult.Dispose();
          frmAutoBCCResult = null;
        }
      }
      return action;
    }

    /// <summary>
    /// InitializeComponent must run first, since the later calls touch controls it creates. Setting
    /// CancelButton lets Escape trigger the cancel handler, and focus starts on the send button.
    /// </summary>
    public frmAutoBccResult() {
      this.InitializeComponent();
      this.applyLanguage();
      this.setDpi();
      this.on_Resize(this, System.EventArgs.Empty);
      this.pictureBoxIcon.ImageSprite = ObroVik.AddIns.Common.DPISprites.Informer;
      this.CancelButton = (System.Windows.Forms.IButtonControl) this.buttonCancel;
      this.ActiveControl = this.buttonSend;
    }

    /// <summary>
    /// After the base class and ResetDPI rescale the controls, setDpi and setMessageText run again.
    /// They redo the label sizes and positions, which are computed from the new DPI. Suspending
    /// layout batches these changes into one layout pass.
    /// </summary>
    protected override void OnDPIChanged(int dpi, float dpiFactor) {
      base.OnDPIChanged(dpi, dpiFactor);
      try {
        this.SuspendLayout();
        ObroVik.AddIns.ObdelixControls.ControlDPIExtensions.ResetDPI(this, this.DPI, this.DPIFactor, true);
        this.setDpi();
        this.setMessageText();
      } finally {
        this.ResumeLayout();
      }
    }

    private void applyLanguage() {
      this.Text = ObroVik.AddIns.AutoBCC.Localization.ui.frmAutoBccResultsText;
    }

    /// <summary>
    /// Sizes both value labels to the panel width minus 24 scaled pixels, at the two-line height of
    /// 34. setMessageText later replaces these sizes, but its first width test compares against
    /// them.
    /// </summary>
    private void setDpi() {
      this.labelCcValue.Size = new System.Drawing.Size(this.panelControls.Width - ObroVik.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI), 
        ObroVik.AddIns.Common.DPIUtils.GetDPISize(34, this.DPI));
      this.labelBccValue.Size = new System.Drawing.Size(this.panelControls.Width - ObroVik.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI), 
        ObroVik.AddIns.Common.DPIUtils.GetDPISize(34, this.DPI));
    }

    /// <summary>
    /// The rule tooltip is added only when the text is wider than the label, which truncates it
    /// with an ellipsis.
    /// </summary>
    private void setMessageText() {
      if (this.labelRulesName.PreferredWidth > this.labelRulesName.Width)
        ObroVik.AddIns.ObdelixControls.Utils.SetTooltip(this.labelRulesName, this.getToolTipRuleText(this.valueRules));

      if (!System.String.IsNullOrEmpty(this.valueCc)) {
        this.labelCcCaption.Text = ObroVik.AddIns.AutoBCC.Localization.ui.labelCC;
        this.labelCcValue.Text = System.String.Format("CC:  {0}", this.valueCc);
        bool ccTwoLines = false;

        // Tests overflow against the current width, which setDpi set, and then fixes the width at
        // 385 scaled pixels. The height is 34 for text that overflows, so it wraps to two lines,
        // and 15 otherwise.
        if (this.labelCcValue.PreferredWidth > this.labelCcValue.Width) {
          this.labelCcValue.Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(385, this.DPI), 
            ObroVik.AddIns.Common.DPIUtils.GetDPISize(34, this.DPI));

          // Expanded to include two lines, BCC will move down
          ccTwoLines = true;
        } else {
          this.labelCcValue.Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(385, this.DPI), 
            ObroVik.AddIns.Common.DPIUtils.GetDPISize(15, this.DPI));
        }
        ObroVik.AddIns.ObdelixControls.Utils.SetTooltip(this.labelCcValue, this.getToolTipText(this.listCC));
        this.labelCcValue.Visible = true;
        this.labelCcCaption.Visible = true;

        // When CC is shown, BCC appears only if it is non-empty, placed at 61 scaled pixels below
        // a two-line CC or 41 below a one-line CC.
        if (!System.String.IsNullOrEmpty(this.valueBcc)) {
          this.labelBccCaption.Text = ObroVik.AddIns.AutoBCC.Localization.ui.labelBCC;
          this.labelBccValue.Text = System.String.Format("BCC:  {0}", this.valueBcc);

          if (ccTwoLines) {
            // CC needs both lines, BCC moves down
            this.labelBccValue.Location = new System.Drawing.Point(ObroVik.AddIns.Common.DPIUtils.GetDPISize(9, this.DPI), 
              ObroVik.AddIns.Common.DPIUtils.GetDPISize(61, this.DPI));
          } else {
            this.labelBccValue.Location = new System.Drawing.Point(ObroVik.AddIns.Common.DPIUtils.GetDPISize(9, this.DPI), 
              ObroVik.AddIns.Common.DPIUtils.GetDPISize(41, this.DPI));
          }
          
          // The caption label shares the value label's position so both move together.
          this.labelBccCaption.Location = this.labelBccValue.Location;
          if (this.labelBccValue.PreferredWidth > this.labelBccValue.Width) {
            this.labelBccValue.Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(385, this.DPI), 
              ObroVik.AddIns.Common.DPIUtils.GetDPISize(34, this.DPI));
          } else {
            this.labelBccValue.Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(385, this.DPI), 
              ObroVik.AddIns.Common.DPIUtils.GetDPISize(15, this.DPI));
          }
          ObroVik.AddIns.ObdelixControls.Utils.SetTooltip(this.labelBccValue, this.getToolTipText(this.listBCC));
          this.labelBccValue.Visible = true;
          this.labelBccCaption.Visible = true;
        }
      } else {
        // With no CC, BCC takes over the CC position and is shown even when valueBcc is empty,
        // giving just the "BCC:" prefix.
        this.labelBccCaption.Text = ObroVik.AddIns.AutoBCC.Localization.ui.labelBCC;
        this.labelBccValue.Text = System.String.Format("BCC:  {0}", this.valueBcc);
        this.labelBccValue.Location = this.labelCcValue.Location;
        this.labelBccCaption.Location = this.labelCcValue.Location;
        if (this.labelBccValue.PreferredWidth > this.labelBccValue.Width) {
          this.labelBccValue.Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(385, this.DPI), 
            ObroVik.AddIns.Common.DPIUtils.GetDPISize(34, this.DPI));
        } else {
          this.labelBccValue.Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(385, this.DPI), 
            ObroVik.AddIns.Common.DPIUtils.GetDPISize(15, this.DPI));
        }
        ObroVik.AddIns.ObdelixControls.Utils.SetTooltip(this.labelBccValue, this.getToolTipText(this.listBCC));
        this.labelBccValue.Visible = true;
        this.labelBccCaption.Visible = true;
      }
    }

    /// <summary>
    /// Wraps text into lines of about 60 characters. From index 60 it searches back up to index 46
    /// for a character that is not a letter or digit and breaks before it; that character starts
    /// the next line. For example, with '@' at index 52 and nothing else found from 60 down to 53,
    /// the first line is characters 0 to 51. With no such character, it cuts at exactly 60.
    /// </summary>
    private string getToolTipText(string text) {
      string toolTip = System.String.Empty;
      int lineLength = 60;
      while (text.Length > 0) {
        if (text.Length > lineLength) {
          int breakPlace = -1;
          for (int i = 0; i < 15; i++) {
            // Search for a split point
            if (!System.Char.IsLetterOrDigit(text, lineLength - i)) {
              breakPlace = lineLength - i;
              break;
            }
          }

          if (breakPlace >= 0) {
            toolTip += System.String.IsNullOrEmpty(toolTip) ? text.Substring(0, breakPlace) : System.Environment.NewLine + text.Substring(0, breakPlace);
            text = text.Remove(0, breakPlace);
          } else {
            toolTip += System.String.IsNullOrEmpty(toolTip) ? text.Substring(0, lineLength) : System.Environment.NewLine + text.Substring(0, lineLength);
            text = text.Remove(0, lineLength);
          }
        } else {
          toolTip = toolTip += System.String.IsNullOrEmpty(toolTip) ? text.Substring(0, text.Length) : System.Environment.NewLine + text.Substring(0, text.Length);
          text = text.Remove(0, text.Length);
        }
      }
      return toolTip;
    }

    /// <summary>
    /// Packs addresses, each followed by ";" and separated by a space, into lines joined by
    /// NewLine. The line limit rises to the longest address plus one, so any single entry fits on a
    /// line. Example: 20-character addresses give records of 21, 43 and then 65 characters; 65
    /// exceeds 60, so each line holds two addresses. An empty list returns an empty string.
    /// </summary>
    private string getToolTipText(System.Collections.Generic.List<string> list) {
      string toolTip = System.String.Empty;
      string newRecord = System.String.Empty;
      string buffer = System.String.Empty;
      int lineLength = 60;

      foreach (string line in list) {
        if (line.Length + 1 > lineLength)
          lineLength = line.Length + 1;
      }

      foreach (string line in list) {
        newRecord = System.String.IsNullOrEmpty(buffer) ? System.String.Format("{0};", line) : System.String.Format("{0} {1};", buffer, line);
        if (newRecord.Length > lineLength) {
          toolTip = System.String.IsNullOrEmpty(toolTip) ? buffer : System.String.Format("{0}{1}{2}", toolTip, System.Environment.NewLine, buffer);
          buffer = System.String.Format("{0};", line);
        } else {
          buffer = newRecord;
        }
      }
      if (!System.String.IsNullOrEmpty(buffer))
        toolTip = System.String.IsNullOrEmpty(toolTip) ? buffer : System.String.Format("{0}{1}{2}", toolTip, System.Environment.NewLine, buffer);
      return toolTip;
    }

    /// <summary>
    /// Same packing as the address tooltip, but each name is quoted and names are separated by ",
    /// ". A line break replaces the space with "," plus NewLine, so every line but the last ends
    /// with a comma. The limit rises to the longest name plus 3, which covers its two quotes.
    /// </summary>
    private string getToolTipRuleText(System.Collections.Generic.List<string> list) {
      string toolTip = System.String.Empty;
      string newRecord = System.String.Empty;
      string buffer = System.String.Empty;
      int lineLength = 60;

      foreach (string line in list) {
        if (line.Length + 3 > lineLength)
          lineLength = line.Length + 3;
      }

      foreach (string line in list) {
        newRecord = System.String.IsNullOrEmpty(buffer) ? System.String.Format("\"{0}\"", line) : System.String.Format("{0}, \"{1}\"", buffer, line);
        if (newRecord.Length > lineLength) {
          toolTip = System.String.IsNullOrEmpty(toolTip) ? buffer : System.String.Format("{0},{1}{2}", toolTip, System.Environment.NewLine, buffer);
          buffer = System.String.Format("\"{0}\"", line);
        } else {
          buffer = newRecord;
        }
      }
      if (!System.String.IsNullOrEmpty(buffer))
        toolTip = System.String.IsNullOrEmpty(toolTip) ? buffer : System.String.Format("{0},{1}{2}", toolTip, System.Environment.NewLine, buffer);
      return toolTip;
    }

    /// <summary>
    /// Layout runs here rather than in the constructor, because Execute sets the fields only after
    /// construction.
    /// </summary>
    private void on_Load(object sender, System.EventArgs e) {
      this.setMessageText();
    }

    private void on_Resize(object sender, System.EventArgs e) {
    }

    /// <summary>
    /// Setting DialogResult closes the modal form, and Execute maps the value: Cancel, Ignore and
    /// OK from these three handlers.
    /// </summary>
    private void onButtonCancel_Click(object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void onButtonSendWithout_Click(object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
    }

    private void onButtonSend_Click(object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    /// <summary>
    /// Disposes the designer component container when disposing from code, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The top panel holds the icon and rule labels, the bottom panel holds the separator and three
    /// buttons, and panelInfo fills the rest. Its white panelControls hosts the CC and BCC labels,
    /// which start hidden until setMessageText shows them.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAutoBccResult));
      this.panelTop = new ObroVik.AddIns.ObdelixControls.Panel();
      this.labelRulesName = new ObroVik.AddIns.ObdelixControls.Label();
      this.pictureBoxIcon = new ObroVik.AddIns.ObdelixControls.PictureBox();
      this.labelRulesCaption = new ObroVik.AddIns.ObdelixControls.Label();
      this.panelBottom = new ObroVik.AddIns.ObdelixControls.Panel();
      this.lineSeparatorBottom = new ObroVik.AddIns.ObdelixControls.LineSeparator();
      this.buttonSend = new ObroVik.AddIns.ObdelixControls.Button();
      this.buttonSendWithout = new ObroVik.AddIns.ObdelixControls.Button();
      this.buttonCancel = new ObroVik.AddIns.ObdelixControls.Button();
      this.panelInfo = new ObroVik.AddIns.ObdelixControls.Panel();
      this.panelControls = new ObroVik.AddIns.ObdelixControls.Panel();
      this.labelBccCaption = new ObroVik.AddIns.ObdelixControls.Label();
      this.labelCcCaption = new ObroVik.AddIns.ObdelixControls.Label();
      this.labelCcValue = new ObroVik.AddIns.ObdelixControls.Label();
      this.labelBccValue = new ObroVik.AddIns.ObdelixControls.Label();
      this.panelTop.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
      this.panelBottom.SuspendLayout();
      this.panelInfo.SuspendLayout();
      this.panelControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelTop
      // 
      this.panelTop.Controls.Add(this.labelRulesName);
      this.panelTop.Controls.Add(this.pictureBoxIcon);
      this.panelTop.Controls.Add(this.labelRulesCaption);
      this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelTop.Location = new System.Drawing.Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.PanelType = ObroVik.AddIns.ObdelixControls.PanelType.ClientArea;
      this.panelTop.Size = new System.Drawing.Size(418, 75);
      this.panelTop.TabIndex = 0;
      // 
      // labelRulesName
      // 
      this.labelRulesName.AutoEllipsis = true;
      this.labelRulesName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelRulesName.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
      this.labelRulesName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
      this.labelRulesName.LabelType = ObroVik.AddIns.ObdelixControls.LabelType.Paragraph;
      this.labelRulesName.Location = new System.Drawing.Point(59, 37);
      this.labelRulesName.Name = "labelRulesName";
      this.labelRulesName.Size = new System.Drawing.Size(348, 21);
      this.labelRulesName.TabIndex = 4;
      this.labelRulesName.Text = "first.user@mail.example; second.user@mail.example; third.user@mai" +
    "l.example;";
      // 
      // pictureBoxIcon
      // 
      this.pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
      this.pictureBoxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxIcon.Image")));
      this.pictureBoxIcon.Location = new System.Drawing.Point(18, 20);
      this.pictureBoxIcon.Name = "pictureBoxIcon";
      this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
      this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBoxIcon.TabIndex = 3;
      this.pictureBoxIcon.TabStop = false;
      // 
      // labelRulesCaption
      // 
      this.labelRulesCaption.AutoSize = true;
      this.labelRulesCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelRulesCaption.Font = new System.Drawing.Font("Segoe UI", 10F);
      this.labelRulesCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.labelRulesCaption.LabelType = ObroVik.AddIns.ObdelixControls.LabelType.Regular;
      this.labelRulesCaption.Location = new System.Drawing.Point(60, 17);
      this.labelRulesCaption.Name = "labelRulesCaption";
      this.labelRulesCaption.Size = new System.Drawing.Size(297, 15);
      this.labelRulesCaption.TabIndex = 0;
      this.labelRulesCaption.Text = "Add the following email addresses according to the rule:";
      // 
      // panelBottom
      // 
      this.panelBottom.Controls.Add(this.lineSeparatorBottom);
      this.panelBottom.Controls.Add(this.buttonSend);
      this.panelBottom.Controls.Add(this.buttonSendWithout);
      this.panelBottom.Controls.Add(this.buttonCancel);
      this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelBottom.Location = new System.Drawing.Point(0, 188);
      this.panelBottom.Name = "panelBottom";
      this.panelBottom.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.panelBottom.PanelType = ObroVik.AddIns.ObdelixControls.PanelType.ClientArea;
      this.panelBottom.Size = new System.Drawing.Size(418, 58);
      this.panelBottom.TabIndex = 1;
      // 
      // lineSeparatorBottom
      // 
      this.lineSeparatorBottom.Dock = System.Windows.Forms.DockStyle.Top;
      this.lineSeparatorBottom.Location = new System.Drawing.Point(6, 0);
      this.lineSeparatorBottom.Name = "lineSeparatorBottom";
      this.lineSeparatorBottom.Size = new System.Drawing.Size(406, 1);
      this.lineSeparatorBottom.TabIndex = 20;
      this.lineSeparatorBottom.TabStop = false;
      this.lineSeparatorBottom.UseDefaultStyle = true;
      // 
      // buttonSend
      // 
      this.buttonSend.Badge = -1;
      this.buttonSend.BadgeImage = null;
      this.buttonSend.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonSend.ButtonType = ObroVik.AddIns.ObdelixControls.ButtonType.Primary;
      this.buttonSend.DisabledBadgeImage = null;
      this.buttonSend.DisabledImage = null;
      this.buttonSend.DisabledImageSprite = null;
      this.buttonSend.DisableTableStyle = false;
      this.buttonSend.Image = null;
      this.buttonSend.ImageSprite = null;
      this.buttonSend.Location = new System.Drawing.Point(67, 18);
      this.buttonSend.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonSend.Name = "buttonSend";
      this.buttonSend.Size = new System.Drawing.Size(97, 24);
      this.buttonSend.TabIndex = 1;
      this.buttonSend.Text = "Add and send";
      this.buttonSend.WithArrow = false;
      this.buttonSend.Click += new System.EventHandler(this.onButtonSend_Click);
      // 
      // buttonSendWithout
      // 
      this.buttonSendWithout.Badge = -1;
      this.buttonSendWithout.BadgeImage = null;
      this.buttonSendWithout.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonSendWithout.ButtonType = ObroVik.AddIns.ObdelixControls.ButtonType.Secondary;
      this.buttonSendWithout.DisabledBadgeImage = null;
      this.buttonSendWithout.DisabledImage = null;
      this.buttonSendWithout.DisabledImageSprite = null;
      this.buttonSendWithout.DisableTableStyle = false;
      this.buttonSendWithout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.buttonSendWithout.Image = null;
      this.buttonSendWithout.ImageSprite = null;
      this.buttonSendWithout.Location = new System.Drawing.Point(176, 18);
      this.buttonSendWithout.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonSendWithout.Name = "buttonSendWithout";
      this.buttonSendWithout.Size = new System.Drawing.Size(134, 24);
      this.buttonSendWithout.TabIndex = 2;
      this.buttonSendWithout.Text = "Send without adding";
      this.buttonSendWithout.WithArrow = false;
      this.buttonSendWithout.Click += new System.EventHandler(this.onButtonSendWithout_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Badge = -1;
      this.buttonCancel.BadgeImage = null;
      this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonCancel.ButtonType = ObroVik.AddIns.ObdelixControls.ButtonType.Secondary;
      this.buttonCancel.DisabledBadgeImage = null;
      this.buttonCancel.DisabledImage = null;
      this.buttonCancel.DisabledImageSprite = null;
      this.buttonCancel.DisableTableStyle = false;
      this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.buttonCancel.Image = null;
      this.buttonCancel.ImageSprite = null;
      this.buttonCancel.Location = new System.Drawing.Point(316, 18);
      this.buttonCancel.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(84, 24);
      this.buttonCancel.TabIndex = 3;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.WithArrow = false;
      this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
      // 
      // panelInfo
      // 
      this.panelInfo.Controls.Add(this.panelControls);
      this.panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelInfo.Location = new System.Drawing.Point(0, 75);
      this.panelInfo.Name = "panelInfo";
      this.panelInfo.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.panelInfo.PanelType = ObroVik.AddIns.ObdelixControls.PanelType.ClientArea;
      this.panelInfo.Size = new System.Drawing.Size(418, 113);
      this.panelInfo.TabIndex = 2;
      // 
      // panelControls
      // 
      this.panelControls.BackColor = System.Drawing.Color.White;
      this.panelControls.Controls.Add(this.labelBccCaption);
      this.panelControls.Controls.Add(this.labelCcCaption);
      this.panelControls.Controls.Add(this.labelCcValue);
      this.panelControls.Controls.Add(this.labelBccValue);
      this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControls.Location = new System.Drawing.Point(6, 0);
      this.panelControls.Name = "panelControls";
      this.panelControls.PanelType = ObroVik.AddIns.ObdelixControls.PanelType.FormClientArea;
      this.panelControls.Size = new System.Drawing.Size(406, 113);
      this.panelControls.TabIndex = 0;
      // 
      // labelBccCaption
      // 
      this.labelBccCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelBccCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelBccCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
      this.labelBccCaption.LabelType = ObroVik.AddIns.ObdelixControls.LabelType.Paragraph;
      this.labelBccCaption.Location = new System.Drawing.Point(9, 61);
      this.labelBccCaption.Name = "labelBccCaption";
      this.labelBccCaption.Size = new System.Drawing.Size(32, 13);
      this.labelBccCaption.TabIndex = 3;
      this.labelBccCaption.Text = "BCC:";
      this.labelBccCaption.Visible = false;
      // 
      // labelCcCaption
      // 
      this.labelCcCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelCcCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelCcCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
      this.labelCcCaption.LabelType = ObroVik.AddIns.ObdelixControls.LabelType.Paragraph;
      this.labelCcCaption.Location = new System.Drawing.Point(9, 11);
      this.labelCcCaption.Name = "labelCcCaption";
      this.labelCcCaption.Size = new System.Drawing.Size(24, 14);
      this.labelCcCaption.TabIndex = 0;
      this.labelCcCaption.Text = "CC:";
      this.labelCcCaption.Visible = false;
      // 
      // labelCcValue
      // 
      this.labelCcValue.AutoEllipsis = true;
      this.labelCcValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelCcValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.labelCcValue.LabelType = ObroVik.AddIns.ObdelixControls.LabelType.Regular;
      this.labelCcValue.Location = new System.Drawing.Point(9, 11);
      this.labelCcValue.Name = "labelCcValue";
      this.labelCcValue.Size = new System.Drawing.Size(385, 34);
      this.labelCcValue.TabIndex = 1;
      this.labelCcValue.Text = "CC:";
      this.labelCcValue.Visible = false;
      // 
      // labelBccValue
      // 
      this.labelBccValue.AutoEllipsis = true;
      this.labelBccValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelBccValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.labelBccValue.LabelType = ObroVik.AddIns.ObdelixControls.LabelType.Regular;
      this.labelBccValue.Location = new System.Drawing.Point(9, 61);
      this.labelBccValue.Name = "labelBccValue";
      this.labelBccValue.Size = new System.Drawing.Size(385, 34);
      this.labelBccValue.TabIndex = 2;
      this.labelBccValue.Text = "BCC: All@all.com";
      this.labelBccValue.Visible = false;
      // 
      // frmAutoBccResult
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
      this.ClientSize = new System.Drawing.Size(418, 246);
      this.Controls.Add(this.panelInfo);
      this.Controls.Add(this.panelBottom);
      this.Controls.Add(this.panelTop);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmAutoBccResult";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Auto BCC message";
      this.Load += new System.EventHandler(this.on_Load);
      this.Resize += new System.EventHandler(this.on_Resize);
      this.panelTop.ResumeLayout(false);
      this.panelTop.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
      this.panelBottom.ResumeLayout(false);
      this.panelInfo.ResumeLayout(false);
      this.panelControls.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
