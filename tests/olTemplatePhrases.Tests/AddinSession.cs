using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.OL;
using OutlookHost;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The one UI thread of the test run, as the host program has one: tests act on the add-in
    /// through Run and Begin, and answer its dialogs with Answer.
    /// </summary>
    internal static class Ui
    {
        private static readonly Form anchor;

        static Ui()
        {
            using (ManualResetEvent ready = new ManualResetEvent(false))
            {
                Form form = null;
                Thread thread = new Thread(() =>
                {
                    form = new Form();
                    IntPtr handle = form.Handle;
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
                anchor = form;
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it; a test whose action hangs (behind a
        /// dialog nobody answers) fails instead of stopping the run.
        /// </summary>
        public static T Run<T>(Func<T> action)
        {
            // Called on the UI thread itself (a condition of WaitUntil), it runs the action in place.
            if (!anchor.InvokeRequired)
                return action();
            return (T)End(anchor.BeginInvoke(action), 60000);
        }

        public static void Run(Action action)
        {
            Run<object>(() => { action(); return null; });
        }

        /// <summary>Starts the action on the UI thread without waiting, for an action that opens a dialog.</summary>
        public static IAsyncResult Begin(Action action)
        {
            return anchor.BeginInvoke(action);
        }

        /// <summary>Waits for the started action to end, answering nothing.</summary>
        public static object End(IAsyncResult started, int timeoutMilliseconds = 20000)
        {
            if (!started.AsyncWaitHandle.WaitOne(timeoutMilliseconds))
                throw new TimeoutException("The action on the UI thread did not end; open forms: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "" : " (hidden)"))));
            return anchor.EndInvoke(started);
        }

        /// <summary>Runs the window messages on the UI thread until the condition holds.</summary>
        public static bool WaitUntil(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            return Run(() => Host.PumpUntil(condition, timeoutMilliseconds));
        }

        /// <summary>Waits for an open form of type T, lets the test fill it, then closes it with the result.</summary>
        public static T Answer<T>(DialogResult result, Action<T> fill = null, int timeoutMilliseconds = 20000) where T : Form
        {
            T form = null;
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while ((form = Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) == null)
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("No " + typeof(T).Name + " opened; open forms: " + string.Join(", ", Run(() => Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name).ToArray())));
                Thread.Sleep(20);
            }
            Run(() =>
            {
                if (fill != null)
                    fill(form);
                form.DialogResult = result;
            });
            return form;
        }
    }

    /// <summary>
    /// The add-in started in the host stand-in the way the host program starts it, on the UI thread.
    /// Each session is a fresh start of the host; the settings and the templates folder stay from
    /// one session to the next (a restart) unless Clean is called first.
    /// </summary>
    internal sealed class AddinSession : IDisposable
    {
        public Host Host { get; private set; }

        /// <summary>The texts of the message boxes that the start showed and Start answered.</summary>
        public System.Collections.Generic.List<string> StartMessages { get; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Removes the add-in's settings and templates folder, as on a machine where it never ran.
        /// The log is off unless a test turns it on.
        /// </summary>
        public static void Clean()
        {
            Ui.Run(() =>
            {
                string settingsKey = (string)typeof(Settings).GetField("SettingsKey", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(settingsKey, false);
                if (Directory.Exists(Consts.TemplatesPath))
                    Directory.Delete(Consts.TemplatesPath, true);
                Directory.CreateDirectory(Consts.TemplatesPath);
                Settings.SaveAdxLog = false;
            });
        }

        /// <summary>
        /// Starts the host and waits until the add-in set up its pane. A dialog that the start shows
        /// (the warning about a missing database) is answered with OK.
        /// </summary>
        public static AddinSession Start(string version = "16.0.0.0")
        {
            AddinSession session = new AddinSession();
            IAsyncResult started = Ui.Begin(() =>
            {
                session.Host = new Host(version);
                session.Host.Start();
            });
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!started.AsyncWaitHandle.WaitOne(50) && DateTime.Now < end)
            {
                Ui.Run(() =>
                {
                    foreach (MessageBoxForm box in Application.OpenForms.OfType<MessageBoxForm>().Where(f => f.Visible).ToArray())
                    {
                        session.StartMessages.Add(string.Join(" ", box.Controls.Cast<Control>().SelectMany(allControls).Select(c => c.Text)));
                        box.DialogResult = DialogResult.OK;
                    }
                });
            }
            Ui.End(started);
            Ui.WaitUntil(() => session.Manager == null || session.Manager.GetType().GetField("formsInitialized", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(session.Manager).Equals(true));
            return session;
        }

        private static System.Collections.Generic.IEnumerable<Control> allControls(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(allControls));
        }

        public AddinManager Manager
        {
            get { return AddinManager.Getinstance(); }
        }

        /// <summary>The pane shown in the window of the explorer or inspector, or null.</summary>
        public ucMainFormNew PaneOf(object explorerOrInspector)
        {
            return Ui.Run(() =>
            {
                ADXOlFormsCollectionItem item = Manager.TaskPaneItem;
                for (int i = 0; i < item.FormInstanceCount; i++)
                {
                    FormOutlookInspectorRegion form = item.FormInstances(i) as FormOutlookInspectorRegion;
                    if (form != null && (form.InspectorObj ?? form.ExplorerObj) == explorerOrInspector)
                        return form.userControl;
                }
                return null;
            });
        }

        /// <summary>
        /// Opens a new mail and returns its window once its pane holds the template tree. The test
        /// lifts the licence limit of that pane, as a bought copy would have it.
        /// </summary>
        public ComposeWindow NewMail(bool licensed = true)
        {
            ComposeWindow window = Ui.Run(() => Host.NewMail());
            Ui.WaitUntil(() => PaneOf(window.Inspector) != null);
            if (licensed)
                Ui.Run(() =>
                {
                    PaneOf(window.Inspector).IsReadFile = 0;
                    Manager.LicenseState = 0;
                });
            return window;
        }

        /// <summary>Closes the host as the user would, and forgets what this process kept of it.</summary>
        public void Dispose()
        {
            if (Host == null)
                return;
            Ui.Run(() =>
            {
                if (Host.MainWindow != null && !Host.MainWindow.IsDisposed)
                    Host.Close();
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                    form.Dispose();
            });
            // A new host process starts with none of the add-in's statics.
            typeof(OlTaskPanesManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Host = null;
        }
    }
}
