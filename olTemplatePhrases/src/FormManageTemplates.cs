/*
 * Hosts the main template-management user control in a resizable window. On Load the control is
 * created, configured from an AdxThreadInfo, and docked into the root panel. Before a DPI change
 * the control is hidden, and it is shown again once the form has been rescaled. KeyPreview lets
 * the form see keys first: Escape closes the window unless the control is in editor mode, and
 * Insert on the first tab starts a new template. The template-button handlers open the About form,
 * help, a support email, or the options dialog.
 */
namespace olTemplatePhrases
{
	using System;
	using System.Windows.Forms;
	using ObroVik.AddIns.AdxControls;

	using Microsoft.Win32;

	using Microsoft.Office.Core;
	using Outlook = Microsoft.Office.Interop.Outlook;

	using ObroVik.MSO;
	using ObroVik.OL;
	using ObroVik.AddIns.Common;
	using ObroVik.AddIns.Common.OL;
	using ObroVik.AddIns.Templates;
	using ObroVik.AddIns.Templates.CustomControls;

	[System.Runtime.InteropServices.ComVisible(false)]
	public class FormManageTemplates : AdvancedForm 
	{
		/// <summary>
		/// Created in on_Load; the DPI handlers check it for null because they can run before that.
		/// </summary>
		internal ucMainFormNew userControl;
		public TemplateItem focusedTemplate;
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.AdxControls.Panel panelRoot;

		public FormManageTemplates()
		{
			this.InitializeComponent();
			this.Icon = ObroVik.AddIns.olTemplatePhrases.AddinImages.template_phrases;
			DPIUtils.RelocateDPIManually(this, true);
			this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.captionFormManageTemplates;
		}

		/// <summary>
		/// Hides the hosted control before rescaling; OnDPIChanged makes it visible again in its
		/// finally block, so it reappears even if rescaling throws.
		/// </summary>
		protected override void OnBeforeDPIChanged()
		{
			base.OnBeforeDPIChanged();
			if (this.userControl != null)
			{
				this.userControl.Visible = false;
			}
		}

		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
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
				if (this.userControl != null)
				{
					this.userControl.Visible = true;
				}
			}
		}

		private void setDPI()
		{
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Returning true marks Escape as consumed; while the control is in editor mode the key
			// goes to the base handling instead.
			if (keyData == Keys.Escape && !userControl.EditorMode)
			{
				this.Close();
				return true;
			}	
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void on_Load(object sender, System.EventArgs e)
		{
			this.userControl = new ucMainFormNew(true, null);
			using (AdxThreadInfo threadInfoStack = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
			{
				// A non-working version also disables the add-in's task pane item, which the
				// expired-trial case further down leaves enabled.
				if (!threadInfoStack.WorkingVersion)
				{
					this.userControl.IsReadFile = 16;
					AddinManager.Getinstance().TaskPaneItem.Enabled = false;
				}
				else
				{
					if (threadInfoStack.ActivatedVersion)
					{
						this.userControl.ShowActivateButton(false);
					}
					else
					{
						// Trial days are passed on only when the version is not activated.
						this.userControl.TrialDays = threadInfoStack.TrialDays;					
					}

					// Zero remaining trial days counts as expired, giving the same IsReadFile as a
					// non-working version, but the task pane item stays enabled.
					if (!threadInfoStack.ActivatedVersion && threadInfoStack.TrialDays <= 0)
					{
						this.userControl.IsReadFile = 16;
					}
				}
			}
			// The control is parented only after it has been configured from the thread info.
			this.userControl.Parent = this.panelRoot;
			this.userControl.Dock = DockStyle.Fill;
			this.userControl.Focus();
		}

		private void on_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}

		private void on_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			hlpevent.Handled = true;
			adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}

		private void rootTemplate_AdxAboutClick(object sender, System.EventArgs e)
		{
			using (AdxThreadInfo threadInfoStack = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
			{
				// For application versions above 14, ShowAboutForm is called with an extra true
				// argument.
				if ((int)adxOutlookUtils.Application.appVersion > 14)
				{
					threadInfoStack.ShowAboutForm(false, true);
				}
				else
				{
					threadInfoStack.ShowAboutForm(false);
				}
			}
		}

		private void rootTemplate_AdxHelpClick(object sender, System.EventArgs e)
		{
			adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}

		private void rootTemplate_AdxSupportClick(object sender, System.EventArgs e)
		{
			// If the active form is modal, setting its DialogResult closes it before the support
			// email is opened.
			System.Windows.Forms.Form.ActiveForm.DialogResult = DialogResult.Ignore;
			using (AdxThreadInfo threadInfoStack = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
			{
				threadInfoStack.OpenSupportEmail();
			}
		}

		private void rootTemplate_AdxOptionsClick(object sender, System.EventArgs e)
		{
			// The delegate lets the options dialog call this window's control to reload templates;
			// the dialog is disposed when its modal call returns.
			using (FormOptions formOptions = new FormOptions(new FormOptions.onTemplatesReload(userControl.onTemplatesReload)))
			{
				formOptions.ShowInTaskbar = false;
				formOptions.ShowDialogEx(null);
			}
		}

		private void rootTemplate_AdxActivateClick(object sender, System.EventArgs e)
		{
			// Activate reuses the About flow.
			rootTemplate_AdxAboutClick(this, EventArgs.Empty);
		}

		private void on_Shown(object sender, System.EventArgs e)
		{
			userControl.SelectActiveControl();
		}

		private void on_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Insert with no modifier keys, and only while the first tab is active, creates a
			// template; Handled stops further processing of the key.
			if (e.KeyCode == Keys.Insert && e.Modifiers == Keys.None && userControl.mainTabControl.ActiveTabIndex == 0)
			{
				userControl.DoNewTemplate();
				e.Handled = true;
			}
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
		/// The form holds only panelRoot, which fills the client area. KeyPreview is set here,
		/// which is why on_KeyDown sees keys before the focused child control does.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManageTemplates));
			this.panelRoot = new ObroVik.AddIns.AdxControls.Panel();
			this.SuspendLayout();
			// 
			// panelRoot
			// 
			this.panelRoot.BackColor = System.Drawing.Color.White;
			this.panelRoot.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRoot.Location = new System.Drawing.Point(0, 0);
			this.panelRoot.Name = "panelRoot";
			this.panelRoot.Size = new System.Drawing.Size(884, 651);
			this.panelRoot.TabIndex = 0;
			// 
			// FormManageTemplates
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(884, 651);
			this.Controls.Add(this.panelRoot);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(320, 320);
			this.Name = "FormManageTemplates";
			this.Text = "Manage Templates";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.on_HelpButtonClicked);
			this.Load += new System.EventHandler(this.on_Load);
			this.Shown += new System.EventHandler(this.on_Shown);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.on_HelpRequested);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

	}
}	// namespace olTemplatePhrases
