namespace olTemplatePhrases
{
    using DevExpress.XtraTreeList.Columns;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    [ComVisible(false)]
    internal class ucRecent : UserControl
    {
        internal ucMainFormNew Owner;
        private IContainer components;
        private TreeListColumn treeListColumn19;
        private TreeListColumn treeListColumn20;
        private TreeListColumn treeListColumn21;
        private CustomDXTreeList tree;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int DPI
        {
            get
            {
                if (this.dpi == -1)
                {
                    return Convert.ToInt32(ObroVik.AddIns.Common.DPIUtils.DPI);
                }
                return this.dpi;
            }
            set
            {
                if (this.dpi != value)
                {
                    this.dpi = value;
                    this.setDPI();
                    this.Invalidate();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return this.dpiFactor;
            }
            set
            {
                if (this.dpiFactor != value)
                {
                    this.dpiFactor = value;
                }
            }
        }

        private int dpi = -1;
        private float dpiFactor = 1f;

        public ucRecent()
        {
            this.InitializeComponent();
        }

        public ucRecent(ucMainFormNew owner) : this()
        {
            this.Owner = owner;
            this.setDPI();
            this.tree.EnablePasteButton = !this.Owner.IsStandalone;
            this.tree.KeyDown += new KeyEventHandler(this.Owner.OnCommonTreeKeyDown);
            this.tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
            this.tree.DoubleClick += new EventHandler(this.Owner.onTree_DoubleClick);
            this.tree.MouseUp += new MouseEventHandler(this.Owner.OnCommonTreeMouseUp);
            this.tree.MouseClick += new MouseEventHandler(this.Owner.OnCommonTreeMouseClick);
        }

        private void setDPI()
        {
            this.tree.Font = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultFont, this.DPI);
            this.tree.IndicatorWidth = ObroVik.AddIns.Common.DPIUtils.GetDPISize(60, this.DPI);
            this.tree.RowHeight = ObroVik.AddIns.Common.DPIUtils.GetDPISize(30, this.DPI);
            this.tree.TreeLevelWidth = ObroVik.AddIns.Common.DPIUtils.GetDPISize(20, this.DPI);
        }

        internal void ApplyFilter(string textToFilter)
        {
            this.Owner.recent.Clear();
            this.Owner.recent.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Recent, ""));

            if (this.Owner.ConnectedBases.Count > 0)
                foreach (SharedItem s in Owner.ConnectedBases.Values)
                    if (s.Recent != null)
                        this.Owner.recent.AddRange(s.Recent);


