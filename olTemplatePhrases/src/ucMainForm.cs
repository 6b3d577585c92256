/*
 * Hosts the template browser that appears inside an Outlook window, with tabs for templates,
 * search, favorites and recent items, plus a preview pane that can be collapsed. The constructor
 * restores the layout, search history and shared-folder path from the registry; it then sets up
 * the preview pane and the tree events. LoadXMLData fills each tree from the SQL store, moving any
 * old XML files into that store the first time it runs. Dispose writes the layout back to the same
 * registry key. A one-shot timer shows the focused template in the preview pane, and it creates
 * the rich-edit control only when the pane is first shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using OL = ObroVik.OL;

using Microsoft.Win32;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public partial class ucMainForm : UserControl
    {
        /// <summary>
        /// Taken once when the control is built. Its _FlagPrimary and _SharedTemplates flags decide
        /// whether the loaders clear their lists and move old XML data into the store.
        /// </summary>
        internal AddinModule currentAddinModule = AddinModule.CurrentInstance;

        public System.Threading.Thread myThread;

        private Templates sharedFavorites = new Templates();

        /// <summary>
        /// Each list is bound to its own file name. The loaders below use it only when that old XML
        /// file still exists.
        /// </summary>
        internal Templates templates = new Templates(Consts.TemplatesFileName);
        internal Templates favorites = new Templates(Consts.FavoritesFileName);
        internal Templates recent = new Templates(Consts.RecentFileName);
        internal Templates recycle = new Templates(Consts.RecycleFileName);

        /// <summary>
        /// Read from the registry in InitControls. When it is not empty, ThreadLoadXMLData tries to
        /// attach the shared templates folder from this path.
        /// </summary>
        private string sharedPath = string.Empty;

        private bool IsInitRichEdit = false;
        private bool isVisible = true;
        /// <summary>
        /// Height of the preview panel when it is collapsed. groupPreview_CustomDrawCaption
        /// recalculates it from the real caption height on each caption paint.
        /// </summary>
        private int captionHeight = 28;

        internal RichEditControl richEditPreview;
        internal RichEditControl RichEditDoPaste;

        private bool _disposed;
        private bool isStandalone = false;
        internal Microsoft.Office.Interop.Outlook._Inspector _inspector = null;
        internal bool insertTemplateMode = false;
        private Templates shared = null;
        private TreeListNode sharedNode = null;
        private TreeListNode sharedFavoritesNode = null;
        private bool sharedReadonly = false;

        private IntPtr thisHandle = IntPtr.Zero;
        
        private bool tabClicked;
        /// <summary>
        /// Preview panel height kept while the pane is hidden, so that showing the pane again and
        /// SaveSettings can both use it.
        /// </summary>
        int storedHeight;
        /// <summary>
        /// Node whose template the preview timer displays when it fires.
        /// </summary>
        private TreeListNode focusedNode;

        private int refreshCount;
        /// <summary>
        /// Setting this value refreshes the page the user has open. Page 0 (templates), 2
        /// (favorites) and 3 (recent) only refresh toolbar and menu state. Page 1 (search) rebuilds
        /// the search tree from the current search text before doing the same. Any other page index
        /// only stores the value.
        /// </summary>
        internal int RefreshCount
        {
            get { return refreshCount; }
            set
            {
                refreshCount = value;
                switch (mainTabControl.SelectedTabPageIndex)
                {
                    case 0:
                        DoEnableTreeTemplatesToolbarAndContextMenu(treeTemplates.FocusedNode);
                        break;
                    case 1:
                        // The local templates go into the search tree first. Shared matches are
                        // added after them, and only when a shared set is attached.
                        Templates LocalTemplates = templates.SearchText(comboBoxSearch.Text.ToString());
                        BuildTree(LocalTemplates, treeSearch, false, true);
                        if (shared != null)
                        {
                            Templates SharedTemplates = shared.SearchText(comboBoxSearch.Text.ToString());
                            BuildTree(SharedTemplates, treeSearch, false, false);
                        }
                        DoEnableTreeTemplatesToolbarAndContextMenu(treeSearch.FocusedNode);
                        break;
                    case 2:
                        DoEnableTreeTemplatesToolbarAndContextMenu(treeFavorites.FocusedNode);
                        break;
                    case 3:
                        DoEnableTreeTemplatesToolbarAndContextMenu(treeRecent.FocusedNode);
                        break;
                }
            }
        }

        private System.Action<object> pendingAction;
        private bool flagSearchSelect;
        private DropAs _dropAs;
        private bool _childOnlyAllowed;
        private bool _childAllowed = true;

        private int defaultControlPadding = 6;

        public ucMainForm()
        {
            // The skin assembly is registered before InitializeComponent, so the skin can be used
            // when the designer-created controls are set up.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.TP15).Assembly);

            InitializeComponent();
            if (AddinModule.CurrentInstance.HostMajorVersion >= 12)
            {
                this.richEditPreview.Appearance.Text.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point);
                this.richEditPreview.Appearance.Text.Options.UseFont = true;
            }

        }
        /// <summary>
        /// The order matters here. InitControls restores the saved preview visibility, and
        /// InitPreviewPane relies on that value to decide whether to build the rich-edit control.
        /// DPI relocation runs last, once every control is in place.
        /// </summary>
        public ucMainForm(bool isStandalone, Microsoft.Office.Interop.Outlook._Inspector inspector)
            : this()
        {
            OL.Log.AddMessage(" #### ucMainForm() constructor");
            this.isStandalone = isStandalone;
            this._inspector = inspector;

            InitControls();
            InitPreviewPane();
            InitTreeEvents();

            ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, true);

            OL.Log.AddMessage(" #### ucMainForm() constructor ok");
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            // The base handler runs first. The custom dialog command is then recognised by its
            // message id, and a WParam of 117 marks it as the asynchronous post sent from
            // LoadXMLData.
            if (m.Msg == (int)ucMainForm.MsgDialogCommand)
            {
                bool IsAsync = (m.WParam.ToInt64() == 117L);
            }
        }

        public void InitBarManager()
        {
            // Uses reflection to call the non-public Activate method on each of the four bar
            // managers in turn.
            typeof(BarManager).InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, barManagerTemplates, null);
            typeof(BarManager).InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, barManagerSearch, null);
            typeof(BarManager).InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, barManagerFavorites, null);
            typeof(BarManager).InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, barManagerRecent, null);
        }

        internal void LoadXMLData()
        {
            // The handle is read here, on the calling thread, and stored in thisHandle. The helper
            // thread then uses only the stored value and never touches the control itself.
            OL.Log.AddMessage(" #### LoadXMLData() start Thread");
            thisHandle = this.Handle;
            // The helper thread posts the dialog command, with WParam 117, to this control's own
            // window. The message therefore reaches WndProc through the message queue after the
            // synchronous load below.
            System.Threading.Thread thrPostAsync = new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(1);
                ObroVik.AddIns.Common.Windows.WinAPI.PostMessage(thisHandle, (int)MsgDialogCommand, new IntPtr(117L), IntPtr.Zero);
            });
            thrPostAsync.Start();
            // The data load runs on the calling thread, not on the helper thread.
            ThreadLoadXMLData();

            OL.Log.AddMessage(" #### LoadXMLData() end");
        }
        void ThreadLoadXMLData()
        {
            OL.Log.AddMessage("!!! ThreadLoadXMLData 1");
            // Creates the templates folder on first run, so the file checks and moves below have a
            // directory to work in.
            if (!Directory.Exists(Consts.TemplatesPath))
            {
                Directory.CreateDirectory(Consts.TemplatesPath);
            }

            #region Templates
            // Each region has its own try block. A failure in one list is logged, with only the
            // exception message, and the other lists still load.
            try
            {
                treeTemplates.LockReloadNodes();

                // Runs only on the first load or when shared templates are attached. Any old XML
                // file is read into the list and saved to the store when it holds items. It is
                // then renamed to the backup name, which replaces an existing backup. Once the
                // file is moved, later runs find no XML file and skip this step.
                if (currentAddinModule._FlagPrimary || currentAddinModule._SharedTemplates)
                {
                    templates.Clear();
                    if (File.Exists(Consts.TemplatesFileName))
                    {
                        templates.LoadFromXML(Consts.TemplatesFileName, true, false);
                        if (templates.Count > 0)
                        {
                            templates.SaveTreeToSql(TemplateStatus.Active);
                        }
                        File.Delete(Consts.TemplatesFileNameBak);
                        File.Move(Consts.TemplatesFileName, Consts.TemplatesFileNameBak);
                    }
                }

                // Whether or not anything was moved, the tree is always built from the store rows
                // with the Active status.
                templates.LoadTreeFromSql(TemplateStatus.Active);
                BuildTree(templates, treeTemplates);
            }
            catch (Exception ex)
            {
                OL.Log.AddException(" #### ucMainForm.LoadXMLData -> templates", ex.Message);
            }
            finally
            {
                // Unlocking happens in the finally block, so the tree is released even if loading
                // or building throws.
                treeTemplates.UnlockReloadNodes();
            }
            #endregion

            #region Favorites
            try
            {
                treeFavorites.LockReloadNodes();

                // The same one-time XML move as for templates, but stored under the Favorite
                // status.
                if (currentAddinModule._FlagPrimary || currentAddinModule._SharedTemplates)
                {
                    favorites.Clear();
                    if (File.Exists(Consts.FavoritesFileName))
                    {
                        favorites.LoadFromXML(Consts.FavoritesFileName, true, false);
                        if (favorites.Count > 0)
                        {
                            favorites.SaveTreeToSql(TemplateStatus.Favorite);
                        }
                        File.Delete(Consts.FavoritesFileNameBak);
                        File.Move(Consts.FavoritesFileName, Consts.FavoritesFileNameBak);
                    }
                }

                favorites.LoadTreeFromSql(TemplateStatus.Favorite);
                BuildTree(favorites, treeFavorites);
                // The popup menu and the favorite marks on shared templates are built after the
                // favorites tree, because they use the favorites that were just loaded.
                BuildFavoritesPopupMenu();
                MarkSharedTempatesAsFavorites();
            }
            catch (Exception ex)
            {
                OL.Log.AddException(" #### ucMainForm.LoadXMLData -> favorites", ex.Message);
            }
            finally
            {
                treeFavorites.UnlockReloadNodes();
            }
            #endregion

            #region Shared
            try
            {
                // The button starts in the "add" state with Tag set to false. It switches to the
                // "remove" state only when a saved path exists and DoAddSharedTemplates returns
                // true.
                this.barTemplatesButtonSharing.Tag = false;
                if (!string.IsNullOrEmpty(sharedPath) && DoAddSharedTemplates(sharedPath) == true)
                {
                    currentAddinModule._SharedTemplates = true;
                    this.barTemplatesButtonSharing.Tag = true;
                    this.barTemplatesButtonSharing.Caption = "Remove shared templates";
                    this.barTemplatesButtonSharing.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Remove_shared_template;
                    this.barTemplatesButtonSharing.Hint = "Remove the shared folder from my templates";
                }
            }
            catch (Exception ex)
            {
                OL.Log.AddException(" #### ucMainForm.LoadXMLData -> shared ", ex.Message);
            }
            #endregion

            #region Recent
            try
            {
                treeRecent.LockReloadNodes();

                // Recent items have no old XML file, so this flag only clears the list before it
                // is reloaded from the store.
                if (currentAddinModule._FlagPrimary || currentAddinModule._SharedTemplates)
                {
                    recent.Clear();
                }

               recent.LoadTreeFromSql(TemplateStatus.Recent);
               // Sorted by the user's chosen order before the tree is built, so the nodes appear
               // in that order.
               recent.SortBy(AddinModule.CurrentInstance.Settings.SortRecentBy);
               BuildTree(recent, treeRecent);
            }
            catch (Exception ex)
            {
                OL.Log.AddException(" #### ucMainForm.LoadXMLData -> recent", ex.Message);
            }
            finally
            {
                treeRecent.UnlockReloadNodes();
            }
            #endregion
            // Cleared after the first load. Later loads clear lists and move XML data only when
            // shared templates are attached.
            currentAddinModule._FlagPrimary = false;
            OL.Log.AddMessage("!!! ThreadLoadXMLData 2");
        }

        protected override void Dispose(bool disposing)
        {
            // The inspector COM reference is released on every call. The settings are saved only
            // on the first call, guarded by _disposed.
            if (_inspector != null) Marshal.ReleaseComObject(_inspector);
            if (!_disposed)
            {
                _disposed = true;
                SaveSettings();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Writes the layout and search history to the MainForm key under HKEY_CURRENT_USER,
        /// creating the key if it is missing. Any exception is swallowed, and the key is always
        /// closed.
        /// </summary>
        public void SaveSettings()
        {
            RegistryKey rkey = null;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings\\MainForm", true);
                if (rkey == null)
                {
                    rkey = Registry.CurrentUser.CreateSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings\\MainForm");
                }
                if (rkey != null)
                {
                    rkey.SetValue("ActivePageIndex", mainTabControl.SelectedTabPageIndex, RegistryValueKind.DWord);
                    // When the preview is hidden, panelBottom is collapsed to the caption height.
                    // In that case the height kept before collapsing is saved, not the current
                    // one.
                    if (IsPreviewVisible)
                    {
                        rkey.SetValue("SplitterPosition", panelBottom.Height, RegistryValueKind.DWord);
                    }
                    else
                    {
                        rkey.SetValue("SplitterPosition", storedHeight, RegistryValueKind.DWord);
                    }
                    rkey.SetValue("PreviewPane", IsPreviewVisible.ToString());
                    rkey.SetValue("SearchText", comboBoxSearch.Text);
                    // Deletes SearchTextItem0 to SearchTextItem100, which is 101 values, without
                    // failing on missing ones. This clears old entries beyond the current item
                    // count before the list is written again.
                    for (int i = 0; i <= 100; i++)
                    {
                        rkey.DeleteValue("SearchTextItem" + i.ToString(), false);
                    }
                    for (int i = 0; i < comboBoxSearch.Properties.Items.Count; i++)
                    {
                        rkey.SetValue("SearchTextItem" + i.ToString(), comboBoxSearch.Properties.Items[i].ToString());
                    }
                }
            }
            catch
            {
                ;
            }
            finally
            {
                if (rkey != null)
                    rkey.Close();
            }
        }

        /// <summary>
        /// Restores the saved state only when the MainForm key already exists. A missing key is
        /// created, and the designer defaults stay in place. Exceptions are not caught here, so
        /// they reach the constructor.
        /// </summary>
        private void InitControls()
        {
            RegistryKey rkey = null;
                try
                {
                    rkey = Registry.CurrentUser.OpenSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings\\MainForm", true);
                    if (rkey == null)
                    {
                        rkey = Registry.CurrentUser.CreateSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings\\MainForm");
                    }
                    else
                    {
                        // The saved values were written as DWords, so they come back as int and
                        // can be cast directly.
                        mainTabControl.SelectedTabPageIndex = (int)rkey.GetValue("ActivePageIndex", mainTabControl.SelectedTabPageIndex);
                        bool preview = Convert.ToBoolean(rkey.GetValue("PreviewPane", true));
                        this.storedHeight = (int)rkey.GetValue("SplitterPosition", this.panelBottom.Height);
                        // Keeps the preview from taking almost the whole control. For example,
                        // with a height of 400, a saved 350 is above 300, so it becomes 400 / 3 =
                        // 133.
                        if (this.storedHeight > this.Height - 100)
                        {
                            this.storedHeight = this.Height / 3;
                        }
                        // The height is applied before IsPreviewVisible is set. If the saved value
                        // hides the preview, the setter then keeps this restored height as
                        // storedHeight before collapsing the panel.
                        this.panelBottom.Height = this.storedHeight;

                        IsPreviewVisible = preview;

                        // The change handler is detached while the saved text is restored, so
                        // restoring the text does not run it.
                        comboBoxSearch.EditValueChanging -= new DevExpress.XtraEditors.Controls.ChangingEventHandler(comboBoxSearch_EditValueChanging);
                        comboBoxSearch.Text = rkey.GetValue("SearchText", string.Empty).ToString();
                        comboBoxSearch.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(comboBoxSearch_EditValueChanging);
                        comboBoxSearch.Properties.Items.Clear();
                        string s;
                        // Reads at most the configured number of history entries and skips empty
                        // values. Stored entries beyond that limit are ignored.
                        for (int i = 0; i < AddinModule.CurrentInstance.Settings.RememberLastSearchEntries; i++)
                        {
                            s = rkey.GetValue("SearchTextItem" + i.ToString(), string.Empty).ToString();
                            if (!string.IsNullOrEmpty(s))
                            {
                                comboBoxSearch.Properties.Items.Add(s);
                            }
                        }
                    }
                }
                finally
                {
                    if (rkey != null)
                        rkey.Close();
                }

            rkey = null;
            try
            {

                rkey = Registry.CurrentUser.OpenSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings", true);
                if (rkey == null)
                {
                    rkey = Registry.CurrentUser.CreateSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings");
                }
                else
                {
                    // The shared folder path is stored under the parent Settings key, not under
                    // MainForm. It stays empty when that key did not exist.
                    sharedPath = rkey.GetValue("SharedTemplatesPath", string.Empty).ToString();
                }
            }
            finally
            {
                if (rkey != null)
                    rkey.Close();
            }
        }

        private void ucMainForm_Disposed(object sender, EventArgs e)
        {
        }

        internal bool IsPreviewVisible
        {
            get { return isVisible; }
            set
            {
                // Does nothing unless the value actually changes. Showing the pane restores
                // storedHeight and starts the one-shot timer that fills the preview. Hiding it
                // saves the current height and shrinks the panel to the caption. The preview text
                // is cleared only if the rich-edit control exists.
                if (isVisible != value)
                {
                    isVisible = value;
                    if (isVisible)
                    {
                        panelBottom.Height = this.storedHeight;
                        splitter.Visible = true;
                        panelPreview.Visible = true;
                        timerPreviewPane.Start();
                    }
                    else
                    {
                        storedHeight = panelBottom.Height;
                        panelBottom.Height = captionHeight;
                        splitter.Visible =
                        panelPreview.Visible = false;
                        if (IsInitRichEdit)
                        {
                            richEditPreview.Text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the read-only preview control on demand and fills panelPreview with it. It is
        /// called only while IsInitRichEdit is false, and that flag is set at the end.
        /// </summary>
        private void InitRichEdit()
        {
            richEditPreview = new RichEditControl();

            this.panelPreview.Controls.Add(this.richEditPreview);

            this.richEditPreview.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richEditPreview.Appearance.Text.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.richEditPreview.Appearance.Text.Options.UseFont = true;
            this.richEditPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.richEditPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditPreview.Location = new System.Drawing.Point(0, 5);
            // Uses the templates bar manager as the menu manager for the preview control.
            this.richEditPreview.MenuManager = this.barManagerTemplates;
            this.richEditPreview.Name = "richEditPreview";
            this.richEditPreview.Options.MailMerge.KeepLastParagraph = false;
            this.richEditPreview.Options.VerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Visible;
            this.richEditPreview.ReadOnly = true;
            this.richEditPreview.ShowCaretInReadOnly = false;
            this.richEditPreview.TabIndex = 2;
            this.richEditPreview.Views.SimpleView.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);

            IsInitRichEdit = true;
        }

        /// <summary>
        /// The rich-edit control is built here only if the restored state shows the preview.
        /// Otherwise it is built the first time the pane is opened.
        /// </summary>
        private void InitPreviewPane()
        {
            this.panelButtonUpDown.Click += new System.EventHandler(this.panelButtonUpDown_Click);
            this.groupPreview.DoubleClick += new System.EventHandler(this.groupPreview_DoubleClick);
            this.groupPreview.CustomDrawCaption += new DevExpress.XtraEditors.GroupCaptionCustomDrawEventHandler(this.groupPreview_CustomDrawCaption);
            if (isVisible && !IsInitRichEdit)
            {
                InitRichEdit();
            }
            // On host major version 12 or later, the preview font is set again without the charset
            // argument used in InitRichEdit.
            if (IsInitRichEdit && AddinModule.CurrentInstance.HostMajorVersion >= 12)
            {
                this.richEditPreview.Appearance.Text.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point);
                this.richEditPreview.Appearance.Text.Options.UseFont = true;
            }
        }

        private void panelButtonUpDown_Click(object sender, EventArgs e)
        {
            // Toggles visibility through the property, so the height saving and restoring happen
            // there. The control is created on first show if it does not yet exist.
            IsPreviewVisible = !IsPreviewVisible;
            if (IsPreviewVisible && !IsInitRichEdit)
            {
                InitRichEdit();
            }
        }

        private void groupPreview_DoubleClick(object sender, EventArgs e)
        {
            panelButtonUpDown_Click(panelButtonUpDown, e);
        }

        private void groupPreview_CustomDrawCaption(object sender, GroupCaptionCustomDrawEventArgs e)
        {
            // The collapsed height is the caption height plus 3 plus the default padding. For
            // example, a caption 18 high gives 18 + 3 + 6 = 27.
            this.captionHeight = e.CaptionBounds.Height + 3 + (defaultControlPadding * 1);
        }

        private void timerPreviewPane_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it stops itself, and IsPreviewVisible starts it again each
            // time the pane is shown.
            timerPreviewPane.Stop();
            if (this.IsPreviewVisible)
            {
                if (IsPreviewVisible && !IsInitRichEdit)
                {
                    InitRichEdit();
                }

                // Only template nodes are previewed. For any other node the previous preview text
                // stays.
                if (focusedNode != null && focusedNode.Tag is TemplateItem)
                {
                    RegistryKey rkey = null;
                    bool usePlainText = false;
                    try
                    {
                        // The UsePlainText setting is read on every tick, so a change takes effect
                        // on the next preview. If the key is missing, it is created and plain text
                        // stays off.
                        rkey = Registry.CurrentUser.OpenSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings", true);
                        if (rkey == null)
                        {
                            rkey = Registry.CurrentUser.CreateSubKey("Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings");
                        }
                        else
                        {
                            usePlainText = Convert.ToBoolean(rkey.GetValue("UsePlainText", false));
                        }
                    }
                    finally
                    {
                        if (rkey != null)
                            rkey.Close();
                    }

                    // The plain text is set first. It is then replaced by the RTF form when that
                    // form is not empty and plain text was not requested.
                    richEditPreview.Text = (focusedNode.Tag as TemplateItem).Text;

                    if ((focusedNode.Tag as TemplateItem).RtfText.Length != 0 && usePlainText == false)
                    {
                        richEditPreview.RtfText = (focusedNode.Tag as TemplateItem).RtfText;
                    }
                }
            }
        }
    }
}
