/*
 * Hosts the template tree control inside an options-style frame, as a dialog for choosing a
 * template to insert. The constructor disables OK and sets a DPI-scaled minimum size. On Load the
 * tree control is created, limited according to the license state read from AdxThreadInfo, docked
 * into the frame's inner panel and switched to insert mode. Focus changes in the tree keep
 * focusedTemplate and the OK button in step, so after the dialog closes focusedTemplate holds the
 * chosen template or null. OK saves pending edits in the tree, and Escape closes the form unless
 * the tree is in editor mode.
 */
namespace olTemplatePhrases {
	 
	
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FormInsertTemplate : ObroVik.AddIns.Templates.CustomControls.AdvancedForm {
		internal ucMainFormNew userControl;
		/// <summary>
		/// Set only by the focus-change handler attached in on_Load, and null whenever the focused
		/// node is not a TemplateItem.
		/// </summary>
		public TemplateItem focusedTemplate;
		private System.ComponentModel.IContainer components = null;
		private ObroVik.AddIns.Templates.OptionsTemplate rootTemplate;
		
		public FormInsertTemplate() {
			this.InitializeComponent();
			rootTemplate.ThreadInfoProperties = olTemplatePhrases.Consts.GetThreadInfoProperties();
			applyLanguage();
			this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductNameShort;
			// OK stays disabled until the tree focuses a TemplateItem, because nothing is selected
			// yet.
			rootTemplate.ButtonOK.Enabled = false;
			this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.captionFormInsertTemplate;
			setDPI();
			ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, true);
		}

