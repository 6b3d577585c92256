/*
 * Builds DevExpress tree lists from Templates collections of folders and templates, and handles
 * the search tab, its history combo box, tab switching and the toolbar commands. BuildTree appends
 * the top-level nodes and passes each folder's contents to BuildBranch, which recurses. Every node
 * keeps its model item in Tag and shows name, ID, created and modified in columns 0–3, plus used
 * and count in columns 4–5 for templates. Typing in the search box restarts timerSearch; its tick
 * rebuilds treeSearch from the local templates and then appends results from the shared
 * collection. The command handlers act on the focusedNode field, and a tab change calls
 * CommonTree_FocusedNodeChanged again for the tree now shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using ObroVik.MSO;
using ObroVik.OL;
using System.ComponentModel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing.Printing;
using DevExpress.XtraTab;
using DevExpress.Utils;

namespace olTemplatePhrases
{
    public partial class ucMainForm : UserControl
    {
        /// <summary>
        /// Appends one node per entry of phrases to tree. With moveFoldersUp set it makes two
        /// passes, folders first and then templates; otherwise it keeps the collection order. For
        /// example, [T1, F1, T2] becomes F1, T1, T2 with the flag and stays T1, F1, T2 without it.
        /// With clearNeeded false the new nodes follow the existing ones, which is how search
        /// results from the shared collection are added after the local ones.
        /// </summary>
        private void BuildTree(Templates phrases, DevExpress.XtraTreeList.TreeList tree,
            bool moveFoldersUp, bool clearNeeded)
        {
            // Both locks are released in the finally block, in reverse order, so an exception
            // while building does not leave the tree locked against repaint or reload.
            tree.BeginUpdate();
            tree.LockReloadNodes();

            try
            {
                if (clearNeeded)
                {
                    tree.ClearNodes();
                }

                // The expand, collapse and focus handlers are detached while nodes are added and
                // their Expanded state is set, so building does not run them node by node. They
                // are attached again below.
                tree.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(this.CommonTree_AfterExpand);
                tree.AfterCollapse -= new DevExpress.XtraTreeList.NodeEventHandler(this.CommonTree_AfterCollapse);
                tree.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(
                    this.CommonTree_FocusedNodeChanged);

                FolderItem folder = null;
                TemplateItem item = null;
                TreeListNode RootNode = null;
                TreeListNode newNode = null;

                if (moveFoldersUp)
                {
                    // First pass: only FolderItem entries become nodes here. The templates follow
                    // in the second loop.
                    for (int i = 0; i < phrases.Count; i++)
                    {
                        if (phrases[i] is FolderItem)
                        {
                            folder = phrases[i] as FolderItem;
                            RootNode = tree.AppendNode(null, null);
                            RootNode.Tag = folder;
                            RootNode.SetValue(0, folder.Name);
                            RootNode.SetValue(1, folder.ID);
                            RootNode.SetValue(2, folder.Created);
                            RootNode.SetValue(3, folder.Modified);

                            // The folder icon (0 or 1) follows the Expanded flag stored on the
                            // model folder, not the current node state.
                            if (folder.Expanded)
                            {
                                RootNode.ImageIndex = 0;
                            }
                            else
                            {
                                RootNode.ImageIndex = 1;
                            }

                            RootNode.SelectImageIndex = 19;
                            RootNode.StateImageIndex = -1;
                            // The children are appended before Expanded is applied, so the stored
                            // expand state is set on a node that already has its branch.
                            BuildBranch(folder.Items, RootNode);
                            RootNode.Expanded = folder.Expanded;
                        }
                    }

                    // Second pass: only TemplateItem entries. An entry that is neither a folder
                    // nor a template is not shown in this mode.
                    for (int i = 0; i < phrases.Count; i++)
                    {
                        if (phrases[i] is TemplateItem)
                        {
                            item = phrases[i] as TemplateItem;
                            newNode = tree.AppendNode(null, null);
                            newNode.Tag = item;
                            newNode.SetValue(0, item.Name);
                            newNode.SetValue(1, item.ID);
                            newNode.SetValue(2, item.Created);
                            newNode.SetValue(3, item.Modified);
                            newNode.SetValue(4, item.Used);
                            newNode.SetValue(5, item.Count);
                            newNode.ImageIndex = item.ImageIndex2;

                            // A template whose ImageIndex2 is 17 gets 18 as its selected image.
                            // Every other value is used for both the normal and the selected
                            // image. The same rule is repeated wherever template nodes are
                            // created.
                            if (item.ImageIndex2 == 17)
                                newNode.SelectImageIndex = 18;
                            else
                                newNode.SelectImageIndex = item.ImageIndex2;

                            // The state image comes from the separate ImageIndex field, so a
                            // template node shows two icons taken from two different properties.
                            newNode.StateImageIndex = item.ImageIndex;
                        }
                    }
                }
                else
                {
                    // Single pass in collection order: templates and folders stay interleaved as
                    // stored.
                    for (int i = 0; i < phrases.Count; i++)
                    {
                        if (phrases[i] is TemplateItem)
                        {
                            item = phrases[i] as TemplateItem;
                            newNode = tree.AppendNode(null, null);
                            newNode.Tag = item;
                            newNode.SetValue(0, item.Name);
                            newNode.SetValue(1, item.ID);
                            newNode.SetValue(2, item.Created);
                            newNode.SetValue(3, item.Modified);
                            newNode.SetValue(4, item.Used);
                            newNode.SetValue(5, item.Count);
                            newNode.ImageIndex = item.ImageIndex2;

                            if (item.ImageIndex2 == 17)
                                newNode.SelectImageIndex = 18;
                            else
                                newNode.SelectImageIndex = item.ImageIndex2;

                            newNode.StateImageIndex = item.ImageIndex;
                        }
                        else
                        {
                            // In this branch every entry that is not a TemplateItem is treated as
                            // a FolderItem.
                            folder = phrases[i] as FolderItem;
                            RootNode = tree.AppendNode(null, null);
                            RootNode.Tag = folder;
                            RootNode.SetValue(0, folder.Name);
                            RootNode.SetValue(1, folder.ID);
                            RootNode.SetValue(2, folder.Created);
                            RootNode.SetValue(3, folder.Modified);

                            if (folder.Expanded)
                            {
                                RootNode.ImageIndex = 0;
                            }
                            else
                            {
                                RootNode.ImageIndex = 1;
                            }

                            RootNode.SelectImageIndex = 19;
                            RootNode.StateImageIndex = -1;
                            BuildBranch(folder.Items, RootNode);
                            RootNode.Expanded = folder.Expanded;
                        }
                    }
                }

                // Each handler is removed before it is added, so repeated BuildTree calls leave
                // exactly one subscription per event rather than stacking them.
                tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(
                    this.CommonTree_FocusedNodeChanged);
                tree.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.CommonTree_AfterExpand);
                tree.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.CommonTree_AfterCollapse);

                // The events were detached while building, so any focus set during the build did
                // not reach the handler. It is called here with a null old node so it sees the
                // node focused now.
                if (tree.FocusedNode != null)
                {
                    this.CommonTree_FocusedNodeChanged(tree,
                        new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, tree.FocusedNode));
                }
            }
            finally
            {
                tree.UnlockReloadNodes();
                tree.EndUpdate();
            }
        }

        /// <summary>
        /// Recursively appends the contents of items under rootNode, using the owning TreeList and
        /// the parent's Id. The model is not changed, except that each nested folder's Items is
        /// sorted by SortBy(CREATED) before its own children are built. The collection passed in by
        /// BuildTree is not sorted here, only the folders below it.
        /// </summary>
        private void BuildBranch(Templates items, TreeListNode rootNode)
        {
            TemplateItem item = null;
            FolderItem folder = null;
            TreeListNode newNode = null;
            TreeListNode RootNode = null;

            // The count is read once into i, and i_pos is the running index.
            for (int i = items.Count, i_pos = 0; i_pos < i; i_pos++)
            {
                object obj = items[i_pos];

                if (obj is TemplateItem)
                {
                    item = obj as TemplateItem;
                    newNode = rootNode.TreeList.AppendNode(null, rootNode.Id);
                    newNode.Tag = item;
                    newNode.SetValue(0, item.Name);
                    newNode.SetValue(1, item.ID);
                    newNode.SetValue(2, item.Created);
                    newNode.SetValue(3, item.Modified);
                    newNode.SetValue(4, item.Used);
                    newNode.SetValue(5, item.Count);
                    newNode.ImageIndex = item.ImageIndex2;

                    newNode.SelectImageIndex = item.ImageIndex2 == 17 ?
                        18 :
                        item.ImageIndex2;

                    newNode.StateImageIndex = item.ImageIndex;
                }
                else
                {
                    folder = obj as FolderItem;
                    RootNode = rootNode.TreeList.AppendNode(null, rootNode.Id);
                    RootNode.Tag = folder;
                    RootNode.SetValue(0, folder.Name);
                    RootNode.SetValue(1, folder.ID);
                    RootNode.SetValue(2, folder.Created);
                    RootNode.SetValue(3, folder.Modified);

                    if (folder.Expanded)
                    {
                        RootNode.ImageIndex = 0;
                    }
                    else
                    {
                        RootNode.ImageIndex = 1;
                    }

                    RootNode.SelectImageIndex = 19;
                    RootNode.StateImageIndex = -1;
                    // The sort runs on the folder's own Items collection before the recursion
                    // reads it, so the child nodes follow the order that SortBy leaves.
                    folder.Items.SortBy(FolderItem.FolderItemsSort.CREATED);
                    BuildBranch(folder.Items, RootNode);
                    RootNode.Expanded = folder.Expanded;
                }
            }
        }

        /// <summary>
        /// Adds the source items to the model and to treeTemplates together. With a null rootNode
        /// they go into the top-level templates collection and the tree root. Otherwise they go
        /// into the Items of the FolderItem held in rootNode.Tag and under that node. With isImport
        /// set, an item whose ID LookForItem already finds gets a new Guid, and RecycleFullPath is
        /// cleared (plus ImageIndex2 set to -1 for templates) before the node is filled.
        /// </summary>
        private void BuildBranch(Templates items, TreeListNode rootNode, bool isImport)
        {
            TemplateItem item = null;
            FolderItem folder = null;
            TreeListNode newNode = null;
            TreeListNode RootNode = null;

            TemplateItem itemTest = null;
            FolderItem folderTest = null;

            // The loop walks a copy in holder, so it stays stable if items is the same collection
            // that AddChildTemplate or AddChildFolder grows.
            Templates holder = new Templates();
            holder.AddRange(items);

            for (int i = 0, i_pos = holder.Count; i < i_pos; i++)
            {
                if (holder[i] is TemplateItem)
                {
                    item = holder[i] as TemplateItem;
                    if (rootNode == null)
                    {
                        // A template is added to templates at the root, or to the Items of the
                        // folder tagged on rootNode. If that Tag is not a FolderItem, the node is
                        // still created but the model is not changed.
                        templates.AddChildTemplate(item);
                    }
                    else if (rootNode.Tag is FolderItem)
                    {
                        ((rootNode.Tag as FolderItem).Items).AddChildTemplate(item);
                    }

                    if (item != null)
                    {
                        // The root case uses treeTemplates directly, because there is no parent
                        // node whose TreeList could be used.
                        newNode = rootNode == null ?
                            this.treeTemplates.AppendNode(null, null) :
                            rootNode.TreeList.AppendNode(null, rootNode.Id);
                        if (isImport)
                        {
                            // The duplicate check searches the whole templates tree by ID. When it
                            // finds a match, the item gets a fresh Guid, and that new ID is what
                            // column 1 shows.
                            itemTest = templates.LookForItem(item.ID) as TemplateItem;
                            if (itemTest != null)
                            {
                                item.ID = Guid.NewGuid();
                            }
                            // Imported templates get ImageIndex2 -1 before the node images are
                            // read from it. The 17→18 rule below therefore takes the else path and
                            // uses -1 for both.
                            item.ImageIndex2 = -1;
                            item.RecycleFullPath = string.Empty;
                        }

                        newNode.Tag = item;
                        newNode.SetValue(0, item.Name);
                        newNode.SetValue(1, item.ID);
                        newNode.SetValue(2, item.Created);
                        newNode.SetValue(3, item.Modified);
                        newNode.SetValue(4, item.Used);
                        newNode.SetValue(5, item.Count);
                        newNode.ImageIndex = item.ImageIndex2;

                        if (item.ImageIndex2 == 17)
                            newNode.SelectImageIndex = 18;
                        else
                            newNode.SelectImageIndex = item.ImageIndex2;

                        newNode.StateImageIndex = item.ImageIndex;
                    }
                }
                else
                {
                    if (rootNode == null)
                    {
                        // AddChildFolder returns the folder that the node is bound to. A null
                        // result, including the case where rootNode.Tag is not a FolderItem, skips
                        // the node. The folder variable still holds the previous iteration's value
                        // in that case, because it is not reset per loop.
                        folder = templates.AddChildFolder(holder[i] as FolderItem);
                    }
                    else if (rootNode.Tag is FolderItem)
                    {
                        folder = ((rootNode.Tag as FolderItem).Items).AddChildFolder(holder[i] as FolderItem);
                    }

                    if (folder != null)
                    {
                        // Children are read from the source folder in holder[i].Items, while the
                        // node and its columns use the folder returned by AddChildFolder.
                        RootNode = rootNode == null ?
                            this.treeTemplates.AppendNode(null, null) :
                            rootNode.TreeList.AppendNode(null, rootNode.Id);
                        if (isImport)
                        {
                            folderTest = templates.LookForItem(folder.ID) as FolderItem;
                            if (folderTest != null)
                            {
                                folder.ID = Guid.NewGuid();
                            }
                            folder.RecycleFullPath = string.Empty;
                        }

                        RootNode.SetValue(0, folder.Name);
                        RootNode.SetValue(1, folder.ID);
                        RootNode.SetValue(2, folder.Created);
                        RootNode.SetValue(3, folder.Modified);
                        // Expanded is set here and again after the recursion. The second
                        // assignment applies once the branch has child nodes.
                        if (folder.Expanded)
                        {
                            RootNode.ImageIndex = 0;
                            RootNode.Expanded = true;
                        }
                        else
                        {
                            RootNode.ImageIndex = 1;
                            RootNode.Expanded = false;
                        }
                        RootNode.SelectImageIndex = 19;
                        RootNode.StateImageIndex = -1;
                        BuildBranch((holder[i] as FolderItem).Items, RootNode, isImport);
                        RootNode.Tag = folder;
                        RootNode.Expanded = folder.Expanded;
                    }
                }
            }
        }

        private void comboBoxSearch_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Stop then Start restarts the interval on every edit. The search in timerSearch_Tick
            // therefore runs only after typing pauses for a full interval, not on each keystroke.
            this.timerSearch.Stop();
            this.timerSearch.Start();
        }

        private void comboBoxSearch_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // Only a normal popup close, meaning an entry was picked, moves the chosen text to the
            // front of the history. For example, [a, b, c] with c picked becomes [c, a, b]. Other
            // close modes leave the order alone.
            if (e.CloseMode == DevExpress.XtraEditors.PopupCloseMode.Normal)
            {
                int index = this.comboBoxSearch.Properties.Items.IndexOf(this.comboBoxSearch.Text);
                if (index != -1)
                {
                    string entry = this.comboBoxSearch.Properties.Items[index].ToString();
                    this.comboBoxSearch.Properties.Items.Remove(entry);
                    this.comboBoxSearch.Properties.Items.Insert(0, entry);
                }
            }
        }

        private void comboBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with no modifiers records new, non-empty text that is not yet in the history.
            // The oldest entries are removed from the end until the count is below
            // RememberLastSearchEntries, and then the text is inserted at the top. For example,
            // with a limit of 3, [a, b, c] plus d removes c and gives [d, a, b].
            if (e.KeyCode == Keys.Return && e.Modifiers == Keys.None && !string.IsNullOrEmpty(comboBoxSearch.Text) && comboBoxSearch.Properties.Items.IndexOf(comboBoxSearch.Text) == -1)
            {
                while (this.comboBoxSearch.Properties.Items.Count >= AddinModule.CurrentInstance.Settings.RememberLastSearchEntries)
                {
                    this.comboBoxSearch.Properties.Items.Remove(this.comboBoxSearch.Properties.Items[this.comboBoxSearch.Properties.Items.Count - 1]);
                }
                this.comboBoxSearch.Properties.Items.Insert(0, this.comboBoxSearch.Text);
            }
        }

        private void comboBoxSearch_Leave(object sender, EventArgs e)
        {
            // Same history rule as Enter, so text typed and then left by moving focus away is
            // remembered too.
            if (!string.IsNullOrEmpty(comboBoxSearch.Text) && comboBoxSearch.Properties.Items.IndexOf(comboBoxSearch.Text) == -1)
            {
                while (this.comboBoxSearch.Properties.Items.Count >= AddinModule.CurrentInstance.Settings.RememberLastSearchEntries)
                {
                    this.comboBoxSearch.Properties.Items.Remove(this.comboBoxSearch.Properties.Items[this.comboBoxSearch.Properties.Items.Count - 1]);
                }
                this.comboBoxSearch.Properties.Items.Insert(0, this.comboBoxSearch.Text);
            }
        }

        private void comboBoxSearch_Enter(object sender, EventArgs e)
        {
            // The flag marks that focus just arrived, so the next Click can select everything
            // once.
            this.flagSearchSelect = true;
        }

        private void comboBoxSearch_Click(object sender, EventArgs e)
        {
            // Only the first click after the control gains focus selects all the text. The flag is
            // cleared either way, so later clicks place the caret normally.
            if (this.comboBoxSearch.Text != string.Empty && this.flagSearchSelect)
            {
                this.comboBoxSearch.SelectAll();
            }
            this.flagSearchSelect = false;
        }

        private void timerSearch_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the search runs once per pause and does not repeat
            // while the result stays the same.
            this.timerSearch.Stop();

            // The local results replace treeSearch (clearNeeded true) and the shared results are
            // appended (false). Neither call moves folders up, so each collection keeps its own
            // order.
            Templates temp = templates.SearchText(comboBoxSearch.Text.ToString());
            BuildTree(temp, treeSearch, false, true);
            if (shared != null)
            {
                Templates tempShared = shared.SearchText(comboBoxSearch.Text.ToString());
                BuildTree(tempShared, treeSearch, false, false);
            }
            // SaveSettings runs after every search, which also persists the current search state.
            this.SaveSettings();
        }

        /// <summary>
        /// Tab indexes map to trees: 0 templates, 1 search, 2 favorites, 3 recent. Each case calls
        /// the focused-node handler with the shown tree's focused node. A tree takes keyboard focus
        /// only when tabClicked shows the change came from a mouse click.
        /// </summary>
        private void mainTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            switch (this.mainTabControl.SelectedTabPageIndex)
            {
                case 2:
                    if (this.tabClicked)
                    {
                        this.treeFavorites.Focus();
                    }
                    this.CommonTree_FocusedNodeChanged(this.treeFavorites, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, this.treeFavorites.FocusedNode));
                    break;
                case 3:
                    if (this.tabClicked)
                    {
                        this.treeRecent.Focus();
                    }
                    this.CommonTree_FocusedNodeChanged(this.treeRecent, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, this.treeRecent.FocusedNode));
                    break;
                case 0:
                    if (this.tabClicked)
                    {
                        this.treeTemplates.Focus();
                    }
                    this.CommonTree_FocusedNodeChanged(this.treeTemplates, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, this.treeTemplates.FocusedNode));
                    break;
                case 1:
                    // The search tab rebuilds its results only when the tree is empty and there is
                    // text to search for, so results that were already built are not recomputed on
                    // each visit.
                    if (this.treeSearch.Nodes.Count == 0 && !string.IsNullOrEmpty(this.comboBoxSearch.Text))
                    {
                        Templates temp = this.templates.SearchText(comboBoxSearch.Text.ToString());
                        BuildTree(temp, treeSearch, false, true);
                        if (shared != null)
                        {
                            Templates tempShared = shared.SearchText(comboBoxSearch.Text.ToString());
                            BuildTree(tempShared, treeSearch, false, false);
                        }
                    }
                    if (this.tabClicked)
                    {
                        this.comboBoxSearch.Focus();
                        this.comboBoxSearch.SelectAll();
                    }
                    this.CommonTree_FocusedNodeChanged(this.treeSearch, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, this.treeSearch.FocusedNode));
                    break;
            }
            // The flag is cleared after every change, so later changes made in code, such as
            // CommonGoTo_Click setting index 0, do not move focus.
            this.tabClicked = false;
        }

        private void mainTabControl_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            // Control.MouseButtons reports the buttons held right now. A left button held during
            // the change marks it as a click; a change from the keyboard or from code leaves the
            // flag false.
            if (MouseButtons == MouseButtons.Left)
            {
                this.tabClicked = true;
            }
        }

        private void BuildFavoritesPopupMenu()
        {
        }

        #region Events

        /// <summary>
        /// Only a focused TemplateItem is pasted; folders and an empty focus do nothing.
        /// DoPaste2007 is used when the inline form is on and this control has no _inspector, and
        /// DoPaste otherwise. The template is added to Recent after either paste.
        /// </summary>
        private void CommonPasteClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.focusedNode == null)
            {
                return;
            }

            if (this.focusedNode.Tag is TemplateItem)
            {
                if (AddinModule.CurrentInstance.showInlineForm && this._inspector == null)
                {
                    AddinModule.CurrentInstance.DoPaste2007(this.focusedNode.Tag as TemplateItem, this);
                }
                else
                {
                    AddinModule.CurrentInstance.DoPaste(this.focusedNode.Tag as TemplateItem, this);
                }

                this.DoAddToRecent(this.focusedNode.Tag as TemplateItem);

                // When the control is hosted in an inspector region that is floating, that region
                // is hidden after the paste. Docked regions and standalone use stay as they are.
                if (!this.isStandalone && this.ParentForm is FormOutlookInspectorRegion)
                {
                    FormOutlookInspectorRegion parentForm = this.ParentForm as FormOutlookInspectorRegion;
                    if (parentForm.RegionState == ADXRegionState.Floating)
                    {
                        // HideFloating is a non-public member of the ObroVik region form,
                        // reached by reflection. If that member is renamed or removed,
                        // InvokeMember throws MissingMethodException at run time, not at compile
                        // time.
                        parentForm.GetType().InvokeMember(
                                "HideFloating",
                                System.Reflection.BindingFlags.InvokeMethod
                                | System.Reflection.BindingFlags.NonPublic
                                | System.Reflection.BindingFlags.Instance,
                                null, parentForm, null);
                    }
                }
            }
        }

        private void CommonCopyToClipboardClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoCopyToClipboard();
        }

        private void CommonNewTemplate(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoNewTemplate();
        }

        private void CommonNewFolderClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoNewFolder(false);
        }

        private void CommonEditClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoEditTemplateOrFodler();
        }

        private void CommonDeleteClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoDeleteFolderOrTemplate();
        }

        private void CommonAddToFavorites_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoAddToFavorites(null);
        }

        /// <summary>
        /// The clicked bar item carries its target folder in Tag. A missing or non-folder Tag gives
        /// null, which matches the plain add-to-favorites command.
        /// </summary>
        private void CommonAddToFavoriteFolder_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoAddToFavorites(e.Item.Tag as FolderItem);
        }

        private void CommonNewFavoriteFolderClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The favorite is added only when DoNewFolder(true) returns a folder.
            FolderItem folder = this.DoNewFolder(true);
            if (folder != null)
            {
                this.DoAddToFavorites(folder);
            }
        }

        private void CommonRemoveFromFavorites_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoRemoveFromFavorites();
        }

        private void CommonSharing_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DoSharing();
        }

        /// <summary>
        /// Both export commands run the same DoExportSQL.
        /// </summary>
        private void CommonExport_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DoExportSQL();
        }

        private void CommonExportForSharing_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DoExportSQL();
        }

        private void CommonImport_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DoImportFromSQL();
        }

        /// <summary>
        /// Finds the focused item's node in treeTemplates by ID, focuses it, scrolls it into view
        /// and switches to tab 0. The focused tag is taken as a FolderItem whenever it is not a
        /// TemplateItem. If no node carries that ID, nothing changes.
        /// </summary>
        private void CommonGoTo_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.focusedNode != null)
            {
                Guid id;
                if (this.focusedNode.Tag is TemplateItem)
                {
                    id = (this.focusedNode.Tag as TemplateItem).ID;
                }
                else
                {
                    id = (this.focusedNode.Tag as FolderItem).ID;
                }
                DevExpress.XtraTreeList.Nodes.TreeListNode node = this.treeTemplates.FindNodeByFieldValue("ID", id);
                if (node != null)
                {
                    this.treeTemplates.FocusedNode = node;
                    this.treeTemplates.MakeNodeVisible(node);
                    this.mainTabControl.SelectedTabPageIndex = 0;
                    // The handler is called directly with the found node. Setting
                    // SelectedTabPageIndex raises no page change when tab 0 is already showing.
                    CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, node));
                }
            }
        }

        #endregion

        #region DoActions

        /// <summary>
        /// Copies the focused template to the clipboard in both plain-text and RTF formats, and
        /// adds it to Recent first. It does nothing when the copy button is disabled, when no node
        /// or tag is present, when the tag is a folder, or when the text is empty.
        /// </summary>
        private void DoCopyToClipboard()
        {
            if (!this.barTemplatesButtonCopyToClipboard.Enabled)
            {
                return;
            }

            if (this.focusedNode == null)
            {
                return;
            }

            if (this.focusedNode.Tag == null)
            {
                return;
            }

            if (this.focusedNode.Tag is FolderItem)
            {
                return;
            }

            if ((this.focusedNode.Tag as TemplateItem).Text != "")
            {
                TemplateItem item = this.focusedNode.Tag as TemplateItem;
                this.DoAddToRecent(item);
                DataObject data = new DataObject();
                if (data != null)
                {
                    try
                    {
                        // "Text" and "Rich Text Format" are the standard clipboard format names,
                        // so target applications can choose either one. If SetData throws, the
                        // error is logged and whatever was already set is still placed on the
                        // clipboard.
                        data.SetData("Text", item.Text);
                        data.SetData("Rich Text Format", item.RtfText);
                    }
                    catch (Exception ex)
                    {
                        Log.AddException(" #### DoCopyToClipboard() data.SetData", ex.Message);
                    }
                }
                Clipboard.SetDataObject(data);
            }
        }
        #endregion
    }
}
