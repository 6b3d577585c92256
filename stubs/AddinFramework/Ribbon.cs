// Stand-in for the add-in framework's ribbon and command bar components (ObroVik.MSO): what the add-in adds to
// the Outlook host's ribbon and toolbars. Each component joins the container it is created with, where the host
// finds it; the host shows the controls and raises their OnClick / Click, and the module raises OnAction of the
// commands that take over a built-in control (see ADXAddinModule.RibbonControlExecute).
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.MSO
{
    [System.Flags]
    public enum ADXRibbons
    {
        msrOutlookExplorer = 1,
        msrOutlookMailRead = 2,
        msrOutlookMailCompose = 4,
        msrWordDocument = 8,
        msrExcelWorkbook = 16
    }

    public enum ADXRibbonXControlSize
    {
        Large = 1
    }

    public enum ADXMsoButtonStyle
    {
        msoButtonIcon = 1,
        msoButtonIconAndCaption = 3
    }

    /// <summary>The ribbon control an action comes from.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>Cancel keeps the built-in command from running after the add-in's handler.</summary>
    public class ADXCancelEventArgs : CancelEventArgs
    {
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonCommandOnAction_EventHandler(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e);
    public delegate void ADXClick_EventHandler(object sender);

    public abstract class ADXRibbonComponent : Component, IRibbonControl
    {
        protected ADXRibbonComponent(IContainer container)
        {
            container.Add(this);
        }

        public string Id { get; set; }
        /// <summary>The ribbons (host window kinds) the control is on.</summary>
        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonControlCollection : Collection<ADXRibbonComponent>
    {
    }

    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
            Controls = new ADXRibbonControlCollection();
        }

        public string Caption { get; set; }
        public bool Shared { get; set; }
        public ADXRibbonControlCollection Controls { get; private set; }
    }

    public class ADXRibbonGroup : ADXRibbonComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
            Controls = new ADXRibbonControlCollection();
        }

        public string Caption { get; set; }
        public bool Shared { get; set; }
        public Icon Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbonControlCollection Controls { get; private set; }
    }

    public class ADXRibbonButton : ADXRibbonComponent
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public string Caption { get; set; }
        public string Description { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public Icon Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbonXControlSize Size { get; set; }

        // Host side: the user clicked the button.
        public void RaiseClick()
        {
            ADXAddinModule.Guard(() => { if (OnClick != null) OnClick(this, this, false); });
        }
    }

    /// <summary>Takes over the built-in control with the id IdMso.</summary>
    public class ADXRibbonCommand : ADXRibbonComponent
    {
        public ADXRibbonCommand(IContainer container) : base(container)
        {
        }

        public event ADXRibbonCommandOnAction_EventHandler OnAction;

        public string IdMso { get; set; }

        internal void RaiseAction(ADXCancelEventArgs args)
        {
            if (OnAction != null)
                OnAction(this, this, false, args);
        }
    }

    /// <summary>The add-in's controls in the context menus of the ribbons it is on (the host shows them on a right-click).</summary>
    public class ADXRibbonContextMenu : ADXRibbonComponent
    {
        public ADXRibbonContextMenu(IContainer container) : base(container)
        {
            Controls = new ADXRibbonControlCollection();
        }

        public ADXRibbonControlCollection Controls { get; private set; }
    }

    public abstract class ADXCommandBarControl : Component
    {
        protected ADXCommandBarControl(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public object Tag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
    }

    public class ADXCommandBarControlCollection : Collection<ADXCommandBarControl>
    {
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton(IContainer container) : base(container)
        {
        }

        public event ADXClick_EventHandler Click;

        /// <summary>The index of the button's image in ImageList.</summary>
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }

        // Host side: the user clicked the button.
        public void RaiseClick()
        {
            ADXAddinModule.Guard(() => { if (Click != null) Click(this); });
        }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup(IContainer container) : base(container)
        {
            Controls = new ADXCommandBarControlCollection();
        }

        public int Id { get; set; }
        public ADXCommandBarControlCollection Controls { get; private set; }
    }

    /// <summary>A toolbar of the explorer window (hosts before version 14 show it instead of the ribbon tab).</summary>
    public class ADXOlExplorerCommandBar : Component
    {
        public ADXOlExplorerCommandBar(IContainer container)
        {
            container.Add(this);
            Controls = new ADXCommandBarControlCollection();
        }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        /// <summary>False keeps the toolbar off the ribbon of hosts that have one.</summary>
        public bool UseForRibbon { get; set; }
        public ADXCommandBarControlCollection Controls { get; private set; }
    }

    /// <summary>The main menu of the explorer window.</summary>
    public class ADXOlExplorerMainMenu : Component
    {
        public ADXOlExplorerMainMenu(IContainer container)
        {
            container.Add(this);
            Controls = new ADXCommandBarControlCollection();
        }

        public ADXCommandBarControlCollection Controls { get; private set; }
    }

    /// <summary>A keyboard shortcut the add-in asks the host for.</summary>
    public class ADXKeyboardShortcut : Component
    {
        public string ShortcutText { get; set; }
    }
}
