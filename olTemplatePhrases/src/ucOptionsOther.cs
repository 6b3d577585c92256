/*
 * Holds the templates database path in a text box and the log flag in a check box. RestorePath
 * fills the box from Settings, and the edited text is read back only through TemplatesPath. Commit
 * saves only the log flag. Browse replaces the text only when the file dialog returns OK. Resizing
 * keeps the Browse button on the right and stretches the path box to fill the space, using a
 * padding scaled for the DPI.
 */
namespace olTemplatePhrases {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ObroVik.AddIns.Common;
    using ObroVik.NativeMethods;
    using ObroVik.AddIns.olTemplatePhrases.Localization;

    /// <summary>
    /// The Other page of the Options dialog: the templates database location and the add-in log.
    /// FormOptions checks TemplatesPath when it closes and switches the database itself.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ucOptionsOther : UserControl {
        private ObroVik.AddIns.AdxControls.Label labelDBLocation;
        private ObroVik.AddIns.AdxControls.TextBox textBoxTemplatesPath;
        private ObroVik.AddIns.AdxControls.Button buttonBrowse;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxSaveAdxLog;

        /// <summary>
        /// This is 6 px at design size; setDPI replaces it with DPIUtils.GetDPISize(6, DPI), and
        /// on_SizeChanged reads it.
        /// </summary>
        int defaultPadding = 6;
        /// <summary>
        /// The value -1 means no DPI has been set, so DPI reads the system value from DPIUtils
        /// instead.
        /// </summary>
        private int dpi = -1;

        /// <summary>
        /// Assigning a new value rescales the padding and repaints the page; assigning the current
        /// value does nothing.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI {
            get {
                return (dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : dpi;
            }
            set {
                if (dpi != value) {
                    dpi = value;
                    this.setDPI();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// setDPI runs before any resize can use the padding. The path box is filled last, from the
        /// stored database setting.
        /// </summary>
        public ucOptionsOther() {
            InitializeComponent();
            setDPI();
            labelDBLocation.Text = ui.lblDBLocationText;
            buttonBrowse.Text = ui.btnBrowseText;
            checkBoxSaveAdxLog.Text = ui.checkSaveAdxLogCaption;
            checkBoxSaveAdxLog.Checked = Settings.SaveAdxLog;
            RestorePath();
        }

        /// <summary>
        /// The database path as the user left it; it is not stored here.
        /// </summary>
        internal string TemplatesPath {
            get { return textBoxTemplatesPath.Text; }
        }

        /// <summary>
        /// Puts the stored path back, so a Cancel passes the closing check.
        /// </summary>
        internal void RestorePath() {
            textBoxTemplatesPath.Text = Settings.TemplatesDatabase;
        }

        internal void Commit() {
            Settings.SaveAdxLog = checkBoxSaveAdxLog.Checked;
        }

        private void setDPI() {
            defaultPadding = DPIUtils.GetDPISize(6, DPI);
        }

        /// <summary>
        /// The dialog opens at the path now in the box; on Cancel the box keeps its text.
        /// </summary>
        private void onButtonBrowse_Click(object sender, EventArgs e) {
            using (OpenFileDialog openFile = new OpenFileDialog()) {
                openFile.Title = ui.openFileDialogTitle;
                openFile.DefaultExt = ui.defaultFileExtension;
                openFile.Filter = ui.openFileFilter;
                openFile.FileName = textBoxTemplatesPath.Text;
                if (openFile.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.System) == DialogResult.OK)
                    textBoxTemplatesPath.Text = openFile.FileName;
            }
        }

        /// <summary>
        /// Worked example at the design size: a width of 395, a button width of 103 and a padding
        /// of 6 put the button's left edge at 395 - 103 - 12 = 280, and the path box width at 280 -
        /// 6 - 17 = 257, which matches the designer layout.
        /// </summary>
        private void on_SizeChanged(object sender, EventArgs e) {
            // The button keeps two paddings from the right edge and the path box fills the rest.
            buttonBrowse.Location = new Point(ClientRectangle.Width - buttonBrowse.Width - 2 * defaultPadding, buttonBrowse.Top);
            textBoxTemplatesPath.Width = buttonBrowse.Left - defaultPadding - textBoxTemplatesPath.Left;
        }

        /// <summary>
        /// The SizeChanged handler is attached after Size is set, so setting the size here does not
        /// run the layout code.
        /// </summary>
        private void InitializeComponent() {
            this.labelDBLocation = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxTemplatesPath = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonBrowse = new ObroVik.AddIns.AdxControls.Button();
            this.checkBoxSaveAdxLog = new ObroVik.AddIns.AdxControls.CheckBox();
            this.SuspendLayout();
            // 
            // labelDBLocation
            // 
            this.labelDBLocation.AutoSize = true;
            this.labelDBLocation.ForeColor = Color.FromArgb(38, 38, 38);
            this.labelDBLocation.LabelType = ObroVik.AddIns.AdxControls.LabelType.Text;
            this.labelDBLocation.Location = new Point(15, 20);
            this.labelDBLocation.Name = "labelDBLocation";
            this.labelDBLocation.TabIndex = 0;
            // 
            // textBoxTemplatesPath
            // 
            this.textBoxTemplatesPath.Location = new Point(17, 42);
            this.textBoxTemplatesPath.Name = "textBoxTemplatesPath";
            this.textBoxTemplatesPath.Size = new Size(257, 24);
            this.textBoxTemplatesPath.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
            this.buttonBrowse.Location = new Point(280, 42);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(103, 24);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Click += new EventHandler(this.onButtonBrowse_Click);
            // 
            // checkBoxSaveAdxLog
            // 
            this.checkBoxSaveAdxLog.AutoSize = true;
            this.checkBoxSaveAdxLog.Location = new Point(17, 80);
            this.checkBoxSaveAdxLog.Name = "checkSaveAdxLog";
            this.checkBoxSaveAdxLog.TabIndex = 3;
            this.checkBoxSaveAdxLog.UseDefaultStyle = true;
            // 
            // ucOptionsOther
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.labelDBLocation);
            this.Controls.Add(this.textBoxTemplatesPath);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.checkBoxSaveAdxLog);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ucOptionsOther";
            this.Size = new Size(395, 150);
            this.SizeChanged += new EventHandler(this.on_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
