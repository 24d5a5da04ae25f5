/*
 * Runs a modal dialog that edits one CC/BCC rule: its name, its CC and BCC recipients, whether it
 * applies to every message or only to matching ones, and twelve include/exclude condition lists.
 * The constructor copies the caller's rule into a working copy. It then binds each condition list
 * to a checkbox and a link label through ConditionControlsGroup objects, which the controls find
 * again through their Tag. UI edits change only the working copy until OK is pressed. At that
 * point on_OkClick parses the recipient text boxes, validates, copies the working rule into the
 * caller's rule, and restores the old state if the parent form reports a duplicate name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.AdxControls;
using ColorAPIWin32;
using Button = ObroVik.AddIns.AdxControls.Button;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using Label = ObroVik.AddIns.AdxControls.Label;
using LinkLabel = ObroVik.AddIns.AdxControls.LinkLabel;
using RadioButton = ObroVik.AddIns.AdxControls.RadioButton;
using TextBox = ObroVik.AddIns.AdxControls.TextBox;

namespace ObroVik.AddIns.AutoBCC.Forms
{
	/// <summary>
	/// Dialog form; only the static Execute creates it, because the constructor is private.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class frmRuleProperty : AdvancedForm
	{
		#region RuleValidationException
		/// <summary>
		/// Validation failure that can carry the UI element to focus: a Control or a
		/// ConditionControlsGroup, which on_OkClick handles separately before showing the message.
		/// </summary>
		[Serializable()]
		[System.Runtime.InteropServices.ComVisible(false)]
		internal class RuleValidationException : ApplicationException
		{
			/// <summary>
			/// Null when the message-only constructors are used; on_OkClick then shows the warning
			/// without moving focus.
			/// </summary>
			public readonly object UIObject;
			public RuleValidationException() : base() { }
			public RuleValidationException( string message, object UIObject ) : base( message ){ this.UIObject = UIObject; }
			public RuleValidationException( string message ) : base( message ) { }
			public RuleValidationException( string message, System.Exception inner ) : base( message, inner ) { }
			protected RuleValidationException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
		}
		#endregion
		
		#region ConditionControlsGroup
		/// <summary>
		/// Ties one condition type to its live data list in the working rule and to its UI: either
		/// a link label, or an editor button plus text box, always with a checkbox. Each control's
		/// Tag is set to the group so event handlers can get the group back from the sender.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		internal class ConditionControlsGroup
		{
			public readonly ObroVik.AddIns.AutoBCC.Classes.RuleConditionType ConditionType;
			public readonly string ListName;
			public readonly object DataValues;
			// --- Either label --- //
			public readonly LinkLabel LinkControl;
			// --- ... or button & textbox --- //
			public readonly Control EditorButton;
			public readonly TextBox EditorBox;
			
			public readonly CheckBox Checkbox;

			/// <summary>
			/// Editor-style variant: button, box and checkbox must be non-null because their Tag is
			/// set right away; LinkControl stays null.
			/// </summary>
			public ConditionControlsGroup(
				ObroVik.AddIns.AutoBCC.Classes.RuleConditionType conditionType,
				string listName,
				object dataValues,
				Control editorButton,
				TextBox editorBox,
				CheckBox checkbox )
			{
				this.ConditionType = conditionType;
				this.ListName = listName;
				this.DataValues = dataValues;
				this.EditorButton = editorButton;
				this.EditorButton.Tag = this;
				this.EditorBox = editorBox;
				this.EditorBox.Tag = this;
				this.Checkbox = checkbox;
				this.Checkbox.Tag = this;
			}

			/// <summary>
			/// Link-style variant: EditorButton and EditorBox stay null, and RefreshControls,
			/// showValuesEditor and on_OkClick test EditorBox or EditorButton for null to pick the
			/// label path.
			/// </summary>
			public ConditionControlsGroup(
				ObroVik.AddIns.AutoBCC.Classes.RuleConditionType conditionType,
				string listName,
				object dataValues,
				LinkLabel label,
				CheckBox checkbox )
			{
				this.ConditionType = conditionType;
				this.ListName = listName;
				this.DataValues = dataValues;
				this.LinkControl = label;
				this.LinkControl.Tag = this;
				this.Checkbox = checkbox;
				this.Checkbox.Tag = this;
			}

			/// <summary>
			/// Reference comparison against all four slots; the null slots of the unused variant
			/// only match a null argument.
			/// </summary>
			public bool HasControl( Control aControl )
			{
				return ( this.LinkControl == aControl
					|| aControl == this.EditorButton
					|| aControl == this.EditorBox
					|| aControl == this.Checkbox );
			}

			/// <summary>
			/// Joins the list items with the localized suffix and quote character. Only a ValueList
			/// or a List&lt;MailAccount&gt; runtime type is handled; anything else throws
			/// ApplicationException naming the type.
			/// </summary>
			public string GetValueAsText()
			{
				if( this.DataValues is ValueList )
				{
					return ListUtils.ToDelimitedText(
						this.DataValues as ValueList,
						Localization.ui.WRAP_SUFFIX,
						Localization.ui.WRAP_QUOTE_CHAR,
						true );
				}
				else if( this.DataValues is List<MailAccount> )
				{
					return ListUtils.ToDelimitedText(
						this.DataValues as List<MailAccount>,
						Localization.ui.WRAP_SUFFIX,
						Localization.ui.WRAP_QUOTE_CHAR,
						true );
				}

				throw new ApplicationException( string.Format( Localization.messages.errDataTypeIsInvalid , this.DataValues.GetType().ToString() ) );
			}

			/// <summary>
			/// Returns the localized label template for the condition, which RefreshControls
			/// expects to mark the clickable part between two '~' characters; a type with no case
			/// yields an empty string.
			/// </summary>
			private string getTextFormat()
			{
				switch( ConditionType )
				{
					case RuleConditionType.IfAccount:			return Localization.ui.cbIfAccount;
					case RuleConditionType.IfFrom:				return Localization.ui.cbIfFrom;
					case RuleConditionType.IfSubject:			return Localization.ui.cbIfSubject;
					case RuleConditionType.IfAttachmentName:	return Localization.ui.cbIfAttachment;
					case RuleConditionType.IfTo:				return Localization.ui.cbIfTO;
					case RuleConditionType.IfCc:				return Localization.ui.cbIfCC;
					
					case RuleConditionType.ExceptAccount:		return Localization.ui.cbExceptAccount;
					case RuleConditionType.ExceptFrom:			return Localization.ui.cbExceptFrom;
					case RuleConditionType.ExceptSubject:		return Localization.ui.cbExceptSubject;
					case RuleConditionType.ExceptAttachmentName:return Localization.ui.cbExceptAttachment;
					case RuleConditionType.ExceptTo:			return Localization.ui.cbExceptTO;
					case RuleConditionType.ExceptCc:			return Localization.ui.cbExceptCC;
				}
				return string.Empty;
			}

			/// <summary>
			/// Sets the checkbox from whether the list has items, then either fills the editor box
			/// or rebuilds the link label text and its LinkArea from the template.
			/// </summary>
			public void RefreshControls()
			{
				try
				{
					// DataValues must implement IList; a checkbox is checked exactly when its list
					// is non-empty, so an empty list always shows unchecked.
					Checkbox.Checked = ( DataValues as System.Collections.IList ).Count > 0;
					if( EditorBox != null )
					{
						EditorBox.Text = GetValueAsText();
						EditorBox.Enabled = Checkbox.Checked;
						EditorButton.Enabled = Checkbox.Checked;
					}
					else{
						string format = getTextFormat();
						string valueAsText = GetValueAsText();
						// Link span runs from the first '~' to the last one. Example: template "If
						// subject contains ~text~" gives labelStart 20, last '~' at 25, so
						// labelLength is 5, which counts one marker.
						int labelStart = format.IndexOf( "~" );
						int labelLength = format.LastIndexOf( "~" ) - labelStart;

						// With no values both markers are removed and the length drops by one, so
						// the link covers the placeholder word; for the example, LinkArea(20, 4)
						// over "text".
						if( string.IsNullOrEmpty( valueAsText ) )
						{
							valueAsText = format.Replace( "~" , "" );
							labelLength--;
						}
						else
						{
							int valueLength = valueAsText.Length;
							// Replaces the whole marked span, markers included (length + 1, e.g. 6
							// characters "~text~"), with the value text, and makes the link
							// exactly as long as that value.
							valueAsText = format.Replace( format.Substring( labelStart, labelLength + 1 ) , valueAsText );
							labelLength = valueLength;
						}
						LinkControl.Text = valueAsText;
						LinkControl.LinkArea = new LinkArea( labelStart, labelLength );
					}

				}
				catch( Exception e )
				{
					// Errors are logged and swallowed, so a failure can leave this group's
					// controls partly updated.
					AddinManager.Logger.AddException( "ConditionControlsGroup.RefreshControls", e );
				}
			}

			/// <summary>
			/// A checked condition with an empty list fails; the group itself is passed as UIObject
			/// so on_OkClick can switch to its tab and focus it.
			/// </summary>
			public void Validate()
			{
				if( Checkbox.Checked && ( DataValues as System.Collections.IList ).Count == 0 )
				{
					throw new RuleValidationException( string.Format( Localization.messages.msgValidateConditionError , LinkControl.Text ) , this );
				}
			}
		}
		#endregion
		
		#region ConditionControlsGroupList
		/// <summary>
		/// Collection of all condition groups; its five- and six-argument Add overloads let
		/// createConditionControlsGroupList use collection-initializer braces, one brace per group.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		internal class ConditionControlsGroupList : List<ConditionControlsGroup>
		{
			/// <summary>
			/// Linear search; returns the first group that owns the control, or null.
			/// </summary>
			public ConditionControlsGroup FindByControl( Control aControl )
			{
				foreach( ConditionControlsGroup item in this)
				{
					if( item.HasControl( aControl ) )
						return item;
				}
				return null;
			}

			public ConditionControlsGroup Add(
				ObroVik.AddIns.AutoBCC.Classes.RuleConditionType conditionType,
				string aListName,
				object aDataValues,
				Control aEditorButton,
				TextBox aEditorBox,
				CheckBox aCheckbox )
			{
				ConditionControlsGroup result = new ConditionControlsGroup(
					conditionType,
					aListName,
					aDataValues,
					aEditorButton,
					aEditorBox,
					aCheckbox );
				// Single-argument call resolves to List<T>.Add, not back to this overload.
				this.Add( result );
				return result;
			}

			public ConditionControlsGroup Add(
				ObroVik.AddIns.AutoBCC.Classes.RuleConditionType conditionType,
				string aListName,
				object aDataValues,
				LinkLabel label,
				CheckBox aCheckbox )
			{
				ConditionControlsGroup result = new ConditionControlsGroup(
					conditionType,
					aListName,
					aDataValues,
					label,
					aCheckbox );
				this.Add( result );
				return result;
			}

			public void RefreshControls()
			{
				foreach( ConditionControlsGroup item in this)
				{
					item.RefreshControls();
				}
			}

			/// <summary>
			/// Validates every group in order, and the first failing group throws. At least one
			/// condition must then be checked; otherwise it throws with no UIObject. An empty list
			/// also throws.
			/// </summary>
			public void Validate()
			{
				bool valid = false;
				foreach( ConditionControlsGroup item in this )
				{
					item.Validate();
					valid |= item.Checkbox.Checked;
				}
				if( !valid )
				{
					throw new RuleValidationException( Localization.messages.msgValidateRuleSettings	);
				}
			}
		}
		#endregion
		
		#region Variables
		/// <summary>
		/// Recipient type codes stored on each adxRecipient; onButtonSelectRecipients_Click uses
		/// them to split address-book results back into CC and BCC.
		/// </summary>
		private const uint RecipientTypeCC = 2;
		private const uint RecipientTypeBCC = 3;

		private frmOptionPage parentForm;
		/// <summary>
		/// Caller's rule; written only by assignOutputRule on OK, and restored from a snapshot when
		/// the name check fails.
		/// </summary>
		private readonly ObroVik.AddIns.AutoBCC.Classes.Rule InOutRule;
		/// <summary>
		/// Working copy that every control edits; the condition groups hold references to its
		/// lists, so it must exist before the groups are built.
		/// </summary>
		private readonly ObroVik.AddIns.AutoBCC.Classes.Rule _rule;
		private readonly adxAddressBook addressBookInForm;
		/// <summary>
		/// Scratch list that seeds the address book dialog and collects its deduplicated selection.
		/// </summary>
		private readonly List<adxRecipient> lstRecipient;
		/// <summary>
		/// Rescaled by setDPI on construction and on each DPI change.
		/// </summary>
		private int defaultControlPadding = 6;

		private ConditionControlsGroupList ctrlGroups;
		#endregion

		/// <summary>
		/// Keeps the tab strip and the two panels in step: index 0 shows conditions, index 1 shows
		/// exceptions, and any other value hides both.
		/// </summary>
		private int selectedTabIndex
		{
			get { return this.customTabs.SelectedIndex; }
			set
			{
				this.customTabs.SelectedIndex = value;
				this.panelConditions.Visible = ( value == 0 );
				this.panelExceptions.Visible = ( value == 1 );
			}
		}

		/// <summary>
		/// Shows the dialog modally and returns true only for DialogResult.OK; by then the passed
		/// rule has already been updated in place.
		/// </summary>
		public static bool Execute( Rule _inOutRule , frmOptionPage parent ) 
		{
			bool result = false;
			frmRuleProperty dlg = new frmRuleProperty( _inOutRule , parent );
			try
			{
				result = ( dlg.ShowDialogEx( null ) == DialogResult.OK );
			}
			finally{ dlg = null; }
			return result;
		}

		/// <summary>
		/// Step order matters: the controls must exist before language and DPI setup, and _rule
		/// must be copied before the condition groups bind to its lists. Any exception is logged,
		/// so the dialog can still open partly initialized.
		/// </summary>
		private frmRuleProperty( ObroVik.AddIns.AutoBCC.Classes.Rule _inOutRule , frmOptionPage parent)
		{
			try
			{
				this.parentForm = parent;
				this.InOutRule = _inOutRule;

				this.InitializeComponent();
				this.dialogTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
				this.applyLanguage();

				this.RelocateDPIManually( true );
				this.buttonSelectRecipients.ImageSprite = AddinDPISprites.AddressBook;

				this.setDPI();

				this.panelConditions.Dock = DockStyle.Fill;
				this.panelExceptions.Dock = DockStyle.Fill;
				this.panelConditions.Visible = true;
				this.panelExceptions.Visible = false;

				this.lstRecipient = new List<adxRecipient>();
				this.addressBookInForm = new adxAddressBook();
				this._rule = new Rule( this.InOutRule );
				// Accounts are pruned from the copy only; the caller's rule is untouched until OK.
				this._rule.RemoveInvalidAccounts();

				ctrlGroups = this.createConditionControlsGroupList();
				this.refreshControls();
			}
			catch( Exception e )
			{
				AddinManager.Logger.AddException( "frmRuleProperty.frmRuleProperty", e );
			}
		}

		#region Form overrides
		
		/// <summary>
		/// Rescales the controls and the padding inside one layout suspension, so the layout runs
		/// once after both.
		/// </summary>
		protected override void OnDPIChanged( int dpi, float dpiFactor )
		{
			base.OnDPIChanged( dpi, dpiFactor );
			try
			{
				this.SuspendLayout();
				this.ResetDPI( base.DPI, base.DPIFactor, true );
				this.setDPI();
			}
			finally{ this.ResumeLayout(); }
		}

		private void setDPI()
		{
			this.defaultControlPadding = DPIUtils.GetDPISize( 6, base.DPI );
		}

		private void applyLanguage()
		{
			this.memoEditRecipients.EditValue = Localization.ui.memoRecipients;
			this.radioApplyMatched.Text = Localization.ui.rbApplyMatched;
			this.radioApplyAll.Text = Localization.ui.rbApplyAll;
			this.labelSendRecipients.Text = Localization.ui.labelSendRecipients;
			this.labelAddText.Text = Localization.ui.lblAddTextRule;

			this.Text = Localization.ui.RuleSettingsFormCaption;
			this.dialogTemplate.ButtonOK.Text = Localization.ui.ButtonOK_Text;
			// DialogResult.None keeps the OK button from closing the form by itself; on_OkClick
			// sets DialogResult.OK only after validation passes.
			this.dialogTemplate.ButtonOK.DialogResult = DialogResult.None;
			this.dialogTemplate.ButtonCancel.Text = Localization.ui.ButtonCancel_Text;
			this.dialogTemplate.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.dialogTemplate.ButtonOK;
			this.CancelButton = this.dialogTemplate.ButtonCancel;

			this.customTabs.Tabs[ 0 ].Title = Localization.ui.tabIncludeConditions;
			this.customTabs.Tabs[ 1 ].Title = Localization.ui.tabExceptConditions;

			// Formatting with an empty argument leaves just the localized prefix for the label.
			this.labelCC.Text = string.Format( Localization.ui.AddressCCFormat, string.Empty );
			this.labelBCC.Text = string.Format( Localization.ui.AddressBCCFormat, string.Empty );

			this.buttonSelectRecipients.SetTooltip( Localization.ui.btnSelectRecipientsTooltip );
		}

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			// Selects and focuses the name once the form is visible, which lets the user overwrite
			// it at once.
			if( this.textBoxRuleName != null )
			{
				this.textBoxRuleName.SelectAll();
                this.textBoxRuleName.Focus();
            }
		}
		#endregion

		#region Service methods
		private static string getDelimitedAddresses( List<adxRecipient> Addresses )
		{
			return ListUtils.ToDelimitedText( Addresses, Localization.ui.ADDRESS_DELIMITER );
		}

		/// <summary>
		/// Refills the scratch list with CC recipients first, then BCC.
		/// </summary>
		private void fillRecipientListForAddressBookDialog( Rule tmpRule )
		{
			lstRecipient.Clear();
			lstRecipient.AddRange( tmpRule.AddressCC );
			lstRecipient.AddRange( tmpRule.AddressBCC );
		}

		/// <summary>
		/// Stores the apply mode and caption, then empties the lists of unchecked groups, or of all
		/// groups in apply-to-all mode, so the saved rule keeps only active conditions. This also
		/// changes _rule before it is copied into outRule.
		/// </summary>
		private void assignOutputRule( Rule outRule )
		{
			_rule.State = this.radioApplyAll.Checked ? RuleStateValues.rsAll : RuleStateValues.rsAllExceptMatched;
			_rule.Caption = this.textBoxRuleName.Text;
			foreach( ConditionControlsGroup value in ctrlGroups )
			{
				if( value.Checkbox.Checked == false || _rule.State == RuleStateValues.rsAll )
				{
					( value.DataValues as System.Collections.IList ).Clear();
				}
			}
			outRule.Assign( _rule );
		}

		/// <summary>
		/// Checks run in order: a non-empty name, then at least one CC or BCC recipient, then the
		/// conditions, but only in matched mode.
		/// </summary>
		private void validateData()
		{
			if( string.IsNullOrEmpty( this.textBoxRuleName.Text ) )
			{
				throw new RuleValidationException( Localization.messages.msgValidateRuleName, this.textBoxRuleName );
			}
			else if( _rule.AddressBCC.Count == 0 && _rule.AddressCC.Count == 0 )
			{
				throw new RuleValidationException( Localization.messages.msgValidateCCorBCCIsEmpty, this.buttonSelectRecipients );
			}

			if( this.radioApplyMatched.Checked ) 
			{
				ctrlGroups.Validate();
			}
		}

		/// <summary>
		/// Chooses an editor by the runtime type of the group's list. The same list is passed as
		/// both arguments, and the display is refreshed only when the editor reports success.
		/// Senders without a group in Tag are ignored.
		/// </summary>
		private void showValuesEditor( Control sender )
		{
			try
			{
				ConditionControlsGroup gr = (sender.Tag as ConditionControlsGroup);
				if( gr == null ){ return; }

				// The address-list type is tested before ValueList, so it gets the address editor.
				if( gr.DataValues is Rule.ConditionAddressList )
				{
					Rule.ConditionAddressList lst = gr.DataValues as Rule.ConditionAddressList;
					if( AddressListEditDialog.Execute( gr.ListName, lst, lst, false ) )
					{
						if( gr.EditorBox != null )
						{ gr.EditorBox.Text = gr.GetValueAsText(); }
						else{ gr.RefreshControls(); }
					}
				}
				else if( gr.DataValues is ValueList )
				{
					ValueList lst = gr.DataValues as ValueList;
					if( ListEditDialog.Execute( gr.ListName, lst, lst, false ) )
					{
						if( gr.EditorBox != null )
						{ gr.EditorBox.Text = gr.GetValueAsText(); }
						else{ gr.RefreshControls(); }
					}
				}
				else if( gr.DataValues is List<MailAccount>
					&& selectAccountsDialog.Execute( gr.DataValues as MailAccounts ) )
				{
					if( gr.EditorBox != null )
					{ gr.EditorBox.Text = gr.GetValueAsText(); }
					else{ gr.RefreshControls(); }
				}
			}
			catch( Exception ex )
			{
				AddinManager.Logger.AddException("frmRuleProperty.showValuesEditor", ex);
			}
		}

		/// <summary>
		/// Only editor-style groups have controls to enable; link-style groups are left as they
		/// are.
		/// </summary>
		private void updateGroupControlsEnabledState( CheckBox checkBox )
		{
			try
			{
				ConditionControlsGroup gr = (checkBox.Tag as ConditionControlsGroup);
				if( gr != null && gr.EditorBox != null )
				{
					gr.EditorBox.Enabled = checkBox.Checked;
					gr.EditorButton.Enabled = checkBox.Checked;
				}
			}
			catch( Exception ex )
			{
				AddinManager.Logger.AddException( "frmRuleProperty.updateGroupControlsEnabledState" , ex );
			}
		}

		/// <summary>
		/// Builds the read-only summary, putting a line break between the CC and BCC parts only
		/// when both exist, and copies each list's string form into its text box.
		/// </summary>
		private void refreshMemRecipients()
		{
			try
			{
				StringBuilder tmpAddressBuilder = new StringBuilder();
				if( _rule.AddressCC.Count > 0 )
				{
					tmpAddressBuilder.AppendFormat( Localization.ui.AddressCCFormat
						, getDelimitedAddresses( _rule.AddressCC )
					);
				}
				if( _rule.AddressCC.Count > 0 && _rule.AddressBCC.Count > 0 )
				{
					tmpAddressBuilder.AppendLine();
				}
				if( _rule.AddressBCC.Count > 0 )
				{
					tmpAddressBuilder.AppendFormat( Localization.ui.AddressBCCFormat
						, getDelimitedAddresses( _rule.AddressBCC )
					);
				}

				this.memoEditRecipients.Text = tmpAddressBuilder.ToString();
				this.textBoxCC.Text = _rule.AddressCC.ToString();
				this.textBoxBCC.Text = _rule.AddressBCC.ToString();
			}
			catch(Exception ex)
			{
				AddinManager.Logger.AddException("frmRuleProperty.refreshMemRecipients",ex);
			}
		}
		
		/// <summary>
		/// Rebuilds both recipient lists from the text boxes, so the typed text is what counts.
		/// Entries are split on ';', trimmed, and blank pieces dropped: "a@x; ;b@y" gives two
		/// recipients. It returns false only after showing a warning for invalid addresses.
		/// </summary>
		private bool validateMemRecipients()
		{
			try
			{
				string recipientStatus;
				// Clearing first means addresses deleted from a text box are also dropped from the
				// rule.
				_rule.AddressCC.Clear();
				_rule.AddressBCC.Clear();
				if( !string.IsNullOrEmpty( this.textBoxCC.Text ) )
				{
					string[] ccRecipients = this.textBoxCC.Text.Split( new string[] { ";" }
					, StringSplitOptions.RemoveEmptyEntries );
					if( ccRecipients != null && ccRecipients.Length > 0 )
					{
						foreach( var s in ccRecipients )
						{
							if( !string.IsNullOrEmpty( s.Trim() ) )
							{
								_rule.AddressCC.Add( new adxRecipient( s.Trim(), RecipientTypeCC ) );
							}
						}
					}
				}
				if( !string.IsNullOrEmpty( this.textBoxBCC.Text ) )
				{
					string[] bccRecipients = this.textBoxBCC.Text.Split( new string[] { ";" }
					, StringSplitOptions.RemoveEmptyEntries );
					if( bccRecipients != null && bccRecipients.Length > 0 )
					{
						foreach( var s in bccRecipients )
						{
							if( !string.IsNullOrEmpty( s.Trim() ) )
							{
								_rule.AddressBCC.Add( new adxRecipient( s.Trim(), RecipientTypeBCC ) );
							}
						}
					}
				}

				recipientStatus = string.Empty;
				recipientStatus += _rule.AddressCC.Validate();
				// A line break separates the two lists' status text only when the CC part is
				// non-empty; the plural message is picked when the combined text contains a line
				// break.
				recipientStatus += string.IsNullOrEmpty( recipientStatus ) ? _rule.AddressBCC.Validate() :
					Environment.NewLine + _rule.AddressBCC.Validate();

				if( !string.IsNullOrEmpty( recipientStatus ) )
				{
					Messages.ShowWarning( AddinImages.auto_bcc_cc, string.Format( recipientStatus.Contains( Environment.NewLine ) ? Localization.messages.msgIncorrectRecipients : Localization.messages.msgIncorrectRecipient, recipientStatus ), Localization.strings.ProductNameShort );
					return false;
				}
			}
			catch(Exception ex)
			{
				AddinManager.Logger.AddException("frmRuleProperty.validateMemRecipients",ex);
			}
			return true;
		}

		/// <summary>
		/// Pushes the working rule into every control: recipients, name, apply mode, panel enabled
		/// state, then each condition group.
		/// </summary>
		private void refreshControls()
		{
			try
			{
				fillRecipientListForAddressBookDialog(_rule);
				this.textBoxRuleName.Text = _rule.Caption;
				// An untouched new rule (apply to all, no recipients, default caption) gets focus
				// on its name field.
				if( _rule.State == RuleStateValues.rsAll 
					&& _rule.AddressBCC.Count == 0 && _rule.AddressCC.Count == 0
					&& _rule.Caption == Localization.ui.newRuleDefaultName )
				{
					this.ActiveControl = this.textBoxRuleName;
					this.textBoxRuleName.SelectAll();
				}
				refreshMemRecipients();
				this.radioApplyAll.Checked = _rule.State == RuleStateValues.rsAll;
				this.radioApplyMatched.Checked = !radioApplyAll.Checked;
				// Called directly so the panels' enabled state matches the radios even when
				// setting Checked raises no change event.
				this.onButtonApplyAll_CheckedChanged(this, EventArgs.Empty);

				this.ctrlGroups.RefreshControls();
			}
			catch( Exception ex )
			{
				AddinManager.Logger.AddException( "frmRuleProperty.refreshControls", ex );
			}
		}

		/// <summary>
		/// Asks the parent form whether the caller's rule, already carrying the new caption,
		/// clashes with another; with no parent the check passes.
		/// </summary>
		private bool checkRuleName()
		{
			if( this.parentForm != null && this.parentForm.ContainsRuleName( this.InOutRule ) )
			{
				return false;
			}
			return true;
		}

		#endregion

		#region EventHandlers
		
		private void on_HelpClick( object sender, EventArgs e )
		{
			// Opens the localized help target through the shell.
			System.Diagnostics.Process.Start( Localization.strings.ProductNewRuleHelpLInk );
		}

		private void onConditionEditorButtonClick( object sender, EventArgs e )
		{
			showValuesEditor( sender as Control );
		}

		private void onCheckBoxCondition_CheckedChanged(object sender, EventArgs e)
		{
			updateGroupControlsEnabledState( sender as CheckBox );
		}

		/// <summary>
		/// Parses the text boxes first so typed edits reach the address book. It then reloads the
		/// result into the rule split by type and redisplays it. If the typed addresses are invalid
		/// it stops before the dialog.
		/// </summary>
		private void onButtonSelectRecipients_Click(object sender, EventArgs e)
		{
			try
			{
				if( !validateMemRecipients() )
				{
					return;
				}

				lstRecipient.Clear();
				
				if( _rule.AddressCC != null && _rule.AddressCC.Count > 0 )
				{
					lstRecipient.AddRange( _rule.AddressCC );
				}
				if( _rule.AddressBCC != null && _rule.AddressBCC.Count > 0 )
				{
					lstRecipient.AddRange( _rule.AddressBCC );
				}

				bool diResult = false;
				addressBookInForm.ShowRecipientsDailog( lstRecipient, "Select Names"
					, adxAddressBook.CcBccCaptions, out diResult );

				if( diResult )
				{
					lstRecipient.Clear();

					foreach( var selectedRecipient in addressBookInForm.SelectedRecipients )
					{
						// Drops duplicate selections that match an earlier one by address and
						// type.
						if( !lstRecipient.Exists( delegate( adxRecipient item ) { return adxRecipient.MatchByAddressAndType( item, selectedRecipient ); } ) )
						{
							lstRecipient.Add( selectedRecipient );
						}
					}

					this._rule.AddressCC.Assign( lstRecipient.FindAll(item=>item.RecipientType == RecipientTypeCC ) );
					this._rule.AddressBCC.Assign( lstRecipient.FindAll(item=>item.RecipientType == RecipientTypeBCC ) );

					_rule.AddressCC.Validate();
					_rule.AddressBCC.Validate();

					refreshMemRecipients();
				}
			}
			catch(Exception ex)
			{
				AddinManager.Logger.AddException("frmRuleProperty.onSelectRecipientsClick",ex);
			}
		}

		private void onButtonApplyAll_CheckedChanged(object sender, EventArgs e)
		{
			// Conditions are editable only in matched mode.
			this.panelConditions.Enabled = !this.radioApplyAll.Checked;
			this.panelExceptions.Enabled = !this.radioApplyAll.Checked;
		}

		/// <summary>
		/// The snapshot is taken before assignOutputRule, so a duplicate name can roll the caller's
		/// rule back before focus returns to the name box.
		/// </summary>
		private void on_OkClick(object sender, EventArgs e)
		{
			try
			{
				if( !validateMemRecipients() )
				{
					return;
				}

				validateData();
				Rule previousRule = new Rule( InOutRule );
				assignOutputRule( InOutRule );
				if( !checkRuleName() )
				{
					Messages.ShowWarning( AddinImages.auto_bcc_cc,
						string.Format( Localization.messages.msgDuplicateRule, this.InOutRule.Caption ),
						Localization.strings.ProductNameShort );
					InOutRule.Assign( previousRule );
					this.textBoxRuleName.SelectAll();
					this.textBoxRuleName.Focus();
					return;
				}
				this.DialogResult = DialogResult.OK;
			}
			catch( RuleValidationException ex )
			{
				// Plain controls get focus directly; a condition group first switches to the tab
				// whose panel holds its control.
				if( ex.UIObject is Control)
				{
					this.ActiveControl = ex.UIObject as Control;
				}
				else if( ex.UIObject is ConditionControlsGroup )
				{
					ConditionControlsGroup gr = ex.UIObject as ConditionControlsGroup;
					if( gr.EditorButton != null )
					{
						this.selectedTabIndex = ( gr.EditorButton.Parent == this.panelConditions )? 0 : 1;
						this.ActiveControl = gr.EditorButton;
					}
					else
					{
						this.selectedTabIndex = ( gr.LinkControl.Parent == this.panelConditions )? 0 : 1;
						gr.LinkControl.Focus();
					}
				}
				Messages.ShowWarning( AddinImages.auto_bcc_cc, ex.Message, Localization.strings.ProductNameShort );
				this.DialogResult = DialogResult.None;
			}
		}

		private void onCustomTabs_TabChanged(object sender, EventArgs e)
		{
			selectedTabIndex = customTabs.SelectedIndex;
		}

		/// <summary>
		/// Measures the text before the link and the link text with the label's font. It returns a
		/// rectangle that starts at the prefix width, spans the link width, and is as tall as the
		/// control.
		/// </summary>
		private Rectangle getLinkRect( LinkLabel linkControl )
		{
			string leftString = linkControl.Text.Substring( 0, linkControl.LinkArea.Start );
			string linkString = linkControl.Text.Substring( linkControl.LinkArea.Start, linkControl.LinkArea.Length );
			Graphics graphics = this.CreateGraphics();
			SizeF leftStringSize = graphics.MeasureString( leftString, linkControl.Font );
			SizeF linkStringSize = graphics.MeasureString( linkString, linkControl.Font );
			graphics.Dispose();
			return new Rectangle( Convert.ToInt32( leftStringSize.Width ), 0, Convert.ToInt32( linkStringSize.Width ), Convert.ToInt32( linkControl.Height ) );
		}
		
		/// <summary>
		/// Click handler: a click outside the link rectangle toggles the condition checkbox, and a
		/// click inside opens the values editor. The event args are cast to MouseEventArgs.
		/// </summary>
		private void onLinkLabelClicked( object sender, EventArgs e )
		{
			ConditionControlsGroup conditionGroup = (sender as LinkLabel).Tag as ConditionControlsGroup;
			if( conditionGroup == null)
			{
				return;
			}

			Point conLinkClickPosition = ((MouseEventArgs)e).Location;
			if( !getLinkRect(sender as LinkLabel).Contains(conLinkClickPosition) )
			{
				conditionGroup.Checkbox.Checked = !conditionGroup.Checkbox.Checked;
				return;
			}

			showValuesEditor( sender as Control );
		}

		private void onLinkLabel_KeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Return and Space open the editor, so the link works from the keyboard.
			if( e.KeyCode == Keys.Return || e.KeyCode == Keys.Space )
			{
				showValuesEditor(sender as Control);
			}
		}

		#endregion

		#region Conditions generator
		/// <summary>
		/// Returns the existing list if one was built, or else binds six If and six Except
		/// conditions, each to its working-rule list, link label and checkbox.
		/// </summary>
		private ConditionControlsGroupList createConditionControlsGroupList()
		{
			if( this.ctrlGroups != null )
			{
				return ctrlGroups;
			}
			return new ConditionControlsGroupList()
			{
				{ RuleConditionType.IfSubject, Localization.conditions.IfSubjectListName, _rule.IfSubject,
					this.linkLabelIfSubject, this.checkBoxIfSubject }
				,{ RuleConditionType.IfAttachmentName, Localization.conditions.ExceptAttachmentNameListName, _rule.IfAttachment,
					this.linkLabelIfAttachment, this.checkBoxIfAttachment }
				,{ RuleConditionType.IfTo, Localization.conditions.IfToListName, _rule.IfTo,
					this.linkLabelIfTO, this.checkBoxIfTO }
				,{ RuleConditionType.IfCc, Localization.conditions.IfCcListName, _rule.IfCC,
					this.linkLabelIfCC, this.checkBoxIfCC }
				,{ RuleConditionType.IfFrom, Localization.conditions.IfFromListName, _rule.IfFrom,
					this.linkLabelIfFrom, this.checkBoxIfFrom }
				,{ RuleConditionType.IfAccount, Localization.conditions.IfAccountListName, _rule.IfAccounts,
					this.linkLabelIfAccount, this.checkBoxIfAccount }

				,{ RuleConditionType.ExceptSubject, Localization.conditions.ExceptSubjectListName, _rule.ExceptSubject,
					this.linkLabelExceptSubject, this.checkBoxExceptSubject }
				,{ RuleConditionType.ExceptAttachmentName, Localization.conditions.ExceptAttachmentNameListName, _rule.ExceptAttachment,
					this.linkLabelExceptAttachment, this.checkBoxExceptAttachment }
				,{ RuleConditionType.ExceptTo, Localization.conditions.ExceptToListName, _rule.ExceptTo,
					this.linkLabelExceptTO, this.checkBoxExceptTO }
				,{ RuleConditionType.ExceptCc, Localization.conditions.ExceptCcListName, _rule.ExceptCC,
					this.linkLabelExceptCC, this.checkBoxExceptCC }
				,{ RuleConditionType.ExceptFrom, Localization.conditions.ExceptFromListName, _rule.ExceptFrom,
					this.linkLabelExceptFrom, this.checkBoxExceptFrom }
				,{ RuleConditionType.ExceptAccount, Localization.conditions.ExceptAccountListName, _rule.ExceptAccounts,
					this.linkLabelExceptAccount, this.checkBoxExceptAccount }
			};
		}
		#endregion

		#region Designer generated code
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate;
		private CheckBox checkBoxIfTO;
		private CheckBox checkBoxIfCC;
		private CheckBox checkBoxIfAttachment;
		private CheckBox checkBoxIfSubject;
		private CheckBox checkBoxIfFrom;
		private CheckBox checkBoxIfAccount;
		private CheckBox checkBoxExceptTO;
		private CheckBox checkBoxExceptCC;
		private CheckBox checkBoxExceptAttachment;
		private CheckBox checkBoxExceptSubject;
		private CheckBox checkBoxExceptFrom;
		private CheckBox checkBoxExceptAccount;
		private SimplePanel panelTop;
		private DevExpress.XtraEditors.MemoEdit memoEditRecipients;
		private RadioButton radioApplyMatched;
		private RadioButton radioApplyAll;
		private Label labelSendRecipients;
		private TextBox textBoxRuleName;
		private Label labelAddText;
		private Button buttonSelectRecipients;
		private SimplePanel panelTabs;
		private CustomTabs customTabs;
		private SimplePanel panelConditions;
		private SimplePanel panelExceptions;
		private TextBox textBoxBCC;
		private TextBox textBoxCC;
		private Label labelBCC;
		private Label labelCC;
		private CustomLinkLabel linkLabelIfAccount;
		private CustomLinkLabel linkLabelIfFrom;
		private CustomLinkLabel linkLabelIfSubject;
		private CustomLinkLabel linkLabelIfAttachment;
		private CustomLinkLabel linkLabelIfCC;
		private CustomLinkLabel linkLabelIfTO;
		private CustomLinkLabel linkLabelExceptAccount;
		private CustomLinkLabel linkLabelExceptFrom;
		private CustomLinkLabel linkLabelExceptSubject;
		private CustomLinkLabel linkLabelExceptAttachment;
		private CustomLinkLabel linkLabelExceptCC;
		private CustomLinkLabel linkLabelExceptTO;

		/// <summary>
		/// Disposes designer components only on explicit disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the control tree and wires the handlers. The link label texts and LinkAreas set
		/// here are overwritten by RefreshControls, and the OK and Help clicks go to on_OkClick and
		/// on_HelpClick.
		/// </summary>
		private void InitializeComponent()
		{
			CustomTab customTab1 = new CustomTab();
			CustomTab customTab2 = new CustomTab();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( frmRuleProperty ) );
			this.dialogTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
			this.panelConditions = new SimplePanel();
			this.linkLabelIfCC = new CustomLinkLabel();
			this.linkLabelIfTO = new CustomLinkLabel();
			this.linkLabelIfAttachment = new CustomLinkLabel();
			this.linkLabelIfSubject = new CustomLinkLabel();
			this.linkLabelIfFrom = new CustomLinkLabel();
			this.linkLabelIfAccount = new CustomLinkLabel();
			this.checkBoxIfTO = new CheckBox();
			this.checkBoxIfCC = new CheckBox();
			this.checkBoxIfAttachment = new CheckBox();
			this.checkBoxIfSubject = new CheckBox();
			this.checkBoxIfFrom = new CheckBox();
			this.checkBoxIfAccount = new CheckBox();
			this.panelExceptions = new SimplePanel();
			this.linkLabelExceptCC = new CustomLinkLabel();
			this.linkLabelExceptTO = new CustomLinkLabel();
			this.linkLabelExceptAttachment = new CustomLinkLabel();
			this.linkLabelExceptSubject = new CustomLinkLabel();
			this.linkLabelExceptFrom = new CustomLinkLabel();
			this.linkLabelExceptAccount = new CustomLinkLabel();
			this.checkBoxExceptTO = new CheckBox();
			this.checkBoxExceptCC = new CheckBox();
			this.checkBoxExceptAttachment = new CheckBox();
			this.checkBoxExceptSubject = new CheckBox();
			this.checkBoxExceptFrom = new CheckBox();
			this.checkBoxExceptAccount = new CheckBox();
			this.panelTabs = new SimplePanel();
			this.customTabs = new CustomTabs();
			this.panelTop = new SimplePanel();
			this.labelBCC = new Label();
			this.labelCC = new Label();
			this.textBoxBCC = new TextBox();
			this.textBoxCC = new TextBox();
			this.buttonSelectRecipients = new Button();
			this.memoEditRecipients = new DevExpress.XtraEditors.MemoEdit();
			this.radioApplyMatched = new RadioButton();
			this.radioApplyAll = new RadioButton();
			this.labelSendRecipients = new Label();
			this.textBoxRuleName = new TextBox();
			this.labelAddText = new Label();
			this.dialogTemplate.InnerPanel.SuspendLayout();
			this.panelConditions.SuspendLayout();
			this.panelExceptions.SuspendLayout();
			this.panelTabs.SuspendLayout();
			this.panelTop.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.memoEditRecipients.Properties ) ).BeginInit();
			this.SuspendLayout();
			// 
			// dialogTemplate
			// 
			this.dialogTemplate.BackColor = Color.FromArgb( 241, 241, 241 );
			this.dialogTemplate.BackgroundImageLayout = ImageLayout.Stretch;
			// 
			// dialogTemplate.BPanel
			// 
			this.dialogTemplate.BottomPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.dialogTemplate.BottomPanel.BackColor = Color.Transparent;
			this.dialogTemplate.BottomPanel.Dock = DockStyle.Bottom;
			this.dialogTemplate.BottomPanel.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dialogTemplate.BottomPanel.Location = new Point( 0, 509 );
			this.dialogTemplate.BottomPanel.Name = "BPanel";
			this.dialogTemplate.BottomPanel.Size = new Size( 588, 58 );
			this.dialogTemplate.BottomPanel.TabIndex = 5;
			this.dialogTemplate.BottomPanel.TabStop = true;
			this.dialogTemplate.Dock = DockStyle.Fill;
			this.dialogTemplate.EnableOkButton = true;
			this.dialogTemplate.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			// 
			// dialogTemplate.Panel
			// 
			this.dialogTemplate.InnerPanel.Controls.Add( this.panelConditions );
			this.dialogTemplate.InnerPanel.Controls.Add( this.panelExceptions );
			this.dialogTemplate.InnerPanel.Controls.Add( this.panelTabs );
			this.dialogTemplate.InnerPanel.Controls.Add( this.panelTop );
			this.dialogTemplate.InnerPanel.Dock = DockStyle.Fill;
			this.dialogTemplate.InnerPanel.Location = new Point( 0, 0 );
			this.dialogTemplate.InnerPanel.Name = "Panel";
			this.dialogTemplate.InnerPanel.Padding = new Padding( 6, 0, 6, 0 );
			this.dialogTemplate.InnerPanel.Size = new Size( 588, 509 );
			this.dialogTemplate.InnerPanel.TabIndex = 14;
			this.dialogTemplate.Location = new Point( 0, 0 );
			this.dialogTemplate.Margin = new Padding( 0 );
			this.dialogTemplate.MinimumSize = new Size( 220, 180 );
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
			this.dialogTemplate.Size = new Size( 588, 567 );
			this.dialogTemplate.TabIndex = 0;
			this.dialogTemplate.TextOkButton = "Ok";
			this.dialogTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler( this.on_OkClick );
			this.dialogTemplate.AdxHelpClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler( this.on_HelpClick );
			// 
			// panelConditions
			// 
			this.panelConditions.AutoScroll = true;
			this.panelConditions.BackColor = Color.White;
			this.panelConditions.Controls.Add( this.linkLabelIfCC );
			this.panelConditions.Controls.Add( this.linkLabelIfTO );
			this.panelConditions.Controls.Add( this.linkLabelIfAttachment );
			this.panelConditions.Controls.Add( this.linkLabelIfSubject );
			this.panelConditions.Controls.Add( this.linkLabelIfFrom );
			this.panelConditions.Controls.Add( this.linkLabelIfAccount );
			this.panelConditions.Controls.Add( this.checkBoxIfTO );
			this.panelConditions.Controls.Add( this.checkBoxIfCC );
			this.panelConditions.Controls.Add( this.checkBoxIfAttachment );
			this.panelConditions.Controls.Add( this.checkBoxIfSubject );
			this.panelConditions.Controls.Add( this.checkBoxIfFrom );
			this.panelConditions.Controls.Add( this.checkBoxIfAccount );
			this.panelConditions.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.panelConditions.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.panelConditions.Location = new Point( 300, 276 );
			this.panelConditions.Margin = new Padding( 0 );
			this.panelConditions.Name = "panelConditions";
			this.panelConditions.Size = new Size( 576, 233 );
			this.panelConditions.TabIndex = 3;
			// 
			// linkLabelIfCC
			// 
			this.linkLabelIfCC.AutoSize = true;
			this.linkLabelIfCC.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelIfCC.DisplayFocusCues = true;
			this.linkLabelIfCC.Font = new Font( "Segoe UI", 9F );
			this.linkLabelIfCC.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelIfCC.LinkArea = new LinkArea( 26, 4 );
			this.linkLabelIfCC.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelIfCC.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfCC.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelIfCC.Location = new Point( 28, 175 );
			this.linkLabelIfCC.Name = "linkLabelIfCC";
			this.linkLabelIfCC.Size = new Size( 161, 21 );
			this.linkLabelIfCC.TabIndex = 11;
			this.linkLabelIfCC.TabStop = true;
			this.linkLabelIfCC.Text = "If \"CC:\" address contains text";
			this.linkLabelIfCC.UseCompatibleTextRendering = true;
			this.linkLabelIfCC.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfCC.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelIfCC.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelIfTO
			// 
			this.linkLabelIfTO.AutoSize = true;
			this.linkLabelIfTO.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelIfTO.DisplayFocusCues = true;
			this.linkLabelIfTO.Font = new Font( "Segoe UI", 9F );
			this.linkLabelIfTO.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelIfTO.LinkArea = new LinkArea( 26, 4 );
			this.linkLabelIfTO.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelIfTO.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfTO.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelIfTO.Location = new Point( 28, 143 );
			this.linkLabelIfTO.Name = "linkLabelIfTO";
			this.linkLabelIfTO.Size = new Size( 161, 21 );
			this.linkLabelIfTO.TabIndex = 9;
			this.linkLabelIfTO.TabStop = true;
			this.linkLabelIfTO.Text = "If \"TO:\" address contains text";
			this.linkLabelIfTO.UseCompatibleTextRendering = true;
			this.linkLabelIfTO.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfTO.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelIfTO.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelIfAttachment
			// 
			this.linkLabelIfAttachment.AutoSize = true;
			this.linkLabelIfAttachment.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelIfAttachment.DisplayFocusCues = true;
			this.linkLabelIfAttachment.Font = new Font( "Segoe UI", 9F );
			this.linkLabelIfAttachment.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelIfAttachment.LinkArea = new LinkArea( 32, 4 );
			this.linkLabelIfAttachment.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelIfAttachment.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfAttachment.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelIfAttachment.Location = new Point( 28, 111 );
			this.linkLabelIfAttachment.Name = "linkLabelIfAttachment";
			this.linkLabelIfAttachment.Size = new Size( 205, 21 );
			this.linkLabelIfAttachment.TabIndex = 7;
			this.linkLabelIfAttachment.TabStop = true;
			this.linkLabelIfAttachment.Text = "If the attachment name contains text";
			this.linkLabelIfAttachment.UseCompatibleTextRendering = true;
			this.linkLabelIfAttachment.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfAttachment.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelIfAttachment.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelIfSubject
			// 
			this.linkLabelIfSubject.AutoSize = true;
			this.linkLabelIfSubject.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelIfSubject.DisplayFocusCues = true;
			this.linkLabelIfSubject.Font = new Font( "Segoe UI", 9F );
			this.linkLabelIfSubject.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelIfSubject.LinkArea = new LinkArea( 24, 4 );
			this.linkLabelIfSubject.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelIfSubject.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfSubject.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelIfSubject.Location = new Point( 28, 79 );
			this.linkLabelIfSubject.Name = "linkLabelIfSubject";
			this.linkLabelIfSubject.Size = new Size( 148, 21 );
			this.linkLabelIfSubject.TabIndex = 5;
			this.linkLabelIfSubject.TabStop = true;
			this.linkLabelIfSubject.Text = "If the subject contains text";
			this.linkLabelIfSubject.UseCompatibleTextRendering = true;
			this.linkLabelIfSubject.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfSubject.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelIfSubject.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelIfFrom
			// 
			this.linkLabelIfFrom.AutoSize = true;
			this.linkLabelIfFrom.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelIfFrom.DisplayFocusCues = true;
			this.linkLabelIfFrom.Font = new Font( "Segoe UI", 9F );
			this.linkLabelIfFrom.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelIfFrom.LinkArea = new LinkArea( 40, 4 );
			this.linkLabelIfFrom.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelIfFrom.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfFrom.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelIfFrom.Location = new Point( 28, 47 );
			this.linkLabelIfFrom.Name = "linkLabelIfFrom";
			this.linkLabelIfFrom.Size = new Size( 241, 21 );
			this.linkLabelIfFrom.TabIndex = 3;
			this.linkLabelIfFrom.TabStop = true;
			this.linkLabelIfFrom.Text = "If \"Sent On Behalf Of\" address contains text";
			this.linkLabelIfFrom.UseCompatibleTextRendering = true;
			this.linkLabelIfFrom.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfFrom.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelIfFrom.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelIfAccount
			// 
			this.linkLabelIfAccount.AutoSize = true;
			this.linkLabelIfAccount.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelIfAccount.DisplayFocusCues = true;
			this.linkLabelIfAccount.Font = new Font( "Segoe UI", 9F );
			this.linkLabelIfAccount.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelIfAccount.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelIfAccount.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelIfAccount.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfAccount.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelIfAccount.Location = new Point( 28, 15 );
			this.linkLabelIfAccount.Name = "linkLabelIfAccount";
			this.linkLabelIfAccount.Size = new Size( 183, 21 );
			this.linkLabelIfAccount.TabIndex = 1;
			this.linkLabelIfAccount.TabStop = true;
			this.linkLabelIfAccount.Text = "If message sent through account";
			this.linkLabelIfAccount.UseCompatibleTextRendering = true;
			this.linkLabelIfAccount.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelIfAccount.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelIfAccount.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// checkBoxIfTO
			// 
			this.checkBoxIfTO.AutoSize = true;
			this.checkBoxIfTO.Location = new Point( 9, 144 );
			this.checkBoxIfTO.Name = "checkBoxIfTO";
			this.checkBoxIfTO.Size = new Size( 17, 15 );
			this.checkBoxIfTO.TabIndex = 8;
			this.checkBoxIfTO.UseDefaultStyle = true;
			this.checkBoxIfTO.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxIfCC
			// 
			this.checkBoxIfCC.AutoSize = true;
			this.checkBoxIfCC.Location = new Point( 9, 176 );
			this.checkBoxIfCC.Name = "checkBoxIfCC";
			this.checkBoxIfCC.Size = new Size( 17, 15 );
			this.checkBoxIfCC.TabIndex = 10;
			this.checkBoxIfCC.UseDefaultStyle = true;
			this.checkBoxIfCC.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxIfAttachment
			// 
			this.checkBoxIfAttachment.AutoSize = true;
			this.checkBoxIfAttachment.Location = new Point( 9, 112 );
			this.checkBoxIfAttachment.Name = "checkBoxIfAttachment";
			this.checkBoxIfAttachment.Size = new Size( 17, 15 );
			this.checkBoxIfAttachment.TabIndex = 6;
			this.checkBoxIfAttachment.UseDefaultStyle = true;
			this.checkBoxIfAttachment.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxIfSubject
			// 
			this.checkBoxIfSubject.AutoSize = true;
			this.checkBoxIfSubject.Location = new Point( 9, 80 );
			this.checkBoxIfSubject.Name = "checkBoxIfSubject";
			this.checkBoxIfSubject.Size = new Size( 17, 15 );
			this.checkBoxIfSubject.TabIndex = 4;
			this.checkBoxIfSubject.UseDefaultStyle = true;
			this.checkBoxIfSubject.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxIfFrom
			// 
			this.checkBoxIfFrom.AutoSize = true;
			this.checkBoxIfFrom.Location = new Point( 9, 48 );
			this.checkBoxIfFrom.Name = "checkBoxIfFrom";
			this.checkBoxIfFrom.Size = new Size( 17, 15 );
			this.checkBoxIfFrom.TabIndex = 2;
			this.checkBoxIfFrom.UseDefaultStyle = true;
			this.checkBoxIfFrom.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxIfAccount
			// 
			this.checkBoxIfAccount.AutoSize = true;
			this.checkBoxIfAccount.Location = new Point( 9, 16 );
			this.checkBoxIfAccount.Name = "checkBoxIfAccount";
			this.checkBoxIfAccount.Size = new Size( 17, 15 );
			this.checkBoxIfAccount.TabIndex = 0;
			this.checkBoxIfAccount.UseDefaultStyle = true;
			this.checkBoxIfAccount.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// panelExceptions
			// 
			this.panelExceptions.AutoScroll = true;
			this.panelExceptions.BackColor = Color.White;
			this.panelExceptions.Controls.Add( this.linkLabelExceptCC );
			this.panelExceptions.Controls.Add( this.linkLabelExceptTO );
			this.panelExceptions.Controls.Add( this.linkLabelExceptAttachment );
			this.panelExceptions.Controls.Add( this.linkLabelExceptSubject );
			this.panelExceptions.Controls.Add( this.linkLabelExceptFrom );
			this.panelExceptions.Controls.Add( this.linkLabelExceptAccount );
			this.panelExceptions.Controls.Add( this.checkBoxExceptTO );
			this.panelExceptions.Controls.Add( this.checkBoxExceptCC );
			this.panelExceptions.Controls.Add( this.checkBoxExceptAttachment );
			this.panelExceptions.Controls.Add( this.checkBoxExceptSubject );
			this.panelExceptions.Controls.Add( this.checkBoxExceptFrom );
			this.panelExceptions.Controls.Add( this.checkBoxExceptAccount );
			this.panelExceptions.Dock = DockStyle.Fill;
			this.panelExceptions.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.panelExceptions.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.panelExceptions.Location = new Point( 6, 276 );
			this.panelExceptions.Margin = new Padding( 0 );
			this.panelExceptions.Name = "panelExceptions";
			this.panelExceptions.Size = new Size( 576, 233 );
			this.panelExceptions.TabIndex = 4;
			// 
			// linkLabelExceptCC
			// 
			this.linkLabelExceptCC.AutoSize = true;
			this.linkLabelExceptCC.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelExceptCC.DisplayFocusCues = true;
			this.linkLabelExceptCC.Font = new Font( "Segoe UI", 9F );
			this.linkLabelExceptCC.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelExceptCC.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelExceptCC.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelExceptCC.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptCC.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelExceptCC.Location = new Point( 28, 175 );
			this.linkLabelExceptCC.Name = "linkLabelExceptCC";
			this.linkLabelExceptCC.Size = new Size( 183, 21 );
			this.linkLabelExceptCC.TabIndex = 11;
			this.linkLabelExceptCC.TabStop = true;
			this.linkLabelExceptCC.Text = "If message sent through account";
			this.linkLabelExceptCC.UseCompatibleTextRendering = true;
			this.linkLabelExceptCC.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptCC.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelExceptCC.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelExceptTO
			// 
			this.linkLabelExceptTO.AutoSize = true;
			this.linkLabelExceptTO.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelExceptTO.DisplayFocusCues = true;
			this.linkLabelExceptTO.Font = new Font( "Segoe UI", 9F );
			this.linkLabelExceptTO.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelExceptTO.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelExceptTO.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelExceptTO.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptTO.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelExceptTO.Location = new Point( 28, 143 );
			this.linkLabelExceptTO.Name = "linkLabelExceptTO";
			this.linkLabelExceptTO.Size = new Size( 183, 21 );
			this.linkLabelExceptTO.TabIndex = 9;
			this.linkLabelExceptTO.TabStop = true;
			this.linkLabelExceptTO.Text = "If message sent through account";
			this.linkLabelExceptTO.UseCompatibleTextRendering = true;
			this.linkLabelExceptTO.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptTO.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelExceptTO.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelExceptAttachment
			// 
			this.linkLabelExceptAttachment.AutoSize = true;
			this.linkLabelExceptAttachment.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelExceptAttachment.DisplayFocusCues = true;
			this.linkLabelExceptAttachment.Font = new Font( "Segoe UI", 9F );
			this.linkLabelExceptAttachment.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelExceptAttachment.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelExceptAttachment.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelExceptAttachment.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptAttachment.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelExceptAttachment.Location = new Point( 28, 111 );
			this.linkLabelExceptAttachment.Name = "linkLabelExceptAttachment";
			this.linkLabelExceptAttachment.Size = new Size( 183, 21 );
			this.linkLabelExceptAttachment.TabIndex = 7;
			this.linkLabelExceptAttachment.TabStop = true;
			this.linkLabelExceptAttachment.Text = "If message sent through account";
			this.linkLabelExceptAttachment.UseCompatibleTextRendering = true;
			this.linkLabelExceptAttachment.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptAttachment.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelExceptAttachment.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelExceptSubject
			// 
			this.linkLabelExceptSubject.AutoSize = true;
			this.linkLabelExceptSubject.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelExceptSubject.DisplayFocusCues = true;
			this.linkLabelExceptSubject.Font = new Font( "Segoe UI", 9F );
			this.linkLabelExceptSubject.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelExceptSubject.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelExceptSubject.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelExceptSubject.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptSubject.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelExceptSubject.Location = new Point( 28, 79 );
			this.linkLabelExceptSubject.Name = "linkLabelExceptSubject";
			this.linkLabelExceptSubject.Size = new Size( 183, 21 );
			this.linkLabelExceptSubject.TabIndex = 5;
			this.linkLabelExceptSubject.TabStop = true;
			this.linkLabelExceptSubject.Text = "If message sent through account";
			this.linkLabelExceptSubject.UseCompatibleTextRendering = true;
			this.linkLabelExceptSubject.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptSubject.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelExceptSubject.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelExceptFrom
			// 
			this.linkLabelExceptFrom.AutoSize = true;
			this.linkLabelExceptFrom.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelExceptFrom.DisplayFocusCues = true;
			this.linkLabelExceptFrom.Font = new Font( "Segoe UI", 9F );
			this.linkLabelExceptFrom.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelExceptFrom.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelExceptFrom.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelExceptFrom.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptFrom.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelExceptFrom.Location = new Point( 28, 47 );
			this.linkLabelExceptFrom.Name = "linkLabelExceptFrom";
			this.linkLabelExceptFrom.Size = new Size( 183, 21 );
			this.linkLabelExceptFrom.TabIndex = 3;
			this.linkLabelExceptFrom.TabStop = true;
			this.linkLabelExceptFrom.Text = "If message sent through account";
			this.linkLabelExceptFrom.UseCompatibleTextRendering = true;
			this.linkLabelExceptFrom.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptFrom.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelExceptFrom.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// linkLabelExceptAccount
			// 
			this.linkLabelExceptAccount.AutoSize = true;
			this.linkLabelExceptAccount.DisabledLinkColor = Color.FromArgb( 109, 109, 109 );
			this.linkLabelExceptAccount.DisplayFocusCues = true;
			this.linkLabelExceptAccount.Font = new Font( "Segoe UI", 9F );
			this.linkLabelExceptAccount.ForeColor = Color.FromArgb( 33, 33, 33 );
			this.linkLabelExceptAccount.LinkArea = new LinkArea( 24, 7 );
			this.linkLabelExceptAccount.LinkBehavior = LinkBehavior.AlwaysUnderline;
			this.linkLabelExceptAccount.LinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptAccount.LinkLabelType = LinkLabelType.Normal;
			this.linkLabelExceptAccount.Location = new Point( 28, 15 );
			this.linkLabelExceptAccount.Name = "linkLabelExceptAccount";
			this.linkLabelExceptAccount.Size = new Size( 183, 21 );
			this.linkLabelExceptAccount.TabIndex = 1;
			this.linkLabelExceptAccount.TabStop = true;
			this.linkLabelExceptAccount.Text = "If message sent through account";
			this.linkLabelExceptAccount.UseCompatibleTextRendering = true;
			this.linkLabelExceptAccount.VisitedLinkColor = Color.FromArgb( 51, 102, 153 );
			this.linkLabelExceptAccount.Click += new EventHandler( this.onLinkLabelClicked );
			this.linkLabelExceptAccount.PreviewKeyDown += new PreviewKeyDownEventHandler( this.onLinkLabel_KeyDown );
			// 
			// checkBoxExceptTO
			// 
			this.checkBoxExceptTO.AutoSize = true;
			this.checkBoxExceptTO.Location = new Point( 9, 144 );
			this.checkBoxExceptTO.Name = "checkBoxExceptTO";
			this.checkBoxExceptTO.Size = new Size( 17, 15 );
			this.checkBoxExceptTO.TabIndex = 8;
			this.checkBoxExceptTO.UseDefaultStyle = true;
			this.checkBoxExceptTO.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxExceptCC
			// 
			this.checkBoxExceptCC.AutoSize = true;
			this.checkBoxExceptCC.Location = new Point( 9, 176 );
			this.checkBoxExceptCC.Name = "checkBoxExceptCC";
			this.checkBoxExceptCC.Size = new Size( 17, 15 );
			this.checkBoxExceptCC.TabIndex = 10;
			this.checkBoxExceptCC.UseDefaultStyle = true;
			this.checkBoxExceptCC.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxExceptAttachment
			// 
			this.checkBoxExceptAttachment.AutoSize = true;
			this.checkBoxExceptAttachment.Location = new Point( 9, 112 );
			this.checkBoxExceptAttachment.Name = "checkBoxExceptAttachment";
			this.checkBoxExceptAttachment.Size = new Size( 17, 15 );
			this.checkBoxExceptAttachment.TabIndex = 6;
			this.checkBoxExceptAttachment.UseDefaultStyle = true;
			this.checkBoxExceptAttachment.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxExceptSubject
			// 
			this.checkBoxExceptSubject.AutoSize = true;
			this.checkBoxExceptSubject.Location = new Point( 9, 80 );
			this.checkBoxExceptSubject.Name = "checkBoxExceptSubject";
			this.checkBoxExceptSubject.Size = new Size( 17, 15 );
			this.checkBoxExceptSubject.TabIndex = 4;
			this.checkBoxExceptSubject.UseDefaultStyle = true;
			this.checkBoxExceptSubject.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxExceptFrom
			// 
			this.checkBoxExceptFrom.AutoSize = true;
			this.checkBoxExceptFrom.Location = new Point( 9, 48 );
			this.checkBoxExceptFrom.Name = "checkBoxExceptFrom";
			this.checkBoxExceptFrom.Size = new Size( 17, 15 );
			this.checkBoxExceptFrom.TabIndex = 2;
			this.checkBoxExceptFrom.UseDefaultStyle = true;
			this.checkBoxExceptFrom.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// checkBoxExceptAccount
			// 
			this.checkBoxExceptAccount.AutoSize = true;
			this.checkBoxExceptAccount.Location = new Point( 9, 16 );
			this.checkBoxExceptAccount.Name = "checkBoxExceptAccount";
			this.checkBoxExceptAccount.Size = new Size( 17, 15 );
			this.checkBoxExceptAccount.TabIndex = 0;
			this.checkBoxExceptAccount.UseDefaultStyle = true;
			this.checkBoxExceptAccount.CheckedChanged += new EventHandler( this.onCheckBoxCondition_CheckedChanged );
			// 
			// panelTabs
			// 
			this.panelTabs.BackColor = Color.FromArgb( 241, 241, 241 );
			this.panelTabs.Controls.Add( this.customTabs );
			this.panelTabs.Dock = DockStyle.Top;
			this.panelTabs.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.panelTabs.Location = new Point( 6, 246 );
			this.panelTabs.Margin = new Padding( 0 );
			this.panelTabs.Name = "panelTabs";
			this.panelTabs.Padding = new Padding( 6, 0, 0, 0 );
			this.panelTabs.Size = new Size( 576, 30 );
			this.panelTabs.TabIndex = 2;
			// 
			// customTabs
			// 
			this.customTabs.ActiveTabBorderColor = Color.Transparent;
			this.customTabs.ActiveTabColor = Color.FromArgb( 255, 255, 255 );
			this.customTabs.ActiveTabFontColor = Color.FromArgb( 38, 38, 38 );
			this.customTabs.AdditionalTitleColor = Color.FromArgb( 0, 114, 198 );
			this.customTabs.AdditionalTitleFont = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.customTabs.BackgroundColor = Color.FromArgb( 240, 240, 240 );
			this.customTabs.Cursor = Cursors.Default;
			this.customTabs.Dock = DockStyle.Top;
			this.customTabs.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.customTabs.Location = new Point( 6, 0 );
			this.customTabs.Margin = new Padding( 0 );
			this.customTabs.Minimized = false;
			this.customTabs.MinimizedBorderColor = Color.Transparent;
			this.customTabs.MinimumSize = new Size( 0, 30 );
			this.customTabs.Name = "customTabs";
			this.customTabs.SelectedIndex = 0;
			this.customTabs.ShowCaptions = false;
			this.customTabs.Size = new Size( 570, 30 );
			this.customTabs.Style = default( CustomTabsStyle );
			this.customTabs.TabColor = Color.FromArgb( 240, 240, 240 );
			this.customTabs.TabFontColor = Color.FromArgb( 38, 38, 38 );
			this.customTabs.TabHighlightColor = Color.Transparent;
			this.customTabs.TabIndex = 6;
			customTab1.AcitveImage = null;
			customTab1.AdditionalTitle = null;
			customTab1.Image = null;
			customTab1.Title = "Conditions";
			customTab1.TooltipText = "";
			customTab1.TooltipTitle = "";
			customTab2.AcitveImage = null;
			customTab2.AdditionalTitle = null;
			customTab2.Image = null;
			customTab2.Title = "Exceptions";
			customTab2.TooltipText = "";
			customTab2.TooltipTitle = "";
			this.customTabs.Tabs = new CustomTab[] { customTab1, customTab2 };
			this.customTabs.TooltipShowDelay = 500;
			this.customTabs.TopBorderColor = Color.Transparent;
			this.customTabs.TabChanged += new EventHandler( this.onCustomTabs_TabChanged );
			// 
			// panelTop
			// 
			this.panelTop.BackColor = Color.FromArgb( 241, 241, 241 );
			this.panelTop.Controls.Add( this.labelBCC );
			this.panelTop.Controls.Add( this.labelCC );
			this.panelTop.Controls.Add( this.textBoxBCC );
			this.panelTop.Controls.Add( this.textBoxCC );
			this.panelTop.Controls.Add( this.buttonSelectRecipients );
			this.panelTop.Controls.Add( this.memoEditRecipients );
			this.panelTop.Controls.Add( this.radioApplyMatched );
			this.panelTop.Controls.Add( this.radioApplyAll );
			this.panelTop.Controls.Add( this.labelSendRecipients );
			this.panelTop.Controls.Add( this.textBoxRuleName );
			this.panelTop.Controls.Add( this.labelAddText );
			this.panelTop.Dock = DockStyle.Top;
			this.panelTop.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.panelTop.Location = new Point( 6, 0 );
			this.panelTop.Margin = new Padding( 0 );
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new Size( 576, 246 );
			this.panelTop.TabIndex = 1;
			// 
			// labelBCC
			// 
			this.labelBCC.AutoSize = true;
			this.labelBCC.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelBCC.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.labelBCC.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.labelBCC.LabelType = LabelType.Normal;
			this.labelBCC.Location = new Point( 12, 150 );
			this.labelBCC.Name = "labelBCC";
			this.labelBCC.Size = new Size( 26, 15 );
			this.labelBCC.TabIndex = 9;
			this.labelBCC.Text = "BCC:";
			// 
			// labelCC
			// 
			this.labelCC.AutoSize = true;
			this.labelCC.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelCC.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.labelCC.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.labelCC.LabelType = LabelType.Normal;
			this.labelCC.Location = new Point( 12, 120 );
			this.labelCC.Name = "labelCC";
			this.labelCC.Size = new Size( 19, 15 );
			this.labelCC.TabIndex = 8;
			this.labelCC.Text = "CC:";
			// 
			// textBoxBCC
			// 
			this.textBoxBCC.AllowOnlyNumbers = false;
			this.textBoxBCC.AutoResetErrorMode = true;
			this.textBoxBCC.AutoScroll = false;
			this.textBoxBCC.ErrorMode = default( TextBoxErrorMode );
			this.textBoxBCC.Location = new Point( 47, 146 );
			this.textBoxBCC.Margin = new Padding( 30, 3, 3, 3 );
			this.textBoxBCC.MaxLength = 32767;
			this.textBoxBCC.Multiline = false;
			this.textBoxBCC.Name = "textBoxBCC";
			this.textBoxBCC.NullValue = null;
			this.textBoxBCC.PasswordChar = '\0';
			this.textBoxBCC.Placeholder = null;
			this.textBoxBCC.ReadOnly = false;
			this.textBoxBCC.ShortcutsEnabled = true;
			this.textBoxBCC.ShowButtonsOnlyFocused = false;
			this.textBoxBCC.Size = new Size( 481, 24 );
			this.textBoxBCC.TabIndex = 3;
			this.textBoxBCC.UseDefaultStyle = true;
			// 
			// textBoxCC
			// 
			this.textBoxCC.AllowOnlyNumbers = false;
			this.textBoxCC.AutoResetErrorMode = true;
			this.textBoxCC.AutoScroll = false;
			this.textBoxCC.ErrorMode = default( TextBoxErrorMode );
			this.textBoxCC.Location = new Point( 47, 116 );
			this.textBoxCC.Margin = new Padding( 30, 3, 3, 3 );
			this.textBoxCC.MaxLength = 32767;
			this.textBoxCC.Multiline = false;
			this.textBoxCC.Name = "textBoxCC";
			this.textBoxCC.NullValue = null;
			this.textBoxCC.PasswordChar = '\0';
			this.textBoxCC.Placeholder = null;
			this.textBoxCC.ReadOnly = false;
			this.textBoxCC.ShortcutsEnabled = true;
			this.textBoxCC.ShowButtonsOnlyFocused = false;
			this.textBoxCC.Size = new Size( 481, 24 );
			this.textBoxCC.TabIndex = 2;
			this.textBoxCC.UseDefaultStyle = true;
			// 
			// buttonSelectRecipients
			// 
			this.buttonSelectRecipients.Badge = -1;
			this.buttonSelectRecipients.BadgeImage = null;
			this.buttonSelectRecipients.BadgePaddings = new Padding( 0, 0, 0, 0 );
			this.buttonSelectRecipients.ButtonType = ButtonType.Image;
			this.buttonSelectRecipients.DisabledBadgeImage = null;
			this.buttonSelectRecipients.DisabledImage = null;
			this.buttonSelectRecipients.DisabledImageSprite = null;
			this.buttonSelectRecipients.DisableTableStyle = false;
			this.buttonSelectRecipients.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.buttonSelectRecipients.Image = AddinImages.address_book_96;
			this.buttonSelectRecipients.ImageSprite = null;
			this.buttonSelectRecipients.Location = new Point( 534, 116 );
			this.buttonSelectRecipients.MinimumSize = new Size( 24, 24 );
			this.buttonSelectRecipients.Name = "buttonSelectRecipients";
			this.buttonSelectRecipients.Size = new Size( 30, 54 );
			this.buttonSelectRecipients.TabIndex = 4;
			this.buttonSelectRecipients.Text = null;
			this.buttonSelectRecipients.WithArrow = false;
			this.buttonSelectRecipients.Click += new EventHandler( this.onButtonSelectRecipients_Click );
			// 
			// memoEditRecipients
			// 
			this.memoEditRecipients.EditValue = "CC:\r\nBCC:";
			this.memoEditRecipients.Location = new Point( 365, 184 );
			this.memoEditRecipients.Margin = new Padding( 3, 6, 6, 6 );
			this.memoEditRecipients.Name = "memoEditRecipients";
			this.memoEditRecipients.Properties.Appearance.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.memoEditRecipients.Properties.Appearance.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.memoEditRecipients.Properties.Appearance.Options.UseFont = true;
			this.memoEditRecipients.Properties.Appearance.Options.UseForeColor = true;
			this.memoEditRecipients.Properties.LinesCount = 2;
			this.memoEditRecipients.Properties.LookAndFeel.SkinName = "Ixnenex_Blue1";
			this.memoEditRecipients.Properties.ReadOnly = true;
			this.memoEditRecipients.Properties.ScrollBars = ScrollBars.None;
			this.memoEditRecipients.Properties.WordWrap = false;
			this.memoEditRecipients.Size = new Size( 199, 48 );
			this.memoEditRecipients.TabIndex = 2;
			this.memoEditRecipients.Visible = false;
			// 
			// radioApplyMatched
			// 
			this.radioApplyMatched.AutoSize = true;
			this.radioApplyMatched.Location = new Point( 9, 208 );
			this.radioApplyMatched.Name = "radioApplyMatched";
			this.radioApplyMatched.Size = new Size( 333, 19 );
			this.radioApplyMatched.TabIndex = 6;
			this.radioApplyMatched.Text = "Apply the rule only if the message meets certain conditions";
			this.radioApplyMatched.UseDefaultStyle = true;
			this.radioApplyMatched.CheckedChanged += new EventHandler( this.onButtonApplyAll_CheckedChanged );
			// 
			// radioApplyAll
			// 
			this.radioApplyAll.AutoSize = true;
			this.radioApplyAll.Location = new Point( 9, 184 );
			this.radioApplyAll.Name = "radioApplyAll";
			this.radioApplyAll.Size = new Size( 341, 19 );
			this.radioApplyAll.TabIndex = 5;
			this.radioApplyAll.Text = "Apply the rule for all outgoing e-mail messages in all profiles";
			this.radioApplyAll.UseDefaultStyle = true;
			this.radioApplyAll.CheckedChanged += new EventHandler( this.onButtonApplyAll_CheckedChanged );
			// 
			// labelSendRecipients
			// 
			this.labelSendRecipients.AutoSize = true;
			this.labelSendRecipients.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelSendRecipients.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.labelSendRecipients.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.labelSendRecipients.LabelType = LabelType.Normal;
			this.labelSendRecipients.Location = new Point( 12, 90 );
			this.labelSendRecipients.Name = "labelSendRecipients";
			this.labelSendRecipients.Size = new Size( 254, 15 );
			this.labelSendRecipients.TabIndex = 2;
			this.labelSendRecipients.Text = "Send CC and/or BCC to the following recipients:";
			// 
			// textBoxRuleName
			// 
			this.textBoxRuleName.AllowOnlyNumbers = false;
			this.textBoxRuleName.AutoResetErrorMode = true;
			this.textBoxRuleName.AutoScroll = false;
			this.textBoxRuleName.ErrorMode = default( TextBoxErrorMode );
			this.textBoxRuleName.Location = new Point( 12, 50 );
			this.textBoxRuleName.Margin = new Padding( 30, 3, 3, 3 );
			this.textBoxRuleName.MaxLength = 32767;
			this.textBoxRuleName.Multiline = false;
			this.textBoxRuleName.Name = "textBoxRuleName";
			this.textBoxRuleName.NullValue = null;
			this.textBoxRuleName.PasswordChar = '\0';
			this.textBoxRuleName.Placeholder = null;
			this.textBoxRuleName.ReadOnly = false;
			this.textBoxRuleName.ShortcutsEnabled = true;
			this.textBoxRuleName.ShowButtonsOnlyFocused = false;
			this.textBoxRuleName.Size = new Size( 552, 24 );
			this.textBoxRuleName.TabIndex = 1;
			this.textBoxRuleName.UseDefaultStyle = true;
			// 
			// labelAddText
			// 
			this.labelAddText.AutoSize = true;
			this.labelAddText.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelAddText.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.labelAddText.ForeColor = Color.FromArgb( 38, 38, 38 );
			this.labelAddText.LabelType = LabelType.Normal;
			this.labelAddText.Location = new Point( 12, 24 );
			this.labelAddText.Name = "labelAddText";
			this.labelAddText.Size = new Size( 59, 15 );
			this.labelAddText.TabIndex = 0;
			this.labelAddText.Text = "Rule name:";
			// 
			// frmRuleProperty
			// 
			this.AutoScaleDimensions = new SizeF( 96F, 96F );
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb( 241, 241, 241 );
			this.ClientSize = new Size( 588, 567 );
			this.Controls.Add( this.dialogTemplate );
			this.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ( (Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRuleProperty";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Rule Settings";
			this.dialogTemplate.InnerPanel.ResumeLayout( false );
			this.panelConditions.ResumeLayout( false );
			this.panelConditions.PerformLayout();
			this.panelExceptions.ResumeLayout( false );
			this.panelExceptions.PerformLayout();
			this.panelTabs.ResumeLayout( false );
			this.panelTop.ResumeLayout( false );
			this.panelTop.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.memoEditRecipients.Properties ) ).EndInit();
			this.ResumeLayout( false );
		}
		#endregion
    }
}
