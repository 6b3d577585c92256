/*
 * Handles drag-and-drop inside the templates and favorites tree lists, plus the control's load,
 * Enter-key, search-tab layout and favorites popup-menu handlers. During a drag over the favorites
 * tree, treeFavorites_DragOver works out whether the pointer is in the upper, middle or lower band
 * of the hovered row and stores the answer in the shared _dropAs field. It also uses reflection to
 * redraw the DevExpress drop arrow to match. The DragDrop handlers act only when _dropAs holds a
 * position. Each moves the focused tree node, removes its backing item from its old Templates
 * collection, inserts it into the destination collection at the matching index, persists it
 * through SQLiteAccessor and renumbers the siblings. Every drop handler that acts resets _dropAs
 * to Unknown, so each drop needs a fresh drag-over decision.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using TP15;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Parser;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Utils.Drawing;
using DevExpress.Office.Utils;
using System.Data.OleDb;
using System.Data;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Data.SQLite;
using DevExpress.XtraBars;
using ObroVik.OL;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Utils.Paint;

namespace olTemplatePhrases {
    public partial class ucMainForm : System.Windows.Forms.UserControl {

        #region Treelist Events
        /// <summary>
        /// Moves the focused templates-tree node to the place chosen in _dropAs, relative to the
        /// node under the pointer, and moves its item to match. The item ends up with the status of
        /// the drop target. If that differs from its own, it is deleted under its old status and
        /// inserted as a new SQLite row. Otherwise it is removed and re-added in memory and
        /// committed in place. In both cases the destination collection is reindexed afterwards.
        /// </summary>
        private void treeTemplates_DragDrop(object sender, DragEventArgs e) {
            // The effect is cleared before any work is done, so every path out of this handler
            // reports None.
            e.Effect = DragDropEffects.None;
            // Unknown means no drop position was chosen during drag-over, so nothing moves.
            if (_dropAs != DropAs.Unknown) {
                TreeList dsttree = (sender as TreeList);
                // The event gives screen coordinates, so they are converted to tree-client
                // coordinates before hit-testing. A null node means the release was over empty
                // space and nothing happens.
                TreeListNode toNode = dsttree.CalcHitInfo(dsttree.PointToClient(new Point(e.X, e.Y))).Node;
                TreeListNode to_srcNode = null;
                if (toNode != null) {
                    // The dragged node is taken to be the tree's focused node.
                    TreeListNode node = dsttree.FocusedNode;
                    if (node != null) {
                        // The names are crossed: srcstatus is the status of the target node, and
                        // dststatus is the status of the dragged item. The item takes on srcstatus
                        // further down.
                        TemplateStatus srcstatus =  new RawTemplateItem(toNode.Tag)._status;
                        object tag = node.Tag;
                        TemplateStatus dststatus = new RawTemplateItem(tag)._status;

                        Templates dsttemplates = null;
                        long dstParent = -1;
                        
                        // Both indices are read before any node moves. The Above branch uses them
                        // as they stand.
                        int srcIndex = NodeIndex(node);
                        int tarIndex = NodeIndex(toNode);
                        
                        // When the move changes the item's status, the node's selected-image index
                        // is cleared.
                        if (dststatus != srcstatus) {
                            node.SelectImageIndex = -1;
                        }
                        switch (_dropAs) {
                            // Above, across parents: the node joins the target's parent at the
                            // target's index, which pushes the target down one place. Above, same
                            // parent: if the node sat after the target, the target's index puts it
                            // just before the target. If it sat before, removing it shifts the
                            // target up one, so index minus 1 is used. Example: src 1, tar 4 gives
                            // SetNodeIndex 3, just ahead of the target.
                            case DropAs.Above:
                                if (node.ParentNode != toNode.ParentNode)
                                {
                                    dsttree.MoveNode(node, toNode.ParentNode, true);
                                    dsttree.SetNodeIndex(node, tarIndex);
                                }
                                else
                                {
                                    if (srcIndex > tarIndex)
                                        dsttree.SetNodeIndex(node, tarIndex);
                                    else
                                    {
                                        // The result is below 0 only when tarIndex is 0. With
                                        // srcIndex <= tarIndex, that means the node was dropped
                                        // onto itself at the first position.
                                        if ((tarIndex -= 1) < 0)
                                            tarIndex = 0;
                                        dsttree.SetNodeIndex(node, tarIndex);
                                    }
                                }

                                // to_srcNode names the tree node whose folder will receive the
                                // item. It stays null for a root-level target, which later selects
                                // the top-level collection.
                                if (toNode.ParentNode != null)
                                    to_srcNode = toNode.ParentNode;

                                break;
                            // Child: the node becomes the first child of the target, and the
                            // target itself is the receiving folder node.
                            case DropAs.Child:
                                dsttree.MoveNode(node, toNode, true);
                                tarIndex = 0;
                                dsttree.SetNodeIndex(node, tarIndex);
                                
                                dsttemplates = null;
                                dstParent = -1;

                                to_srcNode = toNode;
                                break;
                            // Below: nothing has moved yet, so the indices read again here equal
                            // those taken earlier. Across parents, the node goes one past the
                            // target's index. Same parent, if the node sat after the target, +1
                            // puts it right after. If it sat before, removal shifts the target up
                            // one, so the unchanged index already lands just after it. Example:
                            // src 1, tar 4 gives index 4, directly below the target.
                            case DropAs.Below:
                                srcIndex = NodeIndex(node);
                                tarIndex = NodeIndex(toNode);
                                if (node.ParentNode != toNode.ParentNode)
                                {
                                    dsttree.MoveNode(node, toNode.ParentNode, true);
                                    tarIndex += 1;
                                    dsttree.SetNodeIndex(node, tarIndex);
                                }
                                else
                                {
                                    if (srcIndex > tarIndex)
                                    {
                                        tarIndex += 1;
                                        dsttree.SetNodeIndex(node, tarIndex);
                                    }
                                    else
                                        dsttree.SetNodeIndex(node, tarIndex);
                                }

                                dsttemplates = null;
                                dstParent = -1;

                                if (toNode.ParentNode != null)
                                    to_srcNode = toNode.ParentNode;
                                break;
                        }

                        // The ID column value is turned into text and parsed as a Guid. Text not
                        // in Guid format throws here.
                        Guid id = new Guid(node.GetValue("ID").ToString());

                        // The item is removed from the collection that matches its own status:
                        // shared items from shared, all others from templates.
                        if (new RawTemplateItem(tag)._status == TemplateStatus.Shared)
                        {
                            // On a status change, the delete uses the old status and the item's
                            // entry in the favorites tree is removed. If that leaves the shared
                            // favorites group empty, the group node is removed as well.
                            if (dststatus != srcstatus)
                            {
                                shared.DeleteItem(id, dststatus, false);

                                TreeListNode delnode = treeFavorites.FindNodeByFieldValue("ID", id);
                                treeFavorites.DeleteNode(delnode);

                                if (sharedFavoritesNode.Nodes.Count == 0)
                                    treeFavorites.DeleteNode(sharedFavoritesNode);
                            }
                            else
                            {
                                // If the status is unchanged, the delete passes
                                // TemplateStatus.Virtual instead of the item's status. This is the
                                // same form used for plain repositioning in the favorites drop.
                                shared.DeleteItem(id, TemplateStatus.Virtual, false);
                            }
                        }
                        else
                        {
                            // Same two cases as above for items that are not shared. No group node
                            // is removed here.
                            if (dststatus != srcstatus)
                            {
                                templates.DeleteItem(id, dststatus, false);

                                TreeListNode delnode = treeFavorites.FindNodeByFieldValue("ID", id);
                                treeFavorites.DeleteNode(delnode);
                            }
                            else
                            {
                                templates.DeleteItem(id, TemplateStatus.Virtual, false);
                            }
                        }

                        // This picks the destination collection. With a root-level target, the
                        // top-level collection matching the target's status is used. A parent node
                        // with a null Tag maps to shared. A folder parent is looked up again by ID
                        // in the collection for the target's status, and its Items and TreeId
                        // become the destination and the new ParentId.
                        if (to_srcNode == null) {
                            if (srcstatus == TemplateStatus.Shared)
                                dsttemplates = shared;
                            else
                                dsttemplates = templates;
                        }
                        else {
                            if (to_srcNode.Tag == null)
                                dsttemplates = shared;
                            else if (to_srcNode.Tag is FolderItem)
                            {
                                FolderItem folderItem = null;
                                // The Active case and the default case do the same thing, so any
                                // status other than Shared searches templates.
                                switch (srcstatus)
                                {
                                    case TemplateStatus.Active:
                                        folderItem = (FolderItem)templates.LookForItem((to_srcNode.Tag as FolderItem).ID);
                                        break;
                                    case TemplateStatus.Shared:
                                        folderItem = (FolderItem)shared.LookForItem((to_srcNode.Tag as FolderItem).ID);
                                        break;
                                    default:
                                        folderItem = (FolderItem)templates.LookForItem((to_srcNode.Tag as FolderItem).ID);
                                        break;
                                }
                                if (folderItem != null)
                                {
                                    dsttemplates = folderItem.Items;
                                    dstParent = folderItem.TreeId;
                                }
                            }
                        }

                        // dstParent stays -1 for root-level destinations. On a status change, the
                        // folder gets a new row from insertFolder under the target status, and the
                        // id that comes back becomes its TreeId. Otherwise commitChanges stores
                        // the new parent.
                        if (tag is FolderItem)
                        {
                            dsttemplates.InsertChildFolder(tarIndex, tag as FolderItem);

                            (tag as FolderItem).ParentId = dstParent;
                            if (dststatus != srcstatus)
                            {
                                (tag as FolderItem).TreeId = SQLiteAccessor.insertFolder(tag as FolderItem, srcstatus);
                                (tag as FolderItem)._status = srcstatus;
                            }
                            else
                                (tag as FolderItem).commitChanges(srcstatus);
                        }
                        else
                        {
                            // For a template whose status changes, ImageIndex2 is reset. The RTF
                            // text is inserted first, so RtfId is assigned before the row is built
                            // from the tag and inserted with insertRow. When the status is
                            // unchanged, RtfText is copied into _rtfText before commitChanges.
                            dsttemplates.InsertChildTemplate(tarIndex, tag as TemplateItem);

                            (tag as TemplateItem).ParentId = dstParent;
                            if (dststatus != srcstatus)
                            {
                                (tag as TemplateItem).ImageIndex2 = -1;
                                (tag as TemplateItem).RtfId = SQLiteAccessor.insertRtf((tag as TemplateItem).RtfText, srcstatus);
                                (tag as TemplateItem).TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(tag), srcstatus);
                                (tag as TemplateItem)._status = srcstatus;
                            }
                            else
                            {
                                (tag as TemplateItem)._rtfText = (tag as TemplateItem).RtfText;
                                (tag as TemplateItem).commitChanges(srcstatus);
                            }
                        }
                        // Sibling order in the destination is renumbered under the target status
                        // after the insert, so stored positions follow the new index.
                        SQLiteAccessor.reindexRowsBk(dsttemplates, srcstatus);
                        // The same item object is attached again to the focused node once the
                        // collections are updated.
                        dsttree.FocusedNode.Tag = tag;
                    }
                }
                // Cleared so a later drop without a fresh drag-over decision does nothing.
                _dropAs = DropAs.Unknown;
            }
        }
        #endregion

        #region Favorites Tab
        /// <summary>
        /// Decides where a drop on the favorites tree would land and shows it with the tree's drag
        /// arrow. node0 is the focused (dragged) node and node1 the hovered node. The handler only
        /// ever lowers e.Effect to None; otherwise the effect keeps the value the event came with.
        /// When the pointer is not over a node it returns early, leaving _dropAs and the arrow as
        /// they were.
        /// </summary>
        private void treeFavorites_DragOver(object sender, DragEventArgs e) {
            TreeList dsttree = (sender as TreeList);
            TreeListNode node0 = dsttree.FocusedNode;
            TreeListHitInfo hi = dsttree.CalcHitInfo(dsttree.PointToClient(new Point(e.X, e.Y)));
            if (hi == null || hi.Node == null)
                return;
            TreeListNode node1 = hi.Node;
            
            // Items of different status cannot be dropped on each other. A template may go inside
            // only a folder. A folder may never become a child, and it is refused over any
            // template below root level (Level > 0), so folders stay among top-level entries.
            _childAllowed = true;
            if (new RawTemplateItem(node0.Tag)._status != new RawTemplateItem(node1.Tag)._status) { e.Effect = DragDropEffects.None; }
            if (node0.Tag is TemplateItem) { _childAllowed = node1.Tag is FolderItem; }
            else if (node0.Tag is FolderItem) {
                _childAllowed = false;
                if (node1.Tag is TemplateItem && node1.Level > 0) {
                    e.Effect = DragDropEffects.None;
                }
            }
            int imageIndex = -1;
            _dropAs = DropAs.Unknown;
            if (e.Effect != DragDropEffects.None) {
                Rectangle rect = ((DevExpress.Utils.Drawing.GraphicsInfoArgs)dsttree.ViewInfo.RowsInfo[node1]).Bounds;
                // With child drops allowed, the row splits into thirds: top band Above, bottom
                // band Below, middle Child. Without them it splits into halves, leaving no middle
                // band. Example: height 18 with child allowed gives delta 6, so y ≤ top+6 is Above
                // and y ≥ top+12 is Below. Without child, delta 9 sends the midpoint to Above,
                // since that check runs first. With odd height 17, delta 8 leaves no whole-pixel
                // Child zone between top+8 and top+9.
                int delta = _childAllowed ? rect.Height / 3 : rect.Height / 2;
                Point P = hi.MousePoint;
                
                if (P.Y <= rect.Top + delta)
                {
                    // The arrow image indexes are 0 for above, 1 for child and 2 for below. The
                    // value -1 is kept when the drop is refused.
                    imageIndex = 0;
                    _dropAs = DropAs.Above;
                }
                else
                {
                    if (hi.MousePoint.Y >= rect.Bottom - delta)
                    {
                        imageIndex = 2;
                        _dropAs = DropAs.Below;
                    }
                    else
                    {
                        imageIndex = 1;
                        _dropAs = DropAs.Child;
                    }
                }
            }

            // The tree's view info keeps the drag indicator in a non-public field. Its imageIndex
            // is written through reflection, and the non-public InvalidateDragArrow is invoked so
            // the arrow repaints with the chosen band. This depends on the exact names dragInfo,
            // imageIndex and InvalidateDragArrow.
            Type viewInfoType = dsttree.ViewInfo.GetType();
            FieldInfo fi = viewInfoType.GetField("dragInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            object dragInfo = fi.GetValue(dsttree.ViewInfo);
            if (dragInfo != null) {
                DragScrollInfo dragScrollInfo = dragInfo as DragScrollInfo;
                if (dragScrollInfo != null) {
                    FieldInfo field = dragScrollInfo.GetType().GetField("imageIndex", BindingFlags.NonPublic | BindingFlags.Instance);
                    field.SetValue(dragScrollInfo, imageIndex);

                    Type treetype = dsttree.GetType();
                    MethodInfo method = treetype.GetMethod("InvalidateDragArrow", BindingFlags.NonPublic | BindingFlags.Instance);
                    method.Invoke(dsttree, new object[0]);
                }
            }
        }

        /// <summary>
        /// Carries out the move chosen by treeFavorites_DragOver within the favorites tree. Items
        /// keep their own status, so each is committed in place instead of reinserted. Outside
        /// standalone mode all changes are saved afterwards.
        /// </summary>
        private void treeFavorites_DragDrop(object sender, DragEventArgs e) {
            e.Effect = DragDropEffects.None;
            if (_dropAs != DropAs.Unknown) {
                TreeList dsttree = (sender as TreeList);
                TreeListNode toNode = dsttree.CalcHitInfo(dsttree.PointToClient(new Point(e.X, e.Y))).Node;
                if (toNode != null) {
                    TreeListNode node = dsttree.FocusedNode;
                    if (node != null) {
                        int srcIndex, dstIndex;
                        Guid id;
                        object tag;
                        switch (_dropAs) {
                            case DropAs.Above:
                                NodeParentNodes(node);
                                // The index adjustment is the same as in the Above case of
                                // treeTemplates_DragDrop.
                                srcIndex = NodeIndex(node);
                                dstIndex = NodeIndex(toNode);
                                if (node.ParentNode != toNode.ParentNode)
                                {
                                    dsttree.MoveNode(node, toNode.ParentNode, true);
                                    dsttree.SetNodeIndex(node, dstIndex);
                                }
                                else
                                {
                                    if (srcIndex > dstIndex)
                                        dsttree.SetNodeIndex(node, dstIndex);
                                    else
                                    {
                                        if ((dstIndex -= 1) < 0)
                                            dstIndex = 0;
                                        dsttree.SetNodeIndex(node, dstIndex);
                                    }
                                }
                                
                                id = new Guid(node.GetValue("ID").ToString());
                                tag = node.Tag;
                                // Removal tries favorites first, and sharedFavorites only if that
                                // returns false. If neither holds the id, the tree node has moved
                                // but no collection or stored row changes.
                                if (favorites.DeleteItem(id, TemplateStatus.Virtual, false) || sharedFavorites.DeleteItem(id, TemplateStatus.Virtual, false)) {
                                    Templates templates = null;
                                    long parentId = -1;
                                    // A root-level target, or one directly under the shared
                                    // favorites group, maps to the top-level collection. The
                                    // item's Shared flag picks which one, tested with HasFlag so
                                    // combined statuses count as shared. A folder parent is looked
                                    // up again in the matching collection, and its TreeId becomes
                                    // the new ParentId.
                                    if (toNode.ParentNode == null || toNode.ParentNode == sharedFavoritesNode)
                                    {
                                        if (Consts.HasFlag(new RawTemplateItem(tag)._status, TemplateStatus.Shared))
                                            templates = sharedFavorites;
                                        else
                                            templates = favorites;
                                    }
                                    else if (toNode.ParentNode.Tag is FolderItem)
                                    {
                                        FolderItem folderItem = null;
                                        if (Consts.HasFlag(new RawTemplateItem(tag)._status, TemplateStatus.Shared))
                                            folderItem = (FolderItem)sharedFavorites.LookForItem((toNode.ParentNode.Tag as FolderItem).ID);
                                        else
                                            folderItem = (FolderItem)favorites.LookForItem((toNode.ParentNode.Tag as FolderItem).ID);

                                        if (folderItem != null)
                                        {
                                            templates = folderItem.Items;
                                            parentId = folderItem.TreeId;
                                        }
                                    }

                                    // The item is inserted at dstIndex and committed under its own
                                    // unchanged status. Templates first copy RtfText into
                                    // _rtfText, as in the templates drop.
                                    if (tag is FolderItem)
                                    {
                                        templates.InsertChildFolder(dstIndex, tag as FolderItem);
                                        (tag as FolderItem).ParentId = parentId;
                                        (tag as FolderItem).commitChanges(new RawTemplateItem(tag)._status);
                                    }
                                    else
                                    {
                                        templates.InsertChildTemplate(dstIndex, tag as TemplateItem);
                                        (tag as TemplateItem).ParentId = parentId;
                                        (tag as TemplateItem)._rtfText = (tag as TemplateItem).RtfText;
                                        (tag as TemplateItem).commitChanges(new RawTemplateItem(tag)._status);
                                    }
                                    // Renumbers the destination siblings so stored order matches
                                    // the new index.
                                    SQLiteAccessor.reindexRowsBk(templates, new RawTemplateItem(tag)._status);
                                }
                                break;
                            // Child: the tree node always moves under the target. The collections
                            // change only when the target is a folder. The item is then appended
                            // to the end of that folder's Items with AddChild*, using the target's
                            // FolderItem directly instead of looking it up again.
                            case DropAs.Child:
                                dsttree.MoveNode(node, toNode, true);
                                id = new Guid(node.GetValue("ID").ToString());
                                tag = node.Tag;
                                if (toNode.Tag is FolderItem)
                                {
                                    if (favorites.DeleteItem(id, TemplateStatus.Virtual, false) || sharedFavorites.DeleteItem(id, TemplateStatus.Virtual, false))
                                    {
                                        if (tag is FolderItem)
                                        {
                                            (toNode.Tag as FolderItem).Items.AddChildFolder(tag as FolderItem);
                                            (tag as FolderItem).ParentId = (toNode.Tag as FolderItem).TreeId;
                                            (tag as FolderItem).commitChanges(new RawTemplateItem(tag)._status);
                                        }
                                        else
                                        {
                                            (toNode.Tag as FolderItem).Items.AddChildTemplate(tag as TemplateItem);
                                            (tag as TemplateItem).ParentId = (toNode.Tag as FolderItem).TreeId;
                                            (tag as TemplateItem)._rtfText = (tag as TemplateItem).RtfText;
                                            (tag as TemplateItem).commitChanges(new RawTemplateItem(tag)._status);
                                        }
                                        // Renumbers the receiving folder's items under the moved
                                        // item's status.
                                        SQLiteAccessor.reindexRowsBk((toNode.Tag as FolderItem).Items, new RawTemplateItem(tag)._status);
                                    }
                                }
                                break;
                            case DropAs.Below:
                                NodeParentNodes(node);
                                srcIndex = NodeIndex(node);
                                dstIndex = NodeIndex(toNode);
                                // The Below adjustment is the same as in treeTemplates_DragDrop:
                                // one past the target when parents differ or the node came from
                                // after it, and the target's own index when it came from before.
                                if (node.ParentNode != toNode.ParentNode)
                                {
                                    dsttree.MoveNode(node, toNode.ParentNode, true);
                                    dstIndex += 1;
                                    dsttree.SetNodeIndex(node, dstIndex);
                                }
                                else
                                {
                                    if (srcIndex > dstIndex)
                                    {
                                        dstIndex += 1;
                                        dsttree.SetNodeIndex(node, dstIndex);
                                    }
                                    else
                                        dsttree.SetNodeIndex(node, dstIndex);
                                }
                                
                                id = new Guid(node.GetValue("ID").ToString());
                                tag = node.Tag;

                                // Removal and destination lookup follow the same rules as the
                                // Above case.
                                if (favorites.DeleteItem(id, TemplateStatus.Virtual, false) || sharedFavorites.DeleteItem(id, TemplateStatus.Virtual, false))
                                {
                                    Templates templates = null;
                                    long parentId = -1;
                                    if (toNode.ParentNode == null || toNode.ParentNode == sharedFavoritesNode)
                                    {
                                        if (Consts.HasFlag(new RawTemplateItem(tag)._status, TemplateStatus.Shared))
                                            templates = sharedFavorites;
                                        else
                                            templates = favorites;
                                    }
                                    else if (toNode.ParentNode.Tag is FolderItem)
                                    {
                                        FolderItem folderItem = null;
                                        if (Consts.HasFlag(new RawTemplateItem(tag)._status, TemplateStatus.Shared))
                                            folderItem = (FolderItem)sharedFavorites.LookForItem((toNode.ParentNode.Tag as FolderItem).ID);
                                        else
                                            folderItem = (FolderItem)favorites.LookForItem((toNode.ParentNode.Tag as FolderItem).ID);

                                        if (folderItem != null)
                                        {
                                            templates = folderItem.Items;
                                            parentId = folderItem.TreeId;
                                        }
                                    }

                                    if (tag is FolderItem)
                                    {
                                        templates.InsertChildFolder(dstIndex, tag as FolderItem);
                                        (tag as FolderItem).ParentId = parentId;
                                        (tag as FolderItem).commitChanges(new RawTemplateItem(tag)._status);
                                    }
                                    else
                                    {
                                        templates.InsertChildTemplate(dstIndex, tag as TemplateItem);
                                        (tag as TemplateItem).ParentId = parentId;
                                        (tag as TemplateItem)._rtfText = (tag as TemplateItem).RtfText;
                                        (tag as TemplateItem).commitChanges(new RawTemplateItem(tag)._status);
                                    }
                                    SQLiteAccessor.reindexRowsBk(templates, new RawTemplateItem(tag)._status);
                                }
                                break;
                        }
                        // In standalone mode the automatic save is skipped. A folder move also
                        // rebuilds the favorites popup menu, while a template move leaves it as it
                        // is.
                        if (!isStandalone)
                            SaveAllChanges(false);

                        if (node.Tag != null && node.Tag is FolderItem)
                            BuildFavoritesPopupMenu();
                    }
                }
                _dropAs = DropAs.Unknown;
            }
        }
        #endregion

        #region  Keystroke events
        /// <summary>
        /// Enter is delivered as a carriage return. It opens the focused template the same way a
        /// double-click does, passing treeTemplates as sender and no event args.
        /// </summary>
        private void treeTemplates_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                CommonTree_DoubleClick(treeTemplates, null);
            }
        }        
        #endregion

        /// <summary>
        /// The XML data is loaded first. The toolbar and context menu are then enabled for the
        /// focused node of the tree on the selected tab. Only the search tab (index 1) also starts
        /// the search timer, and any index outside 0 to 3 skips this step.
        /// </summary>
        private void ucMainForm_Load(object sender, EventArgs e)
        {
            LoadXMLData();
            switch (mainTabControl.SelectedTabPageIndex)
            {
                case 0:
                    DoEnableTreeTemplatesToolbarAndContextMenu(treeTemplates.FocusedNode);
                    break;
                case 1:
                    timerSearch.Start();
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

        /// <summary>
        /// Left empty; layout of the search tab is handled by tabSearch_SizeChanged.
        /// </summary>
        private void ucMainForm_SizeChanged(object sender, EventArgs e) {
 
        }

        #region tabSearch events
        /// <summary>
        /// The combo spans the tab width minus the padding on both sides. The tree starts at the
        /// combo's bottom edge and fills the remaining height down to the bottom padding. Example:
        /// a 300x200 client area, padding 4 and combo bottom 28 put the tree at (4, 28) with size
        /// 292x168.
        /// </summary>
        private void InitSearchControlsLocation()
        {
            comboBoxSearch.Location = new Point(defaultControlPadding, comboBoxSearch.Top);
            comboBoxSearch.Size = new Size(tabSearch.ClientRectangle.Width - defaultControlPadding * 2, comboBoxSearch.Height);
            treeSearch.Location = new Point(defaultControlPadding, comboBoxSearch.Bottom);
            treeSearch.Size = new Size(tabSearch.ClientRectangle.Width - defaultControlPadding * 2, tabSearch.ClientRectangle.Height - comboBoxSearch.Bottom - defaultControlPadding);
        }

        #endregion tabSearch events

        private void tabSearch_SizeChanged(object sender, EventArgs e)
        {
            InitSearchControlsLocation();
        }

        /// <summary>
        /// Rebuilds the menu from scratch each time it opens. With no focused node it opens empty.
        /// Otherwise it lists the folders that sit directly in the collection matching the focused
        /// item's status; nested folders are not listed. The status test uses exact equality with
        /// Shared, unlike the HasFlag checks in the favorites drop.
        /// </summary>
        private void popupMenuFavorites_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e) {
            popupMenuFavorites.ItemLinks.Clear();
            popupMenuFavorites.LinksPersistInfo.Clear();
            if( focusedNode == null )
                return;

            FolderItem folderItem = null;
            BarButtonItem newBarItem = null;
            if (new RawTemplateItem(focusedNode.Tag)._status == TemplateStatus.Shared)
            {
                for (int i = 0; i < sharedFavorites.Count; i++)
                {
                    if (sharedFavorites[i] is FolderItem)
                    {
                        folderItem = (sharedFavorites[i] as FolderItem);
                        newBarItem = new BarButtonItem();
                        newBarItem.Caption = folderItem.Name;
                        // The button's Tag carries the folder, so the shared click handler knows
                        // which folder was chosen.
                        newBarItem.Tag = folderItem;
                        newBarItem.ItemClick += new ItemClickEventHandler(CommonAddToFavoriteFolder_Click);
                        popupMenuFavorites.InsertItem(null, newBarItem);
                    }
                }
            }
            else
            {
                for (int i = 0; i < favorites.Count; i++)
                {
                    if (favorites[i] is FolderItem)
                    {
                        folderItem = (favorites[i] as FolderItem);
                        newBarItem = new BarButtonItem();
                        newBarItem.Caption = folderItem.Name;
                        newBarItem.Tag = folderItem;
                        newBarItem.ItemClick += new ItemClickEventHandler(CommonAddToFavoriteFolder_Click);
                        popupMenuFavorites.InsertItem(null, newBarItem);
                    }
                }
            }

            // The "New folder" entry is added after the folder list. BeginGroup draws a separator
            // above it when its link is created.
            newBarItem = new BarButtonItem();
            newBarItem.Caption = "New folder";
            newBarItem.Glyph = ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Create_folder;
            newBarItem.Hint = "Create a new Favorites folder";
            newBarItem.Name = "popupFavoritesAddFolder";
            newBarItem.ItemClick += new ItemClickEventHandler(CommonNewFavoriteFolderClick);
            DevExpress.XtraBars.BarItemLink newLink = popupMenuFavorites.AddItem(newBarItem);
            if (newLink != null)
                newLink.BeginGroup = true;
        }
    }
}
