/*
 * Shared constants for the add-in: registry subkey paths, private window message numbers built on
 * WM_USER, and data file paths under the user's roaming application-data folder, plus a bit-flag
 * enum of template states. The path fields are static but not const, because they need a run-time
 * folder lookup. They are built by string concatenation when the type is first initialized, so
 * each one is fixed from then on.
 */
using System;

namespace olTemplatePhrases
{
    public static class Consts
    {
        public const Boolean ProductCollection_State = false;
        public const String ProductCollection_StateSuffixName = "";
        public const String ProductCollection_Name = "";
        public const String ProductKeyPrefix = "KTPK5";

        /// <summary>
        /// The path names no hive, so it is relative to whatever root key it is opened under;
        /// doubled backslashes are C# escapes for single separators.
        /// </summary>
        public const String AddinRegistryKey = "Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings";
        public const String WrongAddinRegistryKey = "Software\\ObroVik\\Outlook Add-ins Collection\\Template Phrases Settings";

        /// <summary>
        /// Windows reserves message numbers from 0x0400 upward for a window class's own messages,
        /// so offsets from here avoid system messages.
        /// </summary>
        private const int WM_USER = 0x0400;
        public const int WM_CLICK_PASTE_BUTTON = WM_USER + 100;
        /// <summary>
        /// The offset is hex 0x223 (547), giving 0x0623, well clear of the decimal offsets 100 to
        /// 103 and 112 used beside it.
        /// </summary>
        public const int WM_PASTE_TEMPLATE = WM_USER + 0x223;
        public const int WM_SHORTCUT_EXECUTE = WM_USER + 101;
        public const int WM_RESTORE_CLIPBOARD = WM_USER + 102;
        public const int WM_INSERT_DEFAULT_TEMPLATES = WM_USER + 103;

        public const int WM_ATTACH_PANEL = WM_USER + 112;

        /// <summary>
        /// Static fields initialize in textual order, so these two must stay above the paths that
        /// concatenate them or those paths would start from null.
        /// </summary>
        public static string LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        public static string RoamingAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// The trailing backslash lets file names be appended directly below.
        /// </summary>
        public static String TemplatesPath =
            RoamingAppData + "\\ObroVik\\Template Phrases for Microsoft Outlook\\";
        public static String TempPath =
            RoamingAppData + "\\ObroVik\\Template Phrases for Microsoft Outlook\\Temp\\";
        public static String TemplatesRTFPath =
            RoamingAppData + "\\ObroVik\\Template Phrases for Microsoft Outlook\\Formatted Templates\\";
        /// <summary>
        /// Built from TemplatesPath at type initialization, so reassigning TemplatesPath later does
        /// not change these names.
        /// </summary>
        public static String DefaultTemplatesFileName = TemplatesPath + "templates.data";
        public static String TemplatesFileName = TemplatesPath + "Templates.xml";
        public static String TemplatesFileNameBak = TemplatesPath + "Templates.bak";
        public static String FavoritesFileName = TemplatesPath + "FavoriteItems.xml";
        public static String FavoritesFileNameBak = TemplatesPath + "FavoriteItems.bak";
        public static String RecentFileName = TemplatesPath + "RecentItems.xml";
        public static String RecycleFileName = TemplatesPath + "Recycle.xml";
        public static String RecycleFileNameBak = TemplatesPath + "Recycle.bak";
        public static String MappedShortcutsFileName = TemplatesPath + "MappedShortcuts.xml";

    }
    /// <summary>
    /// Each value is a distinct power of two so states can be combined bitwise, for example Active
    /// | Favorite = 5; without a Flags attribute, ToString on 5 prints "5".
    /// </summary>
    public enum TemplateStatus
    {
        Active = 1,
        Deleted = 2,
        Favorite = 4,
        Shared = 8,
        Export = 16,
        Import = 32,
        Recent = 64,
        Virtual = 128
    }
}
