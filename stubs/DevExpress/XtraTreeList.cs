// Stand-in for DevExpress.XtraTreeList (TreeList and its nodes, columns, view info and events): a WinForms
// TreeView that keeps a TreeListNode model (values per column) mapped to its TreeNodes, draws each row
// itself through the custom-draw events, and has the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Imitates the DevExpress TreeList on a WinForms TreeView. Each node collection updates its
    /// own list and the TreeView's nodes together. Focus follows the TreeView's selection, except
    /// while ChangeStructure or RemoveNodes is running, so rebuilding the tree does not move the
    /// focus. The node and image chosen during a drag are kept in the view info until the drag
    /// leaves or drops, so OnDrawNode can draw the image beside the row under the pointer. Rows
    /// show only one column's value.
    /// </summary>
    public enum TreeListState { Regular, Editing }

    public enum HitInfoType { None, Button, Cell, Row, RowFooter, RowIndent, RowPreview, SelectImage, StateImage }

    public enum DrawFocusRectStyle { None, CellFocus }

    public enum DragNodesMode { None, Single }

    public enum DropNodesMode { Default, Advanced }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    public class TreeListOptionsDragAndDrop
    {
        public int DragNodesExpandDelay { get; set; }
        public DragNodesMode DragNodesMode { get; set; }
        public DropNodesMode DropNodesMode { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        /// <summary>
        /// The old node is dropped here, so these arguments have no OldNode, unlike the library's
        /// FocusedNodeChangedEventArgs, which carries the previously focused node.
        /// </summary>
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { }
    }

    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, DragEventArgs dragArgs, int imageIndex) : base(node)
        {
            DragArgs = dragArgs;
            ImageIndex = imageIndex;
        }

        public DragEventArgs DragArgs { get; }
        public int ImageIndex { get; set; }
    }

    /// <summary>One painted part of a row; Handled = true keeps the tree from painting it itself.</summary>
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds) { Graphics = graphics; Bounds = bounds; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeIndentEventHandler(object sender, CustomDrawNodeIndentEventArgs e);

    public class CustomDrawNodeIndentEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeIndentEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node) : base(graphics, bounds) { Node = node; }
        public TreeListNode Node { get; }
    }

    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

    public class CustomDrawNodeImagesEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeImagesEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node) : base(graphics, bounds) { Node = node; }
        public TreeListNode Node { get; }
    }

    public delegate void CustomDrawNodeIndicatorEventHandler(object sender, CustomDrawNodeIndicatorEventArgs e);

    public class CustomDrawNodeIndicatorEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeIndicatorEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node) : base(graphics, bounds) { Node = node; }
        public TreeListNode Node { get; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node, TreeListColumn column, string cellText, AppearanceObject appearance)
            : base(graphics, bounds)
        {
            Node = node;
            Column = column;
            CellText = cellText;
            Appearance = appearance;
        }

        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public string CellText { get; }
        public AppearanceObject Appearance { get; }
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node, HitInfoType hitInfoType, Point mousePoint)
        {
            Node = node;
            HitInfoType = hitInfoType;
            MousePoint = mousePoint;
        }

        public TreeListNode Node { get; }
        public HitInfoType HitInfoType { get; }
        public Point MousePoint { get; }
    }

    /// <summary>The node and row at a point of a tree list's client area.</summary>
    public class TreeListHitTest
    {
        internal TreeListHitTest(TreeListNode node, RowInfo rowInfo) { Node = node; RowInfo = rowInfo; }
        public TreeListNode Node { get; }
        public RowInfo RowInfo { get; }
    }

    /// <summary>The node under a dragged node and the index of the drag image drawn beside it.</summary>
    public class DragScrollInfo
    {
        internal TreeListNode Node;
        internal int imageIndex;
    }

    /// <summary>
    /// A tree of nodes with one value per column; each row's cell holds the first visible column's value.
    /// Rows are painted through CustomDrawNodeIndent/Images/Cell: the cell by its handler alone, the images
    /// by the tree unless a handler sets Handled. When AllowDrop is on, a node can be dragged onto the tree;
    /// DragOver/DragDrop handlers do the moving. ShowEditor opens an in-place TextEdit over the focused row.
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private TreeListViewInfo viewInfo;
        private TreeListNode focusedNode, editedNode;
        private int nextId, structureChanging;

        public TreeList()
        {
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            ShowLines = false;
            FullRowSelect = true;
            HideSelection = false;
            Nodes = new TreeListNodes(this, null);
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public new event KeyEventHandler KeyDown;
        public new event NodeEventHandler AfterExpand;
        public new event NodeEventHandler AfterCollapse;
        public event EventHandler HiddenEditor;
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
        public event CustomDrawNodeIndentEventHandler CustomDrawNodeIndent;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        /// <summary>
        /// This event is never raised in this stub and no indicator column is drawn, whatever
        /// ShowIndicator and IndicatorWidth say, unlike the library's TreeList, which paints a row
        /// indicator on the left and raises this event for it.
        /// </summary>
        public event CustomDrawNodeIndicatorEventHandler CustomDrawNodeIndicator;

        public new TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public TreeListPainter Painter { get; } = new TreeListPainter();
        public object SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public int IndicatorWidth { get; set; }

        public int RowHeight { get { return ItemHeight; } set { ItemHeight = value; } }
        public int TreeLevelWidth { get { return Indent; } set { Indent = value; } }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            set { base.BorderStyle = value.ToWinForms(); }
        }

        public TreeListViewInfo ViewInfo { get { return viewInfo ?? (viewInfo = CreateViewInfo()); } }

        protected virtual TreeListViewInfo CreateViewInfo() { return new TreeListViewInfo(this); }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (value == focusedNode)
                    return;
                TreeListNode old = focusedNode;
                focusedNode = value;
                SelectFocusedView();
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }

        public BaseEdit ActiveEditor { get; private set; }

        public TreeListState State { get { return ActiveEditor != null ? TreeListState.Editing : TreeListState.Regular; } }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. The library's TreeList holds back its
        /// layout and data updates between the two calls.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        public void BeginUnboundLoad() { BeginUpdate(); }

        public void EndUnboundLoad() { EndUpdate(); }

        /// <summary>Adds a node (nodeData: null or an array of column values) as the last child of parentNode (null: top level).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, nextId++);
            if (nodeData is object[] values)
                for (int i = 0; i < values.Length; i++)
                    node.SetValue(i, values[i]);
            TreeListNodes target = parentNode == null ? Nodes : parentNode.Nodes;
            ChangeStructure(() => target.InsertCore(target.Count, node));
            return node;
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, FindFirst(n => n.Id == parentNodeId));
        }

        public void DeleteNode(TreeListNode node)
        {
            if (node != null && node.TreeList == this)
                RemoveNodes(node.Owner, new[] { node });
        }

        public void ClearNodes() { Nodes.Clear(); }

        /// <summary>Makes the source node the last child of the destination (null: top level).</summary>
        public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode, bool modifySource)
        {
            if (sourceNode == null || sourceNode == destinationNode || (destinationNode != null && destinationNode.HasAsParent(sourceNode)))
                return false;
            TreeListNodes target = destinationNode == null ? Nodes : destinationNode.Nodes;
            Relocate(sourceNode, target, target.Count);
            return true;
        }

        /// <summary>Moves the node to the given position among its siblings.</summary>
        public void SetNodeIndex(TreeListNode node, int index)
        {
            if (node != null)
                Relocate(node, node.Owner, index);
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            return FindFirst(n => Equals(n.GetValue(fieldName), cellValue));
        }

        /// <summary>The number of rows not hidden by a collapsed parent.</summary>
        public int VisibleNodesCount { get { return VisibleNodes().Count; } }

        public TreeListNode GetNodeByVisibleIndex(int rowVisibleIndex)
        {
            List<TreeListNode> visible = VisibleNodes();
            return rowVisibleIndex >= 0 && rowVisibleIndex < visible.Count ? visible[rowVisibleIndex] : null;
        }

        public void MakeNodeVisible(TreeListNode node) { node?.View.EnsureVisible(); }

        public void InvalidateNode(TreeListNode node)
        {
            Rectangle? row = RowBounds(node);
            if (row.HasValue)
                Invalidate(row.Value);
        }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            TreeListNode node = NodeAt(pt);
            if (node == null)
                return new TreeListHitInfo(null, HitInfoType.None, pt);
            int indentEnd = IndentWidth(node), imagesEnd = CellLeft(node);
            HitInfoType type = HitInfoType.Cell;
            if (pt.X < indentEnd)
                type = pt.X >= indentEnd - Indent && node.HasChildren ? HitInfoType.Button : HitInfoType.RowIndent;
            else if (pt.X < indentEnd + ImageWidth(SelectImageList))
                type = HitInfoType.SelectImage;
            else if (pt.X < imagesEnd)
                type = HitInfoType.StateImage;
            return new TreeListHitInfo(node, type, pt);
        }

        /// <summary>Opens the in-place editor on the focused row's first visible column, if editing is allowed.</summary>
        public void ShowEditor()
        {
            TreeListNode node = FocusedNode;
            TreeListColumn column = Columns.DisplayColumn;
            if (ActiveEditor != null || node == null || column == null || !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit)
                return;
            node.View.EnsureVisible();
            Rectangle row = RowBounds(node) ?? Rectangle.Empty;
            int left = CellLeft(node);
            // The editor is always a plain TextEdit, and the column's ColumnEdit is ignored. The
            // library's TreeList opens the column's ColumnEdit repository item as the in-place
            // editor when one is set.
            var editor = new InplaceEditor { Font = Font, Text = Convert.ToString(node.GetValue(column.AbsoluteIndex)) };
            editor.Bounds = new Rectangle(left, row.Y + Math.Max(0, (row.Height - editor.Height) / 2), Math.Max(20, row.Width - left), editor.Height);
            editor.KeyDown += (s, e) => RaiseEditorKeyDown(e);
            editor.LostFocus += (s, e) => CloseEditor(true);
            editedNode = node;
            ActiveEditor = editor;
            Controls.Add(editor);
            editor.Focus();
        }

        /// <summary>Enter keeps the edited text, Escape drops it; both close the editor.</summary>
        protected virtual void RaiseEditorKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                return;
            e.Handled = e.SuppressKeyPress = true;
            CloseEditor(e.KeyCode == Keys.Enter);
        }

        private void CloseEditor(bool keepText)
        {
            BaseEdit editor = ActiveEditor;
            if (editor == null)
                return;
            ActiveEditor = null;
            if (keepText && editedNode != null && Columns.DisplayColumn != null)
                editedNode.SetValue(Columns.DisplayColumn.AbsoluteIndex, editor.Text);
            editedNode = null;
            Controls.Remove(editor);
            editor.Dispose();
            Focus();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The in-place editor: it keeps Enter and Escape for itself.</summary>
        private class InplaceEditor : TextEdit
        {
            protected override bool IsInputKey(Keys keyData)
            {
                return keyData == Keys.Enter || keyData == Keys.Escape || base.IsInputKey(keyData);
            }
        }

        /// <summary>Shows the drag image the DragOver handlers chose beside the row under the pointer.</summary>
        internal void InvalidateDragArrow()
        {
            Invalidate();
        }

        /// <summary>
        /// KeyDown comes before the tree's own keyboard navigation, which a handler can stop with Handled. Left and
        /// Right (expand, collapse, to the parent or first child) are the KeyDown handlers' alone.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
            // Because Left and Right never reach the TreeView, a tree with no such KeyDown handler
            // neither expands nor collapses on these keys. The library's TreeList does both by
            // itself.
            if (!e.Handled && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                base.OnKeyDown(e);
        }

        protected virtual void OnMouseWheelCore(MouseEventArgs e) { base.OnMouseWheel(e); }

        protected override void OnMouseWheel(MouseEventArgs e) { OnMouseWheelCore(e); }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (structureChanging == 0)
                FocusedNode = e.Node?.Tag as TreeListNode;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (e.Node?.Tag is TreeListNode node)
                AfterExpand?.Invoke(this, new NodeEventArgs(node));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (e.Node?.Tag is TreeListNode node)
                AfterCollapse?.Invoke(this, new NodeEventArgs(node));
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (AllowDrop && State == TreeListState.Regular && e.Button == MouseButtons.Left && (e.Item as TreeNode)?.Tag is TreeListNode node)
            {
                FocusedNode = node;
                DoDragDrop(node, DragDropEffects.Move);
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeListNode)) ? DragDropEffects.Move : DragDropEffects.None;
            base.OnDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeListNode)) ? DragDropEffects.Move : DragDropEffects.None;
            TreeListNode node = NodeAt(PointToClient(new Point(e.X, e.Y)));
            DragScrollInfo info = ViewInfo.dragInfo ?? (ViewInfo.dragInfo = new DragScrollInfo());
            info.Node = node;
            info.imageIndex = -1;
            base.OnDragOver(e);
            var args = new CalcNodeDragImageIndexEventArgs(node, e, info.imageIndex);
            CalcNodeDragImageIndex?.Invoke(this, args);
            info.imageIndex = args.ImageIndex;
            InvalidateDragArrow();
        }

        protected override void OnDragLeave(EventArgs e)
        {
            ViewInfo.dragInfo = null;
            Invalidate();
            base.OnDragLeave(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            ViewInfo.dragInfo = null;
            Invalidate();
            base.OnDragDrop(e);
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            var node = e.Node.Tag as TreeListNode;
            Rectangle? bounds = RowBounds(node);
            if (!bounds.HasValue)
                return;
            Rectangle row = bounds.Value;
            Graphics g = e.Graphics;
            using (var back = new SolidBrush(BackColor))
                g.FillRectangle(back, row);

            int indentEnd = IndentWidth(node);
            CustomDrawNodeIndent?.Invoke(this, new CustomDrawNodeIndentEventArgs(g, new Rectangle(row.X, row.Y, indentEnd, row.Height), node));
            if (node.HasChildren)
                DrawExpandButton(g, new Rectangle(indentEnd - Indent, row.Y, Indent, row.Height), node.Expanded);

            int selectWidth = ImageWidth(SelectImageList), imagesEnd = CellLeft(node);
            var images = new CustomDrawNodeImagesEventArgs(g, new Rectangle(indentEnd, row.Y, imagesEnd - indentEnd, row.Height), node);
            CustomDrawNodeImages?.Invoke(this, images);
            if (!images.Handled)
            {
                DrawImage(g, SelectImageList, node.Focused ? node.SelectImageIndex : node.ImageIndex, indentEnd, row);
                DrawImage(g, StateImageList, node.StateImageIndex, indentEnd + selectWidth, row);
            }

            TreeListColumn column = Columns.DisplayColumn;
            AppearanceObject source = node.Focused ? Appearance.FocusedRow : Appearance.Row;
            var appearance = new AppearanceObject
            {
                Font = source.Options.UseFont ? source.Font : Font,
                ForeColor = source.Options.UseForeColor ? source.ForeColor : (node.Focused ? SystemColors.HighlightText : ForeColor)
            };
            Rectangle cellBounds = new Rectangle(imagesEnd, row.Y, Math.Max(0, row.Right - imagesEnd), row.Height);
            // Only one cell per row is raised, for the first visible column, and the tree never
            // paints it. When no handler draws it, the cell stays blank. The library's TreeList
            // raises this event for every visible column and draws the cell text itself unless a
            // handler sets Handled.
            CustomDrawNodeCell?.Invoke(this, new CustomDrawNodeCellEventArgs(g, cellBounds, node, column, Convert.ToString(node.GetValue(column == null ? 0 : column.AbsoluteIndex)), appearance));

            DragScrollInfo drag = ViewInfo.dragInfo;
            Image arrow = drag != null && drag.Node == node ? Painter.NodeDragImages[drag.imageIndex] : null;
            if (arrow != null)
                g.DrawImage(arrow, row.X, row.Y + (row.Height - arrow.Height) / 2, arrow.Width, arrow.Height);
        }

        /// <summary>The row of a node shown in the client area (full width), or null.</summary>
        internal Rectangle? RowBounds(TreeListNode node)
        {
            if (node == null || node.View.TreeView != this || !node.View.IsVisible)
                return null;
            return new Rectangle(0, node.View.Bounds.Y, ClientSize.Width, ItemHeight);
        }

        /// <summary>
        /// The node of the row at the point, its indent included (Mono's HitTest finds no node there);
        /// only a node whose row is shown (RowBounds), as callers read the row with the node.
        /// </summary>
        internal TreeListNode NodeAt(Point pt)
        {
            TreeListNode node = GetNodeAt(pt)?.Tag as TreeListNode;
            return RowBounds(node) != null ? node : null;
        }

        /// <summary>Runs a change of the node structure without taking the TreeView's selection changes as focus changes.</summary>
        internal void ChangeStructure(Action change)
        {
            structureChanging++;
            try { change(); }
            finally { structureChanging--; }
            SelectFocusedView();
        }

        /// <summary>
        /// Takes nodes out of a node collection. When the focused node goes with them, the focus passes to
        /// the next remaining sibling (else the previous one, else the parent) once they are gone.
        /// </summary>
        internal void RemoveNodes(TreeListNodes owner, ICollection<TreeListNode> removed)
        {
            TreeListNode next = focusedNode, gone = null;
            foreach (TreeListNode node in removed)
                if (focusedNode != null && (focusedNode == node || focusedNode.HasAsParent(node)))
                    gone = node;
            if (gone != null)
            {
                next = null;
                for (int i = owner.IndexOf(gone) + 1; next == null && i < owner.Count; i++)
                    next = removed.Contains(owner[i]) ? null : owner[i];
                for (int i = owner.IndexOf(gone) - 1; next == null && i >= 0; i--)
                    next = removed.Contains(owner[i]) ? null : owner[i];
                next = next ?? gone.ParentNode;
            }
            structureChanging++;
            try
            {
                foreach (TreeListNode node in removed)
                    owner.RemoveCore(node);
            }
            finally { structureChanging--; }
            if (next != focusedNode)
                FocusedNode = next;
            else
                SelectFocusedView();
        }

        private void SelectFocusedView()
        {
            structureChanging++;
            try { SelectedNode = focusedNode?.View; }
            finally { structureChanging--; }
        }

        /// <summary>
        /// Mono's tree collapses a selected node that is taken out; the selection is cleared first, so a moved node
        /// keeps its expanded state and raises no collapse.
        /// </summary>
        private void Relocate(TreeListNode node, TreeListNodes target, int index)
        {
            ChangeStructure(() =>
            {
                SelectedNode = null;
                node.Owner.RemoveCore(node);
                target.InsertCore(Math.Max(0, Math.Min(index, target.Count)), node);
            });
        }

        private int IndentWidth(TreeListNode node) { return (node.Level + 1) * Indent; }

        /// <summary>Where a node's cell starts: after its indent and images.</summary>
        private int CellLeft(TreeListNode node) { return IndentWidth(node) + ImageWidth(SelectImageList) + ImageWidth(StateImageList); }

        private static int ImageWidth(object images) { return images is ImageList list ? list.ImageSize.Width + 2 : 0; }

        private static void DrawImage(Graphics g, object images, int index, int x, Rectangle row)
        {
            if (images is ImageList list && index >= 0 && index < list.Images.Count)
                g.DrawImage(list.Images[index], x + 1, row.Y + (row.Height - list.ImageSize.Height) / 2, list.ImageSize.Width, list.ImageSize.Height);
        }

        private void DrawExpandButton(Graphics g, Rectangle area, bool expanded)
        {
            int size = Math.Min(9, Math.Min(area.Width, area.Height) - 2);
            var box = new Rectangle(area.X + (area.Width - size) / 2, area.Y + (area.Height - size) / 2, size, size);
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                g.DrawRectangle(pen, box);
                int midY = box.Y + size / 2, midX = box.X + size / 2;
                g.DrawLine(pen, box.X + 2, midY, box.Right - 2, midY);
                if (!expanded)
                    g.DrawLine(pen, midX, box.Y + 2, midX, box.Bottom - 2);
            }
        }

        private List<TreeListNode> VisibleNodes()
        {
            var result = new List<TreeListNode>();
            AddNodes(Nodes, true, result);
            return result;
        }

        private TreeListNode FindFirst(Predicate<TreeListNode> match)
        {
            var order = new List<TreeListNode>();
            AddNodes(Nodes, false, order);
            return order.Find(match);
        }

        /// <summary>Adds the nodes in row order; with visibleOnly, not the children of a collapsed node.</summary>
        private static void AddNodes(TreeListNodes nodes, bool visibleOnly, List<TreeListNode> result)
        {
            foreach (TreeListNode node in nodes)
            {
                result.Add(node);
                if (!visibleOnly || node.Expanded)
                    AddNodes(node.Nodes, visibleOnly, result);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a TreeList: its column values, tag, images and children.</summary>
    public class TreeListNode
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();
        private int imageIndex = -1, selectImageIndex = -1, stateImageIndex = -1;

        internal TreeListNode(TreeList treeList, int id)
        {
            TreeList = treeList;
            Id = id;
            Nodes = new TreeListNodes(treeList, this);
            View = new TreeNode { Tag = this };
        }

        /// <summary>The TreeView node that shows this node.</summary>
        internal readonly TreeNode View;

        public TreeList TreeList { get; }
        public int Id { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public object Tag { get; set; }

        internal TreeListNodes Owner { get { return ParentNode == null ? TreeList.Nodes : ParentNode.Nodes; } }

        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; TreeList.InvalidateNode(this); } }
        public int SelectImageIndex { get { return selectImageIndex; } set { selectImageIndex = value; TreeList.InvalidateNode(this); } }
        public int StateImageIndex { get { return stateImageIndex; } set { stateImageIndex = value; TreeList.InvalidateNode(this); } }

        public bool Expanded
        {
            get { return View.IsExpanded; }
            set
            {
                if (value)
                    View.Expand();
                else
                    View.Collapse();
            }
        }

        public bool HasChildren { get { return Nodes.Count > 0; } }
        public TreeListNode FirstNode { get { return Nodes.FirstNode; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public bool Focused { get { return TreeList.FocusedNode == this; } }
        public bool Selected { get { return Focused; } }

        /// <summary>The top-level node this node is under (itself at the top level).</summary>
        public TreeListNode RootNode
        {
            get
            {
                TreeListNode node = this;
                while (node.ParentNode != null)
                    node = node.ParentNode;
                return node;
            }
        }

        public bool HasAsParent(TreeListNode parentNode)
        {
            for (TreeListNode node = ParentNode; node != null; node = node.ParentNode)
                if (node == parentNode)
                    return true;
            return false;
        }

        /// <summary>The value of a column given by its index, its FieldName or the column itself.</summary>
        public object GetValue(object columnID)
        {
            object value;
            return values.TryGetValue(TreeList.Columns.IndexOf(columnID), out value) ? value : null;
        }

        public void SetValue(object columnID, object value)
        {
            int index = TreeList.Columns.IndexOf(columnID);
            if (index < 0)
                return;
            values[index] = value;
            TreeListColumn display = TreeList.Columns.DisplayColumn;
            if (index == (display == null ? 0 : display.AbsoluteIndex))
                View.Text = Convert.ToString(value);
            TreeList.InvalidateNode(this);
        }
    }

    /// <summary>The children of a node (or the top-level nodes), kept in step with the TreeView's nodes.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> list = new List<TreeListNode>();
        private readonly TreeList treeList;
        private readonly TreeListNode owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner)
        {
            this.treeList = treeList;
            this.owner = owner;
        }

        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }
        public TreeListNode LastNode { get { return list.Count > 0 ? list[list.Count - 1] : null; } }
        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }

        public void Clear() { treeList.RemoveNodes(this, list.ToArray()); }

        private TreeNodeCollection Views { get { return owner == null ? ((TreeView)treeList).Nodes : owner.View.Nodes; } }

        internal void InsertCore(int index, TreeListNode node)
        {
            list.Insert(index, node);
            node.ParentNode = owner;
            Views.Insert(index, node.View);
        }

        internal void RemoveCore(TreeListNode node)
        {
            list.Remove(node);
            node.View.Remove();
        }


        public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class TreeListColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

        /// <summary>The column's position in the tree's Columns (the index of its node values).</summary>
        public int AbsoluteIndex { get; internal set; }
    }

    public class TreeListColumnCollection
    {
        private readonly List<TreeListColumn> list = new List<TreeListColumn>();

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                column.AbsoluteIndex = list.Count;
                list.Add(column);
            }
        }

        /// <summary>The column whose values the rows show: the visible column with the lowest VisibleIndex.</summary>
        internal TreeListColumn DisplayColumn
        {
            get
            {
                TreeListColumn result = null;
                foreach (TreeListColumn column in list)
                    if (column.Visible && column.VisibleIndex >= 0 && (result == null || column.VisibleIndex < result.VisibleIndex))
                        result = column;
                return result;
            }
        }

        /// <summary>The index of a column given by index, FieldName or the column itself (-1 if none).</summary>
        internal int IndexOf(object columnID)
        {
            if (columnID is int index)
                return index;
            if (columnID is TreeListColumn column)
                return list.IndexOf(column);
            return list.FindIndex(c => c.FieldName == columnID as string);
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class RowInfo : Utils.Drawing.GraphicsInfoArgs
    {
        internal RowInfo(Rectangle bounds) { Bounds = bounds; }
    }

    /// <summary>The rows currently laid out in the client area, by node.</summary>
    public class RowsInfo
    {
        private readonly TreeList treeList;

        internal RowsInfo(TreeList treeList) { this.treeList = treeList; }

        public RowInfo this[TreeListNode node]
        {
            get
            {
                Rectangle? bounds = treeList.RowBounds(node);
                return bounds.HasValue ? new RowInfo(bounds.Value) : null;
            }
        }
    }

    /// <summary>The layout of a tree list's rows.</summary>
    public class TreeListViewInfo
    {
        internal DragScrollInfo dragInfo;

        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
            RowsInfo = new RowsInfo(treeList);
        }

        public TreeList TreeList { get; }
        public RowsInfo RowsInfo { get; }

        public TreeListHitTest GetHitTest(Point pt)
        {
            TreeListNode node = TreeList.NodeAt(pt);
            return new TreeListHitTest(node, RowsInfo[node]);
        }
    }
}

namespace DevExpress.XtraTreeList.Painter
{
    public class TreeListPainter
    {
        /// <summary>The images shown beside the row a node is dragged over.</summary>
        public ImageCollection NodeDragImages { get; } = new ImageCollection();
    }
}
