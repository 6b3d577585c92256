using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// Frame of the licence dialogs: lines of text and links one under the other, the activation
	/// code entry, and a row of buttons at the bottom. The form sizes itself to its content.
	/// </summary>
	public class RegistratorForm : Form
	{
		protected RegistratorInfo Info;
		private FlowLayoutPanel panelLines;
		private FlowLayoutPanel panelButtons;
		private TextBox textBoxCode;

		public RegistratorForm(RegistratorInfo info)
		{
			this.Info = info;
			this.Icon = info.Icon;
			this.Font = SystemFonts.MessageBoxFont;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Padding = new Padding(12);

			this.panelLines = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Location = new Point(12, 12) };
			this.panelButtons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Margin = new Padding(0, 12, 0, 0) };
			this.Controls.Add(this.panelLines);
		}

		protected Label AddText(string text)
		{
			Label label = new Label { AutoSize = true, MaximumSize = new Size(360, 0), Text = text, Margin = new Padding(3, 3, 3, 6) };
			this.panelLines.Controls.Add(label);
			return label;
		}

		/// <summary>
		/// The link opens its page through the system's handler.
		/// </summary>
		protected void AddLink(string text, string url)
		{
			LinkLabel link = new LinkLabel { AutoSize = true, Text = text, Margin = new Padding(3, 3, 3, 6) };
			link.LinkClicked += (sender, e) => Process.Start(url);
			this.panelLines.Controls.Add(link);
		}

		/// <summary>
		/// The code entry and its Activate button; Enter activates. The dialog closes with OK only
		/// when the licence object has taken the code.
		/// </summary>
		protected void AddActivation()
		{
			FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
			Label label = new Label { AutoSize = true, Text = Localization.ui.labelActivationCode, Anchor = AnchorStyles.Left };
			this.textBoxCode = new TextBox { Name = "textBoxCode", Width = 180 };
			Button buttonActivate = new Button { Name = "buttonActivate", AutoSize = true, Text = Localization.ui.barBtnReg };
			buttonActivate.Click += onActivateClick;
			row.Controls.AddRange(new Control[] { label, this.textBoxCode, buttonActivate });
			this.panelLines.Controls.Add(row);
			this.AcceptButton = buttonActivate;
		}

		/// <summary>
		/// Buttons are added from the right, in a row under the lines added before them. The Cancel
		/// one is also the Esc key.
		/// </summary>
		protected void AddButton(string name, string text, DialogResult result)
		{
			Button button = new Button { Name = name, AutoSize = true, Text = text, DialogResult = result };
			this.panelButtons.Controls.Add(button);
			if (this.panelButtons.Parent == null)
				this.panelLines.Controls.Add(this.panelButtons);
			if (result == DialogResult.Cancel)
				this.CancelButton = button;
		}

		private void onActivateClick(object sender, EventArgs e)
		{
			if (this.Info.Activate(this, this.textBoxCode.Text))
				this.DialogResult = DialogResult.OK;
		}
	}
}
