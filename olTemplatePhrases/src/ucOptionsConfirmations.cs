/*
 * Shows three stored confirmation flags as check boxes and writes them back to Settings only when
 * Commit is called. The constructor reads each box's state from Settings once, so Settings does
 * not change while the user clicks, and a page that is closed without Commit leaves every flag as
 * it was.
 */
namespace olTemplatePhrases {
    using System.Drawing;
    using System.Windows.Forms;
    using ObroVik.AddIns.olTemplatePhrases.Localization;

    /// <summary>
    /// The Confirmations page of the Options dialog: the delete question, and the report of
    /// attached files (FormAttachInfo) that can be turned off or kept for failed attachments only.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ucOptionsConfirmations : UserControl {
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxDontShowDelete;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxDontShowAttach;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxShowOnlyIfAttachFailed;

        /// <summary>
        /// Captions come from the localized resources first, then each box takes its current flag
        /// from Settings.
        /// </summary>
        public ucOptionsConfirmations() {
            InitializeComponent();
            checkBoxDontShowDelete.Text = ui.checkEditDontShowAfterDeteleCaption;
            checkBoxDontShowAttach.Text = ui.checkEditDontShowAfterAttachCaption;
            checkBoxShowOnlyIfAttachFailed.Text = ui.checkEditShowIfNotAttachedCaption;
            checkBoxDontShowDelete.Checked = Settings.DontShowDelete;
            checkBoxDontShowAttach.Checked = Settings.DontShowAttach;
            checkBoxShowOnlyIfAttachFailed.Checked = Settings.ShowOnlyIfAttachFailed;
        }

        /// <summary>
        /// Settings is written only here; each box maps one to one to its flag.
        /// </summary>
        internal void Commit() {
            Settings.DontShowDelete = checkBoxDontShowDelete.Checked;
            Settings.DontShowAttach = checkBoxDontShowAttach.Checked;
            Settings.ShowOnlyIfAttachFailed = checkBoxShowOnlyIfAttachFailed.Checked;
        }

        /// <summary>
        /// The three boxes are stacked 25 px apart at x = 17, and their tab order runs top to
        /// bottom.
        /// </summary>
        private void InitializeComponent() {
            this.checkBoxDontShowDelete = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxDontShowAttach = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxShowOnlyIfAttachFailed = new ObroVik.AddIns.AdxControls.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxDontShowDelete
            // 
            this.checkBoxDontShowDelete.AutoSize = true;
            this.checkBoxDontShowDelete.Location = new Point(17, 20);
            this.checkBoxDontShowDelete.Name = "checkDontShowDelete";
            this.checkBoxDontShowDelete.TabIndex = 0;
            this.checkBoxDontShowDelete.UseDefaultStyle = true;
            // 
            // checkBoxDontShowAttach
            // 
            this.checkBoxDontShowAttach.AutoSize = true;
            this.checkBoxDontShowAttach.Location = new Point(17, 45);
            this.checkBoxDontShowAttach.Name = "checkDontShowAttach";
            this.checkBoxDontShowAttach.TabIndex = 1;
            this.checkBoxDontShowAttach.UseDefaultStyle = true;
            // 
            // checkBoxShowOnlyIfAttachFailed
            // 
            this.checkBoxShowOnlyIfAttachFailed.AutoSize = true;
            this.checkBoxShowOnlyIfAttachFailed.Location = new Point(17, 70);
            this.checkBoxShowOnlyIfAttachFailed.Name = "checkShowOnlyIfAttachFailed";
            this.checkBoxShowOnlyIfAttachFailed.TabIndex = 2;
            this.checkBoxShowOnlyIfAttachFailed.UseDefaultStyle = true;
            // 
            // ucOptionsConfirmations
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.checkBoxDontShowDelete);
            this.Controls.Add(this.checkBoxDontShowAttach);
            this.Controls.Add(this.checkBoxShowOnlyIfAttachFailed);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ucOptionsConfirmations";
            this.Size = new Size(395, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
