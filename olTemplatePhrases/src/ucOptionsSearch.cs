/*
 * Options panel for search settings. The constructor loads the remembered-entry count and the
 * show-folder-content flag from Settings into the spinner and checkbox. Commit writes them back,
 * so those edits apply only when the host calls Commit. The clear button writes Settings at once.
 * A DPI-scaled padding keeps that button at the right edge on resize.
 */
namespace olTemplatePhrases {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.AdxControls;
    using ObroVik.AddIns.Styles;
    using ObroVik.AddIns.olTemplatePhrases.Localization;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ucOptionsSearch : UserControl {
		private IContainer components;
		internal Spinner spinEditRememberLastSearchEntries;
		private ObroVik.AddIns.AdxControls.Label labelControl2;
		private ObroVik.AddIns.AdxControls.Label labelControl1;
		private ObroVik.AddIns.AdxControls.Button buttonClearHistory;
		private ObroVik.AddIns.AdxControls.CheckBox checkBoxShowFoldersContent;

		int defaultPadding = 6;
		private float dpiFactor = 1F;

		/// <summary>
		/// -1 means no DPI was assigned, so the getter falls back to DPIUtils.DPI.
		/// </summary>
		private int dpi = -1;
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int DPI
		{
			get
			{
				if (dpi == -1)
					return Convert.ToInt32(DPIUtils.DPI);
				return dpi;
			}
			set
			{
				// Padding is recomputed and the control repainted only when the value actually
				// changes.
				if (dpi != value)
				{
					dpi = value;
					this.setDPI();
					this.Invalidate();
				}
			}
		}
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public float DPIFactor {
			get {
				return dpiFactor;
			}
			set {
				if (dpiFactor != value) {
					dpiFactor = value;
				}
			}
		}
        public ucOptionsSearch() {
            InitializeComponent();
			setDPI();
			buttonClearHistory.Text = ui.checkBoxClearSearchCaption;
			labelControl2.Text = ui.labelControl2Text;
			labelControl1.Text = ui.labelControl1Text;
			checkBoxShowFoldersContent.Text = ui.checkShowFoldersContentText;
			checkBoxShowFoldersContent.Checked = Settings.ShowFolderContent;
			spinEditRememberLastSearchEntries.Value = Settings.RememberLastSearchEntries;
        }

		private void setDPI() {
			defaultPadding = DPIUtils.GetDPISize(6, DPI);
		}

		/// <summary>
		/// Takes effect immediately; Commit does not touch the search history, so cancelling the
		/// dialog does not restore it.
		/// </summary>
		private void onButtonClearHistory_Click(object sender, EventArgs e) {
            Settings.ClearSearch = true;
            Settings.SearchTextItems = new string[0];
            Settings.SearchText = "";
		}

		internal void Commit() {
			Settings.ShowFolderContent = checkBoxShowFoldersContent.Checked;
            // The spinner allows only whole values from 1 to 99, so the cast drops no fraction.
            Settings.RememberLastSearchEntries = (int)spinEditRememberLastSearchEntries.Value;
		}

		private void on_SizeChanged(object sender, EventArgs e) {
            // Keeps the button two paddings from the right client edge with its top unchanged. For
            // example, width 395, button 103 and padding 6 give x = 395 - 103 - 12 = 280, matching
            // the designer location.
            buttonClearHistory.Location = new Point(
				ClientRectangle.Width - buttonClearHistory.Width - 2 * defaultPadding, buttonClearHistory.Top);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.labelControl2 = new ObroVik.AddIns.AdxControls.Label();
			this.spinEditRememberLastSearchEntries = new Spinner();
			this.labelControl1 = new ObroVik.AddIns.AdxControls.Label();
			this.buttonClearHistory = new ObroVik.AddIns.AdxControls.Button();
			this.checkBoxShowFoldersContent = new ObroVik.AddIns.AdxControls.CheckBox();
			this.SuspendLayout();
			// 
			// labelControl2
			// 
			this.labelControl2.AutoSize = true;
			this.labelControl2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelControl2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.labelControl2.ForeColor = Color.FromArgb(38, 38, 38);
			this.labelControl2.LabelType = LabelType.Text;
			this.labelControl2.Location = new Point(194, 23);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(72, 15);
			this.labelControl2.TabIndex = 2;
			this.labelControl2.Text = "search entries";
			// 
			// spinEditRememberLastSearchEntries
			// 
			this.spinEditRememberLastSearchEntries.AllowDecimalValues = false;
			this.spinEditRememberLastSearchEntries.DecimalPlaces = 0;
			this.spinEditRememberLastSearchEntries.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.spinEditRememberLastSearchEntries.Location = new Point(128, 20);
			this.spinEditRememberLastSearchEntries.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
			this.spinEditRememberLastSearchEntries.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.spinEditRememberLastSearchEntries.Name = "spinEditRememberLastSearchEntries";
			this.spinEditRememberLastSearchEntries.SelectAllOnFocus = false;
			this.spinEditRememberLastSearchEntries.Size = new Size(60, 24);
			this.spinEditRememberLastSearchEntries.TabIndex = 1;
			this.spinEditRememberLastSearchEntries.Text = "10";
			this.spinEditRememberLastSearchEntries.ThousandsSeparator = false;
			this.spinEditRememberLastSearchEntries.UseDefaultStyle = true;
			this.spinEditRememberLastSearchEntries.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// 
			// labelControl1
			// 
			this.labelControl1.AutoSize = true;
			this.labelControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelControl1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.labelControl1.ForeColor = Color.FromArgb(38, 38, 38);
			this.labelControl1.LabelType = LabelType.Text;
			this.labelControl1.Location = new Point(15, 23);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(102, 15);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Remember the last ";
			// 
			// buttonClearHistory
			// 
			this.buttonClearHistory.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonClearHistory.Badge = -1;
			this.buttonClearHistory.BadgeImage = null;
			this.buttonClearHistory.BadgePaddings = new Padding(0, 0, 0, 0);
			this.buttonClearHistory.ButtonType = ButtonType.Normal;
			this.buttonClearHistory.DisabledBadgeImage = null;
			this.buttonClearHistory.DisabledImage = null;
			this.buttonClearHistory.DisabledImageSprite = null;
			this.buttonClearHistory.DisableTableStyle = false;
			this.buttonClearHistory.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.buttonClearHistory.Image = null;
			this.buttonClearHistory.ImageSprite = null;
			this.buttonClearHistory.Location = new Point(280, 19);
			this.buttonClearHistory.Name = "btnClearHistory";
			this.buttonClearHistory.Size = new Size(103, 24);
			this.buttonClearHistory.TabIndex = 3;
			this.buttonClearHistory.Text = "Clear the list";
			this.buttonClearHistory.WithArrow = false;
			this.buttonClearHistory.Click += new EventHandler(this.onButtonClearHistory_Click);
			// 
			// checkBoxShowFoldersContent
			// 
			this.checkBoxShowFoldersContent.AutoSize = true;
			this.checkBoxShowFoldersContent.Location = new Point(17, 58);
			this.checkBoxShowFoldersContent.Name = "checkShowFoldersContent";
			this.checkBoxShowFoldersContent.Size = new Size(17, 15);
			this.checkBoxShowFoldersContent.TabIndex = 4;
			this.checkBoxShowFoldersContent.Text = null;
			this.checkBoxShowFoldersContent.UseDefaultStyle = true;
			// 
			// ucOptionsSearch
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(this.checkBoxShowFoldersContent);
			this.Controls.Add(this.buttonClearHistory);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.spinEditRememberLastSearchEntries);
			this.Controls.Add(this.labelControl1);
			this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.Name = "ucOptionsSearch";
			this.Size = new Size(395, 150);
			this.SizeChanged += new EventHandler(this.on_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
