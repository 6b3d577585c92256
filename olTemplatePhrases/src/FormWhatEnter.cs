/*
 * Asks the user for one value in a small dialog. When the pattern contains ';', the parts become
 * combo box choices and the first one is preselected. Otherwise the pattern fills a text box.
 * Value reads whichever control is in use. The Help button and F1 both open the product help and
 * mark the event handled. A DPI change resizes the form from a short-lived background thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Templates;
using ObroVik.Extensions;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public class FormWhatEnter : CommonFormOutlook
    {
        /// <summary>
        /// Set only by the pattern constructor; it picks which control Value reads.
        /// </summary>
        bool isCombo = false;

        private System.ComponentModel.IContainer components;
        private OptionsTemplate rootTemplate;
        internal ObroVik.AddIns.AdxControls.ComboBox comboBoxEditEnter;
        internal ObroVik.AddIns.AdxControls.TextBox textBoxEnter;
        internal ObroVik.AddIns.AdxControls.Label labelEnter;

        public FormWhatEnter()
        {
            InitializeComponent();
            rootTemplate.ThreadInfoProperties = olTemplatePhrases.Consts.GetThreadInfoProperties();
            applyLanguage();
            DPIUtils.RelocateDPIManually(this, true);
            this.AcceptButton = rootTemplate.buttonOK;
            this.CancelButton = rootTemplate.buttonCancel;
            HelpButtonClicked += Form_HelpButtonClicked;
            HelpRequested += Form_HelpRequested;
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(DPI, DPIFactor, true);
                setDPIAsync();
            }
            finally
            {
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Waits 50 ms on a separate STA thread before resizing, and swallows any exception; setDPI
        /// marshals the actual change back to the UI thread.
        /// </summary>
        private void setDPIAsync()
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    Thread.Sleep(50);
                    setDPI();
                }
                catch (Exception) { }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
        private void setDPI()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(setDPI));
                return;
            }
            // The 350 by 190 base size is scaled by the current DPI.
            this.Size = new Size(DPIUtils.GetDPISize(350, DPI), DPIUtils.GetDPISize(190, DPI));
        }

        private void applyLanguage()
        {
            rootTemplate.TextOkButton = ObroVik.AddIns.olTemplatePhrases.Localization.ui.textOkButton;
            labelEnter.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.labelEnterText;
            this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.FormWhatEnterText;
        }
        /// <summary>
        /// The pattern must not be null. "a;b;c" gives the items a, b and c with "a" selected,
        /// while "x" gives a text box holding "x". The combo box takes the text box's position, so
        /// either one appears in the same place.
        /// </summary>
        public FormWhatEnter(string pattern)
            : this()
        {
            comboBoxEditEnter.Location = textBoxEnter.Location;
            this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.FormWhatEnterText1;
            if (pattern.Contains(";"))
            {
                isCombo = true;
                string[] words = pattern.Split(';');
                labelEnter.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.labelEnterText_1;
                comboBoxEditEnter.Items.AddRange(words);
                comboBoxEditEnter.Text = words[0];
                textBoxEnter.Visible = false;
            }
            else
            {
                labelEnter.Text = ObroVik.AddIns.olTemplatePhrases.Localization.ui.labelEnterText_2;
                textBoxEnter.Text = pattern;
                comboBoxEditEnter.Visible = false;
            }
        }
        private void on_Load(object sender, EventArgs e)
        {

        }
        private void Form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the default context help cursor mode that the Help button would
            // otherwise start.
            e.Cancel = true;
            adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, String.Empty);
        }

        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Marking the request handled stops it from reaching parent controls.
            hlpevent.Handled = true;
            adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, String.Empty);
        }

        internal string Value
        {
            get
            {
                if (isCombo)
                {
                    return comboBoxEditEnter.Text;
                }
                else
                {
                    return textBoxEnter.Text;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWhatEnter));
			
			this.rootTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
			this.comboBoxEditEnter = new ObroVik.AddIns.AdxControls.ComboBox();
			this.textBoxEnter = new ObroVik.AddIns.AdxControls.TextBox();
			this.labelEnter = new ObroVik.AddIns.AdxControls.Label();
			
            this.rootTemplate.InnerPanel.SuspendLayout();
            this.SuspendLayout();
			
			// 
			// rootTemplate
			// 
			this.rootTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			// 
			// rootTemplate.BottomPanel
			// 
			this.rootTemplate.BottomPanel.BackColor = System.Drawing.Color.Transparent;
			this.rootTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.rootTemplate.BottomPanel.Location = new System.Drawing.Point(0, 67);
			this.rootTemplate.BottomPanel.MinimumSize = new System.Drawing.Size(10, 0);
			this.rootTemplate.BottomPanel.Name = "BPanel";
			this.rootTemplate.BottomPanel.Size = new System.Drawing.Size(344, 58);
			this.rootTemplate.BottomPanel.TabIndex = 4;
			this.rootTemplate.BottomPanel.TabStop = true;
			this.rootTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootTemplate.EnableOkButton = true;
			this.rootTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			// 
			// rootTemplate.InnerPanel
			// 
			this.rootTemplate.InnerPanel.Controls.Add(this.comboBoxEditEnter);
			this.rootTemplate.InnerPanel.Controls.Add(this.textBoxEnter);
			this.rootTemplate.InnerPanel.Controls.Add(this.labelEnter);
			this.rootTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
			this.rootTemplate.InnerPanel.Name = "Panel";
			this.rootTemplate.InnerPanel.Size = new System.Drawing.Size(344, 67);
			this.rootTemplate.InnerPanel.TabIndex = 0;
			this.rootTemplate.Location = new System.Drawing.Point(0, 0);
			this.rootTemplate.MinimumSize = new System.Drawing.Size(250, 120);
			this.rootTemplate.Name = "rootTemplate";
			this.rootTemplate.ShowAboutButton = true;
			this.rootTemplate.ShowActivateButton = false;
			this.rootTemplate.ShowBarMenu = false;
			this.rootTemplate.ShowCancelButton = true;
			this.rootTemplate.ShowHelpButton = false;
			this.rootTemplate.ShowLogoButton = true;
			this.rootTemplate.ShowNoticeButton = false;
			this.rootTemplate.ShowOptionsButton = false;
			this.rootTemplate.ShowSupportButton = true;
			this.rootTemplate.Size = new System.Drawing.Size(344, 125);
			this.rootTemplate.TabIndex = 0;
			this.rootTemplate.TextOkButton = "OK";
			// 
			// comboBoxEditEnter
			// 
			this.comboBoxEditEnter.Location = new System.Drawing.Point(10, 51);
			this.comboBoxEditEnter.Name = "comboBoxEditEnter";
			this.comboBoxEditEnter.Size = new System.Drawing.Size(316, 22);
			this.comboBoxEditEnter.TabIndex = 2;
			// 
			// textBoxEnter
			// 
			this.textBoxEnter.Location = new System.Drawing.Point(10, 35);
			this.textBoxEnter.Name = "textEditEnter";
			this.textBoxEnter.Size = new System.Drawing.Size(316, 22);
			this.textBoxEnter.TabIndex = 1;
			// 
			// labelEnter
			// 
			this.labelEnter.AutoSize = true;
			this.labelEnter.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelEnter.Location = new System.Drawing.Point(10, 10);
			this.labelEnter.Name = "labelEnter";
			this.labelEnter.Size = new System.Drawing.Size(54, 15);
			this.labelEnter.TabIndex = 0;
			this.labelEnter.Text = "Enter {0}:";
			// 
			// FormWhatEnter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(344, 125);
			this.Controls.Add(this.rootTemplate);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormWhatEnter";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter value";
			this.Load += new System.EventHandler(this.on_Load);
			this.rootTemplate.InnerPanel.ResumeLayout(false);
			this.rootTemplate.InnerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
