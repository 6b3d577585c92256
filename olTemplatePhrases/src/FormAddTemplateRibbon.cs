/*
 * Lets the user create or edit one template in a modal dialog built on the OptionsTemplate frame,
 * whose InnerPanel holds the name, shortcut, smart tag and rich text fields. The constructor fills
 * the fields from the item, or from the mail's selection for a new template. The OK button stays
 * disabled while the name is blank. When the dialog closes with OK, on_FormClosing writes the
 * fields back into Template, so callers read Template only after ShowDialog returns OK. A DPI
 * change re-sends the form's DPI to every nested control that exposes DPI properties.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.Extensions;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases
{
    /// <summary>
    /// The new/edit template dialog: name, formatted text, shortcut and smart tag. Without an item
    /// it makes a new template from the mail's selection; with one it changes that item. Either
    /// way the fields are written to Template only when the dialog closes with OK.
    /// </summary>
    [ComVisible(false)]
    public class FormAddTemplateRibbon : AdvancedForm
    {
        private OptionsTemplate rootTemplate;
        private ObroVik.AddIns.AdxControls.Label labelName;
        private ObroVik.AddIns.AdxControls.TextBox textBoxName;
        private ObroVik.AddIns.AdxControls.Label labelShortcut;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxShortcut;
        private ObroVik.AddIns.AdxControls.Label labelSmartTag;
        private ObroVik.AddIns.AdxControls.TextBox textBoxSmartTag;
        private RichEditControl richEditText;

        /// <summary>
        /// The new template, or the item being edited.
        /// </summary>
        internal TemplateItem Template { get; private set; }

        /// <summary>
        /// selection is the selected plain text and templateText its RTF (empty when the text
        /// came without formatting); both are ignored when an item is edited.
        /// </summary>
        public FormAddTemplateRibbon(TemplateItem item, string selection, string templateText)
        {
            InitializeComponent();
            this.Icon = AddinImages.template_phrases;
            this.rootTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            // Template is never null, so on_FormClosing can write into it in both modes.
            this.Template = item ?? new TemplateItem();
            this.Text = item == null ? ui.textNewTemplate : ui.textEditTemplate;
            this.rootTemplate.TextOkButton = item == null ? ui.textOkButton : ui.editTemplateTextOkButton;
            this.labelName.Text = ui.labelTemplateNameText;
            this.labelShortcut.Text = ui.labelShortcutText;
            this.labelSmartTag.Text = ui.labelSmartTagText;
            // The position of each entry is its ShortCutIndex minus one (TemplateItem.ShortCutIndex):
            // 0 is no shortcut, 1 to 10 are Ctrl+Shift+1 ... Ctrl+Shift+0, 11 to 14 are the new
            // mail, reply, reply to all and forward templates.
            this.comboBoxShortcut.Items.AddRange(new object[] { ui.shortCutItem0, ui.shortCutItem1, ui.shortCutItem2,
                ui.shortCutItem3, ui.shortCutItem4, ui.shortCutItem5, ui.shortCutItem6, ui.shortCutItem7, ui.shortCutItem8,
                ui.shortCutItem9, ui.shortCutItem10, ui.shortCutItem11, ui.shortCutItem12, ui.shortCutItem13, ui.shortCutItem14 });

            if (item == null)
            {
                // Formatted RTF wins over the plain selection; selection is the fallback, and null
                // becomes an empty editor.
                if (!string.IsNullOrEmpty(templateText))
                    this.richEditText.RtfText = templateText;
                else
                    this.richEditText.Text = selection ?? string.Empty;
            }
            else
            {
                this.textBoxName.Text = item.Name;
                this.textBoxSmartTag.Text = item.SmartTag;
                // As in TemplateItem.InsertAtt: the plain text is the fallback for a template
                // without stored RTF.
                this.richEditText.Text = item.Text;
                // Setting RtfText after Text replaces the plain text, so the plain text only
                // remains when no RTF is stored.
                if (!string.IsNullOrEmpty(item.RtfText))
                    this.richEditText.RtfText = item.RtfText;
            }
            // Worked example: a stored ShortCutIndex of 5 selects entry 4; -1, 0, 1 or anything
            // above 15 selects entry 0, no shortcut.
            this.comboBoxShortcut.SelectedIndex = (Template.ShortCutIndex >= 2 && Template.ShortCutIndex <= 15) ? Template.ShortCutIndex - 1 : 0;
            // Same rule as onTextBoxName_TextChanged, applied once here because the name may
            // already be filled when editing.
            this.rootTemplate.EnableOkButton = !string.IsNullOrWhiteSpace(this.textBoxName.Text);

            DPIUtils.RelocateDPIManually(this, true);
            // Enter and Esc reach the frame's DialogButtons, which raise Click first and then set
            // the form's DialogResult, so on_FormClosing sees OK or Cancel.
            this.AcceptButton = this.rootTemplate.buttonOK;
            this.CancelButton = this.rootTemplate.buttonCancel;
            this.ActiveControl = this.textBoxName;
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                // Layout is suspended so the nested controls rescale one after another without a
                // relayout at each step; the finally block resumes it even if a DPI setter throws.
                this.SuspendLayout();
                this.ResetDPI(this.DPI, this.DPIFactor, true);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void onTextBoxName_TextChanged(object sender, EventArgs e)
        {
            this.rootTemplate.EnableOkButton = !string.IsNullOrWhiteSpace(this.textBoxName.Text);
        }

        /// <summary>
        /// OK with an empty name keeps the dialog open. Otherwise the fields go into Template; the
        /// shortcut is only set when its entry changed, so a shortcut stored as text alone stays.
        /// </summary>
        private void on_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than OK leaves Template exactly as it was passed in.
            if (this.DialogResult != DialogResult.OK)
                return;
            if (string.IsNullOrWhiteSpace(this.textBoxName.Text))
            {
                // Cancelling the close keeps the dialog open so the user can type a name.
                e.Cancel = true;
                this.textBoxName.Focus();
                return;
            }
            this.Template.Name = this.textBoxName.Text.Trim();
            this.Template.Text = this.richEditText.Text;
            this.Template._rtfText = this.richEditText.RtfText;
            this.Template.SmartTag = this.textBoxSmartTag.Text;
            // Reverse of the mapping in the constructor: entry 4 gives 5, and entry 0 gives -1;
            // the setter only runs when this differs from the stored value.
            int shortCutIndex = this.comboBoxShortcut.SelectedIndex > 0 ? this.comboBoxShortcut.SelectedIndex + 1 : -1;
            if (shortCutIndex != this.Template.ShortCutIndex)
                this.Template.ShortCutIndex = shortCutIndex;
            // Stamped on every OK close, whether or not a field changed.
            this.Template.Modified = DateTime.Now;
        }

        /// <summary>
        /// Lays the form out at 96 DPI; AutoScaleMode.Dpi scales it from there, and every link in
        /// the frame's bar is hidden so only OK and Cancel show.
        /// </summary>
        private void InitializeComponent()
        {
            this.rootTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.labelName = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxName = new ObroVik.AddIns.AdxControls.TextBox();
            this.labelShortcut = new ObroVik.AddIns.AdxControls.Label();
            this.comboBoxShortcut = new ObroVik.AddIns.AdxControls.ComboBox();
            this.labelSmartTag = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxSmartTag = new ObroVik.AddIns.AdxControls.TextBox();
            this.richEditText = new DevExpress.XtraRichEdit.RichEditControl();
            this.rootTemplate.InnerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootTemplate
            // 
            this.rootTemplate.BackColor = Color.FromArgb(241, 241, 241);
            this.rootTemplate.BottomPanel.Dock = DockStyle.Bottom;
            this.rootTemplate.BottomPanel.Location = new Point(0, 332);
            this.rootTemplate.BottomPanel.Name = "BPanel";
            this.rootTemplate.BottomPanel.Size = new Size(484, 58);
            this.rootTemplate.Dock = DockStyle.Fill;
            this.rootTemplate.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.rootTemplate.InnerPanel.Controls.Add(this.labelName);
            this.rootTemplate.InnerPanel.Controls.Add(this.textBoxName);
            this.rootTemplate.InnerPanel.Controls.Add(this.labelShortcut);
            this.rootTemplate.InnerPanel.Controls.Add(this.comboBoxShortcut);
            this.rootTemplate.InnerPanel.Controls.Add(this.labelSmartTag);
            this.rootTemplate.InnerPanel.Controls.Add(this.textBoxSmartTag);
            this.rootTemplate.InnerPanel.Controls.Add(this.richEditText);
            this.rootTemplate.InnerPanel.Dock = DockStyle.Fill;
            this.rootTemplate.InnerPanel.Location = new Point(0, 0);
            this.rootTemplate.InnerPanel.Name = "Panel";
            this.rootTemplate.InnerPanel.Size = new Size(484, 332);
            this.rootTemplate.Location = new Point(0, 0);
            this.rootTemplate.Name = "rootTemplate";
            this.rootTemplate.ShowAboutButton = false;
            this.rootTemplate.ShowActivateButton = false;
            this.rootTemplate.ShowBarMenu = false;
            this.rootTemplate.ShowCancelButton = true;
            this.rootTemplate.ShowHelpButton = false;
            this.rootTemplate.ShowLogoButton = false;
            this.rootTemplate.ShowNoticeButton = false;
            this.rootTemplate.ShowOptionsButton = false;
            this.rootTemplate.ShowSupportButton = false;
            this.rootTemplate.Size = new Size(484, 390);
            this.rootTemplate.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.LabelType = ObroVik.AddIns.AdxControls.LabelType.Text;
            this.labelName.Location = new Point(10, 13);
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 0;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.Location = new Point(120, 10);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(354, 22);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new EventHandler(this.onTextBoxName_TextChanged);
            // 
            // labelShortcut
            // 
            this.labelShortcut.AutoSize = true;
            this.labelShortcut.LabelType = ObroVik.AddIns.AdxControls.LabelType.Text;
            this.labelShortcut.Location = new Point(10, 43);
            this.labelShortcut.Name = "labelShortcut";
            this.labelShortcut.TabIndex = 2;
            // 
            // comboBoxShortcut
            // 
            this.comboBoxShortcut.IsDropDown = true;
            this.comboBoxShortcut.Location = new Point(120, 40);
            this.comboBoxShortcut.Name = "comboBoxShortcut";
            this.comboBoxShortcut.Size = new Size(160, 22);
            this.comboBoxShortcut.TabIndex = 3;
            // 
            // labelSmartTag
            // 
            this.labelSmartTag.AutoSize = true;
            this.labelSmartTag.LabelType = ObroVik.AddIns.AdxControls.LabelType.Text;
            this.labelSmartTag.Location = new Point(10, 73);
            this.labelSmartTag.Name = "labelSmartTag";
            this.labelSmartTag.TabIndex = 4;
            // 
            // textBoxSmartTag
            // 
            this.textBoxSmartTag.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxSmartTag.Location = new Point(120, 70);
            this.textBoxSmartTag.Name = "textBoxSmartTag";
            this.textBoxSmartTag.Size = new Size(354, 22);
            this.textBoxSmartTag.TabIndex = 5;
            // 
            // richEditText
            // 
            this.richEditText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richEditText.Location = new Point(10, 102);
            this.richEditText.Name = "richEditText";
            this.richEditText.Size = new Size(464, 220);
            this.richEditText.TabIndex = 6;
            // 
            // FormAddTemplateRibbon
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(484, 390);
            this.Controls.Add(this.rootTemplate);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "FormAddTemplateRibbon";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.on_FormClosing);
            this.rootTemplate.InnerPanel.ResumeLayout(false);
            this.rootTemplate.InnerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
