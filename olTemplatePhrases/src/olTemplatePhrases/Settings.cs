/*
 * Persists the add-in's user options as named values under one fixed key in HKEY_CURRENT_USER,
 * with no caching. Every property getter reads the registry through getRegistryValue and every
 * setter writes through setRegistryValue, each opening and closing the key per call. Values
 * missing from the registry fall back to the Defaults class or an inline default. Booleans go
 * through Convert.ToBoolean because they are stored as strings, and the font is round-tripped
 * through its TypeConverter's invariant string form. ClearSearch and ClearRecent live only in
 * memory.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.ComponentModel;

namespace olTemplatePhrases
{
  public static class Settings
  {
    /// <summary>
    /// Opens the key for writing, creating it on first use, and picks the registry kind from the
    /// runtime type: int becomes DWORD, string becomes REG_SZ and string[] becomes REG_MULTI_SZ. A
    /// bool is passed without a kind, so the registry API stores its ToString text, e.g. "True".
    /// Values of any other type are not written.
    /// </summary>
    private static void setRegistryValue(string keyName, object val)
    {
      RegistryKey rk = null;
      try
      {
        rk = Registry.CurrentUser.OpenSubKey(@"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings", true);
        if (rk == null)
          rk = Registry.CurrentUser.CreateSubKey(@"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings");

        if (val is int)
          rk.SetValue(keyName, val, RegistryValueKind.DWord);
        else if (val is bool)
          rk.SetValue(keyName, val);
        else if (val is string)
          rk.SetValue(keyName, val, RegistryValueKind.String);
        else if (val is string[])
          rk.SetValue(keyName, val, RegistryValueKind.MultiString);
      }
      finally
      {
        // Runs even when SetValue throws, so the key handle is released on every path.
        if (rk != null)
          rk.Close();
        rk = null;
      }
    }

    /// <summary>
    /// Returns defaultVal when the key does not exist yet or the named value is absent, so reads
    /// before any option is saved are served from the defaults. Otherwise the result is the raw
    /// stored object, which callers cast or convert.
    /// </summary>
    private static  object getRegistryValue(string keyName, object defaultVal)
    {
      RegistryKey rk = null;
      try
      {
        rk = Registry.CurrentUser.OpenSubKey(@"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings", true);
        if (rk == null)
          return defaultVal;
        object res = rk.GetValue(keyName, defaultVal);
        if (res == null)
          return defaultVal;
        return res;
      }
      finally
      {
        if (rk != null)
          rk.Close();
        rk = null;
      }
    }


    /// <summary>
    /// The getter clears the single sharingList instance, refills it from the stored multi-string
    /// on each read and returns that same instance, so a list obtained earlier changes on the next
    /// read. The setter keeps the given list as that instance and stores its contents. When nothing
    /// is stored the getter returns an empty list.
    /// </summary>
    public static List<string> SharingList
    {
      get 
      {
        sharingList.Clear();
        string[] list = (string[]) getRegistryValue("SharingList", null);
        if (list != null)
          sharingList.AddRange(list);
        return sharingList; 
      }
      set 
      { 
        sharingList = value;
        string[] list = sharingList.ToArray();
        setRegistryValue("SharingList", list); 
      }
    }

    /// <summary>
    /// Returns an empty array rather than null when nothing is stored.
    /// </summary>
    public static string[] SearchTextItems
    {
      get {
        string[] list = (string[])getRegistryValue("SearchTextItems", null);
        if (list != null)
          return list;
        else
          return new string[0];
      }
      set {
        setRegistryValue("SearchTextItems", value);
      }
    }

    public static string SearchText
    {
      get { return (string) getRegistryValue("SearchText", string.Empty); }
      set { setRegistryValue("SearchText", value); }
    }

    /// <summary>
    /// Held only in memory and false at each start; unlike the properties below, they are not
    /// written to the registry.
    /// </summary>
    internal static bool ClearSearch { get; set; } = false;
    internal static bool ClearRecent { get; set; } = false;

    /// <summary>
    /// Fallback values used by the getters when the registry holds no entry of that name. Changing
    /// one alters behaviour only for users who never saved that option.
    /// </summary>
    private static class Defaults
    {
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
      internal static System.Drawing.Font _templatesfont = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      internal static bool _saveAdxLog = true;
      internal static bool _lookinNamesInExchange = true;
      internal static bool _searchInBody = true;
      internal static bool _previewVisible = true;
      internal static bool _showFolderContent = true;
      internal static bool _usePlainText = false;
      internal static string templatesPath = Consts.DefaultTemplatesFileName;
    }

    internal static bool ShowWhenReading
    {
      // Convert.ToBoolean accepts both stored text such as "False" and the bool default, so the
      // same getter works before and after the first save.
      get { return Convert.ToBoolean(getRegistryValue("ShowWhenReading", Defaults._showWhenReading)); }
      set { setRegistryValue("ShowWhenReading", value);
      }
    }

    internal static bool ShowAddInToolBar
    {
      get { return Convert.ToBoolean(getRegistryValue("ShowAddInToolBar", Defaults._showAddInToolBar)); }
      set { setRegistryValue("ShowAddInToolBar", value);
      }
    }

    internal static int RegionPosition
    {
      // The int cast relies on the value having been written as DWORD by setRegistryValue.
      get { return (int)getRegistryValue("RegionPosition", Defaults._regionPosition); }
      set { setRegistryValue("RegionPosition", value);
      }
    }

    internal static bool DontShowDelete
    {
      get { return Convert.ToBoolean(getRegistryValue("DontShowDelete", Defaults._dontShowDelete)); }
      set { setRegistryValue("DontShowDelete", value);
      }
    }

    internal static bool DontShowAttach
    {
      get { return Convert.ToBoolean(getRegistryValue("DontShowAttach", Defaults._dontShowAttach)); }
      set { setRegistryValue("DontShowAttach", value);
      }
    }

    internal static bool ShowOnlyIfAttachFailed
    {
      // Stored under the name ShowIfAttachFailed, not the property name. Keep that string when
      // renaming so existing users keep their choice.
      get { return Convert.ToBoolean(getRegistryValue("ShowIfAttachFailed", Defaults._showOnlyIfAttachFailed)); }
      set { setRegistryValue("ShowIfAttachFailed", value);
      }
    }

    internal static int RememberLastSearchEntries
    {
      get { return (int) getRegistryValue("RememberLastSearchEntries", Defaults._rememberLastSearchEntries); }
      set {setRegistryValue("RememberLastSearchEntries", value);
      }
    }

    internal static int SortRecentBy
    {
      get { return (int)getRegistryValue("SortRecentBy", Defaults._sortRecentBy); }
      set {setRegistryValue("SortRecentBy", value);
      }
    }

    internal static int RememberLastRecentEntries
    {
      get { return (int)getRegistryValue("RememberLastRecentEntries", Defaults._rememberLastRecentEntries); }
      set { setRegistryValue("RememberLastRecentEntries", value); }
    }


    internal static  System.Drawing.Font TemplatesFont
    {
      get {
        System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
        // The default font is first turned into its invariant string, so both the stored and the
        // default case go through ConvertFromInvariantString. A missing entry, for example, yields
        // a new Calibri 11.25 point regular font.
        return (System.Drawing.Font) converter.ConvertFromInvariantString(getRegistryValue("TemplatesFont", converter.ConvertToInvariantString(Defaults._templatesfont)).ToString()); 
      }
      set 
      {
        System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
        setRegistryValue("TemplatesFont", converter.ConvertToInvariantString(value)); 
      }
    }

    internal static bool SearchInBody
    {
      get { return Convert.ToBoolean(getRegistryValue("SearchInBody", Defaults._searchInBody)); }
      set { setRegistryValue("SearchInBody", value);
      }
    }

    public static bool SaveAdxLog
    {
      get { return Convert.ToBoolean(getRegistryValue("SaveAdxLog", Defaults._saveAdxLog)); }
      set { setRegistryValue("SaveAdxLog", value);
      }
    }

    public static bool LookinNamesInExchange
    {
      get { return Convert.ToBoolean(getRegistryValue("LookinNamesInExchange", Defaults._lookinNamesInExchange)); }
      set { setRegistryValue("LookinNamesInExchange", value); }
    }

    internal static bool ShowFolderContent
    {
      get { return Convert.ToBoolean(getRegistryValue("ShowFolderContent", Defaults._showFolderContent)); }
      set { setRegistryValue("ShowFolderContent", value);
      }
    }

    internal static int SplitterPos
    {
      get { return (int) getRegistryValue("SplitterPos", Defaults._splitterPos); }
      set
      {
        // The position is saved only while the preview pane is shown, so the position from the
        // last time it was visible survives while it is hidden.
        if (PreviewVisible)
          setRegistryValue("SplitterPos", value);
      }
    }

    internal static bool PreviewVisible
    {
      get { return Convert.ToBoolean(getRegistryValue("PreviewVisible", Defaults._previewVisible)); }
      set
      {
        setRegistryValue("PreviewVisible", value);
      }
    }

    internal static bool UsePlainText
    {
      get { return Convert.ToBoolean(getRegistryValue("UsePlainText", Defaults._usePlainText)); }
      set
      {
        setRegistryValue("UsePlainText", value);
      }
    }

    public static string TemplatesDatabase
    {
      // Kept under the registry name TemplatesPath, defaulting to Consts.DefaultTemplatesFileName.
      get { return (string)getRegistryValue("TemplatesPath", Defaults.templatesPath); }
      set { setRegistryValue("TemplatesPath", value); }
    }

    internal static int ActivePageIndex
    {
      get { return (int)getRegistryValue("ActivePageIndex", 0); }
      set { setRegistryValue("ActivePageIndex", value);
      }
    }

    internal static int OptionsPageIndex
    {
      get { return (int)getRegistryValue("OptionsPageIndex", 0); }
      set
      {
        setRegistryValue("OptionsPageIndex", value);
      }
    }

    internal static void CheckDataBase()
    {
    }



    internal static string sharedPath = string.Empty;

    /// <summary>
    /// Backing list reused by SharingList; its identity changes only through the setter.
    /// </summary>
    static List<string> sharingList = new List<string>();
  }
}
