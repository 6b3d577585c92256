using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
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

        /// <summary>Runs the window messages on the UI thread until the condition holds or the time is up; returns the condition.</summary>
        public static bool WaitUntil(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            return Run(() =>
            {
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
                while (!condition())
                {
                    if (DateTime.Now > end)
                        return false;
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                return true;
            });
        }

        /// <summary>Waits for a shown form of type T (one that matches, when a condition is given).</summary>
        public static T WaitFor<T>(Func<T, bool> matches = null, int timeoutMilliseconds = 20000) where T : Form
        {
            T form = null;
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while ((form = Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (matches == null || matches(f))))) == null)
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("No " + typeof(T).Name + " opened; open forms: " + string.Join(", ", Run(() => Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name).ToArray())));
                Thread.Sleep(20);
            }
            return form;
        }

        /// <summary>Waits for an open form of type T, lets the test fill it, then closes it with the result.</summary>
        public static T Answer<T>(DialogResult result, Action<T> fill = null, int timeoutMilliseconds = 20000) where T : Form
        {
            T form = WaitFor<T>(null, timeoutMilliseconds);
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
    /// What the tests share besides the session: template databases stored before a start and read
    /// back, the pane's trees as text, and the add-in's controls reached by name and worked as the
    /// user works them (the actions run on the UI thread).
    /// </summary>
    internal static class Steps
    {
        /// <summary>A clean start (AddinSession.Clean) with these items stored in the add-in's database.</summary>
        public static void StartWith(params BaseTemplateItem[] items)
        {
            AddinSession.Clean();
            Save(Ui.Run(() => new TemplateInfo(TemplateStatus.Active, Settings.TemplatesDatabase)), items);
        }

        /// <summary>Saves the items as the tree of the templates file, as the add-in saves it.</summary>
        public static void Save(TemplateInfo file, params BaseTemplateItem[] items)
        {
            Templates tree = new Templates();
            tree.AddRange(items);
            Ui.Run(() => tree.SaveTreeToSql(file));
        }

        /// <summary>The items stored in a templates file, read as the add-in reads them.</summary>
        public static Templates Load(TemplateStatus status, string path)
        {
            Templates items = new Templates();
            items.LoadTreeFromSql(new TemplateInfo(status, path));
            return items;
        }

        public static FolderItem Folder(string name, params BaseTemplateItem[] items)
        {
            FolderItem folder = new FolderItem(Guid.NewGuid(), name, true);
            folder.Items.AddRange(items);
            return folder;
        }

        /// <summary>A template as the user makes it; ShortCutIndex 2 to 11 is Ctrl+Shift+1 to 0, 12 to 15 a default template.</summary>
        public static TemplateItem Template(string name, string text, int shortCutIndex = -1, string rtf = "")
        {
            return new TemplateItem { Name = name, Text = text, ShortCutIndex = shortCutIndex, _rtfText = rtf };
        }

        /// <summary>The tree's nodes as "Folder(Child,Child),Template".</summary>
        public static string Shape(IEnumerable<TreeListNode> nodes)
        {
            return string.Join(",", nodes.Select(n => Convert.ToString(n.GetValue(0)) + (n.HasChildren ? "(" + Shape(n.Nodes) + ")" : "")));
        }

        /// <summary>The items, in their stored order, as "Folder(Child,Child),Template".</summary>
        public static string Shape(Templates items)
        {
            return string.Join(",", items.Cast<BaseTemplateItem>().OrderBy(i => i.Position)
                .Select(i => i.Name + (i is FolderItem && ((FolderItem)i).Items.Count > 0 ? "(" + Shape(((FolderItem)i).Items) + ")" : "")));
        }

        /// <summary>The node of the tree, at any level, that shows the name.</summary>
        public static TreeListNode Node(TreeList tree, string name)
        {
            return AllNodes(tree.Nodes).First(n => Convert.ToString(n.GetValue(0)) == name);
        }

        private static IEnumerable<TreeListNode> AllNodes(IEnumerable<TreeListNode> nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        /// <summary>A private field of the form or control, as its designer names it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The control of type T with that name (any, when name is null) in the form.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return AllControls(root).OfType<T>().First(c => name == null || c.Name == name);
        }

        public static IEnumerable<Control> AllControls(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(AllControls));
        }

        /// <summary>The texts of the form and all its controls.</summary>
        public static string TextOf(Form form)
        {
            return string.Join(" ", AllControls(form).Select(c => c.Text));
        }

        /// <summary>The text of the message box that opens next, answered with OK.</summary>
        public static string MessageText()
        {
            string text = null;
            Ui.Answer<MessageBoxForm>(DialogResult.OK, box => text = TextOf(box));
            return text;
        }

        /// <summary>The tree of a tab of the pane (TabTemplates, TabFavorites, TabRecent).</summary>
        public static CustomDXTreeList TreeOf(Control tab)
        {
            return Field<CustomDXTreeList>(tab, "tree");
        }

        /// <summary>Shows a tab of the pane: 0 Templates, 1 Favorites, 2 Recent.</summary>
        public static void Tab(ucMainFormNew pane, int index)
        {
            Ui.Run(() => Field<ObroVik.AddIns.AdxControls.TabControl>(pane, "mainTabControl").ActiveTabIndex = index);
        }

        /// <summary>Clicks the item of the pane's toolbar or menu.</summary>
        public static void Click(ucMainFormNew pane, string name)
        {
            Ui.Run(() => Field<ToolStripItem>(pane, name).PerformClick());
        }

        /// <summary>Raises an input event of a control or form as the user's key, mouse or drag does.</summary>
        public static void Raise(Control control, string onEvent, EventArgs e)
        {
            Ui.Run(() => control.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e }));
        }

        /// <summary>A key pressed in the control that has the focus.</summary>
        public static void KeyDown(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>Focuses the node; the toolbar and menu follow the licence state that the test lifted.</summary>
        public static void Focus(ucMainFormNew pane, TreeList tree, string name)
        {
            Ui.Run(() =>
            {
                tree.FocusedNode = Node(tree, name);
                pane.DoEnableTreeTemplatesToolbarAndContextMenu(tree.FocusedNode);
            });
        }

        /// <summary>A key pressed on a node of a tree of the pane.</summary>
        public static void Press(ucMainFormNew pane, TreeList tree, string name, Keys key)
        {
            Focus(pane, tree, name);
            KeyDown(tree, key);
        }

        /// <summary>
        /// Drags the node named source onto the row of the node named target: where below zero
        /// drops above it, zero into it, above zero below it.
        /// </summary>
        public static void Drag(TreeList tree, string source, string target, int where)
        {
            Ui.Run(() =>
            {
                TreeListNode dragged = Node(tree, source);
                tree.FocusedNode = dragged;
                Rectangle row = tree.ViewInfo.RowsInfo[Node(tree, target)].Bounds;
                Point point = tree.PointToScreen(new Point(row.Left + 40, where < 0 ? row.Top + 2 : where > 0 ? row.Bottom - 2 : row.Top + row.Height / 2));
                DragEventArgs drag = new DragEventArgs(new DataObject(dragged), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.None);
                Raise(tree, "OnDragEnter", drag);
                Raise(tree, "OnDragOver", drag);
                Raise(tree, "OnDragDrop", drag);
            });
            Settle();
        }

        /// <summary>
        /// Lets what the test did run out: the window messages it posted (a while) and the positions
        /// that the pane writes in the background.
        /// </summary>
        public static void Settle()
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(SQLiteAccessor).GetField("_bw", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            DateTime end = DateTime.Now.AddMilliseconds(700);
            Ui.WaitUntil(() => !worker.IsBusy && DateTime.Now > end);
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
        public List<string> StartMessages { get; } = new List<string>();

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
                        session.StartMessages.Add(string.Join(" ", box.Controls.Cast<Control>().SelectMany(Steps.AllControls).Select(c => c.Text)));
                        box.DialogResult = DialogResult.OK;
                    }
                });
            }
            Ui.End(started);
            Ui.WaitUntil(() => session.Manager == null || session.Manager.GetType().GetField("formsInitialized", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(session.Manager).Equals(true));
            return session;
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
        /// lifts the licence limit of that pane (LiftLicenceLimit), as a bought copy would have it.
        /// </summary>
        public ComposeWindow NewMail(bool licensed = true)
        {
            ComposeWindow window = Ui.Run(() => Host.NewMail());
            Ui.WaitUntil(() => PaneOf(window.Inspector) != null);
            if (licensed)
                LiftLicenceLimit(PaneOf(window.Inspector));
            return window;
        }

        /// <summary>The pane of a new mail (NewMail).</summary>
        public ucMainFormNew PaneOfNewMail(bool licensed = true)
        {
            return PaneOf(NewMail(licensed).Inspector);
        }

        /// <summary>
        /// Lifts the licence limit of the pane, as a bought copy would have it: not limited, enabled,
        /// with New template, New folder and the toolbar as the lifted licence state has them.
        /// </summary>
        public ucMainFormNew LiftLicenceLimit(ucMainFormNew pane)
        {
            Ui.Run(() =>
            {
                pane.IsReadFile = 0;
                Manager.LicenseState = 0;
                Manager.TaskPaneItem.Enabled = true;
                pane.contextItemNewTemplate.Enabled = pane.contextItemNewFolder.Enabled = true;
                pane.DoEnableTreeTemplatesToolbarAndContextMenu(pane.TabTemplates.FocusedNode);
            });
            return pane;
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