            bool SearchInBody = Settings.SearchInBody;
            if (string.IsNullOrEmpty(textToFilter) && !string.IsNullOrEmpty(this.tree.TextToHighlight))
            {
                this.tree.TextToHighlight = "";
                this.Owner.recent.SortBy(Settings.SortRecentBy);
                if (this.Owner.recent.Count > (Settings.RememberLastRecentEntries + 1))
                    this.Owner.recent.RemoveRange(Settings.RememberLastRecentEntries, this.Owner.recent.Count - Settings.RememberLastRecentEntries);
                this.BuildTree(this.Owner.recent);
            }
            else if ((this.tree.TextToHighlight != textToFilter) || (this.tree.Nodes.Count == 0))
            {
                this.tree.TextToHighlight = textToFilter;
                Templates t = this.Owner.recent.SearchText(textToFilter, SearchInBody);
                t.SortBy(Settings.SortRecentBy);
                if (t.Count > (Settings.RememberLastRecentEntries + 1))
                    t.RemoveRange(Settings.RememberLastRecentEntries, t.Count - Settings.RememberLastRecentEntries);

                this.BuildTree(t, false, true);
            }
        }

        internal void ActivateTree()
        {
            this.tree.Focus();
        }

        internal void SetRenameMode()
        {
            this.tree.SetRenameMode();
        }

        internal void ClearRecentTree()
        {
            this.tree.BeginUnboundLoad();
            this.tree.ClearNodes();
            this.tree.EndUnboundLoad();
        }

        public bool EditorMode
        {
            get
            {
                return this.tree.OptionsBehavior.Editable;
            }
        }

        public bool EnablePasteButton
        {
            get
            {
                return this.tree.EnablePasteButton;
            }
            set
            {
                this.tree.EnablePasteButton = value;
            }
        }

        public DevExpress.XtraTreeList.Nodes.TreeListNode FocusedNode
        {
            get
            {
                return this.tree.FocusedNode;
            }
            set
            {
                this.tree.FocusedNode = value;
                this.tree.MakeNodeVisible(value);
            }
        }

        public DevExpress.XtraTreeList.Nodes.TreeListNode BottomNode
        {
            get
            {
                return this.tree.GetNodeByVisibleIndex(this.tree.VisibleNodesCount - 1);
            }
        }

        internal DevExpress.XtraTreeList.Nodes.TreeListNode FindNodeByID(object id)
        {
            return this.tree.FindNodeByFieldValue("ID", id);
        }

        internal DevExpress.XtraTreeList.Nodes.TreeListNode AppendNode(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            this.tree.BeginUnboundLoad();
            try
            {
                return this.tree.AppendNode(null, parentNode);
            }
            finally
            {
                this.tree.EndUnboundLoad();
            }
        }

        internal void DeleteNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if ((node == null) || (this.tree.Nodes.Count == 0))
            {
                return;
            }
            this.tree.BeginUnboundLoad();
            try
            {
                this.tree.DeleteNode(node);
            }
            finally
            {
                this.tree.EndUnboundLoad();
            }
        }

        internal void BuildTree(Templates phrases)
        {
            try
            {
                this.tree.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
                this.tree.BuildTree(phrases);
            }
            finally
            {
                this.tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
            }
        }

        internal DevExpress.XtraTreeList.Nodes.TreeListNode AddSharedRecent(Templates phrases)
        {
            this.tree.BeginUnboundLoad();
            this.tree.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
            try
            {
                return this.tree.BuildSharedTree(phrases);
            }
            finally
            {
                this.tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
                this.tree.EndUnboundLoad();
            }
        }

        private void BuildTree(Templates phrases, bool moveFoldersUp, bool clearNeeded)
        {
            this.tree.BeginUnboundLoad();
            this.tree.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
            try
            {
                this.tree.BuildTree(phrases, moveFoldersUp, clearNeeded);
            }
            finally
            {
                this.tree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Owner.CommonTree_FocusedNodeChanged);
                this.tree.EndUnboundLoad();
            }
        }

        private void onTree_HiddenEditor(object sender, EventArgs e)
        {
            if (this.FocusedNode != null)
                this.Owner.RenameFocusedNode(this.FocusedNode.GetValue(0).ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tree = new olTemplatePhrases.CustomDXTreeList();
            this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn21 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tree)).BeginInit();
            this.SuspendLayout();
            this.tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn19,
            this.treeListColumn20,
            this.treeListColumn21});
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.OptionsBehavior.Editable = false;
            this.tree.OptionsBehavior.EnableFiltering = true;
            this.tree.OptionsBehavior.ImmediateEditor = false;
            this.tree.OptionsBehavior.ShowToolTips = false;
            this.tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tree.OptionsView.ShowColumns = false;
            this.tree.OptionsView.ShowHorzLines = false;
            this.tree.OptionsView.ShowIndicator = false;
            this.tree.OptionsView.ShowVertLines = false;
            this.tree.RowHeight = 30;
            this.tree.ShowProgress = false;
            this.tree.Size = new System.Drawing.Size(355, 392);
            this.tree.TabIndex = 7;
            this.tree.TreeLevelWidth = 20;
            this.tree.HiddenEditor += onTree_HiddenEditor;
            // 
            // treeListColumn19
            // 
            this.treeListColumn19.Caption = "Name";
            this.treeListColumn19.FieldName = "Name";
            this.treeListColumn19.MinWidth = 56;
            this.treeListColumn19.Name = "treeListColumn19";
            this.treeListColumn19.Visible = true;
            this.treeListColumn19.VisibleIndex = 0;
            this.treeListColumn19.Width = 111;
            // 
            // treeListColumn20
            // 
            this.treeListColumn20.Caption = "ID";
            this.treeListColumn20.FieldName = "ID";
            this.treeListColumn20.Name = "treeListColumn20";
            // 
            // treeListColumn21
            // 
            this.treeListColumn21.Caption = "Created";
            this.treeListColumn21.FieldName = "Created";
            this.treeListColumn21.Name = "treeListColumn21";
            // 
            // ucRecent
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tree);
            this.Name = "ucRecent";
            this.Size = new System.Drawing.Size(355, 392);
            ((System.ComponentModel.ISupportInitialize)(this.tree)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
