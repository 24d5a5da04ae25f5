using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Templates
{
	public partial class trialForm : Form
	{
		private AdxThreadInfo threadInfo;

		private RegistratorInfo info;

		/// <summary>
		/// The trial state is read from the thread info when it is set. Until then the form shows
		/// the expired state.
		/// </summary>
		public AdxThreadInfo ThreadInfo
		{
			get { return this.threadInfo; }
			set
			{
				this.threadInfo = value;
				if (this.threadInfo != null && this.threadInfo.Properties != null && this.threadInfo.Properties.ProductIcon != null)
				{
					this.ShowIcon = true;
					this.Icon = this.threadInfo.Properties.ProductIcon;
				}
				else
				{
					this.ShowIcon = false;
				}
				this.loadTrialState();
			}
		}

		public trialForm(RegistratorInfo _info)
		{
			this.InitializeComponent();
			this.toolTip.SetToolTip(buttonHome, Localization.ui.barBtnHomeHint);
			this.toolTip.SetToolTip(buttonHelp, Localization.ui.barBtnHelpHint);
			this.toolTip.SetToolTip(buttonSupport, Localization.ui.barBtnSupportHint);
			this.info = _info;
			this.loadInfo();
			this.loadTrialState();
			this.ActiveControl = this.btnClose;
		}

		/// <summary>
		/// True when there is no thread info or it has no trial days left.
		/// </summary>
		private bool TrialExpired
		{
			get { return this.threadInfo == null || this.threadInfo.TrialDays <= 0; }
		}

		private void loadInfo()
		{
			// The caller passes the uninstall code in ProductVersion, so the version shown comes
			// from the thread info properties instead.
			this.Text = this.Text + info.ProductName;
			this.lblProductName.Text = info.ProductName;
			this.lblVersion.Text = string.Empty;
		}

		private void loadTrialState()
		{
			if (this.threadInfo != null && this.threadInfo.Properties != null)
				this.lblVersion.Text = this.threadInfo.Properties.ProductVersion;

			if (this.TrialExpired)
			{
				this.lblTrialState.ForeColor = Color.DarkRed;
				this.lblTrialState.Text = Localization.ui.trialExpiredMessage;
				this.lblTrialNote.Text = Localization.ui.trialExpiredMessage2;
				this.lblTrialNote.Visible = true;
				// Closing an expired trial tells the caller to stop.
				this.btnClose.Text = "Close";
				this.btnClose.DialogResult = DialogResult.Abort;
			}
			else
			{
				this.lblTrialState.ForeColor = Color.Black;
				this.lblTrialState.Text = string.Format(Localization.ui.trialVersionMessage, this.threadInfo.TrialDays);
				this.lblTrialNote.Visible = false;
				// Continuing a running trial answers OK, which its callers take as leave to go on.
				this.btnClose.Text = "Continue";
				this.btnClose.DialogResult = DialogResult.OK;
			}
		}

		private void onRegKeyClick(object sender, EventArgs e)
		{
			if (this.threadInfo == null)
				return;

			this.TopMost = false;
			// Only a successful activation reported by the thread info closes the form with OK.
			if (this.threadInfo.Activate())
			{
				this.DialogResult = DialogResult.OK;
				return;
			}

			this.loadTrialState();
			this.lblActivateResult.Text = "The product was not activated.";
			this.lblActivateResult.Visible = true;
		}

		private void onBuyNowClick(object sender, EventArgs e)
		{
			// TopMost is dropped first so the opened page is not hidden behind this dialog.
			this.TopMost = false;
			Process.Start(this.info.ProductBuyPage);
		}

		private void onHomeClick(object sender, EventArgs e)
		{
			this.TopMost = false;
			adxHtmlHelp.ShowHelp(Localization.strings.ProductLogoLink);
		}

		private void onHelpClick(object sender, EventArgs e)
		{
			Process.Start(info.ProductHelpString);
		}
	}
}
