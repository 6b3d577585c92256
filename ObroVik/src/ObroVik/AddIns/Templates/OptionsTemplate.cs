using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// Frame of a dialog: the form's content goes into InnerPanel; BottomPanel holds the OK and
	/// Cancel buttons on the right and, when ShowBarMenu is on, a bar of links on the left (logo,
	/// help, support, about, activate, options) chosen by the Show*Button flags. OK and Cancel close
	/// the form with their dialog results after their Adx events; Activate raises AdxAboutClick,
	/// as activation goes through the About dialog.
	/// </summary>
	public class OptionsTemplate : UserControl
	{
		public delegate void ClickEventHandler(object sender, EventArgs e);

		public event ClickEventHandler AdxOkClick;
		public event ClickEventHandler AdxCancelClick;
		public event ClickEventHandler AdxAboutClick;
		public event ClickEventHandler AdxHelpClick;
		public event ClickEventHandler AdxSupportClick;
		public event ClickEventHandler AdxOptionsClick;

		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Panel innerPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private FlowLayoutPanel panelButtons;
		private FlowLayoutPanel bar;
		private LinkLabel linkLogo, linkHelp, linkSupport, linkAbout, linkActivate, linkOptions;
		private bool showBarMenu = true, showCancelButton = true, showLogoButton = true, showHelpButton = true,
			showSupportButton = true, showAboutButton = true, showActivateButton = true, showOptionsButton = true;

		public OptionsTemplate()
		{
			this.innerPanel = new System.Windows.Forms.Panel { Dock = DockStyle.Fill };
			this.bottomPanel = new System.Windows.Forms.Panel { Dock = DockStyle.Bottom, Height = 58 };

			this.buttonOK = new DialogButton { Name = "buttonOK", Size = new Size(87, 27), DialogResult = DialogResult.OK };
			this.buttonCancel = new DialogButton { Name = "buttonCancel", Size = new Size(87, 27), DialogResult = DialogResult.Cancel, Text = Localization.ui.textCancel };
			this.buttonOK.Click += (sender, e) => raise(AdxOkClick);
			this.buttonCancel.Click += (sender, e) => raise(AdxCancelClick);
			this.panelButtons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, WrapContents = false, Padding = new Padding(0, 14, 8, 0) };
			this.panelButtons.Controls.AddRange(new Control[] { this.buttonCancel, this.buttonOK });

			this.bar = new FlowLayoutPanel { Dock = DockStyle.Left, AutoSize = true, WrapContents = false, Padding = new Padding(6, 20, 0, 0) };
			this.linkLogo = addBarLink(Localization.ui.linkHomePage, (sender, e) => Process.Start(this.ThreadInfoProperties.ProductHomePage));
			this.linkHelp = addBarLink(Localization.ui.textHelp, (sender, e) => raise(AdxHelpClick));
			this.linkSupport = addBarLink(Localization.ui.textSupport, (sender, e) => raise(AdxSupportClick));
			this.linkAbout = addBarLink(Localization.ui.textAbout, (sender, e) => raise(AdxAboutClick));
			this.linkActivate = addBarLink(Localization.ui.barBtnReg, (sender, e) => raise(AdxAboutClick));
			this.linkOptions = addBarLink(Localization.ui.textOptions, (sender, e) => raise(AdxOptionsClick));

			this.bottomPanel.Controls.Add(this.bar);
			this.bottomPanel.Controls.Add(this.panelButtons);
			this.Controls.Add(this.innerPanel);
			this.Controls.Add(this.bottomPanel);
		}

		/// <summary>
		/// A button that raises its Click before it hands its DialogResult to the form, so the
		/// form's closing sees what the Adx events did.
		/// </summary>
		private class DialogButton : System.Windows.Forms.Button
		{
			protected override void OnClick(EventArgs e)
			{
				DialogResult result = this.DialogResult;
				this.DialogResult = DialogResult.None;
				base.OnClick(e);
				this.DialogResult = result;
				Form form = this.FindForm();
				if (form != null)
					form.DialogResult = result;
			}
		}

		private LinkLabel addBarLink(string text, LinkLabelLinkClickedEventHandler click)
		{
			LinkLabel link = new LinkLabel { AutoSize = true, Text = text };
			link.LinkClicked += click;
			this.bar.Controls.Add(link);
			return link;
		}

		private void raise(ClickEventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public System.Windows.Forms.Panel InnerPanel
		{
			get { return this.innerPanel; }
		}

		public System.Windows.Forms.Panel BottomPanel
		{
			get { return this.bottomPanel; }
		}

		public System.Windows.Forms.Button ButtonOK
		{
			get { return this.buttonOK; }
		}

		public System.Windows.Forms.Button ButtonCancel
		{
			get { return this.buttonCancel; }
		}

		public bool EnableOkButton
		{
			get { return this.buttonOK.Enabled; }
			set { this.buttonOK.Enabled = value; }
		}

		public string TextOkButton
		{
			get { return this.buttonOK.Text; }
			set { this.buttonOK.Text = value; }
		}

		/// <summary>
		/// The product the dialog belongs to; the logo link opens its home page.
		/// </summary>
		public AdxThreadInfoProperties ThreadInfoProperties { get; set; }

		public bool ShowBarMenu
		{
			get { return this.showBarMenu; }
			set { this.bar.Visible = this.showBarMenu = value; }
		}

		public bool ShowCancelButton
		{
			get { return this.showCancelButton; }
			set { this.buttonCancel.Visible = this.showCancelButton = value; }
		}

		public bool ShowLogoButton
		{
			get { return this.showLogoButton; }
			set { this.linkLogo.Visible = this.showLogoButton = value; }
		}

		public bool ShowHelpButton
		{
			get { return this.showHelpButton; }
			set { this.linkHelp.Visible = this.showHelpButton = value; }
		}

		public bool ShowSupportButton
		{
			get { return this.showSupportButton; }
			set { this.linkSupport.Visible = this.showSupportButton = value; }
		}

		public bool ShowAboutButton
		{
			get { return this.showAboutButton; }
			set { this.linkAbout.Visible = this.showAboutButton = value; }
		}

		public bool ShowActivateButton
		{
			get { return this.showActivateButton; }
			set { this.linkActivate.Visible = this.showActivateButton = value; }
		}

		public bool ShowOptionsButton
		{
			get { return this.showOptionsButton; }
			set { this.linkOptions.Visible = this.showOptionsButton = value; }
		}

		/// <summary>
		/// This frame has no notice button; the flag is kept for the dialogs that set it.
		/// </summary>
		public bool ShowNoticeButton { get; set; }
	}
}
