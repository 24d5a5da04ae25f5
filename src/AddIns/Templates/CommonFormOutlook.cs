using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.ObdelixControls;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// Base of the add-in's windows shown over Outlook that keep no stored placement. It follows
    /// the DPI of the monitor the window is on: DPI starts at the system DPI and OnDPIChanged runs
    /// when Windows reports a new one.
    /// </summary>
    public class CommonFormOutlook : Form
    {
        private const int WM_DPICHANGED = 0x02E0;
        private int dpi = Convert.ToInt32(DPIUtils.DPI);
        private float dpiFactor = DPIUtils.DPI / 96f;

        public int DPI
        {
            get { return this.dpi; }
        }

        /// <summary>
        /// DPI relative to 96, for example 1.5 at 144 DPI.
        /// </summary>
        public float DPIFactor
        {
            get { return this.dpiFactor; }
        }

        /// <summary>
        /// Overrides call the base first, so DPI and DPIFactor already hold the new values.
        /// </summary>
        protected virtual void OnDPIChanged(int dpi, float dpiFactor)
        {
            this.dpi = dpi;
            this.dpiFactor = dpiFactor;
        }

        public void ResetDPI(int dpi, float dpiFactor, bool recursive)
        {
            ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, recursive);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_DPICHANGED)
            {
                // The low word of wParam holds the new horizontal DPI.
                int newDpi = (int)(m.WParam.ToInt64() & 0xFFFF);
                this.OnDPIChanged(newDpi, newDpi / 96f);
            }
        }
    }
}
