/*
 * Holds the part of the template control that moves data between the SQLite store, the in-memory
 * collections (templates, shared, favorites, recent) and the four TreeLists that show them:
 * templates, search, favorites and recent. Importing, deleting, removing from favorites and
 * recording a use each change a collection and then find and fix every tree node with the same ID,
 * so the trees stay in step without a full rebuild. SaveAllChanges writes the shared-templates
 * path to the registry and then calls ReloadAllChanges on every other open inspector-region form,
 * which reads that path back and rebuilds all four trees. The drag-over handler decides where a
 * dragged node would land and stores that in _dropAs, _childAllowed and _childOnlyAllowed for
 * other members of the class to read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using ObroVik.OL;
using DevExpress.XtraTab;
using DevExpress.Data.Filtering;

namespace olTemplatePhrases
{
    /// <summary>
    /// The UserControlTemplates with all that comes to it
    /// </summary>
    public partial class ucMainForm : UserControl
	{
        /// <summary>
        /// Key under HKEY_CURRENT_USER for this add-in's settings. SaveAllChanges writes the
        /// SharedTemplatesPath value here and ReloadAllChanges reads it back, so the two must use
        /// the same key.
        /// </summary>
        const string registryPath = @"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings";

        /// <summary>
        /// Imports a phrase database file into the focused folder. It does nothing unless a node is
        /// focused and that node's Tag is a FolderItem; template nodes cannot receive an import.
        /// </summary>
        private void DoImportFromSQL()
        {
            if (this.focusedNode != null)
            {
                if (this.focusedNode.Tag is FolderItem)
                {
                    openFile.Title = "Load phrases from file";
                    openFile.FileName = "Phrases.data";
                    openFile.DefaultExt = "data";
                    openFile.Filter = "SQL database (*.data)|*.data";

                    // The dialog is owned by the parent form so it opens modal over the window
                    // that hosts this control.
                    DialogResult dr = openFile.ShowDialog(this.ParentForm);

                    // When the control is hosted rather than standalone, focus is handed back to
                    // it after the modal dialog closes.
                    if (!this.isStandalone)
                    {
                        this.Focus();
                    }

                    if (dr == DialogResult.OK)
                    {
                        Templates tFolder = new Templates();
                            
                        // Sets the static database file name before the load and the insert below,
                        // so both run with the chosen file set.
                        SQLiteAccessor.localDatabaseFileName = openFile.FileName;
                                                
                        // Loads the file's whole tree into a separate Templates object with Import
                        // status, so nothing in the existing collections changes until the insert.
                        tFolder.LoadTreeFromSql(TemplateStatus.Import);
                        
                        // Inserts the loaded branch under the focused folder and passes the
                        // folder's own status, so the imported items take the status of the folder
                        // they go into.
                        SQLiteAccessor.insertBranch(tFolder, this.focusedNode.Tag as FolderItem, (this.focusedNode.Tag as FolderItem)._status);

                        ThreadLoadXMLData();

                        // Expands the target folder so the imported items are visible at once.
                        if ( !this.focusedNode.Expanded)
                        {
                            this.focusedNode.Expanded = true;
                        }

                        // Outside standalone mode, saving also makes every other open inspector
                        // form reload, so those forms show the import too.
                        if (!this.isStandalone)
                        {
                            SaveAllChanges(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete templates given
        /// </summary>
        /// <param name="items"></param>
        /// <param name="toRecycle"></param>
        private void DeleteItems(Templates items, bool toRecycle)
        {
            TreeListNode node;

            // Walks the list backwards because DeleteItem removes entries from the same
            // collection; going forwards would skip the item that moves into the freed index.
            for (int n = items.Count - 1; n >= 0; n--)
            {
                if (items[n] is FolderItem)
                {
                    // Children are deleted first, so a folder's contents are gone before the
                    // folder itself is removed from the collection.
                    DeleteItems((items[n] as FolderItem).Items, toRecycle);

                    // Folders are deleted through a RawTemplateItem copy. Only template items have
                    // their tree nodes removed here; folder nodes are not searched for in any
                    // tree.
                    items.DeleteItem(new RawTemplateItem(items[n]), toRecycle); 
                }
                else
                {
                    if (items[n] is TemplateItem)
                    {
                        Guid itemID = (items[n] as TemplateItem).ID;

                        // Deletes the template with its own status, then removes the node with the
                        // same ID from the templates and search trees, if one is present.
                        items.DeleteItem(itemID, (items[n] as TemplateItem)._status, toRecycle);

                        node = this.treeTemplates.FindNodeByFieldValue("ID", itemID);
                        if (node != null)
                        {
                            this.treeTemplates.DeleteNode(node);
                        }
                        node = this.treeSearch.FindNodeByFieldValue("ID", itemID);
                        if (node != null)
                        {
                            this.treeSearch.DeleteNode(node);
                        }

                        // A favorite or recent copy shares the template's ID. Its tree node is
                        // removed only when the collection reports that it did delete an entry;
                        // false is passed as the recycle flag for these copies.
                        if (favorites.DeleteItem(itemID, TemplateStatus.Favorite, false))
                        {
                            node = this.treeFavorites.FindNodeByFieldValue("ID", itemID);
                            if (node != null)
                            {
                                this.treeFavorites.DeleteNode(node);
                            }
                        }

                        if (recent.DeleteItem(itemID, TemplateStatus.Virtual, false))
                        {
                            node = this.treeRecent.FindNodeByFieldValue("ID", itemID);
                            if (node != null)
                            {
                                this.treeRecent.DeleteNode(node);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete shared templates given
        /// </summary>
        /// <param name="items"></param>
        private void DeleteLinkedToShareItems(Templates items)
        {
            // Unlike DeleteItems, this leaves the items collection alone and only removes matching
            // nodes from the search, favorites and recent trees. It also drops the favorite entry.
            // Items that are not TemplateItem, such as folders, are skipped and are not recursed
            // into.
            TreeListNode node;

            for (int n = items.Count - 1; n >= 0; n--)
            {
                if (!(items[n] is TemplateItem))
                {
                    continue;
                }
                Guid itemID = (items[n] as TemplateItem).ID;

                node = this.treeTemplates.FindNodeByFieldValue("ID", itemID);
                node = this.treeSearch.FindNodeByFieldValue("ID", itemID);
                if (node != null)
                {
                    this.treeSearch.DeleteNode(node);
                }
                if (favorites.DeleteItem(itemID, TemplateStatus.Favorite, false))
                {
                    node = this.treeFavorites.FindNodeByFieldValue("ID", itemID);
                    if (node != null)
                    {
                        this.treeFavorites.DeleteNode(node);
                    }
                }

                node = this.treeRecent.FindNodeByFieldValue("ID", itemID);
                if (node != null)
                {
                    this.treeRecent.DeleteNode(node);
                }
            }
        }

        /// <summary>
        /// Goes over the given Templates items to genereate the Recycle folder for the purpose.
        /// </summary>
        /// <param name="sourceItems">The Templates source</param>
        /// <param name="destinationItems">The new Templates Bin</param>
        private void AddItemsToRecycle(Templates sourceItems, Templates destinationItems, string recycleFullPath)
        {
            // Copies sourceItems into destinationItems, recursing into folders. Every copy records
            // the path of the folder it came from in RecycleFullPath.
            TemplateItem ti = null;

            FolderItem fi = null;

            TemplateItem tii = null;

            FolderItem fii = null;

            for (int n = 0; n < sourceItems.Count; n++)
            {
                if (sourceItems[n] is TemplateItem)
                {
                    ti = sourceItems[n] as TemplateItem;
                    
                    tii = destinationItems.AddNewChildTemplate(ti);

                    tii.RecycleFullPath = recycleFullPath;
                }
                else
                {
                    fi = sourceItems[n] as FolderItem;

                    fii = destinationItems.AddChildFolder(fi);

                    fii.RecycleFullPath = recycleFullPath;

                    // Builds the child path without doubling the separator at the root. For
                    // example, root "\" with folder Docs gives "\Docs", and then Letters inside it
                    // gives "\Docs\Letters".
                    if (recycleFullPath == "\\")
                    {
                        AddItemsToRecycle(fi.Items, fii.Items, recycleFullPath + fii.Name);
                    }
                    else
                    {
                        AddItemsToRecycle(fi.Items, fii.Items, recycleFullPath + "\\" + fii.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Delete nodes marked as Favorite
        /// </summary>
        /// <param name="items"></param>
        private void RemoveFromFavorites(Templates items)
        {
            // Takes items out of the favorites collection and clears the favorite marker image on
            // every matching node in the templates, search and recent trees.
            TreeListNode node = null;

            Guid itemID;

            // Iterates backwards because DeleteItem shrinks the collection being walked.
            for (int n = items.Count - 1; n >= 0; n--)
            {
                if (items[n] is FolderItem)
                {
                    // Recurses into favorite folders first, then deletes the folder entry by its
                    // ID with Favorite status.
                    RemoveFromFavorites((items[n] as FolderItem).Items);

                    items.DeleteItem((items[n] as FolderItem).ID, TemplateStatus.Favorite, false); 
                }
                else
                {
                    if (items[n] is TemplateItem)
                    {
                        itemID = (items[n] as TemplateItem).ID;

                        node = this.treeTemplates.FindNodeByFieldValue("ID", itemID);
                        if (node != null)
                        {
                            (node.Tag as TemplateItem).ImageIndex2 = -1;
                            node.ImageIndex = -1;
                            node.SelectImageIndex = -1;

                            // Only the copy in the main templates tree is written back to the
                            // database, and it is written with Active status. The search and
                            // recent nodes are changed only on screen.
                            SQLiteAccessor.updateRow(new RawTemplateItem(node.Tag), TemplateStatus.Active);
                        }
                        
                        node = this.treeSearch.FindNodeByFieldValue("ID", itemID);
                        if (node != null)
                        {
                            (node.Tag as TemplateItem).ImageIndex2 = -1;
                            node.ImageIndex = -1;
                            node.SelectImageIndex = -1;
                        }
                        
                        node = this.treeRecent.FindNodeByFieldValue("ID", itemID);
                        if (node != null)
                        {
                            (node.Tag as TemplateItem).ImageIndex2 = -1;
                            node.ImageIndex = -1;
                            node.SelectImageIndex = -1;
                        }

                        items.DeleteItem(itemID, TemplateStatus.Favorite, false);
                    }
                }
            }
        }

        /// <summary>
        /// Either from the addin or from the template manager form
        /// </summary>
        internal void SaveAllChanges(bool saveRtf)
        {
            // Saves the shared path under HKEY_CURRENT_USER, creating the key on first use. Any
            // registry failure is swallowed, so the reload of the other forms below still runs.
            Microsoft.Win32.RegistryKey regKey = null;

            try
            {
                regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (regKey == null)
                {
                    regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath);
                }

                regKey.SetValue("SharedTemplatesPath", this.sharedPath);
            }
            catch
            {
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            // Uses the first forms-manager item and visits each of its form instances. It reloads
            // every live inspector region except the one hosting this control, which already holds
            // the changes.
            ADXOlFormsCollectionItem formsItem = AddinModule.CurrentInstance.FormsManager.Items[0];

            for (int n = 0; n < formsItem.FormInstanceCount; n++)
            {
                FormOutlookInspectorRegion rForm = formsItem.FormInstances(n) as FormOutlookInspectorRegion;
                if (rForm != null && !rForm.IsDisposed && (object)rForm != (object)this.ParentForm)
                {
                    rForm.userControl.ReloadAllChanges();
                }
            }
        }

        /// <summary>
        /// Rebuilds the recycle, templates, shared, search, favorites and recent views from the
        /// database and registry. For each tree it captures the focused node's ID first and
        /// refocuses the node with that ID after rebuilding, because the rebuild replaces the node
        /// objects.
        /// </summary>
        private void ReloadAllChanges()
        {
            this.recycle.Clear();

            object selectedKeyID = null;

            if (treeTemplates.FocusedNode != null)
            {
                selectedKeyID = treeTemplates.FocusedNode.GetValue("ID");
            }
           
            templates.Clear();
            // Clears first, so reloading Active rows does not add to the items already in memory.
            templates.LoadTreeFromSql(TemplateStatus.Active);

            BuildTree(templates, this.treeTemplates);

            // Shared Templates 
            Microsoft.Win32.RegistryKey regKey = null;

            try
            {
                regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
                // If the key has to be created there is nothing to read yet, so sharedPath keeps
                // its current value.
                if (regKey == null)
                {
                    regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath);
                }
                else
                {
                    sharedPath = regKey.GetValue("SharedTemplatesPath", string.Empty).ToString();
                }
            }
            catch
            {
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
            
            // A non-empty path reloads the shared set and switches the sharing button to its
            // remove state. An empty path takes the shared node away if one is present.
            if (!string.IsNullOrEmpty(sharedPath))
            {
                if (shared != null)
                {
                    shared.Clear();
                }
                
                // Add Shared Templates
                if (DoAddSharedTemplates(sharedPath))
                {
                    currentAddinModule._SharedTemplates = true;
                    barTemplatesButtonSharing.Tag = true;
                    barTemplatesButtonSharing.Caption = "Remove shared templates";
                    barTemplatesButtonSharing.Glyph = ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Remove_shared_template;
                    barTemplatesButtonSharing.Hint = "Remove the shared folder from my templates";
                }
            }
            else
            {
                // Remove Shared Templates
                if (this.sharedNode != null)
                {
                    DoRemoveSharedTemplates();
                }
            }

            TreeListNode node;

            if (selectedKeyID != null)
            {
                node = this.treeTemplates.FindNodeByFieldValue("ID", selectedKeyID);
                if (node != null)
                {
                    this.treeTemplates.MakeNodeVisible(node);
                    this.treeTemplates.FocusedNode = node;
                }
            }

            // The search tree is rebuilt only while a query is typed. Local results are built
            // first, then shared results are added to the same tree with the other BuildTree
            // flags.
            if (!string.IsNullOrEmpty(this.comboBoxSearch.Text.ToString()))
            {
                selectedKeyID = null;

                if (this.treeSearch.FocusedNode != null)
                {
                    selectedKeyID = this.treeSearch.FocusedNode.GetValue("ID");
                }

                Templates tSearch = this.templates.SearchText(this.comboBoxSearch.Text.ToString());
                BuildTree(tSearch, this.treeSearch, false, true);

                if (shared != null)
                {
                    Templates tShared = this.shared.SearchText(this.comboBoxSearch.Text.ToString());
                    
                    BuildTree(tShared, this.treeSearch, false, false);
                }

                if (selectedKeyID != null)
                {
                    node = this.treeSearch.FindNodeByFieldValue("ID", selectedKeyID);
                    if (node != null)
                    {
                        this.treeSearch.MakeNodeVisible(node);
                        this.treeSearch.FocusedNode = node;
                    }
                }
            }

            selectedKeyID = null;

            if (this.treeFavorites.FocusedNode != null)
            {
                selectedKeyID = this.treeFavorites.FocusedNode.GetValue("ID");
            }

            // Favorites are reloaded before MarkSharedTempatesAsFavorites runs, because that
            // method reads this collection and the rebuilt templates tree.
            favorites.Clear();
            favorites.LoadTreeFromSql(TemplateStatus.Favorite);

            BuildTree(favorites, this.treeFavorites);
            
            BuildFavoritesPopupMenu();

            if (selectedKeyID != null)
            {
                node = this.treeFavorites.FindNodeByFieldValue("ID", selectedKeyID);
                if (node != null)
                {
                    this.treeFavorites.MakeNodeVisible(node);
                    this.treeFavorites.FocusedNode = node;
                }
            }

            MarkSharedTempatesAsFavorites();

            selectedKeyID = null;

            if (this.treeRecent.FocusedNode != null)
            {
                selectedKeyID = this.treeRecent.FocusedNode.GetValue("ID");
            }

            recent.Clear();
            recent.LoadTreeFromSql(TemplateStatus.Recent);
            // Recent items are re-sorted by the current setting after loading, before the tree is
            // built.
            recent.SortBy(AddinModule.CurrentInstance.Settings.SortRecentBy);

            BuildTree(recent, this.treeRecent);

            if (selectedKeyID != null)
            {
                node = this.treeRecent.FindNodeByFieldValue("ID", selectedKeyID);
                if (node != null)
                {
                    this.treeRecent.MakeNodeVisible(node);
                    this.treeRecent.FocusedNode = node;
                }
            }

            // Tab indexes map to templates (0), search (1), favorites (2) and recent (3). The
            // toolbar and context menu are enabled for the focused node of the visible tab only.
            switch (mainTabControl.SelectedTabPageIndex)
            {
                case 0:
                    DoEnableTreeTemplatesToolbarAndContextMenu(this.treeTemplates.FocusedNode);
                    break;
                case 1:
                    DoEnableTreeTemplatesToolbarAndContextMenu(this.treeSearch.FocusedNode);
                    break;
                case 2:
                    DoEnableTreeTemplatesToolbarAndContextMenu(this.treeFavorites.FocusedNode);
                    break;
                case 3:
                    DoEnableTreeTemplatesToolbarAndContextMenu(this.treeRecent.FocusedNode);
                    break;
            }
        }

        /// <summary>
        /// For each favorite template that is also in the shared set, gives its node in the
        /// templates tree image index 17. It looks at top-level favorites and at templates one
        /// folder deep, but not at deeper folders.
        /// </summary>
        private void MarkSharedTempatesAsFavorites()
        {
            if (shared != null && this.sharedNode != null)
            {
                #region Mark Shared Templates as Currently Active

                TemplateItem ti = null;

                FolderItem fi = null;

                TreeListNode tNode = null;

                // Entries that are not TemplateItem are cast to FolderItem, so this loop expects
                // favorites to hold only those two kinds.
                for (int n = 0; n < favorites.Count; n++)
                {
                    if (favorites[n] is TemplateItem)
                    {
                        ti = favorites[n] as TemplateItem;

                        if (shared.LookForItem(ti.ID) != null)
                        {
                            tNode = this.treeTemplates.FindNodeByFieldValue("ID", ti.ID);
                            if (tNode != null)
                            {
                                tNode.ImageIndex = 17;
                                tNode.SelectImageIndex = 17;
                                (tNode.Tag as TemplateItem).ImageIndex2 = 17;
                            }
                        }
                    }
                    else
                    {
                        fi = favorites[n] as FolderItem;
                        for (int m = 0; m < fi.Items.Count; m++)
                        {
                            if (fi.Items[m] is TemplateItem)
                            {
                                ti = fi.Items[m] as TemplateItem;

                                if (shared.LookForItem(ti.ID) != null)
                                {
                                    tNode = this.treeTemplates.FindNodeByFieldValue("ID", ti.ID);
                                    if (tNode != null)
                                    {
                                        tNode.ImageIndex = 17;
                                        tNode.SelectImageIndex = 17;
                                        (tNode.Tag as TemplateItem).ImageIndex2 = 17;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Applies changed settings. It clears the search history and the recent list (tree,
        /// collection and database) when asked to, then trims both to their configured sizes.
        /// </summary>
        internal void DoSettingsChanged()
        {
            if (AddinModule.CurrentInstance.Settings.ClearSearch)
            {
                this.comboBoxSearch.Properties.Items.Clear();
            }

            if (AddinModule.CurrentInstance.Settings.ClearRecent)
            {
                this.treeRecent.BeginUnboundLoad();
                this.treeRecent.Nodes.Clear();
                this.treeRecent.EndUnboundLoad();

                recent.Clear();

                SQLiteAccessor.clearRecent();
            }

            // Trims the search history to one less than the limit. For example, a limit of 5 with
            // 7 entries removes the last ones until 4 remain. The Count > 0 test stops the loop
            // when the limit is zero or below.
            while (this.comboBoxSearch.Properties.Items.Count > 0 && this.comboBoxSearch.Properties.Items.Count >= AddinModule.CurrentInstance.Settings.RememberLastSearchEntries)
            {
                this.comboBoxSearch.Properties.Items.Remove(this.comboBoxSearch.Properties.Items[this.comboBoxSearch.Properties.Items.Count - 1]);
            }

            // Keeps at most the limit for recent entries, dropping from the end. A limit of 5 with
            // 8 entries leaves 5.
            while (recent.Count > AddinModule.CurrentInstance.Settings.RememberLastRecentEntries)
            {
                recent.RemoveAt(recent.Count - 1);
            }

            // The recent tree is rebuilt here only when entries remain; the ClearRecent branch has
            // already emptied the tree.
            if (recent.Count > 0)
            {
                recent.SortBy(AddinModule.CurrentInstance.Settings.SortRecentBy);

                BuildTree(recent, this.treeRecent);
            }
        }

        /// <summary>
        /// Records that a template was used. It stamps the same time and count on every tree copy,
        /// writes the templates and favorites copies to SQLite, and either re-sorts the recent list
        /// or adds the item to it.
        /// </summary>
        private void DoAddToRecent(TemplateItem tItem)
        {
            if (tItem != null)
            {
                // The count is read once from tItem before any copy is changed, so every copy gets
                // the same value. For example, Count 4 becomes 5 on each copy, even when tItem is
                // itself one of the node tags.
                int tCount = tItem.Count;
                DateTime tDate = DateTime.Now;
                TemplateStatus status = tItem._status;

                TreeListNode tNode = treeTemplates.FindNodeByFieldValue("ID", tItem.ID);
                if (tNode != null)
                {
                    TemplateItem ti = tNode.Tag as TemplateItem;

                    ti.Used = tDate;
                    ti.Count = tCount + 1;

                    // The templates-tree copy is saved with tItem's own status, while the
                    // favorites copy is always saved with Favorite status.
                    SQLiteAccessor.updateRow(new RawTemplateItem(ti), status);
                }

                tNode = treeFavorites.FindNodeByFieldValue("ID", tItem.ID);
                if (tNode != null)
                {
                    TemplateItem ti = tNode.Tag as TemplateItem;

                    ti.Used = tDate;
                    ti.Count = tCount + 1;

                    SQLiteAccessor.updateRow(new RawTemplateItem(ti), TemplateStatus.Favorite);
                }

                // The search-tree copy is changed in memory only, with no database write.
                tNode = treeSearch.FindNodeByFieldValue("ID", tItem.ID);
                if (tNode != null)
                {
                    TemplateItem ti = tNode.Tag as TemplateItem;
                    
                    ti.Used = tDate;
                    ti.Count = tCount + 1;
                }

                // Whether a node with this ID is already in the recent tree decides the branch. If
                // it is, the entry is re-sorted in place; if not, it is added as a new entry.
                tNode = treeRecent.FindNodeByFieldValue("ID", tItem.ID);
                if (tNode != null)
                {
                    TemplateItem ti = tNode.Tag as TemplateItem;

                    ti.Used = tDate;
                    ti.Count = tCount + 1;

                    if (mainTabControl.SelectedTabPageIndex == 2) // FavoritesTab
                    {
                        ti.ImageIndex2 = 17;
                        tNode.ImageIndex = 17;
                        tNode.SelectImageIndex = 17;
                    }

                    recent.SortBy(AddinModule.CurrentInstance.Settings.SortRecentBy);
                    
                    // While the recent tab (index 3) is shown, the focused ID is kept so the same
                    // entry can be refocused after BuildTree replaces the nodes.
                    Object recentTreeID = null;
                    
                    if (mainTabControl.SelectedTabPageIndex == 3)
                    {
                        recentTreeID = treeRecent.FocusedNode.GetValue("ID");
                    }
                    
                    BuildTree(recent, this.treeRecent);
                    
                    if (recentTreeID != null)
                    {
                        TreeListNode node = treeRecent.FindNodeByFieldValue("ID", recentTreeID);
                        if (node != null)
                        {
                            treeRecent.MakeNodeVisible(node);
                            treeRecent.FocusedNode = node;
                        }
                    }
                }
                else
                {
                    // A limit of zero or below turns off adding to recent. When the list is full,
                    // the last entry is dropped first, so a limit of 10 with 10 entries stays at
                    // 10.
                    if (AddinModule.CurrentInstance.Settings.RememberLastRecentEntries > 0)
                    {
                        if (recent.Count >= AddinModule.CurrentInstance.Settings.RememberLastRecentEntries)
                        {
                            recent.RemoveAt(recent.Count - 1);
                        }
                        recent.AddChildTemplate(tItem);

                        // The database load runs after the in-memory add and before sorting, so
                        // the sort and the tree rebuild see both.
                        recent.LoadTreeFromSql(TemplateStatus.Recent);
                        
                        recent.SortBy(AddinModule.CurrentInstance.Settings.SortRecentBy);

                        Object recentTreeID = null;
                        
                        if (mainTabControl.SelectedTabPageIndex == 3 && treeRecent.FocusedNode != null)
                        {
                            recentTreeID = treeRecent.FocusedNode.GetValue("ID");
                        }
                        
                        BuildTree(recent, this.treeRecent);
                        
                        if (recentTreeID != null)
                        {
                            TreeListNode node = treeRecent.FindNodeByFieldValue("ID", recentTreeID);
                            if (node != null)
                            {
                                treeRecent.MakeNodeVisible(node);
                                treeRecent.FocusedNode = node;
                            }
                        }
                    }                
                }
            }
        }

        /// <summary>
        /// Pastes the template whose shortcut matches shortcutText and then records the use. Local
        /// templates are searched before shared ones, so a local match wins when both have the same
        /// shortcut.
        /// </summary>
        internal void DoHandleShortcut(string shortcutText)
        {
            string toFind = shortcutText;

            // Removes only the first "D" in the text. For example, "D12" becomes "12" and "AD"
            // becomes "A", while "D" alone becomes empty and nothing is pasted.
            if (shortcutText.IndexOf("D") >= 0)
            {
                toFind = shortcutText.Remove(shortcutText.IndexOf("D"), 1);
            }

            if (toFind != string.Empty)
            {
                TemplateItem tItem = templates.LookForItem(toFind);
            
                if (tItem != null)
                {
                    // With showInlineForm set, a control with no inspector uses DoPaste2007. Every
                    // other case uses DoPaste.
                    if (AddinModule.CurrentInstance.showInlineForm)
                    {
                        if (this._inspector == null)
                        {
                            AddinModule.CurrentInstance.DoPaste2007(tItem, this);
                        }
                        else
                        {
                            AddinModule.CurrentInstance.DoPaste(tItem, this);
                        }
                    }
                    else
                    {
                        AddinModule.CurrentInstance.DoPaste(tItem, this);
                    }
                    DoAddToRecent(tItem);
                }
                else if (shared != null)
                {
                    tItem = shared.LookForItem(toFind);
                    if (tItem != null)
                    {
                        if (AddinModule.CurrentInstance.showInlineForm)
                        {
                            if (this._inspector == null)
                            {
                                AddinModule.CurrentInstance.DoPaste2007(tItem, this);
                            }
                            else
                            {
                                AddinModule.CurrentInstance.DoPaste(tItem, this);
                            }
                        }
                        else
                        {
                            AddinModule.CurrentInstance.DoPaste(tItem, this);
                        }
                        DoAddToRecent(tItem);
                    }
                }
            }
        }

         /// <summary>
         /// Looks up a template through LookForItem, local set first. Shared templates are searched
         /// only when there is no local match, and null is returned for an empty string or when
         /// nothing is found.
         /// </summary>
         internal TemplateItem FindTemplate(string shortcut)
        {
            if (shortcut != string.Empty)
            {
                TemplateItem tItem = templates.LookForItem(shortcut);

                if (tItem != null)
                {
                    return tItem;
                }
                else if (shared != null)
                {
                    return shared.LookForItem(shortcut);
                }
            }
            return null;
        }

        /// <summary>
        /// Same order as FindTemplate but goes through LookForItem2: local templates first, then
        /// shared, and null for an empty name.
        /// </summary>
        internal TemplateItem FindTemplateByName(string templateName)
        {
            if (templateName != string.Empty)
            {
                TemplateItem tItem = templates.LookForItem2(templateName);

                if (tItem != null)
                {
                    return tItem;
                }
                else if (shared != null)
                {
                    return shared.LookForItem2(templateName);
                }
            }
            return null;
        }

        /// <summary>
        /// Paints a highlight behind each search word found in the Name cell. It does not set
        /// e.Handled, so the default cell painting still draws the text over the filled rectangles.
        /// </summary>
        private void treeSearch_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            #region Draw Colors around the custom cell
            
            if (e.Column.FieldName != "Name") return;

            string query = this.comboBoxSearch.Text.ToLower();

            if (string.IsNullOrEmpty(query)) return;

            List<string> words = new List<string>();
            // Splitting on single spaces gives empty words for repeated spaces. IndexOf of an
            // empty string is 0, so such a word matches at the start with zero length.
            string[] split = query.Split(' ');
            words.Capacity = split.Length;

            words.AddRange(split);

            System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml("#FFEE80");
            Color c2 = System.Drawing.ColorTranslator.FromHtml("#FFEE80");

            for (int i = 0; i < words.Capacity; i++)
            {
                string word = words[i];

                string cellText = e.CellText.ToString();

                // Only the first occurrence of each word is highlighted, matched without regard to
                // case.
                int starti = cellText.ToLower().IndexOf(word.ToLower());

                if (starti >= 0)
                {
                    Rectangle r = new Rectangle();
                    r.Y = e.Bounds.Y + 2;
                    r.Height = e.Bounds.Height - 5;

                    string left = cellText.Substring(0, starti);
                    string right = cellText.Substring(starti, word.Length);

                    // The width of the text before the match gives the highlight's x offset, and
                    // the width of the matched text gives its width. NoPadding keeps the measured
                    // widths close to the drawn glyphs.
                    Size sIni = TextRenderer.MeasureText(e.Graphics, left, this.treeSearch.Font, e.Bounds.Size, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                    Size size = TextRenderer.MeasureText(e.Graphics, right, this.treeSearch.Font, e.Bounds.Size, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);

                    // Text before the match that measures 5 pixels or less is treated as a match
                    // at the start. For example, a prefix 36 pixels wide puts the rectangle at
                    // Bounds.X + 39, while a match at index 0 starts at Bounds.X + 3 and is 1
                    // pixel narrower.
                    if (sIni.Width > 5)
                    {
                        r.X = e.Bounds.X + sIni.Width + 3;
                        r.Width = size.Width;
                    }
                    else
                    {
                        r.X = e.Bounds.X + 3;
                        r.Width = size.Width - 1;
                    }

                    SolidBrush backgroundBrush = null;
                    if (e.Node.Selected)
                    {
                        backgroundBrush = new SolidBrush(c);
                    }
                    else
                    {
                        backgroundBrush = new SolidBrush(c2);
                    }

                    e.Graphics.FillRectangle(backgroundBrush, r);
                    // Each brush is disposed right after its single fill, because a new one is
                    // made on every pass of the loop.
                    backgroundBrush.Dispose();
                }
            }
            #endregion Draw Colors around the custom cell
        }

		/// <summary>
		/// Returns the sibling collection a node belongs to. A root node's collection is the
		/// TreeList's Nodes; a null node gives null.
		/// </summary>
		private TreeListNodes NodeParentNodes(TreeListNode node)
		{
			if (node != null)
			{
				if (node.ParentNode != null)
				{
					return node.ParentNode.Nodes;
				}
				else
				{
					return node.TreeList.Nodes;
				}
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Returns a node's position among its siblings, using the same parent-or-TreeList rule as
		/// NodeParentNodes, or -1 for null.
		/// </summary>
		private int NodeIndex(TreeListNode node)
		{
			if (node != null)
			{
				if (node.ParentNode != null)
				{
					return node.ParentNode.Nodes.IndexOf(node);
				}
				else
				{
					return node.TreeList.Nodes.IndexOf(node);
				}
			}
			else
			{
				return -1;
			}
		}		

		/// <summary>
		/// Hides the drag indicator image when the pointer is over no node or the drop is refused.
		/// </summary>
		private void CommonTree_CalcNodeDragImageIndex(System.Object sender, DevExpress.XtraTreeList.CalcNodeDragImageIndexEventArgs e)
		{
			if (e.Node == null || e.DragArgs.Effect == DragDropEffects.None)
			{
				e.ImageIndex = -1;
			}
		}

        /// <summary>
        /// Decides whether and how the dragged node may land on the row under the pointer. The
        /// result goes into e.Effect, _dropAs, _childAllowed and _childOnlyAllowed, and the
        /// matching arrow image is drawn.
        /// </summary>
        private void treeTemplates_DragOver(object sender, DragEventArgs e)
		{
			TreeList tree = sender as TreeList;
			
            TreeListNode focusedNode = tree.FocusedNode;
			
            TreeListHitInfo hi = tree.CalcHitInfo(tree.PointToClient(new Point(e.X, e.Y)));
			
            // Off any row, the handler returns early, leaving e.Effect and the drop flags as they
            // were on the last call.
            if (hi == null || hi.Node == null)
            { 
                return;
            }
			
            TreeListNode destNode = hi.Node;             
			
            _childAllowed = true;
            _childOnlyAllowed = false;

            // Refuses to drag the shared root itself. It also refuses dragging from or dropping
            // into the shared branch when it is read-only. A writable shared root accepts drops
            // only as a child.
            if (this.sharedNode != null)
            {
                if (focusedNode == this.sharedNode)
                {
                    e.Effect = DragDropEffects.None;
                }

                if (focusedNode.RootNode == this.sharedNode)
                {
                    if (this.sharedReadonly)
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }

                if (destNode == this.sharedNode)
                {
                    if (this.sharedReadonly)
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        _childAllowed = true;
                        _childOnlyAllowed = true;
                    }
                }

                if (destNode.RootNode == this.sharedNode)
                {
                    if (this.sharedReadonly)
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }

            // Dropping a node onto one of its own descendants is refused. A child drop is allowed
            // only onto a folder that is not already the dragged node's parent; this replaces the
            // value set for the shared root above.
            if (e.Effect != DragDropEffects.None)
            {
                if (destNode.HasAsParent(focusedNode))
                {
                    e.Effect = DragDropEffects.None;
                }
                _childAllowed = destNode.Tag is FolderItem && (focusedNode.ParentNode != destNode);
            }

			int point = -1;
			_dropAs = DropAs.Unknown;

            // Splits the row into bands. With a child drop allowed, the top and bottom thirds mean
            // Above and Below and the middle means Child. Otherwise the row is split in halves
            // with no Child band. For example, an 18 px row at top 100 gives level 6: y of 106 or
            // less is Above, y of 112 or more is Below, and anything between is Child.
            if (e.Effect != DragDropEffects.None)
			{
				Rectangle bnd = tree.ViewInfo.RowsInfo[destNode].Bounds;
				
                int level = _childAllowed ? bnd.Height / 3 : bnd.Height / 2;
				
                // Level -1 puts both edge bands outside the row, so every point inside it becomes
                // Child.
                if (_childOnlyAllowed)
				{
					level = -1;
				}
								
                if (hi.MousePoint.Y <= bnd.Top + level)
				{
					point = 0;
					_dropAs = DropAs.Above;
				}
				else if (hi.MousePoint.Y >= bnd.Bottom - level)
				{
					point = 2;
					_dropAs = DropAs.Below;
				}
				else
				{
					point = 1;
					_dropAs = DropAs.Child;
				}
			}

            // uses reflection to change the private field imageIndex
            FieldInfo fi = tree.ViewInfo.GetType().GetField("dragInfo", BindingFlags.NonPublic | BindingFlags.Instance);
			// When the view holds no drag info the arrow is left as it is. Otherwise the index is
			// set to 0, 1 or 2 for above, child or below, or -1 when the drop is refused.
			DragScrollInfo dragInfo = fi.GetValue(tree.ViewInfo) as DragScrollInfo;
			if (dragInfo != null)
			{
				fi = dragInfo.GetType().GetField("imageIndex", BindingFlags.NonPublic | BindingFlags.Instance);
				fi.SetValue(dragInfo, point);
				// Calls the tree's non-public InvalidateDragArrow so the arrow is repainted with
				// the new index right away.
				MethodInfo mi = tree.GetType().GetMethod("InvalidateDragArrow", BindingFlags.NonPublic | BindingFlags.Instance);
				mi.Invoke(tree, new object[] { });
			}
		}
    }
}
