// Stand-in for the add-in framework's ribbon and command-bar components (ObroVik.MSO.ADXRibbon*,
// ADXCommandBar*, ADXOlExplorer*): each one joins its container, keeps its child controls, and
// raises its click event when the host clicks it.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.MSO
{
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXClick_EventHandler(object sender);

    [Flags]
    public enum ADXRibbons
    {
        msrOutlookExplorer = 1,
        adxRibbonOutlookExplorer = msrOutlookExplorer
    }

    public enum ADXRibbonXControlSize
    {
        adxRibbonXControlSizeRegular,
        adxRibbonXControlSizeLarge
    }

    public enum ADXMsoButtonStyle
    {
        adxMsoButtonIcon,
        adxMsoButtonIconAndCaption
    }

    // The ribbon control the host passes to an action handler.
    public interface IRibbonControl
    {
        string Id { get; }
    }

    public class ADXControlCollection : Collection<Component>
    {
    }

    public abstract class ADXControl : Component
    {
        private readonly ADXControlCollection controls = new ADXControlCollection();

        /// <summary>
        /// Caption, Visible and Enabled are only stored on these components, and nothing is drawn
        /// in a host. The framework, by contrast, shows its ribbon and command-bar controls in the
        /// Office user interface and updates them when these properties change.
        /// </summary>
        protected ADXControl(IContainer container)
        {
            Visible = true;
            Enabled = true;
            if (container != null)
                container.Add(this);
        }

        public string Caption { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }

        public ADXControlCollection Controls
        {
            get { return controls; }
        }
    }

    #region Ribbon

    public abstract class ADXRibbonControl : ADXControl
    {
        protected ADXRibbonControl(IContainer container) : base(container)
        {
        }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }

        public bool Shared { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }

        public bool Shared { get; set; }
        public Color ImageTransparentColor { get; set; }
        public Icon Glyph { get; set; }
    }

    public class ADXRibbonButton : ADXRibbonControl, IRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public Color ImageTransparentColor { get; set; }
        public Icon Glyph { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public string Description { get; set; }
        public ADXRibbonXControlSize Size { get; set; }

        // The host's click: a hidden or disabled button does not act.
        public void PerformClick()
        {
            if (!Visible || !Enabled)
                return;
            ADXAddinModule.RaiseInCurrent(() => { if (OnClick != null) OnClick(this, this, false); });
        }
    }

    public class ADXRibbonContextMenu : ADXRibbonControl
    {
        public ADXRibbonContextMenu(IContainer container) : base(container)
        {
        }
    }

    #endregion

    #region Command bars

    /// <summary>
    /// CommandBarName, CommandBarTag, Temporary and UseForRibbon only hold values here, and no
    /// command bar is created in the host. The framework, by contrast, builds the command bar from
    /// them.
    /// </summary>
    public abstract class ADXCommandBar : ADXControl
    {
        protected ADXCommandBar(IContainer container) : base(container)
        {
        }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; }
    }

    public class ADXOlExplorerMainMenu : ADXCommandBar
    {
        public ADXOlExplorerMainMenu(IContainer container) : base(container)
        {
        }
    }

    public class ADXOlExplorerCommandBar : ADXCommandBar
    {
        public ADXOlExplorerCommandBar(IContainer container) : base(container)
        {
        }
    }

    public abstract class ADXCommandBarControl : ADXControl
    {
        protected ADXCommandBarControl(IContainer container) : base(container)
        {
        }

        public string ControlTag { get; set; }
        public string Tag { get; set; }
        public bool Temporary { get; set; }
        public bool BeginGroup { get; set; }
        public int UpdateCounter { get; set; }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup(IContainer container) : base(container)
        {
        }

        public int Id { get; set; }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton(IContainer container) : base(container)
        {
        }

        public event ADXClick_EventHandler Click;

        public ImageList ImageList { get; set; }
        public int Image { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }

        // The host's click: a hidden or disabled button does not act.
        public void PerformClick()
        {
            if (!Visible || !Enabled)
                return;
            ADXAddinModule.RaiseInCurrent(() => { if (Click != null) Click(this); });
        }
    }

    #endregion
}
