// Stand-in for the Office core types (Microsoft.Office.Core) of the Outlook host: language settings and the
// command bar controls of a host window, in memory.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2
    }

    public enum MsoControlType
    {
        msoControlButton = 1
    }

    /// <summary>The host's languages as culture ids; the host is installed and shown in its UI culture.</summary>
    public class LanguageSettings
    {
        private readonly int installLanguage;
        private readonly int uiLanguage;

        // Host side: the languages the host reports.
        public LanguageSettings(CultureInfo install, CultureInfo ui)
        {
            installLanguage = install.LCID;
            uiLanguage = ui.LCID;
        }

        public int get_LanguageID(MsoAppLanguageID id)
        {
            return id == MsoAppLanguageID.msoLanguageIDInstall ? installLanguage : uiLanguage;
        }
    }

    /// <summary>A built-in command of a host window, found by its control id.</summary>
    public class CommandBarControl
    {
        private readonly Action action;

        // Host side: the control's id and what the host does when it runs.
        public CommandBarControl(MsoControlType type, int id, Action action)
        {
            Type = type;
            Id = id;
            this.action = action;
        }

        // Host side: read by FindControl.
        public MsoControlType Type { get; private set; }
        public int Id { get; private set; }

        public void Execute()
        {
            action();
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        // Host side.
        public CommandBarButton(int id, Action action) : base(MsoControlType.msoControlButton, id, action)
        {
        }
    }

    /// <summary>The command bar controls of one host window.</summary>
    public class CommandBars
    {
        // Host side: the controls the host window offers.
        public List<CommandBarControl> Controls { get; } = new List<CommandBarControl>();

        /// <summary>The first control of the given type and id; Tag and Visible narrow nothing here.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible)
        {
            foreach (CommandBarControl control in Controls)
            {
                if ((MsoControlType)Type == control.Type && Convert.ToInt32(Id) == control.Id)
                    return control;
            }
            return null;
        }
    }
}
