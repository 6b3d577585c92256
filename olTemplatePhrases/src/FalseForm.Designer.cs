namespace olTemplatePhrases {
  partial class FalseForm {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.splitter = new DevExpress.XtraEditors.SplitterControl();
      this.panelBottom = new DevExpress.XtraEditors.PanelControl();
      this.groupPreview = new DevExpress.XtraEditors.GroupControl();
      this.panelPreview = new DevExpress.XtraEditors.PanelControl();
      this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
      this.panelRoot = new DevExpress.XtraEditors.PanelControl();
      this.panelTop = new DevExpress.XtraEditors.PanelControl();
      this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
      this.cbTimeZone = new DevExpress.XtraEditors.ComboBoxEdit();
      this.treeTemplates = new CustomDXTreeList();
      this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
      this.panelBottom.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupPreview)).BeginInit();
      this.groupPreview.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelPreview)).BeginInit();
      this.panelPreview.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelRoot)).BeginInit();
      this.panelRoot.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
      this.panelTop.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbTimeZone.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeTemplates)).BeginInit();
      this.SuspendLayout();
      // 
      // splitter
      // 
      this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.splitter.Location = new System.Drawing.Point(0, 432);
      this.splitter.MinExtra = 90;
      this.splitter.MinSize = 40;
      this.splitter.Name = "splitter";
      this.splitter.Size = new System.Drawing.Size(338, 5);
      this.splitter.TabIndex = 1;
      this.splitter.TabStop = false;
      // 
      // panelBottom
      // 
      this.panelBottom.Appearance.BackColor = System.Drawing.Color.White;
      this.panelBottom.Appearance.Options.UseBackColor = true;
      this.panelBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelBottom.Controls.Add(this.groupPreview);
      this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelBottom.Location = new System.Drawing.Point(0, 437);
      this.panelBottom.Name = "panelBottom";
      this.panelBottom.Padding = new System.Windows.Forms.Padding(3);
      this.panelBottom.Size = new System.Drawing.Size(338, 160);
      this.panelBottom.TabIndex = 2;
      // 
      // groupPreview
      // 
      this.groupPreview.Controls.Add(this.panelPreview);
      this.groupPreview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupPreview.Location = new System.Drawing.Point(3, 3);
      this.groupPreview.Name = "groupPreview";
      this.groupPreview.Size = new System.Drawing.Size(332, 154);
      this.groupPreview.TabIndex = 0;
      this.groupPreview.Text = "Preview";
      // 
      // panelPreview
      // 
      this.panelPreview.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.panelPreview.Appearance.Options.UseBackColor = true;
      this.panelPreview.Controls.Add(this.richEditControl1);
      this.panelPreview.Location = new System.Drawing.Point(2, 21);
      this.panelPreview.Name = "panelPreview";
      this.panelPreview.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.panelPreview.Size = new System.Drawing.Size(328, 131);
      this.panelPreview.TabIndex = 6;
      // 
      // richEditControl1
      // 
      this.richEditControl1.Location = new System.Drawing.Point(7, 9);
      this.richEditControl1.Name = "richEditControl1";
      this.richEditControl1.Size = new System.Drawing.Size(314, 115);
      this.richEditControl1.TabIndex = 0;
      this.richEditControl1.Text = "richEditControl1";
      // 
      // panelRoot
      // 
      this.panelRoot.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelRoot.Controls.Add(this.panelTop);
      this.panelRoot.Controls.Add(this.splitter);
      this.panelRoot.Controls.Add(this.panelBottom);
      this.panelRoot.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelRoot.Location = new System.Drawing.Point(0, 0);
      this.panelRoot.Name = "panelRoot";
      this.panelRoot.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.panelRoot.Size = new System.Drawing.Size(338, 597);
      this.panelRoot.TabIndex = 16;
      // 
      // panelTop
      // 
      this.panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelTop.Controls.Add(this.buttonOK);
      this.panelTop.Controls.Add(this.cbTimeZone);
      this.panelTop.Controls.Add(this.treeTemplates);
      this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelTop.Location = new System.Drawing.Point(0, 3);
      this.panelTop.Name = "panelTop";
      this.panelTop.Size = new System.Drawing.Size(338, 429);
      this.panelTop.TabIndex = 0;
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.buttonOK.Location = new System.Drawing.Point(12, 46);
      this.buttonOK.LookAndFeel.SkinName = "White_buttons";
      this.buttonOK.LookAndFeel.UseDefaultLookAndFeel = false;
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(84, 24);
      this.buttonOK.TabIndex = 14;
      this.buttonOK.Text = "OK";
      // 
      // cbTimeZone
      // 
      this.cbTimeZone.Location = new System.Drawing.Point(12, 9);
      this.cbTimeZone.Name = "cbTimeZone";
      this.cbTimeZone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbTimeZone.Properties.DropDownItemHeight = 24;
      this.cbTimeZone.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.cbTimeZone.Size = new System.Drawing.Size(219, 24);
      this.cbTimeZone.TabIndex = 13;
      // 
      // treeTemplates
      // 
      this.treeTemplates.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
      this.treeTemplates.Font = new System.Drawing.Font("Segoe UI", 9.75F);
      this.treeTemplates.Location = new System.Drawing.Point(3, 342);
      this.treeTemplates.Name = "treeTemplates";
      this.treeTemplates.Size = new System.Drawing.Size(332, 84);
      this.treeTemplates.TabIndex = 2;
      this.treeTemplates.TreeLevelWidth = 30;
      // 
      // treeListColumn1
      // 
      this.treeListColumn1.Caption = "Name";
      this.treeListColumn1.FieldName = "Name";
      this.treeListColumn1.MinWidth = 76;
      this.treeListColumn1.Name = "treeListColumn1";
      this.treeListColumn1.OptionsColumn.AllowEdit = false;
      this.treeListColumn1.Visible = true;
      this.treeListColumn1.VisibleIndex = 0;
      this.treeListColumn1.Width = 111;
      // 
      // FalseForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(338, 597);
      this.Controls.Add(this.panelRoot);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "FalseForm";
      this.Text = "FalseForm";
      ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
      this.panelBottom.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.groupPreview)).EndInit();
      this.groupPreview.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelPreview)).EndInit();
      this.panelPreview.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelRoot)).EndInit();
      this.panelRoot.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
      this.panelTop.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cbTimeZone.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeTemplates)).EndInit();
      this.ResumeLayout(false);

    }



    #endregion

    private DevExpress.XtraEditors.PanelControl panelRoot;
    private DevExpress.XtraEditors.PanelControl panelTop;
    private DevExpress.XtraEditors.SplitterControl splitter;
    private DevExpress.XtraEditors.PanelControl panelBottom;
    private DevExpress.XtraEditors.GroupControl groupPreview;
    private DevExpress.XtraEditors.PanelControl panelPreview;
    internal CustomDXTreeList treeTemplates;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
    private DevExpress.XtraEditors.ComboBoxEdit cbTimeZone;
    private DevExpress.XtraEditors.SimpleButton buttonOK;
    private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
  }
}
