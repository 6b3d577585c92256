// Stand-in for the add-in framework's forms manager (ObroVik.OL.ADXOlFormsManager, ADXOlFormsCollection,
// ADXOlFormsCollectionItem): each item names a region form class; ApplyTo creates that form for an explorer or
// inspector of the Outlook host and docks it into the host window. Once initialized, the manager applies its items
// to every inspector the host opens, by item type and read/compose mode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.OL.TextEditor;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.OL
{
    public enum ADXOlVisualStyle
    {
        Outlook = 0
    }

    public enum ADXOlExplorerLayout
    {
        DockRight = 0
    }

    public enum ADXOlInspectorLayout
    {
        RightSubpane = 0,
        BottomSubpane = 1
    }

    [Flags]
    public enum ADXOlInspectorAllowedDropRegions
    {
        RightSubpane = 1,
        BottomSubpane = 2
    }

    [Flags]
    public enum ADXOlExplorerItemTypes
    {
        olMailItem = 1
    }

    [Flags]
    public enum ADXOlInspectorItemTypes
    {
        olMail = 1
    }

    [Flags]
    public enum ADXOlInspectorMode
    {
        Read = 1,
        ADXOlInspectorModeRead = Read,
        Compose = 2
    }

    public enum ADXOlCachingStrategy
    {
        NewInstanceForEachFolder = 0
    }

    public enum ADXRegionBorderStyle
    {
        None = 0
    }

    public class ADXOlFormsManager : Component
    {
        // Set to -1 by the add-in through reflection before the first form is made.
        private int currentViewID;
        private Outlook.Inspectors inspectors;

        public ADXOlFormsManager(IContainer container)
        {
            container.Add(this);
            Items = new ADXOlFormsCollection(this);
        }

        public ADXOlFormsCollection Items { get; private set; }
        public ADXOlVisualStyle VisualStyle { get; set; }

        public void SetOwner(ADXAddinModule module)
        {
            Owner = module;
        }

        internal ADXAddinModule Owner { get; private set; }

        /// <summary>The host's inspectors, watched once the manager is initialized; null before (read by reflection).</summary>
        private object OutlookHook
        {
            get { return inspectors; }
        }

        /// <summary>Starts watching the host for new inspectors (called by reflection).</summary>
        private void DoAddinInitialize(object sender, EventArgs e)
        {
            inspectors = ((Outlook._Application)Owner.HostApplication).Inspectors;
            inspectors.NewInspector += onNewInspector;
        }

        /// <summary>Closes every form of every item (called by reflection).</summary>
        private void DeleteAllForms()
        {
            foreach (ADXOlFormsCollectionItem item in Items)
                item.DeleteForms();
        }

        /// <summary>The text editor of an inspector's body (the add-in asks only for inspectors); null if there is none.</summary>
        public ITextDocument GetTextEditor(object explorerOrInspector)
        {
            Outlook._Inspector inspector = explorerOrInspector as Outlook._Inspector;
            Microsoft.Office.Interop.Word.DocumentClass word = inspector == null ? null : inspector.WordEditor as Microsoft.Office.Interop.Word.DocumentClass;
            return word == null ? null : new TextBoxDocument(word.Editor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (inspectors != null)
                    inspectors.NewInspector -= onNewInspector;
                inspectors = null;
                DeleteAllForms();
            }
            base.Dispose(disposing);
        }

        private void onNewInspector(Outlook.Inspector inspector)
        {
            Outlook._MailItem mail = inspector.CurrentItem as Outlook._MailItem;
            if (mail == null)
                return;
            ADXOlInspectorMode mode = mail.Sent ? ADXOlInspectorMode.Read : ADXOlInspectorMode.Compose;
            foreach (ADXOlFormsCollectionItem item in Items)
            {
                if (item.InspectorItemTypes.HasFlag(ADXOlInspectorItemTypes.olMail) && (item.InspectorMode & mode) != 0)
                    item.ApplyTo(inspector);
            }
        }
    }

    public class ADXOlFormsCollection : IEnumerable<ADXOlFormsCollectionItem>
    {
        private readonly ADXOlFormsManager manager;
        private readonly List<ADXOlFormsCollectionItem> items = new List<ADXOlFormsCollectionItem>();

        internal ADXOlFormsCollection(ADXOlFormsManager manager)
        {
            this.manager = manager;
        }

        public ADXOlFormsCollectionItem Add(ADXOlFormsCollectionItem item)
        {
            item.Manager = manager;
            items.Add(item);
            return item;
        }

        public IEnumerator<ADXOlFormsCollectionItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>One kind of region form: where and for which items its forms show, and the forms made so far.</summary>
    public class ADXOlFormsCollectionItem : Component
    {
        // Set by the add-in through reflection as well as through FormClassName.
        private string formClassName;
        private bool enabled = true;
        private readonly List<ADXOlForm> forms = new List<ADXOlForm>();

        public ADXOlFormsCollectionItem(IContainer container)
        {
            container.Add(this);
            InspectorMode = ADXOlInspectorMode.Compose;
        }

        internal ADXOlFormsManager Manager { get; set; }

        /// <summary>The full name of the ADXOlForm class, looked up in the loaded assemblies.</summary>
        public string FormClassName
        {
            get { return formClassName; }
            set { formClassName = value; }
        }

        /// <summary>A disabled item's forms show but take no input.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                foreach (ADXOlForm form in forms)
                    form.Enabled = value;
            }
        }

        public bool AlwaysShowHeader { get; set; }
        public ADXOlCachingStrategy Cached { get; set; }
        public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }
        public ADXOlExplorerLayout ExplorerLayout { get; set; }
        public ADXOlInspectorAllowedDropRegions InspectorAllowedDropRegions { get; set; }
        public ADXOlInspectorItemTypes InspectorItemTypes { get; set; }
        /// <summary>Where forms dock in inspectors made from now on.</summary>
        public ADXOlInspectorLayout InspectorLayout { get; set; }
        /// <summary>Whether forms show in inspectors of items being read, written, or both.</summary>
        public ADXOlInspectorMode InspectorMode { get; set; }
        public bool IsHiddenStateAllowed { get; set; }
        public ADXRegionBorderStyle RegionBorder { get; set; }
        public bool RestoreFromMinimizedState { get; set; }
        public bool UseOfficeThemeForBackground { get; set; }

        public int FormInstanceCount
        {
            get { return forms.Count; }
        }

        /// <summary>The form at this index, or null.</summary>
        public ADXOlForm FormInstances(int index)
        {
            return index >= 0 && index < forms.Count ? forms[index] : null;
        }

        /// <summary>The form in the host window that is in front, or null.</summary>
        public ADXOlForm GetCurrentForm()
        {
            return formIn(((Outlook._Application)Manager.Owner.HostApplication).ActiveWindow());
        }

        /// <summary>
        /// Shows this item's form in the window of an explorer or inspector (see ADXOlForm.ADXBeforeFormShow), making
        /// and docking it on first use; a form already showing there is left as it is. Does nothing for an explorer
        /// or inspector that no host window shows.
        /// </summary>
        public void ApplyTo(object explorerOrInspector)
        {
            Outlook.WindowClass window = explorerOrInspector as Outlook.WindowClass;
            if (window == null || window.RegionPanel == null)
                return;
            ADXOlForm form = formIn(window);
            if (form == null)
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(formClassName)).FirstOrDefault(t => t != null);
                if (type == null)
                    throw new TypeLoadException("The region form class " + formClassName + " is not loaded.");
                form = (ADXOlForm)Activator.CreateInstance(type);
                DockStyle dock = explorerOrInspector is Outlook._Inspector && InspectorLayout == ADXOlInspectorLayout.BottomSubpane
                    ? DockStyle.Bottom : DockStyle.Right;
                form.Attach(this, window, dock);
                forms.Add(form);
                ADXOlForm made = form;
                form.Disposed += (s, e) => forms.Remove(made);
            }
            form.Show();
        }

        /// <summary>The form shown in the window of an explorer or inspector, or null.</summary>
        private ADXOlForm formIn(object explorerOrInspector)
        {
            return forms.FirstOrDefault(f => (f.InspectorObj ?? f.ExplorerObj) == explorerOrInspector);
        }

        internal void DeleteForms()
        {
            foreach (ADXOlForm form in forms.ToArray())
                form.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DeleteForms();
            base.Dispose(disposing);
        }
    }
}
