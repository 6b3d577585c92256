/*
 * Shows two pane flags and the dock side, read from Settings in the constructor, and writes them
 * back in Commit. RegionPosition 0 checks Right, and any other value checks Bottom.
 */
namespace olTemplatePhrases {
    using System.Drawing;
    using System.Windows.Forms;
    using ObroVik.AddIns.olTemplatePhrases.Localization;

    /// <summary>
    /// The Pane page of the Options dialog: the pane in read mails, the add-in's toolbar, and
    /// where the pane docks in the mail window (AddinManager.doSettingsChanged: RegionPosition 0
    /// is the right side, 1 the bottom).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ucOptionsPane : UserControl {
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxShowWhenReading;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxShowAddInToolBar;
        private RadioButton radioButtonRight;
        private RadioButton radioButtonBottom;

        public ucOptionsPane() {
            InitializeComponent();
            checkBoxShowWhenReading.Text = ui.checkEditShowWhenReadingCaption;
            checkBoxShowAddInToolBar.Text = ui.checkEditShowAddInToolBarCaption;
            radioButtonRight.Text = ui.radioGroupLeftRight_right;
            radioButtonBottom.Text = ui.radioGroupLeftRight_left;
            checkBoxShowWhenReading.Checked = Settings.ShowWhenReading;
            checkBoxShowAddInToolBar.Checked = Settings.ShowAddInToolBar;
            // Only 0 counts as Right, so a stored 2 checks Bottom and becomes 1 after Commit.
            radioButtonRight.Checked = Settings.RegionPosition == 0;
            radioButtonBottom.Checked = !radioButtonRight.Checked;
        }

        internal void Commit() {
            Settings.ShowWhenReading = checkBoxShowWhenReading.Checked;
            Settings.ShowAddInToolBar = checkBoxShowAddInToolBar.Checked;
            Settings.RegionPosition = radioButtonRight.Checked ? 0 : 1;
        }

        /// <summary>
        /// Both radio buttons are plain WinForms buttons in the same parent, so checking one clears
        /// the other.
        /// </summary>
        private void InitializeComponent() {
            this.checkBoxShowWhenReading = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxShowAddInToolBar = new ObroVik.AddIns.AdxControls.CheckBox();
            this.radioButtonRight = new RadioButton();
            this.radioButtonBottom = new RadioButton();
            this.SuspendLayout();
            // 
            // checkBoxShowWhenReading
            // 
            this.checkBoxShowWhenReading.AutoSize = true;
            this.checkBoxShowWhenReading.Location = new Point(17, 20);
            this.checkBoxShowWhenReading.Name = "checkShowWhenReading";
            this.checkBoxShowWhenReading.TabIndex = 0;
            this.checkBoxShowWhenReading.UseDefaultStyle = true;
            // 
            // checkBoxShowAddInToolBar
            // 
            this.checkBoxShowAddInToolBar.AutoSize = true;
            this.checkBoxShowAddInToolBar.Location = new Point(17, 45);
            this.checkBoxShowAddInToolBar.Name = "checkShowAddInToolBar";
            this.checkBoxShowAddInToolBar.TabIndex = 1;
            this.checkBoxShowAddInToolBar.UseDefaultStyle = true;
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.AutoSize = true;
            this.radioButtonRight.ForeColor = Color.FromArgb(38, 38, 38);
            this.radioButtonRight.Location = new Point(17, 80);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.TabIndex = 2;
            // 
            // radioButtonBottom
            // 
            this.radioButtonBottom.AutoSize = true;
            this.radioButtonBottom.ForeColor = Color.FromArgb(38, 38, 38);
            this.radioButtonBottom.Location = new Point(17, 105);
            this.radioButtonBottom.Name = "radioButtonBottom";
            this.radioButtonBottom.TabIndex = 3;
            // 
            // ucOptionsPane
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.checkBoxShowWhenReading);
            this.Controls.Add(this.checkBoxShowAddInToolBar);
            this.Controls.Add(this.radioButtonRight);
            this.Controls.Add(this.radioButtonBottom);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ucOptionsPane";
            this.Size = new Size(395, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
