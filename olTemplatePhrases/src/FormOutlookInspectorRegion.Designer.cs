using System.Drawing;
using System.Windows.Forms;

namespace olTemplatePhrases
{
    partial class FormOutlookInspectorRegion
    {

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOutlookInspectorRegion));
			
			this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
            this.panelMain.SuspendLayout();
            
            this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.BackColor = System.Drawing.Color.White;
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(320, 617);
			this.panelMain.TabIndex = 2;
			// 
            // FormOutlookInspectorRegion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(320, 617);
			this.Controls.Add(this.panelMain);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(320, 300);
			this.Name = "FormOutlookInspectorRegion";
			this.Text = "Template Phrases";
			this.ADXSplitterMove += new ObroVik.OL.ADXOlForm.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
			this.ADXPostMessageReceived += new ObroVik.OL.ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
			this.ADXBeforeFormShow += new ObroVik.OL.ADXOlForm.BeforeFormShow_EventHandler(this.on_ADXBeforeFormShow);
			this.ADXAfterFormShow += new ObroVik.OL.ADXOlForm.AfterFormShow_EventHandler(this.on_ADXAfterFormShow);
			this.Load += new System.EventHandler(this.on_Load);
			this.panelMain.ResumeLayout(false);

            this.ResumeLayout(false);
        }

    }
}