		protected override void OnDPIChanged(int dpi, float dpiFactor) {
			base.OnDPIChanged(dpi, dpiFactor);
			try {
				this.SuspendLayout();
				this.ResetDPI(this.DPI, this.DPIFactor, true);
				setDPI();
			} finally {
				this.ResumeLayout();
			}
		}
		private void setDPI() {
			// The 690 by 900 minimum size is passed through GetDPISize for the current DPI, and it
			// is recomputed on each DPI change.
			this.MinimumSize = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetDPISize(690, this.DPI), ObroVik.AddIns.Common.DPIUtils.GetDPISize(900, this.DPI));
		}
		private void applyLanguage() {
			this.rootTemplate.TextOkButton = ObroVik.AddIns.olTemplatePhrases.Localization.ui.textOkButton;
		}

		/// <summary>
		/// userControl is created here rather than in the constructor, so it is null until Load
		/// runs; ProcessCmdKey, on_OkClick, on_Shown and on_OptionsClick all dereference it.
		/// </summary>
		private void on_Load(object sender, System.EventArgs e) {
			this.AcceptButton = rootTemplate.ButtonOK;
			this.CancelButton = rootTemplate.ButtonCancel;
			userControl = new ucMainFormNew();
			// IsReadFile gets 16 both when this is not a working version and when an unactivated trial
			// has no days left. Only the first case also disables the task pane item.
			using (var threadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties())) {
				if (!threadInfo.WorkingVersion) {
					userControl.IsReadFile = 16;
					AddinManager.Getinstance().TaskPaneItem.Enabled = false;
				} else {
					if (threadInfo.ActivatedVersion) {
						rootTemplate.ShowActivateButton = false;
					}
					if (!threadInfo.ActivatedVersion && threadInfo.TrialDays <= 0) {
						userControl.IsReadFile = 16;
					}
				}
			}
			userControl.Parent = this.rootTemplate.InnerPanel;
			userControl.Dock = System.Windows.Forms.DockStyle.Fill;
			userControl.Focus();
			userControl.insertTemplateMode = true;
			// On each focus change the selection is checked again: a TemplateItem enables OK and
			// becomes focusedTemplate, and any other value disables OK and clears focusedTemplate.
			userControl.ActionFocusedNodeChanged += (template) => {
				rootTemplate.ButtonOK.Enabled = template is TemplateItem;
				if (template is TemplateItem) {
					focusedTemplate = template as TemplateItem;
				} else {
					focusedTemplate = null;
				}
			};
		}
		private void on_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) {
			// Cancelling the event stops the form from entering its default context-help mode, and
			// the product help page opens instead.
			e.Cancel = true;
			ObroVik.AddIns.Common.OL.adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}
		private void on_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent) {
			// Marking the event handled keeps the help request from bubbling up to parent
			// controls.
			hlpevent.Handled = true;
			ObroVik.AddIns.Common.OL.adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}
		private void on_AboutClick(object sender, System.EventArgs e) {
			using (var threadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties())) {
				// The host application's version picks which ShowAboutForm overload is called;
				// versions above 14 pass an extra true argument.
				if ((int)ObroVik.AddIns.Common.OL.adxOutlookUtils.Application.appVersion > 14) {
					threadInfo.ShowAboutForm(false, true);
				} else { 
					threadInfo.ShowAboutForm(false);
				}
			}
		}
		private void on_HelpClick(object sender, System.EventArgs e) {
			ObroVik.AddIns.Common.OL.adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, string.Empty);
		}
		private void on_SupportClick(object sender, System.EventArgs e) {
			// Setting DialogResult on the active form closes it if it is shown modally, before the
			// support mail is opened.
			System.Windows.Forms.Form.ActiveForm.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			using (var threadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties())) {
				threadInfo.OpenSupportEmail();
			}
		}
		private void on_OptionsClick(object sender, System.EventArgs e) {
			// The options form gets the tree's reload method as a callback so template changes
			// made there can refresh the tree; the options form is disposed after its modal call
			// returns.
			var test = new FormOptions(new FormOptions.onTemplatesReload(userControl.onTemplatesReload));
			test.ShowInTaskbar = false;
			test.ShowDialogEx(null);
			if (test != null) {
				test.Dispose();
				test = null;
			}
		}
		private void on_OkClick(object sender, System.EventArgs e) { 
			// Pending edits in the tree are saved when OK is clicked, and focusedTemplate already
			// holds the selection.
			userControl.SaveAllChanges();
		}
		private void on_CancelClick(object sender, System.EventArgs e) {
		}
		private void rootTemplate_AdxLogoClick(object sender, System.EventArgs e) {
			System.Diagnostics.Process.Start(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductBuyPage);
		}
		private void on_Shown(object sender, System.EventArgs e) {
			// Focus moves into the tree only once the form is visible.
			userControl.SelectActiveControl();
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
			// While the tree is in editor mode, Escape is passed on to the base handling instead
			// of closing the form.
			if (keyData == System.Windows.Forms.Keys.Escape) {
				if (!userControl.EditorMode) {
					this.Close();
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
        protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Designer generated code
		
	private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInsertTemplate));
			this.rootTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
			this.SuspendLayout();
			
			this.rootTemplate.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
			this.rootTemplate.BottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.rootTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
			this.rootTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.rootTemplate.BottomPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.rootTemplate.BottomPanel.Location = new System.Drawing.Point(0, 593);
			this.rootTemplate.BottomPanel.Name = "BPanel";
			this.rootTemplate.BottomPanel.Size = new System.Drawing.Size(884, 58);
			this.rootTemplate.BottomPanel.TabIndex = 5;
			this.rootTemplate.BottomPanel.TabStop = true;
			this.rootTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootTemplate.EnableOkButton = true;
			this.rootTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.rootTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
			this.rootTemplate.InnerPanel.Name = "Panel";
			this.rootTemplate.InnerPanel.Size = new System.Drawing.Size(884, 593);
			this.rootTemplate.InnerPanel.TabIndex = 14;
			this.rootTemplate.Location = new System.Drawing.Point(0, 0);
			this.rootTemplate.MinimumSize = new System.Drawing.Size(280, 250);
			this.rootTemplate.Name = "rootTemplate";
			this.rootTemplate.ShowAboutButton = true;
			this.rootTemplate.ShowActivateButton = true;
			this.rootTemplate.ShowBarMenu = false;
			this.rootTemplate.ShowCancelButton = true;
			this.rootTemplate.ShowHelpButton = true;
			this.rootTemplate.ShowLogoButton = false;
			this.rootTemplate.ShowNoticeButton = false;
			this.rootTemplate.ShowOptionsButton = true;
			this.rootTemplate.ShowSupportButton = false;
			this.rootTemplate.Size = new System.Drawing.Size(884, 651);
			this.rootTemplate.TabIndex = 0;
			this.rootTemplate.TextOkButton = "OK";

			this.rootTemplate.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_OkClick);
			this.rootTemplate.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_CancelClick);
			this.rootTemplate.AdxAboutClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_AboutClick);
			this.rootTemplate.AdxHelpClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_HelpClick);
			this.rootTemplate.AdxSupportClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_SupportClick);
			this.rootTemplate.AdxOptionsClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.on_OptionsClick);

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(884, 651);
			this.Controls.Add(this.rootTemplate);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(320, 320);
			this.Name = "FormInsertTemplate";
			this.ShowInTaskbar = false;
			this.Text = "Manage Templates";

			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.on_HelpButtonClicked);
			this.Load += new System.EventHandler(this.on_Load);
			this.Shown += new System.EventHandler(this.on_Shown);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.on_HelpRequested);
			this.ResumeLayout(false);


		}
		#endregion

	}
} 
