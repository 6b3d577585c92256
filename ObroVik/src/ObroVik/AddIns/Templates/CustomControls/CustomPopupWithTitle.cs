/*
 * Presents a titled, single-column list of arbitrary objects inside a ToolStripDropDown and lets
 * the user pick one by click, Space or Enter. The DataGridView runs in virtual mode: setting Items
 * only sets the row count. onCellValueNeeded and onCellPainting then pull each row's object and
 * draw its ToString text, a check image beside SelectedItem, and a coloured background for the
 * highlighted row. Title and Items both call setSize, which fits the control to the widest text
 * and at most seven rows. ShowPopup copies the current Size into its host, so both should be set
 * before it. Picking a row updates SelectedItem, raises OnSelectedItemChanged and closes the
 * dropdown, and opening or closing raises OnPopupStateChanged through PopupOpened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ObroVik.AddIns.Templates.CustomControls
{
    public class CustomPopupWithTitle : UserControl
    {
        public event EventHandler OnPopupStateChanged;
        public event EventHandler OnSelectedItemChanged;

        /// <summary>
        /// These values are passed through Common.DPIUtils.GetSizeFromDpiInt wherever they are
        /// used; viewRowIndent is the left gutter that holds the check image, and lists longer than
        /// seven rows scroll.
        /// </summary>
        private const int viewRowIndent = 30;
        private const int viewMaxVisibleItems = 7;
        private const int viewRowHeight = 23;

        private static Color viewDefaultBackColor = Color.White;
        private static Color viewHighlightedBackColor = Color.FromArgb(205, 230, 247);

        private static Color viewRowTextColor = Color.FromArgb(85, 85, 85);
        private Font viewRowFont;

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.DataGridView view;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ToolStripDropDown popup;

        private string title;
        public string Title
        {
            get 
            { 
                return title; 
            }
            set 
            { 
                title = value;
                // A null title shows as empty text and adds no title width in setSize.
                labelTitle.Text = title == null ? string.Empty : title;
                setSize();
            }
        }

        private List<object> items;
        public List<object> Items
        {
            get 
            { 
                return items; 
            }
            set 
            { 
                items = value;
                // The grid is virtual and holds only a row count, asking onCellValueNeeded for
                // each value, so rows are cleared and recounted rather than filled.
                view.Rows.Clear();
                view.RowCount = items == null ? 0 : items.Count; 
                setSize();
            }
        }

        private object selectedItem;
        public object SelectedItem
        {
            get 
            { 
                return selectedItem; 
            }
            set 
            { 
                // Both the old and the new row are repainted so the check image moves; a null
                // value or one not in Items simply skips its repaint.
                object oldValue = selectedItem;
                selectedItem = value;

                int index;
                if (oldValue != null && Items != null && Items.Contains(oldValue))
                {
                    index = Items.IndexOf(oldValue);
                    if(index >= 0 && index < view.Rows.Count)
                        view.InvalidateRow(index);
                }
                if (selectedItem != null && Items != null && Items.Contains(selectedItem))
                {
                    index = Items.IndexOf(selectedItem);
                    if (index >= 0 && index < view.Rows.Count)
                        view.InvalidateRow(index);
                }
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected or the item is not in Items; the setter throws for
        /// an index outside Items.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return Items.IndexOf(SelectedItem);
            }
            set
            {
                SelectedItem = Items[value];
            }
        }

        private bool popupOpened;
        public bool PopupOpened
        {
            get
            {
                return popupOpened;
            }
            set
            {
                // The event fires only on a real change, so ClosePopup plus the Closed handler
                // raise it once between them.
                if (popupOpened == value)
                    return;

                popupOpened = value;
                if (OnPopupStateChanged != null)
                    OnPopupStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// -1 means no row is highlighted; the highlight follows the mouse and the arrow keys, and
        /// it is the row changeSelectedItem picks.
        /// </summary>
        private int _highlightedRowIndex = -1;
        private int highlightedRowIndex
        {
            get
            {
                return _highlightedRowIndex;
            }
            set
            {
                if (_highlightedRowIndex == value)
                    return;

                int prevRowIndex = _highlightedRowIndex;
                _highlightedRowIndex = value;
                // Both rows are repainted so the old highlight clears and the new one draws;
                // out-of-range indexes such as -1 are skipped.
                if(prevRowIndex >= 0 && prevRowIndex < view.Rows.Count)
                    view.InvalidateRow(prevRowIndex);
                if(_highlightedRowIndex >= 0 && _highlightedRowIndex < view.Rows.Count)
                    view.InvalidateRow(_highlightedRowIndex);
            }
        }

        public CustomPopupWithTitle()
        {
            InitializeComponent();
            // Rows are drawn in a regular variant of the bold title font.
            viewRowFont = new Font(labelTitle.Font, FontStyle.Regular);
            // Called once directly so the single column fills the grid before any resize event
            // arrives.
            onViewSizeChanged(this, EventArgs.Empty);
       }

        private void setSize()
        {
            Size titleSize = Size.Empty;
            if (!string.IsNullOrEmpty(Title))
                titleSize = TextRenderer.MeasureText(Title, labelTitle.Font);

            // Example: a 150-pixel title with left padding 6 needs 150 + 18 +
            // GetSizeFromDpiInt(12).
            int titleMaxRequiredWidth = titleSize.Width + ((panelTop.Padding.Left) * 3) + Common.DPIUtils.GetSizeFromDpiInt(12);

            int rowsRequiredWidth = 0;
            if (Items != null)
            {
                int indent = Common.DPIUtils.GetSizeFromDpiInt(viewRowIndent);
                foreach (object item in Items)
                {
                    int rowRequiredWidth = 0;
                    // Each row needs the indent on both sides of its text; a row whose text is
                    // empty adds no width.
                    if(!string.IsNullOrEmpty(item.ToString()))
                        rowRequiredWidth = indent * 2 + TextRenderer.MeasureText(item.ToString(), viewRowFont).Width;

                    if (rowRequiredWidth > rowsRequiredWidth)
                        rowsRequiredWidth = rowRequiredWidth;
                }
            }

            // The final width is the larger of the title need and the widest row need.
            if (rowsRequiredWidth > titleMaxRequiredWidth)
                titleMaxRequiredWidth = rowsRequiredWidth;

            // Example: 3 items give 3 row heights, 12 items are capped at 7 so the rest scroll,
            // and null Items gives a title-only height.
            int height = Items == null ? 0 : 
                                        Items.Count > viewMaxVisibleItems ? viewMaxVisibleItems * Common.DPIUtils.GetSizeFromDpiInt(viewRowHeight) : 
                                                                            Items.Count * Common.DPIUtils.GetSizeFromDpiInt(viewRowHeight);

            // panelTop.Bottom already counts panelMain's top padding and the title strip, so only
            // the bottom padding and GetSizeFromDpiInt(2) are added below the rows.
            int height2 = panelTop.Bottom + height + panelMain.Padding.Bottom + Common.DPIUtils.GetSizeFromDpiInt(2);

            Size requiredSize = new Size(titleMaxRequiredWidth, height2);
            Size = requiredSize;
        }

        private void changeSelectedItem()
        {
            // A missing or stale highlight, such as -1 after the mouse leaves, selects nothing and
            // keeps the popup open.
            if(highlightedRowIndex < 0)
                return;
            if( highlightedRowIndex >= Items.Count)
                return;

            SelectedItem = Items[highlightedRowIndex];
            if (OnSelectedItemChanged != null)
                OnSelectedItemChanged(this, EventArgs.Empty);

            ClosePopup();
        }

        private void scrollToItem(int itemIndex)
        {
            if (itemIndex < 0 || itemIndex >= view.Rows.Count)
                return;

            int firstDisplayedScrollingRowIndex = view.FirstDisplayedScrollingRowIndex;
            // A target above the visible window becomes the first row; one below it is roughly
            // centred, so with 7 rows shown and index 20, the first row becomes 17.
            if (itemIndex < firstDisplayedScrollingRowIndex)
                view.FirstDisplayedScrollingRowIndex = itemIndex;
            else
            {
                int displayedRowCount = view.DisplayedRowCount(true);
                // DisplayedRowCount(true) includes a partly visible row, so this is one past the
                // last row shown.
                int lastDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex + displayedRowCount;
                if (itemIndex >= lastDisplayedScrollingRowIndex)
                    view.FirstDisplayedScrollingRowIndex = itemIndex - displayedRowCount / 2;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            panelMain = new System.Windows.Forms.Panel();
            panelTop = new System.Windows.Forms.Panel();
            view = new System.Windows.Forms.DataGridView();
            columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            labelTitle = new System.Windows.Forms.Label();
            panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(view)).BeginInit();
            panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.BackColor = System.Drawing.Color.White;
            panelMain.Controls.Add(view);
            panelMain.Controls.Add(panelTop);
            panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            panelMain.Location = new System.Drawing.Point(1, 1);
            panelMain.Name = "panelMain";
            panelMain.Padding = new System.Windows.Forms.Padding(1);
            panelMain.Size = new System.Drawing.Size(331, 280);
            panelMain.TabIndex = 0;
            // 
            // panelTop
            // 
            panelTop.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            panelTop.Controls.Add(labelTitle);
            panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            panelTop.Location = new System.Drawing.Point(1, 1);
            panelTop.Name = "panelTop";
            panelTop.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            panelTop.Size = new System.Drawing.Size(329, 23);
            panelTop.TabIndex = 0;
            // 
            // view
            // 
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeColumns = false;
            view.AllowUserToResizeRows = false;
            view.BackgroundColor = System.Drawing.Color.White;
            view.BorderStyle = System.Windows.Forms.BorderStyle.None;
            view.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            view.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            view.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            view.ColumnHeadersVisible = false;
            view.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            columnName});
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            view.GridColor = System.Drawing.Color.White;
            view.Location = new System.Drawing.Point(1, 24);
            view.MultiSelect = false;
            view.Name = "view";
            view.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            view.RowHeadersVisible = false;
            view.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            view.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            view.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            view.ShowCellErrors = false;
            view.ShowCellToolTips = false;
            view.ShowEditingIcon = false;
            view.ShowRowErrors = false;
            view.Size = new System.Drawing.Size(329, 255);
            view.TabIndex = 1;
            view.VirtualMode = true;
            view.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(onViewCellClick);
            view.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(onViewCellMouseEnter);
            view.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(onViewCellMouseLeave);
            view.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(onCellPainting);
            view.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(onCellValueNeeded);
            view.RowHeightInfoNeeded += new System.Windows.Forms.DataGridViewRowHeightInfoNeededEventHandler(onRowHeightInfoNeeded);
            view.SizeChanged += new System.EventHandler(onViewSizeChanged);
            view.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(onPreviewKeyDown);
            // 
            // columnName
            // 
            columnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            columnName.HeaderText = "";
            columnName.Name = "columnName";
            columnName.ReadOnly = true;
            columnName.Width = 200;
            // 
            // labelTitle
            // 
            labelTitle.BackColor = System.Drawing.Color.Transparent;
            labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            labelTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelTitle.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            labelTitle.Location = new System.Drawing.Point(6, 0);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new System.Drawing.Size(323, 23);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "Set the time zone for \"test@test.tst\"";
            labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CustomizeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(198, 198, 198);
            this.Controls.Add(panelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "CustomizeControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(333, 282);
            panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(view)).EndInit();
            panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public void ShowPopup(Point point)
        {
            // Each call builds a fresh dropdown around this control.
            popup = new System.Windows.Forms.ToolStripDropDown();

            popup.Opened += new EventHandler(onPopupOpened);
            popup.Closed += new ToolStripDropDownClosedEventHandler(onPopupClosed);

            popup.Margin = Padding.Empty;
            popup.Padding = Padding.Empty;
            popup.DropShadowEnabled = true;

            System.Windows.Forms.ToolStripControlHost toolStripControlHost = new System.Windows.Forms.ToolStripControlHost(this);

            // make sure the hosted user control is not squeezed by the dropdown
            toolStripControlHost.Margin = Padding.Empty;
            toolStripControlHost.Padding = Padding.Empty;
            // With AutoSize off, the host keeps exactly the control's current Size instead of
            // measuring it.
            toolStripControlHost.AutoSize = false;
            toolStripControlHost.Size = Size;
            popup.Items.Add(toolStripControlHost);

            // display the dropdown
            popup.Show(point);
            // Focus moves to the grid so its PreviewKeyDown handler receives the arrow, Home, End,
            // Space and Enter keys.
            view.Focus();
        }

        private void onPopupOpened(object sender, EventArgs e)
        {
            PopupOpened = true;
            // Brings the current selection into view each time the dropdown opens; -1 is ignored
            // by scrollToItem.
            scrollToItem(SelectedIndex);
        }

        private void onPopupClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            PopupOpened = false;
        }

        public void ClosePopup()
        {
            if (popup != null)
            {
                popup.Close();
                PopupOpened = false;
            }
        }

        private void onRowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Every row gets the same height that setSize used per row.
            e.Height = Common.DPIUtils.GetSizeFromDpiInt(viewRowHeight);
        }

        private void onCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (Items == null)
                return;

            // Values are the item objects themselves, and onCellPainting turns them into text.
            if (e.RowIndex >= 0 && e.RowIndex < Items.Count)
                e.Value = Items[e.RowIndex];
        }

        private void onViewSizeChanged(object sender, EventArgs e)
        {
            // The single column tracks the grid width so the highlight spans the whole row.
            columnName.Width = view.Width;
        }

        private void onViewCellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            highlightedRowIndex = -1;
        }

        private void onViewCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            highlightedRowIndex = e.RowIndex;
        }

        private void onCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Setting Handled suppresses the grid's own painting and its selection colours, so
            // only this highlight shows.
            e.Handled = true;

            Rectangle bounds = e.CellBounds;

            Color backColor = e.RowIndex == highlightedRowIndex ? viewHighlightedBackColor : viewDefaultBackColor;

            using (SolidBrush backBrush = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(backBrush, bounds);
            }

            object value = e.Value;
            if (value == null)
                return;

            // The check uses the item's Equals, so an object that compares equal to SelectedItem
            // also gets it.
            if (value.Equals(SelectedItem))
            {
                Image bi = Common.DPIImages.Outlook.Check;
                // The check image is centred in the indent gutter and moved 1 pixel down.
                Rectangle imageRect = new Rectangle(bounds.X + (Common.DPIUtils.GetSizeFromDpiInt(viewRowIndent) - bi.Width) / 2, bounds.Y + (bounds.Height - bi.Height) / 2 + 1, bi.Width, bi.Height);
                e.Graphics.DrawImage(bi, imageRect);
            }

            string text = value.ToString();

            // Text starts after the gutter, its width is not reduced, and NoClipping lets long
            // text run on.
            Rectangle textRect = new Rectangle(bounds.X + Common.DPIUtils.GetSizeFromDpiInt(viewRowIndent), bounds.Y, bounds.Width, bounds.Height);

            TextRenderer.DrawText(e.Graphics,
                text,
                viewRowFont,
                textRect,
                viewRowTextColor,
                backColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix);
        }

        private void onPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int row = -1;

            // Up and Down move from the current highlight; from -1, Down reaches row 0 while Up
            // gives -2, which the range check drops.
            if (e.KeyCode == Keys.Up)
            {
                row = highlightedRowIndex - 1;
            }
            else if (e.KeyCode == Keys.Down)
            {
                row = highlightedRowIndex + 1;
            }
            else if (e.KeyCode == Keys.Home)
            {
                row = 0;
            }
            else if(e.KeyCode == Keys.End)
            {
                row = view.Rows.Count - 1;
            }
            else if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
            {
                // Space or Enter picks the highlighted row, and row stays -1 so the highlight is
                // unchanged.
                changeSelectedItem();
            }

            // Out-of-range targets, such as Up on row 0 or Down on the last row, leave the
            // highlight where it is.
            if (row >= 0 && row < view.Rows.Count)
            {
                highlightedRowIndex = row;
            }
        }

        private void onViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click relies on the highlight set when the mouse entered the cell, not on
            // e.RowIndex, to choose the row.
            changeSelectedItem();
        }
    }
}
