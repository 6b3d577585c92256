/*
 * Handles deleting templates and folders, adding and removing favorites, attaching and detaching a
 * shared template database, and exporting or importing a folder as XML or as a SQLite data file.
 * The methods share the control's state: the cached focusedNode, the backing collections
 * (templates, shared, favorites, sharedFavorites, recent), the root nodes sharedNode and
 * sharedFavoritesNode, and the flags sharedReadonly and isStandalone. A delete or favorites change
 * updates the backing collection, removes or restyles the nodes with the same "ID" in the
 * templates, search, favorites and recent trees, replays CommonTree_FocusedNodeChanged and, when
 * not standalone, calls SaveAllChanges. The sharing toggle keeps its on/off state in the Tag of
 * barTemplatesButtonSharing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTab;
using DevExpress.XtraBars;

using Microsoft.Win32;

using ObroVik.OL;

using ObroVik.AddIns.olTemplatePhrases.Properties;

namespace olTemplatePhrases
{
    public partial class ucMainForm : UserControl
    {
        #region private methods
        /// <summary>
        /// Deletes the template or folder in focusedNode, asking first unless DontShowDelete is
        /// set. It then removes the item from its backing collection and removes every node with
        /// the same ID from the other trees.
        /// </summary>
        private void DoDeleteFolderOrTemplate()
        {
            // Returns early while the Delete toolbar button is disabled, so any caller follows the
            // button's state.
            if (!barTemplatesButtonDelete.Enabled) return;
            if (focusedNode == null) return;
            // Starts as Yes, so when the prompt is suppressed the deletion goes ahead without a
            // dialog.
            DialogResult res = DialogResult.Yes;
            if (!AddinModule.CurrentInstance.Settings.DontShowDelete) {
                bool dontShow = AddinModule.CurrentInstance.Settings.DontShowDelete;
                string msg;
                if (focusedNode.Tag is TemplateItem) {
                    msg = String.Format("Are you sure you want to delete the template \"{0}\"?", (focusedNode.Tag as TemplateItem).Name);
                }
                else {
                    msg = String.Format("Are you sure you want to delete the folder \"{0}\" with all its contents?", (focusedNode.Tag as FolderItem).Name);
                }
                res = MessageBoxForm.Show(this, msg, "Template Phrases",
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                  "Don't show this dialog", ref dontShow);
                // When hosted rather than standalone, the modal dialog takes focus away, so the
                // control reclaims it.
                if (!isStandalone) this.Focus();
                // The "Don't show" choice is saved only on Yes. Ticking it and answering No leaves
                // later prompts enabled.
                if (res == DialogResult.Yes) {
                    AddinModule.CurrentInstance.Settings.DontShowDelete = dontShow;
                    AddinModule.CurrentInstance.Settings.SaveSettings();
                }
            }
            if (res == DialogResult.Yes)
            {
                if (focusedNode.Tag is TemplateItem) {
                    Guid itemID = (focusedNode.Tag as TemplateItem).ID;

                    TreeListNode tNode;

                    // Tests for an exact match with Shared rather than a flag test. A status that
                    // only includes the Shared flag is therefore deleted from the private
                    // templates store.
                    if (new RawTemplateItem(focusedNode.Tag)._status == TemplateStatus.Shared) {
                        if (shared.DeleteItem(new RawTemplateItem(focusedNode.Tag), true)) {
                            // sharedNode was appended to treeTemplates when the shared file was
                            // loaded, so this searches the same tree that the next line deletes
                            // from.
                            tNode = sharedNode.TreeList.FindNodeByFieldValue("ID", itemID);
                            if (tNode != null) treeTemplates.DeleteNode(tNode);
                        }
                    }
                    else {
                        if (templates.DeleteItem(new RawTemplateItem(focusedNode.Tag), true)) {
                            tNode = treeTemplates.FindNodeByFieldValue("ID", itemID);
                            if (tNode != null) treeTemplates.DeleteNode(tNode);
                        }
                    }

                    // The search tree is cleaned regardless of whether the store deletion
                    // succeeded, so no result row is left pointing at a removed item.
                    tNode = treeSearch.FindNodeByFieldValue("ID", itemID);
                    if (tNode != null) treeSearch.DeleteNode(tNode);

                    // The favorite copy is looked up by the same ID. The || short-circuits, so
                    // sharedFavorites is tried only when the private favorites held no match, and
                    // only if it exists.
                    if (favorites.DeleteItem(itemID, TemplateStatus.Favorite, false) ||
                        (sharedFavorites != null && sharedFavorites.DeleteItem(itemID, TemplateStatus.Favorite | TemplateStatus.Shared, false))) {
                        tNode = treeFavorites.FindNodeByFieldValue("ID", itemID);
                        if (tNode != null) treeFavorites.DeleteNode(tNode);
                    }

                    // Recent entries are removed through the Virtual status. The tree node is
                    // removed only when the collection reported a deletion.
                    if (recent.DeleteItem(itemID, TemplateStatus.Virtual, false)) {
                        tNode = treeRecent.FindNodeByFieldValue("ID", itemID);
                        if (tNode != null) treeRecent.DeleteNode(tNode);
                    }

                    if (!isStandalone) SaveAllChanges(false);
                }
                else if (focusedNode.Tag is FolderItem) {
                    // For a folder, the tree node is removed first and then the item is taken out
                    // of the private store.
                    FolderItem fItem = focusedNode.Tag as FolderItem;
                    Guid itemID = fItem.ID;

                    TreeListNode tNode = treeTemplates.FindNodeByFieldValue("ID", itemID);
                    if (tNode != null) treeTemplates.DeleteNode(tNode);

                    templates.DeleteItem(new RawTemplateItem(fItem), false);

                    // The same folder ID is also removed from the shared store, but only when a
                    // shared file is loaded and it was not found read-only when attached.
                    if (shared != null && !sharedReadonly) shared.DeleteItem(itemID, TemplateStatus.Shared, false);

                    tNode = treeSearch.FindNodeByFieldValue("ID", itemID);
                    if (tNode != null) treeSearch.DeleteNode(tNode);

                    if (!isStandalone) SaveAllChanges(false);
                }

                // Reads the live focus from the templates tree (tab 0) or the search tree (tab 1).
                // The focus-change handler is then replayed with it so the UI that depends on the
                // selection refreshes after the node is gone.
                if (mainTabControl.SelectedTabPageIndex == 0) focusedNode = treeTemplates.FocusedNode;
                if (mainTabControl.SelectedTabPageIndex == 1) focusedNode = treeSearch.FocusedNode;
                this.CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, focusedNode));
            }
        }

        /// <summary>
        /// Puts a copy of the focused template into favorites. A non-null destination places the
        /// copy inside that favorites folder. A null destination places it at the top level of the
        /// shared favorites for a shared template, or of the private favorites otherwise. The
        /// original is then given image index 17, and the copy is written to SQLite with a Favorite
        /// status.
        /// </summary>
        private void DoAddToFavorites(FolderItem destination)
        {
            if (focusedNode != null && focusedNode.Tag != null &&
               (focusedNode.Tag is TemplateItem)) {
                TemplateItem newItem = null;
                TemplateItem item = focusedNode.Tag as TemplateItem;
                Guid ID = item.ID;
                TreeListNode tNode = null;

                if (destination != null) {
                    // The copy is always added to the destination's items. A tree node is built
                    // only if the destination's node is found in treeFavorites; otherwise tNode
                    // stays null and the row insert below is skipped.
                    newItem = destination.Items.AddNewChildTemplate(item);
                    TreeListNode fNode = treeFavorites.FindNodeByFieldValue("ID", destination.ID);
                    if (fNode != null) {
                        // The node is appended under the folder node and then moved to index 0, so
                        // the new favorite shows first in that folder.
                        tNode = treeFavorites.AppendNode(null, fNode.Id);
                        treeFavorites.SetNodeIndex(tNode, 0);
                        // Links the copy to the database row of its parent folder through the
                        // folder's TreeId.
                        newItem.ParentId = destination.TreeId;
                        tNode.Tag = newItem;
                        // Columns 0–5 are filled with name, ID, created, modified, used and count.
                        // Every node built in this file uses this order, and the "ID" lookups
                        // depend on it.
                        tNode.SetValue(0, newItem.Name);
                        tNode.SetValue(1, newItem.ID);
                        tNode.SetValue(2, newItem.Created);
                        tNode.SetValue(3, newItem.Modified);
                        tNode.SetValue(4, newItem.Used);
                        tNode.SetValue(5, newItem.Count);
                        tNode.ImageIndex = newItem.ImageIndex2;
                        tNode.SelectImageIndex = newItem.ImageIndex2;
                        tNode.StateImageIndex = newItem.ImageIndex;
                    }
                }
                else {
                    // Uses a flag test here, so a template whose status includes Shared among
                    // other flags also goes to the shared favorites.
                    if (Consts.HasFlag(item._status, TemplateStatus.Shared)) {
                        newItem = sharedFavorites.AddNewChildTemplate(item);
                        // Overwrites the status the copy was given with Shared | Favorite. Later
                        // code uses this to choose the SQLite status and the collection to
                        // reindex.
                        newItem._status = TemplateStatus.Shared | TemplateStatus.Favorite;
                        // Creates the "Shared Favorites" root on first use, when no favorites
                        // existed when the shared file was loaded. Tag is null and the ID is
                        // Guid.Empty, so the node stands for no backing item.
                        if (sharedFavoritesNode == null) {
                            sharedFavoritesNode = treeFavorites.AppendNode(null, null);
                            if (sharedFavoritesNode != null) {
                                if (sharedReadonly)
                                    sharedFavoritesNode.SetValue(0, "Shared Favorites [Read-only]");
                                else
                                    sharedFavoritesNode.SetValue(0, "Shared Favorites");
                                sharedFavoritesNode.Tag = null;
                                sharedFavoritesNode.SetValue(1, Guid.Empty);
                                sharedFavoritesNode.SetValue(2, DateTime.Now);
                                sharedFavoritesNode.SetValue(3, DateTime.Now);
                                sharedFavoritesNode.ImageIndex = 16;
                                sharedFavoritesNode.SelectImageIndex = 20;
                                sharedFavoritesNode.StateImageIndex = -1;
                            }
                        }

                        // The focus handler is detached while the node is appended and moved, so
                        // it does not run for any focus change the tree makes during the insert.
                        // It is reattached before the node is filled in.
                        treeFavorites.FocusedNodeChanged -= this.CommonTree_FocusedNodeChanged;
                        tNode = treeFavorites.AppendNode(null, sharedFavoritesNode);
                        treeFavorites.SetNodeIndex(tNode, 0);
                        treeFavorites.FocusedNodeChanged += this.CommonTree_FocusedNodeChanged;
                        tNode.Tag = newItem;
                        tNode.SetValue(0, newItem.Name);
                        tNode.SetValue(1, newItem.ID);
                        tNode.SetValue(2, newItem.Created);
                        tNode.SetValue(3, newItem.Modified);
                        tNode.SetValue(4, newItem.Used);
                        tNode.SetValue(5, newItem.Count);
                        tNode.ImageIndex = newItem.ImageIndex2;
                        tNode.SelectImageIndex = newItem.ImageIndex2;
                        tNode.StateImageIndex = newItem.ImageIndex;
                    } 
                    else {
                        // A private favorite goes to the top level of treeFavorites (null parent)
                        // and is then moved to the first position.
                        newItem = favorites.AddNewChildTemplate(item);
                        treeFavorites.FocusedNodeChanged -= this.CommonTree_FocusedNodeChanged;
                        tNode = treeFavorites.AppendNode(null, null);
                        treeFavorites.SetNodeIndex(tNode, 0);
                        treeFavorites.FocusedNodeChanged += this.CommonTree_FocusedNodeChanged;
                        tNode.Tag = newItem;
                        tNode.SetValue(0, newItem.Name);
                        tNode.SetValue(1, newItem.ID);
                        tNode.SetValue(2, newItem.Created);
                        tNode.SetValue(3, newItem.Modified);
                        tNode.SetValue(4, newItem.Used);
                        tNode.SetValue(5, newItem.Count);
                        tNode.ImageIndex = newItem.ImageIndex2;
                        tNode.SelectImageIndex = newItem.ImageIndex2;
                        tNode.StateImageIndex = newItem.ImageIndex;
                    }
                }
                // Image index 17 marks the original template as favorited. Its row is rewritten
                // under its own status so the mark persists.
                item.ImageIndex2 = 17;
                SQLiteAccessor.updateRow(new RawTemplateItem(item), item._status);

                // Derives the database status from the copy. For example, a copy made at 137
                // carries Shared | Favorite and is stored as Shared | Favorite, while a private
                // copy is stored as Favorite.
                TemplateStatus newStatus = (Consts.HasFlag(newItem._status, TemplateStatus.Shared)) 
                    ? TemplateStatus.Favorite | TemplateStatus.Shared : TemplateStatus.Favorite;
                // insertRow's result becomes the copy's TreeId. This happens only when a tree node
                // was built, so an undisplayed copy gets no row.
                if (tNode != null) (tNode.Tag as TemplateItem).TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(newItem), newStatus);

                // Reindexes the whole favorites collection that received the copy, because the new
                // node was placed at index 0 and the sibling order changed.
                if (Consts.HasFlag(newStatus, TemplateStatus.Shared)) {
                    SQLiteAccessor.reindexRowsBk(sharedFavorites, newStatus);
                }
                else {
                    SQLiteAccessor.reindexRowsBk(favorites, newStatus);
                }
                // Copies the new image to the same template in the templates, search and recent
                // trees. Index 17 uses 18 as its selected image; any other index uses itself. For
                // example, ImageIndex2 17 gives ImageIndex 17 and SelectImageIndex 18.
                tNode = treeTemplates.FindNodeByFieldValue("ID", ID);
                if (tNode != null) {
                    tNode.ImageIndex = item.ImageIndex2;
                    if (tNode.ImageIndex == 17)
                        tNode.SelectImageIndex = 18;
                    else tNode.SelectImageIndex = tNode.ImageIndex;
                    (tNode.Tag as TemplateItem).ImageIndex2 = item.ImageIndex2;
                }
                tNode = treeSearch.FindNodeByFieldValue("ID", ID);
                if (tNode != null) {
                    tNode.ImageIndex = item.ImageIndex2;
                    if (tNode.ImageIndex == 17)
                        tNode.SelectImageIndex = 18;
                    else tNode.SelectImageIndex = tNode.ImageIndex;
                    (tNode.Tag as TemplateItem).ImageIndex2 = item.ImageIndex2;
                }
                tNode = treeRecent.FindNodeByFieldValue("ID", ID);
                if (tNode != null) {
                    tNode.ImageIndex = item.ImageIndex2;
                    if (tNode.ImageIndex == 17)
                        tNode.SelectImageIndex = 18;
                    else tNode.SelectImageIndex = tNode.ImageIndex;
                    (tNode.Tag as TemplateItem).ImageIndex2 = item.ImageIndex2;
                }

                // Replays the focus handler for the unchanged focusedNode, so UI that depends on
                // its favorite state is refreshed.
                this.CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, focusedNode));
                if (!isStandalone) SaveAllChanges(false);
            }
        }

        /// <summary>
        /// Returns the live focused node of the tree on the selected tab: 0 templates, 1 search, 2
        /// favorites, 3 recent. Any other index returns null.
        /// </summary>
        private TreeListNode getFocusedNode()
        {
            TreeListNode node = null;
            switch (mainTabControl.SelectedTabPageIndex)
            {
                case 0:
                    node = treeTemplates.FocusedNode;
                    break;
                case 1:
                    node = treeSearch.FocusedNode;
                    break;
                case 2:
                    node = treeFavorites.FocusedNode;
                    break;
                case 3:
                    node = treeRecent.FocusedNode;
                    break;
            }
            return node;
        }

        /// <summary>
        /// Removes the focused favorite or favorites folder. Only folders are confirmed, with the
        /// same DontShowDelete setting used by delete. Removing a template also clears the favorite
        /// image (-1) on the original in the other trees.
        /// </summary>
        private void DoRemoveFromFavorites()
        {
            TreeListNode node = this.getFocusedNode();
            if (node == null) return;

            // Starts as Yes, so templates, and folders when prompts are suppressed, are removed
            // without asking.
            DialogResult res = DialogResult.Yes;
            if (node.Tag is FolderItem && !AddinModule.CurrentInstance.Settings.DontShowDelete) 
            {
                bool dontShow = AddinModule.CurrentInstance.Settings.DontShowDelete;
                string msg = String.Format("Are you sure you want to delete the folder \"{0}\" from Favorites?", (treeFavorites.FocusedNode.Tag as FolderItem).Name);
                res = MessageBoxForm.Show(this, msg, "Template Phrases",
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                  "Don't show this dialog", ref dontShow);
                if (!isStandalone) this.Focus();
                // As in delete, the "Don't show" choice is stored only when the user confirms.
                if (res == DialogResult.Yes) {
                    AddinModule.CurrentInstance.Settings.DontShowDelete = dontShow;
                    AddinModule.CurrentInstance.Settings.SaveSettings();
                }
            }
            if (res == DialogResult.Yes) {
                if (node.Tag is FolderItem) {
                    // Any exception during folder removal is swallowed. The save at the end of the
                    // method still runs.
                    try
                    {
                        FolderItem fItem = node.Tag as FolderItem;
                        if (fItem == null) return;
                        Guid fID = fItem.ID;
                        // Removes the first popup-menu link whose Tag holds a folder with this ID,
                        // then stops scanning.
                        for (int i = 0; i < popupMenuFavorites.ItemLinks.Count; i++) {
                            if (popupMenuFavorites.ItemLinks[i].Item.Tag != null &&
                                (popupMenuFavorites.ItemLinks[i].Item.Tag as FolderItem).ID == fID) {
                                popupMenuFavorites.RemoveLink(popupMenuFavorites.ItemLinks[i]);
                                break;
                            }
                        }
                        // The folder's children are passed to RemoveFromFavorites before the
                        // folder itself is deleted.
                        this.RemoveFromFavorites(fItem.Items);

                        // Tries the private favorites first, and the shared favorites only when
                        // that reports no deletion. The node is removed only if one of them
                        // succeeded.
                        if (favorites.DeleteItem(fID, fItem._status, false) ||
                            sharedFavorites.DeleteItem(fID, fItem._status, false)) {
                            TreeListNode tNode = treeFavorites.FindNodeByFieldValue("ID", fID);
                            if (tNode != null)
                                treeFavorites.DeleteNode(tNode);
                        }
                    }
                    catch { }
                }
                else {
                    // Template path: a node with no Tag, such as a root grouping node, is ignored.
                    if (node.Tag == null) return;
                    TemplateItem item = (node.Tag as TemplateItem);
                    Guid ID = item.ID;
                    item.ImageIndex2 = -1;

                    TreeListNode tNode = treeTemplates.FindNodeByFieldValue("ID", ID);
                    // The favorite copy's Shared flag selects the status and the favorites
                    // collection used for the deletion further down.
                    TemplateStatus cur = (Consts.HasFlag((node.Tag as TemplateItem)._status, TemplateStatus.Shared))
                        ? TemplateStatus.Favorite | TemplateStatus.Shared : TemplateStatus.Favorite;
                    // Only the original in the templates tree has its cleared image written back
                    // to SQLite. The search and recent nodes change only on screen.
                    if (tNode != null) {
                        (tNode.Tag as TemplateItem).ImageIndex2 = -1;
                        tNode.ImageIndex = -1;
                        tNode.SelectImageIndex = -1;
                        SQLiteAccessor.updateRow(new RawTemplateItem(tNode.Tag), (tNode.Tag as TemplateItem)._status);
                    }
                    tNode = treeSearch.FindNodeByFieldValue("ID", ID);
                    if (tNode != null) {
                        (tNode.Tag as TemplateItem).ImageIndex2 = -1;
                        tNode.ImageIndex = -1;
                        tNode.SelectImageIndex = -1;
                    }
                    tNode = treeRecent.FindNodeByFieldValue("ID", ID);
                    if (tNode != null) {
                        (tNode.Tag as TemplateItem).ImageIndex2 = -1;
                        tNode.ImageIndex = -1;
                        tNode.SelectImageIndex = -1;
                    }

                    if (Consts.HasFlag(cur, TemplateStatus.Shared)) {
                        if (sharedFavorites.DeleteItem(ID, cur, false)) {
                            tNode = treeFavorites.FindNodeByFieldValue("ID", ID);
                            if (tNode != null)
                                treeFavorites.DeleteNode(tNode);
                        }
                    }
                    else {
                        if (favorites.DeleteItem(ID, cur, false)) {
                            tNode = treeFavorites.FindNodeByFieldValue("ID", ID);
                            if (tNode != null)
                                treeFavorites.DeleteNode(tNode);
                        }
                    }
                    // Replays the focus handler so UI that depends on the selection reflects the
                    // removed favorite.
                    this.CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, focusedNode));
                }
                if (!isStandalone) SaveAllChanges(false);
            }
        }

        /// <summary>
        /// Toggles the shared templates on or off. The button's Tag holds the current state, and a
        /// null Tag converts to false, meaning not attached. A failed attach leaves the button in
        /// its "Add" state. A successful attach switches it to "Remove" and focuses the shared
        /// root.
        /// </summary>
        private void DoSharing() 
        {
            if (Convert.ToBoolean(barTemplatesButtonSharing.Tag)) {
                DoRemoveSharedTemplates();
                this.barTemplatesButtonSharing.Caption = "Add shared templates";
                this.barTemplatesButtonSharing.Tag = false;
                this.barTemplatesButtonSharing.Hint = "Add a shared folder to my templates";
                this.barTemplatesButtonSharing.Glyph = Resources.Add_shared_template;
                this.barTemplatesButtonSharing.ImageIndex = -1;
            }
            else {
                // An empty file name makes DoAddSharedTemplates show the open-file dialog.
                if (!DoAddSharedTemplates(String.Empty)) {
                    this.barTemplatesButtonSharing.Tag = false;
                    this.barTemplatesButtonSharing.Caption = "Add shared templates";
                    this.barTemplatesButtonSharing.Hint = "Add a shared folder to my templates";
                    this.barTemplatesButtonSharing.Glyph = Resources.Add_shared_template;
                    this.barTemplatesButtonSharing.ImageIndex = -1;
                }
                else {
                    this.barTemplatesButtonSharing.Tag = true;
                    this.barTemplatesButtonSharing.Caption = "Remove shared templates";
                    this.barTemplatesButtonSharing.Hint = "Remove the shared folder from my templates";
                    this.barTemplatesButtonSharing.Glyph = Resources.Remove_shared_template;
                    // sharedNode may be null if AppendNode returned nothing, so the focus and
                    // scroll are guarded.
                    if (sharedNode != null) {
                        treeTemplates.FocusedNode = sharedNode;
                        treeTemplates.MakeNodeVisible(sharedNode);
                    }
                }
            }
            if (!isStandalone) SaveAllChanges(false);
        }

        /// <summary>
        /// Attaches a shared SQLite template file and returns true on success. An empty name asks
        /// the user for a file. A missing file, a load failure or any exception returns false. On
        /// success, the path is stored in the current user's registry and the shared templates,
        /// plus any shared favorites, are shown under their own root nodes.
        /// </summary>
        private bool DoAddSharedTemplates(string sharedFileName)
        {
            try {
                DialogResult res = DialogResult.Abort;
                if (String.IsNullOrEmpty(sharedFileName)) {
                    openFile.Title = "Load phrases from file";
                    openFile.FileName = "Phrases.data";
                    openFile.DefaultExt = "data";
                    openFile.Filter = "SQL database (*.data)|*.data";
                    res = openFile.ShowDialog(this.ParentForm);
                    if (!isStandalone) this.Focus();
                    if (res == DialogResult.OK) {
                        sharedFileName = openFile.FileName;
                    }
                    else {
                        // A cancelled dialog resets the sharing button to its "Add" state before
                        // returning false.
                        this.barTemplatesButtonSharing.Tag = false;
                        this.barTemplatesButtonSharing.Glyph = Resources.Add_shared_template;
                        this.barTemplatesButtonSharing.Caption = "Add shared templates";
                        this.barTemplatesButtonSharing.Hint = "Add a shared folder to my templates";
                        return false;
                    }
                }

                if (!String.IsNullOrEmpty(sharedFileName)) {
                    // A path that no longer exists clears all shared state, so nothing keeps
                    // pointing at a stale store.
                    if (!File.Exists(sharedFileName)) {
                        MessageBoxForm.Show(this, String.Format(Consts.errorSharedPathIncorrect, sharedFileName),
                            "Template Phrases", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.shared = null;
                        this.sharedNode = null;
                        this.sharedPath = String.Empty;
                        return false;
                    }

                    this.shared = new Templates(sharedFileName);
                    RegistryKey hkcu = null;
                    try
                    {
                        // Opens the settings key for writing and creates it if absent. Registry
                        // failures are ignored, so loading continues even if the path cannot be
                        // stored.
                        hkcu = Registry.CurrentUser.OpenSubKey(@"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings", true);
                        if (hkcu == null) {
                            hkcu = Registry.CurrentUser.CreateSubKey(@"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings");
                        }
                        // Update the registry with the path to the shared templates
                        hkcu.SetValue("SharedTemplatesPath", sharedFileName);
                    }
                    catch {}
                    finally {
                        if (hkcu != null)
                            hkcu.Close();
                    }

                    // Both the shared templates and the shared favorites are read from the store
                    // just opened. sharedPath is set only after both loads succeed.
                    try {
                        this.shared.LoadTreeFromSql(TemplateStatus.Shared);
                        this.sharedFavorites.LoadTreeFromSql(TemplateStatus.Shared | TemplateStatus.Favorite);
                        
                        Log.AddMessage(" #### shared.LoadFromXML() -> ok");
                        this.sharedPath = sharedFileName;
                    }
                    catch {
                        this.shared = null;
                        this.sharedPath = String.Empty;
                        MessageBoxForm.Show(this, String.Format(Consts.errorCannotLoadSharedTemplates, sharedFileName), 
                            "Template Phrases", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // Read-only is decided from the file attribute. It sets the root labels and,
                    // in DoDeleteFolderOrTemplate, blocks folder deletions from the shared store.
                    sharedReadonly = ((File.GetAttributes(this.sharedPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);

                    // Builds the "Shared Templates" root. Tag is null and the ID is Guid.Empty,
                    // the same convention as the shared favorites root.
                    this.sharedNode = null;
                    this.sharedNode = treeTemplates.AppendNode(null, null);
                    if (this.sharedNode != null) {
                        if (sharedReadonly)
                            this.sharedNode.SetValue(0, "Shared Templates [Read-only]");
                        else
                            this.sharedNode.SetValue(0, "Shared Templates");
                        this.sharedNode.Tag = null;
                        this.sharedNode.SetValue(1, Guid.Empty);
                        this.sharedNode.SetValue(2, DateTime.Now);
                        this.sharedNode.SetValue(3, DateTime.Now);
                        this.sharedNode.ImageIndex = 16;
                        this.sharedNode.SelectImageIndex = 20;
                        this.sharedNode.StateImageIndex = -1;

                        // BeginUnboundLoad batches the node creation. The finally block guarantees
                        // EndUnboundLoad even if BuildBranch throws.
                        sharedNode.TreeList.BeginUnboundLoad();
                        try {
                            // Expand, collapse and focus handlers are detached while the branch is
                            // built, so building nodes does not trigger them. They are reattached
                            // afterwards.
                            treeTemplates.AfterExpand -= this.CommonTree_AfterExpand;
                            treeTemplates.AfterCollapse -= this.CommonTree_AfterCollapse;
                            treeTemplates.FocusedNodeChanged -= this.CommonTree_FocusedNodeChanged;
                            this.BuildBranch(shared, sharedNode);
                            treeTemplates.AfterExpand += this.CommonTree_AfterExpand;
                            treeTemplates.AfterCollapse += this.CommonTree_AfterCollapse;
                            treeTemplates.FocusedNodeChanged += this.CommonTree_FocusedNodeChanged;
                        }
                        finally {
                            sharedNode.TreeList.EndUnboundLoad();
                        }
                        sharedNode.Expanded = true;
                    }

                    // The shared favorites root is created here only when shared favorites exist.
                    // Otherwise DoAddToFavorites creates it when the first shared favorite is
                    // added.
                    if(sharedFavorites.Count > 0) {
                        this.sharedFavoritesNode = null;
                        this.sharedFavoritesNode = treeFavorites.AppendNode(null, null);
                        if (this.sharedFavoritesNode != null) {
                            if (sharedReadonly)
                                this.sharedFavoritesNode.SetValue(0, "Shared Favorites [Read-only]");
                            else
                                this.sharedFavoritesNode.SetValue(0, "Shared Favorites");
                            this.sharedFavoritesNode.Tag = null;
                            this.sharedFavoritesNode.SetValue(1, Guid.Empty);
                            this.sharedFavoritesNode.SetValue(2, DateTime.Now);
                            this.sharedFavoritesNode.SetValue(3, DateTime.Now);
                            this.sharedFavoritesNode.ImageIndex = 16;
                            this.sharedFavoritesNode.SelectImageIndex = 20;
                            this.sharedFavoritesNode.StateImageIndex = -1;

                            sharedFavoritesNode.TreeList.BeginUnboundLoad();
                            try {
                                treeFavorites.AfterExpand -= this.CommonTree_AfterExpand;
                                treeFavorites.AfterCollapse -= this.CommonTree_AfterCollapse;
                                treeFavorites.FocusedNodeChanged -= this.CommonTree_FocusedNodeChanged;
                                this.BuildBranch(sharedFavorites, this.sharedFavoritesNode);
                                treeFavorites.AfterExpand += this.CommonTree_AfterExpand;
                                treeFavorites.AfterCollapse += this.CommonTree_AfterCollapse;
                                treeFavorites.FocusedNodeChanged += this.CommonTree_FocusedNodeChanged;
                            }
                            finally {
                                sharedFavoritesNode.TreeList.EndUnboundLoad();
                            }
                            this.sharedFavoritesNode.Expanded = true;
                        }
                    }
                }
                return true;

            }
            catch(Exception ex) {
                Log.AddException(" #### DoAddSharedTemplates error ", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Detaches the shared store. The shared root node is removed from treeTemplates and the
        /// links to shared items are cleaned up. The sharing button is reset, and the shared
        /// favorites root is removed from treeFavorites.
        /// </summary>
        private void DoRemoveSharedTemplates()
        {
            if (this.shared != null && this.sharedNode != null) {
                treeTemplates.BeginUnboundLoad();
                try {
                    // Errors while deleting the node are swallowed, and the finally block still
                    // ends the batch update.
                    this.treeTemplates.DeleteNode(this.sharedNode);
                }
                catch { }
                finally {
                    treeTemplates.EndUnboundLoad();
                }
                // Called before shared is set to null, because the call receives the shared store.
                this.DeleteLinkedToShareItems(this.shared);
                this.shared = null;
                this.sharedNode = null;
                this.sharedPath = String.Empty;
                this.barTemplatesButtonSharing.Tag = false;
                this.barTemplatesButtonSharing.Glyph = Resources.Add_shared_template;
                this.barTemplatesButtonSharing.Caption = "Add shared templates";
                this.barTemplatesButtonSharing.Hint = "Add a shared folder to my templates";
            }
            // Removes only the shared favorites root node. The sharedFavorites collection itself
            // is kept.
            if (this.sharedFavorites != null && this.sharedFavoritesNode != null) {
                treeFavorites.BeginUnboundLoad();
                try {
                    this.treeFavorites.DeleteNode(this.sharedFavoritesNode);
                }
                catch { }
                finally {
                    treeFavorites.EndUnboundLoad();
                }
                this.sharedFavoritesNode = null;
            }
        }

        /// <summary>
        /// Writes the focused folder to an XML file chosen by the user. The file has a "phrases"
        /// root with one "folder" element, and templates.SaveFolder writes the folder's items
        /// beneath that element.
        /// </summary>
        private void DoExport()
        {
            if (focusedNode != null &&
                focusedNode.Tag is FolderItem) {
                FolderItem fItem = focusedNode.Tag as FolderItem;
                saveFile.FileName = "Phrases.xml";
                saveFile.DefaultExt = "xml";
                saveFile.Filter = "XML files (*.xml)|*.xml";
                DialogResult res = saveFile.ShowDialog(this.ParentForm);
                if (!isStandalone) this.Focus();

                if (res == DialogResult.OK) {
                    XmlDocument xDoc = new XmlDocument();
                    XmlDeclaration xDecl = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    XmlElement xRoot = xDoc.CreateElement("phrases");
                    xDoc.AppendChild(xRoot);
                    // The declaration is inserted ahead of the root element so it becomes the
                    // document's first node.
                    xDoc.InsertBefore(xDecl, xRoot);

                    XmlElement xElem = xDoc.CreateElement("folder");
                    XmlAttribute xAttr = xDoc.CreateAttribute("hint");
                    // The "hint" attribute gets a fresh GUID in "B" format, braced and
                    // upper-cased, so it is different on every export.
                    xAttr.Value = System.Guid.NewGuid().ToString("B").ToUpper();
                    xElem.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("name");
                    xAttr.Value = fItem.Name;
                    xElem.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("created");
                    // Dates are written as DateTime.ToBinary values, which keep the DateTimeKind
                    // with the ticks.
                    xAttr.Value = fItem.Created.ToBinary().ToString();
                    xElem.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("modified");
                    xAttr.Value = fItem.Modified.ToBinary().ToString();
                    xElem.Attributes.Append(xAttr);
                    xAttr = xDoc.CreateAttribute("expanded");
                    xAttr.Value = fItem.Expanded.ToString();
                    xElem.Attributes.Append(xAttr);
                    xRoot.AppendChild(xElem);
                    this.templates.SaveFolder(fItem.Items, xElem, xDoc, true, false, false);                    
                    xDoc.Save(saveFile.FileName);
                }
            }
        }

        /// <summary>
        /// Loads an XML phrases file into a temporary Templates collection and grafts its contents
        /// under the focused folder. The folder is then expanded and, when not standalone, changes
        /// are saved.
        /// </summary>
        private void DoImport()
        {
            if (focusedNode != null && focusedNode.Tag is FolderItem) {
                FolderItem fItem = focusedNode.Tag as FolderItem;
                    openFile.Title = "Load phrases from file";
                    openFile.FileName = "Phrases.xml";
                    DialogResult res = openFile.ShowDialog(this.ParentForm);
                    if (!isStandalone) this.Focus();
                    if (res == DialogResult.OK) {
                        Templates needItems = new Templates();
                        needItems.LoadFromXML(openFile.FileName, false, false);
                        // BuildBranch is called with a third argument of true here, unlike the
                        // two-argument calls used for the shared roots.
                        this.BuildBranch(needItems, focusedNode, true);
                        if (!focusedNode.Expanded) focusedNode.Expanded = true;
                        if (!isStandalone) this.SaveAllChanges(true);
                    }
            }
        }

        /// <summary>
        /// Exports the focused folder to a new SQLite file. The target is deleted if it exists,
        /// SQLiteAccessor.localDatabaseFileName is pointed at it, the schema is created with Export
        /// status, and a copy of the folder is saved through a temporary Templates collection.
        /// </summary>
        private void DoExportSQL()
        {
            if (focusedNode != null && focusedNode.Tag is FolderItem) {
                FolderItem fItem = focusedNode.Tag as FolderItem;
                saveFile.FileName = "Phrases.data";
                saveFile.DefaultExt = "data";
                saveFile.Filter = "SQL database (*.data)|*.data";
                DialogResult res = saveFile.ShowDialog(this.ParentForm);
                if (!isStandalone) this.Focus();
                if (res == DialogResult.OK) {
                    if(File.Exists(saveFile.FileName)) {
                        File.Delete(saveFile.FileName);
                    }
                    // localDatabaseFileName is shared static state, so it is saved here and
                    // restored in the finally block, keeping the main database path even if the
                    // export throws.
                    string oldDatabaseFileName = SQLiteAccessor.localDatabaseFileName;
                    SQLiteAccessor.localDatabaseFileName = saveFile.FileName;
                    try {
                        SQLiteAccessor.createDatabase(TemplateStatus.Export);
                        Templates needItems = new Templates();
                        FolderItem rfItem = needItems.AddChildFolder(fItem);
                        // The copy keeps the source folder's status in place of whatever
                        // AddChildFolder assigned.
                        rfItem._status = fItem._status;
                        needItems.SaveTreeToSql(TemplateStatus.Export);
                    }
                    finally {
                        SQLiteAccessor.localDatabaseFileName = oldDatabaseFileName;
                    }
                }
            }
        }
        #endregion
    }
}
