// Stand-in for the add-in framework's Outlook application events (ObroVik.MSO.ADXOutlookAppEvents): the Outlook
// host raises them (the Raise* members, host side) as the selection in an explorer changes, its windows get or
// lose the focus, an inline reply opens or closes in an explorer, and the host quits. Exceptions from the handlers go to the module's OnError.
using System;
using System.ComponentModel;

namespace ObroVik.MSO
{
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXOlInlineResponseEx_EventHandler(object sender, object itemObject, object sourceObject);
    public delegate void ADXOlInlineResponseCloseEx_EventHandler(object sender, object sourceObject);

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>The item and folder events the add-in asks for besides the application's; it asks for none, so nothing is kept.</summary>
        public class HandledOutlookEvents
        {
            public HandledOutlookEvents(bool itemEvents, bool folderEvents)
            {
            }
        }

        public HandledOutlookEvents HandleEvents { get; set; }

        public event ADXOlExplorer_EventHandler ExplorerSelectionChange;
        public event ADXOlExplorer_EventHandler ExplorerDeactivate;
        public event ADXOlInspector_EventHandler InspectorActivate;
        public event ADXOlInspector_EventHandler InspectorDeactivate;
        /// <summary>An inline reply opened: the reply item and the explorer it is in.</summary>
        public event ADXOlInlineResponseEx_EventHandler ExplorerInlineResponseEx;
        public event ADXOlInlineResponseCloseEx_EventHandler ExplorerInlineResponseCloseEx;
        public event ADXEvents_EventHandler Quit;

        // Host side.
        public void RaiseExplorerSelectionChange(object explorer)
        {
            ADXAddinModule.Guard(() => { if (ExplorerSelectionChange != null) ExplorerSelectionChange(this, explorer); });
        }

        public void RaiseInspectorActivate(object inspector, string folderName)
        {
            ADXAddinModule.Guard(() => { if (InspectorActivate != null) InspectorActivate(this, inspector, folderName); });
        }

        public void RaiseExplorerDeactivate(object explorer)
        {
            ADXAddinModule.Guard(() => { if (ExplorerDeactivate != null) ExplorerDeactivate(this, explorer); });
        }

        public void RaiseInspectorDeactivate(object inspector, string folderName)
        {
            ADXAddinModule.Guard(() => { if (InspectorDeactivate != null) InspectorDeactivate(this, inspector, folderName); });
        }

        public void RaiseExplorerInlineResponse(object item, object explorer)
        {
            ADXAddinModule.Guard(() => { if (ExplorerInlineResponseEx != null) ExplorerInlineResponseEx(this, item, explorer); });
        }

        public void RaiseExplorerInlineResponseClose(object explorer)
        {
            ADXAddinModule.Guard(() => { if (ExplorerInlineResponseCloseEx != null) ExplorerInlineResponseCloseEx(this, explorer); });
        }

        public void RaiseQuit()
        {
            ADXAddinModule.Guard(() => { if (Quit != null) Quit(this, EventArgs.Empty); });
        }
    }
}
