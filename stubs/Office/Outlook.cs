// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): the Outlook host's application,
// session, windows (explorers, inspectors) and their collections, in memory. The host program creates them
// and shows each window; members marked "Host side" are what the host needs beyond the add-in's use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        Explorer ActiveExplorer();
        /// <summary>The explorer or inspector in front.</summary>
        object ActiveWindow();
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        LanguageSettings LanguageSettings { get; }
        string Name { get; }
        NameSpace Session { get; }
        string Version { get; }
    }

    public interface Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
        private readonly NameSpaceClass session;
        private object activeWindow;
        private Explorer activeExplorer;

        // Host side: the host's name, its version ("16.0.0.0") and the profile the session opens.
        public ApplicationClass(string name, string version, string profileName)
        {
            Name = name;
            Version = version;
            session = new NameSpaceClass(profileName);
            Explorers = new Explorers();
            Inspectors = new Inspectors();
            LanguageSettings = new LanguageSettings(CultureInfo.InstalledUICulture, CultureInfo.CurrentUICulture);
        }

        public string Name { get; private set; }
        public string Version { get; private set; }
        public Explorers Explorers { get; private set; }
        public Inspectors Inspectors { get; private set; }
        public LanguageSettings LanguageSettings { get; private set; }

        public NameSpace Session
        {
            get { return session; }
        }

        /// <summary>The explorer that was in front last.</summary>
        public Explorer ActiveExplorer()
        {
            return activeExplorer;
        }

        public object ActiveWindow()
        {
            return activeWindow;
        }

        internal void Activate(object window)
        {
            activeWindow = window;
            if (window is Explorer)
                activeExplorer = (Explorer)window;
        }
    }

    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }

    public interface _NameSpace
    {
        AddressLists AddressLists { get; }
        Recipient CreateRecipient(string RecipientName);
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }

    public interface NameSpace : _NameSpace
    {
    }

    /// <summary>The session of the host's profile: its address book, its default folders and its sending accounts.</summary>
    public class NameSpaceClass : NameSpace
    {
        private readonly MAPIFolder contacts = new MAPIFolder();

        internal NameSpaceClass(string profileName)
        {
            CurrentProfileName = profileName;
            AddressLists = new AddressLists();
            Accounts = new Accounts();
        }

        public string CurrentProfileName { get; private set; }
        public AddressLists AddressLists { get; private set; }
        /// <summary>Read by late binding.</summary>
        public Accounts Accounts { get; private set; }

        public Recipient CreateRecipient(string RecipientName)
        {
            return new Recipient(this, RecipientName);
        }

        /// <summary>The profile's contacts folder, the one kind there is (empty until the host puts items in it).</summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return contacts;
        }

        /// <summary>The address book entry with this name or address, or null.</summary>
        internal AddressEntry FindEntry(string nameOrAddress)
        {
            for (int i = 1; i <= AddressLists.Count; i++)
            {
                AddressEntries entries = AddressLists[i].AddressEntries;
                for (int j = 1; j <= entries.Count; j++)
                {
                    AddressEntry entry = entries[j];
                    if (string.Equals(entry.Name, nameOrAddress, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(entry.Address, nameOrAddress, StringComparison.OrdinalIgnoreCase))
                        return entry;
                }
            }
            return null;
        }
    }

    public class MAPIFolder
    {
        internal MAPIFolder()
        {
            Items = new Items();
        }

        public Items Items { get; private set; }
    }

    /// <summary>What the object model's collections share: Count and an indexer that counts from 1.</summary>
    public abstract class OneBasedCollection<T>
    {
        protected readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>1-based.</summary>
        public T this[object Index]
        {
            get { return items[Convert.ToInt32(Index) - 1]; }
        }
    }

    public class Items : OneBasedCollection<object>
    {
        // Host side.
        public void Add(object item)
        {
            items.Add(item);
        }
    }

    /// <summary>The sending accounts of the profile (read by late binding: Count, Item(index)).</summary>
    public class Accounts
    {
        private readonly List<Account> items = new List<Account>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>1-based.</summary>
        public Account Item(int index)
        {
            return items[index - 1];
        }

        // Host side.
        public void Add(Account account)
        {
            items.Add(account);
        }
    }

    public class Account
    {
        // Host side.
        public Account(string displayName, string smtpAddress)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
        }

        // Host side: shown in the compose window.
        public string DisplayName { get; private set; }
        /// <summary>Read by late binding.</summary>
        public string SmtpAddress { get; private set; }
    }

    public interface _Explorer
    {
        Selection Selection { get; }
    }

    public interface Explorer : _Explorer
    {
    }

    /// <summary>
    /// Host side: what explorers and inspectors share: the host window that shows one (null for an inspector that
    /// is not shown) and the panel of that window where task panes dock.
    /// </summary>
    public abstract class WindowClass
    {
        private readonly ApplicationClass application;

        protected WindowClass(ApplicationClass application, Form window, Control regionPanel)
        {
            this.application = application;
            Window = window;
            RegionPanel = regionPanel;
        }

        public Form Window { get; private set; }
        public Control RegionPanel { get; private set; }

        /// <summary>Brings the explorer or inspector in front (the host calls it when its window is activated).</summary>
        public void Activate()
        {
            application.Activate(this);
        }
    }

    /// <summary>A main window: a folder's item list with a reading pane, where a reply can be written inline.</summary>
    public class ExplorerClass : WindowClass, Explorer
    {
        // Host side: the window that shows this explorer and the panel where task panes dock.
        public ExplorerClass(ApplicationClass application, Form window, Control regionPanel) : base(application, window, regionPanel)
        {
        }

        /// <summary>Host side: the items selected in the list, in order.</summary>
        public List<object> SelectedItems { get; } = new List<object>();

        public Selection Selection
        {
            get { return new Selection(SelectedItems); }
        }

        /// <summary>The reply being written in the reading pane, or null. Read by late binding.</summary>
        public MailItem ActiveInlineResponse { get; set; }

        /// <summary>The Word document of the inline reply, or null. Read by late binding.</summary>
        public Word.Document ActiveInlineResponseWordEditor { get; set; }
    }

    public class Selection : OneBasedCollection<object>
    {
        internal Selection(IEnumerable<object> items)
        {
            this.items.AddRange(items);
        }
    }

    public interface _Inspector
    {
        CommandBars CommandBars { get; }
        object CurrentItem { get; }
        OlEditorType EditorType { get; }
        object HTMLEditor { get; }
        object WordEditor { get; }
    }

    public interface Inspector : _Inspector
    {
    }

    /// <summary>A window showing one item; the mail body is a Word document.</summary>
    public class InspectorClass : WindowClass, Inspector
    {
        // Host side: the item, its body document, the window that shows them (null for an inspector that is not
        // shown) and the panel where task panes dock.
        public InspectorClass(ApplicationClass application, object item, Word.Document document, Form window, Control regionPanel)
            : base(application, window, regionPanel)
        {
            CurrentItem = item;
            WordEditor = document;
            CommandBars = new CommandBars();
        }

        public object CurrentItem { get; private set; }
        public object WordEditor { get; private set; }
        public CommandBars CommandBars { get; private set; }

        public OlEditorType EditorType
        {
            get { return OlEditorType.olEditorWord; }
        }

        /// <summary>Only the HTML editor has one; this inspector edits with Word.</summary>
        public object HTMLEditor
        {
            get { return null; }
        }
    }

    public class Explorers : OneBasedCollection<Explorer>
    {
        // Host side.
        public void Add(Explorer explorer)
        {
            items.Add(explorer);
        }
    }

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public class Inspectors : OneBasedCollection<Inspector>
    {
        /// <summary>Raised when the host opens an inspector.</summary>
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        // Host side: an opened inspector, and one that closed.
        public void Add(Inspector inspector)
        {
            items.Add(inspector);
            if (NewInspector != null)
                NewInspector(inspector);
        }

        public void Remove(Inspector inspector)
        {
            items.Remove(inspector);
        }
    }
}
