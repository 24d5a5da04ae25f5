/*
 * A DevExpress progress dialog that runs a caller-supplied ProgressMethod and shows its progress,
 * in two modes. DialogExecute shows the form modally on the calling thread; when the form is first
 * activated, it runs the method with a ProgressValueArgs bound to the form, which updates the
 * controls directly. DialogExecuteThread shows the form on a new thread and runs the method on the
 * caller's thread. In that mode the args have no owner, so they post an unmanaged copy of their
 * values to CurrentHandle, and WndProc reads and frees it. The static cancel flag, CurrentHandle,
 * mutex and ee are shared by every instance. Escape, the Stop button or closing the form sets
 * cancel, and the work reads it through ProgressValueArgs.Cancel.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common.Windows;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.Templates {
	public class ProgressForm : DevExpress.XtraEditors.XtraForm {
		/// <summary>
		/// Message id used both for parameter updates and for the terminate command; WndProc
		/// compares incoming messages against it.
		/// </summary>
		internal static CustomAPIMessage MsgProgressCommand = new CustomAPIMessage("WM_VC_PROGRESSCOMMAND");
		/// <summary>
		/// Held by the dialog thread from form creation until disposal, so a later
		/// DialogExecuteThread call blocks when creating its thread until the previous threaded
		/// form is gone.
		/// </summary>
		internal static Mutex mutex = new Mutex(false);
		/// <summary>
		/// Handle of the live progress form, or zero when there is none; SendParam posts nothing
		/// while it is zero.
		/// </summary>
		internal static IntPtr CurrentHandle = new IntPtr(0);

		private ProgressMethod OnProgressMethod = null;
		/// <summary>
		/// Set by the dialog thread once CurrentHandle is valid, so the caller does not start the
		/// work before updates have a target.
		/// </summary>
		public static EventWaitHandle ee = new EventWaitHandle(false,EventResetMode.AutoReset);
		private static Thread thread = null;
		private static bool cancel = false;
		private CustomAPIHook keyboardHook = null;
		private bool activated = false;
		/// <summary>
		/// Skin applied by every constructor; the four-parameter DialogExecuteThread overwrites it,
		/// and that affects later forms too.
		/// </summary>
		private static string skinName = "Ablebits_Blue1";

		private class ThreadStartData
		{
			public readonly DevExpress.LookAndFeel.UserLookAndFeel MainLookAndFeel;

			public ThreadStartData(DevExpress.LookAndFeel.UserLookAndFeel mainLookAndFeel)
			{
				MainLookAndFeel = mainLookAndFeel;
			}
		}

		/// <summary>
		/// The no-activate style keeps the foreground window focused, and the form is centred on
		/// that window, for example Left 100, Right 900 and width 300 give X = 100 + (800 - 300) /
		/// 2 = 350.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= (0x8000000 /*WS_EX_NOACTIVATE*/);
				if (!DesignMode) 
				{
					IntPtr hWnd = WinAPI.GetForegroundWindow();
					if ( hWnd != IntPtr.Zero ) 
					{
						RECT aRect;
						GetWindowRect(hWnd, out aRect);
						cp.X = aRect.Left + (aRect.Right - aRect.Left - cp.Width)/2;
						cp.Y = aRect.Top + (aRect.Bottom - aRect.Top - cp.Height)/2;
					}
				}
				return cp;
			}
		}
        public static bool Cancel
        {
            get
            {
                return cancel;
            }
        }
		[DllImport("User32", EntryPoint="GetWindowRect", SetLastError=true)]
		static extern internal int GetWindowRect(IntPtr hWnd, out RECT lpRect);
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto, Pack=4)]
		internal struct RECT
		{
			public int Left, Top, Right, Bottom;
		}

		private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e)
		{
			ApplyDefaultSkinStyle();
		}
		private void ApplyDefaultSkinStyle()
		{
		}
        /// <summary>
        /// Skins are registered before SetStyle so skinName can be resolved. A null progressMethod
        /// leaves OnProgressMethod null, so activation runs no work, as in the threaded mode. The
        /// keyboard hook is tied to the current foreground window and raises the cancel flag on
        /// Escape.
        /// </summary>
        public ProgressForm(ProgressMethod progressMethod, object ADataObj, string AFormText)
        {
			DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
			InitializeComponent();
			ApplyDefaultSkinStyle();
			DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += new EventHandler(this.DefaultLookAndFeel_StyleChanged);	
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.Skin, false, true, skinName);			
			Text = AFormText;
			lblHint.Text = "Processing...";
			activated = false;
			Activated += new EventHandler(OnProgressFormActivated);
        	dataObj = ADataObj;
			if ( progressMethod != null ) 
				OnProgressMethod = progressMethod;
			keyboardHook = new CustomAPIHook(ObroVik.AddIns.Common.Windows.WinAPI.HookType.WH_KEYBOARD, 
				ObroVik.AddIns.Common.Windows.WinAPI.GetForegroundWindow());
			keyboardHook.OnCallHook += new ObroVik.AddIns.Common.Windows.WinAPI.CustomHookProc(OnCallKeyboardHook);
		}
		
		/// <summary>
		/// The handler is removed from the global default look and feel, because that static event
		/// would otherwise keep this form reachable.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (keyboardHook != null)
					keyboardHook.Dispose();
				DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= new EventHandler(this.DefaultLookAndFeel_StyleChanged);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// In a keyboard hook, wParam carries the virtual-key code. handled is left unchanged.
		/// </summary>
		private int OnCallKeyboardHook(IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			Keys key = (Keys)wParam.ToInt32();
			if ( key == Keys.Escape )
				// set cancel flag
				cancel = true;
       		return 0;
		}

        /// <summary>
        /// Both paths reset CurrentHandle and cancel first. Without the dialog, the args have no
        /// owner and no handle exists, so progress updates are dropped. The result is Abort only if
        /// cancel became true during the run. With the dialog, ShowDialog returns whatever
        /// DialogResult activation, Stop, Escape or WndProc set.
        /// </summary>
        public static DialogResult DialogExecute(
            ProgressMethod progressMethod, bool showProgressDialog,
            object ADataObj, string AFormText)
        {
            CurrentHandle = IntPtr.Zero;
            cancel = false;
            
            DialogResult result = DialogResult.OK;

            if ( !showProgressDialog ) 
			{
				if ( progressMethod != null ) 
				{
					using (ProgressValueArgs args = new ProgressValueArgs(null))
					{
						args.DataObj = ADataObj;
						progressMethod(args);

						if (args.Cancel)
							result = DialogResult.Abort;
					}
				}
				return result;
			}
            using (ProgressForm theForm = new ProgressForm(progressMethod, ADataObj, AFormText))
			{
                result = theForm.ShowDialog();
                theForm.Dispose();

				return result;
			}
			            
        }

        #region Progress Form as thread
		/// <summary>
		/// The work runs on the calling thread while the form lives on its own thread, which gets a
		/// copy of the caller's default look and feel.
		/// </summary>
		public static DialogResult DialogExecuteThread(
			ProgressMethod progressMethod, bool showProgressDialog, object ADataObj)
        {
            CurrentHandle = IntPtr.Zero;
            DialogResult result = DialogResult.OK;
            mutex.WaitOne();
            thread = new Thread(new ParameterizedThreadStart(OnThreadStart));
            thread.Priority = ThreadPriority.Normal;
            mutex.ReleaseMutex();
            cancel = false;
            if ( !showProgressDialog ) 
            {
                if ( progressMethod != null ) 
                {
                    using (ProgressValueArgs args = new ProgressValueArgs(null))
                    {
                        args.DataObj = ADataObj;
                        progressMethod(args);

						if (args.Cancel)
							result = DialogResult.Abort;
                    }
                }
            }
            else
            {
                // The event is reset, the thread is started, and the caller then waits until the
                // form's handle is published in CurrentHandle.
                ee.Reset();
				thread.Start(new ThreadStartData(DevExpress.LookAndFeel.UserLookAndFeel.Default));
                ee.WaitOne();
                if ( progressMethod != null ) 
                {
                    using (ProgressValueArgs args = new ProgressValueArgs(null))
                    {
                        args.DataObj = ADataObj;
                        progressMethod(args);

						if (args.Cancel)
							result = DialogResult.Abort;
                    }
                }
            }
            
            // The terminate command is posted rather than sent, so the caller does not wait for
            // the form to close; WndProc answers it by setting DialogResult to OK.
            if ( thread.ThreadState == System.Threading.ThreadState.Running)
            {
                MsgProgressCommand.PostMessage(CurrentHandle, (IntPtr)ProgressCommand.cmdTerminateThread, (IntPtr)0);
            }
            thread = null;
            return result;
        }
        /// <summary>
        /// Same flow as the other overload, but it stores ASkinName for the constructor and starts
        /// the thread without data, so OnThreadStart copies no look and feel.
        /// </summary>
        public static DialogResult DialogExecuteThread(
            ProgressMethod progressMethod, bool showProgressDialog, object ADataObj, string ASkinName)
        {
            CurrentHandle = IntPtr.Zero;
            skinName = ASkinName;
            DialogResult result = DialogResult.OK;
            mutex.WaitOne();
            thread = new Thread(new ParameterizedThreadStart(OnThreadStart));
            thread.Priority = ThreadPriority.Normal;
            mutex.ReleaseMutex();
            cancel = false;
            if ( !showProgressDialog ) 
            {
                if ( progressMethod != null ) 
                {
                    using (ProgressValueArgs args = new ProgressValueArgs(null))
                    {
                        args.DataObj = ADataObj;
                        progressMethod(args);

						if (args.Cancel)
							result = DialogResult.Abort;
                    }
                }
            }
            else
            {
                ee.Reset();
                thread.Start();
                ee.WaitOne();
                if ( progressMethod != null ) 
                {
                    using (ProgressValueArgs args = new ProgressValueArgs(null))
                    {
                        args.DataObj = ADataObj;
                        progressMethod(args);

						if (args.Cancel)
							result = DialogResult.Abort;
                    }
                }
            }
            
            if ( thread.ThreadState == System.Threading.ThreadState.Running)
            {
                MsgProgressCommand.PostMessage(CurrentHandle, (IntPtr)ProgressCommand.cmdTerminateThread, (IntPtr)0);
            }
            thread = null;
            return result;
        }
        /// <summary>
        /// The mutex is taken before the form exists and released after Dispose. Reading
        /// pForm.Handle creates the window, so CurrentHandle is valid before ee.Set releases the
        /// caller. WM_NCACTIVATE with wParam 1 draws the caption as active even though the form is
        /// not activated. ShowDialog blocks until the terminate command or a cancel closes the
        /// form.
        /// </summary>
        private static void OnThreadStart(object data)
        {
			ThreadStartData tData = data as ThreadStartData;
			if (data != null)
			{
				DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);
				DevExpress.LookAndFeel.UserLookAndFeel.Default.Assign(tData.MainLookAndFeel);
			}
			mutex.WaitOne();
            ProgressForm pForm = new ProgressForm(null, null, "");
			if (data != null)
				tData.MainLookAndFeel.StyleChanged += new EventHandler(pForm.MainLookAndFeel_StyleChanged);
            cancel = false;
            CurrentHandle = pForm.Handle;
            ee.Set();
			pForm.TopMost = true;
			WinAPI.SendMessage(CurrentHandle, 0x86 /*WM_NCACTIVATE*/, (IntPtr)1, (IntPtr)0);
            pForm.ShowDialog();
            CurrentHandle = IntPtr.Zero;
            pForm.Dispose();
            mutex.ReleaseMutex();

        }
    	/// <summary>
    	/// Style changes arrive on the thread that made them, so they are marshalled to the form's
    	/// thread with BeginInvoke before the assignment.
    	/// </summary>
    	public void MainLookAndFeel_StyleChanged(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new EventHandler(MainLookAndFeel_StyleChanged), new object[]{sender, e});
				return;
			}
			DevExpress.LookAndFeel.UserLookAndFeel.Default.Assign((DevExpress.LookAndFeel.UserLookAndFeel)sender);
		}
		#endregion

        /// <summary>
        /// A maxValue of zero or less shows the marquee instead of the bar, for example (3, 10)
        /// shows 3 of 10 and (0, 0) shows the marquee. In the modal mode the work runs on the
        /// form's UI thread, so DoEvents is what lets the form repaint and handle Stop or Escape
        /// during the run.
        /// </summary>
        internal void SetProgressValue(int pValue, int maxValue)
        {
            if (progressBar.Properties.Maximum != maxValue)
                progressBar.Properties.Maximum = maxValue;
            progressBar.Visible = maxValue > 0;
            marqueeProgressBarControl.Visible = maxValue <= 0;
            progressBar.Position = pValue;

            Application.DoEvents();
        }
		/// <summary>
		/// Handed to the work as args.DataObj.
		/// </summary>
		public object dataObj;
		/// <summary>
		/// Activated can fire more than once, and the activated flag makes the work run only once.
		/// DoEvents first lets the form paint before the blocking work starts.
		/// </summary>
		private void OnProgressFormActivated(object sender, EventArgs e)
		{
			CurrentHandle = this.Handle;
			if ( OnProgressMethod != null && !activated ) 
			{
				activated = true;
				Application.DoEvents();
				using (ProgressValueArgs args = new ProgressValueArgs(this))
				{
                    args.DataObj = dataObj;
                    OnProgressMethod(args);
				}
				// After the work returns, the dialog is closed with OK, or with Cancel if it was stopped.
				DialogResult = cancel ? DialogResult.Cancel : DialogResult.OK;
			}
		}

		/// <summary>
		/// Setting DialogResult ends the modal loop, and the running work sees the cancel flag
		/// through args.Cancel.
		/// </summary>
		private void OnCancelButtonClick(object sender, EventArgs e)
		{
			cancel = true;
			
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// KeyPreview is on, so Escape reaches this handler even when a child control has focus.
		/// </summary>
		private void OnFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Escape)
			{
				// set cancel flag
				cancel = true;
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// LParam points to a block allocated by SendParam, and this side frees it after copying.
		/// Empty text keeps the current label, a MaxValue of zero or less switches to the marquee,
		/// and a Position of 0 is not applied, so the bar keeps its previous position.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);
			if (m.Msg == (int)MsgProgressCommand)
				switch ((ProgressCommand)((int)m.WParam))
				{
					case ProgressCommand.cmdParamChanged:
						if (m.LParam != IntPtr.Zero)
						{
							ProgressValueParams aParams = (ProgressValueParams)Marshal.PtrToStructure( m.LParam, typeof(ProgressValueParams));
                            String s = aParams.Text;
                            if (s != String.Empty)
                                lblHint.Text = s;
                            if (aParams.MaxValue > 0)
                            {
                                progressBar.Properties.Maximum = aParams.MaxValue;
                                progressBar.Visible = true;
                                marqueeProgressBarControl.Visible = false;
                            }
                            else
                            {
                                progressBar.Visible = false;
                                marqueeProgressBarControl.Visible = true;
                            }
							if (aParams.Position > 0)
								progressBar.Position = aParams.Position;
							Marshal.FreeHGlobal(m.LParam);
						}
						break;
					// Posted by DialogExecuteThread after the work returns; this ends ShowDialog
					// on the dialog thread.
					case ProgressCommand.cmdTerminateThread:
						DialogResult = DialogResult.OK;
						break;
				}
		}

		// form is closing by user
		private void OnProgressFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// set cancel flag
			cancel = true;
		}

        /// <summary>
        /// The bar and the marquee share one location and size, and only one is visible at a time.
        /// The bar starts hidden, so the marquee shows until a positive maximum arrives. Manual
        /// start position lets the CreateParams centring take effect.
        /// </summary>
        private void InitializeComponent()
        {
			this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.lblHint = new DevExpress.XtraEditors.LabelControl();
			this.marqueeProgressBarControl = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(10, 25);
			this.progressBar.Name = "progressBar";
			this.progressBar.Properties.LookAndFeel.SkinName = "Blue";
			this.progressBar.Properties.ShowTitle = true;
			this.progressBar.Size = new System.Drawing.Size(281, 18);
			this.progressBar.TabIndex = 0;
			this.progressBar.Visible = false;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(109, 53);
			this.cancelButton.LookAndFeel.SkinName = "Ablebits_Blue1";
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(84, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Stop";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// lblHint
			// 
			this.lblHint.Location = new System.Drawing.Point(14, 10);
			this.lblHint.LookAndFeel.SkinName = "Blue";
			this.lblHint.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblHint.Name = "lblHint";
			this.lblHint.Size = new System.Drawing.Size(63, 13);
			this.lblHint.TabIndex = 2;
			this.lblHint.Text = "Processing...";
			// 
			// marqueeProgressBarControl
			// 
			this.marqueeProgressBarControl.EditValue = 0;
			this.marqueeProgressBarControl.Location = new System.Drawing.Point(10, 25);
			this.marqueeProgressBarControl.Name = "marqueeProgressBarControl";
			this.marqueeProgressBarControl.Size = new System.Drawing.Size(281, 18);
			this.marqueeProgressBarControl.TabIndex = 3;
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(301, 89);
			this.Controls.Add(this.marqueeProgressBarControl);
			this.Controls.Add(this.lblHint);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.LookAndFeel.SkinName = "Ablebits_Blue1";
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ProgressForm";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
			((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #region Designer Stuff - Variables --> Properties
		/// <summary>
		/// Internal so ProgressValueArgs.Text can set it directly when the args own a form.
		/// </summary>
		internal DevExpress.XtraEditors.LabelControl lblHint;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl;
        #endregion
    }

    /// <summary>
    /// Passed to the work. With an owner, the setters update the form directly on the same thread.
    /// Without one, they post a copy through SendParam. Dispose does nothing.
    /// </summary>
    public class ProgressValueArgs : System.EventArgs, IDisposable
    {
        public object DataObj;
        /// <summary>
        /// Setting the maximum resets position to 0 and pushes both values at once.
        /// </summary>
        public int MaxValue
        {
            set
            {
                maxValue = value;
                position = 0;
                if (owner != null)
                    owner.SetProgressValue(position, maxValue);
                else
                    SendParam();
            }
            get
            {
                return maxValue;
            }
        }
        public int position;
        public int maxValue;
        /// <summary>
        /// With an owner, the label changes without DoEvents, so it shows on the next repaint or
        /// pump.
        /// </summary>
        public string Text
        {
            set
            {
                text = value;
                if (owner != null)
                    owner.lblHint.Text = text;
                else
                    SendParam();
            }
            get
            {
                return text;
            }
        }

        private ProgressForm owner;
		private string text = string.Empty;

        internal ProgressValueArgs(ProgressForm AOwner)
        {
            owner = AOwner;
        }
        public ProgressValueArgs()
        {
        }
        /// <summary>
        /// Each post allocates a fresh unmanaged block that WndProc frees on receipt. Nothing is
        /// sent before the dialog thread publishes its handle or when no dialog is shown.
        /// </summary>
        private void SendParam()
        {
            if (ProgressForm.CurrentHandle != IntPtr.Zero)
            {
                ProgressValueParams aParams = new ProgressValueParams();
                aParams.Position = position;
                aParams.MaxValue = maxValue;
                aParams.Text = text;

                IntPtr ptrParams = Marshal.AllocHGlobal(Marshal.SizeOf(aParams));
                Marshal.StructureToPtr(aParams, ptrParams, false);
                ProgressForm.MsgProgressCommand.PostMessage(ProgressForm.CurrentHandle, (IntPtr)ProgressCommand.cmdParamChanged, ptrParams);
            }
        }
        #region IDisposable Members

        void IDisposable.Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Reads the shared static flag; the work must poll it to stop early.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return ProgressForm.Cancel;
            }
        }

        /// <summary>
        /// Reports the current position and then increments it, so after MaxValue = 3 three calls
        /// show 0, 1 and 2, and position ends at 3.
        /// </summary>
        public void UpdatePosition()
        {
            if (owner != null)
                owner.SetProgressValue(position, maxValue);
            else
                SendParam();
            position++;
        }
        /// <summary>
        /// Values above maxValue are clamped, so with maxValue 10 a call with 15 reports 10; with
        /// maxValue 0 any positive value becomes 0.
        /// </summary>
        public void UpdatePosition(int aPosition)
        {
            position = aPosition;
            if (aPosition > maxValue)
                position = maxValue;
            if (owner != null)
                owner.SetProgressValue(position, maxValue);
            else
                SendParam();
        }
    }
}
