/*
 * Runs an Outlook add-in that fills text templates and inserts them into the mail being written,
 * whether in an inspector window or as an inline response in the explorer. The constructor hooks
 * the host module's lifecycle, keyboard and message events, and startup later posts a message that
 * builds and attaches the task pane forms. Shortcut keys and paste requests are sent through
 * module.SendMessage and handled in module_OnSendMessage, which finds the current pane form and
 * the mail it belongs to. A template is pasted by filling it into a RichEditControl, saving the
 * user's clipboard, putting the filled text on the clipboard and running the host's Paste command.
 * The saved clipboard is put back later, on key presses, on window deactivation or on the user's
 * own Paste. The static ProcessPaste flag, the clData snapshot, LicenseState and MailStatus are
 * shared by these paths.
 */
using ObroVik.MSO;
using ObroVik.OL;
using ObroVik.AddIns;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Templates;
using ObroVik.Extensions;
using ObroVik.NativeMethods;
using ObroVik.AddIns.olTemplatePhrases.Localization;
using ObroVik.OL.TextEditor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Drawing;
using System.IO;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Export.Rtf;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Word = Microsoft.Office.Interop.Word;
using NativeWinAPI = ObroVik.NativeMethods.WinAPI;

namespace olTemplatePhrases
{
  [ComVisible(false)]
  internal partial class AddinManager : IModule
  {
    /// <summary>
    /// Base of the private window message range; every message id below is an offset from it, so
    /// none of them collides with a system message number.
    /// </summary>
    private const int WmUser = 0x0400;
    /// <summary>
    /// Sent once from the startup thread so that initForms runs through module_OnSendMessage rather
    /// than on that background thread.
    /// </summary>
    private const int MsgInitForms = WmUser + 527;
    /// <summary>
    /// Asks module_OnSendMessage to run the host Paste command; an LParam of 1 also removes the
    /// cursor marker afterwards.
    /// </summary>
    private const int WmDoPaste = WmUser + 100;
    /// <summary>
    /// Carries a shortcut string: WParam is an unmanaged string buffer and LParam its length in
    /// characters. The handler owns the buffer and frees it.
    /// </summary>
    private const int WmDoShortcut = WmUser + 101;
    /// <summary>
    /// Asks module_OnSendMessage to put the user's saved clipboard back.
    /// </summary>
    private const int WmRestoreClipboard = WmUser + 102;

    /// <summary>
    /// Win32 GetWindow commands (next sibling and first child), used by the two window-tree
    /// searches.
    /// </summary>
    private const int GwHwndNext = 2;
    private const int GwChild = 5;

    /// <summary>
    /// When the filled template contains this text, doSetCursor finds each copy in the mail body,
    /// selects it and deletes it, so the caret ends up at the last one found.
    /// </summary>
    private const string CursorMarker = "~%CURSOR";
    /// <summary>
    /// A template whose text contains this prefix makes loadContactList fill ContactArr before the
    /// template is filled.
    /// </summary>
    private const string InsertRecipientMarker = "~%INSERT_RECIPIENT_";

    /// <summary>
    /// The Word bookmark that holds the signature block the host puts into a new mail.
    /// </summary>
    private const string SignatureBookmark = "_MailAutoSig";

    /// <summary>
    /// The host module supplies lifecycle events, window handles, SendMessage and
    /// RibbonControlExecute; events supplies the Outlook application events.
    /// </summary>
    private readonly ADXAddinModule module;
    private readonly ADXOutlookAppEvents events;
    /// <summary>
    /// Set by the constructor and returned by Getinstance, so static callers and the reply/forward
    /// handlers reach the live manager.
    /// </summary>
    private static AddinManager instance;

    /// <summary>
    /// Ribbon and command bar controls; each is created only when the host asks for it, in
    /// GetRibbonGroup, GetCommandBar or GetExplorerMainMenu.
    /// </summary>
    private ADXRibbonButton ribbonButton;
    private ADXRibbonGroup ribbonGroup;
    private ADXCommandBarButton commandBarButton;
    private ADXCommandBarPopup menuTools;
    private ADXCommandBarButton menuButton;

    /// <summary>
    /// These commands are bound to the built-in Reply, ReplyAll, Forward and Paste controls by
    /// IdMso, so their OnAction handlers run when the user clicks those controls.
    /// </summary>
    private ADXRibbonCommand adxRibbonCommandReply;
    private ADXRibbonCommand adxRibbonCommandReplyAll;
    private ADXRibbonCommand adxRibbonCommandForward;
    private ADXRibbonCommand adxRibbonCommandPaste;

    /// <summary>
    /// Set once GetRibbonGroup has added its buttons, so a second call does not add them again.
    /// </summary>
    private bool ribbonCreated;
    private ImageList imageCmdBar16;
    /// <summary>
    /// Snapshot of the user's clipboard taken before a template is placed on it. Null means there
    /// is nothing to restore. saveClipboardData never overwrites a pending snapshot.
    /// </summary>
    private ReadOnlyCollection<DataClip> clData = null;

    /// <summary>
    /// True while the add-in runs its own Paste. The deactivation handlers and the Paste command
    /// handler check it so they do not restore the user's clipboard in the middle of that paste.
    /// </summary>
    internal static bool ProcessPaste = false;
    /// <summary>
    /// Stays 0 unless initForms sets it to 0x10. With 0x10, shortcut messages are dropped and both
    /// paste methods show the trial form before they continue.
    /// </summary>
    internal int LicenseState = 0;

    /// <summary>
    /// The order matters: the ribbon commands are created here, before module_AddinInitialize
    /// attaches their OnAction handlers, and the module events are hooked before the host raises
    /// them.
    /// </summary>
    internal AddinManager(IMainModule mainModule)
    {
      instance = this;
      events = mainModule.GetEvents();
      module = mainModule.Instance;

      adxRibbonCommandInitialize();

      module.AddinInitialize += module_AddinInitialize;
      module.AddinStartupComplete += module_AddinStartupComplete;
      module.OnKeyDown += module_OnKeyDown;
      module.OnSendMessage += module_OnSendMessage;
      module.OnError += module_OnError;
      module.AddinBeginShutdown += module_AddinBeginShutdown;
      module.AddinFinalize += module_AddinFinalize;

      // Makes sure the "Rich Text Format" clipboard format is registered in this process before
      // template RTF is put on the clipboard.
      Win32ClipboardAPI.RegisterClipboardFormat("Rich Text Format");
    }

    internal static AddinManager Getinstance()
    {
      return instance;
    }

    internal ADXAddinModule Module
    {
      get
      {
        return module;
      }
    }

    private static Logger logger = null;

    /// <summary>
    /// Created lazily on first use, with the templates path, short product name and assembly
    /// version. module_AddinFinalize disposes it.
    /// </summary>
    public static Logger Logger
    {
      get
      {
        if (logger == null)
        {
          logger = new Logger(Consts.TemplatesPath, strings.ProductNameShort,
            Assembly.GetExecutingAssembly().GetName().Version.ToString(), false, false);
        }
        return logger;
      }
    }

    /// <summary>
    /// Built on first read as a 16x16 list. Index 0 is the template phrases bitmap and index 1 the
    /// second image. The command bar and menu buttons use index 0.
    /// </summary>
    internal ImageList ImageCmdBar16
    {
      get
      {
        if (imageCmdBar16 == null)
        {
          imageCmdBar16 = new ImageList(module.GetContainer());
          imageCmdBar16.ColorDepth = ColorDepth.Depth8Bit;
          imageCmdBar16.ImageSize = new Size(16, 16);
          imageCmdBar16.TransparentColor = Color.Transparent;
          imageCmdBar16.Images.Add(AddinImages.template_phrases_bmp);
          imageCmdBar16.Images.Add(AddinImages.TFO_16);
        }
        return imageCmdBar16;
      }
    }

    #region Inline response methods

    /// <summary>
    /// Records whether the current compose started as reply, reply-all or forward. The ribbon
    /// command handlers and the item-action events set it.
    /// </summary>
    internal ADXMailStatus MailStatus;
    private ADXOlFormsCollectionItem taskPaneItem;

    /// <summary>
    /// The pane item is created and configured once. InspectorMode is set again on every read from
    /// Settings.ShowWhenReading, so a changed setting applies from the next access on. The default
    /// layout is the bottom subpane; doSettingsChanged can move it to the right.
    /// </summary>
    internal ADXOlFormsCollectionItem TaskPaneItem
    {
      get
      {
        if (taskPaneItem == null)
        {
          taskPaneItem = OlTaskPanesManager.GetItem(typeof(FormOutlookInspectorRegion), item =>
          {
            item.AlwaysShowHeader = true;
            item.Cached = ADXOlCachingStrategy.NewInstanceForEachFolder;
            item.ExplorerItemTypes = ADXOlExplorerItemTypes.olMailItem;
            item.ExplorerLayout = ADXOlExplorerLayout.DockRight;
            item.FormClassName = "olTemplatePhrases.FormOutlookInspectorRegion";
            item.InspectorAllowedDropRegions = ADXOlInspectorAllowedDropRegions.BottomSubpane | ADXOlInspectorAllowedDropRegions.RightSubpane;
            item.InspectorItemTypes = ADXOlInspectorItemTypes.olMail;
            item.InspectorLayout = ADXOlInspectorLayout.BottomSubpane;
            item.IsHiddenStateAllowed = false;
            item.RestoreFromMinimizedState = true;
            item.UseOfficeThemeForBackground = false;
            item.RegionBorder = ADXRegionBorderStyle.None;
          });
        }
        if (Settings.ShowWhenReading)
          taskPaneItem.InspectorMode = ADXOlInspectorMode.Read | ADXOlInspectorMode.Compose;
        else
          taskPaneItem.InspectorMode = ADXOlInspectorMode.Compose;
        return taskPaneItem;
      }
    }

