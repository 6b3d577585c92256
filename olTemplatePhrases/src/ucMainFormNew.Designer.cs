using System;
using System.Threading;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.Styles;

namespace olTemplatePhrases
{
    internal partial class ucMainFormNew : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucMainFormNew));
            this.panelRoot = new ObroVik.AddIns.AdxControls.Panel();
            this.panelTop = new ObroVik.AddIns.AdxControls.Panel();
            this.panelDock = new ObroVik.AddIns.AdxControls.Panel();
            this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
            this.panel1 = new ObroVik.AddIns.AdxControls.Panel();
            this.mainTabControl = new ObroVik.AddIns.AdxControls.TabControl();
            this.customTab1 = new ObroVik.AddIns.AdxControls.TabPage();
            this.customTab2 = new ObroVik.AddIns.AdxControls.TabPage();
            this.customTab3 = new ObroVik.AddIns.AdxControls.TabPage();
            this.buttonNew = new ObroVik.AddIns.AdxControls.Button();
            this.panel2 = new ObroVik.AddIns.AdxControls.Panel();
            this.panelSearch = new ucSearchPanel();
            this.splitter = new ObroVik.AddIns.Templates.CustomControls.CustomSplitter();
            this.panelBottom = new ObroVik.AddIns.AdxControls.Panel();
            this.panelPreview = new ObroVik.AddIns.AdxControls.Panel();
            this.labelNoPreview = new ObroVik.AddIns.AdxControls.Label();
            this.panelToolBar = new ObroVik.AddIns.AdxControls.SimpleContainerControl();
            this.buttonActivate = new ObroVik.AddIns.AdxControls.Button();
            this.buttonOptionsPopup = new ObroVik.AddIns.AdxControls.Button();
            this.buttonAddToFavorites = new ObroVik.AddIns.AdxControls.Button();
            this.buttonRemoveFromFavorites = new ObroVik.AddIns.AdxControls.Button();
            this.buttonDelete = new ObroVik.AddIns.AdxControls.Button();
            this.buttonEdit = new ObroVik.AddIns.AdxControls.Button();
            this.lineSeparator1 = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.buttonPaste = new ObroVik.AddIns.AdxControls.Button();
            this.panelInlineEditorToolBar = new ObroVik.AddIns.AdxControls.SimpleContainerControl();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.buttonSave = new ObroVik.AddIns.AdxControls.Button();
            this.contextMenuNew = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextItemNewTemplate1 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemNewFolder1 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextSeparatorShared = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextItemAddSharedTemplates1 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.timerPreviewPane = new System.Windows.Forms.Timer(this.components);
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            this.contextSeparator2 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextAddSharedTemplates = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuFavorites = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextItemAddToFavorites = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemCopyToClipboard = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemPaste = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemNewTemplate = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemNewFolder = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemRemoveFromFavorites = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemExport = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemImport = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemEdit = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextITemDelete = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemGoToOriginal = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextMenuTemplates = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextItemCollapseExpand = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextSeparator1 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextItemExportAll = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextSeparator4 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextItemRename = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextAbout = new ObroVik.AddIns.AdxControls.ContextMenu();
            this.contextItem1 = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextSeparator11 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextItemOptions = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextSeparator3 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
            this.contextItemHelp = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemSupport = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.contextItemAbout = new ObroVik.AddIns.AdxControls.ContextMenuItem();
            this.panelRoot.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelTabs.SuspendLayout();
            this.panel1.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelPreview.SuspendLayout();
            this.panelToolBar.SuspendLayout();
            this.panelInlineEditorToolBar.SuspendLayout();
            this.contextMenuNew.SuspendLayout();
            this.contextMenuTemplates.SuspendLayout();
            this.contextAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRoot
            // 
            this.panelRoot.BackColor = System.Drawing.Color.Transparent;
            this.panelRoot.Controls.Add(this.panelTop);
            this.panelRoot.Controls.Add(this.splitter);
            this.panelRoot.Controls.Add(this.panelBottom);
            this.panelRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRoot.ForeColor = System.Drawing.Color.Black;
            this.panelRoot.Location = new System.Drawing.Point(0, 0);
            this.panelRoot.Name = "panelRoot";
            this.panelRoot.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panelRoot.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panelRoot.Size = new System.Drawing.Size(545, 532);
            this.panelRoot.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.Controls.Add(this.panelDock);
            this.panelTop.Controls.Add(this.panelTabs);
            this.panelTop.Controls.Add(this.panel2);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 3);
            this.panelTop.Name = "panelTop";
            this.panelTop.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panelTop.Size = new System.Drawing.Size(545, 273);
            this.panelTop.TabIndex = 0;
            // 
            // panelDock
            // 
            this.panelDock.BackColor = System.Drawing.Color.Transparent;
            this.panelDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDock.Location = new System.Drawing.Point(0, 90);
            this.panelDock.Name = "panelDock";
            this.panelDock.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panelDock.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panelDock.Size = new System.Drawing.Size(545, 183);
            this.panelDock.TabIndex = 2;
            // 
            // panelTabs
            // 
            this.panelTabs.Controls.Add(this.panel1);
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTabs.Location = new System.Drawing.Point(0, 40);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panelTabs.Size = new System.Drawing.Size(545, 50);
            this.panelTabs.TabIndex = 1;
            this.panelTabs.SizeChanged += new System.EventHandler(this.onPanelTabs_SizeChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.mainTabControl);
            this.panel1.Controls.Add(this.buttonNew);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(7, 10);
            this.panel1.Name = "panel1";
            this.panel1.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panel1.Size = new System.Drawing.Size(538, 40);
            this.panel1.TabIndex = 5;
            // 
            // mainTabControl
            // 
            this.mainTabControl.ActiveTabIndex = 0;
            this.mainTabControl.BackColor = System.Drawing.Color.White;
            this.mainTabControl.Controls.Add(this.customTab1);
            this.mainTabControl.Controls.Add(this.customTab2);
            this.mainTabControl.Controls.Add(this.customTab3);
            this.mainTabControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.MinimumSize = new System.Drawing.Size(0, 30);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.ShowHeader = true;
            this.mainTabControl.Size = new System.Drawing.Size(498, 40);
            this.mainTabControl.TabIndex = 0;
            this.mainTabControl.TabPages.Add(this.customTab1);
            this.mainTabControl.TabPages.Add(this.customTab2);
            this.mainTabControl.TabPages.Add(this.customTab3);
            this.mainTabControl.TabType = ObroVik.AddIns.AdxControls.TabType.Borderless;
            this.mainTabControl.TabChanged += new System.EventHandler(this.onMainTabControl_TabChanged);
            // 
            // customTab1
            // 
            this.customTab1.Location = new System.Drawing.Point(0, 36);
            this.customTab1.Name = "customTab1";
            this.customTab1.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.customTab1.Size = new System.Drawing.Size(498, 4);
            this.customTab1.TabIndex = 0;
            // 
            // customTab2
            // 
            this.customTab2.Location = new System.Drawing.Point(0, 36);
            this.customTab2.Name = "customTab2";
            this.customTab2.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.customTab2.Size = new System.Drawing.Size(498, 4);
            this.customTab2.TabIndex = 0;
            // 
            // customTab3
            // 
            this.customTab3.Location = new System.Drawing.Point(0, 36);
            this.customTab3.Name = "customTab3";
            this.customTab3.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.customTab3.Size = new System.Drawing.Size(498, 4);
            this.customTab3.TabIndex = 0;
            // 
            // buttonNew
            // 
            this.buttonNew.Badge = -1;
            this.buttonNew.BadgeImage = null;
            this.buttonNew.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonNew.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonNew.DisabledBadgeImage = null;
            this.buttonNew.DisabledImage = null;
            this.buttonNew.DisabledImageSprite = null;
            this.buttonNew.DisableTableStyle = false;
            this.buttonNew.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNew.Image = ((System.Drawing.Image)(resources.GetObject("buttonNew.Image")));
            this.buttonNew.ImageSprite = null;
            this.buttonNew.Location = new System.Drawing.Point(498, 0);
            this.buttonNew.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Padding = new System.Windows.Forms.Padding(7, 6, 5, 6);
            this.buttonNew.Size = new System.Drawing.Size(40, 40);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = null;
            this.buttonNew.WithArrow = false;
            this.buttonNew.Click += new System.EventHandler(this.onButtonNew_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelSearch);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(7, 0, 5, 0);
            this.panel2.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panel2.Size = new System.Drawing.Size(545, 40);
            this.panel2.TabIndex = 0;
            // 
            // panelSearch
            // 
            this.panelSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSearch.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelSearch.Location = new System.Drawing.Point(7, 8);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Padding = new System.Windows.Forms.Padding(1);
            this.panelSearch.Size = new System.Drawing.Size(533, 32);
            this.panelSearch.TabIndex = 0;
            this.panelSearch.SearchTextChanghed += new ucSearchPanel.SearchHandler(this.onPanelSearch_SearchTextChanghed);
            this.panelSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onPanelSearch_KeyDown);
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.Control;
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.Location = new System.Drawing.Point(0, 276);
            this.splitter.MinExtra = 90;
            this.splitter.MinSize = 46;
            this.splitter.Name = "splitter";
            this.splitter.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.splitter.Size = new System.Drawing.Size(545, 6);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            this.splitter.Visible = false;
            this.splitter.DoubleClick += new System.EventHandler(this.onSplitter_DoubleClick);
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.onSplitter_SplitterMoved);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.panelPreview);
            this.panelBottom.Controls.Add(this.panelToolBar);
            this.panelBottom.Controls.Add(this.panelInlineEditorToolBar);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 282);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(6, 0, 0, 5);
            this.panelBottom.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panelBottom.Size = new System.Drawing.Size(545, 250);
            this.panelBottom.TabIndex = 1;
            // 
            // panelPreview
            // 
            this.panelPreview.BackColor = System.Drawing.Color.Transparent;
            this.panelPreview.Controls.Add(this.labelNoPreview);
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(6, 0);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Padding = new System.Windows.Forms.Padding(0, 4, 0, 8);
            this.panelPreview.PanelType = ObroVik.AddIns.AdxControls.PanelType.BorderLess;
            this.panelPreview.Size = new System.Drawing.Size(539, 165);
            this.panelPreview.TabIndex = 0;
            // 
            // labelNoPreview
            // 
            this.labelNoPreview.AutoSize = true;
            this.labelNoPreview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelNoPreview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
            this.labelNoPreview.LabelType = ObroVik.AddIns.AdxControls.LabelType.Muted;
            this.labelNoPreview.Location = new System.Drawing.Point(10, 11);
            this.labelNoPreview.Name = "labelNoPreview";
            this.labelNoPreview.Size = new System.Drawing.Size(41, 15);
            this.labelNoPreview.TabIndex = 0;
            this.labelNoPreview.Text = "Preview";
            // 
            // panelToolBar
            // 
            this.panelToolBar.BackColor = System.Drawing.Color.White;
            this.panelToolBar.Controls.Add(this.buttonActivate);
            this.panelToolBar.Controls.Add(this.buttonOptionsPopup);
            this.panelToolBar.Controls.Add(this.buttonAddToFavorites);
            this.panelToolBar.Controls.Add(this.buttonRemoveFromFavorites);
            this.panelToolBar.Controls.Add(this.buttonDelete);
            this.panelToolBar.Controls.Add(this.buttonEdit);
            this.panelToolBar.Controls.Add(this.lineSeparator1);
            this.panelToolBar.Controls.Add(this.buttonPaste);
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelToolBar.Location = new System.Drawing.Point(6, 165);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Padding = new System.Windows.Forms.Padding(6, 6, 5, 6);
            this.panelToolBar.Size = new System.Drawing.Size(539, 40);
            this.panelToolBar.TabIndex = 1;
            // 
            // buttonActivate
            // 
            this.buttonActivate.BackColor = System.Drawing.Color.Transparent;
            this.buttonActivate.Badge = -1;
            this.buttonActivate.BadgeImage = null;
            this.buttonActivate.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonActivate.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonActivate.DisabledBadgeImage = null;
            this.buttonActivate.DisabledImage = null;
            this.buttonActivate.DisabledImageSprite = null;
            this.buttonActivate.DisableTableStyle = false;
            this.buttonActivate.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonActivate.Image = null;
            this.buttonActivate.ImageSprite = null;
            this.buttonActivate.Location = new System.Drawing.Point(478, 6);
            this.buttonActivate.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(28, 28);
            this.buttonActivate.TabIndex = 5;
            this.buttonActivate.Text = " ";
            this.buttonActivate.UseVisualStyleBackColor = false;
            this.buttonActivate.WithArrow = false;
            this.buttonActivate.Click += new System.EventHandler(this.onButtonActivate_Click);
            // 
            // buttonOptionsPopup
            // 
            this.buttonOptionsPopup.Badge = -1;
            this.buttonOptionsPopup.BadgeImage = null;
            this.buttonOptionsPopup.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOptionsPopup.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonOptionsPopup.DisabledBadgeImage = null;
            this.buttonOptionsPopup.DisabledImage = null;
            this.buttonOptionsPopup.DisabledImageSprite = null;
            this.buttonOptionsPopup.DisableTableStyle = false;
            this.buttonOptionsPopup.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOptionsPopup.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionsPopup.Image")));
            this.buttonOptionsPopup.ImageSprite = null;
            this.buttonOptionsPopup.Location = new System.Drawing.Point(506, 6);
            this.buttonOptionsPopup.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonOptionsPopup.Name = "buttonOptionsPopup";
            this.buttonOptionsPopup.Size = new System.Drawing.Size(28, 28);
            this.buttonOptionsPopup.TabIndex = 6;
            this.buttonOptionsPopup.Text = null;
            this.buttonOptionsPopup.WithArrow = false;
            this.buttonOptionsPopup.Click += new System.EventHandler(this.onButtonOptionsPopup_Click);
            // 
            // buttonAddToFavorites
            // 
            this.buttonAddToFavorites.Badge = -1;
            this.buttonAddToFavorites.BadgeImage = null;
            this.buttonAddToFavorites.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonAddToFavorites.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonAddToFavorites.DisabledBadgeImage = null;
            this.buttonAddToFavorites.DisabledImage = null;
            this.buttonAddToFavorites.DisabledImageSprite = null;
            this.buttonAddToFavorites.DisableTableStyle = false;
            this.buttonAddToFavorites.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAddToFavorites.Image = global::ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_96;
            this.buttonAddToFavorites.ImageSprite = null;
            this.buttonAddToFavorites.Location = new System.Drawing.Point(176, 6);
            this.buttonAddToFavorites.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonAddToFavorites.Name = "buttonAddToFavorites";
            this.buttonAddToFavorites.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.buttonAddToFavorites.Size = new System.Drawing.Size(30, 28);
            this.buttonAddToFavorites.TabIndex = 4;
            this.buttonAddToFavorites.Text = null;
            this.buttonAddToFavorites.WithArrow = false;
            this.buttonAddToFavorites.Click += new System.EventHandler(this.onButtonAddTemplateToFavorites_Click);
            // 
            // buttonRemoveFromFavorites
            // 
            this.buttonRemoveFromFavorites.Badge = -1;
            this.buttonRemoveFromFavorites.BadgeImage = null;
            this.buttonRemoveFromFavorites.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonRemoveFromFavorites.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonRemoveFromFavorites.DisabledBadgeImage = null;
            this.buttonRemoveFromFavorites.DisabledImage = null;
            this.buttonRemoveFromFavorites.DisabledImageSprite = null;
            this.buttonRemoveFromFavorites.DisableTableStyle = false;
            this.buttonRemoveFromFavorites.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRemoveFromFavorites.Image = global::ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_96;
            this.buttonRemoveFromFavorites.ImageSprite = null;
            this.buttonRemoveFromFavorites.Location = new System.Drawing.Point(146, 6);
            this.buttonRemoveFromFavorites.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonRemoveFromFavorites.Name = "buttonRemoveFromFavorites";
            this.buttonRemoveFromFavorites.Size = new System.Drawing.Size(30, 28);
            this.buttonRemoveFromFavorites.TabIndex = 3;
            this.buttonRemoveFromFavorites.Text = null;
            this.buttonRemoveFromFavorites.WithArrow = false;
            this.buttonRemoveFromFavorites.Click += new System.EventHandler(this.onButtonRemoveTemplateFromFavorites_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Badge = -1;
            this.buttonDelete.BadgeImage = null;
            this.buttonDelete.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonDelete.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonDelete.DisabledBadgeImage = null;
            this.buttonDelete.DisabledImage = null;
            this.buttonDelete.DisabledImageSprite = null;
            this.buttonDelete.DisableTableStyle = false;
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageSprite = null;
            this.buttonDelete.Location = new System.Drawing.Point(116, 6);
            this.buttonDelete.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonDelete.Size = new System.Drawing.Size(30, 28);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = null;
            this.buttonDelete.WithArrow = false;
            this.buttonDelete.Click += new System.EventHandler(this.onButtonDeleteTemplate_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Badge = -1;
            this.buttonEdit.BadgeImage = null;
            this.buttonEdit.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonEdit.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquare;
            this.buttonEdit.DisabledBadgeImage = null;
            this.buttonEdit.DisabledImage = null;
            this.buttonEdit.DisabledImageSprite = null;
            this.buttonEdit.DisableTableStyle = false;
            this.buttonEdit.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonEdit.Image = global::ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_96;
            this.buttonEdit.ImageSprite = null;
            this.buttonEdit.Location = new System.Drawing.Point(86, 6);
            this.buttonEdit.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonEdit.Size = new System.Drawing.Size(30, 28);
            this.buttonEdit.TabIndex = 1;
            this.buttonEdit.Text = null;
            this.buttonEdit.WithArrow = false;
            this.buttonEdit.Click += new System.EventHandler(this.onButtonEditTemplate_Click);
            // 
            // lineSeparator1
            // 
            this.lineSeparator1.Dock = System.Windows.Forms.DockStyle.Left;
            this.lineSeparator1.Location = new System.Drawing.Point(74, 6);
            this.lineSeparator1.Name = "lineSeparator1";
            this.lineSeparator1.Size = new System.Drawing.Size(12, 28);
            this.lineSeparator1.TabIndex = 9;
            this.lineSeparator1.TabStop = false;
            this.lineSeparator1.UseDefaultStyle = true;
            // 
            // buttonPaste
            // 
            this.buttonPaste.Badge = -1;
            this.buttonPaste.BadgeImage = null;
            this.buttonPaste.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonPaste.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatPopup;
            this.buttonPaste.DisabledBadgeImage = null;
            this.buttonPaste.DisabledImage = null;
            this.buttonPaste.DisabledImageSprite = null;
            this.buttonPaste.DisableTableStyle = false;
            this.buttonPaste.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPaste.ForeColor = System.Drawing.Color.White;
            this.buttonPaste.Image = null;
            this.buttonPaste.ImageSprite = null;
            this.buttonPaste.Location = new System.Drawing.Point(6, 6);
            this.buttonPaste.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.buttonPaste.Size = new System.Drawing.Size(68, 28);
            this.buttonPaste.TabIndex = 0;
            this.buttonPaste.Text = "Paste";
            this.buttonPaste.UseVisualStyleBackColor = false;
            this.buttonPaste.WithArrow = false;
            this.buttonPaste.VisibleChanged += new System.EventHandler(this.onButtonPaste_VisibleChanged);
            this.buttonPaste.Click += new System.EventHandler(this.onTree_DoubleClick);
            // 
            // panelInlineEditorToolBar
            // 
            this.panelInlineEditorToolBar.BackColor = System.Drawing.Color.White;
            this.panelInlineEditorToolBar.Controls.Add(this.buttonCancel);
            this.panelInlineEditorToolBar.Controls.Add(this.buttonSave);
            this.panelInlineEditorToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelInlineEditorToolBar.Location = new System.Drawing.Point(6, 205);
            this.panelInlineEditorToolBar.Name = "panelInlineEditorToolBar";
            this.panelInlineEditorToolBar.Padding = new System.Windows.Forms.Padding(6, 6, 0, 6);
            this.panelInlineEditorToolBar.Size = new System.Drawing.Size(539, 40);
            this.panelInlineEditorToolBar.TabIndex = 2;
            this.panelInlineEditorToolBar.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatSquareNoTopBorder;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(74, 6);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.buttonCancel.Size = new System.Drawing.Size(62, 28);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Badge = -1;
            this.buttonSave.BadgeImage = null;
            this.buttonSave.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSave.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.FlatPopup;
            this.buttonSave.DisabledBadgeImage = null;
            this.buttonSave.DisabledImage = null;
            this.buttonSave.DisabledImageSprite = null;
            this.buttonSave.DisableTableStyle = false;
            this.buttonSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonSave.ForeColor = System.Drawing.Color.White;
            this.buttonSave.Image = null;
            this.buttonSave.ImageSprite = null;
            this.buttonSave.Location = new System.Drawing.Point(6, 6);
            this.buttonSave.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.buttonSave.Size = new System.Drawing.Size(68, 28);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Save";
            this.buttonSave.WithArrow = false;
            this.buttonSave.Click += new System.EventHandler(this.onButtonSave_Click);
            // 
            // contextMenuNew
            // 
            this.contextMenuNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextItemNewTemplate1,
            this.contextItemNewFolder1,
            this.contextSeparatorShared,
            this.contextItemAddSharedTemplates1});
            this.contextMenuNew.Name = "contextNew";
            this.contextMenuNew.ShowItemToolTips = false;
            this.contextMenuNew.Size = new System.Drawing.Size(188, 97);
            this.contextMenuNew.UseDefaultStyle = true;
            this.contextMenuNew.Opening += new System.ComponentModel.CancelEventHandler(this.onContextNew_Opening);
            // 
            // contextItemNewTemplate1
            // 
            this.contextItemNewTemplate1.ImageSprite = null;
            this.contextItemNewTemplate1.Name = "contextItemNewTemplate1";
            this.contextItemNewTemplate1.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemNewTemplate1.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.contextItemNewTemplate1.Size = new System.Drawing.Size(187, 30);
            this.contextItemNewTemplate1.Text = "New template";
            this.contextItemNewTemplate1.UseDefaultStyle = true;
            this.contextItemNewTemplate1.Click += new System.EventHandler(this.onButtonNewTemplate_Click);
            // 
            // contextItemNewFolder1
            // 
            this.contextItemNewFolder1.ImageSprite = null;
            this.contextItemNewFolder1.Name = "contextItemNewFolder1";
            this.contextItemNewFolder1.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemNewFolder1.Size = new System.Drawing.Size(187, 30);
            this.contextItemNewFolder1.Text = "New folder";
            this.contextItemNewFolder1.UseDefaultStyle = true;
            this.contextItemNewFolder1.Click += new System.EventHandler(this.onButtonNewFolder_Click);
            // 
            // contextSeparatorShared
            // 
            this.contextSeparatorShared.Name = "contextSeparatorShared";
            this.contextSeparatorShared.Padding = new System.Windows.Forms.Padding(0);
            this.contextSeparatorShared.Size = new System.Drawing.Size(187, 3);
            this.contextSeparatorShared.UseDefaultStyle = true;
            // 
            // contextItemAddSharedTemplates1
            // 
            this.contextItemAddSharedTemplates1.ImageSprite = null;
            this.contextItemAddSharedTemplates1.Name = "contextItemAddSharedTemplates1";
            this.contextItemAddSharedTemplates1.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemAddSharedTemplates1.Size = new System.Drawing.Size(187, 30);
            this.contextItemAddSharedTemplates1.Text = "add shared templates";
            this.contextItemAddSharedTemplates1.UseDefaultStyle = true;
            this.contextItemAddSharedTemplates1.Click += new System.EventHandler(this.onButtonAddSharedTemplates_Click);
            // 
            // timerPreviewPane
            // 
            this.timerPreviewPane.Tick += new System.EventHandler(this.onTimerPreviewPane_Tick);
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
            // contextSeparator2
            // 
            this.contextSeparator2.Name = "contextSeparator2";
            this.contextSeparator2.Padding = new System.Windows.Forms.Padding(0);
            this.contextSeparator2.Size = new System.Drawing.Size(213, 3);
            this.contextSeparator2.UseDefaultStyle = true;
            // 
            // contextAddSharedTemplates
            // 
            this.contextAddSharedTemplates.ImageSprite = null;
            this.contextAddSharedTemplates.Name = "contextAddSharedTemplates";
            this.contextAddSharedTemplates.Padding = new System.Windows.Forms.Padding(0);
            this.contextAddSharedTemplates.Size = new System.Drawing.Size(213, 30);
            this.contextAddSharedTemplates.Text = "shared templates";
            this.contextAddSharedTemplates.UseDefaultStyle = true;
            this.contextAddSharedTemplates.Click += new System.EventHandler(this.onButtonAddSharedTemplates_Click);
            // 
            // contextMenuFavorites
            // 
            this.contextMenuFavorites.Name = "contextMenuStrip1";
            this.contextMenuFavorites.ShowImageMargin = false;
            this.contextMenuFavorites.ShowItemToolTips = false;
            this.contextMenuFavorites.Size = new System.Drawing.Size(36, 4);
            this.contextMenuFavorites.UseDefaultStyle = true;
            // 
            // contextItemAddToFavorites
            // 
            this.contextItemAddToFavorites.ImageSprite = null;
            this.contextItemAddToFavorites.Name = "contextItemAddToFavorites";
            this.contextItemAddToFavorites.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemAddToFavorites.Size = new System.Drawing.Size(213, 30);
            this.contextItemAddToFavorites.Text = "Add to Favorites";
            this.contextItemAddToFavorites.UseDefaultStyle = true;
            this.contextItemAddToFavorites.Click += new System.EventHandler(this.onButtonAddToFavorites_Click);
            // 
            // contextItemCopyToClipboard
            // 
            this.contextItemCopyToClipboard.ImageSprite = null;
            this.contextItemCopyToClipboard.Name = "contextItemCopyToClipboard";
            this.contextItemCopyToClipboard.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemCopyToClipboard.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.contextItemCopyToClipboard.Size = new System.Drawing.Size(213, 30);
            this.contextItemCopyToClipboard.Text = "Copy to Clipboard";
            this.contextItemCopyToClipboard.UseDefaultStyle = true;
            this.contextItemCopyToClipboard.Click += new System.EventHandler(this.onButtonCopyToClipboard_Click);
            // 
            // contextItemPaste
            // 
            this.contextItemPaste.ImageSprite = null;
            this.contextItemPaste.Name = "contextItemPaste";
            this.contextItemPaste.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemPaste.Size = new System.Drawing.Size(213, 30);
            this.contextItemPaste.Text = "Paste";
            this.contextItemPaste.UseDefaultStyle = true;
            this.contextItemPaste.Click += new System.EventHandler(this.onButtonPaste_Click);
            // 
            // contextItemNewTemplate
            // 
            this.contextItemNewTemplate.ImageSprite = null;
            this.contextItemNewTemplate.Name = "contextItemNewTemplate";
            this.contextItemNewTemplate.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemNewTemplate.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.contextItemNewTemplate.Size = new System.Drawing.Size(213, 30);
            this.contextItemNewTemplate.Text = "New template";
            this.contextItemNewTemplate.UseDefaultStyle = true;
            this.contextItemNewTemplate.Click += new System.EventHandler(this.onButtonNewTemplate_Click);
            // 
            // contextItemNewFolder
            // 
            this.contextItemNewFolder.ImageSprite = null;
            this.contextItemNewFolder.Name = "contextItemNewFolder";
            this.contextItemNewFolder.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemNewFolder.Size = new System.Drawing.Size(213, 30);
            this.contextItemNewFolder.Text = "New folder";
            this.contextItemNewFolder.UseDefaultStyle = true;
            this.contextItemNewFolder.Click += new System.EventHandler(this.onButtonNewFolder_Click);
            // 
            // contextItemRemoveFromFavorites
            // 
            this.contextItemRemoveFromFavorites.ImageSprite = null;
            this.contextItemRemoveFromFavorites.Name = "contextItemRemoveFromFavorites";
            this.contextItemRemoveFromFavorites.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemRemoveFromFavorites.Size = new System.Drawing.Size(213, 30);
            this.contextItemRemoveFromFavorites.Text = "Remove from Favorites";
            this.contextItemRemoveFromFavorites.UseDefaultStyle = true;
            this.contextItemRemoveFromFavorites.Click += new System.EventHandler(this.onButtonRemoveFromFavorites_Click);
            // 
            // contextItemExport
            // 
            this.contextItemExport.ImageSprite = null;
            this.contextItemExport.Name = "contextItemExport";
            this.contextItemExport.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemExport.Size = new System.Drawing.Size(213, 30);
            this.contextItemExport.Text = "Export";
            this.contextItemExport.UseDefaultStyle = true;
            this.contextItemExport.Click += new System.EventHandler(this.onButtonExport_Click);
            // 
            // contextItemImport
            // 
            this.contextItemImport.ImageSprite = null;
            this.contextItemImport.Name = "contextItemImport";
            this.contextItemImport.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemImport.Size = new System.Drawing.Size(213, 30);
            this.contextItemImport.Text = "Import";
            this.contextItemImport.UseDefaultStyle = true;
            this.contextItemImport.Click += new System.EventHandler(this.onButtonImport_Click);
            // 
            // contextItemEdit
            // 
            this.contextItemEdit.ImageSprite = null;
            this.contextItemEdit.Name = "contextItemEdit";
            this.contextItemEdit.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemEdit.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.contextItemEdit.Size = new System.Drawing.Size(213, 30);
            this.contextItemEdit.Text = "Edit";
            this.contextItemEdit.UseDefaultStyle = true;
            this.contextItemEdit.Click += new System.EventHandler(this.onButtonEdit_Click);
            // 
            // contextITemDelete
            // 
            this.contextITemDelete.ImageSprite = null;
            this.contextITemDelete.Name = "contextITemDelete";
            this.contextITemDelete.Padding = new System.Windows.Forms.Padding(0);
            this.contextITemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.contextITemDelete.Size = new System.Drawing.Size(213, 30);
            this.contextITemDelete.Text = "Delete";
            this.contextITemDelete.UseDefaultStyle = true;
            this.contextITemDelete.Click += new System.EventHandler(this.onButtonDelete_Click);
            // 
            // contextItemGoToOriginal
            // 
            this.contextItemGoToOriginal.ImageSprite = null;
            this.contextItemGoToOriginal.Name = "contextItemGoToOriginal";
            this.contextItemGoToOriginal.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemGoToOriginal.Size = new System.Drawing.Size(213, 30);
            this.contextItemGoToOriginal.Text = "Go to original";
            this.contextItemGoToOriginal.UseDefaultStyle = true;
            this.contextItemGoToOriginal.Click += new System.EventHandler(this.onButtonGoToOriginal_Click);
            // 
            // contextMenuTemplates
            // 
            this.contextMenuTemplates.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextItemCollapseExpand,
            this.contextItemPaste,
            this.contextItemNewTemplate,
            this.contextItemNewFolder,
            this.contextSeparator1,
            this.contextItemAddToFavorites,
            this.contextItemRemoveFromFavorites,
            this.contextItemExport,
            this.contextItemExportAll,
            this.contextItemImport,
            this.contextSeparator4,
            this.contextItemEdit,
            this.contextItemRename,
            this.contextITemDelete,
            this.contextItemGoToOriginal,
            this.contextItemCopyToClipboard,
            this.contextSeparator2,
            this.contextAddSharedTemplates});
            this.contextMenuTemplates.Name = "contextTemplates";
            this.contextMenuTemplates.ShowItemToolTips = false;
            this.contextMenuTemplates.Size = new System.Drawing.Size(214, 463);
            this.contextMenuTemplates.UseDefaultStyle = true;
            this.contextMenuTemplates.Opening += new System.ComponentModel.CancelEventHandler(this.onContextMenuTemplates_Opening);
            // 
            // contextItemCollapseExpand
            // 
            this.contextItemCollapseExpand.ImageSprite = null;
            this.contextItemCollapseExpand.Name = "contextItemCollapseExpand";
            this.contextItemCollapseExpand.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemCollapseExpand.Size = new System.Drawing.Size(213, 30);
            this.contextItemCollapseExpand.Text = "Collapse";
            this.contextItemCollapseExpand.UseDefaultStyle = true;
            this.contextItemCollapseExpand.Click += new System.EventHandler(this.onButtonCollapseExpand_Click);
            // 
            // contextSeparator1
            // 
            this.contextSeparator1.Name = "contextSeparator1";
            this.contextSeparator1.Padding = new System.Windows.Forms.Padding(0);
            this.contextSeparator1.Size = new System.Drawing.Size(213, 3);
            this.contextSeparator1.UseDefaultStyle = true;
            // 
            // contextItemExportAll
            // 
            this.contextItemExportAll.ImageSprite = null;
            this.contextItemExportAll.Name = "contextItemExportAll";
            this.contextItemExportAll.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemExportAll.Size = new System.Drawing.Size(213, 30);
            this.contextItemExportAll.Text = "Export all";
            this.contextItemExportAll.UseDefaultStyle = true;
            this.contextItemExportAll.Click += new System.EventHandler(this.onButtonExportAll_Click);
            // 
            // contextSeparator4
            // 
            this.contextSeparator4.Name = "contextSeparator4";
            this.contextSeparator4.Padding = new System.Windows.Forms.Padding(0);
            this.contextSeparator4.Size = new System.Drawing.Size(213, 3);
            this.contextSeparator4.UseDefaultStyle = true;
            // 
            // contextItemRename
            // 
            this.contextItemRename.ImageSprite = null;
            this.contextItemRename.Name = "contextItemRename";
            this.contextItemRename.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.contextItemRename.Size = new System.Drawing.Size(213, 30);
            this.contextItemRename.Text = "Rename";
            this.contextItemRename.UseDefaultStyle = true;
            this.contextItemRename.Click += new System.EventHandler(this.onButtonRename_Click);
            // 
            // contextAbout
            // 
            this.contextAbout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextItem1,
            this.contextSeparator11,
            this.contextItemOptions,
            this.contextSeparator3,
            this.contextItemHelp,
            this.contextItemSupport,
            this.contextItemAbout});
            this.contextAbout.Name = "contextAbout";
            this.contextAbout.ShowItemToolTips = false;
            this.contextAbout.Size = new System.Drawing.Size(145, 160);
            this.contextAbout.UseDefaultStyle = true;
            // 
            // contextItem1
            // 
            this.contextItem1.ImageSprite = null;
            this.contextItem1.Name = "contextItem1";
            this.contextItem1.Padding = new System.Windows.Forms.Padding(0);
            this.contextItem1.Size = new System.Drawing.Size(144, 30);
            this.contextItem1.Text = "Ixnenex.com";
            this.contextItem1.UseDefaultStyle = true;
            this.contextItem1.Click += new System.EventHandler(this.onButtonLogo_Click);
            // 
            // contextSeparator11
            // 
            this.contextSeparator11.Name = "contextSeparator11";
            this.contextSeparator11.Padding = new System.Windows.Forms.Padding(0);
            this.contextSeparator11.Size = new System.Drawing.Size(144, 3);
            this.contextSeparator11.UseDefaultStyle = true;
            // 
            // contextItemOptions
            // 
            this.contextItemOptions.ImageSprite = null;
            this.contextItemOptions.Name = "contextItemOptions";
            this.contextItemOptions.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemOptions.Size = new System.Drawing.Size(144, 30);
            this.contextItemOptions.Text = "Options";
            this.contextItemOptions.UseDefaultStyle = true;
            this.contextItemOptions.Click += new System.EventHandler(this.onButtonOptions_Click);
            // 
            // contextSeparator3
            // 
            this.contextSeparator3.Name = "contextSeparator3";
            this.contextSeparator3.Padding = new System.Windows.Forms.Padding(0);
            this.contextSeparator3.Size = new System.Drawing.Size(144, 3);
            this.contextSeparator3.UseDefaultStyle = true;
            // 
            // contextItemHelp
            // 
            this.contextItemHelp.ImageSprite = null;
            this.contextItemHelp.Name = "contextItemHelp";
            this.contextItemHelp.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemHelp.Size = new System.Drawing.Size(144, 30);
            this.contextItemHelp.Text = "Help";
            this.contextItemHelp.UseDefaultStyle = true;
            this.contextItemHelp.Click += new System.EventHandler(this.onButtonHelp_Click);
            // 
            // contextItemSupport
            // 
            this.contextItemSupport.ImageSprite = null;
            this.contextItemSupport.Name = "contextItemSupport";
            this.contextItemSupport.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemSupport.Size = new System.Drawing.Size(144, 30);
            this.contextItemSupport.Text = "Support";
            this.contextItemSupport.UseDefaultStyle = true;
            this.contextItemSupport.Click += new System.EventHandler(this.onButtonSupport_Click);
            // 
            // contextItemAbout
            // 
            this.contextItemAbout.ImageSprite = null;
            this.contextItemAbout.Name = "contextItemAbout";
            this.contextItemAbout.Padding = new System.Windows.Forms.Padding(0);
            this.contextItemAbout.Size = new System.Drawing.Size(144, 30);
            this.contextItemAbout.Text = "About";
            this.contextItemAbout.UseDefaultStyle = true;
            this.contextItemAbout.Click += new System.EventHandler(this.onButtonAbout_Click);
            // 
            // ucMainFormNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelRoot);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "ucMainFormNew";
            this.Size = new System.Drawing.Size(545, 532);
            this.Load += new System.EventHandler(this.on_Load);
            this.panelRoot.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTabs.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.mainTabControl.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelPreview.ResumeLayout(false);
            this.panelPreview.PerformLayout();
            this.panelToolBar.ResumeLayout(false);
            this.panelInlineEditorToolBar.ResumeLayout(false);
            this.contextMenuNew.ResumeLayout(false);
            this.contextMenuTemplates.ResumeLayout(false);
            this.contextAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
