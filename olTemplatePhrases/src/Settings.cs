/*
 * Keeps the add-in's user settings as named values under one key in HKEY_CURRENT_USER. Each
 * property reads through getRegistryValue, which falls back to a default (mostly from Defaults)
 * when the key or value is missing, and writes through setRegistryValue, which creates the key on
 * first write. No value is cached: every get opens the key and reads again, so a change written
 * elsewhere shows up on the next read. CheckDataBase uses the stored database path to replace a
 * templates file that has no tables with a bundled copy.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases {

  [ComVisible(false)]
  public static class Settings {
    /// <summary>
    /// The getter refills the single static list on every call, so a list returned earlier is
    /// cleared and reloaded by the next get. The setter keeps the given list as that static
    /// instance and stores it as a multi-string value; a null value makes ToArray throw.
    /// </summary>
    public static List<string> SharingList {
      get {
        sharingList.Clear();
        var lst = (string[])Settings.getRegistryValue(SharingListRegKey, null);
        if(lst != null)
          sharingList.AddRange(lst);
        return sharingList;
      }
      set {
        sharingList = value;
        var lst = sharingList.ToArray();
        Settings.setRegistryValue(SharingListRegKey, lst);
      }
    }
    public static string[] SearchTextItems {
      get {
        var item = (string[])Settings.getRegistryValue(SearchTextItemsRegKey, null);
        return item != null ? item : new string[] { };
      }
      set { Settings.setRegistryValue(SearchTextItemsRegKey, value); }
    }
    public static string SearchText {
      get { return (string)Settings.getRegistryValue(SearchTextRegKey, string.Empty); }
      set { Settings.setRegistryValue(SearchTextRegKey, value); }
    }

    /// <summary>
    /// Bools go through setRegistryValue without a value kind, so RegistryKey.SetValue stores them
    /// as the strings "True" or "False"; Convert.ToBoolean parses that string back, or takes the
    /// boxed default when nothing is stored.
    /// </summary>
    internal static bool ShowWhenReading {
      get { return Convert.ToBoolean(getRegistryValue(ShowWhenReadingRegKey, Defaults._showWhenReading)); }
      set { setRegistryValue(ShowWhenReadingRegKey, value); }
    }

    internal static bool ShowAddInToolBar {
      get { return Convert.ToBoolean(getRegistryValue(ShowAddInToolBarRegKey, Defaults._showAddInToolBar)); }
      set { setRegistryValue(ShowAddInToolBarRegKey, value); }
    }

    /// <summary>
    /// The int properties cast straight to int, so the stored value must be a DWord, as
    /// setRegistryValue writes for an int; a value of another kind makes the cast throw.
    /// </summary>
    internal static int RegionPosition {
      get { return (int)getRegistryValue(RegionPositionRegKey, Defaults._regionPosition); }
      set { setRegistryValue(RegionPositionRegKey, value); }
    }

    internal static bool DontShowDelete {
      get { return Convert.ToBoolean(getRegistryValue(DontShowDeleteRegKey, Defaults._dontShowDelete)); }
      set { setRegistryValue(DontShowDeleteRegKey, value); }
    }

    internal static bool DontShowAttach {
      get { return Convert.ToBoolean(getRegistryValue(DontShowAttachRegKey, Defaults._dontShowAttach)); }
      set { setRegistryValue(DontShowAttachRegKey, value); }
    }

    internal static bool ShowOnlyIfAttachFailed {
      get { return Convert.ToBoolean(getRegistryValue(ShowIfAttachFailedRegKey, Defaults._showOnlyIfAttachFailed)); }
      set { setRegistryValue(ShowIfAttachFailedRegKey, value); }
    }

    /// <summary>
    /// Held in memory only: never written to the registry, and false again in each new process.
    /// </summary>
    internal static bool ClearSearch { get; set; } = false;

    internal static int RememberLastSearchEntries {
      get { return (int)getRegistryValue(RememberLastSearchEntriesRegKey, Defaults._rememberLastSearchEntries); }
      set { setRegistryValue(RememberLastSearchEntriesRegKey, value); }
    }

    internal static int SortRecentBy {
      get { return (int)getRegistryValue(SortRecentByRegKey, Defaults._sortRecentBy); }
      set { setRegistryValue(SortRecentByRegKey, value); }
    }

    internal static bool ClearRecent { get; set; } = false;

    internal static int RememberLastRecentEntries {
      get { return (int)getRegistryValue(RememberLastRecentEntriesRegKey, Defaults._rememberLastRecentEntries); }
      set { setRegistryValue(RememberLastRecentEntriesRegKey, value); }
    }

    /// <summary>
    /// Stores the font as an invariant string from the Font TypeConverter. The default is converted
    /// to that same string form first, so the stored and the default case both pass through one
    /// ConvertFromInvariantString call; the default Calibri at 11.25 points comes back as an equal
    /// font.
    /// </summary>
    internal static Font TemplatesFont {
      get {
        TypeConverter cv = TypeDescriptor.GetConverter(typeof(Font));
        return (Font)cv.ConvertFromInvariantString(
          getRegistryValue(TemplatesFontRegKey,
          cv.ConvertToInvariantString(Defaults._templatesfont)).ToString());
      }
      set {
        TypeConverter cv = TypeDescriptor.GetConverter(typeof(Font));
        setRegistryValue(TemplatesFontRegKey, cv.ConvertToInvariantString(value));
      }
    }

    internal static bool SearchInBody {
      get { return Convert.ToBoolean(getRegistryValue(SearchInBodyRegKey, Defaults._searchInBody)); }
      set { setRegistryValue(SearchInBodyRegKey, value); }
    }

    public static bool SaveAdxLog {
      get { return Convert.ToBoolean(getRegistryValue(SaveAdxLogRegKey, Defaults._saveAdxLog)); }
      set { setRegistryValue(SaveAdxLogRegKey, value); }
    }

    public static bool LookinNamesInExchange {
      get { return Convert.ToBoolean(getRegistryValue(LookinNamesInExchangeRegKey, Defaults._lookinNamesInExchange)); }
      set { setRegistryValue(LookinNamesInExchangeRegKey, value); }
    }

    internal static bool ShowFolderContent {
      get { return Convert.ToBoolean(getRegistryValue(ShowFolderContentRegKey, Defaults._showFolderContent)); }
      set { setRegistryValue(ShowFolderContentRegKey, value); }
    }

    /// <summary>
    /// Writes only while PreviewVisible reads true, so moving the splitter with the preview hidden
    /// leaves the last stored position in place; the getter then still returns that stored value,
    /// or 200 if none.
    /// </summary>
    internal static int SplitterPos {
      get { return (int)getRegistryValue(SplitterPosRegKey, Defaults._splitterPos); }
      set {
        if(PreviewVisible)
          setRegistryValue(SplitterPosRegKey, value);
      }
    }

    internal static bool PreviewVisible {
      get { return Convert.ToBoolean(getRegistryValue(PreviewVisibleRegKey, Defaults._previewVisible)); }
      set { setRegistryValue(PreviewVisibleRegKey, value); }
    }

    internal static bool UsePlainText {
      get { return Convert.ToBoolean(getRegistryValue(UsePlainTextRegKey, Defaults._usePlainText)); }
      set { setRegistryValue(UsePlainTextRegKey, value); }
    }

    /// <summary>
    /// Stored under the value name TemplatesPath; CheckDataBase reads this property afresh on each
    /// use.
    /// </summary>
    public static string TemplatesDatabase {
      get {
        return (string)getRegistryValue(TemplatesDatabaseRegKey, Defaults.templatesPath);
      }
      set { setRegistryValue(TemplatesDatabaseRegKey, value); }
    }

    internal static int ActivePageIndex {
      get { return (int)getRegistryValue(ActivePageIndexRegKey, 0); }
      set { setRegistryValue(ActivePageIndexRegKey, value); }
    }
    internal static int OptionsPageIndex {
      get { return (int)getRegistryValue(OptionsPageIndexRegKey, 0); }
      set { setRegistryValue(OptionsPageIndexRegKey, value); }
    }


    /// <summary>
    /// Fallback values for the getters above when the registry holds nothing; the font object is
    /// created once for the process.
    /// </summary>
    [ComVisible(false)]
    static class Defaults {
      internal static bool _showWhenReading = false;
      internal static bool _showAddInToolBar = true;
      internal static int _regionPosition = 1;
      internal static bool _dontShowDelete = false;
      internal static bool _dontShowAttach = false;
      internal static bool _showOnlyIfAttachFailed = false;
      internal static int _rememberLastSearchEntries = 10;

      internal static int _sortRecentBy = 0;
      internal static int _rememberLastRecentEntries = 30;

      internal static int _splitterPos = 200;
      internal static Font _templatesfont = new Font("Calibri", (float)11.25, FontStyle.Regular, GraphicsUnit.Point);
      internal static bool _saveAdxLog = true;
      internal static bool _lookinNamesInExchange = true;
      internal static bool _searchInBody = true;
      internal static bool _previewVisible = true;
      internal static bool _showFolderContent = true;
      internal static bool _usePlainText = false;
      internal static string templatesPath = Consts.DefaultTemplatesFileName;
    };

    const string SettingsKey = "Software\\ObroVik\\Template Phrases for Microsoft Outlook\\Settings";
    const string SharingListRegKey = "SharingList";
    const string SearchTextItemsRegKey = "SearchTextItems";
    const string SearchTextRegKey = "SearchText";
    const string ShowWhenReadingRegKey = "ShowWhenReading";
    const string ShowAddInToolBarRegKey = "ShowAddInToolBar";
    const string RegionPositionRegKey = "RegionPosition";
    const string DontShowDeleteRegKey = "DontShowDelete";
    const string DontShowAttachRegKey = "DontShowAttach";
    const string ShowIfAttachFailedRegKey = "ShowIfAttachFailed";
    const string RememberLastSearchEntriesRegKey = "RememberLastSearchEntries";
    const string SortRecentByRegKey = "SortRecentBy";
    const string RememberLastRecentEntriesRegKey = "RememberLastRecentEntries";
    const string SplitterPosRegKey = "SplitterPos";
    const string TemplatesFontRegKey = "TemplatesFont";
    const string SearchInBodyRegKey = "SearchInBody";
    const string SaveAdxLogRegKey = "SaveAdxLog";
    const string LookinNamesInExchangeRegKey = "LookinNamesInExchange";
    const string ShowFolderContentRegKey = "ShowFolderContent";
    const string PreviewVisibleRegKey = "PreviewVisible";
    const string UsePlainTextRegKey = "UsePlainText";
    const string TemplatesDatabaseRegKey = "TemplatesPath";
    const string ActivePageIndexRegKey = "ActivePageIndex";
    const string OptionsPageIndexRegKey = "OptionsPageIndex";

    /// <summary>
    /// Opens the key for writing, creating it when absent, then picks the value kind from the
    /// runtime type: int as DWord, string as String, string[] as MultiString, bool with the kind
    /// inferred. A value of any other type, including null, is not written, though the key is still
    /// created. The key is closed in finally even when SetValue throws.
    /// </summary>
    static void setRegistryValue(string keyName, object val) {
      RegistryKey key = null;
      try {
        key = Registry.CurrentUser.OpenSubKey(SettingsKey, true);
        if(key == null)
          key = Registry.CurrentUser.CreateSubKey(SettingsKey);
        if(val is int)
          key.SetValue(keyName, val, RegistryValueKind.DWord);
        else
          if(val is bool)
            key.SetValue(keyName, val);
          else
            if(val is string)
              key.SetValue(keyName, val, RegistryValueKind.String);
            else
              if(val is string[])
                key.SetValue(keyName, val, RegistryValueKind.MultiString);
      } finally {
        if(key != null) key.Close();
        key = null;
      }
    }

    /// <summary>
    /// Returns defaultVal when the key is absent or has no value by that name; GetValue already
    /// returns defaultVal for a missing name, so the null check matters only when defaultVal is
    /// null, as for SharingList and SearchTextItems.
    /// </summary>
    static object getRegistryValue(string keyName, object defaultVal) {
      RegistryKey key = null;
      try {
        key = Registry.CurrentUser.OpenSubKey(SettingsKey, true);
        if(key == null) return defaultVal;
        var obj = key.GetValue(keyName, defaultVal);
        if(obj == null) return defaultVal;
        return obj;
      } finally {
        if(key != null) key.Close();
        key = null;
      }
    }

    static List<string> sharingList = new List<string>();

    /// <summary>
    /// Acts only when SQLiteAccessor.tablesExist reports no tables: warns the user with the
    /// database path, moves any existing file to a .bak copy, then writes the bundled
    /// AddinImages.templates bytes at the same path. Any exception is logged and not rethrown.
    /// </summary>
    internal static void CheckDataBase() {
      if(!SQLiteAccessor.tablesExist()) {
        try {
          ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.template_phrases,
            String.Format(messages.InfoDadabaseEmpty, TemplatesDatabase),
            strings.ProductNameShort);
          if(System.IO.File.Exists(TemplatesDatabase)) {
            // File.Move throws if the destination exists, so an older .bak is deleted first; only
            // one backup is kept.
            if(System.IO.File.Exists(TemplatesDatabase + ".bak")) System.IO.File.Delete(TemplatesDatabase + ".bak");
            System.IO.File.Move(TemplatesDatabase, TemplatesDatabase + ".bak");
          }
          // A bare file name gives an empty directory name, which Directory.Exists reports as
          // missing, so nothing is written; the same holds for a path in a folder that does not
          // exist.
          if(!String.IsNullOrEmpty(TemplatesDatabase) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(TemplatesDatabase)))
            System.IO.File.WriteAllBytes(TemplatesDatabase, AddinImages.templates);
        } catch(Exception ex) { AddinManager.Logger.AddException("Settings.TemplatesDatabase set", ex); }
      }
    }
  };
}
