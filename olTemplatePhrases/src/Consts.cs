/*
 * Holds the add-in's shared constants: the macro tag strings that appear in templates, private
 * window-message codes, product metadata and the per-user paths of the template data files. Consts
 * also builds the thread-info record that describes the product, filling it from localized
 * strings, the product icon and the version of the assembly that holds this code. The path fields
 * are static initializers that build on one another, so the order they are declared in matters.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Security.Cryptography;

using ObroVik.OL;
using System.Data.SQLite;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.MSO;

namespace olTemplatePhrases
{
    /// <summary>
    /// ComVisible(false) keeps this static class from being exposed to COM clients.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    static public class Macros
    {
        #region Macro Tag Constants
        /// <summary>
        /// All tags start with "~%". Tags ending in "=" are prefixes with their argument written
        /// after the sign, and tags ending in "[" open a bracketed argument. The rest are complete
        /// tokens.
        /// </summary>
        internal static String TO = "~%TO";
        internal static String FILLTO = "~%FILLTO=";
        internal static String ADDTO = "~%ADDTO=";
        internal static String CC = "~%CC";
        internal static String FILLCC = "~%FILLCC=";
        internal static String ADDCC = "~%ADDCC=";
        internal static String BCC = "~%BCC";
        internal static String FILLBCC = "~%FILLBCC=";
        internal static String ADDBCC = "~%ADDBCC=";
        internal static String SUBJECT = "~%SUBJECT";
        internal static String FILLSUBJECT = "~%FILLSUBJECT=";
        internal static String ATTACHMENTS = "~%ATTACHMENTS";
        internal static String ATTACHFILE = "~%ATTACHFILE=";
        internal static String ATTACHFILE_BY_REF = "~%ATTACHFILE_BY_REF=";
        internal static String FROM_ACCOUNT = "~%FROM_ACCOUNT=";
        internal static String DATE = "~%DATE";
        internal static String DATE2 = "~%DATE2";
        internal static String TIME = "~%TIME";
        internal static String CLIPBOARD = "~%CLIPBOARD";
        internal static String SELECTED = "~%SELECTED";
        internal static String CURSOR = "~%CURSOR";
        internal static String REQUEST_READ_RECEIPT = "~%REQUEST_READ_RECEIPT";
        internal static String REQUEST_DELIVERY_RECEIPT = "~%REQUEST_DELIVERY_RECEIPT";
        internal static String SET_HIGH_IMPORTANCE = "~%SET_HIGH_IMPORTANCE";
        internal static String SET_LOW_IMPORTANCE = "~%SET_LOW_IMPORTANCE";
        internal static String BEHALF_OF_NAME = "~%BEHALF_OF_NAME=";
        internal static String SWITCH_TO_HTML = "~%SWITCH_TO_HTML";
        internal static String INSERT_TEMPLATE = "~%INSERT_TEMPLATE[";
        /// <summary>
        /// Unlike INSERT_TEMPLATE, this string holds both brackets, so it is the empty-argument
        /// form rather than an opening prefix.
        /// </summary>
        internal static String WHAT_TO_ENTER = "~%WHAT_TO_ENTER[]";
        internal static String CLEAR_SIGNATURE = "~%CLEAR_SIGNATURE";
        internal static String INSERT_RECIPIENT_FIRSTNAME = "~%INSERT_RECIPIENT_FIRSTNAME";
        internal static String INSERT_RECIPIENT_FULLNAME = "~%INSERT_RECIPIENT_FULLNAME";
        internal static String INSERT_RECIPIENT_LASTNAME = "~%INSERT_RECIPIENT_LASTNAME";
        internal static String ADD_REPLY_RECIPIENTS = "~%ADD_REPLY_RECIPIENTS=";
        #endregion
    }


    [System.Runtime.InteropServices.ComVisible(false)]
    static public class Consts
    {
        #region AdxWizard Product Collection
        public const bool ProductCollection_State = false;
        public const string ProductCollection_StateSuffixName = "";
        public const string ProductCollection_Name = "";
        #endregion

        #region Product constants 
        public const string ProductKeyPrefix = "KTPK5";
        public const string AddinRegistryKey = @"Software\Contoso Software\Template Phrases for Microsoft Outlook\Settings";
        public const string WrongAddinRegistryKey = @"Software\Contoso Software\Outlook Add-ins Collection\Template Phrases Settings";

        /// <summary>
        /// WM_USER (0x400 = 1024) is the Win32 base for private window messages, and the offsets
        /// below keep these codes above the system range. For example, WM_CLICK_PASTE_BUTTON = 1024
        /// + 100 = 1124.
        /// </summary>
        private const int WM_USER = 0x400;
        public const int WM_CLICK_PASTE_BUTTON = WM_USER + 100;
        public const int WM_PASTE_TEMPLATE = WM_USER + 547;
        public const int WM_SHORTCUT_EXECUTE = WM_USER + 101;
        public const int WM_RESTORE_CLIPBOARD = WM_USER + 102;
        public const int WM_INSERT_DEFAULT_TEMPLATES = WM_USER + 103;
        /// <summary>
        /// Derived from WM_CLICK_PASTE_BUTTON, so it is 1124 + 12 = 1136 (WM_USER + 112). Changing
        /// that base also moves this code, and the result must stay distinct from the other offsets
        /// (101, 102, 103 and 547 above WM_USER).
        /// </summary>
        public const int WM_ATTACH_PANEL = WM_CLICK_PASTE_BUTTON + 12;
        #endregion

        #region Additional constants and functions

        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties tip = new AdxThreadInfoProperties();
            string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            tip.InterfaceType = typeof(AdxTPOThread.TPOThreadClass);
            tip.ProductVersion = ver;
            tip.ProductName = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductName;
            tip.ProductNameShort = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductNameShort;
            tip.ProductKeyPrefix = ProductKeyPrefix;
            tip.ProductHomePage = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHomePage;
            tip.ProductBuyPage = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductBuyPage;
            tip.HelpFilename = adxHtmlHelp.TryAddParams(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink, "");
            tip.ProductProtKey = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProtKey;
            tip.ProductIcon = ObroVik.AddIns.olTemplatePhrases.AddinImages.template_phrases;
            return tip;
        }

        /// <summary>
        /// Reads the version from assembly metadata on every access. It is the same assembly that
        /// GetThreadInfoProperties reads, so the two values agree.
        /// </summary>
        static public System.Version ProductVersion
        {
            get { return typeof(Consts).Assembly.GetName().Version; }
        }
        static public string ProductDirectory
        {
            get { return adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly);}
        }

        /// <summary>
        /// Static field initializers run in textual order, so RoamingAppData must stay above
        /// TemplatesPath and the paths built from it. If it were moved below them, it would still
        /// be null when they are built, and those paths would lack the profile folder.
        /// </summary>
        internal static string LocalAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

        internal static string RoamingAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// Ends with a backslash, so the file names below are appended with no separator. Temp and
        /// Formatted Templates are subfolders of this folder.
        /// </summary>
        internal static string TemplatesPath = RoamingAppData + @"\Contoso Software\Template Phrases for Microsoft Outlook\";

        internal static string TempPath = RoamingAppData + @"\Contoso Software\Template Phrases for Microsoft Outlook\Temp\";

        internal static string TemplatesRTFPath = RoamingAppData + @"\Contoso Software\Template Phrases for Microsoft Outlook\Formatted Templates\";

        internal static string DefaultTemplatesFileName = TemplatesPath + @"templates.data";

        internal static string TemplatesFileName = TemplatesPath + "Templates.xml";
        /// <summary>
        /// Templates, favorites and recycle data each have a .bak path next to their .xml file.
        /// Recent items and mapped shortcuts have no backup path here.
        /// </summary>
        internal static string TemplatesFileNameBak = TemplatesPath + "Templates.bak";

        internal static string FavoritesFileName = TemplatesPath + "FavoriteItems.xml";
        internal static string FavoritesFileNameBak = TemplatesPath + "FavoriteItems.bak";

        internal static string RecentFileName = TemplatesPath + "RecentItems.xml";

        internal static string RecycleFileName = TemplatesPath + "Recycle.xml";
        internal static string RecycleFileNameBak = TemplatesPath + "Recycle.bak";

        internal static string MappedShortcutsFileName = TemplatesPath + "MappedShortcuts.xml";



        #endregion



    }
}
