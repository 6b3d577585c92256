/*
 * Sets up an Outlook add-in module and hands the building of its ribbon and command bar to an
 * AddinManager that receives this module. The constructor enables visual styles, registers a
 * DevExpress skin assembly, builds the components, applies localized captions and then creates the
 * manager. When a ribbon is about to be created, the manager fills the ribbon tab and the context
 * menu. On AddinInitialize, hosts with a major version below 14 get a localized explorer command
 * bar filled by the manager, and newer hosts skip it. Through IMainModule the module exposes the
 * host application, the Outlook events object and itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using Outlook = Microsoft.Office.Interop.Outlook;
using ObroVik.MSO;
using Microsoft.Win32;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.olTemplatePhrases;
using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases
{
    [Guid("5F290259-61E8-4486-B82B-4AA24CBD21AF"), ProgId("olTemplatePhrases.AddinModule")]
    public class AddinModule : ObroVik.MSO.ADXAddinModule, ObroVik.AddIns.Common.IMainModule
    {
        #region IMainModule inteface
        private AddinManager manager = null;
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
            // SetCompatibleTextRenderingDefault throws once any window has been created in the
            // process, so a failure here is ignored rather than stopping the add-in from loading.
            try { System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false); } catch { }
            InitializeComponent();
            // Must follow InitializeComponent, because it writes captions on adxRibbonTab1, which
            // is created there.
            applyLanguage();
            // Replaces the skin name set in InitializeComponent with the one from DPIImages.
            defaultLookAndFeel1.LookAndFeel.SkinName = DPIImages.SkinName;
            // Created last, so CreateRibbon and CreateCommandBar do nothing if they run before the
            // manager exists.
            manager = new AddinManager(this);
            RegisterForAllUsers = false;
        }
        #endregion

        // this method is used to apply current language
        private void applyLanguage()
        {
            this.AddinName = Localization.ui.AddinName;
            this.adxRibbonTab1.Caption = Localization.ui.ExplorerCommandBarCommandBarName;
        }

        /// <summary>
        /// Replaces the designer's command bar name with the localized one; it is called only from
        /// AddinModule_AddinInitialize, before CreateCommandBar.
        /// </summary>
        private void InitCommandBar()
        {
            this.adxCommandBar1.CommandBarName = Localization.ui.ExplorerCommandBarCommandBarName;
        }

        #region Initializations

        internal ObroVik.MSO.ADXRibbonTab adxRibbonTab1;
        internal ObroVik.MSO.ADXOlExplorerCommandBar adxCommandBar1;
        private ObroVik.MSO.ADXOutlookAppEvents outlookEvents;
        private ObroVik.MSO.ADXRibbonContextMenu colRibbonContextMenu;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

        #region ObroVik automatic code

        // Required by ObroVik - do not modify
        // the methods within this region

        private System.ComponentModel.IContainer components;

        public override System.ComponentModel.IContainer GetContainer()
        {
            // The container is created on first request if InitializeComponent has not already
            // created it.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }

            return components;
        }

        [ComRegisterFunctionAttribute]
        public static void AddinRegister(Type t)
        {
            ObroVik.MSO.ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunctionAttribute]
        public static void AddinUnregister(Type t)
        {
            ObroVik.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion
        #endregion
        #region AddinInitialize_StartupComplete

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.outlookEvents = new ObroVik.MSO.ADXOutlookAppEvents(this.components);
            this.adxRibbonTab1 = new ObroVik.MSO.ADXRibbonTab(this.components);
            this.adxCommandBar1 = new ObroVik.MSO.ADXOlExplorerCommandBar(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.colRibbonContextMenu = new ObroVik.MSO.ADXRibbonContextMenu(this.components);
            // 
            // outlookAppEvents1
            // 
            this.outlookEvents.HandleEvents = new ObroVik.MSO.ADXOutlookAppEvents.HandledOutlookEvents(false, false);
            // 
            // adxRibbonTab1
            // 
            this.adxRibbonTab1.Caption = "IxneNex";
            this.adxRibbonTab1.Id = "IXNENEX.OUTLOOK.RIBBON.TAB";
            this.adxRibbonTab1.Ribbons = ObroVik.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonTab1.Shared = true;
            // 
            // adxCommandBar1
            // 
            this.adxCommandBar1.CommandBarName = "IxneNex";
            this.adxCommandBar1.CommandBarTag = "e15de682-a899-40e5-97c9-1a37e2e6a756";
            this.adxCommandBar1.Temporary = true;
            this.adxCommandBar1.UpdateCounter = 53;
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Blue_buttons";
            // 
            // colRibbonContextMenu
            // 
            this.colRibbonContextMenu.Ribbons = ((ObroVik.MSO.ADXRibbons)((ObroVik.MSO.ADXRibbons.msrExcelWorkbook | ObroVik.MSO.ADXRibbons.msrWordDocument)));
            // 
            // AddinModule
            // 
            this.AddinName = "IxneNex Template Phrases";
            this.HandleShortcuts = true;
            this.Namespace = "Ixnenex";
            this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.OnRibbonBeforeCreate += new ObroVik.MSO.ADXRibbonBeforeCreate_EventHandler(this.AddinModule_OnRibbonBeforeCreate);

        }

        // Single AddinModule instance throughout the project
        public static AddinModule CurrentInstance
        {
            get
            {
                // Returns null when the base module's current instance is not an AddinModule.
                return ObroVik.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        // Outlook Application
        public Outlook._Application OutlookApp
        {
            get
            {
                // Returns null when the host application is not an Outlook application.
                return this.HostApplication as Outlook._Application;
            }
        }

        // Outlook Events
        public ObroVik.MSO.ADXOutlookAppEvents GetEvents()
        {
            return outlookEvents;
        }

        // Instance
        public ADXAddinModule Instance
        {
            get
            {
                return this;
            }
        }

        private void CreateCommandBar()
        {
            if (manager != null)
            {
                manager.GetCommandBar(this.adxCommandBar1);
            }
        }

        private void CreateRibbon()
        {
            if (manager != null)
            {
                manager.GetRibbonTab(this.adxRibbonTab1);
                manager.GetRibbonContextMenu(this.colRibbonContextMenu);
            }
        }

        /// <summary>
        /// ribbonId is ignored, so every call asks the manager to fill both the tab and the context
        /// menu.
        /// </summary>
        private void AddinModule_OnRibbonBeforeCreate(object sender, string ribbonId)
        {
            CreateRibbon();
        }
      
        private void AddinModule_AddinStartupComplete(object sender, System.EventArgs e)
        {

        }

        private void AddinModule_AddinInitialize(object sender, System.EventArgs e)
        {
            // From major version 14 the command bar is not used for the ribbon, and the method
            // returns before the command bar is named or filled, so only older hosts get it.
            if (this.HostMajorVersion >= 14)
            {
                this.adxCommandBar1.UseForRibbon = false;
                return;
            }

            InitCommandBar();
            CreateCommandBar();
        }
        #endregion

    }//end of AddinModule
}
