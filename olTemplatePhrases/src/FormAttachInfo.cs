/*
 * Shows a dialog with a tree view placed inside an options-template layout, plus a checkbox whose
 * state is written to Settings.DontShowAttach each time it changes. The constructor builds the
 * controls, applies localized texts, hides the template's OK button and gives the Cancel button
 * the OK caption. Help from the title-bar button or F1 is marked handled and opens the product
 * help link. After a DPI change, the tree's font, indent and row height are recomputed for the new
 * DPI. Nothing in this class adds nodes to the public tree.
 */
namespace olTemplatePhrases
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	using Microsoft.Win32;

	using Microsoft.Office.Core;
	using Outlook = Microsoft.Office.Interop.Outlook;

	using ObroVik.MSO;	
	using ObroVik.OL;
	using ObroVik.AddIns.Templates;
	using ObroVik.AddIns.AdxControls;

	[System.Runtime.InteropServices.ComVisible(false)]
	public class FormAttachInfo : CommonFormOutlook 
	{
		private System.ComponentModel.IContainer components;
		private OptionsTemplate rootTemplate;
		internal ObroVik.AddIns.AdxControls.CheckBox checkBoxDontShow;
		public TreeView tree;

		public FormAttachInfo()
		{
			InitializeComponent();
			ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this.rootTemplate, true);
			applyLanguage();
			this.rootTemplate.buttonOK.Visible = false;
			// The visible Cancel button carries the OK caption, so the dialog shows one
			// acknowledgement button while the template's own OK button stays hidden.
			this.rootTemplate.buttonCancel.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.textOkButton;
			this.AcceptButton = this.rootTemplate.buttonOK;
			this.CancelButton = this.rootTemplate.buttonOK;
			this.ActiveControl = this.rootTemplate.buttonOK;
			// our help
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.onHelpButtonClicked);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.onFormHelpRequested);
		}

		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			// The base call runs first so that DPI and DPIFactor hold the new values before
			// ResetDPI and setDPI read them; ResumeLayout sits in finally so layout is resumed
			// even if rescaling throws.
			base.OnDPIChanged(dpi, dpiFactor);
			try
			{
				this.SuspendLayout();
				this.ResetDPI(this.DPI, this.DPIFactor, true);
				setDPI();
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		private void setDPI()
		{
			// TreeView
			tree.Font = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultFont, this.DPI);
			// The values 5 and 24 are the designer sizes at the 96 DPI base and are passed to
			// GetDPISize together with the current DPI.
			tree.Indent = ObroVik.AddIns.Common.DPIUtils.GetDPISize(5, this.DPI);
			tree.ItemHeight = ObroVik.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI);
		}

		// --------------------------------------------------
		private void applyLanguage()
		{
			this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.captionFormAttachInfo;
			this.checkBoxDontShow.Text = ObroVik.AddIns.olTemplatePhrases.Localization.messages.infoDontShowDialog;
		}

		private void onHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the event stops WinForms from switching to the question-mark help cursor.
			e.Cancel = true;
			ObroVik.AddIns.Common.OL.adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}

		private void onFormHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Handled stops the request from bubbling up to parent controls.
			hlpevent.Handled = true;
			ObroVik.AddIns.Common.OL.adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}

		private void on_OkClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void onCheckBoxDontShow_CheckedChanged(object sender, System.EventArgs e)
		{
			// The setting is written on every toggle, unchecking included, so it takes effect even
			// if the dialog is never confirmed.
			Settings.DontShowAttach = checkBoxDontShow.Checked;
		}

		// Visual Studio Form Designer code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// At 96 DPI the tree fills the 195-pixel inner panel, and the checkbox sits in a 58-pixel
		/// bottom panel that together make up the 253-pixel client height.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAttachInfo));
			this.rootTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
			this.checkBoxDontShow = new ObroVik.AddIns.AdxControls.CheckBox();
			this.tree = new System.Windows.Forms.TreeView();
			this.rootTemplate.BottomPanel.SuspendLayout();
			this.rootTemplate.InnerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// rootTemplate
			// 
			this.rootTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// 
			// 
			this.rootTemplate.BottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.rootTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
			this.rootTemplate.BottomPanel.Controls.Add(this.checkBoxDontShow);
			this.rootTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.rootTemplate.BottomPanel.Location = new System.Drawing.Point(0, 195);
			this.rootTemplate.BottomPanel.Name = "BPanel";
			this.rootTemplate.BottomPanel.Size = new System.Drawing.Size(445, 58);
			this.rootTemplate.BottomPanel.TabIndex = 4;
			this.rootTemplate.BottomPanel.TabStop = true;
			this.rootTemplate.EnableOkButton = true;
			this.rootTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rootTemplate.InnerPanel.Controls.Add(this.tree);
			this.rootTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
			this.rootTemplate.InnerPanel.Name = "Panel";
			this.rootTemplate.InnerPanel.Size = new System.Drawing.Size(445, 195);
			this.rootTemplate.InnerPanel.TabIndex = 0;
			this.rootTemplate.Location = new System.Drawing.Point(0, 0);
			this.rootTemplate.MinimumSize = new System.Drawing.Size(250, 150);
			this.rootTemplate.Name = "rootTemplate";
			this.rootTemplate.ShowAboutButton = true;
			this.rootTemplate.ShowActivateButton = true;
			this.rootTemplate.ShowBarMenu = false;
			this.rootTemplate.ShowCancelButton = true;
			this.rootTemplate.ShowHelpButton = true;
			this.rootTemplate.ShowLogoButton = true;
			this.rootTemplate.ShowNoticeButton = false;
			this.rootTemplate.ShowOptionsButton = false;
			this.rootTemplate.ShowSupportButton = true;
			this.rootTemplate.Size = new System.Drawing.Size(445, 253);
			this.rootTemplate.TabIndex = 0;
			this.rootTemplate.TextOkButton = "OK";
			this.rootTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_OkClick);
			// 
			// checkBoxDontShow
			// 

			this.checkBoxDontShow.Location = new System.Drawing.Point(7, 17);
			this.checkBoxDontShow.Name = "checkEditDontShow";
			this.checkBoxDontShow.Text = "Don't show this dialog";
			this.checkBoxDontShow.Size = new System.Drawing.Size(201, 19);
			this.checkBoxDontShow.TabIndex = 1;
			this.checkBoxDontShow.CheckedChanged += new System.EventHandler(this.onCheckBoxDontShow_CheckedChanged);
			// 
			// tree
			// 
			this.tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.tree.Indent = 5;
			this.tree.ItemHeight = 24;
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "treeView1";
			this.tree.ShowLines = false;
			this.tree.ShowPlusMinus = false;
			this.tree.ShowRootLines = false;
			this.tree.Size = new System.Drawing.Size(445, 195);
			this.tree.TabIndex = 1;
			// 
			// FormAttachInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(445, 253);
			this.Controls.Add(this.rootTemplate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAttachInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Attached files report";
			this.rootTemplate.BottomPanel.ResumeLayout(false);
			this.rootTemplate.InnerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}	
	// class FormAttachInfo
