/*
 * Shows a borderless, topmost popup listing the CC and BCC addresses that were added, then fades
 * it out. The constructor builds and scales the controls and starts the fade-in and a 10-second
 * display timer, so callers only need SetLocation and UpdateText. SetLocation hides rows, shrinks
 * and places the form, and UpdateText fills the visible rows. The fields isTimerRun, isMouseHover
 * and isShowOptions link the timer and mouse handlers. A fade-out starts when the timer ends with
 * the pointer outside the form, or when the pointer leaves after the timer. Hovering during a
 * fade-out reverses it, and a completed fade closes the form unless the settings form is open.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.AutoBCC.Forms;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Styles;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Windows.Forms;
using System.Drawing;
using ObroVik.NativeMethods;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.AutoBCC
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AutoBccPopup : CommonFormOutlook
    {
        /// <summary>
        /// True while the settings form opened from buttonOptions is showing, so a finished
        /// fade-out hides the popup instead of closing it.
        /// </summary>
        private bool isShowOptions = false;
        private bool isMouseHover = false;
        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.AdxControls.Label labelCaption;
        private ObroVik.AddIns.AdxControls.Label labelCC;
        private ObroVik.AddIns.AdxControls.Label labelBCC;
        private ObroVik.AddIns.AdxControls.Label labelCcValue;
        private ObroVik.AddIns.AdxControls.Label labelBccValue;
        private ObroVik.AddIns.AdxControls.Button buttonClose;
        private ObroVik.AddIns.AdxControls.Button buttonOptions;
        /// <summary>
        /// Stays true until the 10-second timer fires; until then, moving the pointer off the form
        /// does not start a fade-out.
        /// </summary>
        private bool isTimerRun = true;

        public AutoBccPopup()
        {
            this.InitializeComponent();

            // color
            this.initColor();

            // DPI manually
            DPIUtils.RelocateDPIManually(this, true, true);

            // Language
            this.applyLanguage();
            this.buttonClose.ImageSprite = AddinDPISprites.CloseOpacity32;
            this.buttonOptions.ImageSprite = AddinDPISprites.OptionsOpacity32;
            // The options button is hidden when the admin option LockInOutlook is set, and the
            // sprite hover handlers check Visible for that reason.
            this.buttonOptions.Visible = !Options.AdminOptions.LockInOutlook;

            // Runs from the constructor, so the fade-in and the 10-second countdown begin before
            // the caller sets the text or the position.
            this.doShowPopup();

        }

        /// <summary>
        /// SuspendLayout keeps ResetDPI from laying out the form once per change, and the finally
        /// block resumes layout even if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();

                this.ResetDPI(this.DPI, this.DPIFactor, true);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void initColor()
        {
            this.labelCaption.ForeColor = Color.Black;
            this.labelCC.ForeColor = Color.Black;
            this.labelCcValue.ForeColor = Color.Black;
            this.labelBCC.ForeColor = Color.Black;
            this.labelBccValue.ForeColor = Color.Black;
        }

        private void applyLanguage()
        {
            this.labelCaption.Text = Localization.ui.labelCaption;
        }

        /// <summary>
        /// Hidden rows keep their designer text. With CC hidden, the BCC row moves up to the CC row
        /// (y 36). With either row hidden, the height drops from 88 to 68 design pixels.
        /// </summary>
        public void SetLocation(bool showCc, bool showBcc)
        {
            this.labelCC.Visible = showCc;
            this.labelCcValue.Visible = showCc;
            this.labelBCC.Visible = showBcc;
            this.labelBccValue.Visible = showBcc;

            if (!showCc)
            {
                this.labelBCC.Location = this.labelCC.Location;
                this.labelBccValue.Location = new Point(this.labelBccValue.Location.X, this.labelCcValue.Location.Y);
            }

            if (!showCc || !showBcc)
            {
                this.Size = new Size(DPIUtils.GetDPISize(370, this.DPI), DPIUtils.GetDPISize(68, this.DPI));

            }

            // Bounds covers the whole primary screen, taskbar included. With a 1920x1080 screen, a
            // 370x88 form and scaling that leaves values unchanged: x = 1920 - 370 - 10 = 1540 and
            // y = 1080 - 88 - 50 = 942.
            Rectangle ScreenSize = Screen.PrimaryScreen.Bounds;
            int xPos = Convert.ToInt32(ScreenSize.Width - this.Size.Width - DPIUtils.GetDPISize(10, this.DPI));
            int yPos = Convert.ToInt32(ScreenSize.Height - this.Size.Height - DPIUtils.GetDPISize(50, this.DPI));

            this.Location = new Point(xPos, yPos);
        }

        /// <summary>
        /// Returns true and sets position to the bottom-right corner of the active Outlook explorer
        /// window, inset by 10 scaled pixels. If there is no explorer, no window handle or
        /// GetWindowPlacement fails, it returns false and leaves position unchanged.
        /// </summary>
        private bool getOutlookExplorerLocation(Size size, ref Point position)
        {
            bool result = false;

            object explorerObject = null;
            try
            {
                IntPtr outlookWindowHandle = IntPtr.Zero;

                explorerObject = (AddinManager.Getinstance().Module.HostApplication as _Application).ActiveExplorer();

                if (explorerObject != null)
                {
                    outlookWindowHandle = AddinManager.Getinstance().Module.GetOutlookWindowHandle(explorerObject);
                }

                if (outlookWindowHandle != IntPtr.Zero)
                {
                    WinAPIShowWindow.WINDOWPLACEMENT lpwndpl = new WinAPIShowWindow.WINDOWPLACEMENT();
                    // GetWindowPlacement requires length to be set to the structure's size before
                    // the call.
                    lpwndpl.length = Marshal.SizeOf(lpwndpl);

                    if (WinAPIShowWindow.GetWindowPlacement(outlookWindowHandle, ref lpwndpl))
                    {
                        WinAPI.RECT rect;
                        WinAPI.GetWindowRect(outlookWindowHandle, out rect);
                        position = new Point(rect.Right - size.Width - DPIUtils.GetDPISize(10, this.DPI), rect.Bottom - size.Height - DPIUtils.GetDPISize(10, this.DPI));
                        result = true;
                    }
                }
            }
            finally
            {
                // The explorer COM object is released in finally, so it is released even if
                // getting the handle or the window rectangle throws.
                if (explorerObject != null)
                {
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(explorerObject);
                }
                explorerObject = null;
            }

            return result;
        }

        /// <summary>
        /// Only rows flagged as shown get new text, so these flags should match the ones passed to
        /// SetLocation.
        /// </summary>
        public void UpdateText(bool showCc, bool showBcc, string valueCc, string valueBcc)
        {
            if (showCc)
            {
                this.labelCC.Text = Localization.ui.labelCC;
                this.labelCcValue.Text = valueCc;
            }

            if (showBcc)
            {
                this.labelBCC.Text = Localization.ui.labelBCC;
                this.labelBccValue.Text = valueBcc;
            }
        }

        private void doShowPopup()
        {
            this.show();

            Timer timerShowPopup = new Timer();
            timerShowPopup.Tick += (sender, e) =>
            {
                // The timer fires once. If the pointer is over the form, the fade-out is left to
                // on_MouseLeave.
                timerShowPopup.Stop();
                this.isTimerRun = false;
                
                if (!this.isMouseHover)
                    this.hide();
            };
            timerShowPopup.Interval = 10000;
            timerShowPopup.Start();
        }

        /// <summary>
        /// Unlike show, this starts from the current opacity, so a fade-out interrupted by hovering
        /// reverses smoothly.
        /// </summary>
        private void showIsMouseHover()
        {
            Timer timerShow = new Timer();
            timerShow.Tick += (sender, e) =>
            {
                if ((this.Opacity = this.Opacity + 0.01) >= 0.98)
                {
                    this.Opacity = 1;
                    timerShow.Stop();
                }
            };
            timerShow.Interval = 5;
            timerShow.Start();
        }

        /// <summary>
        /// Only animates Opacity from 0 to 1 in steps of 0.01 every 5 ms, which is about 98 ticks.
        /// Showing the form itself is up to the caller.
        /// </summary>
        private void show()
        {
            this.Opacity = 0;
            Timer timerShow = new Timer();
            timerShow.Tick += (sender, e) =>
            {
                // Opacity is snapped to 1 at 0.98 so that rounding in the repeated additions
                // cannot leave the loop one step short.
                if ((this.Opacity = this.Opacity + 0.01) >= 0.98)
                {
                    this.Opacity = 1;
                    timerShow.Stop();
                }
            };
            timerShow.Interval = 5;
            timerShow.Start();
        }

        /// <summary>
        /// Fades from 1 in steps of 0.01. When opacity reaches 0.02 or less, after about 98 ticks,
        /// the form is hidden and then closed.
        /// </summary>
        private void hide()
        {
            this.Opacity = 1;
            Timer timerHide = new Timer();
            timerHide.Tick += (sender, e) =>
            {

                // Checked on each tick, so hovering at any point in the fade stops it and starts
                // showIsMouseHover.
                if (this.isMouseHover)
                {
                    timerHide.Stop();
                    this.showIsMouseHover();
                }
                else if ((this.Opacity = this.Opacity - 0.01) <= 0.02)
                {
                    timerHide.Stop();
                    this.Visible = false;
                    
                    if (!this.isShowOptions)
                        this.Close();

                }
            };
            timerHide.Interval = 5;
            timerHide.Start();
        }

        private void onCloseClick(object sender, EventArgs e)
        {
            this.hide();
        }

        private void onButtonOptions_MouseHover(object sender, EventArgs e)
        {
            if (this.buttonOptions != null && this.buttonOptions.Visible)
                this.buttonOptions.ImageSprite = AddinDPISprites.Options;
        }

        private void onButtonOption_MouseLeave(object sender, EventArgs e)
        {
            if (this.buttonOptions != null && this.buttonOptions.Visible)
                this.buttonOptions.ImageSprite = AddinDPISprites.OptionsOpacity32;
        }

        private void onButtonClose_MouseHover(object sender, EventArgs e)
        {
            if (this.buttonClose != null)
                this.buttonClose.ImageSprite = AddinDPISprites.Close;
        }

        private void onButtonClose_MouseLeave(object sender, EventArgs e)
        {
            if (this.buttonClose != null)
                this.buttonClose.ImageSprite = AddinDPISprites.CloseOpacity32;
        }

        /// <summary>
        /// DrawRectangle covers width + 1 pixels, so subtracting 1 keeps the right and bottom edges
        /// of the border inside the client area.
        /// </summary>
        private void onPaint(object sender, PaintEventArgs e)
        {
            Rectangle r = this.DisplayRectangle;
            Pen blueBorderPen = new Pen(Color.FromArgb(48, 146, 211), 1);
            e.Graphics.DrawRectangle(blueBorderPen, r.X, r.Y, r.Width - 1, r.Height - 1);
            blueBorderPen.Dispose(); blueBorderPen = null;
        }

        /// <summary>
        /// isShowOptions is true while the settings form is showing. If a fade-out ends during that
        /// time, it only hides the popup, and the popup is closed here once ShowDialogEx returns.
        /// </summary>
        private void onOptionsClick(object sender, EventArgs e)
        {
            this.isShowOptions = true;

            frmSettings s = new frmSettings(null);
            s.ShowInTaskbar = true;
            s.TopMost = true;
            s.ShowDialogEx(null);
            this.Close();

            this.isShowOptions = false;
        }

        private void on_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child label or button, so the
            // cursor position is checked before hover is cleared.
            Point mouseLocation = this.PointToClient(Cursor.Position);
            if (!this.ClientRectangle.Contains(mouseLocation))
            {
                isMouseHover = false;
                if (!this.isTimerRun)
                    this.hide();
            }
        }

        private void on_MouseEnter(object sender, EventArgs e)
        {
            isMouseHover = true;
        }

        /// <summary>
        /// The designer components container is disposed only on explicit disposal, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes are 96-DPI design pixels. AutoScaleMode is None because the constructor scales the
        /// form through DPIUtils.RelocateDPIManually. The Paint and mouse handlers that drive the
        /// border and fading are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new ObroVik.AddIns.AdxControls.Label();
            this.labelCC = new ObroVik.AddIns.AdxControls.Label();
            this.labelBCC = new ObroVik.AddIns.AdxControls.Label();
            this.labelCcValue = new ObroVik.AddIns.AdxControls.Label();
            this.labelBccValue = new ObroVik.AddIns.AdxControls.Label();
            this.buttonOptions = new ObroVik.AddIns.AdxControls.Button();
            this.buttonClose = new ObroVik.AddIns.AdxControls.Button();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelCaption.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelCaption.ForeColor = Color.FromArgb(82, 82, 82);
            this.labelCaption.LabelType = LabelType.Header;
            this.labelCaption.Location = new Point(19, 13);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new Size(254, 15);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "Auto BCC has added the following addresses:";
            // 
            // labelCC
            // 
            this.labelCC.AutoSize = true;
            this.labelCC.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelCC.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelCC.ForeColor = Color.FromArgb(82, 82, 82);
            this.labelCC.LabelType = LabelType.Header;
            this.labelCC.Location = new Point(19, 36);
            this.labelCC.Name = "labelCC";
            this.labelCC.Size = new Size(24, 15);
            this.labelCC.TabIndex = 1;
            this.labelCC.Text = "CC:";
            // 
            // labelBCC
            // 
            this.labelBCC.AutoSize = true;
            this.labelBCC.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelBCC.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelBCC.ForeColor = Color.FromArgb(82, 82, 82);
            this.labelBCC.LabelType = LabelType.Header;
            this.labelBCC.Location = new Point(19, 56);
            this.labelBCC.Name = "labelBCC";
            this.labelBCC.Size = new Size(32, 15);
            this.labelBCC.TabIndex = 2;
            this.labelBCC.Text = "BCC:";
            // 
            // labelCcValue
            // 
            this.labelCcValue.AutoEllipsis = true;
            this.labelCcValue.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelCcValue.ForeColor = Color.FromArgb(102, 102, 102);
            this.labelCcValue.LabelType = LabelType.Description;
            this.labelCcValue.Location = new Point(42, 36);
            this.labelCcValue.Name = "labelCcValue";
            this.labelCcValue.Size = new Size(301, 18);
            this.labelCcValue.TabIndex = 3;
            this.labelCcValue.Text = "cc@cc.example";
            // 
            // labelBccValue
            // 
            this.labelBccValue.AutoEllipsis = true;
            this.labelBccValue.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelBccValue.ForeColor = Color.FromArgb(102, 102, 102);
            this.labelBccValue.LabelType = LabelType.Description;
            this.labelBccValue.Location = new Point(50, 56);
            this.labelBccValue.Name = "labelBccValue";
            this.labelBccValue.Size = new Size(293, 18);
            this.labelBccValue.TabIndex = 4;
            this.labelBccValue.Text = "bcc@bcc.example";
            // 
            // buttonOptions
            // 
            this.buttonOptions.Badge = -1;
            this.buttonOptions.BadgeImage = null;
            this.buttonOptions.BadgePaddings = new Padding(0);
            this.buttonOptions.ButtonType = ButtonType.ImageOnly;
            this.buttonOptions.DisabledBadgeImage = null;
            this.buttonOptions.DisabledImage = null;
            this.buttonOptions.DisabledImageSprite = null;
            this.buttonOptions.DisableTableStyle = false;
            this.buttonOptions.Image = AddinImages.btn_options_opas32_96;
            this.buttonOptions.ImageSprite = null;
            this.buttonOptions.Location = new Point(310, 8);
            this.buttonOptions.MinimumSize = new Size(24, 24);
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.Size = new Size(24, 24);
            this.buttonOptions.TabIndex = 5;
            this.buttonOptions.Text = null;
            this.buttonOptions.WithArrow = false;
            this.buttonOptions.Click += new EventHandler(this.onOptionsClick);
            this.buttonOptions.MouseLeave += new EventHandler(this.onButtonOption_MouseLeave);
            this.buttonOptions.MouseHover += new EventHandler(this.onButtonOptions_MouseHover);
            // 
            // buttonClose
            // 
            this.buttonClose.Badge = -1;
            this.buttonClose.BadgeImage = null;
            this.buttonClose.BadgePaddings = new Padding(0);
            this.buttonClose.ButtonType = ButtonType.ImageOnly;
            this.buttonClose.DisabledBadgeImage = null;
            this.buttonClose.DisabledImage = null;
            this.buttonClose.DisabledImageSprite = null;
            this.buttonClose.DisableTableStyle = false;
            this.buttonClose.Image = AddinImages.close_opas32_96;
            this.buttonClose.ImageSprite = null;
            this.buttonClose.Location = new Point(336, 8);
            this.buttonClose.MinimumSize = new Size(24, 24);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(24, 24);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = null;
            this.buttonClose.WithArrow = false;
            this.buttonClose.Click += new EventHandler(this.onCloseClick);
            this.buttonClose.MouseLeave += new EventHandler(this.onButtonClose_MouseLeave);
            this.buttonClose.MouseHover += new EventHandler(this.onButtonClose_MouseHover);
            // 
            // AutoBccPopup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(370, 88);
            this.Controls.Add(this.buttonOptions);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelBccValue);
            this.Controls.Add(this.labelCcValue);
            this.Controls.Add(this.labelBCC);
            this.Controls.Add(this.labelCC);
            this.Controls.Add(this.labelCaption);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoBccPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Auto BCC popup";
            this.TopMost = true;
            this.Paint += new PaintEventHandler(this.onPaint);
            this.MouseEnter += new EventHandler(this.on_MouseEnter);
            this.MouseLeave += new EventHandler(this.on_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
