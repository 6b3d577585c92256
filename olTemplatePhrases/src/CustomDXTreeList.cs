/*
 * Extends the DevExpress tree list to show template folders and templates with owner-drawn rows.
 * Each custom-drawn node part is painted in one background colour chosen from focus and hover
 * state. The hovered row gets a paste icon at the left and a dots icon at the right, and search
 * words are marked in the Name column. Mouse movement sets three hover fields whose setters
 * repaint the affected rows, and hovering starts a timer-delayed tooltip. The build methods turn
 * Templates collections into nodes, keeping each FolderItem or TemplateItem in the node Tag and
 * picking images by their fixed order in fillImageList; the expand and collapse handlers write the
 * state back so a rebuild restores it.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.NativeMethods;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public class CustomDXTreeList : DevExpress.XtraTreeList.TreeList
    {
        /// <summary>
        /// Explicit DPI, or -1 while none has been set, in which case the DPI getter falls back to
        /// DPIUtils.DPI.
        /// </summary>
        private int dpi = -1;

        private float dpiFactor = 1.0f;

        private int btnTreePasteWidth = 20;

        private int btnTreePastePadding = 3;

        private bool isMouseIn;

        private int textRectIndent = 2;

        public string TextToHighlight = string.Empty;

        public bool EnablePasteButton = true;

        public PictureBox progressBox;

        private Point tooltipPoint = Point.Empty;

        public bool showProgress;

        private ImageList treeImages;

        private ObroVik.AddIns.AdxControls.Tooltip tooltip;

        private string tooltipText;

        private TreeListNode tooltipNode;

        private Timer tooltipTimer;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                // Unset: report the current system value without storing it, so each read follows
                // DPIUtils.DPI as it is at that moment.
                if (dpi == -1)
                {
                    return Convert.ToInt32(DPIUtils.DPI);
                }

                return dpi;
            }

            set
            {
                // Same value: skip rebuilding sizes, fonts and images.
                if (dpi == value)
                {
                    return;
                }

                dpi = value;
                // setDPI reads the DPI getter, so the field must be stored before it runs.
                setDPI();
                // Repaint so rows draw with the new sizes and fonts.
                Invalidate();
            }
        }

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
                if (dpiFactor == value)
                {
                    return;
                }

                dpiFactor = value;
            }
        }

        /// <summary>
        /// Setting it shows or hides the centred progress picture, dims the tree in OnPaint and
        /// switches input to the window off or on; see setShowProgress.
        /// </summary>
        public bool ShowProgress
        {
            get
            {
                return showProgress;
            }

            set
            {
                if (showProgress == value)
                {
                    return;
                }

                showProgress = value;
                // Runs only on a real change and after the field is set, since OnPaint reads
                // ShowProgress.
                setShowProgress(showProgress);
            }
        }

        /// <summary>
        /// Row under the mouse pointer, set by OnMouseMove; it drives the hover background, the
        /// paste icon and the dots icon.
        /// </summary>
        private TreeListNode _highlightedNode;

        private TreeListNode highlightedNode
        {
            get { return _highlightedNode; }
            set
            {
                // Unchanged node: avoids repainting on every mouse move within the same row.
                if (_highlightedNode == value)
                    return;

                // The old node is kept so both the row losing the hover and the row gaining it
                // repaint; moving from row A to row B invalidates A, then B.
                TreeListNode lastNode = _highlightedNode;
                _highlightedNode = value;

                if (lastNode != null)
                    this.InvalidateNode(lastNode);

                if (_highlightedNode != null)
                    this.InvalidateNode(_highlightedNode);
            }
        }

        /// <summary>
        /// Row whose left paste zone the pointer is over; its paste icon gets a background box.
        /// </summary>
        private TreeListNode _pasteHighlightedNode;

        private TreeListNode pasteHighlightedNode
        {
            get { return _pasteHighlightedNode; }
            set
            {
                if (_pasteHighlightedNode == value)
                    return;

                // Same pattern as highlightedNode: repaint the previous node and the new one.
                TreeListNode lastNode = _pasteHighlightedNode;
                _pasteHighlightedNode = value;

                if (lastNode != null)
                    this.InvalidateNode(lastNode);

                if (_pasteHighlightedNode != null)
                    this.InvalidateNode(_pasteHighlightedNode);
            }
        }

        /// <summary>
        /// Row whose right dots zone the pointer is over; its dots icon gets a background box.
        /// </summary>
        private TreeListNode _ellipsisHighlightedNode;

        private TreeListNode ellipsisHighlightedNode
        {
            get { return _ellipsisHighlightedNode; }
            set
            {
                if (_ellipsisHighlightedNode == value)
                    return;

                TreeListNode lastNode = _ellipsisHighlightedNode;
                _ellipsisHighlightedNode = value;

                if (lastNode != null)
                    this.InvalidateNode(lastNode);

                if (_ellipsisHighlightedNode != null)
                    this.InvalidateNode(_ellipsisHighlightedNode);
            }
        }

        /// <summary>
        /// Applies the fixed look, builds sizes and images for the DPI, and hooks the custom-draw,
        /// expand, collapse, click and editor events.
        /// </summary>
        public CustomDXTreeList()
            : base()
        {
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            setDPI();

            // Focused, selected and hidden-selection rows share one colour and font, with the Use
            // flags set so these appearances take effect over the skin.
            this.Appearance.Row.ForeColor = Styles.DefaultTextColor;
            this.Appearance.Row.Options.UseForeColor = true;

            this.Font = Styles.defaultFont;
            // The control's own focus frame is off; on_CustomDrawNodeCell draws a frame around the
            // focused row instead.
            this.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;

            this.Appearance.Row.Font = Styles.defaultFont;
            this.Appearance.FocusedCell.BackColor = Styles.TreeFocusedCellColor;
            this.Appearance.FocusedCell.Font = Styles.defaultFont;
            this.Appearance.FocusedCell.ForeColor = Styles.DefaultTextColor;
            this.Appearance.FocusedCell.Options.UseBackColor = true;
            this.Appearance.FocusedCell.Options.UseFont = true;
            this.Appearance.FocusedCell.Options.UseForeColor = true;
            this.Appearance.FocusedRow.BackColor = Styles.TreeFocusedCellColor;
            this.Appearance.FocusedRow.Font = Styles.defaultFont;
            this.Appearance.FocusedRow.ForeColor = Styles.DefaultTextColor;
            this.Appearance.FocusedRow.Options.UseBackColor = true;
            this.Appearance.FocusedRow.Options.UseFont = true;
            this.Appearance.FocusedRow.Options.UseForeColor = true;
            this.Appearance.HideSelectionRow.BackColor = Styles.TreeFocusedCellColor;
            this.Appearance.HideSelectionRow.Font = Styles.defaultFont;
            this.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.Appearance.HideSelectionRow.Options.UseFont = true;
            this.Appearance.OddRow.Font = Styles.defaultFont;
            this.Appearance.OddRow.ForeColor = Styles.DefaultTextColor;
            this.Appearance.OddRow.Options.UseFont = true;
            this.Appearance.OddRow.Options.UseForeColor = true;
            this.Appearance.Row.Font = Styles.defaultFont;
            this.Appearance.Row.ForeColor = Styles.DefaultTextColor;
            this.Appearance.Row.Options.UseFont = true;
            this.Appearance.Row.Options.UseForeColor = true;
            this.Appearance.SelectedRow.BackColor = Styles.TreeFocusedCellColor;
            this.Appearance.SelectedRow.Font = Styles.defaultFont;
            this.Appearance.SelectedRow.ForeColor = Styles.DefaultTextColor;
            this.Appearance.SelectedRow.Options.UseBackColor = true;
            this.Appearance.SelectedRow.Options.UseFont = true;
            this.Appearance.SelectedRow.Options.UseForeColor = true;

            // Base row height; the setDPI call right after replaces it and the fonts set above
            // with DPI-scaled values.
            this.RowHeight = 30;
            setDPI();

            fillImageList();
            // Uses the skin named by DPIImages instead of the application-wide default look.
            LookAndFeel.SkinName = DPIImages.SkinName;
            LookAndFeel.UseDefaultLookAndFeel = false;

            // Indicator, indent, image and cell parts all paint through drawBackGround, so a row
            // shows one background colour across its parts.
            this.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.on_CalcNodeDragImageIndex);
            this.CustomDrawNodeIndent += new DevExpress.XtraTreeList.CustomDrawNodeIndentEventHandler(this.on_CustomDrawNodeIndent);
            this.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.on_CustomDrawNodeImages);
            this.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.on_CustomDrawNodeCell);
            this.CustomDrawNodeIndicator += new DevExpress.XtraTreeList.CustomDrawNodeIndicatorEventHandler(this.on_CustomDrawNodeIndicator);

            // The build methods unsubscribe these two handlers while they create nodes and
            // subscribe them again at the end.
            this.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
            this.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);

            this.Click += new EventHandler(on_Click);

            // HiddenEditor switches Editable back off, so the editor opens only through
            // SetRenameMode.
            this.HiddenEditor += new EventHandler(on_HiddenEditor);
        }

        /// <summary>
        /// Scales the base sizes 20, 3, 2, 30 and 30 for paste width, paste padding, text indent,
        /// row height and per-level indent by the DPI. It then gives every row appearance a font
        /// cached for that DPI and rebuilds the image list.
        /// </summary>
        private void setDPI()
        {
            btnTreePasteWidth = DPIUtils.GetDPISize(20, DPI);
            btnTreePastePadding = DPIUtils.GetDPISize(3, DPI);
            textRectIndent = DPIUtils.GetDPISize(2, DPI);
            this.RowHeight = DPIUtils.GetDPISize(30, DPI);
            this.TreeLevelWidth = DPIUtils.GetDPISize(30, DPI);
            // CachedFonts returns a DPI-specific version of defaultFont; all row appearances get
            // the same instance.
            Font font = ObroVik.AddIns.Styles.CachedFonts.GetFont(Styles.defaultFont, DPI);
            this.Appearance.Row.Font = font;
            this.Appearance.FocusedCell.Font = font;
            this.Appearance.FocusedRow.Font = font;
            this.Appearance.HideSelectionRow.Font = font;
            this.Appearance.OddRow.Font = font;
            this.Appearance.Row.Font = font;
            this.Appearance.SelectedRow.Font = font;

            fillImageList();
        }

        /// <summary>
        /// Pairs with SetRenameMode: once the in-place editor closes, the tree goes back to
        /// read-only, so a click or key does not reopen it.
        /// </summary>
        private void on_HiddenEditor(object sender, EventArgs e)
        {
            this.OptionsBehavior.Editable = false;
        }

        /// <summary>
        /// The indicator column gets the row background too, so it does not stand apart from the
        /// row.
        /// </summary>
        private void on_CustomDrawNodeIndicator(object sender, CustomDrawNodeIndicatorEventArgs e)
        {
            drawBackGround(e.Node, e);
        }

        /// <summary>
        /// Starts at the first root and follows the first child at each level down to a node with
        /// no children, whether expanded or not; root A with children B and C, where B has child D,
        /// gives D.
        /// </summary>
        public TreeListNode GetFirstNode()
        {
            if (this == null)
                return null;

            TreeListNode node = this.Nodes.FirstNode;
            while (node.Nodes.FirstNode != null)
                node = node.Nodes.FirstNode;

            return node;
        }

        /// <summary>
        /// Follows the last child from the last root down to a leaf, which is the last node in
        /// depth-first order regardless of expansion.
        /// </summary>
        public TreeListNode GetLastNode()
        {
            if (this == null)
                return null;

            TreeListNode node = this.Nodes.LastNode;
            while (node.Nodes.LastNode != null)
                node = node.Nodes.LastNode;

            return node;
        }

        /// <summary>
        /// Like GetLastNode, but descends only through expanded nodes, giving the bottom row as
        /// displayed; a collapsed last root is returned itself even if it has children.
        /// </summary>
        public TreeListNode GetLastVisibleNode()
        {
            if (this == null)
                return null;

            TreeListNode node = this.Nodes.LastNode;
            while (node.Expanded == true && node.Nodes.LastNode != null)
                node = node.Nodes.LastNode;

            return node;
        }

        /// <summary>
        /// Creates a fresh list of 16 px images scaled for the DPI at 32-bit colour. The index
        /// meaning comes from the order: 0 and 1 are folder images, 2 to 11 the S_1 to S_0 sprites,
        /// 12 to 15 new mail, reply, reply all and forward, 16 and 18 the shared folder image and
        /// 17 the favourites image. The handlers and build methods depend on 0, 1, 16 and 18; the
        /// list serves as both state and select image list.
        /// </summary>
        private void fillImageList()
        {
            treeImages = new System.Windows.Forms.ImageList();
            treeImages.ImageSize = new System.Drawing.Size(DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
            treeImages.ColorDepth = ColorDepth.Depth32Bit;

            treeImages.Images.Clear();

            treeImages.Images.Add(AddinDPISprites.Folder.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.Folder.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_1.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_2.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_3.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_4.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_5.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_6.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_7.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_8.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_9.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_0.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_NewMail.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_Reply.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_ReplyAll.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.S_Forward.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.SharedFolder.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.FavoritesTree.GetImage(DPI));
            treeImages.Images.Add(AddinDPISprites.SharedFolder.GetImage(DPI));
            StateImageList = treeImages;
            SelectImageList = treeImages;
        }

        /// <summary>
        /// Position of the node among its siblings: in the parent's child collection, or in the
        /// tree's root collection for a top-level node; -1 for a null node or one not found.
        /// </summary>
        public static int NodeIndex(TreeListNode node)
        {
            if (node != null)
            {
                if (node.ParentNode != null)
                {
                    if (node.ParentNode.Nodes != null)
                    {
                        return (node.ParentNode.Nodes.IndexOf(node));
                    }
                }
                else if (node.TreeList.Nodes != null)
                {
                    return (node.TreeList.Nodes.IndexOf(node));
                }
            }
            return -1;
        }

        /// <summary>
        /// Collection that holds the node, the same one NodeIndex searches: the parent's children,
        /// or the tree's roots for a top-level node; null for a null node.
        /// </summary>
        public static TreeListNodes NodeParentNodes(TreeListNode node)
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
            return null;
        }

        /// <summary>
        /// No drag image when there is no node under the drag or the drop is refused; otherwise the
        /// index the control computed is left unchanged.
        /// </summary>
        private void on_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            if (e.Node == null || e.DragArgs.Effect == DragDropEffects.None)
            {
                e.ImageIndex = -1;
                return;
            }
        }

        /// <summary>
        /// Gives the tree keyboard focus on click, which also lets drawBackGround use the
        /// focused-and-selected colour for the focused row.
        /// </summary>
        private void on_Click(object sender, EventArgs e)
        {
            if (sender is Control && !(sender as Control).Focused)
                (sender as Control).Focus();
        }

        /// <summary>
        /// Records the expanded state on the FolderItem so the build methods can restore it, and
        /// switches to the expanded image: 18 for a shared top-level folder, else 0. Template nodes
        /// carry no FolderItem and are left alone.
        /// </summary>
        private void on_AfterExpand(object sender, NodeEventArgs e)
        {
            FolderItem fItem = e.Node.Tag as FolderItem;
            if (fItem != null)
            {
                fItem.Expanded = true;
                if (e.Node.Level == 0 && fItem.info.Status.HasFlag(TemplateStatus.Shared))
                    e.Node.ImageIndex = 18;
                else
                    e.Node.ImageIndex = 0;

                // The select image follows, so the icon stays the same when the node gets focus.
                e.Node.SelectImageIndex = e.Node.ImageIndex;
            }
        }

        /// <summary>
        /// Mirror of on_AfterExpand: records the collapsed state and uses image 16 for a shared
        /// top-level folder, else 1.
        /// </summary>
        private void on_AfterCollapse(object sender, NodeEventArgs e)
        {
            FolderItem fItem = e.Node.Tag as FolderItem;
            if (fItem != null)
            {
                fItem.Expanded = false;
                if (e.Node.Level == 0 && fItem.info.Status.HasFlag(TemplateStatus.Shared))
                    e.Node.ImageIndex = 16;
                else
                    e.Node.ImageIndex = 1;

                e.Node.SelectImageIndex = e.Node.ImageIndex;
            }
        }

        /// <summary>
        /// Draws the whole cell itself, in this order: background, dots icon on the hovered row,
        /// search highlights, single-line text with an ellipsis, and a focus frame around the
        /// focused row.
        /// </summary>
        private void on_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            drawBackGround(e.Node, e);
            e.Handled = true;

            // Rectangle.Empty for rows not under the pointer, so only the hovered row gives up
            // text width to the icon.
            Rectangle buttonRect = drawEllipsisButton(e.Node, e);

            // A 200 px cell on the hovered row with a 16 px dots icon leaves 200 - 22 = 178 px for
            // text; the height loses textRectIndent.
            Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - buttonRect.Width, e.Bounds.Height - textRectIndent);
            // Line breaks become spaces so multi-line names fit one row; CRLF turns into one
            // space, and a lone CR or LF into one space each.
            string text = e.CellText.Replace(Environment.NewLine, " ").Replace("\n", " ").Replace("\r", " ");

            if (!string.IsNullOrEmpty(TextToHighlight)) //highlight
            {
                // While a search text is set, only Name cells go on to highlight and draw text;
                // other columns return with just their background.
                if (e.Column.FieldName != "Name")
                    return;

                List<string> words = new List<string>();
                // Each space-separated word is matched on its own, and only its first occurrence
                // in the cell is marked.
                string[] ww = TextToHighlight.Split(' ');
                words.Capacity = ww.Length;
                words.AddRange(ww);

                Color color = ColorTranslator.FromHtml("#FFEE80");
                Color colorS = ColorTranslator.FromHtml("#FFEE80");

                for (int index = 0; index < words.Capacity; index++)
                {
                    string word = words[index];
                    string cellText = text;

                    // Case is ignored by lowering both sides; cell "Reply later" with word "LATER"
                    // gives pos 6.
                    int pos = cellText.ToLower().IndexOf(word.ToLower());
                    if (pos >= 0)
                    {
                        Rectangle rr = new Rectangle();
                        rr.Y = e.Bounds.Y + (2);
                        rr.Height = e.Bounds.Height - 5;

                        // The text before the match is measured to find where the box starts, and
                        // the match itself to find its width, with the same no-padding flag the
                        // text drawing below uses so the box lines up with the glyphs.
                        string s1 = cellText.Substring(0, pos);
                        string s2 = cellText.Substring(pos, word.Length);

                        Size b1 = TextRenderer.MeasureText(e.Graphics, s1, e.Appearance.Font, Size.Empty, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                        Size b2 = TextRenderer.MeasureText(e.Graphics, s2, e.Appearance.Font, Size.Empty, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                        // A prefix of 5 px or less counts as none: the box starts at the cell edge
                        // and is one pixel narrower. With "Reply " measuring 40 px and "later" 30
                        // px, the box spans x + 40 to x + 70.
                        if (b1.Width > 5)
                        {
                            rr.X = e.Bounds.X + b1.Width;
                            rr.Width = b2.Width;
                        }
                        else
                        {
                            rr.X = e.Bounds.X;
                            rr.Width = b2.Width - 1;
                        }

                        SolidBrush anotherBackBrush = null;
                        if (e.Node.Selected)
                        {
                            anotherBackBrush = new SolidBrush(color);
                        }
                        else
                        {
                            anotherBackBrush = new SolidBrush(colorS);
                        }

                        // A box that would end past the text area, such as under the dots icon, is
                        // not drawn.
                        if (rr.Right <= r.Right)
                            e.Graphics.FillRectangle(anotherBackBrush, rr);

                        anotherBackBrush.Dispose();
                    }
                }
            }

            // Text goes on top of background and highlights, centred vertically and cut with an
            // ellipsis when wider than r.
            TextRenderer.DrawText(e.Graphics, text, e.Appearance.Font, r, e.Appearance.ForeColor,
            TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping
            | TextFormatFlags.NoPrefix |
            TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);


            // Drawn only when both node and tree have focus, matching the focused-colour choice in
            // drawBackGround.
            if (e.Node.Focused && e.Node.TreeList.Focused)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, ViewInfo.RowsInfo[e.Node].Bounds);
            }
        }

        /// <summary>
        /// Paints the images area with the row background; e.Handled stays unset, so the control
        /// still draws the node images over it.
        /// </summary>
        private void on_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            drawBackGround(e.Node, e);
        }

        /// <summary>
        /// Replaces the default indent drawing with the row background and, on the hovered template
        /// row while the pointer is inside, adds the paste icon there.
        /// </summary>
        private void on_CustomDrawNodeIndent(object sender, CustomDrawNodeIndentEventArgs e)
        {
            drawBackGround(e.Node, e);

            // ImageIndex 0, 1, 16 and 18 are the folder images set by the build methods and expand
            // handlers, so folders never get a paste icon; templates carry -1.
            if (EnablePasteButton && e.Node.ImageIndex != 0 && e.Node.ImageIndex != 1 && e.Node.ImageIndex != 16 && e.Node.ImageIndex != 18 && isMouseIn)
            {
                drawPasteButton(e.Node, e);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Picks the row colour. A focused node gets the focused-and-selected colour when the tree
        /// has focus or is editing, and the selected colour otherwise. The hovered row gets the
        /// hover colour, and all other rows get white. The fill reaches 100 px past the part's
        /// right edge.
        /// </summary>
        private Color drawBackGround(TreeListNode node, CustomDrawEventArgs e)
        {
            Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width + 100, e.Bounds.Height);

            Color backColor = Color.White;

            if (node.Focused)
            {
                backColor = (node.TreeList.Focused || node.TreeList.State == TreeListState.Editing) ? adxSkinOL.RowFocusedSelectedColor : adxSkinOL.RowSelectedColor;
            }
            else if (highlightedNode == node && isMouseIn)
            {
                backColor = (adxSkinOL.RowHoverColor);
            }

            SolidBrush brush = new SolidBrush(backColor);
            e.Graphics.FillRectangle(brush, r);
            brush.Dispose();
            brush = null;

            return backColor;
        }

        /// <summary>
        /// Draws the paste icon 3 px from the left of the hovered row's indent area, with a
        /// background box only when the pointer is in the paste zone.
        /// </summary>
        private void drawPasteButton(TreeListNode node, CustomDrawEventArgs e)
        {
            if (!EnablePasteButton)
                return;

            if (highlightedNode != node)
                return;

            Image paste = AddinDPISprites.Paste.GetImage(DPI);

            //draw paste button bg
            if (pasteHighlightedNode == node)
            {
                // The box is the icon width plus 6 px wide and the full row height, matching the
                // zone width in OnMouseMove.
                Rectangle pasterect = new Rectangle(e.Bounds.X, e.Bounds.Y, paste.Width + 6, e.Bounds.Height);

                Color backColor = Color.White;
                if (highlightedNode == node && isMouseIn)
                {
                    // Colours swap against the row: a focused row, already in a selection colour,
                    // gets the hover colour, and an unfocused hovered row gets the focused-cell
                    // colour, so the box stands out either way.
                    backColor = node.Focused ? adxSkinOL.RowHoverColor : Styles.TreeFocusedCellColor;
                }

                SolidBrush brush = new SolidBrush(backColor);
                e.Graphics.FillRectangle(brush, pasterect);
                brush.Dispose();
                brush = null;
            }

            // Vertically centred: a 30 px row and a 16 px icon give a top offset of (30 - 16) / 2
            // = 7.
            Rectangle r = new Rectangle(e.Bounds.X + 3, e.Bounds.Y + (e.Bounds.Height - paste.Size.Height) / 2, paste.Width, paste.Height);
            e.Graphics.DrawImage(paste, r);
        }

        /// <summary>
        /// Draws the dots icon at the right edge of the hovered row's cell and returns the area it
        /// takes, which on_CustomDrawNodeCell subtracts from the text width; other rows get
        /// Rectangle.Empty and no drawing.
        /// </summary>
        private Rectangle drawEllipsisButton(TreeListNode node, CustomDrawEventArgs e)
        {
            if (highlightedNode != node)
                return Rectangle.Empty;

            Image ellipsis = AddinDPISprites.Dots.GetImage(DPI);

            // A cell at x 40 with width 200 and a 16 px icon gives a box from x 218, 22 px wide;
            // the icon sits at 40 + 200 - 16 - 3 = 221, 3 px inside the box's right edge.
            Rectangle ellipsisRect = new Rectangle(e.Bounds.X + e.Bounds.Width - (ellipsis.Width + 6), e.Bounds.Y, ellipsis.Width + 6, e.Bounds.Height);

            //draw ellipsis button bg
            if (ellipsisHighlightedNode == node)
            {
                Color backColor = Color.White;
                if (highlightedNode == node && isMouseIn)
                {
                    backColor = node.Focused ? adxSkinOL.RowHoverColor : Styles.TreeFocusedCellColor;
                }

                SolidBrush brush = new SolidBrush(backColor);
                e.Graphics.FillRectangle(brush, ellipsisRect);
                brush.Dispose();
                brush = null;
            }

            Rectangle r = new Rectangle(e.Bounds.X + e.Bounds.Width - ellipsis.Width - 3, e.Bounds.Y + (e.Bounds.Height - ellipsis.Size.Height) / 2, ellipsis.Width, ellipsis.Height);
            e.Graphics.DrawImage(ellipsis, r);

            return ellipsisRect;
        }

        /// <summary>
        /// Hover drawing starts with the next OnMouseMove, which sets the hovered row.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            isMouseIn = true;
        }

        /// <summary>
        /// Clears hover state so the rows repaint plain, and cancels any pending or shown tooltip.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            isMouseIn = false;

            highlightedNode = null;
            pasteHighlightedNode = null;

            showTooltip(null, Point.Empty, null);
        }

        /// <summary>
        /// Hit-tests the pointer to set the hovered row and whether it is in the left paste zone or
        /// the right dots zone; the property setters repaint only rows whose state changed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Re-arms WinForms hover tracking so OnMouseHover fires again after the pointer rests
            // at a new spot, not only once per entry.
            ResetMouseEventArgs();

            TreeListHitTest info = ViewInfo.GetHitTest(e.Location);
            if (info.Node != null)
            {
                // The zone is the 16 px base icon size scaled for the DPI plus 6 px, the same box
                // width the draw methods use; if it scales to 16, the paste zone is x 0 to 22.
                int paste = DPIUtils.GetDPISize(16, DPI);

                highlightedNode = info.Node;
                if (e.Location.X <= paste + 6)
                {
                    pasteHighlightedNode = info.Node;
                }
                else
                {
                    pasteHighlightedNode = null;
                }

                // Measured back from the row's width: a 300 px row with a 22 px zone puts the dots
                // zone at x 278 and beyond.
                if (e.Location.X >= info.RowInfo.Bounds.Width - (paste + 6))
                {
                    ellipsisHighlightedNode = info.Node;
                }
                else
                {
                    ellipsisHighlightedNode = null;
                }
            }
            else
                highlightedNode = null;
        }

        /// <summary>
        /// Scrolling moves rows under the pointer, so any pending or shown tooltip is dropped.
        /// </summary>
        protected override void OnMouseWheelCore(MouseEventArgs e)
        {
            base.OnMouseWheelCore(e);

            showTooltip(null, Point.Empty, null);
        }

        /// <summary>
        /// Chooses a tooltip for the node under a resting pointer: the file path, the localized
        /// paste hint, or the node's first-column value. A missed hit test or the paste zone of a
        /// folder row shows none. Exceptions are logged instead of reaching the UI.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            try
            {
                // MousePosition is in screen coordinates, while the hit test needs client
                // coordinates.
                Point offsetPt = PointToClient(MousePosition);
                TreeListHitTest info = ViewInfo.GetHitTest(offsetPt);
                if (info.Node == null)
                {
                    showTooltip(null, Point.Empty, null);
                    return;
                }

                TemplateInfo templateInfo = new TemplateInfo(info.Node.Tag);
                string path = templateInfo != null ? templateInfo.FileName : null;

                int paste = DPIUtils.GetDPISize(16, DPI);
                // A top-level node with a file name shows its path anywhere on the row, paste zone
                // included.
                if (info.Node.Level == 0 && !String.IsNullOrEmpty(path))
                {
                    showTooltip(path, offsetPt, info.Node);
                }
                else if (offsetPt.X <= paste + 6 && EnablePasteButton && info.Node.ImageIndex != 0 && info.Node.ImageIndex != 1 && info.Node.ImageIndex != 16 && info.Node.ImageIndex != 18)
                {
                    // Same folder-image test as on_CustomDrawNodeIndent, so the hint appears only
                    // where the icon can be drawn.
                    showTooltip(ObroVik.AddIns.olTemplatePhrases.Localization.ui.pasteButtonTooltip, offsetPt, info.Node);
                }
                else if (offsetPt.X > paste + 6)
                {
                    // Passes timeout true, which makes the delay 1000 ms instead of 500 ms for the
                    // name tooltip.
                    showTooltip(info.Node.GetValue(0).ToString(), offsetPt, info.Node, true);
                }
                else showTooltip(null, Point.Empty, null);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("CustomDXTreeList.OnMouseHover", ex);
            }
        }

        /// <summary>
        /// When Left or Right comes while the whole editor text is selected, as SetRenameMode
        /// leaves it, the selection is dropped and the caret set at the end of the text.
        /// </summary>
        protected override void RaiseEditorKeyDown(KeyEventArgs e)
        {
            base.RaiseEditorKeyDown(e);
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
            {
                if ((ActiveEditor is TextEdit) && (ActiveEditor as TextEdit).SelectionLength == (ActiveEditor as TextEdit).Text.Length)
                {
                    ActiveEditor.DeselectAll();
                    (ActiveEditor as TextEdit).SelectionStart = (ActiveEditor as TextEdit).Text.Length;
                }
            }
        }

        /// <summary>
        /// Turns editing on for this one session, opens the in-place editor and selects all its
        /// text; on_HiddenEditor turns editing off when the editor closes.
        /// </summary>
        internal void SetRenameMode()
        {
            this.OptionsBehavior.Editable = true;
            ShowEditor();
            // ShowEditor need not produce a TextEdit, so the selection is set only when it did.
            if (ActiveEditor is TextEdit)
            {
                (ActiveEditor as TextEdit).SelectionStart = 0;
                (ActiveEditor as TextEdit).SelectionLength = (ActiveEditor as TextEdit).Text.Length;
            }
        }

        /// <summary>
        /// Short form with the 500 ms delay; null text cancels any tooltip.
        /// </summary>
        private void showTooltip(string text, Point point, TreeListNode node)
        {
            showTooltip(text, point, node, false);
        }

        /// <summary>
        /// Hides any tooltip on screen, stores the new request and starts the delay timer, which
        /// onTooltipTimer answers. A repeat call with the same non-empty text and node returns
        /// early, so a pending or visible tooltip is neither restarted nor hidden.
        /// </summary>
        private void showTooltip(string text, Point point, TreeListNode node, bool timeout)
        {
            // Offsets the tooltip below and to the right of the pointer: (50, 40) becomes (60,
            // 60).
            point.X += 10;
            point.Y += 20;

            if (tooltip != null)
            {
                if (!String.IsNullOrEmpty(tooltipText) && tooltipText == text && tooltipNode == node)
                {
                    return;
                }

                if (tooltipTimer != null && tooltipTimer.Enabled)
                {
                    tooltipTimer.Stop();
                }

                // The shown tooltip is hidden before new text is stored, so only one shows at a
                // time.
                tooltip.Hide(this);
            }

            tooltipNode = node;
            tooltipText = text;
            tooltipPoint = point;

            // Empty text only cancels: state is cleared and no timer starts.
            if (String.IsNullOrEmpty(tooltipText))
            {
                return;
            }

            // The timer is created once and reused; its Tick handler is attached only here.
            if (tooltipTimer == null)
            {
                tooltipTimer = new Timer();
                tooltipTimer.Interval = 500;
                tooltipTimer.Tick += new EventHandler(onTooltipTimer);
            }

            if (timeout)
            {
                tooltipTimer.Interval = 1000;
            }
            else
            {
                tooltipTimer.Interval = 500;
            }

            tooltipTimer.Start();
        }

        /// <summary>
        /// One-shot: stops the timer, then shows the stored text at the stored point unless the
        /// request was cancelled meanwhile. The tooltip is created on first use with near-zero
        /// delays, since the timer already supplied the wait.
        /// </summary>
        private void onTooltipTimer(object sender, System.EventArgs e)
        {
            tooltipTimer.Stop();
            if (String.IsNullOrEmpty(tooltipText))
            {
                return;
            }

            if (tooltip == null)
            {
                tooltip = new ObroVik.AddIns.AdxControls.Tooltip();
                tooltip.ShowAlways = true;
                tooltip.InitialDelay = 1;
                tooltip.ReshowDelay = 1;
            }
            // DPI settings are copied at every show, so a changed tree DPI carries over to the
            // tooltip.
            tooltip.DPI = DPI;
            tooltip.DPIFactor = DPIFactor;
            tooltip.Show(tooltipText, this, tooltipPoint);
        }

        /// <summary>
        /// Replaces all nodes with the collection in its order. Templates become leaves with no
        /// ImageIndex and their shortcut index as state image. Folders get image 0 or 1 from their
        /// saved Expanded flag, and their items, sorted with SortBy(3), go below them through
        /// BuildBranch. Columns 0 to 2 hold name, ID and shortcut, and the item goes in Tag for the
        /// handlers.
        /// </summary>
        internal void BuildTree(Templates phrases)
        {
            // Update and unbound-load brackets hold back repainting and batch node creation until
            // the finally block closes them, even on an exception.
            BeginUpdate();
            this.BeginUnboundLoad();
            try
            {
                // Expand and collapse handlers are unsubscribed for the build and added back after
                // the loop.
                this.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
                ClearNodes();
                TemplateItem item = null;
                FolderItem folder = null;
                TreeListNode node = null;
                // Count is read once, before the loop starts.
                for (int i = phrases.Count, j = 0; j < i; j++)
                {
                    object obj = phrases[j];
                    if (obj is TemplateItem)
                    {
                        item = obj as TemplateItem;
                        TreeListNode tln = AppendNode(null, null);
                        tln.Tag = item;
                        tln.SetValue(0, item.Name);
                        tln.SetValue(1, item.ID);
                        tln.SetValue(2, item.ShortCut);
                        tln.ImageIndex = -1;
                        tln.SelectImageIndex = -1;
                        tln.StateImageIndex = item.ShortCutIndex;
                    }
                    else
                    {
                        // Any entry that is not a TemplateItem is taken as a FolderItem.
                        folder = obj as FolderItem;
                        node = AppendNode(null, null);
                        node.Tag = folder;
                        node.SetValue(0, folder.Name);
                        node.SetValue(1, folder.ID);
                        node.SetValue(2, "");
                        node.ImageIndex = (folder.Expanded) ? 0 : 1;
                        node.SelectImageIndex = node.ImageIndex;
                        node.StateImageIndex = -1;
                        folder.Items.SortBy(3);
                        BuildBranch(folder.Items, node);
                        // Expanded is applied after the children exist, from the state saved by
                        // on_AfterExpand and on_AfterCollapse.
                        node.Expanded = folder.Expanded;
                    }
                }

                this.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
            }
            finally
            {
                EndUpdate();
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Adds the collection at top level, clearing the tree first only when clearNeeded is set
        /// and otherwise appending after existing nodes. With moveFoldersUp, two passes put every
        /// folder before every template, each group in its original order; without it, source order
        /// is kept. Folder items are not sorted here.
        /// </summary>
        internal void BuildTree(Templates phrases, bool moveFoldersUp, bool clearNeeded)
        {
            BeginUpdate();
            this.BeginUnboundLoad();
            try
            {
                if (clearNeeded)
                {
                    this.Nodes.Clear();
                }

                this.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
                FolderItem folder = null;
                TemplateItem item = null;
                TreeListNode node = null;
                if (moveFoldersUp)
                {
                    for (int i1 = 0; i1 < phrases.Count; i1++)
                    {
                        if (phrases[i1] is FolderItem)
                        {
                            folder = phrases[i1] as FolderItem;
                            node = AppendNode(null, null);
                            node.Tag = folder;
                            node.SetValue(0, folder.Name);
                            node.SetValue(1, folder.ID);
                            node.SetValue(2, "");
                            // Only a status equal to Shared alone selects the shared images 18 or
                            // 16; other folders get 0 or 1.
                            if (folder.info.Status == TemplateStatus.Shared)
                                node.ImageIndex = (folder.Expanded) ? 18 : 16;
                            else
                            {
                                node.ImageIndex = (folder.Expanded) ? 0 : 1;
                            }
                            BuildBranch(folder.Items, node);
                            node.Expanded = folder.Expanded;
                        }
                    }
                    // Second pass: templates go after all folders.
                    for (int i1 = 0; i1 < phrases.Count; i1++)
                    {
                        if (phrases[i1] is TemplateItem)
                        {
                            item = phrases[i1] as TemplateItem;
                            TreeListNode tln = AppendNode(null, null);
                            tln.Tag = item;
                            tln.SetValue(0, item.Name);
                            tln.SetValue(1, item.ID);
                            tln.SetValue(2, item.ShortCut);
                            tln.ImageIndex = -1;
                            tln.SelectImageIndex = -1;
                            tln.StateImageIndex = item.ShortCutIndex;
                        }
                    }
                }
                else
                {
                    // Source order: templates and folders stay interleaved as in phrases.
                    for (int i1 = 0; i1 < phrases.Count; i1++)
                    {
                        if (phrases[i1] is TemplateItem)
                        {
                            item = phrases[i1] as TemplateItem;
                            TreeListNode tln = AppendNode(null, null);
                            tln.Tag = item;
                            tln.SetValue(0, item.Name);
                            tln.SetValue(1, item.ID);
                            tln.SetValue(2, item.ShortCutIndex);
                            tln.ImageIndex = -1;
                            tln.SelectImageIndex = -1;
                            tln.StateImageIndex = item.ShortCutIndex;
                        }
                        else
                        {
                            folder = phrases[i1] as FolderItem;
                            node = AppendNode(null, null);
                            node.Tag = folder;
                            node.SetValue(0, folder.Name);
                            node.SetValue(1, folder.ID);
                            node.SetValue(2, "");
                            if (folder.Expanded)
                                node.ImageIndex = 0;
                            else
                                node.ImageIndex = 1;

                            BuildBranch(folder.Items, node);
                            node.Expanded = folder.Expanded;
                        }
                    }
                }

                this.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
            }
            finally
            {
                this.EndUnboundLoad();
                EndUpdate();
            }
        }

        /// <summary>
        /// Adds a shared collection at top level and returns the node built for it. With more than
        /// one entry, everything goes under one new wrapper folder. It is named after the
        /// collection's file name without extension and carries its status and file name. Top-level
        /// folders here use the shared images 18 and 16.
        /// </summary>
        internal TreeListNode BuildSharedTree(Templates phrases)
        {
            BeginUpdate();
            this.BeginUnboundLoad();
            try
            {
                this.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
                FolderItem folder = null;
                TemplateItem item = null;
                TreeListNode node = null;
                // A file Team.xml with three entries yields one top-level folder "Team" holding
                // all three, and that folder's node is returned.
                if (phrases.Count > 1)
                {
                    node = AppendNode(null, null);
                    // A fresh Guid gives the wrapper its own ID; the wrapper is not added to
                    // phrases here.
                    folder = new FolderItem(Guid.NewGuid(), Path.GetFileNameWithoutExtension(phrases._FileName), true);
                    folder.info = new TemplateInfo(phrases._info.Status, phrases._FileName);
                    node.Tag = folder;
                    node.SetValue(0, folder.Name);
                    node.SetValue(1, folder.ID);
                    node.SetValue(2, "");
                    if (folder.Expanded)
                        node.ImageIndex = 18;
                    else
                        node.ImageIndex = 16;
                    node.SelectImageIndex = node.ImageIndex;

                    BuildBranch(phrases, node);
                    node.Expanded = folder.Expanded;
                }
                else
                {
                    // Zero or one entry: nothing is wrapped, and the result is the last folder
                    // node appended, or null when the only entry is a template or the collection
                    // is empty.
                    for (int i1 = 0; i1 < phrases.Count; i1++)
                    {
                        if (phrases[i1] is TemplateItem)
                        {
                            item = phrases[i1] as TemplateItem;
                            TreeListNode tln = AppendNode(null, null);
                            tln.Tag = item;
                            tln.SetValue(0, item.Name);
                            tln.SetValue(1, item.ID);
                            tln.SetValue(2, item.ShortCut);
                            tln.ImageIndex = -1;
                            tln.SelectImageIndex = -1;
                            tln.StateImageIndex = item.ShortCutIndex;
                        }
                        else
                        {
                            folder = phrases[i1] as FolderItem;
                            node = AppendNode(null, null);
                            node.Tag = folder;
                            node.SetValue(0, folder.Name);
                            node.SetValue(1, folder.ID);
                            node.SetValue(2, "");
                            if (folder.Expanded)
                                node.ImageIndex = 18;
                            else
                                node.ImageIndex = 16;
                            node.SelectImageIndex = node.ImageIndex;

                            BuildBranch(folder.Items, node);
                            node.Expanded = folder.Expanded;
                        }
                    }
                }

                this.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
                return node;
            }
            finally
            {
                this.EndUnboundLoad();
                EndUpdate();
            }
        }

        /// <summary>
        /// Recursively appends items under rootNode in the items' order, the same way BuildTree
        /// fills the top level. Sub-folders get image 0 or 1, and their items are sorted with
        /// SortBy(3) and built by a nested call before the folder's Expanded state is applied. Each
        /// nested call opens its own update brackets, which its finally block closes.
        /// </summary>
        internal void BuildBranch(Templates items, TreeListNode rootNode)
        {
            this.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
            this.AfterCollapse -= new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
            BeginUpdate();
            this.BeginUnboundLoad();
            try
            {
                TemplateItem item = null;
                FolderItem folder = null;
                TreeListNode node = null;
                for (int i = items.Count, j = 0; j < i; j++)
                {
                    object obj = items[j];
                    if (obj is TemplateItem)
                    {
                        item = obj as TemplateItem;
                        // AppendNode with the parent's Id makes the new node a child of rootNode.
                        TreeListNode tln = rootNode.TreeList.AppendNode(null, rootNode.Id);
                        tln.Tag = item;
                        tln.SetValue(0, item.Name);
                        tln.SetValue(1, item.ID);
                        tln.SetValue(2, item.ShortCut);
                        tln.ImageIndex = -1;
                        tln.SelectImageIndex = -1;
                        tln.StateImageIndex = item.ShortCutIndex;
                    }
                    else
                    {
                        folder = obj as FolderItem;
                        node = rootNode.TreeList.AppendNode(null, rootNode.Id);
                        node.Tag = folder;
                        node.SetValue(0, folder.Name);
                        node.SetValue(1, folder.ID);
                        node.SetValue(2, "");
                        node.ImageIndex = (folder.Expanded) ? 0 : 1;
                        node.SelectImageIndex = node.ImageIndex;

                        folder.Items.SortBy(3);
                        BuildBranch(folder.Items, node);
                        node.Expanded = folder.Expanded;
                    }
                }
            }
            finally
            {
                // Handlers are subscribed again here even when building throws.
                this.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterExpand);
                this.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.on_AfterCollapse);
                this.EndUnboundLoad();
                EndUpdate();
            }
        }

        /// <summary>
        /// Supplies the CustomDXTreeListViewInfo type as the control's ViewInfo, which this class
        /// uses for hit tests and the focus frame bounds.
        /// </summary>
        protected override TreeListViewInfo CreateViewInfo()
        {
            return new CustomDXTreeListViewInfo(this);
        }

        /// <summary>
        /// The tooltip timer goes with the tree, so a tooltip still due does not show over a tree
        /// that is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && tooltipTimer != null)
                tooltipTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// After normal painting while ShowProgress is set, the repainted area is covered with gray
        /// at alpha 25 of 255, a light dimming beneath the progress picture.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            if (ShowProgress)
            {
                SolidBrush br = new SolidBrush(Color.FromArgb(25, Color.Gray));
                e.Graphics.FillRectangle(br, e.ClipRectangle);
            }
        }

        /// <summary>
        /// Moves to the UI thread, then shows the progress picture centred in the tree or hides it,
        /// and disables or re-enables the native window so clicks and keys are ignored while
        /// progress shows.
        /// </summary>
        private void setShowProgress(bool show)
        {
            if (InvokeRequired)
            {
                // Re-enters on the UI thread with the same value, then stops this call.
                Invoke(new Action<bool>(setShowProgress), new object[] { show });
                return;
            }
            if (show)
            {
                Image gif = ObroVik.AddIns.olTemplatePhrases.AddinImages.progress_gif;
                // Created once and kept as a child control; later calls only resize, reposition
                // and show it.
                if (progressBox == null)
                {
                    progressBox = new PictureBox();
                    progressBox.BackColor = Color.Transparent;
                    progressBox.Image = gif;
                    progressBox.SizeMode = PictureBoxSizeMode.CenterImage;
                    Controls.Add(progressBox);
                }
                progressBox.Size = new Size(gif.Width, gif.Height);
                // Centred at each show, so a resized tree still centres it; a 300 x 200 tree with
                // a 32 x 32 gif gives (134, 84).
                progressBox.Location = new Point((Width - progressBox.Width) / 2, (Height - progressBox.Height) / 2);
                progressBox.BringToFront();
                progressBox.Visible = true;
            }
            else if (progressBox != null)
            {
                progressBox.Visible = false;
            }
            // The native EnableWindow call switches input to the tree's window off while showing
            // and back on when hiding.
            if (Handle != IntPtr.Zero)
                WinAPI.EnableWindow(Handle, !show);

            // Refresh paints at once, so the dimming and picture appear before the caller goes on.
            if (show)
                Refresh();
        }
    }
}