    internal ADXOlFormsManager FormsManager
    {
      get
      {
        return OlTaskPanesManager.GetFormsManager();
      }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Finds the pane form whose window handle equals that of the given explorer or inspector. If
    /// several match, the last one in the list wins. It returns null when the window has no handle,
    /// when nothing matches, or on an exception.
    /// </summary>
    private ADXOlForm GetForm(ADXOlFormsCollectionItem item, object explorerOrInspector)
    {
      Logger.AddMessage("GetForm start");
      try
      {
        ADXOlForm form = null;
        IntPtr hWnd = module.GetOutlookWindowHandle(explorerOrInspector);
        if (hWnd != IntPtr.Zero)
        {
          for (int i = 0; i < item.FormInstanceCount; i++)
          {
            ADXOlForm i_form = item.FormInstances(i);
            if ((i_form != null) && (i_form.CurrentOutlookWindowHandle == hWnd))
              form = i_form;
          }
        }
        return form;
      }
      catch (Exception e)
      {
        Logger.AddException("ADXOlForm GetForm", e);
        return null;
      }
    }

    /// <summary>
    /// When an inline reply opens in an explorer, the pane on that explorer is shown and marked as
    /// not standalone.
    /// </summary>
    private void events_ExplorerInlineResponseEx(object sender, object itemObject, object sourceObject)
    {
      Logger.AddMessage("events_ExplorerInlineResponseEx start");
      try
      {
        ADXOlForm form = GetForm(TaskPaneItem, sourceObject as Outlook._Explorer);
        if (form != null)
        {
          form.Show();
          (form as FormOutlookInspectorRegion).userControl.IsStandalone = false;
        }
        Logger.AddMessage("events_ExplorerInlineResponseEx OK");
      }
      catch (Exception e)
      {
        Logger.AddException("events_ExplorerInlineResponseEx", e);
      }
    }

    /// <summary>
    /// When the inline reply closes, the pane is hidden unless ShowWhenReading is set. In that case
    /// it stays visible and is marked standalone again.
    /// </summary>
    private void events_ExplorerInlineResponseCloseEx(object sender, object sourceObject)
    {
      Logger.AddMessage("events_ExplorerInlineResponseCloseEx");
      try
      {
        ADXOlForm form = GetForm(TaskPaneItem, sourceObject as Outlook._Explorer);
        if (form != null)
        {
          if (!Settings.ShowWhenReading)
            form.Hide();
          else
            (form as FormOutlookInspectorRegion).userControl.IsStandalone = true;
        }
        Logger.AddMessage("events_ExplorerInlineResponseCloseEx OK");
      }
      catch (Exception e)
      {
        Logger.AddException("events_ExplorerInlineResponseCloseEx", e);
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Leaving an explorer puts the user's clipboard back, unless the add-in's own paste is
    /// running. The restore is routed through SendMessage to module_OnSendMessage.
    /// </summary>
    private void events_ExplorerDeactivate(object sender, object explorer)
    {
      if (ProcessPaste == false && module != null)
      {
        try
        {
          module.SendMessage(WmRestoreClipboard, IntPtr.Zero, IntPtr.Zero);
        }
        catch (Exception E)
        {
          Logger.AddException("events_ExplorerDeactivate", E);
        }
      }
    }

    /// <summary>
    /// This handler and the two below only set MailStatus on the shared instance; they do not
    /// change the item.
    /// </summary>
    private void events_ProcessForward(object sender, adxItemActionEventArgs e)
    {
      Getinstance().MailStatus = ADXMailStatus.msForward;
    }

    private void events_ProcessReplyAll(object sender, adxItemActionEventArgs e)
    {
      Getinstance().MailStatus = ADXMailStatus.msReplyAll;
    }

    private void events_ProcessReply(object sender, adxItemActionEventArgs e)
    {
      Getinstance().MailStatus = ADXMailStatus.msReply;
    }

    /// <summary>
    /// Runs the setup in order. The logger follows the saved setting. The template database is
    /// recreated when the templates file exists. The item-action events are initialised before
    /// their handlers are attached. The application and ribbon handlers are wired up. Last, the
    /// utility class is given the application and profile name, which later code reads through
    /// adxOutlookUtils.Application.
    /// </summary>
    private void module_AddinInitialize(object sender, EventArgs e)
    {
      Logger.Enabled = Settings.SaveAdxLog;
      Logger.AddMessage("AddinModule_AddinInitialize");

      FalseForm.InitThread();

      if (File.Exists(Consts.TemplatesFileName))
      {
        // Try to clear old data from DB. Recreate DB
        File.Delete(SQLiteAccessor.FullDatabaseFileName(new TemplateInfo(TemplateStatus.Active, "")));
        SQLiteAccessor.CreateDatabase(new TemplateInfo(TemplateStatus.Active, ""));
      }

      // Init must come before the three subscriptions below, because they go through
      // adxOutlookEvents.Instance.
      adxOutlookEvents.Init(events, module);

      adxOutlookEvents.Instance.ProcessReply += new EventHandler<adxItemActionEventArgs>(events_ProcessReply);

      adxOutlookEvents.Instance.ProcessReplyAll += new EventHandler<adxItemActionEventArgs>(events_ProcessReplyAll);

      adxOutlookEvents.Instance.ProcessForward += new EventHandler<adxItemActionEventArgs>(events_ProcessForward);
      
      events.ExplorerInlineResponseEx += events_ExplorerInlineResponseEx;
      events.InspectorDeactivate += events_InspectorDeactivate;
      events.ExplorerDeactivate += events_ExplorerDeactivate;
      events.ExplorerInlineResponseCloseEx += events_ExplorerInlineResponseCloseEx;
      events.Quit += events_Quit;

      adxRibbonCommandReply.OnAction += onCommandReplyAction;
      adxRibbonCommandReplyAll.OnAction += onCommandReplyAllAction;
      adxRibbonCommandForward.OnAction += onCommandForwardAction;
      adxRibbonCommandPaste.OnAction += onCommandPasteAction;

      ObroVik.AddIns.Common.OL.adxOutlookUtils.Initialize(module.HostApplication as Outlook._Application, module.OutlookProfileName);
      Logger.AddMessage("AddinModule_AddinInitialize finish");
    }

    /// <summary>
    /// Behaves like events_ExplorerDeactivate for inspector windows, but this handler has no
    /// try/catch of its own.
    /// </summary>
    private void events_InspectorDeactivate(object sender, object inspector, string folderName)
    {
      if (ProcessPaste == false && module != null)
      {
        module.SendMessage(WmRestoreClipboard, IntPtr.Zero, IntPtr.Zero);
      }
    }

    /// <summary>
    /// With host major version 14 or higher and this shutdown behaviour set, Quit runs the two
    /// shutdown handlers directly; otherwise they are left to the module.
    /// </summary>
    private void events_Quit(object sender, EventArgs e)
    {
      if (module.HostMajorVersion >= 14 && module.OutlookShutdownBehavior == OutlookShutdownBehavior.PerformAdditinalClosingSteps)
      {
        module_AddinBeginShutdown(this, EventArgs.Empty);
        module_AddinFinalize(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Binds commands to the built-in Reply, ReplyAll and Forward controls on explorer, read and
    /// compose ribbons. Paste is bound only on read and compose ribbons.
    /// </summary>
    private void adxRibbonCommandInitialize()
    {
      this.adxRibbonCommandReply = new ADXRibbonCommand(this.module.GetContainer());
      this.adxRibbonCommandReply.Id = "adxRibbonCommand_1a8dfe13cd0644b4863b15db5637c0a4";
      this.adxRibbonCommandReply.IdMso = "Reply";
      this.adxRibbonCommandReply.Ribbons = ADXRibbons.msrOutlookExplorer | ADXRibbons.msrOutlookMailRead | ADXRibbons.msrOutlookMailCompose;

      this.adxRibbonCommandReplyAll = new ADXRibbonCommand(this.module.GetContainer());
      this.adxRibbonCommandReplyAll.Id = "adxRibbonCommand_9186d621124941249ce351ff15abca4f";
      this.adxRibbonCommandReplyAll.IdMso = "ReplyAll";
      this.adxRibbonCommandReplyAll.Ribbons = ADXRibbons.msrOutlookExplorer | ADXRibbons.msrOutlookMailRead | ADXRibbons.msrOutlookMailCompose;

      this.adxRibbonCommandForward = new ADXRibbonCommand(this.module.GetContainer());
      this.adxRibbonCommandForward.Id = "adxRibbonCommand_959d82cb0842451c8a6a11135920d991";
      this.adxRibbonCommandForward.IdMso = "Forward";
      this.adxRibbonCommandForward.Ribbons = ADXRibbons.msrOutlookExplorer | ADXRibbons.msrOutlookMailRead | ADXRibbons.msrOutlookMailCompose;

      this.adxRibbonCommandPaste = new ADXRibbonCommand(this.module.GetContainer());
      this.adxRibbonCommandPaste.Id = "adxRibbonCommand_a28dfca180e7487297d4544c7b18bc51";
      this.adxRibbonCommandPaste.IdMso = "Paste";
      this.adxRibbonCommandPaste.Ribbons = ADXRibbons.msrOutlookMailRead | ADXRibbons.msrOutlookMailCompose;

    }

    /// <summary>
    /// On an unsupported host version it warns and returns, so the forms are not set up and the
    /// database is not checked. Otherwise a short-lived STA thread waits 500 ms and then sends
    /// MsgInitForms, so initForms runs later through the message handler. CheckDataBase runs right
    /// away.
    /// </summary>
    private void module_AddinStartupComplete(object sender, EventArgs e)
    {
      Logger.AddMessage("AddinModule_AddinStartupComplete");

      if (adxOutlookUtils.Application.appVersion == OutlookVersion.UNSUPPORTED)
      {
        string CurVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        Messages.ShowWarning(AddinImages.template_phrases, string.Format(messages.msgNotSupportVersion, strings.ProductName, CurVersion), strings.ProductName);
        return;
      }

      var t = new Thread(() =>
      {
        Thread.Sleep(500);
        Module.SendMessage(MsgInitForms);
      });
      t.SetApartmentState(ApartmentState.STA);
      t.Start();

      Settings.CheckDataBase();

      Logger.AddMessage("AddinModule_AddinStartupComplete finish");
    }

    /// <summary>
    /// Ctrl+C drops the pending snapshot, so the user's new copy is not replaced by an older
    /// restore. A non-Ctrl key, or Ctrl+V, outside a window of class "Net UI Tool Window" restores
    /// the clipboard first. Ctrl+Shift+digit picks a template shortcut.
    /// </summary>
    private void module_OnKeyDown(object sender, ADXKeyDownEventArgs e)
    {
      if (e.Ctrl && e.VirtualKey == 0x43) //ctrl + c
      {
        clData = null;
      }

      if (!e.Ctrl && NativeWinAPI.GetWindowClassName(NativeWinAPI.GetActiveWindow()) != "Net UI Tool Window")
      {
        restoreClipboardData();
      }

      if ((e.Ctrl && e.VirtualKey == 0x56) && NativeWinAPI.GetWindowClassName(NativeWinAPI.GetActiveWindow()) != "Net UI Tool Window")
      {
        restoreClipboardData();
      }

      if (e.Ctrl && e.Shift)
      {
        Logger.AddMessage("Ctrl = " + e.Ctrl.ToString() + " Shift = " + e.Shift.ToString() + " VirtualKey = " + string.Format("{0:X}", e.VirtualKey));
        // Virtual keys 0x30–0x39 are the top-row digits and 0x60–0x69 the numpad digits. Digit 0
        // maps to item 10. Handled is true only if a matching shortcut was found and sent, so
        // other keys pass on to the host.
        if (e.VirtualKey == 0x30 || e.VirtualKey == 0x60) e.Handled = tryHandleShortCut(ui.shortCutItem10);
        if (e.VirtualKey == 0x31 || e.VirtualKey == 0x61) e.Handled = tryHandleShortCut(ui.shortCutItem1);
        if (e.VirtualKey == 0x32 || e.VirtualKey == 0x62) e.Handled = tryHandleShortCut(ui.shortCutItem2);
        if (e.VirtualKey == 0x33 || e.VirtualKey == 0x63) e.Handled = tryHandleShortCut(ui.shortCutItem3);
        if (e.VirtualKey == 0x34 || e.VirtualKey == 0x64) e.Handled = tryHandleShortCut(ui.shortCutItem4);
        if (e.VirtualKey == 0x35 || e.VirtualKey == 0x65) e.Handled = tryHandleShortCut(ui.shortCutItem5);
        if (e.VirtualKey == 0x36 || e.VirtualKey == 0x66) e.Handled = tryHandleShortCut(ui.shortCutItem6);
        if (e.VirtualKey == 0x37 || e.VirtualKey == 0x67) e.Handled = tryHandleShortCut(ui.shortCutItem7);
        if (e.VirtualKey == 0x38 || e.VirtualKey == 0x68) e.Handled = tryHandleShortCut(ui.shortCutItem8);
        if (e.VirtualKey == 0x39 || e.VirtualKey == 0x69) e.Handled = tryHandleShortCut(ui.shortCutItem9);
      }

    }

    /// <summary>
    /// Returns true only when a pane form is current, the user is writing inline or the form
    /// belongs to an inspector, and the templates tab knows the shortcut. In that case it sends the
    /// shortcut message.
    /// </summary>
    private bool tryHandleShortCut(string shortCut)
    {
      bool result = false;
      FormOutlookInspectorRegion outlookRegion = TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion;
      if (outlookRegion == null)
        outlookRegion = TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion;

      if (outlookRegion != null)
      {
        if (IsInlineResponse || (outlookRegion.InspectorObj != null))
        {
          if (outlookRegion.userControl != null && outlookRegion.userControl.TabTemplates.isShortCutExist(shortCut))
          {
            result = true;
            sendShortCutMsg(shortCut);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Dispatches the add-in's private messages. Every shortcut message frees its string buffer
    /// before any other work, including when LicenseState is 0x10 and the shortcut is dropped.
    /// </summary>
    private void module_OnSendMessage(object sender, ADXSendMessageEventArgs e)
    {
      if (e.Message == WmDoShortcut)
      {
        if (LicenseState == 0x10)
        {
          Marshal.FreeHGlobal(e.WParam);
          return;
        }

        string s = "";
        // LParam holds the character count from sendShortCutMsg; for "abc" it is 3, and
        // PtrToStringAuto reads exactly three characters.
        int size = e.LParam.ToInt32();
        s = Marshal.PtrToStringAuto(e.WParam, size);

        // Free the hGlobal we created earlier in the PostMessage call.
        Marshal.FreeHGlobal(e.WParam);

        FormOutlookInspectorRegion region = (TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion);
        if (region == null)
          region = TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion;
        if (region != null)
        {
          // In an inspector, the shortcut is applied only when the current item is an unsent mail
          // item. Both COM references are released in nested finally blocks. An explorer pane,
          // which is an inline reply, applies it directly.
          Outlook._Inspector inspector = region.InspectorObj as Outlook._Inspector;
          if (inspector != null)
          {
            Logger.AddMessage("module_OnSendMessage inspector != null");
            object item = inspector.CurrentItem;
            if (item != null)
            {
              try
              {
                Outlook._MailItem mail = item as Outlook._MailItem;
                if (mail != null)
                {
                  try
                  {
                    if (!mail.Sent)
                    {
                      region.userControl.DoHandleShortcut(s);
                    }
                    else
                    {
                      Logger.AddMessage("module_OnSendMessage mail.Sent true!!!");
                    }
                  }
                  finally
                  {
                    Marshal.ReleaseComObject(mail);
                  }
                }
                else
                  Logger.AddMessage("module_OnSendMessage _MailItem is null");
              }
              finally
              {
                Marshal.ReleaseComObject(item);
              }
            }
            else
            {
              Logger.AddMessage("module_OnSendMessage CurrentItem is null");
            }
            return;
          }
          else if ((region.ExplorerObj as Outlook._Explorer) != null)
          {
            if (region.userControl != null)
            {
              region.userControl.DoHandleShortcut(s);
            }
            return;
          }
          else
          {
            Logger.AddMessage("module_OnSendMessage explorer is null");
            return;
          }
        }
        else
        {
          Logger.AddMessage("module_OnSendMessage activeRegion is null");
          return;
        }
      }
      else if (e.Message == WmRestoreClipboard)
      {
        restoreClipboardData();
      }
      else if (e.Message == WmDoPaste)
      {
        Logger.AddMessage("Consts.WM_DOPASTE start");
        FormOutlookInspectorRegion region = (TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion);
        if (region == null)
          region = TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion;

        if (region != null)
        {
          Outlook._Inspector inspector = region.InspectorObj as Outlook._Inspector;
          if (inspector != null)
          {
            IntPtr hwnd = IntPtr.Zero;
            ProcessPaste = true;
            hwnd = module.GetOutlookWindowHandle(inspector);
            if (hwnd != IntPtr.Zero)
            {
              NativeWinAPI.SetFocus(hwnd);
            }
            module.RibbonControlExecute("Paste");
            ProcessPaste = false;
            Logger.AddMessage("Consts.WM_DOPASTE ok");
            if (e.LParam.ToInt32() == 1)
            {
              doSetCursor();
            }
            hwnd = module.GetOutlookWindowHandle(inspector);
            if (hwnd != IntPtr.Zero)
            {
              NativeWinAPI.SetFocus(hwnd);
            }
          }
          else
          {
            Outlook._Explorer explorer = region.ExplorerObj as Outlook._Explorer;
            if (explorer != null)
            {
              ProcessPaste = true;
              module.RibbonControlExecute("Paste");
              ProcessPaste = false;

              IntPtr hwnd = IntPtr.Zero;
              if (e.LParam.ToInt32() == 1)
              {
                doSetCursor();
              }
              hwnd = module.GetOutlookWindowHandle(explorer);
              if (hwnd != IntPtr.Zero)
              {
                NativeWinAPI.SetFocus(hwnd);
              }
            }
          }
        }
      }
      else if (e.Message == MsgInitForms)
      {
        initForms();
      }
    }

    /// <summary>
    /// Removes every cursor marker, first in the inspector's Word document and then in the
    /// explorer's active inline reply, reading both through late binding. When a Find on a Range
    /// succeeds, the range is redefined to the matched text. Selecting it and setting its text to
    /// empty therefore leaves the caret where the marker was. The loop repeats until no marker is
    /// left.
    /// </summary>
    private void doSetCursor()
    {
      try
      {
        FormOutlookInspectorRegion region = (TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion);
        if (region == null)
          region = TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion;

        Outlook._Inspector inspector = region.InspectorObj as Outlook._Inspector;
        if (inspector != null)
        {
          Word._Document activeDoc = inspector.WordEditor as Word._Document;
          if (activeDoc != null)
          {
            try
            {
              Word.Range range = activeDoc.Content;

              if (range != null)
              {
                try
                {
                  Word.Find find = null;

                  find = range.Find;
                  try
                  {
                    find.ClearFormatting();
                    find.Text = CursorMarker;
                    // Type.Missing fills all fifteen optional Execute arguments, so the search
                    // uses only the Text and formatting set just above.
                    object missing = Type.Missing;
                    while (find.Execute(ref missing, ref missing, ref missing, ref missing, ref missing,
                      ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                      ref missing, ref missing, ref missing, ref missing))
                    {
                      range.Select();
                      range.Text = "";
                    }
                  }
                  finally
                  {
                    if (find != null)
                    {
                      Marshal.ReleaseComObject(find);
                    }
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(range);
                }
              }
            }
            finally
            {
              Marshal.ReleaseComObject(activeDoc);
            }
          }
          else
          {
            Logger.AddMessage("AddinModule.DoPaste() WordEditor is NULL!");
          }
        }

        // Runs even when an inspector was handled above. A pane attached to an inspector is
        // expected to have no explorer, so this part then does nothing.
        Outlook.Explorer explorer = region.ExplorerObj as Outlook.Explorer;
        if (explorer != null)
        {
          Outlook._MailItem inlineResponse = (Outlook._MailItem)explorer.GetType().InvokeMember("ActiveInlineResponse", BindingFlags.GetProperty, null, explorer, null);
          if (inlineResponse != null)
          {
            try
            {
              Word._Document activeDoc = null;

              activeDoc = (Word._Document)explorer.GetType().InvokeMember("ActiveInlineResponseWordEditor", BindingFlags.GetProperty, null, explorer, null);
              if (activeDoc != null)
              {
                try
                {
                  Word.Range range = activeDoc.Content;
                  if (range != null)
                  {
                    try
                    {
                      Word.Find find = null;
                      find = range.Find;
                      try
                      {
                        find.ClearFormatting();
                        find.Text = CursorMarker;
                        object missing = Type.Missing;
                        while (find.Execute(ref missing, ref missing, ref missing, ref missing, ref missing,
                          ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                          ref missing, ref missing, ref missing, ref missing))
                        {
                          range.Select();
                          range.Text = "";
                        }
                      }
                      finally
                      {
                        if (find != null)
                        {
                          Marshal.ReleaseComObject(find);
                        }
                      }
                    }
                    finally
                    {
                      Marshal.ReleaseComObject(range);
                    }
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(activeDoc);
                }
              }
              else
              {
                Logger.AddMessage("DoSetCursor() WordEditor is NULL!");
              }

              Logger.AddMessage("DoSetCursor() ok");
            }
            catch (Exception E)
            {
              Logger.AddException("DoSetCursor()", E);
            }
            finally
            {
              Marshal.ReleaseComObject(inlineResponse);
            }
          }
        }
      }
      catch (Exception E)
      {
        Logger.AddException("DoSetCursor()", E);
      }
    }

    /// <summary>
    /// Marks the module error as handled and logs only its inner exception, so such errors go to
    /// the log instead of to the user.
    /// </summary>
    private void module_OnError(ADXErrorEventArgs e)
    {
      e.Handled = true;
      Logger.AddException("AddinModule_OnError", e.ADXError.InnerException);
    }

    /// <summary>
    /// Disposing the item-action event wrapper ends the ProcessReply, ProcessReplyAll and
    /// ProcessForward callbacks.
    /// </summary>
    private void module_AddinBeginShutdown(object sender, EventArgs e)
    {
      adxOutlookEvents.Dispose();
    }

    private void module_AddinFinalize(object sender, EventArgs e)
    {
      Logger.AddMessage("AddinModule_AddinFinalize");
      Logger.Dispose();
    }

    /// <summary>
    /// The ribbon buttons reuse the command bar click handlers and pass a null sender.
    /// </summary>
    private void ribbonButtonManage_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      onCommandBarButtonManageClick(null);
    }

    private void ribbonButtonOptions_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      onCommandBarButtonOptionsClick(null);
    }

    #endregion

    #region Click methods

    private FormManageTemplates formManageTemplates;

    /// <summary>
    /// Checks the host version and activation first. The dialog is created for this click and
    /// disposed afterwards, so formManageTemplates is non-null only while it is open; that is when
    /// doSettingsChanged can reach it. DialogResult.Ignore opens a support mail.
    /// </summary>
    private void onCommandBarButtonManageClick(object sender)
    {
      if (adxOutlookUtils.Application.appVersion == OutlookVersion.UNSUPPORTED)
      {
        string CurVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        Messages.ShowWarning(AddinImages.template_phrases, string.Format(messages.msgNotSupportVersion, strings.ProductName, CurVersion), strings.ProductName);
        return;
      }

      if (!checkActivate(true)) return;

      if (formManageTemplates == null) formManageTemplates = new FormManageTemplates();
      if (formManageTemplates.ShowDialogEx() == DialogResult.Ignore)
        using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
          adxThreadInfo.OpenSupportEmail();

      if (formManageTemplates != null)
      {
        formManageTemplates.Dispose();
        formManageTemplates = null;
      }
    }

    /// <summary>
    /// Opens the options dialog modally, shown in the taskbar, and disposes it afterwards. It has
    /// no activation check, unlike the manage dialog.
    /// </summary>
    private void onCommandBarButtonOptionsClick(object sender)
    {
      if (adxOutlookUtils.Application.appVersion == OutlookVersion.UNSUPPORTED)
      {
        string CurVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        Messages.ShowWarning(AddinImages.template_phrases, string.Format(messages.msgNotSupportVersion, strings.ProductName, CurVersion), strings.ProductName);
        return;
      }

      FormOptions formOptions;

      formOptions = new FormOptions(null);
      formOptions.ShowInTaskbar = true;
      formOptions.ShowDialogEx();

      if (formOptions != null)
      {
        formOptions.Dispose();
        formOptions = null;
      }
    }

    /// <summary>
    /// Check if the version activated.
    /// </summary>
    /// <returns>Returns true when the version is activated or the trial is still running.</returns>
    private static bool checkActivate(bool showTrial)
    {
      // An activated version or one or more trial days left returns true. Otherwise the trial form
      // is shown only when showTrial is set, and false is returned.
      using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
      {
        if (adxThreadInfo.ActivatedVersion) return true;

        if (adxThreadInfo.TrialDays >= 1) return true;

        if (showTrial)
          adxThreadInfo.ShowTrialForm();
      }

      return false;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Guards initForms so it runs its setup once, even if MsgInitForms arrives more than once.
    /// </summary>
    private bool formsInitialized = false;

    /// <summary>
    /// Reads TaskPaneItem, which creates the pane item, and applies the layout settings. It then
    /// checks the licence: a non-working version disables the pane and sets LicenseState to 0x10.
    /// An unactivated trial with five days or fewer shows the trial form when the start mode is not
    /// N_A, and with zero or fewer days sets 0x10. Finally it attaches the pane to the active
    /// explorer and releases every COM object it read.
    /// </summary>
    private void initForms()
    {
      if (formsInitialized)
      {
        return;
      }
      formsInitialized = true;
      bool init = (TaskPaneItem != null);

      doSettingsChanged();

      using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
      {
        if (!adxThreadInfo.WorkingVersion)
        {
          TaskPaneItem.Enabled = false;
          LicenseState = 0x10;
        }
        else
        {
          if (!adxThreadInfo.ActivatedVersion && adxThreadInfo.TrialDays <= 5 && module.StartMode != ADXStartMode.N_A)
            adxThreadInfo.ShowTrialForm();

          if (!adxThreadInfo.ActivatedVersion && adxThreadInfo.TrialDays <= 0)
            LicenseState = 0x10;
        }
      }

      Outlook.Explorer activeExplorer = null;
      object inlineResponse = null;

      try
      {
        activeExplorer = adxOutlookUtils.Application.outlookApp.ActiveExplorer();
        
        try
        {
          inlineResponse = activeExplorer.GetType().InvokeMember("ActiveInlineResponse", BindingFlags.Instance | BindingFlags.GetProperty, null, activeExplorer, new object[] { });
        }
        catch (Exception)
        {
          //skip excepiton
        }
        TaskPaneItem.ApplyTo(activeExplorer);
      }
      catch (Exception e)
      {
        Logger.AddException("AddinModule_AddinStartupComplete", e);
      }
      finally
      {
        if (inlineResponse != null)
        {
          Marshal.ReleaseComObject(inlineResponse);
        }
        inlineResponse = null;

        if (activeExplorer != null)
        {
          Marshal.ReleaseComObject(activeExplorer);
        }
        activeExplorer = null;
      }
    }

    /// <summary>
    /// With show set, it attaches the pane to every explorer and inspector. Otherwise it hides the
    /// pane on explorers without an inline reply and on inspectors whose item is already sent. COM
    /// collections are indexed from 1. An error on one element is logged and the loop goes on.
    /// </summary>
    public void TryShowPane(bool show)
    {
      Outlook.Explorers explorers = null;
      Outlook.Inspectors inspectors = null;

      try
      {
        if (TaskPaneItem != null)
        {
          doSettingsChanged();

          explorers = adxOutlookUtils.Application.outlookApp.Explorers;
          int count = explorers.Count;

          if (count > 0)
            for (int i = 1; i <= count; i++)
            {
              Outlook.Explorer explorer = null;
              object inlResponse = null;

              try
              {
                explorer = (Outlook.Explorer)explorers[i];
                if (explorer != null)
                {
                  if (show)
                    TaskPaneItem.ApplyTo(explorer);
                  else
                  {
                    try
                    {
                      inlResponse = explorer.GetType().InvokeMember("ActiveInlineResponse", BindingFlags.Instance | BindingFlags.GetProperty, null, explorer, new object[] { });
                    }
                    catch (Exception)
                    {
                      //skip excepiton
                    }

                    if (inlResponse == null)
                    {
                      ADXOlForm form = GetForm(TaskPaneItem, explorer);
                      if (form != null)
                      {
                        form.Hide();
                      }
                    }
                  }
                }
              }
              catch (Exception e)
              {
                Logger.AddException("AddinManager.TryShowPane explorers loop", e);
              }
              finally
              {
                if (explorer != null)
                {
                  Marshal.ReleaseComObject(explorer);
                }
                explorer = null;
              }
            }

          inspectors = adxOutlookUtils.Application.outlookApp.Inspectors;
          int cntInsp = inspectors.Count;

          if (cntInsp > 0)
            for (int i = 1; i <= cntInsp; i++)
            {
              Outlook.Inspector inspector = null;
              object item = null;

              try
              {
                inspector = (Outlook.Inspector)inspectors[i];
                if (inspector != null)
                {
                  if (show)
                    TaskPaneItem.ApplyTo(inspector);
                  else
                  {
                    item = inspector.CurrentItem;
                    if (item == null)
                    {
                      // Continue leaves the try block through its finally, so the inspector is
                      // still released when the item is null.
                      continue;
                    }
                    bool isSent = false;
                    try
                    {
                      // Sent is read by late binding because the item need not be a mail item. If
                      // the read fails, isSent stays false and the pane is left as it is.
                      isSent = (bool)item.GetType().InvokeMember("Sent", System.Reflection.BindingFlags.GetProperty, null, item, null);
                    }
                    catch (Exception)
                    {
                      //skip excepiton
                    }
                    if (isSent)
                    {
                      ADXOlForm form = GetForm(TaskPaneItem, inspector);
                      if (form != null)
                      {
                        form.Hide();
                      }
                    }
                  }
                }
              }
              catch (Exception e)
              {
                Logger.AddException("AddinManager.TryShowPane inspectors loop", e);
              }
              finally
              {
                if (inspector != null)
                {
                  Marshal.ReleaseComObject(inspector);
                }
                inspector = null;

                if (item != null)
                {
                  Marshal.ReleaseComObject(item);
                }
                item = null;
              }
            }
        }
      }
      catch (Exception e)
      {
        Logger.AddException("AddinManager.TryShowPane", e);
      }
      finally
      {
        if (explorers != null)
        {
          Marshal.ReleaseComObject(explorers);
        }
        explorers = null;

        if (inspectors != null)
        {
          Marshal.ReleaseComObject(inspectors);
        }
        inspectors = null;

      }
    }

    /// <summary>
    /// True only when the active explorer returns a non-null ActiveInlineResponse. If that read
    /// fails, or the explorer cannot be obtained, the result is false. Both COM objects are
    /// released before returning.
    /// </summary>
    public bool IsInlineResponse
    {
      get
      {
        bool result = false;
        Outlook.Explorer explorer = null;
        object inlineResponse = null;
        try
        {
          explorer = adxOutlookUtils.Application.outlookApp.ActiveExplorer();
          try
          {
            inlineResponse = explorer.GetType().InvokeMember("ActiveInlineResponse", BindingFlags.Instance | BindingFlags.GetProperty, null, explorer, new object[] { });
          }
          catch (Exception)
          {
            //skip excepiton
          }
          if (inlineResponse != null)
          {
            result = true;
          }
          else
          {
            result = false;
          }
        }
        catch (Exception e)
        {
          Logger.AddException("IsInlineResponse", e);
        }
        finally
        {
          if (inlineResponse != null)
          {
            Marshal.ReleaseComObject(inlineResponse);
          }
          inlineResponse = null;
          if (explorer != null)
          {
            Marshal.ReleaseComObject(explorer);
          }
          explorer = null;
        }
        return result;
      }
    }

    /// <summary>
    /// The unmanaged copy made here belongs to module_OnSendMessage, which frees it on every
    /// WmDoShortcut path. LParam carries text.Length in characters, which matches what
    /// PtrToStringAuto reads back.
    /// </summary>
    private void sendShortCutMsg(string text)
    {
      IntPtr wParam = Marshal.StringToHGlobalAuto(text);
      IntPtr lParam = new IntPtr(text.Length);
      module.SendMessage(WmDoShortcut, wParam, lParam);
    }

    /// <summary>
    /// Sends the sender's ShortcutText down the same message path as the Ctrl+Shift+digit keys.
    /// </summary>
    private void commonShortCutAction(object sender)
    {
      sendShortCutMsg((sender as ObroVik.MSO.ADXKeyboardShortcut).ShortcutText);
    }

    private void onCommandReplyAction(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e)
    {
      MailStatus = ADXMailStatus.msReply;
    }

    private void onCommandReplyAllAction(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e)
    {
      MailStatus = ADXMailStatus.msReplyAll;
    }

    private void onCommandForwardAction(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e)
    {
      MailStatus = ADXMailStatus.msForward;
    }

    /// <summary>
    /// A Paste the user starts puts the user's saved clipboard back first, so the user's own
    /// content is pasted and not the last template. The add-in's own paste is skipped through
    /// ProcessPaste.
    /// </summary>
    private void onCommandPasteAction(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e)
    {
      if (!ProcessPaste)
      {
        restoreClipboardData();
      }
    }

    /// <summary>
    /// Saves only when no snapshot is pending. After one template paste, a second one keeps the
    /// user's original data instead of saving the first template's text.
    /// </summary>
    private void saveClipboardData()
    {
      if (clData == null)
      {
        clData = ClipboardHelper.SaveClipboard();
      }
    }

    /// <summary>
    /// The snapshot is cleared only if RestoreClipboard reports success, so a failed restore is
    /// tried again at the next trigger.
    /// </summary>
    private void restoreClipboardData()
    {
      if (clData != null)
      {
        if (ClipboardHelper.RestoreClipboard(clData))
        {
          clData = null;
        }
      }
    }

    /// <summary>
    /// A RegionPosition of 0 puts the pane in the right subpane and any other value in the bottom
    /// one. The open manage dialog and every live pane form are then told of the change.
    /// ClearRecent is reset after these notifications, so later calls start with it false.
    /// </summary>
    private void doSettingsChanged()
    {
      if (Settings.ShowWhenReading)
        TaskPaneItem.InspectorMode = ADXOlInspectorMode.Read | ADXOlInspectorMode.Compose;
      else
        TaskPaneItem.InspectorMode = ADXOlInspectorMode.Compose;

      if (Settings.RegionPosition == 0)
        TaskPaneItem.InspectorLayout = ADXOlInspectorLayout.RightSubpane;
      else
        TaskPaneItem.InspectorLayout = ADXOlInspectorLayout.BottomSubpane;

      if (formManageTemplates != null && !formManageTemplates.IsDisposed
        && formManageTemplates.userControl != null)
        formManageTemplates.userControl.DoSettingsChanged();

      FormOutlookInspectorRegion fr = null;
      for (int i = 0; i < TaskPaneItem.FormInstanceCount; i++)
      {
        fr = TaskPaneItem.FormInstances(i) as FormOutlookInspectorRegion;
        if (fr != null && !fr.IsDisposed && fr.userControl != null)
          fr.userControl.DoSettingsChanged();
      }

      Settings.ClearRecent = false;
    }

    /// <summary>
    /// Contact cache filled on first need by doProcessLoadContacts. loadContactList reloads it only
    /// while it is empty, so a load that finds no contacts is tried again next time.
    /// </summary>
    public List<OlContact> ContactArr = new List<OlContact>();

    /// <summary>
    /// Runs under the progress dialog. It replaces ContactArr with the default Contacts folder,
    /// then, unless cancelled and only if LookinNamesInExchange is set, appends the address-list
    /// users. On an exception the log gets the error and ContactArr keeps whatever was assigned
    /// before it.
    /// </summary>
    private void doProcessLoadContacts(ProgressEventArgs ex)
    {
      try
      {
        Logger.AddMessage("AddinManager.doProcessLoadContacts begin"); 
        ContactArr = accessContacts(ex);
        Logger.AddMessage("    AddinManager.doProcessLoadContacts accessContacts done");
        if (!ex.Cancel)
        {
          if (Settings.LookinNamesInExchange)
          {
            ContactArr.AddRange(accessContactsGAL(ex));
            Logger.AddMessage("    AddinManager.doProcessLoadContacts accessContactsGAL done");
          }
        }
        Logger.AddMessage("AddinManager.doProcessLoadContacts end"); 
      }
      catch (Exception e)
      {
        Logger.AddException("DoProcessLoadContacts", e);
      }
    }

    /// <summary>
    /// Loads contacts only for templates that contain the insert-recipient marker, and only while
    /// the cache is empty.
    /// </summary>
    private void loadContactList(string templateText)
    {
      if (templateText.Contains(InsertRecipientMarker) && ContactArr.Count == 0)
      {
        ProgressForm.DialogExecute(new ProgressMethod(doProcessLoadContacts), true);
      }
    }

    /// <summary>
    /// Reads the contacts of the user's default Contacts folder. Progress counts the folder's items,
    /// and Cancel is checked after each one. Items that are not contacts, such as distribution
    /// lists, are passed over.
    /// </summary>
    private List<OlContact> accessContacts(ProgressEventArgs ex)
    {
      List<OlContact> ContactArr = new List<OlContact>();

      // The Session is released in the outermost finally, after the folder and its items.
      Outlook._NameSpace olNS = (module.HostApplication as Outlook._Application).Session;
      if (olNS != null)
      {
        try
        {
          Outlook.MAPIFolder olFolder = olNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
          try
          {
            Outlook.Items olItems = olFolder.Items;
            try
            {
              ex.MaxValue = olItems.Count;
              Logger.AddMessage("        accessContacts load items count = " + olItems.Count.ToString());

              // Count is read again on each pass. Each item is released before Cancel is checked,
              // so a cancel never leaves a COM reference behind.
              for (int i = 1; i <= olItems.Count; i++)
              {
                ex.UpdatePosition(i);

                object o = olItems[i];
                try
                {
                  Outlook.ContactItem contact = o as Outlook.ContactItem;
                  if (contact != null)
                  {
                    // OlContact is a struct declared without new, so all seven fields are assigned
                    // before Add, as definite assignment requires.
                    OlContact item;
                    item.EntryId = contact.EntryID;
                    item.FullName = contact.FullName;
                    item.FirstName = contact.FirstName;
                    item.LastName = contact.LastName;
                    item.Email1Address = contact.Email1Address;
                    item.Email2Address = contact.Email2Address;
                    item.Email3Address = contact.Email3Address;

                    ContactArr.Add(item);
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(o);
                }
                if (ex.Cancel)
                  break;
              }
            }
            finally
            {
              Marshal.ReleaseComObject(olItems);
            }
          }
          finally
          {
            Marshal.ReleaseComObject(olFolder);
          }
        }
        finally
        {
          Marshal.ReleaseComObject(olNS);
        }
      }

      return ContactArr;
    }

    /// <summary>
    /// Returns an empty list for host major version 11 or lower. Progress here counts address
    /// lists, not entries, and Cancel is checked only after a whole list has been read.
    /// </summary>
    private List<OlContact> accessContactsGAL(ProgressEventArgs ex)
    {
      List<OlContact> ContactArr = new List<OlContact>();

      if (module.HostMajorVersion <= 11)
      {
        return ContactArr;
      }

      Outlook._NameSpace olNS = (module.HostApplication as Outlook._Application).Session;
      if (olNS != null)
      {
        try
        {
          Logger.AddMessage("        accessContactsGAL load addressLists");

          Outlook.AddressLists addressLists = olNS.AddressLists;
          if (addressLists != null)
          {
            try
            {
              ex.MaxValue = addressLists.Count;
              Logger.AddMessage("        accessContactsGAL load adrLists count = " + addressLists.Count.ToString());

              for (int i = 1; i <= addressLists.Count; i++)
              {
                ex.UpdatePosition(i);

                Outlook.AddressList addressList = addressLists[i];
                try
                {
                  Logger.AddMessage("        accessContactsGAL load adrList = " + addressList.Name);
                  ContactArr.AddRange(processAddressList(addressList));
                }
                finally
                {
                  Marshal.ReleaseComObject(addressList);
                }
                if (ex.Cancel)
                  break;
              }
            }
            finally
            {
              Marshal.ReleaseComObject(addressLists);
            }
          }
        }
        finally
        {
          Marshal.ReleaseComObject(olNS);
        }
      }

      return ContactArr;
    }

    /// <summary>
    /// Keeps only entries whose AddressEntryUserType equals olExchangeUserAddressEntry, reading the
    /// user's details through late-bound calls. Email1Address is the primary SMTP address,
    /// Email2Address the entry's own Address, Email3Address empty, and FullName comes from Name.
    /// </summary>
    private static List<OlContact> processAddressList(Microsoft.Office.Interop.Outlook.AddressList addressList)
    {
      List<OlContact> ContactArr = new List<OlContact>();
      Outlook.AddressEntries addressEntries = null;

      try
      {
        addressEntries = addressList.AddressEntries;
        Logger.AddMessage("            accessContactsGAL processAddressList = " + addressEntries.Count);
        for (int j = 1; j <= addressEntries.Count; j++)
        {
          Outlook.AddressEntry addressEntry = null;
          try
          {
            addressEntry = addressEntries[j];
            if ((int)addressEntry.GetType().InvokeMember("AddressEntryUserType", BindingFlags.GetProperty, null, addressEntry, null) == (int)Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
            {
              // As in accessContacts, every field of the struct is set before it is added.
              OlContact item;
              Object o = addressEntry.GetType().InvokeMember("GetExchangeUser", BindingFlags.InvokeMethod, null, addressEntry, null);
              try
              {
                item.Email1Address = (String)o.GetType().InvokeMember("PrimarySmtpAddress", BindingFlags.GetProperty, null, o, null);
                item.FirstName = (String)o.GetType().InvokeMember("FirstName", BindingFlags.GetProperty, null, o, null);
                item.FullName = (String)o.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, o, null);
                item.LastName = (String)o.GetType().InvokeMember("LastName", BindingFlags.GetProperty, null, o, null);
                item.EntryId = addressEntry.ID;
                item.Email2Address = addressEntry.Address;
                item.Email3Address = "";

                ContactArr.Add(item);
              }
              finally
              {
                if (o != null)
                {
                  Marshal.ReleaseComObject(o);
                }
              }
            }
          }
          finally
          {
            if (addressEntry != null)
            {
              Marshal.ReleaseComObject(addressEntry);
            }
          }
        }
      }
      finally
      {
        if (addressEntries != null)
        {
          Marshal.ReleaseComObject(addressEntries);
        }
      }
      return ContactArr;
    }

    /// <summary>
    /// ~%CLEAR_SIGNATURE is a line macro: the paragraphs of the filled template that start with it
    /// are deleted, so it is never pasted. When there was one, the signature block in the mail
    /// being written (the range of the SignatureBookmark bookmark) is emptied. A mail without that
    /// bookmark is left as it is.
    /// </summary>
    private void doCLEAR_SIGNATURE(RichEditControl control, Word._Document activeDoc)
    {
      bool found = false;
      int i = 0;
      // The index is not advanced after a delete, because the next paragraph moves into place i.
      // For paragraphs [A, macro, macro, B]: delete at 1, delete at 1 again, B at 1 fails the
      // test, i becomes 2 and the loop ends. Trim allows leading spaces; the match is ordinal and
      // case-sensitive.
      while (i < control.Document.Paragraphs.Count)
      {
        var paragraph = control.Document.Paragraphs[i].Range;
        if (control.Document.GetText(paragraph).Trim().StartsWith(Macros.CLEAR_SIGNATURE, StringComparison.Ordinal))
        {
          control.Document.Delete(paragraph);
          found = true;
        }
        else
          i++;
      }
      if (!found)
        return;

      try
      {
        Word.Bookmarks bookmarks = activeDoc.Bookmarks;
        try
        {
          // Exists is checked first so a mail without the bookmark is skipped instead of raising.
          // COM errors are caught and logged below.
          if (bookmarks.Exists(SignatureBookmark))
          {
            object name = SignatureBookmark;
            Word.Bookmark bookmark = bookmarks.Item(ref name);
            try
            {
              Word.Range range = bookmark.Range;
              try
              {
                range.Text = "";
              }
              finally
              {
                Marshal.ReleaseComObject(range);
              }
            }
            finally
            {
              Marshal.ReleaseComObject(bookmark);
            }
          }
        }
        finally
        {
          Marshal.ReleaseComObject(bookmarks);
        }
      }
      catch (Exception e)
      {
        Logger.AddException("doCLEAR_SIGNATURE", e);
      }
    }

    /// <summary>
    /// Pastes into the explorer's active inline reply. It fills the template with the current
    /// selection's text and applies the signature macro. It then saves the user's clipboard,
    /// focuses the Word editor's window, puts the filled text and RTF on the clipboard and runs
    /// Paste through clickPasteButton. A LicenseState of 0x10 shows the trial form, but the paste
    /// still goes ahead.
    /// </summary>
    internal void DoPasteInline(TemplateItem template, RichEditControl control)
    {
      if (LicenseState == 0x10)
      {
        using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
          adxThreadInfo.ShowTrialForm();
      }
      Logger.AddMessage("-> DoPasteInline(" + template.Name + ")");

      loadContactList(template.Text);

      Outlook._Application theOutlookApp = module.HostApplication as Outlook._Application;
      if (theOutlookApp == null)
        return;

      Outlook.Explorer activeExplorer = theOutlookApp.ActiveExplorer();
      if (activeExplorer != null)
      {
        try
        {
          Outlook._MailItem inlineResponse = (Outlook._MailItem)activeExplorer.GetType().InvokeMember("ActiveInlineResponse", BindingFlags.GetProperty, null, activeExplorer, null);
          if (inlineResponse != null)
          {
            try
            {
              Word._Document activeDoc = null;

              activeDoc = (Word._Document)activeExplorer.GetType().InvokeMember("ActiveInlineResponseWordEditor", BindingFlags.GetProperty, null, activeExplorer, null);
              if (activeDoc != null)
              {
                try
                {
                  Word._Application wordApp = activeDoc.Application;
                  if (wordApp != null)
                  {
                    try
                    {
                      Word.Selection currSelection = wordApp.Selection;
                      if (currSelection != null)
                      {
                        try
                        {
                          int startPos = currSelection.Start;
                          int endPos = currSelection.End;
                          // An empty selection, where start equals end, passes an empty string to
                          // InsertAtt instead of Word's selection text.
                          template.InsertAtt(inlineResponse, endPos == startPos ? "" : currSelection.Text, control);
                          doCLEAR_SIGNATURE(control, activeDoc);
                          // Without a final paragraph mark in the exported RTF, the pasted text
                          // does not end with an extra paragraph.
                          control.Options.Export.Rtf.ExportFinalParagraphMark = ExportFinalParagraphMark.Never;

                          template.WhatToEnterValues.Clear();

                          if (currSelection != null)
                          {
                            // InsertAtt may move the Word selection, so the start and end read
                            // before it are put back. That way the paste replaces what the user
                            // had selected.
                            if (currSelection.Start != startPos || currSelection.End != endPos)
                            {
                              currSelection.Start = startPos;
                              currSelection.End = endPos;
                            }
                          }

                          saveClipboardData();
                          Logger.AddMessage("AddinModule.DoPasteInline() SaveClipboardData()");

                          string foundPath = String.Empty;
                          IntPtr outlookWindow = IntPtr.Zero;
                          // Look for AfxWndW window which is the container for WordEditor
                          outlookWindow = findWindowFromPath(module.GetOutlookWindowHandle(activeExplorer), "rctrl_renwnd32\\AfxWndW\\AfxWndW\\#32770\\AfxWndA\\_WwB\\", ref foundPath, true);

                          if (outlookWindow != IntPtr.Zero)
                          {
                            NativeWinAPI.SetFocus(outlookWindow);
                          }

                          try
                          {
                            if (ClipboardHelper.SetClipboardData(control.Text, control.RtfText))
                              clickPasteButton(control.Text.IndexOf(CursorMarker) >= 0);
                          }
                          catch (Exception e)
                          {
                            Logger.AddException("DoPasteInline() data.SetData", e);
                          }

                          WinAPI.RedrawWindow(outlookWindow, IntPtr.Zero, IntPtr.Zero, WinAPI.RedrawWindowFlags.Invalidate | WinAPI.RedrawWindowFlags.Erase | WinAPI.RedrawWindowFlags.AllChildren | WinAPI.RedrawWindowFlags.Frame);
                        }
                        finally
                        {
                          Marshal.ReleaseComObject(currSelection);
                        }
                      }
                    }
                    finally
                    {
                      Marshal.ReleaseComObject(wordApp);
                    }
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(activeDoc);
                }
              }
              else
              {
                Logger.AddMessage("DoPasteInline() WordEditor is NULL!");
              }

              Logger.AddMessage("<- DoPasteInline(" + template.Name + ") ok");
            }
            catch (Exception E)
            {
              Logger.AddException("DoPasteInline(" + template.Name + ")", E);
            }
            finally
            {
              Marshal.ReleaseComObject(inlineResponse);
            }
          }
        }
        finally
        {
          Marshal.ReleaseComObject(activeExplorer);
        }
      }
    }

    /// <summary>
    /// Pastes through the current pane form's inspector. ProcessPaste is reset in the finally
    /// block, so it is false again even if the overload returns early or throws. Without a region
    /// or an inspector, nothing is pasted.
    /// </summary>
    internal void DoPaste(TemplateItem template, RichEditControl control)
    {
      Logger.AddMessage("internal void DoPaste() start");
      if (LicenseState == 0x10)
      {
        using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
          adxThreadInfo.ShowTrialForm();
      }

      FormOutlookInspectorRegion region = (TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion);
      if (region == null)
        region = TaskPaneItem.GetCurrentForm() as FormOutlookInspectorRegion;

      if (region != null)
      {
        Outlook._Inspector inspector = region.InspectorObj as Outlook._Inspector;

        if (inspector != null)
        {
          try
          {
            DoPaste(template, control, inspector);
          }
          finally
          {
            ProcessPaste = false;
          }
        }
      }
      Logger.AddMessage("internal void DoPaste() ok");
    }

    /// <summary>
    /// Fills the template and inserts it by editor type. The Word editor goes through the clipboard
    /// and Paste. The HTML editor replaces the selected range's text with plain text. The plain and
    /// RTF editor sets the selection's text and then focuses the RichEdit window. Sent mails are
    /// left unchanged.
    /// </summary>
    internal void DoPaste(TemplateItem template, RichEditControl control, Outlook._Inspector inspector)
    {
      Logger.AddMessage("-> DoPaste(" + template.Name + ")");

      ProcessPaste = true;

      loadContactList(template.Text);

      object item = null;

      item = inspector.CurrentItem;
      if (item != null)
      {
        try
        {
          Outlook._MailItem mailItem = item as Outlook._MailItem;
          if (mailItem != null)
          {
            try
            {
              if (mailItem.Sent)
              {
                // Returning here still runs the outer finally, which releases the current item.
                return;
              }
              if (inspector.EditorType == Outlook.OlEditorType.olEditorWord)
              {
                string foundPath = string.Empty;
                IntPtr outlookWindow = IntPtr.Zero;
                // Host major version 12 or higher is searched under two class paths, the second
                // tried only when the first finds nothing. Older hosts use a single path.
                if (module.HostMajorVersion >= 12)
                {
                  outlookWindow = findWindowFromPath(module.GetOutlookWindowHandle(inspector), "AfxWndW\\AfxWndW\\#32770\\AfxWndA\\", ref foundPath, true);
                  if (outlookWindow == IntPtr.Zero)
                  {
                    // Look for AfxWndW window which is the container for WordEditor
                    outlookWindow = findWindowFromPath(module.GetOutlookWindowHandle(inspector), "AfxWndW\\#32770\\AfxWndA\\_WwB\\", ref foundPath, true);
                  }
                }
                else
                {
                  outlookWindow = findWindowFromPath(module.GetOutlookWindowHandle(inspector), "_WwF\\WindowsForms10.Window.0.app.0.218f99c\\_WwB\\", ref foundPath, true);
                }
                if (outlookWindow != IntPtr.Zero)
                {
                  NativeWinAPI.SetFocus(outlookWindow);
                }

                Word._Document activeDoc = inspector.WordEditor as Word._Document;
                if (activeDoc != null)
                {
                  try
                  {
                    Word._Application wordApp = activeDoc.Application;
                    if (wordApp != null)
                    {
                      try
                      {
                        Word.Selection currSelection = wordApp.Selection;
                        if (currSelection != null)
                        {
                          try
                          {
                            int startPos = currSelection.Start;
                            int endPos = currSelection.End;
                            template.InsertAtt(mailItem, endPos == startPos ? "" : currSelection.Text, control);
                            doCLEAR_SIGNATURE(control, activeDoc);

                            control.Options.Export.Rtf.ExportFinalParagraphMark = ExportFinalParagraphMark.Never;

                            template.WhatToEnterValues.Clear();

                            if (currSelection != null)
                            {
                              if (currSelection.Start != startPos || currSelection.End != endPos)
                              {
                                currSelection.Start = startPos;
                                currSelection.End = endPos;
                              }
                            }

                            try
                            {
                              saveClipboardData();
                            }
                            catch (Exception E)
                            {
                              Logger.AddException("AddinModule.DoPaste() SaveClipboardData()", E);
                            }

                            if (ClipboardHelper.SetClipboardData(control.Text, control.RtfText))
                              clickPasteButton(inspector, control.Text.IndexOf(CursorMarker) >= 0);

                            WinAPI.RedrawWindow(outlookWindow, IntPtr.Zero, IntPtr.Zero, WinAPI.RedrawWindowFlags.Invalidate | WinAPI.RedrawWindowFlags.Erase | WinAPI.RedrawWindowFlags.AllChildren | WinAPI.RedrawWindowFlags.Frame);
                          }
                          finally
                          {
                            Marshal.ReleaseComObject(currSelection);
                          }
                        }
                      }
                      finally
                      {
                        Marshal.ReleaseComObject(wordApp);
                      }
                    }
                  }
                  finally
                  {
                    Marshal.ReleaseComObject(activeDoc);
                  }
                }
                else
                {
                  Logger.AddMessage("AddinModule.DoPaste() WordEditor is NULL!");
                }
              }
              else if (inspector.EditorType == Outlook.OlEditorType.olEditorHTML)
              {
                Logger.AddMessage("AddinModule.DoPaste() HTMLEditor");

                object activeDoc = inspector.HTMLEditor;
                if (activeDoc != null)
                {
                  try
                  {
                    object docSelection = activeDoc.GetType().InvokeMember("selection", BindingFlags.GetProperty, null, activeDoc, new object[] { });
                    if (docSelection != null)
                    {
                      try
                      {
                        object docRange = docSelection.GetType().InvokeMember("createRange", BindingFlags.InvokeMethod, null, docSelection, new object[] { });
                        if (docRange != null)
                        {
                          try
                          {
                            Logger.AddMessage("AddinModule.DoPaste() HTMLEditor ok");

                            string s = docRange.GetType().InvokeMember("text", BindingFlags.GetProperty, null, docRange, new object[] { }) as string;

                            // The HTML path passes the selected text even when empty and inserts
                            // control.Text, so the template arrives without formatting and
                            // signature macros are not processed.
                            template.InsertAtt(mailItem, s, control);

                            template.WhatToEnterValues.Clear();

                            docSelection.GetType().InvokeMember("clear", BindingFlags.InvokeMethod, null, docSelection, new object[] { });
                            docRange.GetType().InvokeMember("text", BindingFlags.SetProperty, null, docRange, new object[] { control.Text });
                            activeDoc.GetType().InvokeMember("focus", BindingFlags.InvokeMethod, null, activeDoc, new object[] { });
                          }
                          finally
                          {
                            Marshal.ReleaseComObject(docRange);
                          }
                        }
                      }
                      finally
                      {
                        Marshal.ReleaseComObject(docSelection);
                      }
                    }
                  }
                  finally
                  {
                    Marshal.ReleaseComObject(activeDoc);
                  }
                }
              }
              else
              {
                Logger.AddMessage("AddinModule.DoPaste() Plain or RTF editor");
                ITextDocument activeDoc = FormsManager.GetTextEditor(inspector);
                if (activeDoc != null)
                {
                  try
                  {
                    Logger.AddMessage("AddinModule.DoPaste() Plain or RTF editor ok");
                    ITextSelection docSelection = activeDoc.Selection;

                    if (docSelection != null)
                    {
                      try
                      {
                        template.InsertAtt(mailItem, docSelection.End == docSelection.Start ? "" : docSelection.Text, control);

                        template.WhatToEnterValues.Clear();
                        docSelection.Text = control.Text;
                        // Setting Start to End collapses the selection, so the caret sits after
                        // the inserted text.
                        docSelection.Start = docSelection.End;

                        string foundPath = string.Empty;
                        IntPtr outlookWindow = IntPtr.Zero;

                        outlookWindow = findWindowFromPath(module.GetOutlookWindowHandle(inspector), "AfxWndW\\#32770\\AfxWndA\\AfxWndW\\RichEdit20W\\", ref foundPath, true);
                        if (outlookWindow == IntPtr.Zero)
                        {
                          outlookWindow = findWindowFromPath(module.GetOutlookWindowHandle(inspector), "AfxWndW\\#32770\\AfxWndA\\RichEdit20W\\", ref foundPath, true);
                        }

                        if (outlookWindow != IntPtr.Zero)
                        {
                          NativeWinAPI.SetFocus(outlookWindow);
                        }
                      }
                      finally
                      {
                        Marshal.ReleaseComObject(docSelection);
                      }
                    }
                  }
                  finally
                  {
                    Marshal.ReleaseComObject(activeDoc);
                  }
                }
              }

              Logger.AddMessage("<- DoPaste(" + template.Name + ") ok!");
            }
            catch (Exception E)
            {
              Logger.AddException("DoPaste(" + template.Name + ")", E);
            }
          }
        }
        catch (Exception e)
        {
          Logger.AddException("DoPaste() Exception", e);
        }
        finally
        {
          try
          {
            if (item != null)
            {
              Marshal.ReleaseComObject(item);
            }
          }
          catch (Exception e)
          {
            Logger.AddException("DoPaste()  Marshal.ReleaseComObject(item) ", e);
          }
        }
      }
    }

    /// <summary>
    /// Walks the child window tree depth-first and builds a backslash-joined path of class names in
    /// FoundWindowPath, which callers start as empty. A window matches when that path equals
    /// FindWindowPath exactly, trailing backslash included. The path is shared through ref and set
    /// back to prevWindowPath before each next sibling. For "A\B\", child A gives "A\" and the
    /// search goes into A, where child B gives "A\B\".
    /// </summary>
    private IntPtr findWindowFromPath(IntPtr HWNDParent, string FindWindowPath, ref string FoundWindowPath, bool ChildAssist)
    {
      IntPtr childMatch = IntPtr.Zero;
      StringBuilder sbuf = new StringBuilder(255);
      string prevWindowPath = string.Empty;
      IntPtr foundWindow = IntPtr.Zero;

      IntPtr hw = NativeWinAPI.GetWindow(HWNDParent, GwChild);
      while ((int)hw > 0)
      {
        prevWindowPath = FoundWindowPath;

        if (NativeWinAPI.GetClassName(hw, sbuf, 255) > 0)
        {
          FoundWindowPath += sbuf.ToString() + "\\";
        }

        if (FoundWindowPath == FindWindowPath)
        {
          if ((int)hw > 0)
          {
            foundWindow = hw;
            // With ChildAssist, a match that has no child window is remembered but the search goes
            // on, so a later match with children can replace it.
            if (!ChildAssist || ((int)NativeWinAPI.GetWindow(foundWindow, GwChild) > 0))
              break;
          }
        }

        childMatch = findWindowFromPath(hw, FindWindowPath, ref FoundWindowPath, ChildAssist);
        // A match found deeper down is accepted only if it is visible; otherwise the search moves
        // to the next sibling.
        if (((int)childMatch > 0) && NativeWinAPI.IsWindowVisible(childMatch)) // Skip Invisible windows
        {
          foundWindow = childMatch;
          break;
        }

        hw = NativeWinAPI.GetWindow(hw, GwHwndNext);
        FoundWindowPath = prevWindowPath;
      }

      return foundWindow;
    }

    /// <summary>
    /// Returns the first child whose class contains WindowClass and whose caption contains
    /// WindowName; an empty value accepts anything. The caption is read only when a name is given.
    /// With detail, each child's whole subtree is searched before its next sibling.
    /// </summary>
    private static IntPtr findAnyChildWindow(IntPtr HWNDParent, string WindowName, string WindowClass, bool detail)
    {
      IntPtr result = IntPtr.Zero;
      string realClass;
      string realName;

      for (IntPtr hw = NativeWinAPI.GetWindow(HWNDParent, GwChild); hw != IntPtr.Zero; hw = NativeWinAPI.GetWindow(hw, GwHwndNext))
      {
        realName = !string.IsNullOrEmpty(WindowName) ? NativeWinAPI.GetWindowCaption(hw) : string.Empty;
        realClass = NativeWinAPI.GetWindowClassName(hw);
        bool classIsGood = realClass.IndexOf(WindowClass) >= 0 || string.IsNullOrEmpty(WindowClass);
        bool nameIsGood = realName.IndexOf(WindowName) >= 0 || string.IsNullOrEmpty(WindowName);

        if (classIsGood && nameIsGood)
        {
          result = hw;
          break;
        }

        if (detail)
        {
          result = findAnyChildWindow(hw, WindowName, WindowClass, true);
          if (result != IntPtr.Zero)
            break;
        }
      }

      return result;
    }

    /// <summary>
    /// Host major version 12 or higher goes through the WmDoPaste message. Older hosts execute the
    /// built-in command bar button found by the control id passed to FindControl, and the cursor
    /// flag plays no part there.
    /// </summary>
    private void clickPasteButton(Outlook._Inspector inspector, bool doSetCursor)
    {
      if (module == null) return;

      if (module.HostMajorVersion >= 12)
      {
        clickPasteButton(doSetCursor);
      }
      else
      {
        CommandBars cmdBars = inspector.CommandBars;
        if (cmdBars != null)
        {
          try
          {
            CommandBarButton mnuPaste = cmdBars.FindControl(MsoControlType.msoControlButton, 22, Type.Missing, true) as CommandBarButton;
            if (mnuPaste != null)
            {
              try
              {
                mnuPaste.Execute();
              }
              finally
              {
                Marshal.ReleaseComObject(mnuPaste);
              }
            }
          }
          finally
          {
            Marshal.ReleaseComObject(cmdBars);
          }
        }
      }
    }

    /// <summary>
    /// Sends WmDoPaste with LParam 1 when the cursor marker must be removed, and 0 otherwise. On
    /// host versions below 12 this method sends nothing.
    /// </summary>
    private void clickPasteButton(bool doSetCursor)
    {
      Logger.AddMessage("ClickPasteButton()");

      if (module.HostMajorVersion >= 12)
      {
        Logger.AddMessage("module.SendMessage(Consts.WM_DOPASTE");
        module.SendMessage(WmDoPaste, IntPtr.Zero, new IntPtr(doSetCursor ? 1 : 0));
      }

      Logger.AddMessage("ClickPasteButton() ok");
    }

    /// <summary>
    /// With a non-empty selection it copies the selection to read its RTF, then restores the
    /// clipboard and returns the plain text. If a snapshot was already pending, save does nothing
    /// and restore puts back that older snapshot. An empty selection, or an error while copying,
    /// returns an empty string with selectedRTF empty.
    /// </summary>
    internal string DoGetSelectedText(Word._Document activeDoc, ref string selectedRTF)
    {
      selectedRTF = string.Empty;

      try
      {
        if (activeDoc != null)
        {
          Word._Application wordApp = activeDoc.Application;
          if (wordApp != null)
          {
            try
            {
              Word.Selection currSelection = wordApp.Selection;
              if (currSelection != null)
              {
                try
                {
                  if (currSelection.Start != currSelection.End)
                  {
                    try
                    {
                      saveClipboardData();
                      currSelection.Copy();
                      selectedRTF = Clipboard.GetData(DataFormats.Rtf).ToString();
                      restoreClipboardData();

                      return currSelection.Text;
                    }
                    catch (Exception e)
                    {
                      selectedRTF = string.Empty;
                      Logger.AddException("DoGetSelectedText()->Clipboard.GetData", e);
                    }
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(currSelection);
                }
              }
            }
            finally
            {
              Marshal.ReleaseComObject(wordApp);
            }
          }
        }
      }
      catch (Exception E)
      {
        Logger.AddException("AddinModule.DoGetSelectedText()", E);
      }
      return String.Empty;
    }

    /// <summary>
    /// Returns the selected text only when it is longer than one character, so an empty or
    /// single-character selection gives an empty string. For Word, "\r" becomes
    /// Environment.NewLine, so "a\rb" comes back as "a\r\nb". HTML and plain text are returned
    /// unchanged.
    /// </summary>
    internal string DoGetSelectedText(Outlook._Inspector inspector)
    {
      try
      {
        if (inspector == null) return "";

        if (inspector.EditorType == Outlook.OlEditorType.olEditorWord)
        {
          Word._Document activeDoc = inspector.WordEditor as Microsoft.Office.Interop.Word._Document;
          if (activeDoc != null)
          {
            try
            {
              Word._Application wordApp = activeDoc.Application;
              if (wordApp != null)
              {
                try
                {
                  Word.Selection currSelection = wordApp.Selection;
                  if (currSelection != null)
                  {
                    try
                    {
                      string Text = currSelection.Text;
                      if (Text.Length > 1)
                      {
                        Text = Text.Replace("\r", Environment.NewLine);
                        return Text;
                      }
                    }
                    finally
                    {
                      Marshal.ReleaseComObject(currSelection);
                    }
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(wordApp);
                }
              }
            }
            finally
            {
              Marshal.ReleaseComObject(activeDoc);
            }
          }
        }
        else
          if (inspector.EditorType == Outlook.OlEditorType.olEditorHTML)
        {
          object activeDoc = inspector.HTMLEditor;
          if (activeDoc != null)
          {
            try
            {
              object docSelection = activeDoc.GetType().InvokeMember("selection", BindingFlags.GetProperty, null, activeDoc, new object[] { });

              if (docSelection != null)
              {
                try
                {
                  object docRange = docSelection.GetType().InvokeMember("createRange", BindingFlags.InvokeMethod, null, docSelection, new object[] { });

                  if (docRange != null)
                  {
                    try
                    {
                      string s = docRange.GetType().InvokeMember("text", BindingFlags.GetProperty, null, docRange, new object[] { }) as string;
                      if (s.Length > 1)
                        return s;
                    }
                    finally
                    {
                      Marshal.ReleaseComObject(docRange);
                    }
                  }
                }
                finally
                {
                  Marshal.ReleaseComObject(docSelection);
                }
              }
            }
            finally
            {
              Marshal.ReleaseComObject(activeDoc);
            }
          }
        }
        else
        {
          ITextDocument activeDoc = FormsManager.GetTextEditor(inspector);

          if (activeDoc != null)
          {
            try
            {
              ITextSelection docSelection = activeDoc.Selection;

              if (docSelection != null)
              {
                try
                {
                  if (docSelection.Text.Length > 1)
                    return docSelection.Text;
                }
                finally
                {
                  Marshal.ReleaseComObject(docSelection);
                }
              }
            }
            finally
            {
              Marshal.ReleaseComObject(activeDoc);
            }
          }
        }
      }
      catch (Exception E)
      {
        Logger.AddException("AddinModule.DoGetSelectedText()", E);
      }
      return String.Empty;
    }

    #endregion

    /// <summary>
    /// Adds a shared group to the explorer ribbon tab, with the fixed id that GetRibbonGroup
    /// checks, and then fills it.
    /// </summary>
    public void GetRibbonTab(ADXRibbonTab tab)
    {
      ribbonGroup = new ADXRibbonGroup(tab.Container);
      tab.Controls.Add(ribbonGroup);
      ribbonGroup.Shared = true;
      ribbonGroup.ImageTransparentColor = Color.Transparent;
      ribbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.msrOutlookExplorer;
      ribbonGroup.Caption = ui.captionRibbonGroup;
      ribbonGroup.Id = "IXNENEX.OUTLOOK.RIBBON.TAB.GroupReplies";
      ribbonGroup.Glyph = AddinImages.template_phrases;
      GetRibbonGroup(ribbonGroup);
    }

    /// <summary>
    /// Runs once, and only for the group with that id. It adds the large Manage button and the
    /// Options button, which reuse the command bar click handlers.
    /// </summary>
    public void GetRibbonGroup(ADXRibbonGroup group)
    {
      if (!ribbonCreated && group != null && group.Id == "IXNENEX.OUTLOOK.RIBBON.TAB.GroupReplies")
      {
        ribbonButton = new ADXRibbonButton(module.GetContainer());

        group.Controls.Add(ribbonButton);
        ribbonButton.Caption = ui.CommandBarButtonManageCaption;
        ribbonButton.Id = "IXNENEX.OUTLOOK.RIBBON.TAB.GroupReplies.ButtonManageTemplates";
        ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
        ribbonButton.ScreenTip = ui.CommandBarButtonManageCaption;
        ribbonButton.SuperTip = ui.ribbonButtonManageSuperTip;
        ribbonButton.ImageTransparentColor = Color.Transparent;
        ribbonButton.Ribbons = ObroVik.MSO.ADXRibbons.msrOutlookExplorer;
        ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(ribbonButtonManage_OnClick);
        ribbonButton.Description = "TemplatePhrases";
        ribbonButton.Glyph = AddinImages.template_phrases;

        ADXRibbonButton ribbonButtonOptions = new ADXRibbonButton(module.GetContainer());
        group.Controls.Add(ribbonButtonOptions);
        ribbonButtonOptions.Caption = ui.CommandBarButtonOptionsCaption;
        ribbonButtonOptions.Id = "IXNENEX.OUTLOOK.RIBBON.TAB.GroupReplies.ButtonOptions";
        ribbonButtonOptions.ScreenTip = ui.ribbonButtonOptionsScreenTip;
        ribbonButtonOptions.SuperTip = ui.ribbonButtonOptionsSuperTip;
        ribbonButtonOptions.Ribbons = ObroVik.MSO.ADXRibbons.msrOutlookExplorer;
        ribbonButtonOptions.OnClick += new ADXRibbonOnAction_EventHandler(ribbonButtonOptions_OnClick);
        ribbonCreated = true;
      }
    }

    /// <summary>
    /// Adds an icon-only Manage button that uses image index 0 of ImageCmdBar16.
    /// </summary>
    public void GetCommandBar(ADXOlExplorerCommandBar bar)
    {
      commandBarButton = new ADXCommandBarButton(bar.Container);
      bar.Controls.Add(commandBarButton);
      commandBarButton.Caption = ui.CommandBarButtonManageCaption;
      commandBarButton.ControlTag = "IXNENEX.SINGLE.ADDINS.BUTTON.MANAGETEMPLATES";
      commandBarButton.ImageList = ImageCmdBar16;
      commandBarButton.Image = 0;
      commandBarButton.ImageTransparentColor = Color.Fuchsia;
      commandBarButton.Style = ObroVik.MSO.ADXMsoButtonStyle.msoButtonIcon;
      commandBarButton.Tag = "TemplatePhrases";
      commandBarButton.Click += new ADXClick_EventHandler(onCommandBarButtonManageClick);
    }

    /// <summary>
    /// Adds a popup to the explorer main menu holding a Manage button with icon and caption, wired
    /// to the same click handler as the toolbar.
    /// </summary>
    public void GetExplorerMainMenu(ADXOlExplorerMainMenu menu)
    {
      menuTools = new ADXCommandBarPopup(menu.Container);
      menu.Controls.Add(menuTools);
      menuTools.Caption = ui.adxExplorerToolsMenu;
      menuTools.ControlTag = "8ce591de-30bf-410f-adff-d4388008aaf6";
      menuTools.Id = 30007;
      menuTools.Temporary = true;
      menuTools.UpdateCounter = 4;

      menuButton = new ADXCommandBarButton(menu.Container);
      menuTools.Controls.Add(menuButton);
      menuButton.Caption = ui.CommandBarButtonManageCaption;
      menuButton.ControlTag = "IXNENEX.ADDINS.TP.MANAGETEMPLATES";
      menuButton.Image = 0;
      menuButton.ImageList = ImageCmdBar16;
      menuButton.ImageTransparentColor = Color.Fuchsia;
      menuButton.Style = ObroVik.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
      menuButton.Temporary = true;
      menuButton.UpdateCounter = 27;

      menuButton.Tag = "TemplatePhrases";
      menuButton.Click += new ADXClick_EventHandler(onCommandBarButtonManageClick);
    }

    #region Addin settings

    public string AddinKey
    {
      get
      {
        return "TemplatePhrases";
      }
    }

    public bool AllowSettingsButton
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Opens the same options dialog as the ribbon Options button, but not shown in the taskbar.
    /// </summary>
    public void ShowAddinSettings()
    {
      FormOptions formOptions;

      formOptions = new FormOptions(null);
      formOptions.ShowInTaskbar = false;
      formOptions.ShowDialogEx();

      if (formOptions != null)
      {
        formOptions.Dispose();
        formOptions = null;
      }
    }

    #endregion

    /// <summary>
    /// Adds a context menu button that asks the current pane form to start a new template.
    /// </summary>
    public void GetRibbonContextMenu(ADXRibbonContextMenu menu)
    {
      ADXRibbonButton contextButton = new ADXRibbonButton(menu.Container);
      menu.Controls.Add(contextButton);
      contextButton.Caption = ui.btnNewPopupCaption;
      contextButton.ScreenTip = ui.btnNewPopupTooltip;
      contextButton.OnClick += new ADXRibbonOnAction_EventHandler(oncontextRibbonButtonClick);
    }

    private void oncontextRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
    {
      ADXOlForm formInstance = TaskPaneItem.GetCurrentForm();
      if (formInstance != null)
        (formInstance as FormOutlookInspectorRegion).DoNewTemplate();
    }

    /// <summary>
    /// Contact record shared by both sources. Outlook contacts fill all three addresses.
    /// Address-list users put the primary SMTP address in Email1Address, the entry's Address in
    /// Email2Address and leave Email3Address empty.
    /// </summary>
    public struct OlContact
    {
      public string EntryId;
      public string FullName;
      public string Email1Address;
      public string Email2Address;
      public string Email3Address;
      public string FirstName;
      public string LastName;
    }  
  }
}
