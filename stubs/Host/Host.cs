// Stand-in for the Outlook host: the host's part for the add-in and no more. It makes the in-memory Outlook
// application (its session, address book and inbox), the main window (explorer) and compose windows (inspectors),
// loads the add-in from its own folder, raises the add-in's events in the host's order, and runs the built-in
// commands (Reply, Reply all, Forward, Paste, ...) after the add-in's handlers for them; its HostShell step takes
// the links the add-in opens, as the system shell does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public class Host
    {
        public const string AddinFileName = "olTemplatePhrases.dll";
        public const string AddinClassName = "olTemplatePhrases.AddinModule";

        private readonly List<ComposeWindow> composeWindows = new List<ComposeWindow>();
        private TextBoxBase pasteTarget;
        private bool respondInline;
        private bool shutDown;

        public Host() : this("16.0.0.0")
        {
        }

        /// <summary>A host that reports the given version ("16.0.0.0").</summary>
        public Host(string version)
        {
            Version = version;
        }

        public string Version { get; private set; }
        public Outlook.ApplicationClass Application { get; private set; }
        public ADXAddinModule Module { get; private set; }
        public ExplorerWindow MainWindow { get; private set; }
        public List<Outlook.MailItemClass> Inbox { get; } = new List<Outlook.MailItemClass>();

        public Outlook.NameSpaceClass Session
        {
            get { return (Outlook.NameSpaceClass)Application.Session; }
        }

        public Outlook.ExplorerClass Explorer
        {
            get { return MainWindow.Explorer; }
        }

        /// <summary>The open compose (and read) windows, oldest first.</summary>
        public IList<ComposeWindow> ComposeWindows
        {
            get { return composeWindows.AsReadOnly(); }
        }

        /// <summary>The application's Explorer/Inspector events components of the add-in.</summary>
        public IEnumerable<ADXOutlookAppEvents> AppEvents
        {
            get { return Module == null ? Enumerable.Empty<ADXOutlookAppEvents>() : Module.GetContainer().Components.OfType<ADXOutlookAppEvents>().ToArray(); }
        }

        /// <summary>
        /// Starts the host: the application with its session and inbox, the main window, then the add-in, which gets
        /// AddinInitialize, AddinStartupComplete and (from version 14, which has the ribbon) OnRibbonBeforeCreate;
        /// then the main window shows the add-in's ribbon tab (or, before 14, its toolbar) and comes up.
        /// </summary>
        public void Start()
        {
            ComInterop.Install();
            HostClipboard.Install();
            HostShell.Install(this);
            Application = new Outlook.ApplicationClass("Outlook host stand-in", Version, "Outlook");
            fillSession();
            MainWindow = new ExplorerWindow(this);
            Application.Explorers.Add(Explorer);
            Explorer.Activate();
            MainWindow.ShowItems(Inbox);

            Module = loadAddin();
            Module.StartMode = ADXStartMode.Startup;
            Module.BuiltInCommand = runBuiltInCommand;
            Module.Connect(Application);
            Module.RaiseAddinInitialize();
            Module.RaiseAddinStartupComplete();
            if (Module.HostMajorVersion >= 14)
                Module.RaiseRibbonBeforeCreate("Microsoft.Outlook.Explorer");
            MainWindow.ShowAddinControls(Module.GetContainer(), Module.HostMajorVersion >= 14);
            MainWindow.Show();
        }

        /// <summary>Closes the main window, which shuts the host down (see ExplorerWindow).</summary>
        public void Close()
        {
            MainWindow.Close();
        }

        /// <summary>The bookmark over the signature that a new mail starts with.</summary>
        public const string SignatureBookmark = "_MailAutoSig";

        /// <summary>A new mail, with the account's signature (bookmarked) under an empty first line.</summary>
        public ComposeWindow NewMail()
        {
            Outlook.MailItemClass mail = new Outlook.MailItemClass(Application);
            string signature = "-- \n" + Session.Accounts.Item(1).DisplayName;
            mail.Body = "\n\n" + signature;
            return openInspector(mail, window =>
            {
                object start = mail.Body.Length - signature.Length, end = mail.Body.Length;
                object signatureRange = window.Document.Range(ref start, ref end);
                window.Document.Bookmarks.Add(SignatureBookmark, ref signatureRange);
            });
        }

        /// <summary>A new mail with the given To, Subject and Body, as a mailto: link opens it.</summary>
        public ComposeWindow NewMail(string to, string subject, string body)
        {
            Outlook.MailItemClass mail = new Outlook.MailItemClass(Application);
            mail.To = to;
            mail.Subject = subject;
            mail.Body = body;
            return openInspector(mail);
        }

        /// <summary>Reply, Reply all or Forward on a mail selected in the main window; null if nothing opened.</summary>
        public ComposeWindow Reply(Outlook.MailItemClass mail)
        {
            return respond(mail, "Reply");
        }

        public ComposeWindow ReplyAll(Outlook.MailItemClass mail)
        {
            return respond(mail, "ReplyAll");
        }

        public ComposeWindow Forward(Outlook.MailItemClass mail)
        {
            return respond(mail, "Forward");
        }

        /// <summary>Replies in the main window's reading pane; returns the inline reply (null if nothing opened).</summary>
        public Outlook.MailItemClass ReplyInline(Outlook.MailItemClass mail)
        {
            respondInline = true;
            try
            {
                respond(mail, "Reply");
            }
            finally
            {
                respondInline = false;
            }
            return (Outlook.MailItemClass)Explorer.ActiveInlineResponse;
        }

        /// <summary>Sends or discards the inline reply.</summary>
        public void CloseInlineResponse(bool send)
        {
            Outlook.MailItemClass mail = (Outlook.MailItemClass)Explorer.ActiveInlineResponse;
            if (mail == null)
                return;
            if (send)
                mail.Send();
            MainWindow.CloseInline();
            foreach (ADXOutlookAppEvents events in AppEvents)
                events.RaiseExplorerInlineResponseClose(Explorer);
        }

        /// <summary>Opens a received mail in a read window.</summary>
        public ComposeWindow Open(Outlook.MailItemClass mail)
        {
            return openInspector(mail);
        }

        /// <summary>Selects the mail in the main window's list.</summary>
        public void Select(Outlook.MailItemClass mail)
        {
            MainWindow.SelectItem(mail);
        }

        /// <summary>
        /// Brings an explorer or inspector in front: the one that was in front gets its Deactivate event, an
        /// inspector its Activate event.
        /// </summary>
        public void Activate(object window)
        {
            object previous = Application.ActiveWindow();
            if (previous == window)
                return;
            foreach (ADXOutlookAppEvents events in AppEvents)
            {
                if (previous is Outlook.InspectorClass)
                    events.RaiseInspectorDeactivate(previous, folderOf(previous));
                else if (previous != null)
                    events.RaiseExplorerDeactivate(previous);
            }
            if (window is Outlook.InspectorClass)
            {
                ((Outlook.InspectorClass)window).Activate();
                foreach (ADXOutlookAppEvents events in AppEvents)
                    events.RaiseInspectorActivate(window, folderOf(window));
            }
            else
                ((Outlook.ExplorerClass)window).Activate();
        }

        /// <summary>
        /// A key pressed in the window in front (as the add-in's keyboard hook sees it); true if it was used. The add-in
        /// sees the key first. Then Ctrl+V runs the Paste command into the host editor that has the focus (the body when
        /// none), and Ctrl+C / Ctrl+X copy or cut from it to the clipboard.
        /// </summary>
        public bool KeyDown(Keys keyData, TextBoxBase hostEditor = null)
        {
            Keys key = keyData & Keys.KeyCode;
            bool ctrl = (keyData & Keys.Control) != 0;
            bool shift = (keyData & Keys.Shift) != 0;
            if (Module != null && Module.RaiseKeyDown((int)key, ctrl, shift))
                return true;
            if (!ctrl || shift)
                return false;
            if (key == Keys.V)
            {
                pasteTarget = hostEditor;
                try
                {
                    Module.RibbonControlExecute("Paste");
                }
                finally
                {
                    pasteTarget = null;
                }
                return true;
            }
            if ((key == Keys.C || key == Keys.X) && hostEditor != null && hostEditor.SelectionLength > 0)
            {
                RichTextBox rich = hostEditor as RichTextBox;
                HostClipboard.Write(hostEditor.SelectedText, rich != null ? rich.SelectedRtf : null);
                if (key == Keys.X && !hostEditor.ReadOnly)
                    hostEditor.SelectedText = "";
                return true;
            }
            return false;
        }

        /// <summary>
        /// The main window closed: compose windows close, the add-in gets Quit and, unless it does its own closing
        /// steps on Quit, AddinBeginShutdown and AddinFinalize; then it is disposed.
        /// </summary>
        internal void ShutDown()
        {
            if (shutDown)
                return;
            shutDown = true;
            foreach (ComposeWindow window in composeWindows.ToArray())
                window.Close();
            foreach (ADXOutlookAppEvents events in AppEvents)
                events.RaiseQuit();
            if (Module.OutlookShutdownBehavior == OutlookShutdownBehavior.Standard)
            {
                Module.RaiseAddinBeginShutdown();
                Module.RaiseAddinFinalize();
            }
            Module.Dispose();
        }

        internal void SelectionChanged(IEnumerable<Outlook.MailItemClass> selected)
        {
            Explorer.SelectedItems.Clear();
            Explorer.SelectedItems.AddRange(selected);
            foreach (ADXOutlookAppEvents events in AppEvents)
                events.RaiseExplorerSelectionChange(Explorer);
        }

        internal void InspectorClosed(ComposeWindow window)
        {
            composeWindows.Remove(window);
            Application.Inspectors.Remove(window.Inspector);
            if (Application.ActiveWindow() == window.Inspector && !shutDown)
                Activate(Explorer);
        }

        internal void OpenInline(Outlook.MailItemClass mail)
        {
            MainWindow.OpenInline(mail);
            foreach (ADXOutlookAppEvents events in AppEvents)
                events.RaiseExplorerInlineResponse(mail, Explorer);
        }

        private ComposeWindow respond(Outlook.MailItemClass mail, string command)
        {
            Select(mail);
            Activate(Explorer);
            int count = composeWindows.Count;
            Module.RibbonControlExecute(command);
            return composeWindows.Count > count ? composeWindows[composeWindows.Count - 1] : null;
        }

        /// <summary>The window shows first; its inspector is then in front when the add-in's pane is docked into it.</summary>
        private ComposeWindow openInspector(Outlook.MailItemClass mail, Action<ComposeWindow> prepare = null)
        {
            ComposeWindow window = new ComposeWindow(this, mail);
            if (prepare != null)
                prepare(window);
            composeWindows.Add(window);
            window.Show();
            Activate(window.Inspector);
            Application.Inspectors.Add(window.Inspector);
            return window;
        }

        private ADXAddinModule loadAddin()
        {
            Assembly addin = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == Path.GetFileNameWithoutExtension(AddinFileName))
                ?? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), AddinFileName));
            return (ADXAddinModule)Activator.CreateInstance(addin.GetType(AddinClassName));
        }

        /// <summary>The host's own commands, run when no add-in handler cancelled them.</summary>
        private bool runBuiltInCommand(string idMso)
        {
            switch (idMso)
            {
                case "Reply":
                case "ReplyAll":
                case "Forward":
                    return respondToCurrentItem(idMso);
                case "Paste":
                    return paste();
                case "MessageFormatHtml":
                    Outlook.InspectorClass inspector = Application.ActiveWindow() as Outlook.InspectorClass;
                    if (inspector == null || ((Outlook.MailItemClass)inspector.CurrentItem).Sent)
                        return false;
                    ((Outlook.MailItemClass)inspector.CurrentItem).BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Answers the mail of the read window in front, or the mail selected in the main window.</summary>
        private bool respondToCurrentItem(string command)
        {
            Outlook.InspectorClass inspector = Application.ActiveWindow() as Outlook.InspectorClass;
            Outlook.MailItemClass source = (inspector != null ? inspector.CurrentItem : Explorer.SelectedItems.FirstOrDefault()) as Outlook.MailItemClass;
            if (source == null || !source.Sent)
                return false;
            Outlook.MailItemClass response = command == "Reply" ? source.DoReply()
                : command == "ReplyAll" ? source.DoReplyAll() : source.DoForward();
            if (response == null)
                return true;
            if (respondInline && inspector == null)
                OpenInline(response);
            else
                openInspector(response);
            return true;
        }

        /// <summary>Inserts the clipboard's rich text (or else its text) at the selection of the editor in front.</summary>
        private bool paste()
        {
            TextBoxBase target = pasteTarget;
            object window = Application.ActiveWindow();
            if (target == null && window is Outlook.InspectorClass)
                target = ((Microsoft.Office.Interop.Word.DocumentClass)((Outlook.InspectorClass)window).WordEditor).Editor;
            else if (target == null && Explorer.ActiveInlineResponse != null)
                target = MainWindow.InlineEditor;
            string text, rtf;
            if (target == null || target.ReadOnly || !HostClipboard.Read(out text, out rtf))
                return false;
            RichTextBox rich = target as RichTextBox;
            if (rtf != null && rich != null)
                insertRtf(rich, rtf);
            else if (text != null)
                target.SelectedText = text;
            else
                return false;
            return true;
        }

        /// <summary>
        /// Puts the rich text in place of the selection, caret after it. Mono's editor misplaces every paragraph
        /// but the first when rich text goes into the middle of a text, so the text goes in plain and then takes
        /// the font and colour of each run of the rich text.
        /// </summary>
        private static void insertRtf(RichTextBox editor, string rtf)
        {
            using (RichTextBox source = new RichTextBox())
            {
                source.SelectedRtf = rtf;
                int at = editor.SelectionStart;
                editor.SelectedText = source.Text;
                for (int i = 0, run; i < source.TextLength; i += run)
                {
                    source.Select(i, 1);
                    Font font = source.SelectionFont;
                    Color color = source.SelectionColor;
                    for (run = 1; i + run < source.TextLength; run++)
                    {
                        source.Select(i + run, 1);
                        if (!font.Equals(source.SelectionFont) || color != source.SelectionColor)
                            break;
                    }
                    editor.Select(at + i, run);
                    editor.SelectionFont = font;
                    editor.SelectionColor = color;
                }
                editor.Select(at + source.TextLength, 0);
            }
        }

        private static string folderOf(object window)
        {
            Outlook.InspectorClass inspector = window as Outlook.InspectorClass;
            return inspector != null ? ((Outlook.MailItemClass)inspector.CurrentItem).FolderName : "Inbox";
        }

        /// <summary>The profile's account, its address book (contacts and directory) and a few received mails.</summary>
        private void fillSession()
        {
            Session.Accounts.Add(new Outlook.Account("Alex Morgan", "alex.morgan@example.com"));

            Outlook.AddressList contacts = new Outlook.AddressList("Contacts");
            foreach (Outlook.ContactItemClass contact in new[] {
                new Outlook.ContactItemClass("Anna", "Berg", "anna.berg@example.com"),
                new Outlook.ContactItemClass("Ben", "Carter", "ben.carter@example.com", "ben@carter.example.org") })
            {
                Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Add(contact);
                contacts.AddressEntries.Add(new Outlook.AddressEntry(contact.FullName, contact.Email1Address,
                    Outlook.OlAddressEntryUserType.olSmtpAddressEntry, null, contact));
            }
            Session.AddressLists.Add(contacts);
            Outlook.AddressList directory = new Outlook.AddressList("Global Address List");
            directory.AddressEntries.Add(new Outlook.AddressEntry("Dana Evans", "dana.evans@example.com",
                Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry, new Outlook.ExchangeUser("Dana", "Evans", "dana.evans@example.com"), null));
            Session.AddressLists.Add(directory);

            Inbox.Add(received("Anna Berg", "anna.berg@example.com", "Alex Morgan <alex.morgan@example.com>", "Ben Carter",
                "Meeting on Friday", "Hello Alex,\n\ncan we move our meeting to Friday at 10?\n\nAnna"));
            Inbox.Add(received("Dana Evans", "dana.evans@example.com", "Alex Morgan <alex.morgan@example.com>", "",
                "Order 1042", "Hi,\n\nplease send me the invoice for order 1042.\n\nThanks,\nDana"));
        }

        private Outlook.MailItemClass received(string senderName, string senderAddress, string to, string cc, string subject, string body)
        {
            Outlook.MailItemClass mail = new Outlook.MailItemClass(Application);
            mail.To = to;
            mail.CC = cc;
            mail.Subject = subject;
            mail.Body = body;
            mail.Deliver(senderName, senderAddress);
            return mail;
        }
    }
}
