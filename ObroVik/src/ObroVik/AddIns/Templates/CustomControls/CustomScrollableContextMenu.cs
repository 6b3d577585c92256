/*
 * Shows a list of items in a drop-down that grows to 14 rows and scrolls beyond that. A
 * ToolStripDropDown hosts a Panel with one pixel of padding, holding a virtual-mode DataGridView.
 * Through events, the grid pulls each row's item, height and tooltip from Items and paints its
 * cells itself. Items marked BeginGroup are drawn as bold headers with a separator; they are never
 * highlighted and cannot be chosen. The mouse or the arrow keys move a highlighted row index, and
 * a click, Space or Enter on a selectable row hides the popup and then raises OnItemClicked.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates.CustomControls {
	/// <summary>
	/// Carries the chosen item to OnItemClicked handlers.
	/// </summary>
	public class ContextMenuItemClickedEventArgs : EventArgs {
		public CustomScrollableContextMenuItem Item { get; private set; }
		public ContextMenuItemClickedEventArgs(CustomScrollableContextMenuItem item) {
			Item = item;
		}
	}
	/// <summary>
	/// The menu measures and draws Text through ToString, and BeginGroup turns the item into a
	/// header row.
	/// </summary>
	public class CustomScrollableContextMenuItem {
		public string Text { get; set; }
		public string Tooltip { get; set; }
		public object Tag { get; set; }
		public bool BeginGroup { get; set; }
		public CustomScrollableContextMenuItem()
		{
			this.Text = null;
			this.Tag = null;
			this.BeginGroup = false;
			this.Tooltip = null;
		}
		public CustomScrollableContextMenuItem(string text)
			: this()
		{
			this.Text = text;
		}
		public CustomScrollableContextMenuItem(string text, string tooltip)
			: this()
		{
			this.Text = text;
			this.Tooltip = tooltip;
		}
		public CustomScrollableContextMenuItem(string text, object tag)
			: this()
		{
			this.Text = text;
			this.Tag = tag;
		}
		public CustomScrollableContextMenuItem(string text, object tag, bool beginGroup)
		{
			this.Text = text;
			this.Tag = tag;
			this.BeginGroup = beginGroup;
		}
		public override string ToString() {
			return Text;
		}
	}
	public class CustomScrollableContextMenu {
		/// <summary>
		/// These pixel values pass through DPIUtils.GetSizeFromDpiInt before use. viewRowIndent is
		/// the left offset of the text, and getSize adds it twice to each text width.
		/// </summary>
		private const int viewRowIndent = 30;
		private const int viewMaxVisibleItems = 14;
		private const int viewRowHeight = 30;
		private ToolStripDropDown popup;
		private ToolStripControlHost toolStripControlHost;
		private Panel popupPanel;
		private DataGridView view;
		private DataGridViewTextBoxColumn columnName;
		private Color viewBordersColor = Color.FromArgb(222, 222, 222);
		private Color viewDefaultBackColor = Color.White;
		private Color viewHighlightedBackColor = Color.FromArgb(205, 230, 247);
		private Color viewRowTextColor = Color.FromArgb(33, 33, 33);
		private Color viewHeaderRowTextColor = Color.FromArgb(119, 119, 119);
		private Font viewRowFont = new Font("Segoe UI", 9.75f, FontStyle.Regular);
		private Font viewHeaderRowFont = new Font("Segoe UI", 9f, FontStyle.Bold);
		/// <summary>
		/// -1 means no row is highlighted.
		/// </summary>
		private int _highlightedRowIndex = -1;
		public event EventHandler<ContextMenuItemClickedEventArgs> OnItemClicked;
		/// <summary>
		/// The grid reads items by row index, and the row count is taken from this list only in
		/// Show, so the list should not change while the popup is open.
		/// </summary>
		public List<CustomScrollableContextMenuItem> Items;
		public CustomScrollableContextMenu() {
			this.Items = new List<CustomScrollableContextMenuItem>();
		}
		/// <summary>
		/// Creates the panel, grid and popup only once, but recomputes the host size on every call,
		/// so each Show fits the current Items.
		/// </summary>
		private void initControls() {
			if (popupPanel == null) {
				this.popupPanel = new Panel();
				this.popupPanel.Padding = new Padding(1);
				this.popupPanel.BackColor = viewBordersColor;
				initView();
			}
			if (popup == null) {
				popup = new ToolStripDropDown();
				popup.Opened += new EventHandler(onPopupOpened);
				popup.Closed += new ToolStripDropDownClosedEventHandler(onPopupClosed);
				popup.Margin = Padding.Empty;
				popup.Padding = Padding.Empty;
				popup.DropShadowEnabled = true;
				// The panel sits in a control host with no margins and AutoSize off, so the popup
				// takes exactly the size from getSize.
				this.toolStripControlHost = new ToolStripControlHost(this.popupPanel);
				this.toolStripControlHost.Margin = Padding.Empty;
				this.toolStripControlHost.Padding = Padding.Empty;
				this.toolStripControlHost.AutoSize = false;
				popup.Items.Add(this.toolStripControlHost);
			}
			this.toolStripControlHost.Size = getSize();
		}
		private void initView() {
			if (this.view != null)
				return;
			this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.view = new System.Windows.Forms.DataGridView();
			this.view.AllowUserToAddRows = false;
			this.view.AllowUserToDeleteRows = false;
			this.view.AllowUserToResizeColumns = false;
			this.view.AllowUserToResizeRows = false;
			this.view.BackgroundColor = System.Drawing.Color.White;
			this.view.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.view.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.view.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.view.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.view.ColumnHeadersVisible = false;
			this.view.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnName});
			this.view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.view.GridColor = System.Drawing.Color.White;
			this.view.Location = new System.Drawing.Point(1, 24);
			this.view.MultiSelect = false;
			this.view.Name = "view";
			this.view.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.view.RowHeadersVisible = false;
			this.view.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.view.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.view.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.view.ShowCellErrors = false;
			this.view.ShowEditingIcon = false;
			this.view.ShowRowErrors = false;
			this.view.Size = new System.Drawing.Size(329, 255);
			this.view.TabIndex = 1;
			// In virtual mode the grid stores no cell values, and onCellValueNeeded supplies each
			// row's item from Items.
			this.view.VirtualMode = true;
			this.view.ShowCellToolTips = true;
			this.view.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.onViewCellClick);
			this.view.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.onViewCellMouseEnter);
			this.view.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.onViewCellMouseLeave);
			this.view.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.onCellPainting);
			this.view.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.onCellValueNeeded);
			this.view.RowHeightInfoNeeded += new System.Windows.Forms.DataGridViewRowHeightInfoNeededEventHandler(this.onRowHeightInfoNeeded);
			this.view.SizeChanged += new System.EventHandler(this.onViewSizeChanged);
			this.view.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.onPreviewKeyDown);
			this.view.CellToolTipTextNeeded += onViewCellToolTipTextNeeded;
			// 
			// columnName
			// 
			this.columnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.columnName.HeaderText = "";
			this.columnName.Name = "columnName";
			this.columnName.ReadOnly = true;
			this.columnName.Width = 200;
			this.popupPanel.Controls.Add(this.view);
		}
		/// <summary>
		/// Width is the widest item text plus two indents, with 0 for items whose text is empty.
		/// Height is the converted row height times the item count, capped at 14 rows, plus 2
		/// converted pixels. With a converted row height of 30 and 2 staying 2, 20 items give 14 ×
		/// 30 + 2 = 422, and 5 items give 152.
		/// </summary>
		private Size getSize() {
			int width = 0;
			if (this.Items != null) {
				int indent = DPIUtils.GetSizeFromDpiInt(viewRowIndent);
				int textWidth;
				foreach (object item in this.Items) {
					textWidth = 0;
					if (!string.IsNullOrEmpty(item.ToString()))
						textWidth = indent * 2 + TextRenderer.MeasureText(item.ToString(), viewRowFont).Width;
					if (textWidth > width)
						width = textWidth;
				}
			}
			int itemsHeight = this.Items == null
				? 0
				: this.Items.Count > viewMaxVisibleItems
					? viewMaxVisibleItems * DPIUtils.GetSizeFromDpiInt(viewRowHeight)
					: this.Items.Count * DPIUtils.GetSizeFromDpiInt(viewRowHeight);
			int height = itemsHeight + DPIUtils.GetSizeFromDpiInt(2);
			return new Size(width, height);
		}
		/// <summary>
		/// RowCount is reset before showing, so the virtual grid asks for values of exactly the
		/// current items.
		/// </summary>
		public void Show(Point point) {
			this.initControls();
			this.view.RowCount = this.Items == null ? 0 : this.Items.Count;
			this.popup.Show(point);
		}
		/// <summary>
		/// Shown is cleared here as well as in onPopupClosed.
		/// </summary>
		public void Hide() {
			if (popup != null) {
				this.popup.Close();
				Shown = false;
			}
		}
		/// <summary>
		/// Set by the popup's Opened handler and cleared on Closed or Hide.
		/// </summary>
		public bool Shown;
		private void onPopupOpened(object sender, EventArgs e) {
			this.Shown = true;
			// Focus moves to the grid so key presses reach onPreviewKeyDown.
			this.view.Focus();
		}
		private void onPopupClosed(object sender, ToolStripDropDownClosedEventArgs e) {
			this.Shown = false;
		}
		/// <summary>
		/// A new value repaints only the previous and the new row, and skips either one when it is
		/// out of range, as -1 is. Setting the current value does nothing.
		/// </summary>
		private int highlightedRowIndex {
			get { return this._highlightedRowIndex; }
			set {
				if (this._highlightedRowIndex == value)
					return;
				int lastHighlighted = this._highlightedRowIndex;
				this._highlightedRowIndex = value;
				if (lastHighlighted >= 0 && lastHighlighted < view.Rows.Count)
					this.view.InvalidateRow(lastHighlighted);
				if (this._highlightedRowIndex >= 0 && this._highlightedRowIndex < view.Rows.Count)
					this.view.InvalidateRow(this._highlightedRowIndex);
			}
		}
		/// <summary>
		/// Every row gets the same converted height that getSize uses.
		/// </summary>
		private void onRowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e) {
			e.Height = DPIUtils.GetSizeFromDpiInt(viewRowHeight);
		}
		private void onCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			if (this.Items == null)
				return;
			if (e.RowIndex >= 0 && e.RowIndex < this.Items.Count)
				e.Value = this.Items[e.RowIndex];
		}
		private void onViewSizeChanged(object sender, EventArgs e) {
			// Keeps the single column as wide as the grid, so the background fill spans the whole
			// row.
			this.columnName.Width = view.Width;
		}
		/// <summary>
		/// Leaving any cell clears the highlight, and entering the next cell sets it again.
		/// </summary>
		private void onViewCellMouseLeave(object sender, DataGridViewCellEventArgs e) {
			highlightedRowIndex = -1;
		}
		private void onViewCellMouseEnter(object sender, DataGridViewCellEventArgs e) {
			this.highlightedRowIndex = e.RowIndex;
		}
		/// <summary>
		/// Cells with RowIndex below 0 are left to default painting. All others are drawn here, and
		/// Handled stops the grid from painting over them.
		/// </summary>
		private void onCellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			if (e.RowIndex < 0)
				return;
			e.Handled = true;
			CustomScrollableContextMenuItem dataValue = e.Value == null ? null : e.Value as CustomScrollableContextMenuItem;
			Rectangle cellBounds = e.CellBounds;
			Color backColor = e.RowIndex == highlightedRowIndex
				? this.viewHighlightedBackColor
				: this.viewDefaultBackColor;
			// Group items keep the default background even under the pointer.
			if (dataValue != null
				&& dataValue.BeginGroup) {
				backColor = this.viewDefaultBackColor;
			}
			SolidBrush brush = new SolidBrush(backColor);
			e.Graphics.FillRectangle(brush, cellBounds);
			if (brush != null)
				brush.Dispose();
			string text = dataValue == null ? string.Empty : dataValue.ToString();
			if (!string.IsNullOrEmpty(text)) {
				// Text starts one converted indent from the left, in the bold font and grey colour
				// for BeginGroup items.
				Rectangle textRect = new Rectangle(cellBounds.X + DPIUtils.GetSizeFromDpiInt(viewRowIndent), cellBounds.Y, cellBounds.Width, cellBounds.Height);
				TextRenderer.DrawText(e.Graphics, text,
					dataValue.BeginGroup ? this.viewHeaderRowFont : this.viewRowFont,
					textRect,
					dataValue.BeginGroup ? this.viewHeaderRowTextColor : this.viewRowTextColor,
					TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
			}
			// Draws a separator along the top edge of each group item except one in row 0.
			if (dataValue != null
				&& dataValue.BeginGroup
				&& e.RowIndex != 0) {
				Pen borderPen = new Pen(this.viewBordersColor, 1);
				e.Graphics.DrawLine(borderPen, cellBounds.X, cellBounds.Y, cellBounds.X + cellBounds.Width, cellBounds.Y);
				borderPen.Dispose();
				borderPen = null;
			}
		}
		/// <summary>
		/// Up and Down move from the current highlight. With nothing highlighted (-1), Down goes to
		/// row 0, and Up gives -2, which is ignored.
		/// </summary>
		private void onPreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			int newIndex = -1;
			if (e.KeyCode == Keys.Up)
				newIndex = this.highlightedRowIndex - 1;
			else if (e.KeyCode == Keys.Down)
				newIndex = this.highlightedRowIndex + 1;
			else if (e.KeyCode == Keys.Home)
				newIndex = 0;
			else if (e.KeyCode == Keys.End)
				newIndex = this.view.Rows.Count - 1;
			else if (e.KeyCode == Keys.Space
				|| e.KeyCode == Keys.Return) {
				// Space and Enter act on the highlighted row and leave newIndex at -1, so the
				// highlight does not move.
				changeSelectedItem();
			}
			// Landing on a group item moves one more row in the direction of travel, or to row 1
			// when Up reaches a header at row 0. For example, from row 3 with a header at row 2,
			// Up ends on row 1. Home and End are not adjusted, and a move that leaves the range
			// keeps the old highlight.
			if (newIndex >= 0 && newIndex < this.view.Rows.Count) {
				if (this.Items[newIndex].BeginGroup) {
					if (e.KeyCode == Keys.Up && newIndex == 0)
						newIndex = 1;
					else if (e.KeyCode == Keys.Up)
						newIndex--;
					else if (e.KeyCode == Keys.Down)
						newIndex++;
				}
				if (newIndex >= 0 && newIndex < this.view.Rows.Count)
					highlightedRowIndex = newIndex;
			}
		}
		private void onViewCellClick(object sender, DataGridViewCellEventArgs e) {
			this.changeSelectedItem();
		}
		/// <summary>
		/// Does nothing when the highlighted index is out of range or points at a group item.
		/// Otherwise it hides the popup first and then raises OnItemClicked with the item at the
		/// highlighted index.
		/// </summary>
		private void changeSelectedItem() {
			if (this.highlightedRowIndex < 0)
				return;
			if (this.highlightedRowIndex >= this.Items.Count)
				return;
			if (this.Items[this.highlightedRowIndex].BeginGroup)
				return;
			this.Hide();
			if (this.OnItemClicked != null) {
				this.OnItemClicked(this, new ContextMenuItemClickedEventArgs(this.Items[this.highlightedRowIndex]));
			}
		}
		/// <summary>
		/// Rows outside Items get an empty tooltip, and other rows get the item's Tooltip.
		/// </summary>
		private void onViewCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e) {
			if (e.RowIndex >= 0 && e.RowIndex < this.Items.Count) {
				e.ToolTipText = this.Items[e.RowIndex].Tooltip;
			} else {
				e.ToolTipText = string.Empty;
			}
		}
	}
}
