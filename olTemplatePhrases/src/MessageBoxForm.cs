/*
 * Shows a modal message box for Outlook. It can carry a system icon, a checkbox and a folder-name
 * text box. The public static Show overloads fill in defaults and pass everything to one private
 * Show. That method builds a new form and sets it up from the arguments. It then shows the form
 * through ShowDialogEx, copies the checkbox state and text box contents back through ref
 * parameters, and disposes the form. The constructor applies localized texts first, and Show
 * overwrites some of them afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.AddIns;
using ObroVik.OL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.olTemplatePhrases;
using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MessageBoxForm : CommonFormOutlook
    {
        #region Constructor
        public MessageBoxForm()
        {
            InitializeComponent();

            // This must run after InitializeComponent, or the designer's English texts would
            // replace the localized ones. Show changes button texts afterwards, so YesNo wins over
            // these.
            applyLanguage();
        }
        #endregion
        #region Compatible with Per-Monitor V2 DPI
        /// <summary>
        /// Base handling runs first, then the form is rescaled through ResetDPI using its own DPI
        /// and DPIFactor properties rather than the arguments.
        /// </summary>
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                // Layout is suspended so that rescaling and control adjustments cause one relayout
                // instead of many.
                this.SuspendLayout();

                this.ResetDPI(DPI, DPIFactor, true);

                setDPI();
            }
            finally
            {
                // Resuming inside finally keeps layout from staying suspended if ResetDPI throws.
                this.ResumeLayout();
            }
        }
        #endregion
        #region Helper methods
        private void setDPI()
        {
        }
        /// <summary>
        /// Show always replaces labelText2 with the caller's text. The name box keeps this
        /// localized default only when the caller passes an empty folder name. The checkbox and
        /// OK/Cancel labels stay unless YesNo renames the buttons.
        /// </summary>
        private void applyLanguage()
        {
            textBoxNewFolder.Text = Localization.ui.captionNewFolderName;
            labelText2.Text = Localization.ui.textNewFolderName;
            checkEditDontShow.Text = Localization.messages.infoDontShowDialog;

            buttonCancel.Text = Localization.ui.textCancelButton;
            buttonOK.Text = Localization.ui.textOkButton;
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Shows a message with an optional checkbox value discarded and no folder prompt.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool checkValue = false;
            string folder = string.Empty;

            return Show(owner, text, caption, buttons, icon, string.Empty, ref checkValue, ref folder);
        }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string checkCaption, ref bool checkValue)
        {
            // The incoming checkValue is never read, so the checkbox is not preset from it. It
            // only receives the box's state after the dialog closes.
            string folder = string.Empty;

            return Show(owner, text, caption, buttons, icon, checkCaption, ref checkValue, ref folder);
        }
        /// <summary>
        /// Asks for a folder name with no icon. newFolderName gives the initial text and receives
        /// the entered text.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, ref string newFolderName)
        {
            bool checkValue = false;

            return Show(owner, text, caption, buttons, MessageBoxIcon.None, string.Empty, ref checkValue, ref newFolderName);
        }
        /// <summary>
        /// This does the shared work for all overloads. The form is created per call and disposed
        /// before returning.
        /// </summary>
        private static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string checkCaption, ref bool checkValue, ref string newFolderName)
        {
            DialogResult result = DialogResult.None;

            MessageBoxForm form = new MessageBoxForm();
            if (form != null)
            {
                // When the text holds a line break, the dialog grows by 70 by 20 pixels and the
                // label sizes itself to fit, so a 436 by 118 client area becomes about 506 by 138.
                if (text.Contains(Environment.NewLine))
                {
                    form.Width = form.Width + 70;
                    form.Height = form.Height + 20;
                    form.labelText.AutoSize = true;
                }

                form.Text = caption;
                form.labelText.Text = text;
                // This overwrites the localized prompt from applyLanguage, so in folder mode the
                // caller's text appears above the text box.
                form.labelText2.Text = text;

                // MessageBoxIcon names share values, so Hand and Stop take the Error branch,
                // Asterisk takes Information and Exclamation takes Warning. None and any other
                // value hide the picture box.
                switch (icon)
                {
                    case MessageBoxIcon.Error:
                        form.pictureBoxImage.Image = SystemIcons.Error.ToBitmap();
                        break;
                    case MessageBoxIcon.Question:
                        form.pictureBoxImage.Image = SystemIcons.Question.ToBitmap();
                        break;
                    case MessageBoxIcon.Warning:
                        form.pictureBoxImage.Image = SystemIcons.Warning.ToBitmap();
                        break;
                    case MessageBoxIcon.Information:
                        form.pictureBoxImage.Image = SystemIcons.Information.ToBitmap();
                        break;
                    default:
                        form.pictureBoxImage.Visible = false;
                        break;
                }

                // Only YesNo remaps the two buttons. Any other value except OK keeps the OK/Cancel
                // results.
                if (buttons == MessageBoxButtons.YesNo)
                {
                    form.buttonOK.Text = Localization.ui.textYesButton;
                    form.buttonOK.DialogResult = DialogResult.Yes;
                    form.buttonCancel.Text = Localization.ui.textNoButton;
                    form.buttonCancel.DialogResult = DialogResult.No;
                }

                if (buttons == MessageBoxButtons.OK)
                {
                    form.buttonCancel.Visible = false;
                    // With OK only, OK moves into Cancel's slot at the right edge. Escape then
                    // triggers OK, so the result is OK rather than Cancel.
                    form.buttonOK.Location = form.buttonCancel.Location;
                    form.CancelButton = form.buttonOK;
                }

                if (!string.IsNullOrEmpty(checkCaption))
                {
                    // Only whether checkCaption is empty matters here. The checkbox keeps the
                    // localized label set by applyLanguage.
                    form.checkEditDontShow.Visible = true;
                    // The checkbox has TabIndex 0, so without this line it would take focus before
                    // OK.
                    form.ActiveControl = form.buttonOK;
                }

                // Folder-name mode turns on only when newFolderName is not empty. An empty string
                // gives a plain message box, so callers must seed it with a default name such as
                // the localized caption.
                if (!string.IsNullOrEmpty(newFolderName))
                {
                    // This block runs after the icon and checkbox steps. It hides any requested
                    // icon, and its focus setting replaces the one that puts focus on OK.
                    form.labelText.Visible = false;
                    form.pictureBoxImage.Visible = false;
                    form.panelCreateFolder.Visible = true;
                    form.textBoxNewFolder.Text = newFolderName;
                    // This focuses the name box so the user can type at once. Enter still accepts
                    // through AcceptButton.
                    form.ActiveControl = form.textBoxNewFolder;
                    // The box is stretched to the panel's width as laid out at this point.
                    form.textBoxNewFolder.Width = form.panelCreateFolder.Width;
                }

                // result stays None until here, then holds whatever ShowDialogEx returns.
                result = form.ShowDialogEx(owner);

                // These are read after the dialog closes and before Dispose, whichever button was
                // pressed. Callers must check the returned result before they use the name or the
                // flag.
                checkValue = form.checkEditDontShow.Checked;
                // In plain message mode the hidden text box still holds the localized default name
                // from applyLanguage. So a caller of the folder overload who passes an empty
                // string gets that name back, not an empty string.
                newFolderName = form.textBoxNewFolder.Text;
                form.Dispose();
            }

            return result;
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top panel holds a two-by-two table: the icon in column 0, the message label beside
        /// it and the folder panel below the label. The 52-pixel bottom panel holds the checkbox
        /// and the OK and Cancel buttons, anchored bottom-right. Enter maps to OK, and Escape maps
        /// to Cancel until Show reassigns CancelButton in the OK-only case.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelImageAndText = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.labelText = new ObroVik.AddIns.AdxControls.Label();
            this.panelCreateFolder = new ObroVik.AddIns.AdxControls.Panel();
            this.textBoxNewFolder = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelText2 = new ObroVik.AddIns.AdxControls.Label();
            this.panelTop = new ObroVik.AddIns.AdxControls.Panel();
            this.panelBottom = new ObroVik.AddIns.AdxControls.Panel();
            this.checkEditDontShow = new ObroVik.AddIns.AdxControls.CheckBox();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonOK = new ObroVik.AddIns.AdxControls.Button();
            this.panelImageAndText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.panelCreateFolder.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelImageAndText
            // 
            this.panelImageAndText.ColumnCount = 2;
            this.panelImageAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelImageAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelImageAndText.Controls.Add(this.pictureBoxImage, 0, 0);
            this.panelImageAndText.Controls.Add(this.labelText, 1, 0);
            this.panelImageAndText.Controls.Add(this.panelCreateFolder, 1, 1);
            this.panelImageAndText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImageAndText.Location = new System.Drawing.Point(6, 12);
            this.panelImageAndText.Name = "panelImageAndText";
            this.panelImageAndText.RowCount = 2;
            this.panelImageAndText.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelImageAndText.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelImageAndText.Size = new System.Drawing.Size(424, 54);
            this.panelImageAndText.TabIndex = 0;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(37, 37);
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelText.LabelType = ObroVik.AddIns.AdxControls.LabelType.ThreeD;
            this.labelText.Location = new System.Drawing.Point(50, 3);
            this.labelText.Margin = new System.Windows.Forms.Padding(7, 3, 3, 0);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(371, 40);
            this.labelText.TabIndex = 1;
            this.labelText.Text = null;
            // 
            // panelCreateFolder
            // 
            this.panelCreateFolder.Controls.Add(this.textBoxNewFolder);
            this.panelCreateFolder.Controls.Add(this.labelText2);
            this.panelCreateFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCreateFolder.Location = new System.Drawing.Point(46, 46);
            this.panelCreateFolder.Name = "panelCreateFolder";
            this.panelCreateFolder.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
            this.panelCreateFolder.Size = new System.Drawing.Size(375, 52);
            this.panelCreateFolder.TabIndex = 2;
            this.panelCreateFolder.Visible = false;
            // 
            // textBoxNewFolder
            // 
            this.textBoxNewFolder.AllowOnlyNumbers = false;
            this.textBoxNewFolder.AutoResetErrorMode = true;
            this.textBoxNewFolder.AutoScroll = false;
            this.textBoxNewFolder.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.CustomHelper;
            this.textBoxNewFolder.Location = new System.Drawing.Point(0, 23);
            this.textBoxNewFolder.MaxLength = 32767;
            this.textBoxNewFolder.Multiline = false;
            this.textBoxNewFolder.Name = "textEditNewFolder";
            this.textBoxNewFolder.NullValue = null;
            this.textBoxNewFolder.PasswordChar = '\0';
            this.textBoxNewFolder.Placeholder = null;
            this.textBoxNewFolder.ReadOnly = false;
            this.textBoxNewFolder.ShortcutsEnabled = true;
            this.textBoxNewFolder.ShowButtonsOnlyFocused = false;
            this.textBoxNewFolder.Size = new System.Drawing.Size(368, 22);
            this.textBoxNewFolder.TabIndex = 1;
            this.textBoxNewFolder.Text = "New Folder";
            this.textBoxNewFolder.UseDefaultStyle = true;
            // 
            // labelText2
            // 
            this.labelText2.AutoSize = true;
            this.labelText2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelText2.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelText2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelText2.LabelType = ObroVik.AddIns.AdxControls.LabelType.ThreeD;
            this.labelText2.Location = new System.Drawing.Point(0, 0);
            this.labelText2.Name = "labelText2";
            this.labelText2.Size = new System.Drawing.Size(131, 15);
            this.labelText2.TabIndex = 0;
            this.labelText2.Text = "Enter a new folder name:";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.Controls.Add(this.panelImageAndText);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(6, 12, 6, 0);
            this.panelTop.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
            this.panelTop.Size = new System.Drawing.Size(436, 66);
            this.panelTop.TabIndex = 1;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.checkEditDontShow);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOK);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 66);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.panelBottom.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
            this.panelBottom.Size = new System.Drawing.Size(436, 52);
            this.panelBottom.TabIndex = 2;
            // 
            // checkEditDontShow
            // 
            this.checkEditDontShow.AutoSize = true;
            this.checkEditDontShow.Location = new System.Drawing.Point(12, 17);
            this.checkEditDontShow.Name = "checkEditDontShow";
            this.checkEditDontShow.Size = new System.Drawing.Size(139, 19);
            this.checkEditDontShow.TabIndex = 0;
            this.checkEditDontShow.Text = "Don\'t show this dialog";
            this.checkEditDontShow.UseDefaultStyle = true;
            this.checkEditDontShow.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Flat;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(339, 12);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 29);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Badge = -1;
            this.buttonOK.BadgeImage = null;
            this.buttonOK.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOK.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.DisabledBadgeImage = null;
            this.buttonOK.DisabledImage = null;
            this.buttonOK.DisabledImageSprite = null;
            this.buttonOK.DisableTableStyle = false;
            this.buttonOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonOK.Image = null;
            this.buttonOK.ImageSprite = null;
            this.buttonOK.Location = new System.Drawing.Point(244, 12);
            this.buttonOK.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 29);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.WithArrow = false;
            // 
            // MessageBoxForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(436, 118);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MessageBoxForm";
            this.panelImageAndText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.panelCreateFolder.ResumeLayout(false);
            this.panelCreateFolder.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel panelImageAndText;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private ObroVik.AddIns.AdxControls.Label labelText;
        private ObroVik.AddIns.AdxControls.Panel panelTop;
        private ObroVik.AddIns.AdxControls.Panel panelBottom;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        private ObroVik.AddIns.AdxControls.Button buttonOK;
        /// <summary>
        /// Hidden by default, and Show reveals it only for a non-empty checkCaption. Its Checked
        /// state is returned through checkValue whether or not it was visible.
        /// </summary>
        private ObroVik.AddIns.AdxControls.CheckBox checkEditDontShow;
        /// <summary>
        /// This is the second table row, under the message label. It is hidden until folder mode,
        /// where its width sets the name box width.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Panel panelCreateFolder;
        private ObroVik.AddIns.AdxControls.TextBox textBoxNewFolder;
        /// <summary>
        /// This is the prompt above the name box, and Show always replaces its localized text with
        /// the caller's text.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Label labelText2;
    }
}
