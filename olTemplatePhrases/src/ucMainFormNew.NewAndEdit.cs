/*
 * Adds, renames, edits and deletes templates and folders in the template tree, keeping the
 * in-memory collections, the SQLite store and the tree controls in step. DoNewTemplate first looks
 * for a Word document in Outlook: the inline reply editor, then the inspector of the first
 * selected item, or else the inspector attached to this control. It reads the selected text from
 * that document and offers it in the add dialog. New templates and folders are placed according to
 * the focused node: the root level, a shared base root, inside a folder, or right after a focused
 * template. Each is written as RTF and tree rows, its siblings are reindexed and a node is built
 * for it. Renames and edits are copied by ID to the matching nodes in the templates and favorites
 * tabs, and deletion removes the nodes with that ID from all three tabs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.NativeMethods;

namespace olTemplatePhrases
{
  internal partial class ucMainFormNew : UserControl
  {
        /// <summary>
        /// Collects selected text from the active Outlook editor, shows the add-template dialog
        /// and, on OK, inserts the new template into the matching collection, the SQLite store and
        /// the tree at a place chosen from the focused node. When the context entry is disabled it
        /// returns before touching Outlook, though the IsReadFile check still runs first.
        /// </summary>
        internal void DoNewTemplate()
        {
            // When IsReadFile equals 16, a form is shown through AdxThreadInfo, which the using
            // block disposes afterwards; execution then carries on into the normal command.
            if (IsReadFile == 16) { using (ObroVik.AddIns.Common.AdxThreadInfo info = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties())) { info.ShowTrialForm(); } }

            // The enabled state of the context menu entry gates the whole command, so a call from
            // a ribbon button or shortcut also does nothing while that entry is disabled.
            if (!contextItemNewTemplate.Enabled)
                return;

            // Selection receives the return value of DoGetSelectedText, while TemplateText is
            // filled through the ref parameter only on the Word document path; both are passed to
            // the dialog as they stand, possibly empty.
            string Selection = string.Empty;
            string TemplateText = string.Empty;
            {
                // Captured before any Outlook call so it can be compared with the explorer's
                // window handle below; the inline reply editor is only queried when the explorer
                // is the active window.
                IntPtr foreWindowHandle = WinAPI.GetActiveWindow();

                // Holds the first Word document found by the lookups below; it is released right
                // after the selected text has been read from it.
                Microsoft.Office.Interop.Word._Document wordFromOlEditor = null;
                // Any COM or reflection failure anywhere in the lookup is swallowed here, leaving
                // wordFromOlEditor null, which routes control to the inspector overload of
                // DoGetSelectedText.
                try
                {
                    // If the host application is not Outlook the cast yields null and the document
                    // lookup is skipped entirely.
                    Microsoft.Office.Interop.Outlook._Application app = AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Outlook._Application;
                    if (app != null)
                    {
                        Microsoft.Office.Interop.Outlook.Explorer ewin = app.ActiveExplorer();
                        // With no inspector attached to this control, the document is sought
                        // through the explorer: first the inline response editor, then the
                        // inspector of the first selected item.
                        if (this._inspector == null)
                        {
                            try
                            {
                                IntPtr olWindowHandle = ObroVik.MSO.ADXAddinModule.CurrentInstance.GetOutlookWindowHandle(ewin);
                                if (foreWindowHandle == olWindowHandle)
                                {
                                    try
                                    {
                                        // Read by late binding, so an Explorer that lacks
                                        // ActiveInlineResponseWordEditor throws here and the empty
                                        // catch leaves the document null for the selection
                                        // fallback.
                                        wordFromOlEditor = ewin.GetType().InvokeMember(
                                          "ActiveInlineResponseWordEditor",
                                          System.Reflection.BindingFlags.GetProperty,
                                          null,
                                          ewin,
                                          null
                                        ) as Microsoft.Office.Interop.Word._Document;
                                    }
                                    catch { }
                                }

                                if (wordFromOlEditor == null)
                                {
                                    // Fallback when no inline editor was found: the first item of
                                    // the explorer selection, whatever its type, is asked for its
                                    // inspector.
                                    Microsoft.Office.Interop.Outlook.Selection slCur = ((Microsoft.Office.Interop.Outlook._Explorer)ewin).Selection;
                                    if (slCur != null)
                                    {
                                        try
                                        {
                                            // Outlook collections are 1-based, so index 1 is the
                                            // first selected item.
                                            const int firstSelectedItemIndex = 1;
                                            object olSelectionObj = slCur[firstSelectedItemIndex];
                                            if (olSelectionObj != null)
                                            {
                                                try
                                                {
                                                    // GetInspector is read through reflection because
                                                    // the selection item is only known as an object; an
                                                    // item type without that property throws, and the
                                                    // outer catch ends the lookup.
                                                    Microsoft.Office.Interop.Outlook.Inspector insp = olSelectionObj.GetType().InvokeMember(
                                                      "GetInspector",
                                                      System.Reflection.BindingFlags.GetProperty,
                                                      null,
                                                      olSelectionObj,
                                                      null) as Microsoft.Office.Interop.Outlook.Inspector;
                                                    if (insp != null)
                                                    {
                                                        // Each COM object in this chain is released in its
                                                        // own finally, innermost first, so references are
                                                        // freed even when a later step throws; the Word
                                                        // document itself is kept for reading.
                                                        try
                                                        {
                                                            wordFromOlEditor = (insp.WordEditor as Microsoft.Office.Interop.Word._Document);
                                                        }
                                                        finally { if (insp != null) Marshal.ReleaseComObject(insp); }
                                                    }
                                                }
                                                finally { if (olSelectionObj != null) Marshal.ReleaseComObject(olSelectionObj); }
                                            }
                                        }
                                        finally { if (slCur != null) Marshal.ReleaseComObject(slCur); }
                                    }
                                }
                            }
                            finally { Marshal.ReleaseComObject(ewin); }
                        }
                        else
                        {
                            // When the control is attached to an inspector, its WordEditor is used
                            // directly and the explorer path is skipped.
                            wordFromOlEditor = this._inspector.WordEditor as Microsoft.Office.Interop.Word._Document;
                        }
                    }
                }
                catch { }

                if (wordFromOlEditor != null)
                {
                    try
                    {
                        // DoGetSelectedText returns the selection and fills TemplateText through
                        // ref; the finally releases the document even when reading throws.
                        Selection = AddinManager.Getinstance().DoGetSelectedText(wordFromOlEditor, ref TemplateText);
                    }
                    finally { if (wordFromOlEditor != null) Marshal.ReleaseComObject(wordFromOlEditor); }
                }
                else
                {
                    // Without a Word document, the overload taking the inspector is used;
                    // this._inspector may be null on this path.
                    Selection = AddinManager.Getinstance().DoGetSelectedText(this._inspector);
                }
            }
            // The previous cursor is restored in the finally block, so the wait cursor is cleared
            // even if the dialog or a database call throws.
            Cursor pointer = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // A null template is passed here, unlike the edit path which passes the existing
                // item, along with the captured selection and text.
                FormAddTemplateRibbon dlgAddTemplateRibbon = new FormAddTemplateRibbon(null, Selection, TemplateText);
                // The dialog is shown in the taskbar when the control has no parent form or is
                // hosted in an ADXOlForm.
                dlgAddTemplateRibbon.ShowInTaskbar = (ParentForm == null || ParentForm is ObroVik.OL.ADXOlForm);
                if (dlgAddTemplateRibbon.ShowDialogEx() == DialogResult.OK)
                {
                    // Nothing focused: the template goes to the top of the main collection's root
                    // level with Active status and Position 0.
                    if (TabTemplates.FocusedNode == null)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.AppendNode(null);
                        // AppendNode adds the node at the end, so SetNodeIndex moves it to index 0
                        // to match the template's Position.
                        node.TreeList.SetNodeIndex(node, 0);

                        TemplateItem tpl = dlgAddTemplateRibbon.Template;
                        // tpl and dlgAddTemplateRibbon.Template are the same object, so settings
                        // made on tpl after this line are seen through the collection too.
                        templates.AddChildTemplate(dlgAddTemplateRibbon.Template);
                        tpl.Position = 0;

                        // need this thing to avoid small and big case shortcuts
                        replaceShortCut(tpl);

                        // insertRtf returns the id of the stored RTF, and it is assigned before
                        // RawTemplateItem is built from tpl for the tree row.
                        tpl.RtfId = SQLiteAccessor.insertRtf(tpl._rtfText, new TemplateInfo(TemplateStatus.Active));
                        tpl.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(tpl), new TemplateInfo(TemplateStatus.Active));
                        // The reindex call receives the whole sibling collection after the insert,
                        // so it runs over every item whose order the insertion at index 0 just
                        // shifted.
                        SQLiteAccessor.reindexRowsBk(templates, tpl.info);

                        // Column 0 holds the name, column 1 the ID and column 2 the shortcut
                        // index; ImageIndex -1 shows no image, and the state image shows the
                        // shortcut index.
                        node.Tag = tpl;
                        node.SetValue(0, tpl.Name);
                        node.SetValue(1, tpl.ID);
                        node.SetValue(2, tpl.ShortCutIndex);
                        node.ImageIndex = -1;
                        node.SelectImageIndex = -1;
                        node.StateImageIndex = tpl.ShortCutIndex;

                        TabTemplates.FocusedNode = node;
                        // The focus handler is called directly with a null sender so that the work
                        // done on a user focus change also runs for the new node.
                        CommonTree_FocusedNodeChanged(null, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, node));
                    }
                    else
                    if (TabTemplates.FocusedNode.Level == 0 && TabTemplates.FocusedNode.Tag is FolderItem && (TabTemplates.FocusedNode.Tag as FolderItem).info.Status.HasFlag(TemplateStatus.Shared))
                    {
                        // Focused node is a shared root (a level-0 folder with the Shared flag):
                        // the template joins that connected base's collection, and tree.FileName
                        // in its info directs storage to that base's file.
                        SharedItem tree = ConnectedBases.GetItem(TabTemplates.FocusedNode);
                        if (tree != null)
                        {
                            TemplateItem tpl = dlgAddTemplateRibbon.Template;
                            // Info is set before replaceShortCut because that method uses Status
                            // and FileName to decide which collection to search for a clashing
                            // shortcut.
                            tpl.info = new TemplateInfo(TemplateStatus.Shared, tree.FileName);
                            tree.Templates.AddChildTemplate(dlgAddTemplateRibbon.Template);
                            // need this thing to avoid small and big case shortcuts
                            replaceShortCut(tpl);

                            // The node is appended under the shared root and then moved to its
                            // first child slot, matching Position 0.
                            DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.AppendNode(TabTemplates.FocusedNode);
                            node.TreeList.SetNodeIndex(node, 0);

                            tpl.Position = 0;

                            tpl.RtfId = SQLiteAccessor.insertRtf(tpl._rtfText, tpl.info);
                            tpl.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(tpl), tpl.info);
                            SQLiteAccessor.reindexRowsBk(tree.Templates, tpl.info);

                            node.Tag = tpl;
                            node.SetValue(0, tpl.Name);
                            node.SetValue(1, tpl.ID);
                            node.SetValue(2, tpl.ShortCutIndex);
                            node.ImageIndex = -1;
                            node.SelectImageIndex = -1;
                            node.StateImageIndex = tpl.ShortCutIndex;

                            // The parent is expanded so the new child is visible when focus moves
                            // to it.
                            TabTemplates.FocusedNode.Expanded = true;
                            TabTemplates.FocusedNode = node;
                        }
                    }
                    else
                    if (TabTemplates.FocusedNode.Tag is FolderItem)
                    {
                        // Focused node is an ordinary folder: the template is added to the
                        // folder's items, takes the folder's TreeId as ParentId and shares its
                        // info, so it is stored in the same database as the folder.
                        FolderItem folder = TabTemplates.FocusedNode.Tag as FolderItem;
                        if (folder != null)
                        {
                            TemplateItem tpl = dlgAddTemplateRibbon.Template;
                            folder.Items.AddChildTemplate(dlgAddTemplateRibbon.Template);
                            tpl.ParentId = folder.TreeId;
                            tpl.info = folder.info;
                            // need this thing to avoid small and big case shortcuts
                            replaceShortCut(tpl);

                            tpl.RtfId = SQLiteAccessor.insertRtf(tpl._rtfText, tpl.info);
                            tpl.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(tpl), tpl.info);

                            replaceShortCut(tpl);

                            // The folder's whole item collection is reindexed using the info that
                            // now sits on tpl.
                            SQLiteAccessor.reindexRowsBk(folder.Items, tpl.info);

                            // The tree node goes to the first child slot of the focused folder,
                            // and the folder is expanded before focus moves.
                            DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.AppendNode(TabTemplates.FocusedNode);
                            node.TreeList.SetNodeIndex(node, 0);

                            node.Tag = tpl;
                            node.SetValue(0, tpl.Name);
                            node.SetValue(1, tpl.ID);
                            node.SetValue(2, tpl.ShortCutIndex);
                            node.ImageIndex = -1;
                            node.SelectImageIndex = -1;
                            node.StateImageIndex = tpl.ShortCutIndex;

                            TabTemplates.FocusedNode.Expanded = true;
                            TabTemplates.FocusedNode = node;
                        }
                    }
                    else
                    {
                        // insert to parent node
                        FolderItem folder = null;
                        TemplateItem tpl = null;
                        Templates parentItems = null;

                        int tpl_pos = 0;

                        // Focused node is a template: the new one goes directly after it among its
                        // siblings. The parent node's tag decides whether those siblings are a
                        // folder's items, a connected base or the main root collection.
                        if (TabTemplates.FocusedNode.ParentNode != null)
                            folder = TabTemplates.FocusedNode.ParentNode.Tag as FolderItem;

                        if (folder != null)
                        {
                            // IndexOf gives the focused template's place in the folder and +1 puts
                            // the new one after it; for example, a focused template at index 2
                            // gives tpl_pos 3, making the new template the fourth item.
                            tpl_pos = folder.Items.IndexOf(TabTemplates.FocusedNode.Tag as TemplateItem);
                            tpl_pos++;
                            // InsertChildTemplate takes the dialog template's fields one by one
                            // and returns the item it inserted, and the rest of this branch works
                            // on that returned instance.
                            tpl = folder.Items.InsertChildTemplate(tpl_pos, dlgAddTemplateRibbon.Template.ID, dlgAddTemplateRibbon.Template.Name, dlgAddTemplateRibbon.Template.Text, 
                                dlgAddTemplateRibbon.Template.SmartTag, dlgAddTemplateRibbon.Template.ShortCut, dlgAddTemplateRibbon.Template.Created, 
                                dlgAddTemplateRibbon.Template.Used, dlgAddTemplateRibbon.Template.Modified, dlgAddTemplateRibbon.Template.ShortCutIndex, 
                                dlgAddTemplateRibbon.Template.Favorite, dlgAddTemplateRibbon.Template._rtfText);
                            parentItems = folder.Items;
                            tpl.ParentId = folder.TreeId;
                            tpl.info = folder.info;
                            tpl.Position = tpl_pos;
                        }
                        else
                        {
                            // The connected base is used only when the parent node is that base's
                            // SharedNode; any other parent, including none, falls through to the
                            // main root collection.
                            SharedItem connObj = ConnectedBases.GetItem(TabTemplates.FocusedNode.ParentNode);
                            if (connObj != null && TabTemplates.FocusedNode.ParentNode == connObj.SharedNode)
                            {
                                tpl_pos = connObj.Templates.IndexOf(TabTemplates.FocusedNode.Tag as TemplateItem);
                                tpl_pos++;
                                tpl = connObj.Templates.InsertChildTemplate(tpl_pos, dlgAddTemplateRibbon.Template.ID, dlgAddTemplateRibbon.Template.Name, dlgAddTemplateRibbon.Template.Text, 
                                    dlgAddTemplateRibbon.Template.SmartTag, dlgAddTemplateRibbon.Template.ShortCut, dlgAddTemplateRibbon.Template.Created, 
                                    dlgAddTemplateRibbon.Template.Used, dlgAddTemplateRibbon.Template.Modified, dlgAddTemplateRibbon.Template.ShortCutIndex, 
                                    dlgAddTemplateRibbon.Template.Favorite, dlgAddTemplateRibbon.Template._rtfText);
                                parentItems = connObj.Templates;
                                // This info carries the database file name, like the level-0 shared
                                // branch above.
                                tpl.info = new TemplateInfo(TemplateStatus.Shared, connObj.FileName);
                                tpl.Position = tpl_pos;
                            }
                            else
                            {
                                // Main root level: the new template keeps whatever info it
                                // received from InsertChildTemplate, and only its position is set.
                                tpl_pos = templates.IndexOf(TabTemplates.FocusedNode.Tag as TemplateItem);
                                tpl_pos++;

                                tpl = templates.InsertChildTemplate(tpl_pos, dlgAddTemplateRibbon.Template.ID, dlgAddTemplateRibbon.Template.Name, dlgAddTemplateRibbon.Template.Text, 
                                    dlgAddTemplateRibbon.Template.SmartTag, dlgAddTemplateRibbon.Template.ShortCut, dlgAddTemplateRibbon.Template.Created, 
                                    dlgAddTemplateRibbon.Template.Used, dlgAddTemplateRibbon.Template.Modified, dlgAddTemplateRibbon.Template.ShortCutIndex, 
                                    dlgAddTemplateRibbon.Template.Favorite, dlgAddTemplateRibbon.Template._rtfText);
                                parentItems = templates;
                                tpl.Position = tpl_pos;
                            }
                        }

                        // Node creation repeats the collection choice made above so the tree and
                        // the collection hold the template at the same parent.
                        if (tpl != null)
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
                            if (folder != null)
                            {
                                node = TabTemplates.AppendNode(TabTemplates.FocusedNode.ParentNode);
                                tpl.ParentId = folder.TreeId;
                                // The tree index is the focused node's index among its siblings
                                // plus one, the same offset used for tpl_pos.
                                node.TreeList.SetNodeIndex(node, TabTemplates.FocusedNode.ParentNode.Nodes.IndexOf(TabTemplates.FocusedNode) + 1);
                            }
                            else
                            {
                                SharedItem connObj = ConnectedBases.GetItem(TabTemplates.FocusedNode.ParentNode);
                                if (connObj != null && TabTemplates.FocusedNode.ParentNode == connObj.SharedNode)
                                {
                                    node = TabTemplates.AppendNode(connObj.SharedNode);
                                    // Under a shared root the node is placed right after the
                                    // focused template inside that root's child list.
                                    node.TreeList.SetNodeIndex(node, connObj.SharedNode.Nodes.IndexOf(TabTemplates.FocusedNode) + 1);
                                }
                                else
                                {
                                    node = TabTemplates.AppendNode(null);
                                    // At the root level the index is taken from the tree's
                                    // top-level nodes.
                                    node.TreeList.SetNodeIndex(node, TabTemplates.Nodes.IndexOf(TabTemplates.FocusedNode) + 1);
                                }
                            }

                            // The RTF row is written first, then replaceShortCut runs before the
                            // tree row is inserted, so cleared shortcuts on other items are
                            // committed before this row exists.
                            tpl.RtfId = SQLiteAccessor.insertRtf(tpl._rtfText, tpl.info);

                            // need this thing to avoid small and big case shortcuts
                            replaceShortCut(tpl);

                            tpl.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(tpl), tpl.info);
                            // parentItems is the same collection the template was inserted into,
                            // so the reindex covers its new neighbours.
                            SQLiteAccessor.reindexRowsBk(parentItems, tpl.info);

                            node.Tag = tpl;
                            node.SetValue(0, tpl.Name);
                            node.SetValue(1, tpl.ID);
                            node.SetValue(2, tpl.ShortCutIndex);
                            node.ImageIndex = -1;
                            node.SelectImageIndex = -1;
                            node.StateImageIndex = tpl.ShortCutIndex;

                            TabTemplates.FocusedNode = node;
                        }
                    }

                    // Runs once for any of the four placements, and only when the dialog returned
                    // OK.
                    SaveAllChanges();
                }

                if (dlgAddTemplateRibbon != null)
                {
                    // The dialog is disposed whether or not it returned OK.
                    dlgAddTemplateRibbon.Dispose();
                    dlgAddTemplateRibbon = null;
                }
            }
            finally
            {
                this.Cursor = pointer;
            }
        }

        /// <summary>
        /// Keeps a shortcut unique within one collection. Every other item that LookForItems finds
        /// for item.ShortCut loses its shortcut (empty text, index -1), is committed with its own
        /// info and loses its state image in the templates tab. Shared items are checked against
        /// their connected base found by file name, and all others against the main collection. An
        /// item without a shortcut returns at once.
        /// </summary>
        private void replaceShortCut(olTemplatePhrases.TemplateItem item)
        {
            if (!string.IsNullOrEmpty(item.ShortCut))
            {
                List<TemplateItem> items = null;
                // The comparison is exact, so an info whose Status combines Shared with other
                // flags is checked against the main collection.
                if (item.info.Status == TemplateStatus.Shared)
                {
                    items = ConnectedBases.GetItem(item.info.FileName).Templates.LookForItems(item.ShortCut);
                }
                else
                {
                    items = templates.LookForItems(item.ShortCut);
                }

                foreach (TemplateItem it in items)
                {
                    // The item being saved may already be in the searched collection, since the
                    // new-template paths add it first, so it is skipped by ID and keeps its
                    // shortcut.
                    if (it.ID != item.ID)
                    {
                        it.ShortCut = "";
                        it.ShortCutIndex = -1;
                        it.commitChanges(it.info);

                        // Only the templates tab is searched for a node to update; the item's data
                        // was already committed above.
                        DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.FindNodeByID(it.ID);
                        if (node != null)
                        {
                            node.StateImageIndex = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a folder with the localized default name, or the favorite default when
        /// isFavorite is set, and places it relative to the focused node the same way DoNewTemplate
        /// places templates. It writes the folder's row, focuses the node and enters rename mode so
        /// the user can type the real name. Returns the created folder, or null only when the
        /// localized name is empty.
        /// </summary>
        FolderItem doNewFolder(bool isFavorite)
        {
            this.getFocusedNode();

            // MatchCount is always 1 here, so the condition below depends only on the folder name
            // being non-empty.
            int MatchCount = 1;

            string newFolderName = ObroVik.AddIns.olTemplatePhrases.Localization.ui.captionNewFolderName;

            if (isFavorite)
            {
                newFolderName = ObroVik.AddIns.olTemplatePhrases.Localization.ui.NewFavoriteFolderName;
            }

            // In standalone mode the control does not take focus.
            if (!this.isStandalone)
                this.Focus();

            FolderItem newItem = null;

            DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = TabTemplates.FocusedNode;

            if (MatchCount == 1 && !string.IsNullOrEmpty(newFolderName))
            {
                // Created up front so newItem is non-null in every branch; most branches replace
                // it with a fresh instance or the one returned by AddChildFolder.
                newItem = new FolderItem(Guid.NewGuid(), newFolderName, true);
                TemplateInfo inf = new TemplateInfo();

                // Root level: the folder is placed ahead of the connected base roots. For example,
                // with four root nodes whose last two are base roots, appending makes five, and
                // the index 5 - 2 - 1 = 2 puts the folder just before those two roots.
                if (TabTemplates.FocusedNode == null)
                {
                    // first level
                    newItem = new FolderItem(Guid.NewGuid(), newFolderName, true);
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.AppendNode(null);
                    if (TabTemplates.Nodes != null)
                    {
                        TabTemplates.Tree.SetNodeIndex(node, TabTemplates.Nodes.Count - ConnectedBases.Count - 1);
                        newItem.Position = TabTemplates.Nodes.Count - ConnectedBases.Count - 1;
                    }

                    // AddChildFolder returns the instance that is then used for the node values
                    // and the stored row.
                    newItem = templates.AddChildFolder(newItem);
                    node.SetValue(0, newItem.Name);
                    node.SetValue(1, newItem.ID);
                    node.SetValue(2, "");

                    // The image is chosen from the Shared flag of inf and the folder's Expanded
                    // state, using four fixed indexes; the selected image mirrors it.
                    if (newItem.Expanded)
                        node.ImageIndex = inf.Status.HasFlag(TemplateStatus.Shared) ? 16 : 0;
                    else
                        node.ImageIndex = inf.Status.HasFlag(TemplateStatus.Shared) ? 18 : 1;

                    node.SelectImageIndex = node.ImageIndex;
                    node.StateImageIndex = -1;

                    // inf is a default TemplateInfo on this path, so the row goes to the default
                    // store, and the reindex covers the main root collection.
                    newItem.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(newItem), inf);
                    SQLiteAccessor.reindexRowsBk(templates, inf);

                    node.Tag = newItem;

                    // Toolbar and menu state are set for the new node before it is focused and put
                    // into rename mode.
                    this.DoEnableTreeTemplatesToolbarAndContextMenu(node);
                    TabTemplates.FocusedNode = node;
                    TabTemplates.SetRenameMode();
                } else
                if (focusedNode.Level == 0 && focusedNode.Tag is FolderItem && (focusedNode.Tag as FolderItem).info.Status.HasFlag(TemplateStatus.Shared))
                {
                    // Shared root: inf is built from the focused root's tag, with its status then
                    // forced to Shared.
                    inf = new TemplateInfo(focusedNode.Tag);
                    inf.Status = TemplateStatus.Shared;

                    // connected folder
                    if (ConnectedBases != null)
                    {
                        newItem = new FolderItem(Guid.NewGuid(), newFolderName, true);
                        newItem.info = inf;
                        // The folder is added through the connected base that owns the focused
                        // root, and the same base is looked up again for the reindex below.
                        newItem = ConnectedBases.GetItem(focusedNode).Templates.AddChildFolder(newItem);

                        DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.AppendNode(focusedNode);
                        // The node becomes the first child of the shared root, and it always gets
                        // image 0 here.
                        node.TreeList.SetNodeIndex(node, 0);

                        node.SetValue(0, newItem.Name);
                        node.SetValue(1, newItem.ID);
                        node.SetValue(2, "");

                        node.ImageIndex = 0;
                        node.SelectImageIndex = node.ImageIndex;
                        node.StateImageIndex = -1;

                        this.DoEnableTreeTemplatesToolbarAndContextMenu(node);

                        newItem.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(newItem), inf);
                        SQLiteAccessor.reindexRowsBk(ConnectedBases.GetItem(focusedNode).Templates, inf);

                        node.Tag = newItem;

                        TabTemplates.FocusedNode = node;
                        TabTemplates.SetRenameMode();
                    }
                } else
                if (focusedNode.Tag is FolderItem)
                {
                    // new subnode here
                    FolderItem parentFolder = focusedNode.Tag as FolderItem;
                    // Subfolder: info and ParentId are copied from the parent folder before
                    // AddChildFolder, so the stored row links to that parent.
                    if (parentFolder != null)
                    {
                        newItem.info = parentFolder.info;
                        newItem.ParentId = parentFolder.TreeId;
                        newItem = parentFolder.Items.AddChildFolder(newItem);

                        DevExpress.XtraTreeList.Nodes.TreeListNode node = TabTemplates.AppendNode(focusedNode);
                        node.TreeList.SetNodeIndex(node, 0);
                        node.SetValue(0, newItem.Name);
                        node.SetValue(1, newItem.ID);
                        node.SetValue(2, "");

                        if (newItem.Expanded)
                            node.ImageIndex = inf.Status.HasFlag(TemplateStatus.Shared) ? 16 : 0;
                        else
                            node.ImageIndex = inf.Status.HasFlag(TemplateStatus.Shared) ? 18 : 1;

                        node.SelectImageIndex = node.ImageIndex;
                        node.StateImageIndex = -1;

                        // The row is written with parentFolder.info, so the folder goes to the
                        // same database as its parent. The reindex call uses the same info.
                        newItem.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(newItem), parentFolder.info);
                        SQLiteAccessor.reindexRowsBk(parentFolder.Items, parentFolder.info);

                        node.Tag = newItem;

                        // The parent folder is expanded so the new child is visible when it takes
                        // focus and rename mode starts.
                        TabTemplates.FocusedNode.Expanded = true;
                        TabTemplates.FocusedNode = node;


                        this.DoEnableTreeTemplatesToolbarAndContextMenu(node);

                        TabTemplates.SetRenameMode();
                    }
                }
                else
                {
                    // Focused node is a template: the new folder goes right after it, in the
                    // collection chosen from the parent node. The info matches that collection:
                    // the parent folder's own info, Shared with the base file name, or Active for
                    // the main root.
                    FolderItem parentFolder = null;
                    Templates parentItems = null;

                    if (focusedNode.ParentNode != null)
                    {
                        parentFolder = focusedNode.ParentNode.Tag as FolderItem;
                    }

                    if (parentFolder != null)
                    {
                        parentItems = parentFolder.Items;
                        inf = parentFolder.info;
                    } else
                    if (ConnectedBases.IsSharedRootNode(focusedNode.ParentNode))
                    {
                        SharedItem connObj = ConnectedBases.GetItem(focusedNode.ParentNode);
                        if (connObj != null)
                        {
                            parentItems = connObj.Templates;
                            inf = new TemplateInfo(TemplateStatus.Shared, connObj.FileName);
                        }
                    }
                    else
                    {
                        parentItems = templates;
                        inf = new TemplateInfo(TemplateStatus.Active, "");
                    }

                    // NodeIndex gives the focused node's position among its siblings, so a
                    // template at index 3 gives newpos 4, the slot just after it.
                    int newpos = CustomDXTreeList.NodeIndex(focusedNode) + 1;

                    if (parentItems != null)
                    {
                        newItem = new FolderItem(Guid.NewGuid(), newFolderName, true);
                        // ParentId -1 marks a folder with no parent folder, at either the main
                        // root or a connected base root.
                        if (parentFolder != null)
                            newItem.ParentId = parentFolder.TreeId;
                        else
                            newItem.ParentId = -1;

                        // If no collection was found, for example when GetItem returns null,
                        // nothing is inserted, yet the folder created up front is still given a
                        // node and a row below.
                        parentItems.InsertChildFolder(newpos, newItem);
                    }

                    if (newItem != null)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
                        if (parentFolder != null)
                        {
                            node = TabTemplates.AppendNode(focusedNode.ParentNode);
                            // The node is placed at newpos among the parent's children, the same
                            // slot used in the collection.
                            if (newpos != -1) node.TreeList.SetNodeIndex(node, newpos);
                        }
                        else
                        if (ConnectedBases.IsSharedRootNode(focusedNode.ParentNode))
                        {
                            SharedItem connObj = ConnectedBases.GetItem(focusedNode.ParentNode);
                            if (connObj != null)
                            {
                                node = TabTemplates.AppendNode(connObj.SharedNode);
                                inf = new TemplateInfo(TemplateStatus.Shared, connObj.FileName);
                                if (newpos != -1) node.TreeList.SetNodeIndex(node, newpos);
                            }
                        }
                        else
                        {
                            node = TabTemplates.AppendNode(null);
                            if (newpos != -1) node.TreeList.SetNodeIndex(node, newpos);
                        }

                        node.SetValue(0, newItem.Name);
                        node.SetValue(1, newItem.ID);
                        node.SetValue(2, "");

                        if (newItem.Expanded)
                            node.ImageIndex = inf.Status.HasFlag(TemplateStatus.Shared) ? 16 : 0;
                        else
                            node.ImageIndex = inf.Status.HasFlag(TemplateStatus.Shared) ? 18 : 1;

                        node.SelectImageIndex = node.ImageIndex;
                        node.StateImageIndex = -1;
                        
                        // Position is set before insertRow so that the stored row is built with
                        // the new slot.
                        newItem.Position = newpos;

                        newItem.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(newItem), inf);
                        // Reindexing is skipped when no collection was chosen.
                        if (parentItems != null) SQLiteAccessor.reindexRowsBk(parentItems, inf);

                        node.Tag = newItem;
                        TabTemplates.FocusedNode = node;

                        this.DoEnableTreeTemplatesToolbarAndContextMenu(node);

                        TabTemplates.SetRenameMode();
                    }
                }

                // Saves once per call whenever a folder creation was attempted.
                SaveAllChanges();
            }

            return newItem;
        }

        /// <summary>
        /// Asks for a new name in a message box prefilled with the current name, and passes the
        /// result to RenameFocusedNode on OK. Returns early when
        /// ConnectedBases.IsSharedRootFavoriteNode reports the focused node.
        /// </summary>
        void doRenameTemplateOrFolder()
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = this.getFocusedNode();

            if (ConnectedBases.IsSharedRootFavoriteNode(focusedNode))
                return;

            DevExpress.XtraTreeList.Nodes.TreeListNode nodeToEdit = focusedNode;

            // The focused node's tag is expected to be a BaseTemplateItem, whose current name
            // seeds the prompt.
            BaseTemplateItem itemBase = nodeToEdit.Tag as BaseTemplateItem;
            string folderName = itemBase.Name;

            // folderName is passed by ref and holds the edited text when the box closes.
            if (MessageBoxForm.Show(this, ObroVik.AddIns.olTemplatePhrases.Localization.ui.textEditFolderName, ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel, ref folderName) == DialogResult.OK)
            {
                RenameFocusedNode(folderName);
            }

            if (!this.isStandalone)
                this.Focus();
        }

        /// <summary>
        /// Renames the item on the focused node and copies the name and timestamp to the nodes with
        /// the same ID in the templates and favorites tabs, committing each with its own info. Null
        /// or empty names are ignored.
        /// </summary>
        internal void RenameFocusedNode(string folderName)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode nodeToEdit = this.getFocusedNode();

            if (!string.IsNullOrEmpty(folderName))
            {
                // The ID is captured once so both tabs can be searched for the same item.
                Guid baseId = (nodeToEdit.Tag as BaseTemplateItem).ID;

                (nodeToEdit.Tag as BaseTemplateItem).Name = folderName;
                (nodeToEdit.Tag as BaseTemplateItem).Modified = DateTime.Now;

                // The favorites tab commits only templates, while the templates tab commits both
                // templates and folders. Storage changes only through these lookups, so an item
                // found in neither tab is renamed in memory alone.
                nodeToEdit.SetValue(0, folderName);

                // find both trees nodes and change them
                {
                    // found can be nodeToEdit itself when the focused node lives in the templates
                    // tab; the name is then simply set again.
                    DevExpress.XtraTreeList.Nodes.TreeListNode found = TabTemplates.FindNodeByID(baseId);
                    if (found != null)
                    {
                        found.SetValue(0, folderName);
                        (found.Tag as BaseTemplateItem).Name = folderName;
                        (found.Tag as BaseTemplateItem).Modified = (nodeToEdit.Tag as BaseTemplateItem).Modified;

                        if (found.Tag is TemplateItem)
                        {
                            (found.Tag as TemplateItem).commitChanges((found.Tag as BaseTemplateItem).info);
                        }
                        if (found.Tag is FolderItem)
                        {
                            (found.Tag as FolderItem).commitChanges((found.Tag as BaseTemplateItem).info);
                        }
                    }

                    // The same item may appear as a separate node in favorites, whose tag receives
                    // the same name and Modified value.
                    found = TabFavorites.FindNodeByID(baseId);
                    if (found != null)
                    {
                        found.SetValue(0, folderName);
                        (found.Tag as BaseTemplateItem).Name = folderName;
                        (found.Tag as BaseTemplateItem).Modified = (nodeToEdit.Tag as BaseTemplateItem).Modified;
                        if (found.Tag is TemplateItem)
                        {
                            (found.Tag as TemplateItem).commitChanges((found.Tag as BaseTemplateItem).info);
                        }
                    }
                }

                // The focus handler is called directly so the same work done on a user focus
                // change runs for the renamed node, before all changes are saved.
                CommonTree_FocusedNodeChanged(null, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, nodeToEdit));
                SaveAllChanges();
            }
        }


        /// <summary>
        /// Opens the template dialog for the focused template; a folder on the focused node is not
        /// edited here. On OK it clears clashing shortcuts, updates the node's columns and writes
        /// the item through saveTemplateItem. The search is then rerun with the current text so the
        /// results reflect the edit.
        /// </summary>
        private void doEditTemplateOrFolder()
        {
            // Same IsReadFile check as in DoNewTemplate: the form is shown and disposed, and the
            // command then continues.
            if (IsReadFile == 16) { using (ObroVik.AddIns.Common.AdxThreadInfo info = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties())) { info.ShowTrialForm(); } }
            if (!buttonEdit.Enabled) return;

            DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = this.getFocusedNode();
            if (focusedNode == null)
                return;

            // Reset before the dialog so the search below reruns only after an edit was confirmed.
            isContentChanged = false;

            if ((focusedNode.Tag is TemplateItem))
            {
                TemplateItem item = focusedNode.Tag as TemplateItem;
                // The existing item is passed in, and after OK its fields are read straight from
                // item, so the dialog works on that object.
                FormAddTemplateRibbon dlgEdit = new FormAddTemplateRibbon(item, string.Empty, string.Empty);
                
                dlgEdit.ShowInTaskbar = (ParentForm == null || ParentForm is ObroVik.OL.ADXOlForm);
                
                if (dlgEdit.ShowDialogEx() == DialogResult.OK)
                {
                    isContentChanged = true;

                    // need this thing to avoid small and big case shortcuts
                    replaceShortCut(item);

                    item.Modified = DateTime.Now;
                    focusedNode.SetValue(0, item.Name);
                    focusedNode.SetValue(2, item.ShortCut);
                    focusedNode.StateImageIndex = item.ShortCutIndex;

                    saveTemplateItem(item);
                }

                if (dlgEdit != null)
                {
                    dlgEdit.Dispose();
                    dlgEdit = null;
                }
            }

            if (isContentChanged)
                this.DoSearch(panelSearch.TextToSearch);
        }

        /// <summary>
        /// Copies tItem's edited fields into the tagged items of its nodes in the templates and
        /// favorites tabs and commits each one, inserting an RTF row when the node's item has none.
        /// With rebuildRecent true, the recent tab is reloaded from the database if it holds the
        /// item, and all changes are saved; with false, both steps are skipped.
        /// </summary>
        void saveTemplateItem(TemplateItem tItem, bool rebuildRecent = true)
        {
            Guid tplId = tItem.ID;
            // One timestamp is taken here and copied to every tab's item so their Modified values
            // match.
            tItem.Modified = DateTime.Now;
            DevExpress.XtraTreeList.Nodes.TreeListNode nodeT = TabTemplates.FindNodeByID(tplId);
            if (nodeT != null)
            {
                nodeT.SetValue(0, tItem.Name);
                nodeT.StateImageIndex = tItem.ShortCutIndex;
                (nodeT.Tag as TemplateItem).Name = tItem.Name;
                (nodeT.Tag as TemplateItem).Text = tItem.Text;
                (nodeT.Tag as TemplateItem)._rtfText = tItem._rtfText;

                // A new RTF row is written when the item has RtfId -1 or the stored RTF for its id
                // reads back empty; otherwise tItem keeps its current RtfId, which is then copied
                // to the node's item.
                if ((nodeT.Tag as TemplateItem).RtfId == -1 || string.IsNullOrEmpty(SQLiteAccessor.getRtfTemplate((nodeT.Tag as TemplateItem).RtfId, tItem.info)))
                    tItem.RtfId = SQLiteAccessor.insertRtf(tItem._rtfText, tItem.info);

                (nodeT.Tag as TemplateItem).RtfId = tItem.RtfId;
                (nodeT.Tag as TemplateItem).Modified = tItem.Modified;
                (nodeT.Tag as TemplateItem).ShortCutIndex = tItem.ShortCutIndex;

                (nodeT.Tag as TemplateItem).commitChanges((nodeT.Tag as TemplateItem).info);
            }

            nodeT = TabFavorites.FindNodeByID(tplId);
            if (nodeT != null)
            {
                nodeT.SetValue(0, tItem.Name);
                nodeT.StateImageIndex = tItem.ShortCutIndex;
                (nodeT.Tag as TemplateItem).Name = tItem.Name;
                (nodeT.Tag as TemplateItem).Text = tItem.Text;
                (nodeT.Tag as TemplateItem).RtfText = tItem._rtfText;

                // The favorites copy checks only for RtfId -1 before inserting, and the commit
                // below uses Favorite status instead of the item's own info.
                if ((nodeT.Tag as TemplateItem).RtfId == -1)
                    tItem.RtfId = SQLiteAccessor.insertRtf(tItem._rtfText, tItem.info);

                (nodeT.Tag as TemplateItem).RtfId = tItem.RtfId;
                (nodeT.Tag as TemplateItem).Modified = tItem.Modified;
                (nodeT.Tag as TemplateItem).ShortCutIndex = tItem.ShortCutIndex;

                (nodeT.Tag as TemplateItem).commitChanges(new TemplateInfo(TemplateStatus.Favorite));
            }

            if (rebuildRecent)
            {
                // The recent tab is rebuilt from the database rather than patched, and only when
                // the item appears in it; the list is sorted by the SortRecentBy setting before
                // the tree is built.
                nodeT = TabRecent.FindNodeByID(tplId);
                if (nodeT != null)
                {
                    recent.Clear();
                    recent.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Recent));
                    recent.SortBy(Settings.SortRecentBy);
                    TabRecent.BuildTree(recent);
                }

                SaveAllChanges();
            }
        }

        /// <summary>
        /// Removes every tree node carrying the item's ID from the templates, recent and favorites
        /// tabs; this method makes no SQLiteAccessor call itself. A tag that is neither FolderItem
        /// nor TemplateItem leaves the ID as Guid.Empty for the lookups.
        /// </summary>
        internal void DeleteTreeNodeAndItem(DevExpress.XtraTreeList.Nodes.TreeListNode nodeToDelete)
        {
            Guid id = Guid.Empty;
            if (nodeToDelete.Tag is FolderItem)
                id = (nodeToDelete.Tag as FolderItem).ID;
            if (nodeToDelete.Tag is TemplateItem)
                id = (nodeToDelete.Tag as TemplateItem).ID;

            // Each tab is searched by ID instead of using nodeToDelete directly, because one item
            // can appear as separate nodes in several tabs.
            DevExpress.XtraTreeList.Nodes.TreeListNode nodeT = TabTemplates.FindNodeByID(id);
            if (nodeT != null)
            {
                TabTemplates.DeleteNode(nodeT);
            }

            nodeT = TabRecent.FindNodeByID(id);
            if (nodeT != null)
            {
                TabRecent.DeleteNode(nodeT);
            }

            nodeT = TabFavorites.FindNodeByID(id);
            if (nodeT != null)
            {
                TabFavorites.DeleteNode(nodeT);
            }
        }

    }
}
