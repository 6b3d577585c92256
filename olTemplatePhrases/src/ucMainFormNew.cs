/*
 * Hosts the template-phrase pane: three tab trees (templates, favorites, recent) docked in one
 * panel, a rich-edit preview, a toolbar and several context menus. The constructor runs the whole
 * startup in order: it builds the designer controls and styles the tabs, creates the shared-bases
 * list, shows only the templates tab and loads all data, then applies DPI, images and localized
 * text. LoadSQLData moves any legacy XML files into SQL storage once and then loads each tree from
 * SQL, merging recent items from connected shared bases. DPI and licence-related state flow from
 * properties into menus, the splitter, the preview zoom and the activate button. Dispose releases
 * the Outlook inspector and saves the active tab index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;
using System.Linq;
using System.Drawing;
using System.IO;

using Outlook = Microsoft.Office.Interop.Outlook;
using ObroVik.MSO;
using AdxControls = ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.Templates.CustomControls;
using System.Runtime.InteropServices;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;
using System.Threading;
using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases
{
    /// <summary>
    /// Main form for the application
    /// </summary>
    /// 
    [ComVisible(false)]
    internal partial class ucMainFormNew : UserControl
    {
        /// <summary>
        /// Null until InitRichEdit creates it and adds it to panelPreview; setDPI checks for null
        /// before setting its zoom.
        /// </summary>
        internal DevExpress.XtraRichEdit.RichEditControl richEditPreview;
        /// <summary>
        /// Created in the constructor as a hidden RichEditControl parented to this control,
        /// separate from the preview.
        /// </summary>
        internal DevExpress.XtraRichEdit.RichEditControl RichEditDoPaste;

        /// <summary>
        /// Set to true only at the end of InitRichEdit's try block, so it stays false if any setup
        /// step there throws.
        /// </summary>
        internal bool IsInitRichEdit = false;
        private bool showFavFolders = false;

        /// <summary>
        /// Guards SaveSettings in Dispose so the settings are written once, even if Dispose runs
        /// more than once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Each collection is tied to its file-name constant; LoadSQLData fills templates,
        /// favorites and recent and builds their tab trees from them.
        /// </summary>
        internal Templates templates = new Templates(Consts.TemplatesFileName);
        internal Templates favorites = new Templates(Consts.FavoritesFileName);
        internal Templates recent = new Templates(Consts.RecentFileName);
        internal Templates recycle = new Templates(Consts.RecycleFileName);


        private int btnTreePasteWidth = 24;

        /// <summary>
        /// -1 is a sentinel meaning no DPI was set; the DPI getter then returns the system DPI from
        /// DPIUtils.
        /// </summary>
        private int dpi = -1;
        private float dpiFactor = 1.0f;
        /// <summary>
        /// Starts at -1, which the TrialDays setter and ShowActivateButton treat like an expired
        /// trial: red key, no badge.
        /// </summary>
        private int trialDays = -1;
        /// <summary>
        /// The licence state: 16 limits the pane (no preview, paste or copy; no new, edit, rename
        /// or delete), 0 allows everything.
        /// </summary>
        internal int IsReadFile = 0;
        /// <summary>
        /// The two-argument constructor writes this field directly; only the IsStandalone setter
        /// also updates paste buttons and the toolbar.
        /// </summary>
        private bool isStandalone;
        /// <summary>
        /// Released through Marshal.ReleaseComObject in Dispose.
        /// </summary>
        internal Outlook._Inspector _inspector;

        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public ucMainFormNew()
        {
            // note that InitializeComponent should be called first
            // because main (splitter) controls are created in this method
            InitializeComponent();

            // InitializeComponent must run first because mainTabControl is styled here.
            initTabControl();


            // Must exist before LoadSQLData, which calls ConnectedBases.ClearAll and reads
            // ConnectedBases.Count without checking for null in some branches.
            ConnectedBases = new SharedTemplatesList(this);

            // Reading TabTemplates creates and docks the panel on first access. Favorites and
            // recent are created here too but hidden, so only the templates tree shows at start.
            TabTemplates.Visible = true;

            TabFavorites.Visible = false;
            TabRecent.Visible = false;
            TabTemplates.ActivateTree();

            // Runs synchronously inside the constructor. In design mode it returns before touching
            // any files.
            LoadSQLData();

            RichEditDoPaste = new RichEditControl();
            RichEditDoPaste.Visible = false;
            RichEditDoPaste.Parent = this;

            // Calls setDPI, which needs the context menus and splitter that InitializeComponent
            // created.
            InitControls();

            // apply language
            applyLanguage();

            // Hidden by default; the two-argument constructor shows it again.
            panelToolBar.Visible = false;
            ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, false);
        }


        /// <summary>
        /// Chains to the parameterless constructor, so all data is already loaded before the
        /// inspector and standalone flag are stored. The flag is written to the field, so the paste
        /// buttons keep the state they had.
        /// </summary>
        public ucMainFormNew(bool isStandalone, Outlook._Inspector inspector) : this()
        {
            _inspector = inspector;
            this.isStandalone = isStandalone;
            panelToolBar.Visible = true;
            AddinManager.Logger.AddMessage("ucMainForm() constructor ok");
        }



        /// <summary>
        /// Fixed-width tabs with 40-pixel headers. Normal, hover and pressed headers share one
        /// font; hover and pressed use a blue foreground, and pressed adds a 1-pixel blue border.
        /// </summary>
        private void initTabControl()
        {
            mainTabControl.TabType = AdxControls.TabType.Fixed;
            mainTabControl.Style.Normal.BackColor = Color.White;
            mainTabControl.HeaderStyle.DefaultHeight = 40;
            mainTabControl.HeaderStyle.TextPaddings = ObroVik.AddIns.Styles.StyleSet.Instance.TabHeader.TextPaddings;
            mainTabControl.HeaderStyle.Borders.BottomBorderPressed = true;

            // One Font instance is shared by all three header states.
            Font commonFont = new Font("Segoe UI", 13f);

            mainTabControl.HeaderStyle.Normal.Font = commonFont;
            mainTabControl.HeaderStyle.Normal.BackColor = Color.White;
            mainTabControl.HeaderStyle.Normal.ForeColor = Color.FromArgb(38, 38, 38);
            mainTabControl.HeaderStyle.Normal.FocusColor = Color.Black;

            mainTabControl.HeaderStyle.Hover.Font = commonFont;
            mainTabControl.HeaderStyle.Hover.BackColor = Color.White;
            mainTabControl.HeaderStyle.Hover.ForeColor = Color.FromArgb(33, 150, 243);
            mainTabControl.HeaderStyle.Hover.FocusColor = Color.Black;

            mainTabControl.HeaderStyle.Pressed.Font = commonFont;
            mainTabControl.HeaderStyle.Pressed.BackColor = Color.White;
            mainTabControl.HeaderStyle.Pressed.ForeColor = Color.FromArgb(33, 150, 243);
            mainTabControl.HeaderStyle.Pressed.FocusColor = Color.Black;
            mainTabControl.HeaderStyle.Pressed.BorderWidth = 1;
            mainTabControl.HeaderStyle.Pressed.BorderColor = Color.FromArgb(33, 150, 243);
        }


        /// <summary>
        /// Hidden from the property grid and never serialized by the designer.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public int DPI
        {
            get
            {
                // While no DPI is set, the system value from DPIUtils is converted to int on each
                // read, so later changes to the system value show through.
                if (dpi == -1)
                    return Convert.ToInt32(ObroVik.AddIns.Common.DPIUtils.DPI);
                else
                    return dpi;
            }
            set
            {
                // Setting the same value again skips setDPI and the repaint.
                if (dpi == value)
                    return;
                dpi = value;
                setDPI();
                Invalidate();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return dpiFactor;
            }
            set
            {
                // Only stores the value; ShowActivateButton passes it to the activate button.
                if (dpiFactor == value)
                    return;
                dpiFactor = value;
            }
        }

        internal bool IsStandalone
        {
            get
            {
                return isStandalone;
            }
            set
            {
                // Standalone mode turns off the paste button on all three tabs, and the toolbar
                // and context menu are re-evaluated asynchronously for the focused node.
                isStandalone = value;
                DoEnableTreeTemplatesToolbarAndContextMenuAsync(getFocusedNode());
                TabTemplates.EnablePasteButton = !isStandalone;
                TabFavorites.EnablePasteButton = !isStandalone;
                TabRecent.EnablePasteButton = !isStandalone;
            }
        }

        internal int TrialDays
        {
            get
            {
                return trialDays;
            }
            set
            {
                trialDays = value;
                // The value is stored even when the button does not exist yet; only the visual
                // update is skipped.
                if (buttonActivate == null)
                    return;
                // For example, 5 shows the normal key with a badge of 5, while 0 or the default -1
                // shows the red key with badge -1, which hides the count.
                if (trialDays > 0)
                {
                    buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.Key;
                    buttonActivate.Badge = trialDays;
                }
                else
                {
                    buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.KeyRed;
                    buttonActivate.Badge = -1;
                }
            }
        }

        internal bool EditorMode
        {
            get
            {
                // Tab indexes 0, 1 and 2 map to templates, favorites and recent; any other index
                // reports false.
                switch (mainTabControl.ActiveTabIndex)
                {
                    case 0:
                        return TabTemplates.EditorMode;
                    case 1:
                        return TabFavorites.EditorMode;
                    case 2:
                        return TabRecent.EditorMode;
                    default:
                        return false;
                }
            }
        }


        internal bool insertTemplateMode = false;

        internal SharedTemplatesList ConnectedBases;

        internal bool _SharedTemplates
        {
            get
            {
                // True only when the list exists and holds at least one base. Together with
                // _FlagPrimary, it decides whether LoadSQLData clears collections and imports XML
                // again.
                return ConnectedBases != null && ConnectedBases.Count > 0;
            }
        }
        /// <summary>
        /// True until the first LoadSQLData finishes, which makes that first load clear the
        /// collections and import any XML files.
        /// </summary>
        internal bool _FlagPrimary = true;

        private bool isContentChanged = false;

        private ucTemplates panelTemplates = null;

        public ucTemplates TabTemplates {
            get {
                // Any read of TabTemplates creates the panel, including reads that only query a
                // property. It is parented to panelDock, fills it and starts at the panel's client
                // size.
                if (panelTemplates == null)
                {
                    panelTemplates = new ucTemplates(this);
                    panelTemplates.Parent = panelDock;
                    panelTemplates.Dock = DockStyle.Fill;
                    panelTemplates.Size = panelDock.ClientSize;
                }
                return panelTemplates;
            }
        }

        private ucFavorites panelFavorites = null;

        /// <summary>
        /// Created lazily on first access, the same way as TabTemplates.
        /// </summary>
        public ucFavorites TabFavorites
        {
            get
            {
                if (panelFavorites == null)
                {
                    panelFavorites = new ucFavorites(this);
                    panelFavorites.Parent = panelDock;
                    panelFavorites.Dock = DockStyle.Fill;
                    panelFavorites.Size = panelDock.ClientSize;
                }
                return panelFavorites;
            }
        }

        private ucRecent panelRecent = null;

        /// <summary>
        /// Created lazily on first access, the same way as TabTemplates.
        /// </summary>
        public ucRecent TabRecent
        {
            get
            {
                if (panelRecent == null)
                {
                    panelRecent = new ucRecent(this);
                    panelRecent.Parent = panelDock;
                    panelRecent.Dock = DockStyle.Fill;
                    panelRecent.Size = panelDock.ClientSize;
                }
                return panelRecent;
            }
        }

        private int searchScope = 0;
        internal int SearchScope
        {
            get
            {
                return searchScope;
            }
            // Changing the scope reruns the search with the current search text, then refreshes
            // the toolbar and context menu synchronously for the focused node.
            set
            {
                searchScope = value;
                DoSearch(panelSearch.TextToSearch);
                DoEnableTreeTemplatesToolbarAndContextMenu(getFocusedNode());
            }
        }
        /// <summary>
        /// onPreviewGotFocus fills this with the preview's HTML and resets contentChanged when the
        /// preview gains focus.
        /// </summary>
        private string originalTemplate = "";
        private bool contentChanged = false;
        private bool isNewTemplate;

        /// <summary>
        /// Disposed in Dispose only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AdxControls.Panel panelRoot;
        private CustomSplitter splitter;
        private AdxControls.Panel panelTop;
        private AdxControls.Panel panelBottom;
        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.SaveFileDialog saveFile;

        private AdxControls.SimpleContainerControl panelToolBar;
        private AdxControls.Button buttonEdit;
        private AdxControls.Button buttonDelete;
        private AdxControls.Button buttonAddToFavorites;
        internal AdxControls.Button buttonPaste;
        internal System.Windows.Forms.Timer timerPreviewPane;

        private AdxControls.Panel panelDock;

        private AdxControls.Panel panelPreview;
        private AdxControls.Button buttonRemoveFromFavorites;

        private AdxControls.ContextMenu contextMenuFavorites;
        private AdxControls.ContextMenuItem contextAddSharedTemplates;
        internal AdxControls.ContextMenuItem contextItemCopyToClipboard;
        internal AdxControls.ContextMenuItem contextItemPaste;
        internal AdxControls.ContextMenuItem contextItemNewTemplate;
        internal AdxControls.ContextMenuItem contextItemNewFolder;
        internal AdxControls.ContextMenuItem contextItemAddToFavorites;
        internal AdxControls.ContextMenuItem contextItemRemoveFromFavorites;
        internal AdxControls.ContextMenuItem contextItemExport;
        internal AdxControls.ContextMenuItem contextItemImport;
        internal AdxControls.ContextMenuItem contextItemEdit;
        internal AdxControls.ContextMenuItem contextITemDelete;
        internal AdxControls.ContextMenuItem contextItemGoToOriginal;

        internal AdxControls.ContextMenu contextMenuTemplates;
        private AdxControls.ContextMenuSeparator contextSeparator2;
        private AdxControls.ContextMenuSeparator contextSeparator3;

        private AdxControls.ContextMenu contextAbout;
        private AdxControls.ContextMenuItem contextItemOptions;
        private AdxControls.ContextMenuItem contextItemHelp;
        private AdxControls.ContextMenuItem contextItemSupport;
        private AdxControls.ContextMenuItem contextItemAbout;

        private AdxControls.Label labelNoPreview;
        private AdxControls.ContextMenuItem contextItemRename;
        private AdxControls.Panel panelTabs;
        private AdxControls.Button buttonActivate;
        private AdxControls.Button buttonOptionsPopup;
        private AdxControls.SimpleContainerControl panelInlineEditorToolBar;
        internal AdxControls.Button buttonCancel;
        internal AdxControls.Button buttonSave;
        private AdxControls.Panel panel2;
        private ucSearchPanel panelSearch;
        private AdxControls.Panel panel1;
        internal AdxControls.TabControl mainTabControl;
        private AdxControls.Button buttonNew;
        private AdxControls.LineSeparator lineSeparator1;
        private AdxControls.ContextMenuItem contextItemExportAll;
        private AdxControls.ContextMenuSeparator contextSeparator1;
        private AdxControls.ContextMenuSeparator contextSeparator4;
        private AdxControls.ContextMenu contextMenuNew;
        private AdxControls.ContextMenuItem contextItemNewTemplate1;
        private AdxControls.ContextMenuItem contextItemNewFolder1;
        private AdxControls.ContextMenuSeparator contextSeparatorShared;
        private AdxControls.ContextMenuItem contextItemAddSharedTemplates1;
        private AdxControls.ContextMenuItem contextItem1;
        private AdxControls.ContextMenuSeparator contextSeparator11;
        private AdxControls.ContextMenuItem contextItemCollapseExpand;
        private AdxControls.TabPage customTab1;
        private AdxControls.TabPage customTab2;
        private AdxControls.TabPage customTab3;

        /// <summary>
        /// Sends the current DPI to the context menus, the splitter minimum and the preview zoom.
        /// It also sets DevExpress default tooltip, appearance and menu fonts, which are static and
        /// so affect every DevExpress control in the process.
        /// </summary>
        private void setDPI()
        {
            contextAbout.DPI = DPI;
            contextAddSharedTemplates.DPI = DPI;
            contextMenuTemplates.DPI = DPI;
            contextMenuFavorites.DPI = DPI;
            // The minimum is derived from a base of 46 at the current DPI.
            splitter.MinSize = ObroVik.AddIns.Common.DPIUtils.GetDPISize(46, DPI);
            // Skipped while the preview has not been created, for example when InitControls calls
            // setDPI before the preview is set up.
            if (richEditPreview != null)
            {
                // Zoom is this control's DPI relative to the system DPI, rounded to two decimals.
                // For example, DPI 120 against a system 96 gives 1.25; with no DPI set, the ratio
                // is 1.
                float zoomFactor = (float)Math.Round(DPI / ObroVik.AddIns.Common.DPIUtils.DPI, 2);
                richEditPreview.ActiveView.ZoomFactor = zoomFactor;
            }
            DevExpress.Utils.ToolTipController.DefaultController.Appearance.Font = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultFont, DPI);
            DevExpress.Utils.ToolTipController.DefaultController.AppearanceTitle.Font = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultBoldFont, DPI);
            DevExpress.Utils.AppearanceObject.DefaultFont = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultFont, DPI);
            DevExpress.Utils.AppearanceObject.DefaultMenuFont = ObroVik.AddIns.Styles.CachedFonts.GetFont(ObroVik.AddIns.Common.OL.adxSkinOL.DefaultFont, DPI);
        }

        /// <summary>
        /// Uses TabPages 0 to 2 directly, so the tab control must already hold three pages.
        /// </summary>
        private void applyLanguage()
        {

            // apply language strings to controls
            mainTabControl.TabPages[0].Text = Localization.ui.tabTemplatesText;
            mainTabControl.TabPages[1].Text = Localization.ui.tabFavoritesText;
            mainTabControl.TabPages[2].Text = Localization.ui.tabRecentText;

            // paste toolbar button
            buttonPaste.Text = Localization.ui.barTemplatesButtonPasteCaption;
            // The paste button gets a caption and a tooltip; the other toolbar buttons below get
            // tooltips only.
            AdxControls.Utils.SetTooltip(buttonPaste, Localization.ui.barTemplatesButtonPasteCaption, Localization.ui.barTemplatesButtonPasteHint);

            // copy to clipboard context menu item
            contextItemCopyToClipboard.Text = Localization.ui.buttonCopyToClipboardCaption;

            // new template context menu item
            contextItemNewTemplate.Text = Localization.ui.barTemplatesButtonAddCaption;
            contextItemNewTemplate.ToolTipText = Localization.ui.barTemplatesButtonAddHint;

            // new folder context menu item
            contextItemNewFolder.Text = Localization.ui.barTemplatesButtonAddFolderCaption;
            contextItemNewFolder.ToolTipText = Localization.ui.barTemplatesButtonAddFolderHint;

            // The item in the "new" popup menu gets the same text as the matching context-menu
            // item.
            contextItemNewFolder1.Text = Localization.ui.barTemplatesButtonAddFolderCaption;
            contextItemNewFolder1.ToolTipText = Localization.ui.barTemplatesButtonAddFolderHint;

            // edit template toolbar button
            AdxControls.Utils.SetTooltip(buttonEdit, Localization.ui.barTemplatesButtonEditCaption, Localization.ui.barTemplatesButtonEditHint);

            // delete template toolbar button
            AdxControls.Utils.SetTooltip(buttonDelete, Localization.ui.barTemplatesButtonDeleteCaption, Localization.ui.barTemplatesButtonDeleteHint);

            // add to favorites toolbar button
            AdxControls.Utils.SetTooltip(buttonAddToFavorites, Localization.ui.barTemplatesButtonAddToFavCaption, Localization.ui.barTemplatesButtonAddToFavHint);

            // add to favorites context menu item
            contextItemAddToFavorites.Text = Localization.ui.barTemplatesButtonAddToFavCaption;

            // remove from favorites toolbar button
            AdxControls.Utils.SetTooltip(buttonRemoveFromFavorites, Localization.ui.barSearchButtonRemoveFromFavCaption, Localization.ui.barSearchButtonRemoveFromFavHint);

            // remove from favorites context menu item
            contextItemRemoveFromFavorites.Text = Localization.ui.barSearchButtonRemoveFromFavCaption;

            // go to original context menu item
            contextItemGoToOriginal.Text = Localization.ui.barSearchButtonGotoCaption;

            // export 
            contextItemExport.Text = Localization.ui.barTemplatesButtonExportForSharingCaption;

            // export all 
            contextItemExportAll.Text = Localization.ui.mItemExportAllText;

            // add shared/open shared context menu item
            contextItemAddSharedTemplates1.Text = Localization.ui.captionAddSharedTemplates;
            // Only the popup copy is set here; the text of contextAddSharedTemplates is switched
            // by updateSharedButton.
            contextItemAddSharedTemplates1.ToolTipText = Localization.ui.hintAddSharedTemplates;


            // The activate button's strings come from the Templates localization, not the
            // olTemplatePhrases one used elsewhere.
            AdxControls.Utils.SetTooltip(buttonActivate, ObroVik.AddIns.Templates.Localization.ui.barBtnReg, ObroVik.AddIns.Templates.Localization.ui.barBtnRegHint);

            // new template toolbar button
            AdxControls.Utils.SetTooltip(buttonNew, Localization.ui.barTemplatesButtonAddCaption, Localization.ui.barTemplatesButtonAddHint);
        }

        /// <summary>
        /// Runs after InitializeComponent. The activate button starts with the normal key image;
        /// TrialDays or ShowActivateButton later switch it to the red key when no trial days
        /// remain.
        /// </summary>
        private void InitControls()
        {
            setDPI();
            InitPreviewPane();

            buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.Key;

            buttonAddToFavorites.ImageSprite = AddinDPISprites.AddToFavorites;
            buttonRemoveFromFavorites.ImageSprite = AddinDPISprites.RemoveFromFavorites;
            buttonNew.ImageSprite = AddinDPISprites.New;

            buttonEdit.ImageSprite = AddinDPISprites.Edit;
            buttonOptionsPopup.ImageSprite = AddinDPISprites.Dots;
            buttonDelete.ImageSprite = AddinDPISprites.Delete;


        }

        /// <summary>
        /// The Tag records the state the menu item shows: true when shared templates exist and the
        /// item offers removal, false when it offers to add them.
        /// </summary>
        private void updateSharedButton(bool sharedExists)
        {
            if (sharedExists)
            {
                contextAddSharedTemplates.Tag = true;
                contextAddSharedTemplates.Text = Localization.ui.captionRemoveSharedTemplates;
                contextAddSharedTemplates.ToolTipText = Localization.ui.hintRemoveSharedTemplates;
            }
            else
            {
                contextAddSharedTemplates.Tag = false;
                contextAddSharedTemplates.Text = Localization.ui.captionAddSharedTemplates;
                contextAddSharedTemplates.ToolTipText = Localization.ui.hintAddSharedTemplates;
            }
        }

        // make favorites buttons visible/invisible
        private void setFavoritesButtons(bool isFavorite)
        {
            // Only the add controls change; the remove-from-favorites button is not touched here.
            buttonAddToFavorites.Visible = !isFavorite;
            contextItemAddToFavorites.Visible = !isFavorite;
        }


        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Each of the four sections has its own try/catch, so a failure is logged and the next
        /// section still runs. Shared bases are loaded before recent because the recent list merges
        /// each base's recent items.
        /// </summary>
        private void LoadSQLData()
        {
            if (this.DesignMode) return;
            AddinManager.Logger.AddMessage("ThreadLoadSQLData start");

            // If the configured database directory is missing, the setting falls back to the
            // default path and that directory is created, so later database access has a folder.
            if (!Directory.Exists(Path.GetDirectoryName(Settings.TemplatesDatabase)))
            {
                Settings.TemplatesDatabase = Consts.DefaultTemplatesFileName;
                Directory.CreateDirectory(Path.GetDirectoryName(Settings.TemplatesDatabase));
            }
            try
            {
                // XML files are imported only on the first load or when shared templates are on;
                // the XML file is moved to its .bak name even when it held no items, so the import
                // is never repeated.
                if (_FlagPrimary || _SharedTemplates)
                {
                    templates.Clear();
                    if (File.Exists(Consts.TemplatesFileName))
                    {
                        templates.LoadFromXML(Consts.TemplatesFileName, true, false);
                        if (templates.Count > 0)
                        {
                            // Only a non-empty import is written to SQL, as Active templates.
                            templates.SaveTreeToSql(new TemplateInfo(TemplateStatus.Active, ""));
                        }
                        // The old backup is deleted first because File.Move throws when the target
                        // file already exists.
                        File.Delete(Consts.TemplatesFileNameBak);
                        File.Move(Consts.TemplatesFileName, Consts.TemplatesFileNameBak);
                    }
                }
                // Runs on every load, whether or not an XML import happened.
                templates.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Active, ""));
                // The load lists the top-level folders before the templates; their stored
                // positions give the order the tree shows.
                templates.SortBy(3);
                TabTemplates.BuildTree(templates);
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("ucMainForm.LoadXMLData -> templates", e);
            }
            try
            {
                if (_FlagPrimary || _SharedTemplates)
                {
                    favorites.Clear();
                    if (File.Exists(Consts.FavoritesFileName))
                    {
                        // The same one-time migration as for templates, stored with the Favorite
                        // status; favorites are not sorted afterwards.
                        favorites.LoadFromXML(Consts.FavoritesFileName, true, false);
                        if (favorites.Count > 0)
                        {
                            favorites.SaveTreeToSql(new TemplateInfo(TemplateStatus.Favorite, ""));
                        }
                        File.Delete(Consts.FavoritesFileNameBak);
                        File.Move(Consts.FavoritesFileName, Consts.FavoritesFileNameBak);
                    }
                }
                favorites.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Favorite, ""));
                TabFavorites.BuildTree(favorites);
            }
            catch (Exception E)
            {
                AddinManager.Logger.AddException("ucMainForm.LoadXMLData -> favorites", E);
            }

            try
            {
                // Cleared to false before the shared list is rebuilt from Settings.SharingList.
                contextAddSharedTemplates.Tag = false;
                if (Settings.SharingList.Count != 0)
                {
                    // Existing bases are cleared first, so a repeated load rebuilds the list from
                    // Settings.SharingList without keeping the old entries.
                    if (ConnectedBases != null) ConnectedBases.ClearAll();
                    foreach (var item in Settings.SharingList)
                    {
                        doAddSharedTemplates(item);
                    }
                }
                else
                {
                    ConnectedBases.ClearAll();
                }
            }
            catch (Exception E)
            {
                AddinManager.Logger.AddException("ucMainForm.LoadXMLData -> shared ", E);
            }

            try
            {
                // Cleared under the same condition as the other collections; recent has no XML
                // import step.
                if (_FlagPrimary || _SharedTemplates)
                    recent.Clear();
                recent.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Recent, ""));
                // Each connected base's recent items, where present, are added to the local list
                // before sorting. The tab then shows one list ordered by Settings.SortRecentBy.
                if (ConnectedBases.Count > 0)
                {
                    foreach (var shareInfo in ConnectedBases.Values)
                    {
                        if (shareInfo.Recent != null) recent.AddRange(shareInfo.Recent);
                    }
                }
                recent.SortBy(Settings.SortRecentBy);
                TabRecent.BuildTree(recent);
            }
            catch (Exception E)
            {
                AddinManager.Logger.AddException("ucMainForm.LoadXMLData -> recent", E);
            }
            // Reached even when sections logged exceptions, so later loads clear and import again
            // only when shared bases are connected.
            _FlagPrimary = false;
            AddinManager.Logger.AddMessage("ThreadLoadXMLData end");
        }

        /// <summary>
        /// The inspector's COM reference is released before the guarded once-only settings save,
        /// then the designer components and the base control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_inspector != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_inspector);
            }
            if (!_disposed)
            {
                _disposed = true;
                SaveSettings();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void SaveSettings()
        {
            // Only the active tab index is stored here.
            Settings.ActivePageIndex = mainTabControl.ActiveTabIndex;
        }

        /// <summary>
        /// Applies the current DPI and DPI factor to the button before showing or hiding it, then
        /// uses the same key and badge rule as the TrialDays setter.
        /// </summary>
        internal void ShowActivateButton(bool show)
        {
            buttonActivate.DPI = DPI;
            buttonActivate.DPIFactor = DPIFactor;
            buttonActivate.Visible = show;
            if (TrialDays > 0)
            {
                buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.Key;
                buttonActivate.Badge = TrialDays;
            }
            else
            {
                buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.KeyRed;
                buttonActivate.Badge = -1;
            }
        }



        /// <summary>
        /// Layout is suspended while the preview is built and resumed in the finally block, even if
        /// setup throws.
        /// </summary>
        private void InitRichEdit()
        {
            // Create a RichEditControl and host it in panelPreview
            panelPreview.SuspendLayout();
            try
            {
                richEditPreview = new RichEditControl();
                panelPreview.Controls.Add(richEditPreview);

                // The current factory service is fetched before RemoveService, while GetService
                // can still return it, and is passed into the custom factory.
                var factory = new CustomRichEditCommandFactoryService(richEditPreview, richEditPreview.GetService<IRichEditCommandFactoryService>());

                // Remove the default factory service - note, that all previously created commands are reset after this method call
                richEditPreview.RemoveService(typeof(IRichEditCommandFactoryService));
                // Add the new factory service
                richEditPreview.AddService(typeof(IRichEditCommandFactoryService), factory);

                richEditPreview.ActiveViewType = RichEditViewType.Simple;
                richEditPreview.Appearance.Text.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));



                richEditPreview.Appearance.Text.Options.UseFont = true;
                richEditPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                richEditPreview.Dock = DockStyle.Fill;
                richEditPreview.Location = new System.Drawing.Point(0, 5);
                richEditPreview.Name = "richEditPreview";
                richEditPreview.Options.MailMerge.KeepLastParagraph = false;
                richEditPreview.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Auto;
                richEditPreview.ShowCaretInReadOnly = false;
                richEditPreview.TabIndex = 0;
                richEditPreview.TabStop = false;
                richEditPreview.Views.SimpleView.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
                // The focus handlers track when the preview is being edited; see
                // onPreviewGotFocus.
                richEditPreview.LostFocus += new EventHandler(this.onPreviewLostFocus);
                richEditPreview.GotFocus += new EventHandler(this.onPreviewGotFocus);

                richEditPreview.PopupMenuShowing += OnRichEditPreviewPopupMenuShowing;

                // For host major version 12 or later, the font is replaced with the same Calibri
                // 11.25 point font created without the explicit charset argument.
                if (AddinManager.Getinstance().Module.HostMajorVersion >= 12)
                {
                    richEditPreview.Appearance.Text.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point);

                    richEditPreview.Appearance.Text.Options.UseFont = true;
                }
                IsInitRichEdit = true;
            }
            finally
            {
                panelPreview.ResumeLayout();
            }
        }



        /// <summary>
        /// Hides the first menu item whose caption exactly matches "New Comment". Menus with no
        /// items, or no such item, are left unchanged.
        /// </summary>
        void OnRichEditPreviewPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {

            if (e.Menu == null)
                return;

            if (e.Menu.Items == null )
                return;

            foreach (DevExpress.Utils.Menu.DXMenuItem m in e.Menu.Items)
            {
                if (m.Caption == "New Comment")
                {
                    m.Visible = false;
                    break;
                }
            }
        }


        /// <summary>
        /// Stores the preview's current HTML and clears contentChanged, then attaches the
        /// HtmlTextChanged handler after that snapshot is taken.
        /// </summary>
        void onPreviewGotFocus(object sender, EventArgs e)
        {
            AddinManager.Logger.AddMessage("richEditPreview_GotFocus");
            originalTemplate = richEditPreview.HtmlText;
            contentChanged = false;
            richEditPreview.HtmlTextChanged += new EventHandler(onPreviewHtmlTextChanged);

        }
    }
}
