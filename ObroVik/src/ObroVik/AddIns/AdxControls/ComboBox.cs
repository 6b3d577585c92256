using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A text box with a list of Items that drops down from the arrow button at its right edge
	/// (or from F4, Alt+Down, or a click anywhere when IsDropDown). Up and Down step through the
	/// items. Picking an item puts its text in the box; SelectedIndex is the position of the item
	/// whose text is in the box, -1 when none matches. With IsDropDown the text can only be chosen
	/// from the list.
	/// </summary>
	public class ComboBox : TextBox
	{
		private List<object> items = new List<object>();
		private ToolStripDropDown popup;
		private ListBox list;

		public ComboBox()
		{
			textBox.KeyDown += onTextBoxKeyDown;
			textBox.MouseDown += (sender, e) => { if (IsDropDown) showPopup(); };
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<object> Items
		{
			get { return items; }
			set { items = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return items.FindIndex(item => Convert.ToString(item) == Text); }
			set
			{
				if (value >= 0 && value < items.Count)
					Text = Convert.ToString(items[value]);
			}
		}

		/// <summary>
		/// The selected item, or the typed text when it matches no item. Setting it puts the
		/// value's text in the box.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
				int index = SelectedIndex;
				return index >= 0 ? items[index] : Text;
			}
			set { Text = Convert.ToString(value); }
		}

		/// <summary>
		/// True makes the box a list to choose from: the text cannot be typed.
		/// </summary>
		[DefaultValue(false)]
		public bool IsDropDown
		{
			get { return textBox.ReadOnly; }
			set
			{
				textBox.ReadOnly = value;
				textBox.BackColor = Color.White;
			}
		}

		/// <summary>
		/// Kept for the designer; the arrow button is always shown.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowDropButton { get; set; } = true;

		/// <summary>
		/// The most items the list shows before it scrolls.
		/// </summary>
		[DefaultValue(10)]
		public int MaxPopupItemsCount { get; set; } = 10;

		/// <summary>
		/// Kept for the designer; items have no descriptions to show.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowDescription { get; set; }

		/// <summary>
		/// Kept for the designer; items have no descriptions to show.
		/// </summary>
		[DefaultValue(65)]
		public int DescriptionWidthPercent { get; set; } = 65;

		/// <summary>
		/// Kept for the designer; typing does not open the list.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowPopupWhenTextChanged { get; set; } = true;

		/// <summary>
		/// Kept for the designer; typing does not search the list.
		/// </summary>
		[DefaultValue(false)]
		public bool IsSymbolsTyping { get; set; }

		protected override int ButtonsWidth
		{
			get { return DPIUtils.GetSizeFromDpiInt(18); }
		}

		private Rectangle buttonBounds
		{
			get { return new Rectangle(ClientSize.Width - 1 - ButtonsWidth, 1, ButtonsWidth, ClientSize.Height - 2); }
		}

		private void onTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
				showPopup();
			else if (e.KeyCode == Keys.Down && SelectedIndex < items.Count - 1)
				SelectedIndex++;
			else if (e.KeyCode == Keys.Up && SelectedIndex > 0)
				SelectedIndex--;
			else
				return;
			e.Handled = true;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && buttonBounds.Contains(e.Location))
				showPopup();
		}

		private void showPopup()
		{
			if (items.Count == 0 || (popup != null && popup.Visible))
				return;
			if (popup == null)
			{
				list = new ListBox();
				list.BorderStyle = BorderStyle.None;
				list.IntegralHeight = false;
				list.MouseClick += (sender, e) => pick();
				list.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Return) pick(); };
				ToolStripControlHost host = new ToolStripControlHost(list);
				host.Margin = Padding.Empty;
				host.Padding = Padding.Empty;
				host.AutoSize = false;
				popup = new ToolStripDropDown();
				popup.Padding = new Padding(1);
				popup.Items.Add(host);
			}
			list.Font = Font;
			list.Items.Clear();
			list.Items.AddRange(items.ToArray());
			list.SelectedIndex = SelectedIndex;
			popup.Items[0].Size = new Size(Width - 2, list.ItemHeight * Math.Min(items.Count, Math.Max(1, MaxPopupItemsCount)) + 2);
			popup.Show(this, 0, Height);
			list.Focus();
		}

		private void pick()
		{
			if (list.SelectedIndex >= 0)
				SelectedIndex = list.SelectedIndex;
			popup.Close();
			textBox.Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle button = buttonBounds;
			int size = DPIUtils.GetSizeFromDpiInt(8);
			int x = button.Left + (button.Width - size) / 2, y = button.Top + (button.Height - size / 2) / 2;
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(96, 96, 96)))
				e.Graphics.FillPolygon(brush, new Point[] { new Point(x, y), new Point(x + size, y), new Point(x + size / 2, y + size / 2) });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && popup != null)
				popup.Dispose();
			base.Dispose(disposing);
		}
	}
}
