/*
 * A user control that shows favorite phrases and folders in a tree, covering both the local
 * favorites and those of connected shared bases, and forwards key, focus, click and double-click
 * events to the owning main form. ApplyFilter rebuilds the tree in one of two ways: the full local
 * favorites plus one root node per connected base, or the results of a text search. Drag and drop
 * is enabled only in the unfiltered view. Tree rebuilds go through wrappers that detach the
 * owner's focus handler while nodes are created and re-attach it afterwards. DragOver records the
 * chosen drop position in _dropAs, and DragDrop reads it to move the node, move the matching item
 * between the in-memory favorites lists and rewrite the stored order through SQLiteAccessor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils.Drawing;


using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Common;
using DevExpress.XtraEditors.Repository;
using ObroVik.AddIns.Common.OL;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class ucFavorites : UserControl
    {
        /// <summary>
        /// Set only by the constructor that takes an owner; filtering, tree building and drop
        /// handling all dereference it, so they need that constructor.
        /// </summary>
        internal ucMainFormNew Owner;
        /// <summary>
        /// Where the dragged node lands relative to the row under the cursor: before it, inside it
        /// as a child, or after it; Unknown means there is no valid drop.
        /// </summary>
        private enum DropAs { Unknown, Above, Child, Below };
        /// <summary>
        /// Written by DragOver on each move over a row and read by DragDrop, which resets it to
        /// Unknown when it finishes or exits early.
        /// </summary>
        private DropAs _dropAs = DropAs.Unknown;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI
		{
			get
			{
				// -1 marks that no DPI was assigned, so the system DPI from DPIUtils is reported
				// instead.
				return (this.dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : this.dpi);
			}
			set
			{
				// An unchanged value skips the rescale and repaint; assigning -1 while the value
				// is still unset is ignored for the same reason.
				if (this.dpi == value)
				{
					return;
				}
				this.dpi = value;
				this.setDPI();
				this.Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float DPIFactor
		{
			get
			{
				return this.dpiFactor;
			}
			set
			{
				if (this.dpiFactor == value)
				{
					return;
				}
				this.dpiFactor = value;
			}
		}

		private int dpi = -1;
		private float dpiFactor = 1;
		/// <summary>
		/// Recomputed in DragOver for the current target. When true, the target row is split into
		/// three bands so a middle Child band exists; when false, it is split into two halves.
		/// </summary>
		private bool _childAllowed = true;

        /// <summary>
        /// Only builds the designer controls; no event handlers are attached and Owner stays null.
        /// </summary>
        public ucFavorites()
        {
            InitializeComponent();
        }

        public ucFavorites(ucMainFormNew owner)
            : this()
        {
            Owner = owner;
            // Called directly because the DPI setter rescales only on a changed value, and the
            // field starts unset.
            setDPI();

            tree.EnablePasteButton = !Owner.IsStandalone;

            tree.KeyDown += new KeyEventHandler(Owner.OnCommonTreeKeyDown);
            tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            tree.DoubleClick += new EventHandler(Owner.onTree_DoubleClick);
            tree.MouseUp += new MouseEventHandler(Owner.OnCommonTreeMouseUp);
            tree.MouseClick += new MouseEventHandler(Owner.OnCommonTreeMouseClick);

            // The three drag images are added in order, so indexes 0, 1 and 2 are the ones
            // DragOver selects for Above, Child and Below.
            tree.Painter.NodeDragImages.Clear();
            tree.Painter.NodeDragImages.AddImage(AddinImages.drag_drop_1);
            tree.Painter.NodeDragImages.AddImage(AddinImages.drag_drop_2);
            tree.Painter.NodeDragImages.AddImage(AddinImages.drag_drop_3);
            tree.DragOver += new DragEventHandler(treeFavorites_DragOver);
            tree.DragDrop += new DragEventHandler(treeFavorites_DragDrop);
        }

        /// <summary>
        /// Replaces the designer's fixed font, 30-pixel row height and 20-pixel level indent with
        /// values scaled to the current DPI, alongside a 60-pixel indicator base.
        /// </summary>
        private void setDPI()
        {
            tree.Font = CachedFonts.GetFont(adxSkinOL.DefaultFont, DPI);
            tree.IndicatorWidth = DPIUtils.GetDPISize(60, DPI);
            tree.RowHeight = DPIUtils.GetDPISize(30, DPI);
            tree.TreeLevelWidth = DPIUtils.GetDPISize(20, DPI);
        }

        /// <summary>
        /// An empty filter restores the full tree only when a highlight is active, meaning a filter
        /// was applied before. A non-empty filter rebuilds only when the text differs from the
        /// stored highlight or the tree has no nodes, so repeated calls with the same text do
        /// nothing. An empty filter with no highlight reaches the second branch and runs a search
        /// only if the tree is empty or the texts differ.
        /// </summary>
        internal void ApplyFilter(string textToFilter)
        {
            bool searchInBody = Settings.SearchInBody;

            // Any non-empty filter disables drag and drop, and clearing the filter enables it
            // again.
            tree.AllowDrop = (string.IsNullOrEmpty(textToFilter));

            if (string.IsNullOrEmpty(textToFilter) && !string.IsNullOrEmpty(tree.TextToHighlight))
            {
                // Clearing the highlight marks the tree as unfiltered, so the next call with empty
                // text takes no action.
                tree.TextToHighlight = "";
                // The local favorites are rebuilt first. Each connected base with favorites then
                // gets a new root node of its own, with its favorites built beneath it.
                BuildTree(Owner.favorites);
                if (Owner.ConnectedBases.Count > 0)
                {
                    foreach (SharedItem item in Owner.ConnectedBases.Values)
                    {
                        if (item.Favorites != null)
                        {
                            // The root node is stored on the SharedItem so DragDrop can detect
                            // items placed directly under a base's root.
                            item.SharedFavoriteNode = this.AppendNode(null);
                            item.SharedFavoriteNode.SetValue(0, (item.SharedNode.Tag as FolderItem).Name);
                            // The root's Tag is a new FolderItem with the base folder's name,
                            // flagged Favorite and Shared and carrying the base's file name, so
                            // TemplateInfo read from the node identifies the base.
                            FolderItem folder = new FolderItem();
                            folder.Name = (item.SharedNode.Tag as FolderItem).Name;
                            folder.info = new TemplateInfo(TemplateStatus.Favorite | TemplateStatus.Shared, item.FileName);
                            item.SharedFavoriteNode.Tag = folder;
                            // The same image is used for the normal and selected states, and -1
                            // clears the state image.
                            item.SharedFavoriteNode.ImageIndex = 16;
                            item.SharedFavoriteNode.SelectImageIndex = item.SharedFavoriteNode.ImageIndex;
                            item.SharedFavoriteNode.StateImageIndex = -1;
                            // The branch is built with the owner's focus handler detached, and the
                            // root is expanded afterwards.
                            AddSharedFavorites(item.Favorites, item.SharedFavoriteNode);
                            item.SharedFavoriteNode.Expanded = true;
                        }
                    }
                }
            }
            else
                if (tree.TextToHighlight != textToFilter || tree.Nodes.Count == 0)
                {
                    // The highlight is stored before searching so a later call with the same text
                    // is skipped.
                    tree.TextToHighlight = textToFilter;
                    Templates textSearchResults = Owner.favorites.SearchText(textToFilter, searchInBody);
                    if (Owner.ConnectedBases != null)
                    {
                        Templates resultFromBases = Owner.ConnectedBases.SearchTextInFavorites(textToFilter, searchInBody);
                        BuildTree(resultFromBases, false, false);
                        // The connected bases' search results are appended to the local results.
                        // The final build passes clearNeeded true, and neither build moves folders
                        // up.
                        textSearchResults.AddRange(Owner.ConnectedBases.SearchTextInFavorites(textToFilter, searchInBody));
                    }
                    BuildTree(textSearchResults, false, true);
                }
        }

        internal void ActivateTree()
        {
            tree.Focus();
        }

        /// <summary>
        /// Opens the tree's editor on the focused node; when the editor closes, onTree_HiddenEditor
        /// passes the new name to the owner.
        /// </summary>
        internal void SetRenameMode()
        {
            tree.SetRenameMode();
        }

        public bool EditorMode
        {
            // The designer starts the tree as non-editable, so this reports true only while
            // editing has been enabled on the tree.
            get { return tree.OptionsBehavior.Editable; }
        }

        public bool EnablePasteButton
        {
            get { return tree.EnablePasteButton; }
            set { tree.EnablePasteButton = value; }
        }

        public TreeListNode FocusedNode
        {
            get { return tree.FocusedNode; }
            set
            {
                // Focusing a node also scrolls it into view.
                tree.FocusedNode = value;
                tree.MakeNodeVisible(value);
            }
        }

        public TreeListNode BottomNode
        {
            // The last visible row is looked up by its visible index, the visible count minus one;
            // with no visible rows, the index passed is -1.
            get { return tree.GetNodeByVisibleIndex(tree.VisibleNodesCount-1); }
        }

        internal TreeListNode FindNodeByID(object id)
        {
            // Searches by the ID column, which the designer defines but does not show.
            return tree.FindNodeByFieldValue("ID", id);
        }

        /// <summary>
        /// Adds an empty node under parentNode, or at the top level when parentNode is null. The
        /// unbound-load bracket is closed in finally, so EndUnboundLoad runs even if the append
        /// throws.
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
        /// Unlike RemoveNode, also deletes the backing folder or template from the SQLite store
        /// before removing the node from the tree. A null node or an empty tree does nothing.
        /// </summary>
        internal void DeleteNode(TreeListNode node)
        {
            if ((node == null) || (tree.Nodes.Count == 0))
            {
                return;
            }
            tree.BeginUnboundLoad();
            try
            {
                // Nodes without a Tag and virtual items skip the database call and are only
                // removed from the tree.
                if (node.Tag != null && new TemplateInfo(node.Tag).Status != TemplateStatus.Virtual)
                {
                    if (node.Tag is FolderItem)
                    {
                        SQLiteAccessor.deleteFolder(node.Tag as FolderItem, new TemplateInfo(node.Tag), false);
                    }
                    if (node.Tag is TemplateItem)
                    {
                        SQLiteAccessor.deleteRow(new RawTemplateItem(node.Tag), new TemplateInfo(node.Tag), false);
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
        /// Removes the node from the tree only; the stored data is left untouched.
        /// </summary>
        internal void RemoveNode(TreeListNode node)
        {
            if ((node == null) || (tree.Nodes.Count == 0))
            {
                return;
            }
            tree.BeginUnboundLoad();
            try
            {
                tree.DeleteNode(node);
            }
            finally
            {
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Builds the phrases beneath rootNode inside an unbound load, with the owner's focus
        /// handler detached. The finally block re-attaches the handler and ends the load even if
        /// building fails.
        /// </summary>
        internal void AddSharedFavorites(Templates phrases, TreeListNode rootNode) 
        {
            tree.BeginUnboundLoad();
            tree.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            try
            {
                tree.BuildBranch(phrases, rootNode);
            }
            finally
            {
                tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
                tree.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Full rebuild with the focus handler detached; unlike the private overload, this one does
        /// not bracket the build with BeginUnboundLoad and EndUnboundLoad.
        /// </summary>
        internal void BuildTree(Templates phrases)
        {
            tree.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            try
            {
                tree.BuildTree(phrases);
            }
            finally
            {
                tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            }
        }

        /// <summary>
        /// moveFoldersUp and clearNeeded are passed through to the tree's BuildTree; ApplyFilter
        /// uses this overload for search results.
        /// </summary>
        private void BuildTree(Templates phrases, bool moveFoldersUp, bool clearNeeded)
        {
            tree.BeginUnboundLoad();
            tree.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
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
        /// Applies the same detach and re-attach of the focus handler as BuildTree, but builds only
        /// one parent's children.
        /// </summary>
        internal void BuildBranch(Templates phrases, TreeListNode parentNode)
        {
            tree.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            try
            {
                tree.BuildBranch(phrases, parentNode);
            }
            finally
            {
                tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(Owner.CommonTree_FocusedNodeChanged);
            }
        }

        /// <summary>
        /// Runs on each drag move over the tree. It keeps the effect already set unless it must be
        /// lowered to None, then chooses Above, Child or Below from the cursor's height within the
        /// target row and updates the arrow image.
        /// </summary>
        private void treeFavorites_DragOver(object sender, DragEventArgs e)
        {
            // The focused node is treated as the dragged node.
            TreeListNode dragNode = tree.FocusedNode;
            TreeListHitInfo hitInfo = tree.CalcHitInfo(tree.PointToClient(new Point(e.X, e.Y)));
            // Over empty space there is no target row, so the handler returns and leaves _dropAs
            // and the arrow as they were over the last row.
            if (hitInfo == null || hitInfo.Node == null) return;
            TreeListNode dropNode = hitInfo.Node;

            _childAllowed = true;

            // check if drag-n-drop should be allowed
            if (new RawTemplateItem(dragNode.Tag).info != new RawTemplateItem(dropNode.Tag).info) {
                // When the dragged and target items' info values compare unequal, the drop is
                // refused; the checks below may still change _childAllowed but never restore the
                // effect.
                e.Effect = DragDropEffects.None; 
            }
            // a node cannot be dropped onto its own row
            if (dropNode == dragNode)
                e.Effect = DragDropEffects.None;
            // A template may nest only into a folder row; over any other row, only Above and Below
            // are offered.
            if (dragNode.Tag is TemplateItem)
            {
                _childAllowed = (dropNode.Tag is FolderItem);
            }
            else if (dragNode.Tag is FolderItem) 
            {
                // A folder never nests by drop, and it may be placed beside a template only at the
                // top level (Level 0).
                _childAllowed = false;
                if (dropNode.Tag is TemplateItem && dropNode.Level > 0)
                {
                    e.Effect = DragDropEffects.None;
                }
            }

            // -1 is the image index used when the drop is refused; 0, 1 and 2 match the images
            // added in the constructor.
            int imageIndex = -1;
            _dropAs = DropAs.Unknown;
            if (e.Effect != DragDropEffects.None)
            {
                var rectBounds = ((GraphicsInfoArgs)tree.ViewInfo.RowsInfo[dropNode]).Bounds;
                // With a 30-pixel row and Child allowed, part is 10: Y up to Top+10 is Above, Y
                // from Bottom-10 is Below, and Y between them is Child. Without Child, part is 15:
                // Y up to Top+15 is Above and any larger Y is at least Bottom-15, so it is Below
                // and Child is never chosen.
                int part = (_childAllowed ? (rectBounds.Height / 3) : (rectBounds.Height / 2));
                if (hitInfo.MousePoint.Y <= rectBounds.Top + part)
                {
                    imageIndex = 0;
                    _dropAs = DropAs.Above;
                }
                else if (hitInfo.MousePoint.Y >= rectBounds.Bottom - part)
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
            // drag-n-drop
            DragScrollInfo dragInfo = tree.ViewInfo.GetType().GetField("dragInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tree.ViewInfo) as DragScrollInfo;
            // The arrow index is stored in a non-public dragInfo field of the tree's view info, so
            // it is written through reflection, and the tree's non-public InvalidateDragArrow
            // repaints the arrow. These names refer to DevExpress private members and must exist
            // in the library build in use.
            if (dragInfo != null)
            {
                dragInfo.GetType().GetField("imageIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dragInfo, imageIndex);
                tree.GetType().GetMethod("InvalidateDragArrow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(tree, new Object[] { });
            }
        }

        /// <summary>
        /// Acts only on the position DragOver last computed. It repositions the node in the tree
        /// first, then removes the item from whichever favorites list holds it and inserts it into
        /// the destination list. It then sets ParentId, commits the item and rewrites the stored
        /// order. Finally, it saves through the owner when not standalone and resets _dropAs.
        /// </summary>
        private void treeFavorites_DragDrop(object sender, DragEventArgs e)
        {
            // The effect is cleared first; all moving is done by this handler itself.
            e.Effect = DragDropEffects.None;
            // Unknown means the last target was refused or no row was entered, so nothing moves.
            if (_dropAs == DropAs.Unknown) return;

            // This local shadows the field; it is the same control, because the handler is
            // attached only to that tree.
            TreeList tree = sender as TreeList;
            TreeListHitInfo hitInfo = tree.CalcHitInfo(tree.PointToClient(new Point(e.X, e.Y)));
            // Each early exit resets _dropAs so a stale position cannot apply to a later drop.
            if (hitInfo == null) { _dropAs = DropAs.Unknown; return; }
            TreeListNode dropNode = hitInfo.Node;
            if (dropNode == null) { _dropAs = DropAs.Unknown; return; }

            // do drop
            TreeListNode dragNode = tree.FocusedNode;
            if (dragNode == null) { _dropAs = DropAs.Unknown; return; }

            switch (_dropAs)
            {
                case DropAs.Above:
                    CustomDXTreeList.NodeParentNodes(dragNode);
                    // Both indexes are positions within each node's own parent, read before
                    // anything moves.
                    int indexInParent = CustomDXTreeList.NodeIndex(dragNode);
                    int destinationIndex = CustomDXTreeList.NodeIndex(dropNode);

                    // Across parents, the node is moved under the target's parent and then given
                    // the target's index, which places it just before the target.
                    if (dragNode.ParentNode != dropNode.ParentNode)
                    {
                        tree.MoveNode(dragNode, dropNode.ParentNode, true);
                        tree.SetNodeIndex(dragNode, destinationIndex);
                    }
                    else
                    {
                        // Moving up, from index 5 to above index 2, sets index 2 directly. Moving
                        // down, from index 1 to above index 4, removing the node shifts the target
                        // to 3, so the decrement puts the node just before it; the result is
                        // clamped at 0. The adjusted index is reused below as the list insert
                        // position.
                        if (indexInParent > destinationIndex)
                        {
                            tree.SetNodeIndex(dragNode, destinationIndex);
                        }
                        else 
                        {
                            if ((--destinationIndex) < 0) destinationIndex = 0;
                            tree.SetNodeIndex(dragNode, destinationIndex);
                        }
                    }
                    {
                        // The ID column holds the item's Guid as text, which identifies the item
                        // in the favorites lists.
                        Guid draggedNodeGuid = new Guid(dragNode.GetValue("ID").ToString());
                        object dragFavorite = dragNode.Tag;
                        bool isDeleted = false;
                        // The item is removed from the connected base whose file name matches its
                        // info, if there is one, and from the local favorites. It is reinserted
                        // only if either removal succeeded.
                        SharedItem connectedBase = Owner.ConnectedBases.GetItem(new TemplateInfo(dragNode.Tag).FileName);
                        if (connectedBase != null)
                        {
                            isDeleted = connectedBase.Favorites.DeleteItem(draggedNodeGuid, new TemplateInfo(TemplateStatus.Virtual, string.Empty), false);
                        }
                        if (Owner.favorites.DeleteItem(draggedNodeGuid, new TemplateInfo(TemplateStatus.Virtual, string.Empty) , false) || isDeleted)
                        {
                            Templates phrases = null;
                            long parentFolderID = -1;
                            SharedItem assignedBase = Owner.ConnectedBases.GetItem(new TemplateInfo(dropNode.Tag).FileName);
                            // At the top level, or directly under a base's root node, the item
                            // goes into a top-level list chosen by its Shared flag, and ParentId
                            // stays -1. Otherwise it goes into the Items of the target's parent
                            // folder, looked up by ID in the matching source, whose TreeId becomes
                            // the new ParentId.
                            if (dropNode.ParentNode == null || (assignedBase != null && dropNode.ParentNode == assignedBase.SharedFavoriteNode))
                            {
                                if (new RawTemplateItem(dragFavorite).info.Status.HasFlag(TemplateStatus.Shared))
                                {
                                    phrases = assignedBase.Favorites;
                                }
                                else
                                {
                                    phrases = Owner.favorites;
                                }
                            }
                            else
                                if (dropNode.ParentNode.Tag is FolderItem)
                                {
                                    FolderItem dropItem = null;
                                    if (new RawTemplateItem(dragFavorite).info.Status.HasFlag(TemplateStatus.Shared))
                                    {
                                        dropItem = (FolderItem)Owner.ConnectedBases.LookForItemFavorites((dropNode.ParentNode.Tag as FolderItem).ID);
                                    }
                                    else
                                    {
                                        dropItem = (FolderItem)Owner.favorites.LookForItem((dropNode.ParentNode.Tag as FolderItem).ID);
                                    }
                                    if (dropItem != null)
                                    {
                                        phrases = dropItem.Items;
                                        parentFolderID = dropItem.TreeId;
                                    }
                                }
                            if (dragFavorite is FolderItem)
                            {
                                phrases.InsertChildFolder(destinationIndex, dragFavorite as FolderItem);
                                (dragFavorite as FolderItem).ParentId = parentFolderID;
                                (dragFavorite as FolderItem).commitChanges(new RawTemplateItem(dragFavorite).info);
                            }
                            else
                            {
                                // Templates also copy RtfText into _rtfText before being
                                // committed.
                                phrases.InsertChildTemplate(destinationIndex, dragFavorite as TemplateItem);
                                (dragFavorite as TemplateItem).ParentId = parentFolderID;
                                (dragFavorite as TemplateItem)._rtfText = (dragFavorite as TemplateItem).RtfText;
                                (dragFavorite as TemplateItem).commitChanges(new RawTemplateItem(dragFavorite).info);
                            }
                            // Rewrites the stored order of the whole destination list after the
                            // insert.
                            SQLiteAccessor.reindexRowsBk(phrases, new RawTemplateItem(dragFavorite).info);
                        }
                    }
                    break;
                case DropAs.Child:
                    // The node becomes the target's child; in the lists, the item is appended at
                    // the end of the folder's Items, so a folder holding 3 items receives it at
                    // index 3.
                    tree.MoveNode(dragNode, dropNode, true);

                    {
                        Guid draggedNodeGuid = new Guid(dragNode.GetValue("ID").ToString());
                        object dragFavorite = dragNode.Tag;
                        bool isDeleted = false;
                        if (dragFavorite != null && Owner.ConnectedBases.GetItem(new TemplateInfo(dragFavorite)) != null)
                        {
                            isDeleted = Owner.ConnectedBases.GetItem(new TemplateInfo(dragFavorite)).Favorites.DeleteItem(draggedNodeGuid, new TemplateInfo(TemplateStatus.Virtual, string.Empty), false);
                        }
                        // DragOver offers Child only for a template over a folder row, so drops it
                        // allows satisfy this folder check.
                        if (dropNode.Tag is FolderItem && (Owner.favorites.DeleteItem(draggedNodeGuid, new TemplateInfo(TemplateStatus.Virtual, string.Empty) , false) || isDeleted))
                        {
                            if (dragFavorite is FolderItem)
                            {
                                (dropNode.Tag as FolderItem).Items.InsertChildFolder((dropNode.Tag as FolderItem).Items.Count, dragFavorite as FolderItem);
                                (dragFavorite as FolderItem).ParentId = (dropNode.Tag as FolderItem).TreeId;
                                (dragFavorite as FolderItem).commitChanges(new RawTemplateItem(dragFavorite).info);
                            }
                            else
                            {
                                (dropNode.Tag as FolderItem).Items.InsertChildTemplate((dropNode.Tag as FolderItem).Items.Count, dragFavorite as TemplateItem);
                                (dragFavorite as TemplateItem).ParentId = (dropNode.Tag as FolderItem).TreeId;
                                (dragFavorite as TemplateItem)._rtfText = (dragFavorite as TemplateItem).RtfText;
                                (dragFavorite as TemplateItem).commitChanges(new RawTemplateItem(dragFavorite).info);
                            }
                            // Rewrites the stored order of the target folder's items.
                            SQLiteAccessor.reindexRowsBk((dropNode.Tag as FolderItem).Items, new RawTemplateItem(dragFavorite).info);
                        }
                    }
                    break;
                case DropAs.Below:
                    CustomDXTreeList.NodeParentNodes(dragNode);
                    indexInParent = CustomDXTreeList.NodeIndex(dragNode);
                    // Mirrors Above with the index shifted by one. Across parents, the node goes
                    // to the target's index plus one, just after the target. Within one parent,
                    // moving up from index 5 to below index 2 gives index 3. Moving down from
                    // index 1 to below index 4 keeps 4, because removing the node already shifted
                    // the target to 3.
                    destinationIndex = CustomDXTreeList.NodeIndex(dropNode);

                    if (dragNode.ParentNode != dropNode.ParentNode)
                    {
                        tree.MoveNode(dragNode, dropNode.ParentNode, true);
                        ++destinationIndex;
                        tree.SetNodeIndex(dragNode, destinationIndex);
                    }
                    else
                    {
                        if (indexInParent > destinationIndex)
                        {
                            ++destinationIndex;
                            tree.SetNodeIndex(dragNode, destinationIndex);
                        }
                        else
                        {
                            tree.SetNodeIndex(dragNode, destinationIndex);
                        }
                    }
                    {
                        Guid draggedNodeGuid = new Guid(dragNode.GetValue("ID").ToString());
                        object dragFavorite = dragNode.Tag;
                        // The local list is tried first, and the base lookup runs only when that
                        // removal fails.
                        if (Owner.favorites.DeleteItem(draggedNodeGuid, new TemplateInfo(TemplateStatus.Virtual, string.Empty), false) || Owner.ConnectedBases.GetItem(new TemplateInfo(dragFavorite).FileName).Favorites.DeleteItem(draggedNodeGuid, new TemplateInfo(TemplateStatus.Virtual, string.Empty), false))
                        {
                            Templates phrases = null;
                            long parentFolderID = -1;
                            SharedItem assignedBase = Owner.ConnectedBases.GetItem(new TemplateInfo(dropNode.Tag).FileName);
                            // As in the Above case, directly under a base's root folder the item
                            // goes into that base's top list.
                            if (dropNode.ParentNode == null || (assignedBase != null && dropNode.ParentNode == assignedBase.SharedFavoriteNode))
                            {
                                if (new TemplateInfo(dragFavorite).Status.HasFlag(TemplateStatus.Shared))
                                {
                                    phrases = assignedBase.Favorites;
                                }
                                else
                                {
                                    phrases = Owner.favorites;
                                }
                            }
                            else
                                if (dropNode.ParentNode.Tag is FolderItem)
                                {
                                    FolderItem dropItem = null;
                                    if (new TemplateInfo(dragFavorite).Status.HasFlag(TemplateStatus.Shared))
                                    {
                                        // Unlike Above, the parent folder is searched only in the
                                        // target's base, not across all connected bases.
                                        dropItem = (FolderItem)assignedBase.Favorites.LookForItem((dropNode.ParentNode.Tag as FolderItem).ID);
                                    }
                                    else
                                    {
                                        dropItem = (FolderItem)Owner.favorites.LookForItem((dropNode.ParentNode.Tag as FolderItem).ID);
                                    }
                                    if (dropItem != null)
                                    {
                                        phrases = dropItem.Items;
                                        parentFolderID = dropItem.TreeId;
                                    }
                                }
                            if (dragFavorite is FolderItem)
                            {
                                phrases.InsertChildFolder(destinationIndex, dragFavorite as FolderItem);
                                (dragFavorite as FolderItem).ParentId = parentFolderID;
                                (dragFavorite as FolderItem).commitChanges(new RawTemplateItem(dragFavorite).info);
                            }
                            else
                            {
                                phrases.InsertChildTemplate(destinationIndex, dragFavorite as TemplateItem);
                                (dragFavorite as TemplateItem).ParentId = parentFolderID;
                                (dragFavorite as TemplateItem)._rtfText = (dragFavorite as TemplateItem).RtfText;
                                (dragFavorite as TemplateItem).commitChanges(new RawTemplateItem(dragFavorite).info);
                            }
                            SQLiteAccessor.reindexRowsBk(phrases, new RawTemplateItem(dragFavorite).info);
                        }
                    }
                    break;
            };
            // Outside standalone mode, every drop that reaches this point ends with the owner
            // saving all changes, even when the list update was skipped.
            if (!Owner.IsStandalone)
            {
                Owner.SaveAllChanges();
            }
            _dropAs = DropAs.Unknown;
        }

        private void onTree_HiddenEditor(object sender, EventArgs e)
        {
            if (FocusedNode != null)
            {
                // Column 0 is the Name column, so the edited text becomes the new name; with no
                // focused node, nothing is renamed.
                Owner.RenameFocusedNode(FocusedNode.GetValue(0).ToString());
            }
        }
    }
}
