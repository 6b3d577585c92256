/*
 * Shows a fixed-size, topmost dialog that lists the stored properties of a tree node's template
 * item as text lines, one per property. A caller fills it through FillDetails with a tree node
 * before showing it. The OK button is also the cancel button, so Escape closes the dialog too. On
 * a DPI change the form rescales its layout and then recomputes the list's item height and font
 * for the new DPI.
 */
namespace olTemplatePhrases {
	 
	
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FormDetails : ObroVik.AddIns.Templates.CommonFormOutlook {
		private System.ComponentModel.IContainer components = null;
		private ObroVik.AddIns.AdxControls.Button buttonOK;
		private ObroVik.AddIns.AdxControls.SimpleListBox listBoxDetails;
		
		public FormDetails() {
			this.InitializeComponent();
		}
		/// <summary>
		/// Layout is suspended around the rescale so the controls are laid out once, with both the
		/// reset sizes and the list metrics from setDPI; the finally block resumes layout even if a
		/// step throws.
		/// </summary>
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
			listBoxDetails.ItemHeight = ObroVik.AddIns.Common.DPIUtils.GetDPISize(16, this.DPI);
			listBoxDetails.Font = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultFont, this.DPI);
		}
		/// <summary>
		/// The list is cleared first, so a null node, or a node whose Tag is not a
		/// BaseTemplateItem, leaves it empty; otherwise the first line is the item's info value,
		/// followed by labelled fields.
		/// </summary>
		public void FillDetails(DevExpress.XtraTreeList.Nodes.TreeListNode node) {
			listBoxDetails.Items.Clear();
			if (node != null) {
				var info = node.Tag as BaseTemplateItem;
				if (info != null) {
					listBoxDetails.Items.Add(info.info.ToString());
					listBoxDetails.Items.Add("Level: " + node.Level);
					listBoxDetails.Items.Add("ID: " + info.ID);
					listBoxDetails.Items.Add("Created: " + info.Created);
					listBoxDetails.Items.Add("Modified: " + info.Modified);
					listBoxDetails.Items.Add("Name: " + info.Name);
					listBoxDetails.Items.Add("ParentID: " + info.ParentId);
					listBoxDetails.Items.Add("TreeID: " + info.TreeId);
					listBoxDetails.Items.Add("Position: " + info.Position);
					listBoxDetails.Items.Add("SearchIndex: " + info.SearchIndex);
				}
				// Usage count and RtfID are added only for TemplateItem instances, after the
				// common fields.
				if (info is olTemplatePhrases.TemplateItem) {
					olTemplatePhrases.TemplateItem m_info = info as olTemplatePhrases.TemplateItem;
					listBoxDetails.Items.Add("Used count: " + m_info.Count);
					listBoxDetails.Items.Add("RtfID: " + m_info.RtfId);
				}
			}
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Designer generated code
		
		private void InitializeComponent() {
			this.buttonOK = new ObroVik.AddIns.AdxControls.Button();
			this.listBoxDetails = new ObroVik.AddIns.AdxControls.SimpleListBox();
			this.SuspendLayout();
			
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Badge = -1;
			this.buttonOK.Text = "OK";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonOK.Image = null;
			this.buttonOK.Location = new System.Drawing.Point(393, 262);
			this.buttonOK.MinimumSize = new System.Drawing.Size(24, 24);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 29);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.WithArrow = false;
			
			this.listBoxDetails.BackColor = System.Drawing.SystemColors.Control;
			this.listBoxDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.listBoxDetails.FormattingEnabled = true;
			this.listBoxDetails.HorizontalScrollbar = true;
			this.listBoxDetails.ItemHeight = 15;
			this.listBoxDetails.Location = new System.Drawing.Point(3, 3);
			this.listBoxDetails.Name = "listBoxDetails";
			this.listBoxDetails.Size = new System.Drawing.Size(485, 242);
			this.listBoxDetails.TabIndex = 3;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(491, 304);
			this.Controls.Add(this.listBoxDetails);
			this.Controls.Add(this.buttonOK);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDetails";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Template details";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion

	}
} 
