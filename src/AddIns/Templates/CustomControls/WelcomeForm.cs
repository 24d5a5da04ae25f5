/*
 * Shows a web-page welcome window over the Outlook main window for an add-in, only when the page
 * can be reached. TryShow builds a hidden form, creates its handle, and sets PageUrl, which
 * appends add-in and host query parameters and starts navigation. A worker thread waits three
 * seconds, requests the same URL, and marshals the result back to the UI thread. On success a
 * semi-transparent overlay is shown modally over Outlook, and the overlay then positions and shows
 * this form modally above itself. On failure the handle is destroyed and the form disposed. Script
 * in the page calls back through the public methods, and Escape closes the form and its overlay.
 */
namespace ObroVik.AddIns.Templates.CustomControls {

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Threading;
    using System.Windows.Forms;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Common.OL;
    using ObroVik.MSO;

    /// <summary>
    /// COM visibility is needed because the form is the WebBrowser's ObjectForScripting, so page
    /// script can call SetFormSize, CloseForm, OpenLink and GetDPI.
    /// </summary>
    [ComVisible(true)]
    public class WelcomeForm : Form {
        /// <summary>
        /// Created by ShowWelcome and closed, disposed and cleared in OnClosing.
        /// </summary>
        private WelcomeOverlayForm overlayForm;
        private IContainer components;
        private WebBrowser webBrowser;
        private string pageUrl;

        public string AddinID {
            get;
            set;
        }

        public ADXAddinModule Module {
            get;
            set;
        }

        public string PageUrl {
            get {
                return this.pageUrl;
            }
            // The stored value keeps the appended query, so a value P becomes
            // "P?idaddin=…&idoffice=…&idlocale=…&Datefirstrun=…" and checkConnection later
            // requests exactly that. AddinID and Module must already be set, because getParams
            // reads them and EscapeDataString throws on a null AddinID.
            set {
                this.pageUrl = value;
                if (!string.IsNullOrEmpty(this.pageUrl)) {
                    this.pageUrl = string.Format("{0}?{1}", pageUrl, this.getParams());
                    this.webBrowser.Navigate(this.pageUrl);
                }
            }
        }

        protected override CreateParams CreateParams {
            get {
                CreateParams result = base.CreateParams;
                result.ClassStyle |= 0x00020000;
                return result;
            }
        }

        public WelcomeForm() {
            this.InitializeComponent();
            this.webBrowser.ObjectForScripting = this;
        }

