/*
 * A link label whose focus-cue display is set by a public flag, which its overridden ShowFocusCues
 * property returns.
 */
namespace ObroVik.AddIns.AutoBCC.Forms
{
    using System.Runtime.InteropServices;
    using ObroVik.AddIns.AdxControls;

    [ComVisible(false)]
    public class CustomLinkLabel: LinkLabel
    {
        protected override bool ShowFocusCues
        {
            get { return this.displayFocusCues; }
        }
        public bool DisplayFocusCues
        {
            get { return this.displayFocusCues; }
            set { this.displayFocusCues = value; }
        }
        /// <summary>
        /// Starts true, so focus cues show until a caller sets DisplayFocusCues to false.
        /// </summary>
        private bool displayFocusCues = true;
    }
}
