/*
 * Shows phrase templates in a DevExpress tree, in a user control that an owner form drives, and
 * adds filtering, deletion and drag-and-drop reordering on top of it. The owner supplies the local
 * template collection, the connected shared bases, the favorites tab and most tree event handlers;
 * the owner constructor wires them up, so the parameterless one leaves Owner null. Rebuilds from
 * the owner's collections detach the owner's focus-changed handler and reattach it once loading
 * ends. A drag runs in two steps that share the _dropAs field. DragOver picks the Above, Child or
 * Below zone under the cursor. DragDrop then moves the row in the UI, takes the item out of its
 * source collection, reinserts it into the target collection and writes the change through
 * SQLiteAccessor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.olTemplatePhrases;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    internal class ucTemplates : UserControl
    {
        /// <summary>
        /// Hidden from the designer. The getter falls back to DPIUtils.DPI while the field holds
        /// its -1 sentinel. Assigning the current value does nothing; any other value rescales the
        /// tree through setDPI and repaints.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                if (dpi == -1)
                    return Convert.ToInt32(DPIUtils.DPI);

                return dpi;
            }
            set
            {
                if(dpi == value)
                    return;

                dpi = value;
                // setDPI reads DPI back through this getter, so the field has to be assigned
                // before the call.
                setDPI();

                this.Invalidate();
            }
        }
        /// <summary>
        /// Only stored: no member of this class reads dpiFactor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return dpiFactor;
            }
            set
            {
                if(dpiFactor == value)
                    return;

                dpiFactor = value;
            }
        }

        /// <summary>
        /// Unknown means the last DragOver found no valid drop zone; DragDrop then ignores the
        /// drop.
        /// </summary>
        private enum DropAs
        {
            Unknown,
            Above,
            Child,
            Below
        }

        internal ucMainFormNew Owner;
        /// <summary>
        /// Written by DragOver and read by DragDrop; DragOver resets it to Unknown before each hit
        /// test, and a completed drop resets it again.
        /// </summary>
        private DropAs _dropAs;
        /// <summary>
        /// Set while hovering over a writable shared root, so the whole row counts as the Child
        /// zone.
        /// </summary>
        private bool _childOnlyAllowed = false;

        // DPI-Property
        private int dpi = -1; // serves as default too
        private float dpiFactor = 1f;

        /// <summary>
        /// When true, the row is split into thirds with Child in the middle; when false it is split
        /// into halves, giving Above or Below only.
        /// </summary>
        private bool _childAllowed = true;

        public ucTemplates()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent first, so setDPI overrides the designer's fixed sizes. Key,
        /// focus and mouse events go to the owner; only the drag events are handled here.
        /// </summary>
        public ucTemplates(ucMainFormNew owner) : this()
        {
            Owner = owner;

            setDPI();

            // A standalone owner gets no paste button.
            tree.EnablePasteButton = !Owner.IsStandalone;

            tree.KeyDown                += new KeyEventHandler(Owner.OnCommonTreeKeyDown);
            tree.FocusedNodeChanged     += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            tree.DoubleClick            += new EventHandler(Owner.onTree_DoubleClick);
            tree.MouseUp                += new MouseEventHandler(Owner.OnCommonTreeMouseUp);
            tree.MouseDown              += new MouseEventHandler(Owner.OnCommonTreeMouseClick);
            tree.DragOver               += new DragEventHandler(treeTemplates_DragOver);
            tree.DragDrop               += new DragEventHandler(treeTemplates_DragDrop);

            // Replaces the default drag images; their indices 0, 1 and 2 match the Above, Child
            // and Below zones that DragOver selects.
            tree.Painter.NodeDragImages.Clear();
            tree.Painter.NodeDragImages.AddImage(AddinImages.drag_drop_1);
            tree.Painter.NodeDragImages.AddImage(AddinImages.drag_drop_2);
            tree.Painter.NodeDragImages.AddImage(AddinImages.drag_drop_3);
        }

        /// <summary>
        /// Passes the base sizes 60, 30 and 20 through DPIUtils.GetDPISize with the current DPI,
        /// and takes the font from CachedFonts for the same DPI.
        /// </summary>
        private void setDPI()
        {
            tree.Font = CachedFonts.GetFont(adxSkinOL.DefaultFont, DPI);

            tree.IndicatorWidth = DPIUtils.GetDPISize(60, DPI);
            tree.RowHeight      = DPIUtils.GetDPISize(30, DPI);
            tree.TreeLevelWidth = DPIUtils.GetDPISize(20, DPI);
        }

        internal void ActivateTree()
        {
            tree.Focus();
        }

        internal void SetRenameMode()
        {
            tree.SetRenameMode();
        }

        public bool EnablePasteButton
        {
            get
            {
                return tree.EnablePasteButton;
            }

            set
            {
                tree.EnablePasteButton = value;
            }
        }

        public bool ShowProgress
        {
            get
            {
                return tree.ShowProgress;
            }

            set
            {
                tree.ShowProgress = value;
            }
        }

        /// <summary>
        /// Has three outcomes. An empty filter after a highlighted search restores the full tree
        /// and the shared roots. A new filter, or an empty tree, runs the search. Otherwise it does
        /// nothing, for example when the same text is repeated or an empty filter arrives with
        /// nothing highlighted. Dropping is allowed only while the filter is empty.
        /// </summary>
        internal void ApplyFilter(string textToFilter)
        {
            bool inBody = Settings.SearchInBody;

            tree.AllowDrop = string.IsNullOrEmpty(textToFilter);

            if (string.IsNullOrEmpty(textToFilter) && !string.IsNullOrEmpty(tree.TextToHighlight))
            {
                // Clearing the highlight means the next non-empty filter always differs from the
                // stored text and triggers a search.
                tree.TextToHighlight = "";

                // shows all templates
                BuildTree(Owner.templates);

                // shared root nodes
                if (Owner.ConnectedBases.Count > 0)
                {
                    // Each connected base with loaded templates gets its own root node; that node
                    // is kept in SharedNode, which DragDrop uses as a fallback parent.
                    foreach (SharedItem item in Owner.ConnectedBases.Values)
                    {
                        if (item.Templates != null)
                            item.SharedNode = this.AddSharedTemplates(item.Templates);
                    }
                }
            }
            // do not apply find if the filter text is not changed since the previous search
            else if (tree.TextToHighlight != textToFilter || tree.Nodes.Count == 0)
            {
                // Storing the text first is what lets a repeated call with the same text be
                // skipped by the check above.
                tree.TextToHighlight = textToFilter;

                // local templates
                Templates allTemplates = Owner.templates.SearchText(textToFilter, inBody);

                // shared templates
                if (Owner.ConnectedBases != null)
                {
                    Templates sharedResults = Owner.ConnectedBases.SearchText(textToFilter, inBody);
                    BuildTree(sharedResults, false, false);

                    allTemplates.AddRange(Owner.ConnectedBases.SearchText(textToFilter, inBody));
                }

                allTemplates.SortBy(4); // Phrase
                // clearNeeded is true here, so this build replaces the tree with the sorted list
                // of local and shared matches.
                BuildTree(allTemplates, false, true);
            }
        }

        public TreeListNodes Nodes
        {
            get
            {
                return tree.Nodes;
            }
        }

        public TreeList Tree
        {
            get
            {
                return tree;
            }
        }

        public TreeListNode FocusedNode
        {
            get
            {
                return tree.FocusedNode;
            }

            set
            {
                // Focuses first, then scrolls the node into view.
                tree.SetFocusedNode(value);
                tree.MakeNodeVisible(value);
            }
        }

        public TreeListNode BottomNode
        {
            get
            {
                // Uses the last visible index; with no visible rows that index is -1.
                return tree.GetNodeByVisibleIndex(tree.VisibleNodesCount - 1);
            }
        }

        public bool EditorMode
        {
            get
            {
                return tree.OptionsBehavior.Editable;
            }
        }

        /// <summary>
        /// Searches only the local templates; the shortcuts of shared bases are not checked.
        /// </summary>
        internal bool isShortCutExist(string shortCut)
        {
            return Owner.templates.LookForItem(shortCut) != null;
        }

        internal TreeListNode FindNodeByID(object id)
        {
            // Matches on the ID column, which the designer adds but does not make visible.
            return tree.FindNodeByFieldValue("ID", id);
        }

        /// <summary>
        /// The Begin/EndUnboundLoad pair sits in try/finally, so the tree leaves load mode even if
        /// the append throws. The new node has no cell data.
        /// </summary>
        internal TreeListNode AppendNode(TreeListNode parentNode)
        {
            tree.BeginUnboundLoad();
            try
            {
                return tree.AppendNode(null, parentNode);
            }
            finally
            {
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Deletes from storage and from the tree. Items with Virtual status, or nodes with no Tag,
        /// are only removed from the tree. Folders and templates are deleted through
        /// SQLiteAccessor. A BaseTemplateItem is removed from its shared base when its status
        /// carries the Shared flag, and otherwise from the local collection.
        /// </summary>
        internal void DeleteNode(TreeListNode node)
        {
            if (node == null || tree.Nodes.Count == 0)
                return;

            tree.BeginUnboundLoad();
            try
            {
                if(node.Tag != null && new TemplateInfo(node.Tag).Status != TemplateStatus.Virtual)
                {
                    if (node.Tag is FolderItem) SQLiteAccessor.deleteFolder((node.Tag as FolderItem), new TemplateInfo(node.Tag), false);
                    if (node.Tag is TemplateItem) SQLiteAccessor.deleteRow(new RawTemplateItem(node.Tag), new TemplateInfo(node.Tag), false);
                    if (node.Tag is BaseTemplateItem) {
                        // virtual logics
                        if(new TemplateInfo(node.Tag).Status.HasFlag(TemplateStatus.Shared))
                        {
                            Owner.ConnectedBases.DeleteItem((node.Tag as BaseTemplateItem));
                        }
                        else
                        {
                            Owner.templates.DeleteItem((node.Tag as BaseTemplateItem).ID, (node.Tag as BaseTemplateItem).info, false);
                        }
                    }
                }

                tree.DeleteNode(node);
            }
            finally
            {
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Removes the tree row only, without touching storage. The row is looked up again by the
        /// Tag's ID, so the node passed in need not belong to this tree.
        /// </summary>
        internal void RemoveNode(TreeListNode node)
        {
            if (node == null || node.Tag == null || tree.Nodes.Count == 0)
                return;

            tree.BeginUnboundLoad();
            try
            {
                Guid id = (node.Tag as BaseTemplateItem).ID;
                TreeListNode removeNode = FindNodeByID(id);
                if (removeNode != null)
                    tree.DeleteNode(removeNode);
            }
            finally
            {
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// The owner's focus handler is detached while the tree is rebuilt, so it is not called for
        /// the focus changes the rebuild causes. The finally block restores it even if the build
        /// fails.
        /// </summary>
        internal void BuildTree(Templates phrases)
        {
            tree.BeginUnboundLoad();
            tree.FocusedNodeChanged     -= new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            try
            {
                tree.BuildTree(phrases);
            }
            finally
            {
                tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Does the same as the overload above but passes the folder-ordering and clearing flags
        /// through.
        /// </summary>
        internal void BuildTree(Templates phrases, bool moveFoldersUp, bool clearNeeded)
        {
            tree.BeginUnboundLoad();
            tree.FocusedNodeChanged     -= new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            try
            {
                tree.BuildTree(phrases, moveFoldersUp, clearNeeded);
            }
            finally
            {
                tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Returns the root node built for the given shared base, with the same handler and
        /// load-mode guarding as BuildTree.
        /// </summary>
        internal TreeListNode AddSharedTemplates(Templates phrases)
        {
            tree.BeginUnboundLoad();
            tree.FocusedNodeChanged -= Owner.CommonTree_FocusedNodeChanged;
            try
            {
                return tree.BuildSharedTree(phrases);
            }
            finally
            {
                tree.FocusedNodeChanged += Owner.CommonTree_FocusedNodeChanged;
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// With single-node drag mode, the dragged node is the focused node. The hit test uses a
        /// fixed X near the right edge, so only the cursor's vertical position decides the row,
        /// whatever its indent.
        /// </summary>
        private void treeTemplates_DragOver(object sender, DragEventArgs e)
        {
            TreeListNode dragNode = tree.FocusedNode;
            Point point = tree.PointToClient(new Point(e.X, e.Y));
            point.X = tree.Width - 50;

            TreeListHitInfo hi = tree.CalcHitInfo(point);

            if (hi == null || hi.Node == null)
                return;

            TreeListNode dropNode = hi.Node;

            int imageIndex = -1;
            _childOnlyAllowed = false;
            // Child drops are allowed only onto a folder that is not already the dragged node's
            // parent.
            _childAllowed = dropNode.Tag is FolderItem && dragNode.ParentNode != dropNode;

            // Each early return still passes through the finally block, which computes the zone
            // and styles the arrow from whatever e.Effect ends up as.
            try
            {
                // a node cannot be dropped onto its own row
                if (dropNode == dragNode)
                { e.Effect = DragDropEffects.None; return; }

                // ban shared base root node drag-N-drop
                if (Owner.ConnectedBases.Count > 0)
                {
                    // A read-only shared base can be neither the source nor the target of a drag.
                    if (new TemplateInfo(dragNode.Tag).Status == TemplateStatus.Shared)
                    {
                        var sharedBase = Owner.ConnectedBases.GetItem(new TemplateInfo(dragNode.Tag));
                        if (sharedBase != null && sharedBase.ReadOnly)
                        { e.Effect = DragDropEffects.None; return; }
                    }
                    if (new TemplateInfo(dropNode.Tag).Status == TemplateStatus.Shared)
                    {
                        var sharedBase = Owner.ConnectedBases.GetItem(new TemplateInfo(dropNode.Tag));
                        if (sharedBase != null && sharedBase.ReadOnly)
                        { e.Effect = DragDropEffects.None; return; }
                    }

                    // prohibit to drag shared base root
                    if (Owner.ConnectedBases.IsSharedRootNode(dragNode))
                    {
                        // A shared root dragged over another top-level shared node keeps the
                        // effect but loses the Child zone, so it can only be placed above or
                        // below, which reorders the roots.
                        if (dropNode.Level == 0 && new TemplateInfo(dropNode.Tag).Status == TemplateStatus.Shared)
                        {
                            _childAllowed = false; return;
                        }

                        e.Effect = DragDropEffects.None; return;
                    }
                    // prohibit to drop on shared base root
                    else if (Owner.ConnectedBases.IsSharedRootNode(dropNode))
                    {
                        // Dropping onto a writable shared root is allowed only as a child; a
                        // read-only root refuses the drop.
                        if (Owner.ConnectedBases.GetItem(dropNode).ReadOnly)
                        { e.Effect = DragDropEffects.None; }
                        else
                        {
                            _childAllowed = true;
                            _childOnlyAllowed = true;
                        }

                        return;
                    }
                }

                // cancel altogether if we try to drag 'above', ie reverse place a node with its own child...
                if (e.Effect != DragDropEffects.None && dropNode.HasAsParent(dragNode))
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            finally
            {
                // Worked example: a row with Top 0 and Height 30 gives height 10 when Child is
                // allowed, so Y up to 10 is Above, Y from 20 is Below and 11 to 19 is Child.
                // Without Child, height is 15, so Y up to 15 is Above and the rest is Below.
                // Child-only sets height to -1, so neither test can match inside the row and every
                // point becomes Child.
                _dropAs = DropAs.Unknown;

                if (e.Effect != DragDropEffects.None)
                {
                    Rectangle r = ((GraphicsInfoArgs)tree.ViewInfo.RowsInfo[dropNode]).Bounds;
                    int height = _childAllowed ? r.Height / 3 : r.Height / 2;

                    if (_childOnlyAllowed)
                        height = -1; // drop between first and third row

                    if (hi.MousePoint.Y <= r.Top + height)
                    {
                        imageIndex = 0;
                        _dropAs = DropAs.Above;
                    }
                    else if (hi.MousePoint.Y >= r.Bottom - height)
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

                // style drag arrow
                DragScrollInfo info = tree.ViewInfo.GetType().GetField("dragInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree.ViewInfo) as DragScrollInfo;

                if(info != null)
                {
                    info.GetType().GetField("imageIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(info, imageIndex);
                    tree.GetType().GetMethod("InvalidateDragArrow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { });
                }
            }
        }

        /// <summary>
        /// Resets the effect at once and does all the moving by hand below. An Unknown zone means
        /// the last DragOver refused the drop.
        /// </summary>
        private void treeTemplates_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (_dropAs == DropAs.Unknown)
                return;

            TreeList tree = sender as TreeList;
            Point point = tree.PointToClient(new Point(e.X, e.Y));
            // Uses the same fixed-X hit test as DragOver, so both handlers resolve the same row.
            point.X = tree.Width - 50;

            TreeListNode dropNode = tree.CalcHitInfo(point).Node;
            TreeListNode toFocus = null;

            // cancel if finished nowhere...
            if (dropNode == null)
            {
                _dropAs = DropAs.Unknown;
                return;
            }

            TreeListNode dragNode = tree.FocusedNode;

            if (dragNode == null)
            {
                _dropAs = DropAs.Unknown;
                return;
            }

            // Comparing the two infos tells a move between storages apart from a reorder inside
            // one storage.
            TemplateInfo dropInfo = new RawTemplateItem(dropNode.Tag).info;

            Object dragItem = dragNode.Tag;
            TemplateInfo dragInfo = new RawTemplateItem(dragItem).info;

            // A shared root being dragged has both infos set to Virtual, so after the UI move only
            // the order is saved to settings.
            if (dragInfo.Status == TemplateStatus.Shared && Owner.ConnectedBases.IsSharedRootNode(dragNode) == true)
            {
                dragInfo = new TemplateInfo(TemplateStatus.Virtual, "");
                dropInfo = new TemplateInfo(TemplateStatus.Virtual, "");
            }

            // move references
            Templates items = null;
            long parentId = -1;

            // Sibling indices taken before any move; Above uses them, and Below reads them again.
            int indexDrag = CustomDXTreeList.NodeIndex(dragNode);
            int indexDrop = CustomDXTreeList.NodeIndex(dropNode);

            #region UI Logics

            // Clears the selected image when the storages differ; for folders it is restored
            // further down.
            if (dragInfo != dropInfo)
            {
                dragNode.SelectImageIndex = -1;
            }

            switch (_dropAs)
            {
                // With a different parent, the node moves under the drop node's parent at the drop
                // index. With the same parent and the dragged node after the drop node, it takes
                // the drop index. Otherwise removing it shifts the drop node left, so the index is
                // reduced by one and clamped at 0. Example: A0 B1 C2, drag A above C: 2 becomes 1,
                // giving B A C.
                case DropAs.Above:
                    if (dragNode.ParentNode != dropNode.ParentNode)
                    {
                        tree.MoveNode(dragNode, dropNode.ParentNode, true);
                        tree.SetNodeIndex(dragNode, indexDrop);
                    }
                    else if (indexDrag > indexDrop)
                        tree.SetNodeIndex(dragNode, indexDrop);
                    else
                        tree.SetNodeIndex(dragNode, --indexDrop < 0 ? 0 : indexDrop);

                    // toFocus stays null for a top-level drop node, which later means inserting
                    // into the root collection. The adjusted indexDrop is reused as the insert
                    // position.
                    if (dropNode.ParentNode != null)
                        toFocus = dropNode.ParentNode;

                    break;
                // The dragged node becomes the drop folder's first child.
                case DropAs.Child:
                    tree.MoveNode(dragNode, dropNode, true);

                    indexDrop = 0;
                    tree.SetNodeIndex(dragNode, indexDrop);

                    items = null;
                    parentId = -1;
                    toFocus = dropNode;
                    break;
                // Mirrors Above. A different parent, or the dragged node sitting after the drop
                // node, inserts at drop+1. Otherwise the drop index already lies past the removed
                // node. Example: A0 B1 C2, drag A below B: index 1, giving B A C.
                case DropAs.Below:
                    indexDrag = CustomDXTreeList.NodeIndex(dragNode);
                    indexDrop = CustomDXTreeList.NodeIndex(dropNode);

                    if (dragNode.ParentNode != dropNode.ParentNode)
                    {
                        tree.MoveNode(dragNode, dropNode.ParentNode, true);
                        ++indexDrop;
                        tree.SetNodeIndex(dragNode, indexDrop);
                    }
                    else if (indexDrag > indexDrop)
                    {
                        ++indexDrop;
                        tree.SetNodeIndex(dragNode, indexDrop);
                    }
                    else
                    {
                        tree.SetNodeIndex(dragNode, indexDrop);
                    }

                    items = null;
                    parentId = -1;

                    if (dropNode.ParentNode != null)
                        toFocus = dropNode.ParentNode;

                    break;
            }
            #endregion

            // if virtual, just save the order and finish
            if (dragInfo.Status == TemplateStatus.Virtual)
            {
                Owner.ConnectedBases.SaveToSettings();
                return;
            }

            // get down to updating the database
            Guid dragID = new Guid((dragNode.GetValue("ID")).ToString());

            // RTF and Folders
            if (new RawTemplateItem(dragItem).info.Status == TemplateStatus.Shared)
            {
                if (dragInfo != dropInfo)
                {
                    SharedItem oldSharedItem = Owner.ConnectedBases.GetItem(new RawTemplateItem(dragItem).info.FileName);
                    oldSharedItem.Templates.DeleteItem(dragID, dragInfo, false);

                    var favoriteNodeToDelete = Owner.TabFavorites.FindNodeByID(dragID);
                    if (favoriteNodeToDelete != null)
                        Owner.TabFavorites.DeleteNode(favoriteNodeToDelete);

                    // remove shared root node
                    if(oldSharedItem.SharedFavoriteNode != null && oldSharedItem.SharedFavoriteNode.Nodes.Count == 0)
                        Owner.TabFavorites.DeleteNode(oldSharedItem.SharedFavoriteNode);
                }
                else
                    Owner.ConnectedBases.GetItem(new RawTemplateItem(dragItem).info.FileName).Templates.DeleteItem(dragID, new TemplateInfo(TemplateStatus.Virtual, ""), false);
            }
            else if (dragInfo != dropInfo)
            {
                Owner.templates.DeleteItem(dragID, dragInfo, false);

                var favoriteNodeToDelete = Owner.TabFavorites.FindNodeByID(dragID);
                Owner.TabFavorites.DeleteNode(favoriteNodeToDelete);
            }
            else
                Owner.templates.DeleteItem(dragID, new TemplateInfo(TemplateStatus.Virtual, ""), false);

            // Picks the target collection and parent. With no parent, it is the top level of the
            // drop storage and parentId stays -1. With a folder parent, it is that folder's Items
            // and TreeId.
            if (toFocus == null)
            {
                if (dropInfo.Status == TemplateStatus.Shared)
                {
                    items = Owner.ConnectedBases.GetItem(dropInfo.FileName).Templates;
                }
                else
                    items = Owner.templates;
            }
            else if (toFocus.Tag is FolderItem)
            {
                Guid parentGuid = (toFocus.Tag as FolderItem).ID;
                FolderItem parentItem = null;

                switch (dropInfo.Status)
                {
                    case TemplateStatus.Active:
                        parentItem = (FolderItem)Owner.templates.LookForItem(parentGuid);
                        break;
                    case TemplateStatus.Shared:
                        parentItem = (FolderItem)Owner.ConnectedBases.GetItem(dropInfo.FileName).Templates.LookForItem(parentGuid);

                        // When the folder is not found in the base's collection, the base's own
                        // root node Tag is used as the parent folder.
                        if (parentItem == null)
                            parentItem = (FolderItem)Owner.ConnectedBases.GetItem(dropInfo.FileName).SharedNode.Tag;

                        break;
                    default:
                        parentItem = (FolderItem)Owner.templates.LookForItem(parentGuid);
                        break;
                }

                if(parentItem != null)
                {
                    items = parentItem.Items;
                    parentId = parentItem.TreeId;
                }
            }

            // Folders get their new parent and an image index of 0 when expanded or 1 when
            // collapsed. Across storages, insertFolder returns the new TreeId and the folder takes
            // the target info; otherwise commitChanges saves it in place.
            if (dragItem is FolderItem)
            {
                items.InsertChildFolder(indexDrop, dragItem as FolderItem);

                (dragItem as FolderItem).ParentId = parentId;
                dragNode.ImageIndex = (dragItem as FolderItem).Expanded ? 0 : 1;
                dragNode.SelectImageIndex = dragNode.ImageIndex; // remove GrayFilter

                if (dragInfo != dropInfo)
                {
                    (dragItem as FolderItem).TreeId = SQLiteAccessor.insertFolder((dragItem as FolderItem), dropInfo);
                    (dragItem as FolderItem).info = dropInfo;
                }
                else
                    (dragItem as FolderItem).commitChanges(dropInfo);
            }
            else
            {
                items.InsertChildTemplate(indexDrop, dragItem as TemplateItem);

                (dragItem as TemplateItem).ParentId = parentId;

                // Across storages the favorite mark is reset, and RtfId is assigned before
                // insertRow receives the item, which then takes the new TreeId and the target
                // info.
                if (dragInfo != dropInfo)
                {
                    (dragItem as TemplateItem).Favorite = -1;

                    (dragItem as TemplateItem).RtfId = SQLiteAccessor.insertRtf((dragItem as TemplateItem).RtfText, dropInfo);
                    (dragItem as TemplateItem).TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(dragItem), dropInfo);
                    (dragItem as TemplateItem).info = dropInfo;
                }
                else
                {
                    (dragItem as TemplateItem)._rtfText = (dragItem as TemplateItem).RtfText;
                    (dragItem as TemplateItem).commitChanges(dropInfo);
                }
            }

            // reorder is still a neccesary operation, because the user can put a node to the bottom
            SQLiteAccessor.reindexRowsBk(items, dropInfo);

            // Puts the updated item back on the focused row, since its IDs and info may have
            // changed above.
            tree.FocusedNode.Tag = dragItem;
            // clear drop filters
            _dropAs = DropAs.Unknown;
        }

        /// <summary>
        /// After the in-place editor closes, the owner renames the focused node using the text of
        /// column 0, the Name column.
        /// </summary>
        private void onTree_HiddenEditor(object sender, EventArgs e)
        {
            if (FocusedNode != null)
                Owner.RenameFocusedNode(FocusedNode.GetValue(0).ToString());
        }

        private IContainer components;
        private TreeListColumn treeListColumn1;
        private TreeListColumn treeListColumn2;
        private TreeListColumn treeListColumn3;
        private CustomDXTreeList tree;

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the base sizes here are replaced by setDPI in the owner constructor.
        /// Only Name is made visible, while ID and ShortCut are set as data fields. Editable false
        /// is the value EditorMode reports.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tree = new CustomDXTreeList();
            this.treeListColumn1 = new TreeListColumn();
            this.treeListColumn2 = new TreeListColumn();
            this.treeListColumn3 = new TreeListColumn();
            ((ISupportInitialize)(this.tree)).BeginInit();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.BorderStyle = BorderStyles.NoBorder;
            this.tree.Columns.AddRange(new TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3});
            this.tree.Dock = DockStyle.Fill;
            this.tree.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.tree.IndicatorWidth = 60;
            this.tree.Location = new Point(0, 0);
            this.tree.Name = "tree";
            this.tree.OptionsBehavior.Editable = false;
            this.tree.OptionsBehavior.ShowToolTips = false;
            this.tree.OptionsDragAndDrop.DragNodesExpandDelay = 800;
            this.tree.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Single;
            this.tree.OptionsDragAndDrop.DropNodesMode = DropNodesMode.Advanced;
            this.tree.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            this.tree.OptionsView.ShowColumns = false;
            this.tree.OptionsView.ShowHorzLines = false;
            this.tree.OptionsView.ShowIndicator = false;
            this.tree.OptionsView.ShowVertLines = false;
            this.tree.RowHeight = 30;
            this.tree.ShowProgress = false;
            this.tree.Size = new Size(307, 287);
            this.tree.TabIndex = 2;
            this.tree.TreeLevelWidth = 20;
            this.tree.HiddenEditor += new EventHandler(this.onTree_HiddenEditor);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Name";
            this.treeListColumn1.FieldName = "Name";
            this.treeListColumn1.MinWidth = 136;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 111;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "ID";
            this.treeListColumn2.FieldName = "ID";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "ShortCut";
            this.treeListColumn3.FieldName = "ShortCut";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // ucTemplates
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.White;
            this.Controls.Add(this.tree);
            this.Name = "ucTemplates";
            this.Size = new Size(307, 287);
            ((ISupportInitialize)(this.tree)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
