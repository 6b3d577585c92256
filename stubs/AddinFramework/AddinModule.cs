// Stand-in for the add-in framework's module (ObroVik.MSO.ADXAddinModule): the add-in's link to its Outlook host.
// The host creates the module, connects it to the host application and raises its events; SendMessage posts to
// the UI thread; exceptions from the add-in's handlers go to OnError. Members marked "Host side" are what the
// host program calls.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXRibbonBeforeCreate_EventHandler(object sender, string ribbonId);
    public delegate void ADXKeyDown_EventHandler(object sender, ADXKeyDownEventArgs e);
    public delegate void ADXSendMessage_EventHandler(object sender, ADXSendMessageEventArgs e);
    public delegate void ADXError_EventHandler(ADXErrorEventArgs e);

    public enum ADXOfficeHostApp
    {
        ohaOutlook = 1
    }

    /// <summary>How the host loaded the add-in: N_A when it does not say, Startup when it loaded it as it started.</summary>
    public enum ADXStartMode
    {
        N_A = 0,
        Startup = 1
    }

    /// <summary>
    /// Standard: the host raises AddinBeginShutdown and AddinFinalize itself. PerformAdditinalClosingSteps: the
    /// add-in does its closing steps on Quit.
    /// </summary>
    public enum OutlookShutdownBehavior
    {
        Standard = 0,
        PerformAdditinalClosingSteps = 1
    }

    public class ADXKeyDownEventArgs : EventArgs
    {
        public ADXKeyDownEventArgs(int virtualKey, bool ctrl, bool shift)
        {
            VirtualKey = virtualKey;
            Ctrl = ctrl;
            Shift = shift;
        }

        public int VirtualKey { get; private set; }
        public bool Ctrl { get; private set; }
        public bool Shift { get; private set; }
        /// <summary>True keeps the key from the host.</summary>
        public bool Handled { get; set; }
    }

    public class ADXSendMessageEventArgs : EventArgs
    {
        internal ADXSendMessageEventArgs(int message, IntPtr wParam, IntPtr lParam)
        {
            Message = message;
            WParam = wParam;
            LParam = lParam;
        }

        public int Message { get; private set; }
        public IntPtr WParam { get; private set; }
        public IntPtr LParam { get; private set; }
    }

    public class ADXErrorEventArgs : EventArgs
    {
        internal ADXErrorEventArgs(Exception error)
        {
            ADXError = error;
        }

        /// <summary>Wraps the handler's exception (InnerException).</summary>
        public Exception ADXError { get; private set; }
        /// <summary>True when the add-in has dealt with the error; otherwise it goes on to the caller.</summary>
        public bool Handled { get; set; }
    }

    public abstract class ADXAddinModule : Component
    {
        private readonly Control dispatcher = new Control();

        /// <summary>Created on the host's UI thread, which SendMessage posts to.</summary>
        public ADXAddinModule()
        {
            CurrentInstance = this;
            IntPtr handle = dispatcher.Handle;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXRibbonBeforeCreate_EventHandler OnRibbonBeforeCreate;
        public event ADXKeyDown_EventHandler OnKeyDown;
        public event ADXSendMessage_EventHandler OnSendMessage;
        public event ADXError_EventHandler OnError;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXEvents_EventHandler AddinFinalize;

        public string AddinName { get; set; }
        public string Namespace { get; set; }
        /// <summary>OnKeyDown is raised only while this is set.</summary>
        public bool HandleShortcuts { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public OutlookShutdownBehavior OutlookShutdownBehavior { get; set; }
        /// <summary>Set by the host when it loads the add-in; N_A until then.</summary>
        public ADXStartMode StartMode { get; set; }

        /// <summary>The host's application object; null until the host connects.</summary>
        public object HostApplication { get; private set; }

        /// <summary>The major number of the host's version, e.g. 16 for "16.0.0.0".</summary>
        public int HostMajorVersion
        {
            get { return int.Parse(application.Version.Split('.')[0]); }
        }

        public string OutlookProfileName
        {
            get { return ((Outlook.NameSpaceClass)application.Session).CurrentProfileName; }
        }

        /// <summary>Host side: runs a built-in command by its id (e.g. "Paste") and says whether it ran.</summary>
        public Func<string, bool> BuiltInCommand { get; set; }

        /// <summary>
        /// Runs a host command by its id as a click on it would: the add-in's ADXRibbonCommand handlers for that id
        /// on the ribbon of the window in front come first, and the built-in command runs unless one of them
        /// cancels it. True when the command was carried out.
        /// </summary>
        public bool RibbonControlExecute(string idMso)
        {
            ADXCancelEventArgs args = new ADXCancelEventArgs();
            ADXRibbons ribbon = ribbonOf(application.ActiveWindow());
            foreach (ADXRibbonCommand command in GetContainer().Components.OfType<ADXRibbonCommand>().ToArray())
            {
                if (command.IdMso == idMso && (command.Ribbons & ribbon) != 0)
                    Guard(() => command.RaiseAction(args));
            }
            if (args.Cancel)
                return true;
            return BuiltInCommand != null && BuiltInCommand(idMso);
        }

        /// <summary>The built-in command bar control with this id in the inspector in front, or null.</summary>
        public object FindControlObj(MsoControlType type, int id)
        {
            Outlook.InspectorClass inspector = application.ActiveWindow() as Outlook.InspectorClass;
            return inspector == null ? null : inspector.CommandBars.FindControl(type, id, Type.Missing, Type.Missing);
        }

        /// <summary>The handle of the host window that shows an explorer or inspector; zero if none shows it.</summary>
        public IntPtr GetOutlookWindowHandle(object explorerOrInspector)
        {
            Outlook.WindowClass shown = explorerOrInspector as Outlook.WindowClass;
            return shown == null || shown.Window == null ? IntPtr.Zero : shown.Window.Handle;
        }

        /// <summary>The container of the add-in's components (ribbon controls, command bars, events, forms manager).</summary>
        public abstract IContainer GetContainer();

        /// <summary>The host has no command bars of its own to take away.</summary>
        public virtual void UninstallControls()
        {
        }

        /// <summary>The host finds the add-in by loading it, so there is nothing to register.</summary>
        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }

        /// <summary>Posts a message to the add-in on the UI thread; OnSendMessage gets it there.</summary>
        public void SendMessage(int message)
        {
            SendMessage(message, IntPtr.Zero, IntPtr.Zero);
        }

        public void SendMessage(int message, IntPtr wParam, IntPtr lParam)
        {
            dispatcher.BeginInvoke((MethodInvoker)delegate
            {
                Guard(() =>
                {
                    if (OnSendMessage != null)
                        OnSendMessage(this, new ADXSendMessageEventArgs(message, wParam, lParam));
                });
            });
        }

        // Host side: connects the module to the host, then raises the events in the host's order.
        public void Connect(object hostApplication)
        {
            HostApplication = hostApplication;
        }

        public void RaiseAddinInitialize()
        {
            Guard(() => { if (AddinInitialize != null) AddinInitialize(this, EventArgs.Empty); });
        }

        public void RaiseAddinStartupComplete()
        {
            Guard(() => { if (AddinStartupComplete != null) AddinStartupComplete(this, EventArgs.Empty); });
        }

        public void RaiseRibbonBeforeCreate(string ribbonId)
        {
            Guard(() => { if (OnRibbonBeforeCreate != null) OnRibbonBeforeCreate(this, ribbonId); });
        }

        /// <summary>Host side: a key pressed in a host window; true when the add-in keeps it from the host.</summary>
        public bool RaiseKeyDown(int virtualKey, bool ctrl, bool shift)
        {
            ADXKeyDownEventArgs args = new ADXKeyDownEventArgs(virtualKey, ctrl, shift);
            if (HandleShortcuts)
                Guard(() => { if (OnKeyDown != null) OnKeyDown(this, args); });
            return args.Handled;
        }

        public void RaiseAddinBeginShutdown()
        {
            Guard(() => { if (AddinBeginShutdown != null) AddinBeginShutdown(this, EventArgs.Empty); });
        }

        public void RaiseAddinFinalize()
        {
            Guard(() => { if (AddinFinalize != null) AddinFinalize(this, EventArgs.Empty); });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GetContainer().Dispose();
                dispatcher.Dispose();
                if (CurrentInstance == this)
                    CurrentInstance = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>Runs an add-in handler; what it throws goes to OnError and, unless handled there, on to the caller.</summary>
        internal static void Guard(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                ADXErrorEventArgs args = new ADXErrorEventArgs(new Exception("An add-in event handler failed: " + e.Message, e));
                ADXAddinModule module = CurrentInstance;
                if (module != null && module.OnError != null)
                    module.OnError(args);
                if (!args.Handled)
                    throw;
            }
        }

        private Outlook._Application application
        {
            get { return (Outlook._Application)HostApplication; }
        }

        private static ADXRibbons ribbonOf(object window)
        {
            Outlook._Inspector inspector = window as Outlook._Inspector;
            if (inspector == null)
                return ADXRibbons.msrOutlookExplorer;
            Outlook._MailItem mail = inspector.CurrentItem as Outlook._MailItem;
            return mail != null && mail.Sent ? ADXRibbons.msrOutlookMailRead : ADXRibbons.msrOutlookMailCompose;
        }
    }
}
