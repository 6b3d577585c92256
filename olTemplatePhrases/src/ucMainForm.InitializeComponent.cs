/*
 * Builds the control's layout: four tabs, each with a tree and a toolbar, sitting above a splitter
 * and a preview pane; matching buttons across the tabs share the same Common click handlers.
 */
namespace olTemplatePhrases
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Outlook = Microsoft.Office.Interop.Outlook;
    using Word = Microsoft.Office.Interop.Word;

    public partial class ucMainForm : UserControl
    {
        #region INITIALIZATIONS

        /// <summary>
        /// Initialization and layout are suspended first and resumed at the end, so all the
        /// property settings take effect in one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucMainForm));
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.panelRoot = new DevExpress.XtraEditors.PanelControl();
            this.panelTop = new DevExpress.XtraEditors.PanelControl();
            this.mainTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabTemplates = new DevExpress.XtraTab.XtraTabPage();
            this.treeTemplates = new CustomDXTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn25 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn26 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.barManagerTemplates = new DevExpress.XtraBars.BarManager(this.components);
            this.templatesToolbar = new DevExpress.XtraBars.Bar();
            this.barTemplatesButtonPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonAddFolder = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonAddToFav = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuFavorites = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManagerSearch = new DevExpress.XtraBars.BarManager(this.components);
            this.searchToolbar = new DevExpress.XtraBars.Bar();
            this.barSearchButtonPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barSearchButtonEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barSearchButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barSearchButtonAddToFav = new DevExpress.XtraBars.BarButtonItem();
            this.barSearchButtonRemoveFromFav = new DevExpress.XtraBars.BarButtonItem();
            this.barSearchButtonExport = new DevExpress.XtraBars.BarButtonItem();
            this.barSearchButtonGoto = new DevExpress.XtraBars.BarButtonItem();
            this.searchToolbarDock = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.templatesToolbarDock = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.favoritesToolbarDock = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.recentToolbarDock = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barSearchButtonCopyToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonRemoveFromFav = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonOptions = new DevExpress.XtraBars.BarSubItem();
            this.barTemplatesButtonSharing = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonExport = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonImport = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.contextMenuButtonGoto = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonCopyToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.barTemplatesButtonExportForSharing = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.imageListTemplateTree = new System.Windows.Forms.ImageList(this.components);
            this.labelBevel1 = new System.Windows.Forms.Label();
            this.tabSearch = new DevExpress.XtraTab.XtraTabPage();
            this.comboBoxSearch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.treeSearch = new CustomDXTreeList();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabFavorites = new DevExpress.XtraTab.XtraTabPage();
            this.treeFavorites = new CustomDXTreeList();
            this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn17 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn18 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.labelBevel2 = new System.Windows.Forms.Label();
            this.tabRecent = new DevExpress.XtraTab.XtraTabPage();
            this.treeRecent = new CustomDXTreeList();
            this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn21 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn22 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn23 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn24 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.labelBevel3 = new System.Windows.Forms.Label();
            this.splitter = new DevExpress.XtraEditors.SplitterControl();
            this.panelBottom = new DevExpress.XtraEditors.PanelControl();
            this.groupPreview = new DevExpress.XtraEditors.GroupControl();
            this.panelPreview = new DevExpress.XtraEditors.PanelControl();
            this.panelButtonUpDown = new System.Windows.Forms.Panel();
            this.richEditPreview = new DevExpress.XtraRichEdit.RichEditControl();
            this.timerPreviewPane = new System.Windows.Forms.Timer(this.components);
            this.timerSearch = new System.Windows.Forms.Timer(this.components);
            this.barManagerFavorites = new DevExpress.XtraBars.BarManager(this.components);
            this.favoritesToolbar = new DevExpress.XtraBars.Bar();
            this.barFavoritesButtonPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barFavoritesButtonEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barFavoritesButtonAddFolder = new DevExpress.XtraBars.BarButtonItem();
            this.barFavoritesButtonRemoveFromFav = new DevExpress.XtraBars.BarButtonItem();
            this.barFavoritesButtonExport = new DevExpress.XtraBars.BarButtonItem();
            this.barFavoritesButtonGoto = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.barFavoritesButtonCopyToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.barManagerRecent = new DevExpress.XtraBars.BarManager(this.components);
            this.recentToolbar = new DevExpress.XtraBars.Bar();
            this.barRecentButtonPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barRecentButtonEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barRecentButtonAddToFav = new DevExpress.XtraBars.BarButtonItem();
            this.barRecentButtonRemovefromFav = new DevExpress.XtraBars.BarButtonItem();
            this.barRecentButtonGoto = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl9 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl10 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl11 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl12 = new DevExpress.XtraBars.BarDockControl();
            this.barRecentButtonCopyToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.contextMenuTemplates = new DevExpress.XtraBars.PopupMenu(this.components);
            this.contextMenuSearch = new DevExpress.XtraBars.PopupMenu(this.components);
            this.contextMenuFavorites = new DevExpress.XtraBars.PopupMenu(this.components);
            this.contextMenuRecent = new DevExpress.XtraBars.PopupMenu(this.components);
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panelRoot)).BeginInit();
            this.panelRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.tabTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeTemplates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerTemplates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuFavorites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            this.tabSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeSearch)).BeginInit();
            this.tabFavorites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeFavorites)).BeginInit();
            this.tabRecent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeRecent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupPreview)).BeginInit();
            this.groupPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerFavorites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerRecent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuTemplates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuFavorites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuRecent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelRoot
            // 
            this.panelRoot.Appearance.BackColor = System.Drawing.Color.White;
            this.panelRoot.Appearance.ForeColor = System.Drawing.Color.Black;
            this.panelRoot.Appearance.Options.UseBackColor = true;
            this.panelRoot.Appearance.Options.UseForeColor = true;
            this.panelRoot.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelRoot.Controls.Add(this.panelTop);
            this.panelRoot.Controls.Add(this.splitter);
            this.panelRoot.Controls.Add(this.panelBottom);
            this.panelRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRoot.Location = new System.Drawing.Point(0, 0);
            this.panelRoot.Name = "panelRoot";
            this.panelRoot.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panelRoot.Size = new System.Drawing.Size(412, 532);
            this.panelRoot.TabIndex = 2;
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTop.Controls.Add(this.mainTabControl);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 3);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(412, 364);
            this.panelTop.TabIndex = 0;
            // 
            // mainTabControl
            // 
            this.mainTabControl.AppearancePage.Header.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mainTabControl.AppearancePage.Header.Options.UseFont = true;
            this.mainTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.LookAndFeel.SkinName = "Blue_buttons";
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedTabPage = this.tabTemplates;
            this.mainTabControl.Size = new System.Drawing.Size(412, 364);
            this.mainTabControl.TabIndex = 0;
            this.mainTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTemplates,
            this.tabSearch,
            this.tabFavorites,
            this.tabRecent});
            this.mainTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.mainTabControl_SelectedPageChanged);
            this.mainTabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.mainTabControl_SelectedPageChanging);
            // 
            // tabTemplates
            // 
            this.tabTemplates.Controls.Add(this.treeTemplates);
            this.tabTemplates.Controls.Add(this.labelBevel1);
            this.tabTemplates.Controls.Add(this.templatesToolbarDock);
            this.tabTemplates.Name = "tabTemplates";
            this.tabTemplates.Padding = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.tabTemplates.Size = new System.Drawing.Size(406, 334);
            this.tabTemplates.Text = "Templates";
            // 
            // treeTemplates
            // 
            this.treeTemplates.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeTemplates.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.treeTemplates.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeTemplates.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeTemplates.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeTemplates.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeTemplates.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeTemplates.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeTemplates.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeTemplates.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeTemplates.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeTemplates.Appearance.Row.Options.UseFont = true;
            this.treeTemplates.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeTemplates.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeTemplates.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeTemplates.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeTemplates.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn25,
            this.treeListColumn26});
            this.treeTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTemplates.DragExpandDelay = 800;
            this.treeTemplates.DragNodesMode = DevExpress.XtraTreeList.TreeListDragNodesMode.Advanced;
            this.treeTemplates.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeTemplates.Location = new System.Drawing.Point(5, 37);
            this.treeTemplates.MenuManager = this.barManagerTemplates;
            this.treeTemplates.Name = "treeTemplates";
            this.treeTemplates.OptionsBehavior.DragNodes = true;
            this.treeTemplates.OptionsView.ShowColumns = false;
            this.treeTemplates.OptionsView.ShowHorzLines = false;
            this.treeTemplates.OptionsView.ShowIndentAsRowStyle = true;
            this.treeTemplates.OptionsView.ShowIndicator = false;
            this.treeTemplates.OptionsView.ShowVertLines = false;
            this.treeTemplates.RowHeight = 23;
            this.treeTemplates.SelectImageList = this.imageListTemplateTree;
            this.treeTemplates.Size = new System.Drawing.Size(396, 292);
            this.treeTemplates.StateImageList = this.imageListTemplateTree;
            this.treeTemplates.TabIndex = 1;
            this.treeTemplates.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeTemplates_KeyPress);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Name";
            this.treeListColumn1.FieldName = "Name";
            this.treeListColumn1.MinWidth = 53;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 111;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "ID";
            this.treeListColumn2.FieldName = "ID";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "Created";
            this.treeListColumn3.FieldName = "Created";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.Caption = "Modified";
            this.treeListColumn4.FieldName = "Modified";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // treeListColumn5
            // 
            this.treeListColumn5.Caption = "Used";
            this.treeListColumn5.FieldName = "Used";
            this.treeListColumn5.Name = "treeListColumn5";
            // 
            // treeListColumn6
            // 
            this.treeListColumn6.Caption = "Count";
            this.treeListColumn6.FieldName = "Count";
            this.treeListColumn6.Name = "treeListColumn6";
            // 
            // treeListColumn25
            // 
            this.treeListColumn25.Caption = "TreeId";
            this.treeListColumn25.FieldName = "TreeId";
            this.treeListColumn25.Name = "treeListColumn25";
            // 
            // treeListColumn26
            // 
            this.treeListColumn26.Caption = "ParentId";
            this.treeListColumn26.FieldName = "ParentId";
            this.treeListColumn26.Name = "treeListColumn26";
            // 
            // barManagerTemplates
            // 
            this.barManagerTemplates.AllowCustomization = false;
            this.barManagerTemplates.AllowQuickCustomization = false;
            this.barManagerTemplates.AllowShowToolbarsPopup = false;
            this.barManagerTemplates.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.templatesToolbar});
            this.barManagerTemplates.DockControls.Add(this.barDockControlTop);
            this.barManagerTemplates.DockControls.Add(this.barDockControlBottom);
            this.barManagerTemplates.DockControls.Add(this.barDockControlLeft);
            this.barManagerTemplates.DockControls.Add(this.barDockControlRight);
            this.barManagerTemplates.DockControls.Add(this.templatesToolbarDock);
            this.barManagerTemplates.DockWindowTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.barManagerTemplates.Form = this;
            this.barManagerTemplates.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barTemplatesButtonPaste,
            this.barTemplatesButtonAdd,
            this.barTemplatesButtonAddFolder,
            this.barTemplatesButtonEdit,
            this.barTemplatesButtonDelete,
            this.barTemplatesButtonAddToFav,
            this.barTemplatesButtonRemoveFromFav,
            this.barTemplatesButtonOptions,
            this.barTemplatesButtonSharing,
            this.barTemplatesButtonExport,
            this.barTemplatesButtonImport,
            this.contextMenuButtonGoto,
            this.barTemplatesButtonCopyToClipboard,
            this.barTemplatesButtonExportForSharing});
            this.barManagerTemplates.MaxItemId = 25;
            this.barManagerTemplates.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEdit1});
            this.barManagerTemplates.UseAltKeyForMenu = false;
            this.barManagerTemplates.UseF10KeyForMenu = false;
            // 
            // templatesToolbar
            // 
            this.templatesToolbar.BarAppearance.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.templatesToolbar.BarAppearance.Normal.Options.UseFont = true;
            this.templatesToolbar.BarItemHorzIndent = 3;
            this.templatesToolbar.BarName = "templatesToolbar";
            this.templatesToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.templatesToolbar.DockCol = 0;
            this.templatesToolbar.DockRow = 0;
            this.templatesToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.templatesToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barTemplatesButtonAdd, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "NEW TEMPLATE", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonAddFolder),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonAddToFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonRemoveFromFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barTemplatesButtonOptions, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.templatesToolbar.OptionsBar.AllowQuickCustomization = false;
            this.templatesToolbar.OptionsBar.DisableCustomization = true;
            this.templatesToolbar.OptionsBar.DrawDragBorder = false;
            this.templatesToolbar.OptionsBar.UseWholeRow = true;
            this.templatesToolbar.StandaloneBarDockControl = this.templatesToolbarDock;
            this.templatesToolbar.Text = "templatesToolbar";
            // 
            // barTemplatesButtonPaste
            // 
            this.barTemplatesButtonPaste.Caption = "Paste";
            this.barTemplatesButtonPaste.Glyph = ((System.Drawing.Image)(resources.GetObject("barTemplatesButtonPaste.Glyph")));
            this.barTemplatesButtonPaste.Hint = "Paste the template into the message";
            this.barTemplatesButtonPaste.Id = 0;
            this.barTemplatesButtonPaste.ItemAppearance.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.barTemplatesButtonPaste.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Black;
            this.barTemplatesButtonPaste.ItemAppearance.Normal.Options.UseFont = true;
            this.barTemplatesButtonPaste.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barTemplatesButtonPaste.Name = "barTemplatesButtonPaste";
            this.barTemplatesButtonPaste.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barTemplatesButtonPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonPasteClick);
            // 
            // barTemplatesButtonAdd
            // 
            this.barTemplatesButtonAdd.Caption = "New template";
            this.barTemplatesButtonAdd.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.New_template;
            this.barTemplatesButtonAdd.Hint = "Create a new template (Insert)";
            this.barTemplatesButtonAdd.Id = 1;
            this.barTemplatesButtonAdd.Name = "barTemplatesButtonAdd";
            this.barTemplatesButtonAdd.ShortcutKeyDisplayString = "Insert";
            this.barTemplatesButtonAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonNewTemplate);
            // 
            // barTemplatesButtonAddFolder
            // 
            this.barTemplatesButtonAddFolder.Caption = "Create folder";
            this.barTemplatesButtonAddFolder.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Create_folder;
            this.barTemplatesButtonAddFolder.Hint = "Create a new folder";
            this.barTemplatesButtonAddFolder.Id = 2;
            this.barTemplatesButtonAddFolder.Name = "barTemplatesButtonAddFolder";
            this.barTemplatesButtonAddFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonNewFolderClick);
            // 
            // barTemplatesButtonEdit
            // 
            this.barTemplatesButtonEdit.Caption = "Edit";
            this.barTemplatesButtonEdit.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Edit;
            this.barTemplatesButtonEdit.Hint = "Edit the template or folder (F2)";
            this.barTemplatesButtonEdit.Id = 3;
            this.barTemplatesButtonEdit.Name = "barTemplatesButtonEdit";
            this.barTemplatesButtonEdit.ShortcutKeyDisplayString = "F2";
            this.barTemplatesButtonEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonEditClick);
            // 
            // barTemplatesButtonDelete
            // 
            this.barTemplatesButtonDelete.Caption = "Delete";
            this.barTemplatesButtonDelete.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Delete;
            this.barTemplatesButtonDelete.Hint = "Delete the template or folder (Delete)";
            this.barTemplatesButtonDelete.Id = 4;
            this.barTemplatesButtonDelete.Name = "barTemplatesButtonDelete";
            this.barTemplatesButtonDelete.ShortcutKeyDisplayString = "Delete";
            this.barTemplatesButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonDeleteClick);
            // 
            // barTemplatesButtonAddToFav
            // 
            this.barTemplatesButtonAddToFav.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barTemplatesButtonAddToFav.Caption = "Add to Favorites";
            this.barTemplatesButtonAddToFav.DropDownControl = this.popupMenuFavorites;
            this.barTemplatesButtonAddToFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Add_to_favourites;
            this.barTemplatesButtonAddToFav.Hint = "Add the template to favorites";
            this.barTemplatesButtonAddToFav.Id = 8;
            this.barTemplatesButtonAddToFav.Name = "barTemplatesButtonAddToFav";
            this.barTemplatesButtonAddToFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonAddToFavorites_Click);
            // 
            // popupMenuFavorites
            // 
            this.popupMenuFavorites.Manager = this.barManagerSearch;
            this.popupMenuFavorites.MenuAppearance.AppearanceMenu.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.popupMenuFavorites.MenuAppearance.AppearanceMenu.Normal.Options.UseFont = true;
            this.popupMenuFavorites.Name = "popupMenuFavorites";
            this.popupMenuFavorites.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenuFavorites_BeforePopup);
            // 
            // barManagerSearch
            // 
            this.barManagerSearch.AllowCustomization = false;
            this.barManagerSearch.AllowQuickCustomization = false;
            this.barManagerSearch.AllowShowToolbarsPopup = false;
            this.barManagerSearch.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.searchToolbar});
            this.barManagerSearch.DockControls.Add(this.barDockControl1);
            this.barManagerSearch.DockControls.Add(this.barDockControl2);
            this.barManagerSearch.DockControls.Add(this.barDockControl3);
            this.barManagerSearch.DockControls.Add(this.barDockControl4);
            this.barManagerSearch.DockControls.Add(this.templatesToolbarDock);
            this.barManagerSearch.DockControls.Add(this.searchToolbarDock);
            this.barManagerSearch.DockControls.Add(this.favoritesToolbarDock);
            this.barManagerSearch.DockControls.Add(this.recentToolbarDock);
            this.barManagerSearch.DockWindowTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.barManagerSearch.Form = this;
            this.barManagerSearch.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSearchButtonPaste,
            this.barSearchButtonEdit,
            this.barSearchButtonDelete,
            this.barSearchButtonAddToFav,
            this.barSearchButtonRemoveFromFav,
            this.barSearchButtonExport,
            this.barSearchButtonGoto,
            this.barSearchButtonCopyToClipboard});
            this.barManagerSearch.MaxItemId = 9;
            this.barManagerSearch.UseAltKeyForMenu = false;
            this.barManagerSearch.UseF10KeyForMenu = false;
            // 
            // searchToolbar
            // 
            this.searchToolbar.BarAppearance.Normal.ForeColor = System.Drawing.Color.White;
            this.searchToolbar.BarAppearance.Normal.Options.UseForeColor = true;
            this.searchToolbar.BarItemHorzIndent = 3;
            this.searchToolbar.BarName = "searchToolbar";
            this.searchToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.searchToolbar.DockCol = 0;
            this.searchToolbar.DockRow = 0;
            this.searchToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.searchToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonAddToFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonRemoveFromFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonGoto, true)});
            this.searchToolbar.OptionsBar.AllowQuickCustomization = false;
            this.searchToolbar.OptionsBar.DisableCustomization = true;
            this.searchToolbar.OptionsBar.DrawDragBorder = false;
            this.searchToolbar.OptionsBar.UseWholeRow = true;
            this.searchToolbar.StandaloneBarDockControl = this.searchToolbarDock;
            this.searchToolbar.Text = "searchToolbar";
            // 
            // barSearchButtonPaste
            // 
            this.barSearchButtonPaste.Caption = "Paste";
            this.barSearchButtonPaste.Glyph = ((System.Drawing.Image)(resources.GetObject("barSearchButtonPaste.Glyph")));
            this.barSearchButtonPaste.Hint = "Paste the template into the message";
            this.barSearchButtonPaste.Id = 0;
            this.barSearchButtonPaste.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Black;
            this.barSearchButtonPaste.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barSearchButtonPaste.Name = "barSearchButtonPaste";
            this.barSearchButtonPaste.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barSearchButtonPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonPasteClick);
            // 
            // barSearchButtonEdit
            // 
            this.barSearchButtonEdit.Caption = "Edit";
            this.barSearchButtonEdit.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Edit;
            this.barSearchButtonEdit.Hint = "Edit the template or folder (F2)";
            this.barSearchButtonEdit.Id = 1;
            this.barSearchButtonEdit.Name = "barSearchButtonEdit";
            this.barSearchButtonEdit.ShortcutKeyDisplayString = "F2";
            this.barSearchButtonEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonEditClick);
            // 
            // barSearchButtonDelete
            // 
            this.barSearchButtonDelete.Caption = "Delete";
            this.barSearchButtonDelete.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Delete;
            this.barSearchButtonDelete.Hint = "Delete the template or folder (Delete)";
            this.barSearchButtonDelete.Id = 2;
            this.barSearchButtonDelete.Name = "barSearchButtonDelete";
            this.barSearchButtonDelete.ShortcutKeyDisplayString = "Delete";
            this.barSearchButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonDeleteClick);
            // 
            // barSearchButtonAddToFav
            // 
            this.barSearchButtonAddToFav.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barSearchButtonAddToFav.Caption = "Add to Favorites";
            this.barSearchButtonAddToFav.DropDownControl = this.popupMenuFavorites;
            this.barSearchButtonAddToFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Add_to_favourites;
            this.barSearchButtonAddToFav.Hint = "Add the template to favorites";
            this.barSearchButtonAddToFav.Id = 3;
            this.barSearchButtonAddToFav.Name = "barSearchButtonAddToFav";
            this.barSearchButtonAddToFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonAddToFavorites_Click);
            // 
            // barSearchButtonRemoveFromFav
            // 
            this.barSearchButtonRemoveFromFav.Caption = "Remove from Favorites";
            this.barSearchButtonRemoveFromFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Remove_from_favourites;
            this.barSearchButtonRemoveFromFav.Hint = "Remove the template from favorites";
            this.barSearchButtonRemoveFromFav.Id = 4;
            this.barSearchButtonRemoveFromFav.Name = "barSearchButtonRemoveFromFav";
            this.barSearchButtonRemoveFromFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonRemoveFromFavorites_Click);
            // 
            // barSearchButtonExport
            // 
            this.barSearchButtonExport.Caption = "Export the selected folder";
            this.barSearchButtonExport.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Export_the_selected_folder;
            this.barSearchButtonExport.Hint = "Export the folder to data file to share or back up";
            this.barSearchButtonExport.Id = 5;
            this.barSearchButtonExport.Name = "barSearchButtonExport";
            this.barSearchButtonExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonExport_Click);
            // 
            // barSearchButtonGoto
            // 
            this.barSearchButtonGoto.Caption = "Open in folder";
            this.barSearchButtonGoto.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Go_to_original;
            this.barSearchButtonGoto.Id = 6;
            this.barSearchButtonGoto.Name = "barSearchButtonGoto";
            this.barSearchButtonGoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonGoTo_Click);
            // 
            // searchToolbarDock
            // 
            this.searchToolbarDock.Appearance.Options.UseImage = true;
            this.searchToolbarDock.AutoSize = true;
            this.searchToolbarDock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.searchToolbarDock.CausesValidation = false;
            this.searchToolbarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchToolbarDock.Location = new System.Drawing.Point(5, 2);
            this.searchToolbarDock.Name = "searchToolbarDock";
            this.searchToolbarDock.Size = new System.Drawing.Size(396, 31);
            this.searchToolbarDock.Text = "standaloneBarDockControl1";
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 532);
            this.barDockControl2.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Size = new System.Drawing.Size(0, 532);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(412, 0);
            this.barDockControl4.Size = new System.Drawing.Size(0, 532);
            // 
            // templatesToolbarDock
            // 
            this.templatesToolbarDock.Appearance.Options.UseImage = true;
            this.templatesToolbarDock.AutoSize = true;
            this.templatesToolbarDock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.templatesToolbarDock.CausesValidation = false;
            this.templatesToolbarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.templatesToolbarDock.Location = new System.Drawing.Point(5, 2);
            this.templatesToolbarDock.Name = "templatesToolbarDock";
            this.templatesToolbarDock.Size = new System.Drawing.Size(396, 31);
            this.templatesToolbarDock.Text = "standaloneBarDockControl1";
            // 
            // favoritesToolbarDock
            // 
            this.favoritesToolbarDock.Appearance.Options.UseImage = true;
            this.favoritesToolbarDock.AutoSize = true;
            this.favoritesToolbarDock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.favoritesToolbarDock.CausesValidation = false;
            this.favoritesToolbarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.favoritesToolbarDock.Location = new System.Drawing.Point(5, 2);
            this.favoritesToolbarDock.Name = "favoritesToolbarDock";
            this.favoritesToolbarDock.Size = new System.Drawing.Size(396, 31);
            this.favoritesToolbarDock.Text = "standaloneBarDockControl1";
            // 
            // recentToolbarDock
            // 
            this.recentToolbarDock.Appearance.Options.UseImage = true;
            this.recentToolbarDock.AutoSize = true;
            this.recentToolbarDock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.recentToolbarDock.CausesValidation = false;
            this.recentToolbarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.recentToolbarDock.Location = new System.Drawing.Point(5, 2);
            this.recentToolbarDock.Name = "recentToolbarDock";
            this.recentToolbarDock.Size = new System.Drawing.Size(396, 31);
            this.recentToolbarDock.Text = "standaloneBarDockControl1";
            // 
            // barSearchButtonCopyToClipboard
            // 
            this.barSearchButtonCopyToClipboard.Caption = "Copy to Clipboard";
            this.barSearchButtonCopyToClipboard.Id = 8;
            this.barSearchButtonCopyToClipboard.Name = "barSearchButtonCopyToClipboard";
            this.barSearchButtonCopyToClipboard.ShortcutKeyDisplayString = "Ctrl+C";
            this.barSearchButtonCopyToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonCopyToClipboardClick);
            // 
            // barTemplatesButtonRemoveFromFav
            // 
            this.barTemplatesButtonRemoveFromFav.Caption = "Remove from Favorites";
            this.barTemplatesButtonRemoveFromFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Remove_from_favourites;
            this.barTemplatesButtonRemoveFromFav.Hint = "Remove the template from favorites";
            this.barTemplatesButtonRemoveFromFav.Id = 9;
            this.barTemplatesButtonRemoveFromFav.Name = "barTemplatesButtonRemoveFromFav";
            this.barTemplatesButtonRemoveFromFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonRemoveFromFavorites_Click);
            // 
            // barTemplatesButtonOptions
            // 
            this.barTemplatesButtonOptions.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Backup_Share;
            this.barTemplatesButtonOptions.Hint = "Backup or share your templates";
            this.barTemplatesButtonOptions.Id = 11;
            this.barTemplatesButtonOptions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonSharing),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonImport)});
            this.barTemplatesButtonOptions.Name = "barTemplatesButtonOptions";
            toolTipTitleItem4.Text = "Backup && share";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Backup or share your templates";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.barTemplatesButtonOptions.SuperTip = superToolTip4;
            // 
            // barTemplatesButtonSharing
            // 
            this.barTemplatesButtonSharing.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.barTemplatesButtonSharing.Caption = "Add shared templates";
            this.barTemplatesButtonSharing.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Add_shared_template;
            this.barTemplatesButtonSharing.Hint = "Add a shared folder to my templates";
            this.barTemplatesButtonSharing.Id = 12;
            this.barTemplatesButtonSharing.Name = "barTemplatesButtonSharing";
            toolTipTitleItem5.Text = "Add shared templates";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Add a shared folder to my templates";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.barTemplatesButtonSharing.SuperTip = superToolTip5;
            this.barTemplatesButtonSharing.Tag = true;
            this.barTemplatesButtonSharing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonSharing_Click);
            // 
            // barTemplatesButtonExport
            // 
            this.barTemplatesButtonExport.Caption = "Export the selected folder";
            this.barTemplatesButtonExport.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Export_the_selected_folder;
            this.barTemplatesButtonExport.Hint = "Export the folder to data file to share or back up";
            this.barTemplatesButtonExport.Id = 13;
            this.barTemplatesButtonExport.Name = "barTemplatesButtonExport";
            this.barTemplatesButtonExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonExport_Click);
            // 
            // barTemplatesButtonImport
            // 
            this.barTemplatesButtonImport.Caption = "Import to selected folder";
            this.barTemplatesButtonImport.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Import_to_selected_folder;
            this.barTemplatesButtonImport.Hint = "Import data file to the selected folder";
            this.barTemplatesButtonImport.Id = 14;
            this.barTemplatesButtonImport.Name = "barTemplatesButtonImport";
            this.barTemplatesButtonImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonImport_Click);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 532);
            this.barDockControlBottom.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 532);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(412, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 532);
            // 
            // contextMenuButtonGoto
            // 
            this.contextMenuButtonGoto.Caption = "Go to original";
            this.contextMenuButtonGoto.Id = 19;
            this.contextMenuButtonGoto.Name = "contextMenuButtonGoto";
            // 
            // barTemplatesButtonCopyToClipboard
            // 
            this.barTemplatesButtonCopyToClipboard.Caption = "Copy to Clipboard";
            this.barTemplatesButtonCopyToClipboard.Id = 20;
            this.barTemplatesButtonCopyToClipboard.Name = "barTemplatesButtonCopyToClipboard";
            this.barTemplatesButtonCopyToClipboard.ShortcutKeyDisplayString = "Ctrl+C";
            this.barTemplatesButtonCopyToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonCopyToClipboardClick);
            // 
            // barTemplatesButtonExportForSharing
            // 
            this.barTemplatesButtonExportForSharing.Caption = "Export for sharing";
            this.barTemplatesButtonExportForSharing.Id = 22;
            this.barTemplatesButtonExportForSharing.Name = "barTemplatesButtonExportForSharing";
            this.barTemplatesButtonExportForSharing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonExportForSharing_ItemClick);
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // imageListTemplateTree
            // 
            this.imageListTemplateTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTemplateTree.ImageStream")));
            this.imageListTemplateTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTemplateTree.Images.SetKeyName(0, "Folder-(white).png");
            this.imageListTemplateTree.Images.SetKeyName(1, "Folder-(white).png");
            this.imageListTemplateTree.Images.SetKeyName(2, "1.png");
            this.imageListTemplateTree.Images.SetKeyName(3, "2.png");
            this.imageListTemplateTree.Images.SetKeyName(4, "3.png");
            this.imageListTemplateTree.Images.SetKeyName(5, "4.png");
            this.imageListTemplateTree.Images.SetKeyName(6, "5.png");
            this.imageListTemplateTree.Images.SetKeyName(7, "6.png");
            this.imageListTemplateTree.Images.SetKeyName(8, "7.png");
            this.imageListTemplateTree.Images.SetKeyName(9, "8.png");
            this.imageListTemplateTree.Images.SetKeyName(10, "9.png");
            this.imageListTemplateTree.Images.SetKeyName(11, "0.png");
            this.imageListTemplateTree.Images.SetKeyName(12, "New-mail.png");
            this.imageListTemplateTree.Images.SetKeyName(13, "Reply.png");
            this.imageListTemplateTree.Images.SetKeyName(14, "Reply_all.png");
            this.imageListTemplateTree.Images.SetKeyName(15, "Forward.png");
            this.imageListTemplateTree.Images.SetKeyName(16, "Shared-folder-(white).png");
            this.imageListTemplateTree.Images.SetKeyName(17, "Favorite-(white).png");
            this.imageListTemplateTree.Images.SetKeyName(18, "Favorite-(blue).png");
            this.imageListTemplateTree.Images.SetKeyName(19, "Folder-(blue).png");
            this.imageListTemplateTree.Images.SetKeyName(20, "Shared-folder-(blue).png");
            // 
            // labelBevel1
            // 
            this.labelBevel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBevel1.Location = new System.Drawing.Point(5, 33);
            this.labelBevel1.Name = "labelBevel1";
            this.labelBevel1.Size = new System.Drawing.Size(396, 4);
            this.labelBevel1.TabIndex = 3;
            // 
            // tabSearch
            // 
            this.tabSearch.Controls.Add(this.comboBoxSearch);
            this.tabSearch.Controls.Add(this.treeSearch);
            this.tabSearch.Controls.Add(this.searchToolbarDock);
            this.tabSearch.Name = "tabSearch";
            this.tabSearch.Padding = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.tabSearch.Size = new System.Drawing.Size(406, 334);
            this.tabSearch.Text = "Search";
            this.tabSearch.SizeChanged += new System.EventHandler(this.tabSearch_SizeChanged);
            // 
            // comboBoxSearch
            // 
            this.comboBoxSearch.EnterMoveNextControl = true;
            this.comboBoxSearch.Location = new System.Drawing.Point(3, 31);
            this.comboBoxSearch.MenuManager = this.barManagerSearch;
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.comboBoxSearch.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxSearch.Properties.Appearance.Options.UseFont = true;
            this.comboBoxSearch.Properties.AutoComplete = false;
            this.comboBoxSearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.comboBoxSearch.Size = new System.Drawing.Size(396, 22);
            this.comboBoxSearch.TabIndex = 0;
            this.comboBoxSearch.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.comboBoxSearch_Closed);
            this.comboBoxSearch.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.comboBoxSearch_EditValueChanging);
            this.comboBoxSearch.Click += new System.EventHandler(this.comboBoxSearch_Click);
            this.comboBoxSearch.Enter += new System.EventHandler(this.comboBoxSearch_Enter);
            this.comboBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            this.comboBoxSearch.Leave += new System.EventHandler(this.comboBoxSearch_Leave);
            // 
            // treeSearch
            // 
            this.treeSearch.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeSearch.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.treeSearch.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeSearch.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeSearch.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeSearch.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeSearch.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeSearch.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeSearch.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeSearch.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeSearch.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeSearch.Appearance.Row.Options.UseFont = true;
            this.treeSearch.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.treeSearch.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeSearch.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeSearch.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeSearch.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn9,
            this.treeListColumn10,
            this.treeListColumn11,
            this.treeListColumn12});
            this.treeSearch.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeSearch.Location = new System.Drawing.Point(5, 67);
            this.treeSearch.MenuManager = this.barManagerSearch;
            this.treeSearch.Name = "treeSearch";
            this.treeSearch.OptionsView.ShowColumns = false;
            this.treeSearch.OptionsView.ShowHorzLines = false;
            this.treeSearch.OptionsView.ShowIndentAsRowStyle = true;
            this.treeSearch.OptionsView.ShowIndicator = false;
            this.treeSearch.OptionsView.ShowVertLines = false;
            this.treeSearch.RowHeight = 23;
            this.treeSearch.SelectImageList = this.imageListTemplateTree;
            this.treeSearch.Size = new System.Drawing.Size(396, 262);
            this.treeSearch.StateImageList = this.imageListTemplateTree;
            this.treeSearch.TabIndex = 5;
            this.treeSearch.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeSearch_CustomDrawNodeCell);
            this.treeSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeTemplates_KeyPress);
            // 
            // treeListColumn7
            // 
            this.treeListColumn7.Caption = "Name";
            this.treeListColumn7.FieldName = "Name";
            this.treeListColumn7.MinWidth = 53;
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowEdit = false;
            this.treeListColumn7.Visible = true;
            this.treeListColumn7.VisibleIndex = 0;
            this.treeListColumn7.Width = 111;
            // 
            // treeListColumn8
            // 
            this.treeListColumn8.Caption = "ID";
            this.treeListColumn8.FieldName = "ID";
            this.treeListColumn8.Name = "treeListColumn8";
            // 
            // treeListColumn9
            // 
            this.treeListColumn9.Caption = "Created";
            this.treeListColumn9.FieldName = "Created";
            this.treeListColumn9.Name = "treeListColumn9";
            // 
            // treeListColumn10
            // 
            this.treeListColumn10.Caption = "Modified";
            this.treeListColumn10.FieldName = "Modified";
            this.treeListColumn10.Name = "treeListColumn10";
            // 
            // treeListColumn11
            // 
            this.treeListColumn11.Caption = "Used";
            this.treeListColumn11.FieldName = "Used";
            this.treeListColumn11.Name = "treeListColumn11";
            // 
            // treeListColumn12
            // 
            this.treeListColumn12.Caption = "Count";
            this.treeListColumn12.FieldName = "Count";
            this.treeListColumn12.Name = "treeListColumn12";
            // 
            // tabFavorites
            // 
            this.tabFavorites.Controls.Add(this.treeFavorites);
            this.tabFavorites.Controls.Add(this.labelBevel2);
            this.tabFavorites.Controls.Add(this.favoritesToolbarDock);
            this.tabFavorites.Name = "tabFavorites";
            this.tabFavorites.Padding = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.tabFavorites.Size = new System.Drawing.Size(406, 334);
            this.tabFavorites.Text = "Favorites";
            // 
            // treeFavorites
            // 
            this.treeFavorites.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeFavorites.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.treeFavorites.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeFavorites.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeFavorites.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeFavorites.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeFavorites.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeFavorites.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeFavorites.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeFavorites.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeFavorites.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeFavorites.Appearance.Row.Options.UseFont = true;
            this.treeFavorites.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.treeFavorites.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeFavorites.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeFavorites.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeFavorites.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn13,
            this.treeListColumn14,
            this.treeListColumn15,
            this.treeListColumn16,
            this.treeListColumn17,
            this.treeListColumn18});
            this.treeFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFavorites.DragExpandDelay = 800;
            this.treeFavorites.DragNodesMode = DevExpress.XtraTreeList.TreeListDragNodesMode.Advanced;
            this.treeFavorites.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeFavorites.Location = new System.Drawing.Point(5, 37);
            this.treeFavorites.MenuManager = this.barManagerSearch;
            this.treeFavorites.Name = "treeFavorites";
            this.treeFavorites.OptionsBehavior.DragNodes = true;
            this.treeFavorites.OptionsView.ShowColumns = false;
            this.treeFavorites.OptionsView.ShowHorzLines = false;
            this.treeFavorites.OptionsView.ShowIndentAsRowStyle = true;
            this.treeFavorites.OptionsView.ShowIndicator = false;
            this.treeFavorites.OptionsView.ShowVertLines = false;
            this.treeFavorites.RowHeight = 23;
            this.treeFavorites.SelectImageList = this.imageListTemplateTree;
            this.treeFavorites.Size = new System.Drawing.Size(396, 292);
            this.treeFavorites.StateImageList = this.imageListTemplateTree;
            this.treeFavorites.TabIndex = 5;
            this.treeFavorites.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeTemplates_KeyPress);
            // 
            // treeListColumn13
            // 
            this.treeListColumn13.Caption = "Name";
            this.treeListColumn13.FieldName = "Name";
            this.treeListColumn13.MinWidth = 53;
            this.treeListColumn13.Name = "treeListColumn13";
            this.treeListColumn13.OptionsColumn.AllowEdit = false;
            this.treeListColumn13.Visible = true;
            this.treeListColumn13.VisibleIndex = 0;
            this.treeListColumn13.Width = 111;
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
            // treeListColumn16
            // 
            this.treeListColumn16.Caption = "Modified";
            this.treeListColumn16.FieldName = "Modified";
            this.treeListColumn16.Name = "treeListColumn16";
            // 
            // treeListColumn17
            // 
            this.treeListColumn17.Caption = "Used";
            this.treeListColumn17.FieldName = "Used";
            this.treeListColumn17.Name = "treeListColumn17";
            // 
            // treeListColumn18
            // 
            this.treeListColumn18.Caption = "Count";
            this.treeListColumn18.FieldName = "Count";
            this.treeListColumn18.Name = "treeListColumn18";
            // 
            // labelBevel2
            // 
            this.labelBevel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBevel2.Location = new System.Drawing.Point(5, 33);
            this.labelBevel2.Name = "labelBevel2";
            this.labelBevel2.Size = new System.Drawing.Size(396, 4);
            this.labelBevel2.TabIndex = 4;
            // 
            // tabRecent
            // 
            this.tabRecent.Controls.Add(this.treeRecent);
            this.tabRecent.Controls.Add(this.labelBevel3);
            this.tabRecent.Controls.Add(this.recentToolbarDock);
            this.tabRecent.Name = "tabRecent";
            this.tabRecent.Padding = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.tabRecent.Size = new System.Drawing.Size(406, 334);
            this.tabRecent.Text = "Recent";
            // 
            // treeRecent
            // 
            this.treeRecent.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeRecent.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.treeRecent.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeRecent.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeRecent.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeRecent.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeRecent.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeRecent.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeRecent.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.treeRecent.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeRecent.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeRecent.Appearance.Row.Options.UseFont = true;
            this.treeRecent.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.treeRecent.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeRecent.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeRecent.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeRecent.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn19,
            this.treeListColumn20,
            this.treeListColumn21,
            this.treeListColumn22,
            this.treeListColumn23,
            this.treeListColumn24});
            this.treeRecent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeRecent.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeRecent.Location = new System.Drawing.Point(5, 37);
            this.treeRecent.MenuManager = this.barManagerSearch;
            this.treeRecent.Name = "treeRecent";
            this.treeRecent.OptionsBehavior.EnableFiltering = true;
            this.treeRecent.OptionsView.ShowColumns = false;
            this.treeRecent.OptionsView.ShowHorzLines = false;
            this.treeRecent.OptionsView.ShowIndentAsRowStyle = true;
            this.treeRecent.OptionsView.ShowIndicator = false;
            this.treeRecent.OptionsView.ShowRoot = false;
            this.treeRecent.OptionsView.ShowVertLines = false;
            this.treeRecent.RowHeight = 23;
            this.treeRecent.SelectImageList = this.imageListTemplateTree;
            this.treeRecent.Size = new System.Drawing.Size(396, 292);
            this.treeRecent.StateImageList = this.imageListTemplateTree;
            this.treeRecent.TabIndex = 6;
            this.treeRecent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeTemplates_KeyPress);
            // 
            // treeListColumn19
            // 
            this.treeListColumn19.Caption = "Name";
            this.treeListColumn19.FieldName = "Name";
            this.treeListColumn19.MinWidth = 53;
            this.treeListColumn19.Name = "treeListColumn19";
            this.treeListColumn19.OptionsColumn.AllowEdit = false;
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
            // treeListColumn22
            // 
            this.treeListColumn22.Caption = "Modified";
            this.treeListColumn22.FieldName = "Modified";
            this.treeListColumn22.Name = "treeListColumn22";
            // 
            // treeListColumn23
            // 
            this.treeListColumn23.Caption = "Used";
            this.treeListColumn23.FieldName = "Used";
            this.treeListColumn23.Name = "treeListColumn23";
            // 
            // treeListColumn24
            // 
            this.treeListColumn24.Caption = "Count";
            this.treeListColumn24.FieldName = "Count";
            this.treeListColumn24.Name = "treeListColumn24";
            // 
            // labelBevel3
            // 
            this.labelBevel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBevel3.Location = new System.Drawing.Point(5, 33);
            this.labelBevel3.Name = "labelBevel3";
            this.labelBevel3.Size = new System.Drawing.Size(396, 4);
            this.labelBevel3.TabIndex = 5;
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.Location = new System.Drawing.Point(0, 367);
            this.splitter.MinExtra = 90;
            this.splitter.MinSize = 40;
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(412, 5);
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
            this.panelBottom.Location = new System.Drawing.Point(0, 372);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(3);
            this.panelBottom.Size = new System.Drawing.Size(412, 160);
            this.panelBottom.TabIndex = 2;
            // 
            // groupPreview
            // 
            this.groupPreview.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupPreview.Appearance.Options.UseFont = true;
            this.groupPreview.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupPreview.AppearanceCaption.Options.UseFont = true;
            this.groupPreview.Controls.Add(this.panelPreview);
            this.groupPreview.Controls.Add(this.panelButtonUpDown);
            this.groupPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPreview.Location = new System.Drawing.Point(3, 3);
            this.groupPreview.Name = "groupPreview";
            this.groupPreview.Size = new System.Drawing.Size(406, 154);
            this.groupPreview.TabIndex = 0;
            this.groupPreview.Text = "Preview";
            // 
            // panelPreview
            // 
            this.panelPreview.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelPreview.Appearance.Options.UseBackColor = true;
            this.panelPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(2, 23);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panelPreview.Size = new System.Drawing.Size(402, 129);
            this.panelPreview.TabIndex = 6;
            // 
            // panelButtonUpDown
            // 
            this.panelButtonUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelButtonUpDown.BackColor = System.Drawing.Color.Transparent;
            this.panelButtonUpDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelButtonUpDown.BackgroundImage")));
            this.panelButtonUpDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelButtonUpDown.Location = new System.Drawing.Point(390, 7);
            this.panelButtonUpDown.Name = "panelButtonUpDown";
            this.panelButtonUpDown.Size = new System.Drawing.Size(10, 10);
            this.panelButtonUpDown.TabIndex = 5;
            // 
            // richEditPreview
            // 
            this.richEditPreview.Location = new System.Drawing.Point(0, 0);
            this.richEditPreview.MenuManager = this.barManagerTemplates;
            this.richEditPreview.Name = "richEditPreview";
            this.richEditPreview.Options.MailMerge.KeepLastParagraph = false;
            this.richEditPreview.Size = new System.Drawing.Size(400, 200);
            this.richEditPreview.TabIndex = 0;
            // 
            // timerPreviewPane
            // 
            this.timerPreviewPane.Tick += new System.EventHandler(this.timerPreviewPane_Tick);
            // 
            // timerSearch
            // 
            this.timerSearch.Interval = 500;
            this.timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
            // 
            // barManagerFavorites
            // 
            this.barManagerFavorites.AllowCustomization = false;
            this.barManagerFavorites.AllowQuickCustomization = false;
            this.barManagerFavorites.AllowShowToolbarsPopup = false;
            this.barManagerFavorites.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.favoritesToolbar});
            this.barManagerFavorites.DockControls.Add(this.barDockControl5);
            this.barManagerFavorites.DockControls.Add(this.barDockControl6);
            this.barManagerFavorites.DockControls.Add(this.barDockControl7);
            this.barManagerFavorites.DockControls.Add(this.barDockControl8);
            this.barManagerFavorites.DockWindowTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.barManagerFavorites.Form = this;
            this.barManagerFavorites.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barFavoritesButtonPaste,
            this.barFavoritesButtonAddFolder,
            this.barFavoritesButtonRemoveFromFav,
            this.barFavoritesButtonExport,
            this.barFavoritesButtonGoto,
            this.barFavoritesButtonEdit,
            this.barFavoritesButtonCopyToClipboard});
            this.barManagerFavorites.MaxItemId = 8;
            this.barManagerFavorites.UseAltKeyForMenu = false;
            this.barManagerFavorites.UseF10KeyForMenu = false;
            // 
            // favoritesToolbar
            // 
            this.favoritesToolbar.BarAppearance.Normal.ForeColor = System.Drawing.Color.Black;
            this.favoritesToolbar.BarAppearance.Normal.Options.UseForeColor = true;
            this.favoritesToolbar.BarItemHorzIndent = 3;
            this.favoritesToolbar.BarName = "favoritesToolbar";
            this.favoritesToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.favoritesToolbar.DockCol = 0;
            this.favoritesToolbar.DockRow = 0;
            this.favoritesToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.favoritesToolbar.FloatLocation = new System.Drawing.Point(410, 195);
            this.favoritesToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonAddFolder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonRemoveFromFav),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonGoto, true)});
            this.favoritesToolbar.OptionsBar.AllowQuickCustomization = false;
            this.favoritesToolbar.OptionsBar.DisableCustomization = true;
            this.favoritesToolbar.OptionsBar.DrawDragBorder = false;
            this.favoritesToolbar.OptionsBar.UseWholeRow = true;
            this.favoritesToolbar.StandaloneBarDockControl = this.favoritesToolbarDock;
            this.favoritesToolbar.Text = "favoritesToolbar";
            // 
            // barFavoritesButtonPaste
            // 
            this.barFavoritesButtonPaste.Caption = "Paste";
            this.barFavoritesButtonPaste.Glyph = ((System.Drawing.Image)(resources.GetObject("barFavoritesButtonPaste.Glyph")));
            this.barFavoritesButtonPaste.Hint = "Paste the template into the message";
            this.barFavoritesButtonPaste.Id = 0;
            this.barFavoritesButtonPaste.Name = "barFavoritesButtonPaste";
            this.barFavoritesButtonPaste.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barFavoritesButtonPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonPasteClick);
            // 
            // barFavoritesButtonEdit
            // 
            this.barFavoritesButtonEdit.Caption = "Edit";
            this.barFavoritesButtonEdit.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Edit;
            this.barFavoritesButtonEdit.Hint = "Edit the template or folder (F2)";
            this.barFavoritesButtonEdit.Id = 6;
            this.barFavoritesButtonEdit.Name = "barFavoritesButtonEdit";
            this.barFavoritesButtonEdit.ShortcutKeyDisplayString = "F2";
            this.barFavoritesButtonEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonEditClick);
            // 
            // barFavoritesButtonAddFolder
            // 
            this.barFavoritesButtonAddFolder.Caption = "New folder";
            this.barFavoritesButtonAddFolder.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Create_folder;
            this.barFavoritesButtonAddFolder.Hint = "Create a new Favorites folder";
            this.barFavoritesButtonAddFolder.Id = 2;
            this.barFavoritesButtonAddFolder.Name = "barFavoritesButtonAddFolder";
            this.barFavoritesButtonAddFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonNewFavoriteFolderClick);
            // 
            // barFavoritesButtonRemoveFromFav
            // 
            this.barFavoritesButtonRemoveFromFav.Caption = "Remove from Favorites";
            this.barFavoritesButtonRemoveFromFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Remove_from_favourites;
            this.barFavoritesButtonRemoveFromFav.Hint = "Remove the template from favorites";
            this.barFavoritesButtonRemoveFromFav.Id = 3;
            this.barFavoritesButtonRemoveFromFav.Name = "barFavoritesButtonRemoveFromFav";
            this.barFavoritesButtonRemoveFromFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonRemoveFromFavorites_Click);
            // 
            // barFavoritesButtonExport
            // 
            this.barFavoritesButtonExport.Caption = "Export the selected folder";
            this.barFavoritesButtonExport.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Export_the_selected_folder;
            this.barFavoritesButtonExport.Hint = "Export the folder to data file to share or back up";
            this.barFavoritesButtonExport.Id = 4;
            this.barFavoritesButtonExport.Name = "barFavoritesButtonExport";
            this.barFavoritesButtonExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonExport_Click);
            // 
            // barFavoritesButtonGoto
            // 
            this.barFavoritesButtonGoto.Caption = "Open in folder";
            this.barFavoritesButtonGoto.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Go_to_original;
            this.barFavoritesButtonGoto.Id = 5;
            this.barFavoritesButtonGoto.Name = "barFavoritesButtonGoto";
            this.barFavoritesButtonGoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonGoTo_Click);
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl5.Location = new System.Drawing.Point(0, 0);
            this.barDockControl5.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl6.Location = new System.Drawing.Point(0, 532);
            this.barDockControl6.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl7.Location = new System.Drawing.Point(0, 0);
            this.barDockControl7.Size = new System.Drawing.Size(0, 532);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl8.Location = new System.Drawing.Point(412, 0);
            this.barDockControl8.Size = new System.Drawing.Size(0, 532);
            // 
            // barFavoritesButtonCopyToClipboard
            // 
            this.barFavoritesButtonCopyToClipboard.Caption = "Copy to Clipboard";
            this.barFavoritesButtonCopyToClipboard.Id = 7;
            this.barFavoritesButtonCopyToClipboard.Name = "barFavoritesButtonCopyToClipboard";
            this.barFavoritesButtonCopyToClipboard.ShortcutKeyDisplayString = "Ctrl+C";
            this.barFavoritesButtonCopyToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonCopyToClipboardClick);
            // 
            // barManagerRecent
            // 
            this.barManagerRecent.AllowCustomization = false;
            this.barManagerRecent.AllowQuickCustomization = false;
            this.barManagerRecent.AllowShowToolbarsPopup = false;
            this.barManagerRecent.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.recentToolbar});
            this.barManagerRecent.DockControls.Add(this.barDockControl9);
            this.barManagerRecent.DockControls.Add(this.barDockControl10);
            this.barManagerRecent.DockControls.Add(this.barDockControl11);
            this.barManagerRecent.DockControls.Add(this.barDockControl12);
            this.barManagerRecent.DockWindowTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.barManagerRecent.Form = this;
            this.barManagerRecent.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barRecentButtonPaste,
            this.barRecentButtonEdit,
            this.barRecentButtonAddToFav,
            this.barRecentButtonRemovefromFav,
            this.barRecentButtonGoto,
            this.barRecentButtonCopyToClipboard});
            this.barManagerRecent.MaxItemId = 6;
            this.barManagerRecent.UseAltKeyForMenu = false;
            this.barManagerRecent.UseF10KeyForMenu = false;
            // 
            // recentToolbar
            // 
            this.recentToolbar.BarItemHorzIndent = 3;
            this.recentToolbar.BarName = "recentToolbar";
            this.recentToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.recentToolbar.DockCol = 0;
            this.recentToolbar.DockRow = 0;
            this.recentToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.recentToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonPaste, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonAddToFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonRemovefromFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonGoto, true)});
            this.recentToolbar.OptionsBar.AllowQuickCustomization = false;
            this.recentToolbar.OptionsBar.DisableCustomization = true;
            this.recentToolbar.OptionsBar.DrawDragBorder = false;
            this.recentToolbar.OptionsBar.UseWholeRow = true;
            this.recentToolbar.StandaloneBarDockControl = this.recentToolbarDock;
            this.recentToolbar.Text = "recentToolbar";
            // 
            // barRecentButtonPaste
            // 
            this.barRecentButtonPaste.Caption = "Paste";
            this.barRecentButtonPaste.Glyph = ((System.Drawing.Image)(resources.GetObject("barRecentButtonPaste.Glyph")));
            this.barRecentButtonPaste.Hint = "Paste the template into the message";
            this.barRecentButtonPaste.Id = 0;
            this.barRecentButtonPaste.Name = "barRecentButtonPaste";
            this.barRecentButtonPaste.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barRecentButtonPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonPasteClick);
            // 
            // barRecentButtonEdit
            // 
            this.barRecentButtonEdit.Caption = "Edit";
            this.barRecentButtonEdit.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Edit;
            this.barRecentButtonEdit.Hint = "Edit the template (F2)";
            this.barRecentButtonEdit.Id = 1;
            this.barRecentButtonEdit.Name = "barRecentButtonEdit";
            this.barRecentButtonEdit.ShortcutKeyDisplayString = "F2";
            this.barRecentButtonEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonEditClick);
            // 
            // barRecentButtonAddToFav
            // 
            this.barRecentButtonAddToFav.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barRecentButtonAddToFav.Caption = "Add to Favorites";
            this.barRecentButtonAddToFav.DropDownControl = this.popupMenuFavorites;
            this.barRecentButtonAddToFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Add_to_favourites;
            this.barRecentButtonAddToFav.Hint = "Add the template to favorites";
            this.barRecentButtonAddToFav.Id = 2;
            this.barRecentButtonAddToFav.Name = "barRecentButtonAddToFav";
            this.barRecentButtonAddToFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonAddToFavorites_Click);
            // 
            // barRecentButtonRemovefromFav
            // 
            this.barRecentButtonRemovefromFav.Caption = "Remove from Favorites";
            this.barRecentButtonRemovefromFav.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Remove_from_favourites;
            this.barRecentButtonRemovefromFav.Id = 3;
            this.barRecentButtonRemovefromFav.Name = "barRecentButtonRemovefromFav";
            this.barRecentButtonRemovefromFav.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonRemoveFromFavorites_Click);
            // 
            // barRecentButtonGoto
            // 
            this.barRecentButtonGoto.Caption = "Open in folder";
            this.barRecentButtonGoto.Glyph = global::ObroVik.AddIns.olTemplatePhrases.Properties.Resources.Go_to_original;
            this.barRecentButtonGoto.Id = 4;
            this.barRecentButtonGoto.Name = "barRecentButtonGoto";
            this.barRecentButtonGoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonGoTo_Click);
            // 
            // barDockControl9
            // 
            this.barDockControl9.CausesValidation = false;
            this.barDockControl9.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl9.Location = new System.Drawing.Point(0, 0);
            this.barDockControl9.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControl10
            // 
            this.barDockControl10.CausesValidation = false;
            this.barDockControl10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl10.Location = new System.Drawing.Point(0, 532);
            this.barDockControl10.Size = new System.Drawing.Size(412, 0);
            // 
            // barDockControl11
            // 
            this.barDockControl11.CausesValidation = false;
            this.barDockControl11.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl11.Location = new System.Drawing.Point(0, 0);
            this.barDockControl11.Size = new System.Drawing.Size(0, 532);
            // 
            // barDockControl12
            // 
            this.barDockControl12.CausesValidation = false;
            this.barDockControl12.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl12.Location = new System.Drawing.Point(412, 0);
            this.barDockControl12.Size = new System.Drawing.Size(0, 532);
            // 
            // barRecentButtonCopyToClipboard
            // 
            this.barRecentButtonCopyToClipboard.Caption = "Copy to Clipboard";
            this.barRecentButtonCopyToClipboard.Id = 5;
            this.barRecentButtonCopyToClipboard.Name = "barRecentButtonCopyToClipboard";
            this.barRecentButtonCopyToClipboard.ShortcutKeyDisplayString = "Ctrl+C";
            this.barRecentButtonCopyToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonCopyToClipboardClick);
            // 
            // contextMenuTemplates
            // 
            this.contextMenuTemplates.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonCopyToClipboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonAdd, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonAddFolder),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonAddToFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonRemoveFromFav),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTemplatesButtonImport)});
            this.contextMenuTemplates.Manager = this.barManagerTemplates;
            this.contextMenuTemplates.MenuAppearance.AppearanceMenu.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contextMenuTemplates.MenuAppearance.AppearanceMenu.Normal.Options.UseFont = true;
            this.contextMenuTemplates.MenuAppearance.MenuBar.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contextMenuTemplates.MenuAppearance.MenuBar.Options.UseFont = true;
            this.contextMenuTemplates.MenuAppearance.MenuCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuTemplates.MenuAppearance.MenuCaption.Options.UseFont = true;
            this.contextMenuTemplates.Name = "contextMenuTemplates";
            // 
            // contextMenuSearch
            // 
            this.contextMenuSearch.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonCopyToClipboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonAddToFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonRemoveFromFav),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchButtonGoto)});
            this.contextMenuSearch.Manager = this.barManagerSearch;
            this.contextMenuSearch.MenuAppearance.AppearanceMenu.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contextMenuSearch.MenuAppearance.AppearanceMenu.Normal.Options.UseFont = true;
            this.contextMenuSearch.Name = "contextMenuSearch";
            // 
            // contextMenuFavorites
            // 
            this.contextMenuFavorites.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonCopyToClipboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonAddFolder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonRemoveFromFav),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFavoritesButtonGoto)});
            this.contextMenuFavorites.Manager = this.barManagerFavorites;
            this.contextMenuFavorites.MenuAppearance.AppearanceMenu.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contextMenuFavorites.MenuAppearance.AppearanceMenu.Normal.Options.UseFont = true;
            this.contextMenuFavorites.Name = "contextMenuFavorites";
            // 
            // contextMenuRecent
            // 
            this.contextMenuRecent.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonCopyToClipboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonAddToFav, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonRemovefromFav),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentButtonGoto, true)});
            this.contextMenuRecent.Manager = this.barManagerRecent;
            this.contextMenuRecent.MenuAppearance.AppearanceMenu.Normal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contextMenuRecent.MenuAppearance.AppearanceMenu.Normal.Options.UseFont = true;
            this.contextMenuRecent.Name = "contextMenuRecent";
            // 
            // openFile
            // 
            this.openFile.DefaultExt = "xml";
            this.openFile.FileName = "Phrases.xml";
            this.openFile.Filter = "XML files (*.xml)|*.xml";
            this.openFile.Title = "Load phrases from file";
            // 
            // saveFile
            // 
            this.saveFile.DefaultExt = "xml";
            this.saveFile.FileName = "Phrases.xml";
            this.saveFile.Filter = "XML files (*.xml)|*.xml";
            this.saveFile.Title = "Save phrases as";
            // 
            // ucMainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelRoot);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl7);
            this.Controls.Add(this.barDockControl8);
            this.Controls.Add(this.barDockControl6);
            this.Controls.Add(this.barDockControl5);
            this.Controls.Add(this.barDockControl11);
            this.Controls.Add(this.barDockControl12);
            this.Controls.Add(this.barDockControl10);
            this.Controls.Add(this.barDockControl9);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "ucMainForm";
            this.Size = new System.Drawing.Size(412, 532);
            this.Load += new System.EventHandler(this.ucMainForm_Load);
            this.SizeChanged += new System.EventHandler(this.ucMainForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.panelRoot)).EndInit();
            this.panelRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.tabTemplates.ResumeLayout(false);
            this.tabTemplates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeTemplates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerTemplates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuFavorites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            this.tabSearch.ResumeLayout(false);
            this.tabSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeSearch)).EndInit();
            this.tabFavorites.ResumeLayout(false);
            this.tabFavorites.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeFavorites)).EndInit();
            this.tabRecent.ResumeLayout(false);
            this.tabRecent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeRecent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupPreview)).EndInit();
            this.groupPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerFavorites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerRecent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuTemplates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuFavorites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuRecent)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion        
    }
}
