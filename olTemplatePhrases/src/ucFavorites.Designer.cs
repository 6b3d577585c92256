namespace olTemplatePhrases
{
    partial class ucFavorites
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn13;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn14;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn15;
        private CustomDXTreeList tree;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;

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
            this.components = new System.ComponentModel.Container();
            this.tree = new CustomDXTreeList();
            this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn13,
            this.treeListColumn14,
            this.treeListColumn15});
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.OptionsBehavior.Editable = false;
            this.tree.OptionsBehavior.ImmediateEditor = false;
            this.tree.OptionsDragAndDrop.DragNodesExpandDelay = 800;
            this.tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tree.OptionsView.ShowColumns = false;
            this.tree.OptionsView.ShowHorzLines = false;
            this.tree.OptionsView.ShowIndicator = false;
            this.tree.OptionsView.ShowVertLines = false;
            this.tree.OptionsBehavior.ShowToolTips = false;
            this.tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit});
            this.tree.RowHeight = 30;
            this.tree.ShowProgress = false;
            this.tree.Size = new System.Drawing.Size(336, 338);
            this.tree.TabIndex = 6;
            this.tree.TreeLevelWidth = 20;
            this.tree.HiddenEditor += new System.EventHandler(this.onTree_HiddenEditor);
            // 
            // treeListColumn13
            // 
            this.treeListColumn13.Caption = "Name";
            this.treeListColumn13.ColumnEdit = this.repositoryItemTextEdit;
            this.treeListColumn13.FieldName = "Name";
            this.treeListColumn13.MinWidth = 56;
            this.treeListColumn13.Name = "treeListColumn13";
            this.treeListColumn13.Visible = true;
            this.treeListColumn13.VisibleIndex = 0;
            this.treeListColumn13.Width = 111;
            // 
            // repositoryItemTextEdit
            // 
            this.repositoryItemTextEdit.AutoHeight = false;
            this.repositoryItemTextEdit.Name = "repositoryItemTextEdit1";
            // 
            // treeListColumn14
            // 
            this.treeListColumn14.Caption = "ID";
            this.treeListColumn14.FieldName = "ID";
            this.treeListColumn14.Name = "treeListColumn14";
            // 
            // treeListColumn15
            // 
            this.treeListColumn15.Caption = "Created";
            this.treeListColumn15.FieldName = "Created";
            this.treeListColumn15.Name = "treeListColumn15";
            // 
            // ucFavorites
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tree);
            this.Name = "ucFavorites";
            this.Size = new System.Drawing.Size(336, 338);
            ((System.ComponentModel.ISupportInitialize)(this.tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
