using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Templates
{
   public partial class aboutForm : Form
   {
        /// <summary>
        /// Handled in WndProc. A nonzero WParam means the application is being activated, and zero
        /// means it is being deactivated.
        /// </summary>
        private const int WM_ACTIVATEAPP = 0x001C;
        private const uint WM_CLOSE = 0x10;

        /// <summary>
        /// The ThreadInfo setter also decides the window icon, and onRegKeyClick clears this
        /// object's cache entry after key entry.
        /// </summary>
        private AdxThreadInfo threadInfo;

        private RegistratorInfo info;

        private bool keepFormTopMost;

        public AdxThreadInfo ThreadInfo
        {
            get { return this.threadInfo; }
            // The icon is shown only when threadInfo, its Properties and ProductIcon are all
            // non-null. Assigning null later turns a shown icon off again.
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
            }
        }

        /// <summary>
        /// The setter only reassigns the field. The panel already placed inside panelControl1 by
        /// the designer stays on the form, while later code here works with whatever panel the
        /// field holds.
        /// </summary>
        public Panel CenterPanel
        {
            get
            {
                return panelIxneNex;
            }
            set 
            { 
                panelIxneNex = value; 
            }
        }

		/// <summary>
		/// InitializeComponent must come first because every later step touches designer controls,
		/// and centering needs the Size it sets. loadInfo runs after the skin step so its label
		/// positions use the final fonts. Focus goes to btnOk, whose DialogResult is Cancel.
		/// </summary>
		public aboutForm(RegistratorInfo _info)
      {
         this.InitializeComponent();
         adxSkinOL.SetTooltip(buttonHome, Localization.ui.barBtnHome, Localization.ui.barBtnHomeHint);
         adxSkinOL.SetTooltip(buttonSupport, Localization.ui.barBtnSupport, Localization.ui.barBtnSupportHint);
         adxSkinOL.SetTooltip(buttonHelp, Localization.ui.barBtnHelp, Localization.ui.barBtnHelpHint);
			this.info = _info;
			this.applyDefaultSkinStyle();
			this.keepFormTopMost = false;
			this.loadInfo();
			this.centerWindowInBackgroundWindow(false);
			this.ActiveControl = this.btnOk;
		}

		/// <summary>
		/// The chained constructor has already centered the form over the foreground window, and
		/// this call replaces that Location. For example, a control at screen (100,200) sized
		/// 800x600 with a 360x364 form gives (320,318).
		/// </summary>
		public aboutForm(RegistratorInfo info, Control centerInControl)
			: this(info)
		{
			centerWindowInControl(centerInControl);
		}

		public aboutForm(RegistratorInfo info, Rectangle centerInExcelWindow)
			: this(info)
		{
			this.centerWindowInExcel(centerInExcelWindow);
		}

		/// <summary>
		/// The base constructor already ran this with false. Calling it again re-centers the form
		/// and, when office2013 is true, also makes it TopMost.
		/// </summary>
		public aboutForm(RegistratorInfo info, bool office2013)
			: this(info)
		{
			this.centerWindowInBackgroundWindow(office2013);
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll")]
		static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Only acts when keepFormTopMost is set, which the constructor clears, and the form is
		/// visible. On activation the form is raised above others, and on deactivation TopMost is
		/// dropped so it stops covering other applications. The message always reaches
		/// base.WndProc.
		/// </summary>
		protected override void WndProc(ref Message msg)
		{
			switch (msg.Msg)
			{
				case WM_ACTIVATEAPP:
					if (this.keepFormTopMost)
					{
						Boolean activated = ((int)msg.WParam) != 0;
						if (this.Visible)
						{
							if (activated)
							{
								TopMost = true;
								Show();
							}
							else
							{
								TopMost = false;
							}
						}
					}
					break;
				default:
					break;
			}
			base.WndProc(ref msg);
		}

		private void applyDefaultSkinStyle()
		{


			// In this branch the panel's background image is removed and the picture box is sized
			// to the DPI image instead. Otherwise the designer background stays and the picture
			// box is hidden.
			if (this.info.IsOutlookCollection)
			{
				this.InitImgControl();

				this.imgExcelColectionAbout.Visible = true;
				this.panelIxneNex.BackgroundImage = null;
				Image img = DPIImages.AboutExcelCollection;
				this.imgExcelColectionAbout.Size = img.Size;
				this.imgExcelColectionAbout.Image = img;
				this.imgExcelColectionAbout.Invalidate();
			}
			else
			{
				this.panelIxneNex.BackgroundImage = ImagesOutlook.m_about_pane_bg_ol;
				this.imgExcelColectionAbout.Visible = false;
			}

         // Below 120 DPI the product name uses 12 pt light. At 120 DPI or more it uses 10 pt
         // regular.
         var font = new Font("Segoe UI Light", 12F);
         if (WinAPI.GetSystemDpi >= 120)
         {
            if (WinAPI.GetSystemDpi >= 144)
            {
               font = new Font("Segoe UI", 10F);
            }
            else
            {
               font = new Font("Segoe UI", 10F);
            }
         }

			this.lblProductName.Font = font;
			this.lblProductName.ForeColor = Color.FromArgb(34, 34, 34);

			// Replaces the designer's fixed-size images with the DPI-dependent ones.
			this.buttonHome.Image = DPIImages.Outlook.Home;
			this.buttonSupport.Image = DPIImages.Outlook.Mail;
			this.buttonHelp.Image = DPIImages.Outlook.Help;
		}

		public void InitImgControl()
		{
			this.imgExcelColectionAbout.TabStop = false;
			this.imgExcelColectionAbout.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgExcelColectionAbout.BackColor = Color.Transparent;
			this.imgExcelColectionAbout.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.imgExcelColectionAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		}

		/// <summary>
		/// Integer centering: a (0,0,1000,800) rectangle with a 360x364 form gives (320,218). A
		/// form larger than the rectangle gets a negative offset and starts before its edge.
		/// </summary>
		void centerWindowInExcel(Rectangle centerInExcelWindow)
		{
			Point newLocation = new Point();
			newLocation.X = centerInExcelWindow.X + (centerInExcelWindow.Size.Width - this.Size.Width) / 2;
			newLocation.Y = centerInExcelWindow.Y + (centerInExcelWindow.Size.Height - this.Size.Height) / 2;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = newLocation;
		}

		void centerWindowInControl(Control centerInControl)
		{
			// PointToScreen turns the control's client origin into screen coordinates so the form
			// can be placed in screen space.
			Point pt = centerInControl.PointToScreen(Point.Empty);
			Point newLocation = new Point();
			newLocation.X = pt.X + (centerInControl.Size.Width - this.Size.Width) / 2;
			newLocation.Y = pt.Y + (centerInControl.Size.Height - this.Size.Height) / 2;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = newLocation;
		}

		/// <summary>
		/// If no foreground window is found, newLocation stays (0,0) and the form opens at the
		/// screen origin. StartPosition must be Manual for Location to be used when shown.
		/// </summary>
		void centerWindowInBackgroundWindow(bool office2013)
		{
			Point newLocation = new Point();
			IntPtr foregroundWindow = WinAPI.GetForegroundWindow();//get the active window
			if (foregroundWindow != IntPtr.Zero)
			{
				WinAPI.RECT foregroundWindowInfo;
				WinAPI.GetWindowRect(foregroundWindow, out foregroundWindowInfo);
				newLocation.X = foregroundWindowInfo.Left + (foregroundWindowInfo.Right - foregroundWindowInfo.Left - this.Size.Width) / 2;
				newLocation.Y = foregroundWindowInfo.Top + (foregroundWindowInfo.Bottom - foregroundWindowInfo.Top - this.Size.Height) / 2;
			}
			this.StartPosition = FormStartPosition.Manual;
			this.Location = newLocation;
			if (office2013)
			{
				TopMost = true;
			}
		}

		private void loadInfo()
      {
			 this.lblCopyRight.Text = string.Format(Localization.ui.copyrightMessage, DateTime.Now.Date.Year.ToString());
			 this.lblProductName.Text = info.ProductName;
			 this.lblVersion.Text = info.ProductVersion;

			 // Appended to the designer title "About ". The short name is used unless it is null
			 // or empty, in which case the full name is used.
			 this.Text = this.Text + (String.IsNullOrEmpty(info.ProductNameShort) ? info.ProductName : info.ProductNameShort);

			 // Property3 is read as registered, Property4 as evalMode, and Property7 as days. The
			 // casts throw if these return other types.
			 if (info.Obj != null)
			 {
				 bool registered = (bool)info.Obj.GetType().InvokeMember("Property3", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				 bool evalMode = (bool)info.Obj.GetType().InvokeMember("Property4", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				 int days = (int)info.Obj.GetType().InvokeMember("Property7", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				 // Only when both flags are true are the name and key from Property5 and Property6
				 // shown and the purchase buttons hidden. Otherwise the text turns red. A days
				 // value of 0 or less gives the expired text, and 12 gives the trial message
				 // formatted with 12.
				 if (evalMode && registered)
				 {
					lblRegKey.ForeColor = Color.Black;
					lblUserName.ForeColor = Color.Black;
					btnBuyNow.Visible = false;
					btnRegKey.Visible = false;
					lblUserName.Text = (string)info.Obj.GetType().InvokeMember("Property5", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
					lblRegKey.Text = (string)info.Obj.GetType().InvokeMember("Property6", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				 }
				 else
				 {				   
					lblRegKey.ForeColor = Color.DarkRed;
					lblUserName.ForeColor = Color.DarkRed;
					lblUserName.Text = Localization.ui.unregistredUserName;

					if (days <= 0)
						lblRegKey.Text = Localization.ui.trialExpiredMessage;
					else
						lblRegKey.Text = string.Format(Localization.ui.trialVersionMessage, days);
				 }
			 }
			 else
			 {
				 // Without Obj, a free product hides the name and purchase buttons and relabels
				 // the key row. A paid one shows threadErrorMessage in red with the buttons still
				 // visible.
				 if (info.IsFree)
				 {
					lblUserName.Visible = false;
					btnBuyNow.Visible = false;
					btnRegKey.Visible = false;
					labelControl3.Font = new Font(labelControl3.Font, FontStyle.Bold);
					labelControl3.Text = Localization.ui.FreeMessage;
					lblRegKey.Text = Localization.ui.FreeMessage2;
				 }
				 else
				 {
					lblRegKey.ForeColor = Color.DarkRed;
					lblUserName.ForeColor = Color.DarkRed;
					lblUserName.Text = Localization.ui.unregistredUserName;
					lblRegKey.Text = Localization.ui.threadErrorMessage;
				 }
			 }

			 // Runs after the texts are set so lblVersion follows labelVersion on its row and
			 // lblBeta follows lblVersion.
			 this.lblVersion.Location = new Point(labelVersion.Right, labelVersion.Top);
			 this.lblBeta.Location = new Point(lblVersion.Right, labelVersion.Top);
       }

		private void onOkClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void onRegKeyClick(object sender, System.EventArgs e)
		{
			if (this.info.Obj != null)
			{
				// Passes the product name, the help string and a host name. Cached thread info is
				// then cleared before the state is read again.
				this.info.Obj.GetType().InvokeMember("Method2", System.Reflection.BindingFlags.InvokeMethod, null, this.info.Obj, new object[] { this.info.ProductName, this.info.ProductHelpString, "Outlook" });

				if (this.ThreadInfo != null)
					AdxThreadInfoCache.Clear(this.ThreadInfo);

				bool registered = (bool)info.Obj.GetType().InvokeMember("Property3", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				int days = (int)info.Obj.GetType().InvokeMember("Property7", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				// Here only Property3 decides the display, while loadInfo also requires Property4.
				if (registered)
				{
				  lblRegKey.ForeColor = Color.Black;
				  lblUserName.ForeColor = Color.Black;
				  btnBuyNow.Visible = false;
				  btnRegKey.Visible = false;
				  lblUserName.Text = (string)info.Obj.GetType().InvokeMember("Property5", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				  lblRegKey.Text = (string)info.Obj.GetType().InvokeMember("Property6", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				}
				else
				{
				  lblRegKey.ForeColor = Color.DarkRed;
				  lblUserName.ForeColor = Color.DarkRed;
				  lblUserName.Text = Localization.ui.unregistredUserName;
				  if (days <= 0)
					lblRegKey.Text = Localization.ui.trialExpiredMessage;
				  else
					lblRegKey.Text = string.Format(Localization.ui.trialVersionMessage, days);
				}
			}
		}

		private void onBuyNowClick(object sender, System.EventArgs e)
		{
			// TopMost is cleared before opening the buy page so the window it opens can come in
			// front of the dialog.
			this.TopMost = false;
			Process.Start(this.info.ProductBuyPage);
		}

		private void onFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets the form see keys before the focused control. A non-None
			// DialogResult closes the modal dialog.
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}

			// Calls Method4 on Obj, blanks the labels, then rereads Property4, Property3 and
			// Property7 to decide the buttons and messages.
			if (e.Alt && e.Control && e.Shift && e.KeyCode == Keys.U
				&& this.info.Obj != null)
			{
				this.info.Obj.GetType().InvokeMember("Method4", System.Reflection.BindingFlags.InvokeMethod, null, this.info.Obj, null);
				this.lblRegKey.Text = Localization.ui.unregistredUserName;
				this.lblUserName.Text = String.Empty;

				bool evalMode = (bool)info.Obj.GetType().InvokeMember("Property4", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				bool registered = (bool)info.Obj.GetType().InvokeMember("Property3", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				int days = (int)info.Obj.GetType().InvokeMember("Property7", System.Reflection.BindingFlags.GetProperty, null, info.Obj, null);
				if (evalMode && registered)
				{
					btnBuyNow.Visible = false;
					btnRegKey.Visible = false;
				}
				else
				{
					btnBuyNow.Visible = true;
					btnRegKey.Visible = true;
					lblRegKey.ForeColor = Color.DarkRed;
					lblUserName.ForeColor = Color.DarkRed;
					lblUserName.Text = Localization.ui.unregistredUserName;

					if (days <= 0)
						lblRegKey.Text = Localization.ui.trialExpiredMessage;
					else
						lblRegKey.Text = string.Format(Localization.ui.trialVersionMessage, days);
				}
			}
		}

        private void onBetaVisibleChanged(object sender, EventArgs e)
        {
            // Keeps the beta label 3 px right of the version text whenever its visibility changes.
            // The designer starts it hidden.
            lblBeta.Location = new Point(lblVersion.Right + 3, lblVersion.Location.Y);
        }

		private void onHomeClick(object sender, EventArgs e)
		{
			// Dropped so the help window opened next can appear above the dialog.
			TopMost = false;
			adxHtmlHelp.ShowHelp(Localization.strings.ProductLogoLink);
		}

		private void onHelpClick(object sender, EventArgs e)
		{
			// Opens ProductHelpString through the shell.
			Process.Start(info.ProductHelpString);
		}

		private void onSupportClick(object sender, EventArgs e)
		{
			// A non-None DialogResult closes the modal dialog. Ignore tells the ShowDialog caller
			// that support was chosen. It is set on this form, which need not be the active one.
			this.DialogResult = DialogResult.Ignore;
		}
   }
}
