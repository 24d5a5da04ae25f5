/*
 * Builds a footer command bar: a standalone DevExpress bar with five buttons, docked in a control
 * that fills this user control. The constructor makes the buttons first, so the bar links and the
 * manager's item list can refer to them. It then registers the bar, the dock control and the items
 * with the BarManager. The buttons and the manager are public fields, so the owner pane can reach
 * them after construction. The manager belongs to the components container, which Dispose
 * releases.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// The command bar of the task pane footer with the About, Help, Support, Options and
    /// Register buttons. The owner pane forwards their ItemClick events and sets their visibility.
    /// </summary>
    public class pnlCommandBar : UserControl
    {
        private IContainer components = new Container();
        private StandaloneBarDockControl dockControl;
        private Bar bar;
        public BarManager addinBarManager;
        public BarButtonItem btnAbout;
        public BarButtonItem btnHelp;
        public BarButtonItem btnSupport;
        public BarButtonItem btnOptions;
        public BarButtonItem btnReg;

        /// <summary>
        /// The owner pane becomes the BarManager's Form, the control that hosts the manager's bars.
        /// </summary>
        public pnlCommandBar(TaskPaneTemplate owner)
        {
            this.Dock = DockStyle.Fill;
            this.dockControl = new StandaloneBarDockControl();
            this.dockControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.dockControl);

            this.btnAbout = createButton("btnAbout", ui.barBtnAbout, ui.barBtnAboutHint);
            this.btnHelp = createButton("btnHelp", ui.barBtnHelp, ui.barBtnHelpHint);
            this.btnSupport = createButton("btnSupport", ui.barBtnSupport, ui.barBtnSupportHint);
            this.btnOptions = createButton("btnOptions", ui.barBtnOptions, ui.barBtnOptionsHint);
            this.btnReg = createButton("btnReg", ui.barBtnReg, ui.barBtnRegHint);

            // Creating the manager inside components ties its lifetime to this control, so Dispose
            // also disposes the manager.
            this.addinBarManager = new BarManager(this.components);
            this.bar = new Bar();
            this.bar.BarName = "CommandBar";
            this.bar.DockStyle = BarDockStyle.Standalone;
            // Standalone docking draws the bar inside dockControl rather than along an edge of the
            // owner form.
            this.bar.StandaloneBarDockControl = this.dockControl;
            this.bar.OptionsBar.UseWholeRow = true;
            // The bar shows the buttons in the order of these links, from About to Register.
            this.bar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(this.btnAbout),
                new LinkPersistInfo(this.btnHelp),
                new LinkPersistInfo(this.btnSupport),
                new LinkPersistInfo(this.btnOptions),
                new LinkPersistInfo(this.btnReg)});
            this.addinBarManager.Bars.AddRange(new Bar[] { this.bar });
            this.addinBarManager.DockControls.Add(this.dockControl);
            this.addinBarManager.Form = owner;
            // These are the same button objects the bar links to, so one manager owns each item
            // once.
            this.addinBarManager.Items.AddRange(new BarItem[] { this.btnAbout, this.btnHelp, this.btnSupport, this.btnOptions, this.btnReg });
        }

        private static BarButtonItem createButton(string name, string caption, string hint)
        {
            BarButtonItem item = new BarButtonItem();
            item.Name = name;
            item.Caption = caption;
            item.Hint = hint;
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in its field initializer, so the null check matters only if
            // Dispose runs more than once.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