        /// <summary>
        /// Escape is handled both here and in the browser's PreviewKeyDown, so it closes the form
        /// whether the form or the embedded browser receives the key.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Escape) {
                this.Close();
            }
        }

        private void onWebBrowserPreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                this.Close();
            }
        }

        /// <summary>
        /// Closing the welcome form also closes the overlay behind it, and clearing the field keeps
        /// a second close from touching the disposed overlay.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);
            if (this.overlayForm != null) {
                this.overlayForm.Close();
                this.overlayForm.Dispose();
                this.overlayForm = null;
            }
        }

        /// <summary>
        /// Builds the URL-escaped query string. idoffice combines the host major version with the
        /// bitness, for example version 16 with 64-bit gives "16x64". The date is the current UTC
        /// day formatted month-day-year with a two-digit day, taken when PageUrl is set.
        /// </summary>
        private string getParams() {
            string idaddin = Uri.EscapeDataString(this.AddinID);
            string idoffice = Uri.EscapeDataString(string.Format("{0}x{1}", this.Module.HostMajorVersion, this.Module.HostBitness == ADXHostBitness.bit64 ? 64 : 32));
            string idlocale = Uri.EscapeDataString(adxOutlookUtils.Application.outlookCulture.Name);
            string datefirstrun = Uri.EscapeDataString(DateTime.UtcNow.ToString("M-dd-yyyy"));
            return string.Format("idaddin={0}&idoffice={1}&idlocale={2}&Datefirstrun={3}", idaddin, idoffice, idlocale, datefirstrun);
        }

        /// <summary>
        /// Never shows the form directly. The handle is created first so checkComplete can Invoke
        /// back onto this thread from the worker, and the properties are set before PageUrl because
        /// its setter calls getParams.
        /// </summary>
        public static void TryShow(ADXAddinModule module, string addinID, string pageUrl) {
            WelcomeForm welcomeForm = new WelcomeForm();
            welcomeForm.Module = module;
            welcomeForm.AddinID = addinID;
            if (!welcomeForm.IsHandleCreated) {
                welcomeForm.CreateHandle();
            }
            welcomeForm.PageUrl = pageUrl;
            welcomeForm.checkConnectionAsync();
        }

        public void ShowWelcome() {
            this.overlayForm = new WelcomeOverlayForm();
            this.overlayForm.OwnerForm = this;
            // getOwner may return null, in which case the overlay is shown without an Outlook
            // owner window.
            this.overlayForm.ShowDialog(this.getOwner());
        }

        /// <summary>
        /// Returns null when there is no active explorer or any call throws. The explorer COM
        /// object is released in every case.
        /// </summary>
        private Win32WindowAdapter getOwner() {
            Microsoft.Office.Interop.Outlook.Explorer explorer = null;
            try {
                explorer = adxOutlookUtils.Application.outlookApp.ActiveExplorer();
                if (explorer == null)
                    return null;
                return new Win32WindowAdapter(ADXAddinModule.CurrentInstance.GetOutlookWindowHandle(explorer));
            } catch (Exception ex) {
            } finally {
                if (explorer != null) {
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(explorer);
                }
                explorer = null;
            }
            return null;
        }

        /// <summary>
        /// Centres the form over the active explorer, using integer division before conversion.
        /// With the explorer at (100,50) sized 1000×800 and the form 398×459, the location is
        /// (401,220). The explorer rectangle is then trimmed to the working area of the screen
        /// holding that point and becomes the overlay's bounds.
        /// </summary>
        public void SetLocation() {
            Microsoft.Office.Interop.Outlook.Explorer explorer = null;
            Point lct = Point.Empty;
            Rectangle frect = Rectangle.Empty;
            try {
                explorer = adxOutlookUtils.Application.outlookApp.ActiveExplorer();
                if (explorer == null) {
                    return;
                }
                frect = new Rectangle(explorer.Left, explorer.Top, explorer.Width, explorer.Height);
                lct = new Point(frect.Left + Convert.ToInt32((frect.Width - this.Width) / 2), frect.Top + Convert.ToInt32((frect.Height - this.Height) / 2));
                Screen win_screen = Screen.FromPoint(lct);
                if (win_screen != null)
                    if (frect.Bottom > win_screen.WorkingArea.Bottom)
                        frect.Height -= frect.Bottom - win_screen.WorkingArea.Bottom;
                if (win_screen != null)
                    if (frect.Right > win_screen.WorkingArea.Right)
                        frect.Width -= frect.Right - win_screen.WorkingArea.Right;
            } catch (Exception ex) {
            } finally {
                if (explorer != null) {
                    ObroVik.AddIns.Common.adxUtils.ReleaseComObject(explorer);
                }
                explorer = null;
            }
            // An empty rectangle means the explorer bounds were never read, because there was no
            // explorer or an exception was thrown.
            if (frect.IsEmpty && this.overlayForm != null) {
                this.overlayForm.StartPosition = FormStartPosition.CenterScreen;
            } else if (this.overlayForm != null) {
                this.StartPosition = FormStartPosition.Manual;
                this.overlayForm.Location = frect.Location;
                this.overlayForm.Size = frect.Size;
            }
            // An empty point likewise means centring failed, so the form falls back to
            // screen-centred placement.
            if (lct.IsEmpty) {
                this.StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            this.StartPosition = FormStartPosition.Manual;
            this.Location = lct;
        }

        /// <summary>
        /// Re-centres after every resize, including the resize page script triggers through
        /// SetFormSize.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            this.SetLocation();
        }

        /// <summary>
        /// Returns true only when OpenRead returns a stream without throwing. An empty PageUrl or
        /// any exception yields false.
        /// </summary>
        private bool checkConnection() {
            if (string.IsNullOrEmpty(this.PageUrl))
                return false;
            WebClient client = null;
            Stream stream = null;
            try {
                client = new WebClient();
                stream = client.OpenRead(this.PageUrl);
                if (stream != null)
                    return true;
            } catch (Exception ex) {
            } finally {
                if (stream != null) {
                    stream.Flush();
                    stream.Close();
                    stream = null;
                }
                if (client != null) {
                    client.Dispose();
                }
                client = null;
            }
            return false;
        }

        /// <summary>
        /// The three-second pause runs before the reachability request. The worker is an STA
        /// thread, and its result always reaches checkComplete even if checkConnection throws.
        /// </summary>
        private void checkConnectionAsync() {
            Thread t = new Thread(new ThreadStart(() => {
                Thread.Sleep(3000);
                bool result = false;
                try {
                    result = this.checkConnection();
                } catch (Exception ex) {
                }
                this.checkComplete(result);
            }));
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>
        /// When called from the worker it re-enters itself on the UI thread through Invoke, which
        /// relies on the handle created in TryShow.
        /// </summary>
        private void checkComplete(bool result) {
            if (this.InvokeRequired) {
                this.Invoke(new Action<bool>(this.checkComplete), new object[] { result });
                return;
            }
            if (result) {
                this.ShowWelcome();
            } else {
                this.DestroyHandle();
                if (!this.IsDisposed) {
                    base.Dispose();
                }
            }
        }

        public void SetFormSize(int width, int height) {
            this.Size = new Size(width, height);
        }

        public void CloseForm() {
            this.Close();
        }

        /// <summary>
        /// Only absolute http, https and mailto URIs are launched with the shell. The form closes
        /// afterwards whether or not a link was opened.
        /// </summary>
        public void OpenLink(string url) {
            try {
                Uri uri;
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && isLinkScheme(uri)) {
                    Process.Start(uri.AbsoluteUri);
                }
            } catch (Exception ex) {
            }
            this.CloseForm();
        }

        private static bool isLinkScheme(Uri uri) {
            return uri.Scheme == Uri.UriSchemeHttp
                || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeMailto;
        }

        public int GetDPI() {
            return Convert.ToInt32(DPIUtils.DPI);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With AllowNavigation false, the browser stays on the first page, so page links must go
        /// through OpenLink. The context menu, scroll bars, drops and script error dialogs are
        /// disabled, and the window has no border or taskbar entry.
        /// </summary>
        private void InitializeComponent() {
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            this.webBrowser.AllowNavigation = false;
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new Size(398, 459);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.PreviewKeyDown += new PreviewKeyDownEventHandler(this.onWebBrowserPreviewKeyDown);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(398, 459);
            this.Controls.Add(this.webBrowser);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "WelcomeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// A borderless white layer at 70% opacity that covers the Outlook window while the welcome
    /// form is open. ShowWithoutActivation keeps it from taking activation when it appears.
    /// </summary>
    public class WelcomeOverlayForm : Form {
        public WelcomeForm OwnerForm;

        protected override bool ShowWithoutActivation {
            get {
                return true;
            }
        }

        public WelcomeOverlayForm() {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = false;
            this.BackColor = Color.White;
            this.Opacity = 0.7;
        }

        /// <summary>
        /// Once the overlay is visible, it positions the welcome form and shows it modally, owned
        /// by the overlay, so the form sits on top of it.
        /// </summary>
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            if (this.OwnerForm != null) {
                this.OwnerForm.SetLocation();
                this.OwnerForm.ShowDialog(this);
            }
        }
    }
}
