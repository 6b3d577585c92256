/*
 * Handles the delete, favorite, sharing, export, import and paste actions of a control with three
 * template trees: templates, favorites and recent, picked by active tab index 0, 1 and 2 through
 * getFocusedNode. Each action changes a backing collection (favorites, recent, or a connected
 * shared base's Favorites) and the matching tree node together. A node is deleted or updated only
 * after its item is found, or after the collection reports that it removed the item. Rows are
 * written through SQLiteAccessor. Export runs on a plain thread and import on a BackgroundWorker,
 * and their messages and completion handler go back to the UI thread with Invoke.
 */
using System;
using System.Windows.Forms;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.NativeMethods;
using System.Threading;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WORD = Microsoft.Office.Interop.Word;
using System.IO;
using System.Runtime.InteropServices;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using System.Reflection;
using System.ComponentModel;
using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;
using ObroVik.OL;

namespace olTemplatePhrases
{
  partial class ucMainFormNew : UserControl
  {
    /// <summary>
    /// Set by doRemoveFromFavorites to whether its question was answered Yes. It is also true when
    /// no question was shown. doDeleteFolderOrTemplate clears it before that call and reads it
    /// right after.
    /// </summary>
    private bool favoritesRemovalConfirmed;

    /// <summary>
    /// Deletes the focused template or folder after an optional confirmation, then keeps Favorites
    /// and Recent in step and refreshes the detail view through CommonTree_FocusedNodeChanged.
    /// </summary>
    private void doDeleteFolderOrTemplate()
    {
      // When IsReadFile equals 16 the trial form is shown and disposed, and the method then goes
      // on as usual.
      if (IsReadFile == 16)
      {
        using (var adxThreadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
        {
          adxThreadInfo.ShowTrialForm();
        }
      }
      //
      if (!buttonDelete.Enabled)
        return;
      // Works on the focused node of whichever tab is active, so the same delete serves all three
      // trees.
      var focusedNode = getFocusedNode();
      if (focusedNode == null)
        return;
      // Shared database roots are never deleted; the database is only disconnected, and the
      // confirmation dialog is skipped. The Delete button is hidden on them, so its visibility
      // is checked only for other nodes.
      if (ConnectedBases.IsSharedRootNode(focusedNode) || ConnectedBases.IsSharedRootFavoriteNode(focusedNode))
      {
        doRemoveSharedTemplates(new TemplateInfo(focusedNode.Tag).FileName);
        return;
      }
      if (!buttonDelete.Visible)
        return;
      var dlgResult = DialogResult.Yes;
      // DontShowDlg starts from the stored setting and is passed by ref so the dialog's check box
      // can change it. It is stored only on Yes, so answering No never turns the question off.
      var DontShowDlg = Settings.DontShowDelete;
      if (!Settings.DontShowDelete)
      {
        string str;
        // The message text and the name shown are chosen by whether the tag is a template or a
        // folder.
        if (focusedNode.Tag is TemplateItem)
          str = string.Format(Localization.messages.confirmationDeleteTemplate, (focusedNode.Tag as TemplateItem).Name);
        else
          str = string.Format(Localization.messages.confirmationDeleteFolder, (focusedNode.Tag as FolderItem).Name);
        dlgResult = Messages.ShowQuestion(AddinImages.template_phrases, str, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo,
                      Localization.messages.infoDontShowDialog, ref DontShowDlg);
        // When hosted rather than standalone, focus is given back to the control after the modal
        // dialog closes.
        if (!isStandalone) this.Focus();
        if (dlgResult == DialogResult.Yes)
          Settings.DontShowDelete = DontShowDlg;
      }// if (!Settings.DontShowDelete)
      if (dlgResult == DialogResult.Yes)
      {
        if (focusedNode.Tag is TemplateItem)
        {
          // The ID used from here on is read from the node that the templates tree holds for the
          // focused item's ID.
          var ID = (TabTemplates.FindNodeByID((focusedNode.Tag as TemplateItem).ID).Tag as TemplateItem).ID;
          var node = TabTemplates.FindNodeByID(ID);
          if (node != null)
            TabTemplates.DeleteNode(node);
          // Removal spreads to Favorites and Recent. The tree node is deleted only when the
          // backing collection reports that it removed the item, so tree and collection stay in
          // step. A template of a shared file may be a favorite of that file; its stored row is
          // already gone with the template, so only the list drops it.
          var sharedBase = ConnectedBases.GetItem((focusedNode.Tag as TemplateItem).info.FileName);
          // The || short-circuits, so the shared base's Favorites is asked only when the local
          // favorites list did not remove the ID.
          if (favorites.DeleteItem(ID, new TemplateInfo(TemplateStatus.Favorite, ""), false) ||
              (sharedBase != null && sharedBase.Favorites.DeleteItem(ID, new TemplateInfo(TemplateStatus.Virtual, ""), false)))
          {
            node = TabFavorites.FindNodeByID(ID);
            if (node != null)
              TabFavorites.DeleteNode(node);
          }
          // Recent is matched by the same ID, with Virtual status and false as the last argument,
          // the value deleteItems passes as toRecycle.
          if (recent.DeleteItem(ID, new TemplateInfo(TemplateStatus.Virtual, ""), false))
          {
            node = TabRecent.FindNodeByID(ID);
            if (node != null)
              TabRecent.DeleteNode(node);
          }
          // Asks the other open regions to reload, now that the template, favorite and recent
          // entries are gone.
          SaveAllChanges();
        }
        else if (focusedNode.Tag is FolderItem)
        {
          // Tab 1 is Favorites, where a folder is a favorites folder, so removal goes through
          // doRemoveFromFavorites and its own question.
          if (mainTabControl.ActiveTabIndex == 1)
          {
            var sourceGuid = (focusedNode.Tag as FolderItem).ID;
            // The node is looked up after doRemoveFromFavorites, and only when its question was
            // answered Yes, because that call can delete the same node. The null check covers a
            // node that is already gone.
            favoritesRemovalConfirmed = false;
            doRemoveFromFavorites();
            var sourceNode = favoritesRemovalConfirmed ? TabFavorites.FindNodeByID(sourceGuid) : null;
            if (sourceNode != null)
              TabFavorites.DeleteNode(sourceNode);
          }
          else
          {
            // On the other tabs the real folder is deleted from the templates tree.
            var fItem = focusedNode.Tag as FolderItem;
            var ID = fItem.ID;
            var node = TabTemplates.FindNodeByID(ID);
            if (node != null)
            {
              // The favorite marks of every template inside the folder, at any depth, are cleared
              // first. removeFromFavorites finds those templates through TabTemplates nodes, which
              // would be gone once the folder node is deleted.
              removeFromFavorites(fItem.Items);
              TabTemplates.DeleteNode(node);
            }
            // Runs even when the folder node was not found.
            SaveAllChanges();
          }
        }
        //
        if (mainTabControl.ActiveTabIndex == 0)
          focusedNode = TabTemplates.FocusedNode;
        // The focus-changed handler is called directly with a null sender to refresh buttons and
        // preview.
        CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, focusedNode));
      }
    }

    /// <summary>
    /// Copies the focused template into favorites: into destination when one is given, otherwise
    /// into its shared base's favorites for a Shared template, else at the top of the local
    /// favorites. The copy is placed first in both its list and its tree. The original is then
    /// marked favorite, its row updated and a row inserted for the copy.
    /// </summary>
    private void doAddToFavorites(FolderItem destination)
    {
      var focusedNode = getFocusedNode();
      if ((focusedNode == null) || (!(focusedNode.Tag is TemplateItem)))
        return;
      var item = (focusedNode.Tag as TemplateItem);
      TemplateItem favItem = null;
      var ID = item.ID;
      TreeListNode node = null;
      if (destination != null)
      {
        // AddNewChildTemplate returns the new copy, and the Remove and Insert pair moves it to
        // index 0.
        favItem = destination.Items.AddNewChildTemplate(item);
        // The copy goes first in its list, as its node and its row do.
        destination.Items.Remove(favItem);
        destination.Items.Insert(0, favItem);
        var nodeDestination = TabFavorites.FindNodeByID(destination.ID);
        // Without a destination node the copy stays in the list, but node stays null, so no row is
        // inserted and no refresh happens.
        if (nodeDestination != null)
        {
          node = TabFavorites.AppendNode(nodeDestination);
          node.TreeList.SetNodeIndex(node, 0);
          // ParentId takes the folder's TreeId, linking the copy's row to the folder's row.
          favItem.ParentId = destination.TreeId;
          node.Tag = favItem;
          node.SetValue(0, favItem.Name);
          node.SetValue(1, favItem.ID);
          node.SetValue(2, favItem.ShortCutIndex);
          // Favorite nodes show no normal image; the state image shows the template's shortcut
          // index instead.
          node.ImageIndex = -1;
          node.SelectImageIndex = -1;
          node.StateImageIndex = favItem.ShortCutIndex;
        }
      }
      else
      {
        if (item.info.Status.HasFlag(TemplateStatus.Shared))
        {
          var srcItem = ConnectedBases.GetItem(item.info.FileName);
          favItem = srcItem.Favorites.AddNewChildTemplate(item);
          srcItem.Favorites.Remove(favItem);
          srcItem.Favorites.Insert(0, favItem);
          favItem.info = new TemplateInfo(TemplateStatus.Favorite | TemplateStatus.Shared, item.info.FileName);
          // The shared favorites root is created the first time a template of that file is added.
          // It is captioned from the shared templates root and tagged with a FolderItem carrying
          // Favorite|Shared status and the file name. It is expanded so the new child is visible.
          // doRemoveFromFavorites clears it when it empties.
          if (srcItem.SharedFavoriteNode == null)
          {
            srcItem.SharedFavoriteNode = TabFavorites.AppendNode(null);
            if (srcItem.SharedFavoriteNode != null)
            {
              srcItem.SharedFavoriteNode.SetValue(0, srcItem.SharedNode.GetValue(0));
              var sItem = new FolderItem();
              sItem.info = new TemplateInfo(TemplateStatus.Favorite | TemplateStatus.Shared, item.info.FileName);
              srcItem.SharedFavoriteNode.Tag = sItem;
              srcItem.SharedFavoriteNode.ImageIndex = 16;
              srcItem.SharedFavoriteNode.SelectImageIndex = srcItem.SharedFavoriteNode.ImageIndex;
              srcItem.SharedFavoriteNode.StateImageIndex = -1;
              srcItem.SharedFavoriteNode.Expanded = true;
            }
          }
          node = TabFavorites.AppendNode(srcItem.SharedFavoriteNode);
          node.TreeList.SetNodeIndex(node, 0);
          node.Tag = favItem;
          node.SetValue(0, favItem.Name);
          node.SetValue(1, favItem.ID);
          node.SetValue(2, favItem.ShortCutIndex);
          node.ImageIndex = -1;
          node.SelectImageIndex = -1;
          node.StateImageIndex = favItem.ShortCutIndex;
        }
        else
        {
          favItem = favorites.AddNewChildTemplate(item);
          favorites.Remove(favItem);
          favorites.Insert(0, favItem);
          node = TabFavorites.AppendNode(null);
          node.TreeList.SetNodeIndex(node, 0);
          node.Tag = favItem;
          node.SetValue(0, favItem.Name);
          node.SetValue(1, favItem.ID);
          node.SetValue(2, favItem.ShortCutIndex);
          node.ImageIndex = -1;
          node.SelectImageIndex = -1;
          node.StateImageIndex = favItem.ShortCutIndex;
        }
      }
      // The original's Favorite value is set and its row updated. The same value is then copied
      // into the matching templates and recent nodes below.
      item.Favorite = 17;
      SQLiteAccessor.updateRow(new RawTemplateItem(item), item.info);
      // info gets Favorite status, with Shared added when the copy belongs to a shared base, and
      // is used for the insert.
      var info = favItem.info;
      info.Status = favItem.info.Status.HasFlag(TemplateStatus.Shared) ?
                      TemplateStatus.Favorite | TemplateStatus.Shared : TemplateStatus.Favorite;
      // insertRow's return value is stored as the copy's TreeId, which later child rows use as
      // their ParentId.
      if (node != null)
        (node.Tag as TemplateItem).TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(favItem), info);
      //
      var nodeFromTemplates = TabTemplates.FindNodeByID(ID);
      if (nodeFromTemplates != null)
        (nodeFromTemplates.Tag as TemplateItem).Favorite = item.Favorite;
      //
      var recentNode = TabRecent.FindNodeByID(ID);
      if (recentNode != null)
        (recentNode.Tag as TemplateItem).Favorite = item.Favorite;
      //
      if (node != null)
        CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, focusedNode));
      if (!isStandalone)
        SaveAllChanges();
    }

    /// <summary>
    /// Maps tab index 0, 1 or 2 to its tree's focused node. Any other index gives null, which
    /// callers here check before going on.
    /// </summary>
    private TreeListNode getFocusedNode()
    {
      switch (mainTabControl.ActiveTabIndex)
      {
        case 0: return TabTemplates.FocusedNode;
        case 1: return TabFavorites.FocusedNode;
        case 2: return TabRecent.FocusedNode;
      }
      return null;
    }

    /// <summary>
    /// The setter counterpart of getFocusedNode. Other tab indexes are ignored.
    /// </summary>
    private void setFocusedNode(TreeListNode fNode)
    {
      switch (mainTabControl.ActiveTabIndex)
      {
        case 0: TabTemplates.FocusedNode = fNode; break;
        case 1: TabFavorites.FocusedNode = fNode; break;
        case 2: TabRecent.FocusedNode = fNode; break;
        default: break;
      }
    }

    /// <summary>
    /// For a folder, asks first (unless DontShowDelete is set), clears the favorite marks of
    /// everything inside, then removes the folder from the shared base's favorites and the local
    /// favorites. For a template there is no question. It resets Favorite to -1 in the templates
    /// and recent trees, updates the template's row, removes the favorites copy, and drops a shared
    /// favorites root left empty.
    /// </summary>
    private void doRemoveFromFavorites()
    {
      var focusedNode = getFocusedNode();
      if (focusedNode == null)
        return;
      // dlgResult stays Yes for templates and when the question is turned off, so
      // favoritesRemovalConfirmed is then set true as well.
      var dlgResult = DialogResult.Yes;
      if (focusedNode.Tag is FolderItem)
      {
        var DontShowDlg = Settings.DontShowDelete;
        if (!Settings.DontShowDelete)
        {
          var str = string.Format(Localization.messages.confirmationDeleteFavoriteFolder, (TabFavorites.FocusedNode.Tag as FolderItem).Name);
          dlgResult = Messages.ShowQuestion(AddinImages.template_phrases, str, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo,
                        Localization.messages.infoDontShowDialog, ref DontShowDlg);
          if (!isStandalone) this.Focus();
          if (dlgResult == DialogResult.Yes)
            Settings.DontShowDelete = DontShowDlg;
        }// if (!Settings.DontShowDelete)
      }
      //
      favoritesRemovalConfirmed = dlgResult == DialogResult.Yes;
      if (dlgResult == DialogResult.Yes)
      {
        if (focusedNode.Tag is FolderItem)
        {
          // Any exception during folder removal is caught and dropped, and the method goes on to
          // SaveAllChanges. The early return for a null folder skips it.
          try
          {
            var fItem = focusedNode.Tag as FolderItem;
            //
            if (fItem == null)
              return;
            //
            var ID = fItem.ID;
            //
            removeFromFavorites(fItem.Items);
            bool bDelete = false;
            // Both lists are tried. The shared base's result is kept in bDelete and the local list
            // is still called, so the node goes when either one removed the folder.
            if (fItem.info.Status.HasFlag(TemplateStatus.Shared))
            {
              var srcItem = ConnectedBases.GetItem(fItem.info.FileName);
              if (srcItem != null)
                bDelete = srcItem.Favorites.DeleteItem(ID, fItem.info, false);
            }
            //
            if (favorites.DeleteItem(ID, fItem.info, false) || bDelete)
            {
              var node = TabFavorites.FindNodeByID(ID);
              if (node != null)
                TabFavorites.DeleteNode(node);
            }
          }
          catch
          {
          }
        }
        else
        {
          // A shared templates root is not a favorite, so nothing happens for it.
          if (ConnectedBases.IsSharedRootNode(focusedNode)) return;
          //
          var item = focusedNode.Tag as TemplateItem;
          var ID = item.ID;
          // -1 is the value this code writes whenever a template stops being a favorite.
          item.Favorite = -1;
          //
          var node = TabTemplates.FindNodeByID(ID);
          if (node != null)
          {
            (node.Tag as TemplateItem).Favorite = -1;
            node.ImageIndex = -1;
            node.SelectImageIndex = -1;
            // Only the templates-tree item's row is written. The recent node below changes only in
            // memory.
            SQLiteAccessor.updateRow(new RawTemplateItem(node.Tag), new TemplateInfo(node.Tag));
          }
          //
          node = TabRecent.FindNodeByID(ID);
          if (node != null)
          {
            (node.Tag as TemplateItem).Favorite = -1;
            node.ImageIndex = -1;
            node.SelectImageIndex = -1;
          }
          //
          node = TabFavorites.FindNodeByID(ID);
          // The favorites copy is found by the original's ID. Its tag's Shared flag decides which
          // list it is removed from.
          if (node != null)
          {
            var info = new TemplateInfo(node.Tag);
            if (info.Status.HasFlag(TemplateStatus.Shared))
            {
              var srcItem = ConnectedBases.GetItem(info.FileName);
              if (srcItem != null)
              {
                if (srcItem.Favorites.DeleteItem(ID, info, false))
                {
                  node = TabFavorites.FindNodeByID(ID);
                  if (node != null)
                    TabFavorites.DeleteNode(node);
                }
                //
                if ((srcItem.SharedFavoriteNode.Nodes == null) || (srcItem.SharedFavoriteNode.Nodes.Count == 0))
                {
                  // The empty shared favorites root is deleted and its reference cleared, so the
                  // next doAddToFavorites for that file builds a new one.
                  TabFavorites.DeleteNode(srcItem.SharedFavoriteNode);
                  srcItem.SharedFavoriteNode = null;
                }
              }
            }
            else
              if (favorites.DeleteItem(ID, info, false))
              {
                node = TabFavorites.FindNodeByID(ID);
                if (node != null)
                  TabFavorites.DeleteNode(node);
              }
          }
          //
          CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, focusedNode));
        }
        // Standalone mode skips asking other regions to reload.
        if (!isStandalone)
          SaveAllChanges();
      }
    }

    /// <summary>
    /// A null or empty name starts a connect, which opens a file dialog. A non-empty name
    /// disconnects that shared file.
    /// </summary>
    private void doSharing(string sharedFileName)
    {
      if (string.IsNullOrEmpty(sharedFileName))
        doAddSharedTemplates(sharedFileName);
      else
        doRemoveSharedTemplates(sharedFileName);
      if (!isStandalone)
        SaveAllChanges();
    }

    /// <summary>
    /// Returns false when the dialog is cancelled, the file is missing or an exception occurs. It
    /// returns true otherwise, also when ConnectedBases.AddSharedTemplates reports false, and in
    /// that case tab and focus stay as they were.
    /// </summary>
    private bool doAddSharedTemplates(string sharedFileName)
    {
      try
      {
        if (string.IsNullOrEmpty(sharedFileName))
        {
          openFile.Title = Localization.ui.titleDialogOpenFile;
          openFile.FileName = Localization.ui.defaultTemplatesFileName;
          openFile.DefaultExt = Localization.ui.defaultFileExtension;
          openFile.Filter = Localization.ui.openFileFilter;
          // The dialog is shown with the System DPI awareness context.
          var dlgResult = openFile.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.System);
          if (!isStandalone) this.Focus();
          if (dlgResult == DialogResult.OK)
            sharedFileName = openFile.FileName;
          else
            return false;
        }
        //
        if (!string.IsNullOrEmpty(sharedFileName))
        {
          if (!File.Exists(sharedFileName))
          {
            Messages.ShowWarning(this, AddinImages.template_phrases, string.Format(Localization.messages.errorSharedPathIncorrect, Localization.strings.ProductNameShort, sharedFileName), Localization.strings.ProductNameShort);
            return false;
          }
          //
          if (ConnectedBases.AddSharedTemplates(sharedFileName))
          {
            // After a successful connect, the templates tab is shown with the new shared root
            // focused.
            mainTabControl.ActiveTabIndex = 0;
            TabTemplates.FocusedNode = ConnectedBases.GetItem(sharedFileName).SharedNode;
          }
        }
        return true;
      }
      catch (Exception e)
      {
        // Failures are logged only; no message is shown here.
        AddinManager.Logger.AddException("DoAddSharedTemplates", e);
        return false;
      }
    }

    /// <summary>
    /// Disconnects with no confirmation; callers decide whether to ask.
    /// </summary>
    private void doRemoveSharedTemplates(string sharedFileName)
    {
      ConnectedBases.RemoveSharedTemplates(sharedFileName);
    }

    /// <summary>
    /// May be called from the export thread, so it re-enters itself on the UI thread before showing
    /// the message box.
    /// </summary>
    private void showExportMessage()
    {
      if (InvokeRequired)
      {
        Invoke(new Action(showExportMessage));
        return;
      }
      Messages.ShowInformation(AddinImages.template_phrases, Localization.messages.msgExported, Localization.strings.ProductNameShort);
    }

    private void showImportMessage()
    {
      if (InvokeRequired)
      {
        Invoke(new Action(showImportMessage));
        return;
      }
      Messages.ShowInformation(AddinImages.template_phrases, Localization.messages.msgImported, Localization.strings.ProductNameShort);
    }

    /// <summary>
    /// Copies the whole local database file to the chosen path on a background thread, then reports
    /// success through showExportMessage.
    /// </summary>
    private void doExportAllSQL()
    {
      //
      saveFile.FileName = Localization.ui.defaultTemplatesFileName;
      saveFile.DefaultExt = Localization.ui.defaultFileExtension;
      saveFile.Filter = Localization.ui.openFileFilter;
      var dlgResult = saveFile.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.System);
      if (!isStandalone) this.Focus();
      if (dlgResult != DialogResult.OK)
        return;
      //
      var backgroundThread = new Thread(() =>
      {
        // Sleep(1) gives up the rest of the time slice before the file work starts.
        Thread.Sleep(1);
        try
        {
          // File.Copy without overwrite throws when the target exists, so an existing file is
          // deleted first.
          if (File.Exists(saveFile.FileName))
            File.Delete(saveFile.FileName);
          // The source is the path SQLiteAccessor gives for a default TemplateInfo.
          File.Copy(SQLiteAccessor.FullDatabaseFileName(new TemplateInfo()), saveFile.FileName);
          showExportMessage();
        }
        catch (Exception e)
        {
          // Errors are logged only, and the user sees no success message.
          AddinManager.Logger.AddException("DoExportAllSQL", e);
        }
      });
      backgroundThread.Start();
    }

    /// <summary>
    /// Exports only a focused folder. A new database is created at the chosen path and the folder
    /// is saved into it as the only top-level item.
    /// </summary>
    private void doExportSQL()
    {
      //
      var focusedNode = getFocusedNode();
      FolderItem fItem = null;
      if (focusedNode != null)
        if (focusedNode.Tag is FolderItem)
        {
          fItem = focusedNode.Tag as FolderItem;
          //
          saveFile.FileName = Localization.ui.defaultTemplatesFileName;
          saveFile.DefaultExt = Localization.ui.defaultFileExtension;
          saveFile.Filter = Localization.ui.openFileFilter;
          var dlgResult = saveFile.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.System);
          if (!isStandalone) this.Focus();
          if (dlgResult != DialogResult.OK)
            return;
        }
        else return;
      else return;
      //
      var backgroundThread = new Thread((state) => 
      {
        Thread.Sleep(1);
        try
        {
          if (File.Exists(saveFile.FileName))
            File.Delete(saveFile.FileName);
          // The target database is created first with Export status and the file name, and
          // SaveTreeToSql then writes into that same database.
          SQLiteAccessor.CreateDatabase(new TemplateInfo(TemplateStatus.Export, saveFile.FileName));
          var Items = new Templates();
          // Added as it is: AddChildFolder would make the folder a top-level one in the tree too,
          // and its next save would move it there.
          Items.Add(state);
          Items.SaveTreeToSql(new TemplateInfo(TemplateStatus.Export, saveFile.FileName));
          showExportMessage();
        }
        catch (Exception e)
        {
          AddinManager.Logger.AddException("DoExportSQL", e);
        }
      });
      // fItem is handed in as the thread's state object, which the lambda adds to the new
      // Templates as is.
      backgroundThread.Start(fItem);
    }

    /// <summary>
    /// The import goes under the focused folder, or under the parent folder of a focused template.
    /// For a top-level template, parentItem stays null.
    /// </summary>
    private void doImportFromSQL()
    {
      //
      var focusedNode = getFocusedNode();
      if (focusedNode != null)
      {
        FolderItem parentItem = null;
        if (focusedNode.Tag is FolderItem)
          parentItem = focusedNode.Tag as FolderItem;
        else if (focusedNode.Tag is TemplateItem && focusedNode.ParentNode != null)
          parentItem = focusedNode.ParentNode.Tag as FolderItem;
        //
        openFile.Title = Localization.ui.titleDialogOpenFile;
        openFile.FileName = Localization.ui.defaultTemplatesFileName;
        openFile.DefaultExt = Localization.ui.defaultFileExtension;
        openFile.Filter = Localization.ui.openFileFilter;
        var dlgResult = openFile.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.System);
        if (!isStandalone) this.Focus();
        if (dlgResult == DialogResult.OK)
        {

          BackgroundWorker bgw = new BackgroundWorker();
          bgw.DoWork += new DoWorkEventHandler(bw_DoWork);
          bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
          // statusObject carries the file name, node and parent. bw_DoWork passes only node and
          // parent on, and importSQLBase reads the path from openFile.FileName.
          ImportTemplatesObj statusObject = new ImportTemplatesObj();
          statusObject.fileName = openFile.FileName;
          statusObject.focusedNode = focusedNode;
          statusObject.parentItem = parentItem;
          // The progress indicator is turned off again in bw_RunWorkerCompleted, on both the error
          // and the success paths.
          TabTemplates.ShowProgress = true;
          bgw.RunWorkerAsync(statusObject);
        }
      }
    }

    /// <summary>
    /// On error it hides progress, logs the exception and shows its message. Otherwise it reloads
    /// the SQL data, expands the focused node of the active tab, asks other regions to reload,
    /// hides progress and reports success.
    /// </summary>
    void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // The Invoke guard keeps all control access on the UI thread, even when the event is raised
      // elsewhere.
      if (InvokeRequired)
      {
        Invoke(new Action<object, RunWorkerCompletedEventArgs>(bw_RunWorkerCompleted), sender, e);
        return;
      }
      if (e.Error != null)
      {
        TabTemplates.ShowProgress = false;
        AddinManager.Logger.AddException("ImportSQLBase", e.Error);
        Messages.ShowWarning(this, AddinImages.template_phrases, e.Error.Message, Localization.strings.ProductNameShort);
        return;
      }
      var focusedNode = getFocusedNode();
      // Called so the rows written by importSQLBase appear in the trees.
      LoadSQLData();
      if (!focusedNode.Expanded) focusedNode.Expanded = true;
      if (!isStandalone)
        SaveAllChanges();
      TabTemplates.ShowProgress = false;
      showImportMessage();
    }

    /// <summary>
    /// Runs on the worker thread. An exception thrown by importSQLBase reaches
    /// bw_RunWorkerCompleted as e.Error.
    /// </summary>
    void bw_DoWork(object sender, DoWorkEventArgs e)
    {
      ImportTemplatesObj statusObject = (ImportTemplatesObj)e.Argument;
      importSQLBase(statusObject.focusedNode, statusObject.parentItem);
      //
    }

    /// <summary>
    /// Loads the chosen file into a temporary Templates with Import status, then inserts it as a
    /// branch under parentItem, using the focused item's info. If the first loaded item is a
    /// folder, it is placed right after a focused template, or at 0 under a focused folder.
    /// Example: a focused template at Position 4 gives the folder Position 5.
    /// </summary>
    private void importSQLBase(TreeListNode focusedNode, FolderItem parentItem)
    {
      var Items = new Templates();
      //
      Items.LoadFromSql(new TemplateInfo(TemplateStatus.Import, openFile.FileName));
      //
      if ((Items.Count > 0) && (Items[0] is FolderItem))
      {
        if (focusedNode.Tag is TemplateItem)
          (Items[0] as FolderItem).Position = (focusedNode.Tag as TemplateItem).Position + 1;
        else (Items[0] as FolderItem).Position = 0;
      }
      SQLiteAccessor.insertBranch(Items, parentItem, (focusedNode.Tag as BaseTemplateItem).info);
    }

    /// <summary>
    /// Pastes the focused template into the editor and records it in Recent. Inline responses
    /// without an _inspector take the inline path; everything else uses DoPaste. A floating
    /// inspector region is then hidden.
    /// </summary>
    private void doPasteTemplate()
    {
      AddinManager.Logger.AddMessage("-> DoPasteTemplate() start");
      if (IsReadFile == 16)
      {
        using (var adxThreadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
        {
          adxThreadInfo.ShowTrialForm();
        }
      }
      //
      try
      {
        var focusedNode = getFocusedNode();
        if (focusedNode == null)
          return;
        if (focusedNode.Tag is TemplateItem)
        {
          var item = focusedNode.Tag as TemplateItem;
          if (AddinManager.Getinstance().IsInlineResponse && _inspector == null)
            AddinManager.Getinstance().DoPasteInline(item, RichEditDoPaste);
          else
            AddinManager.Getinstance().DoPaste(item, RichEditDoPaste);
          //
          AddinManager.Logger.AddMessage("DoPasteTemplate() DoAddToRecent");
          doAddToRecent(item);
          if (!isStandalone)
          {
            // This return also skips the closing log line.
            if (this.ParentForm == null) return;
            if (this.ParentForm is FormOutlookInspectorRegion)
            {
              var owner = this.ParentForm as FormOutlookInspectorRegion;
              if (owner != null && owner.RegionState == ADXRegionState.Floating)
              {
                // HideFloating is a non-public method called through reflection by name. If it is
                // missing, the exception is caught below and logged.
                owner.GetType().InvokeMember("HideFloating", BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance, null, owner, null);
              }
            }
          }
        }
        AddinManager.Logger.AddMessage("<- DoPasteTemplate() ok");
      }
      catch (Exception e)
      {
        AddinManager.Logger.AddException("DoPasteTemplate", e);
      }
    }

    /// <summary>
    /// Walks the list back to front, so deleting an item never shifts an index not yet visited. For
    /// example, Count 3 visits 2, 1 and 0. Folders are descended into, but only their templates are
    /// deleted, each from its list, the templates tree, the local favorites and Recent.
    /// </summary>
    private void deleteItems(Templates items, bool toRecycle)
    {
      for (int i = items.Count - 1; i >= 0; i--)
      {
        if (items[i] is FolderItem)
          deleteItems((items[i] as FolderItem).Items, toRecycle);
        else if (items[i] is TemplateItem)
        {
          var ID = (items[i] as TemplateItem).ID;
          items.DeleteItem(ID, (items[i] as TemplateItem).info, toRecycle);
          var node = TabTemplates.FindNodeByID(ID);
          if (node != null)
            TabTemplates.DeleteNode(node);
          // Only the local favorites list is checked here, not a shared base's favorites.
          if (favorites.DeleteItem(ID, new TemplateInfo(TemplateStatus.Favorite, ""), false))
          {
            node = TabFavorites.FindNodeByID(ID);
            if (node != null)
              TabFavorites.DeleteNode(node);
          }
          if (recent.DeleteItem(ID, new TemplateInfo(TemplateStatus.Virtual, ""), false))
          {
            node = TabRecent.FindNodeByID(ID);
            if (node != null)
              TabRecent.DeleteNode(node);
          }
        }
      }
    }

    /// <summary>
    /// Copies a tree into destinationItems and stamps each copy with the folder path it came from.
    /// Example: from root "\\", folder A gets "\\", its items get "\\A", and a folder B inside A
    /// passes "\\A\\B" to its items. The root case avoids a doubled backslash.
    /// </summary>
    private void addItemsToRecycle(Templates sourceItems, Templates destinationItems, string recycleFullPath)
    {
      TemplateItem srcItem = null;
      FolderItem srcFolder = null, destFolder = null;
      //
      for (int i = 0; i < sourceItems.Count; i++)
      {
        if (sourceItems[i] is TemplateItem)
        {
          srcItem = sourceItems[i] as TemplateItem;
          destinationItems.AddNewChildTemplate(srcItem).RecycleFullPath = recycleFullPath;
        }
        else
        {
          srcFolder = sourceItems[i] as FolderItem;
          destFolder = destinationItems.AddChildFolder(srcFolder);
          destFolder.RecycleFullPath = recycleFullPath;
          if (recycleFullPath == "\\") addItemsToRecycle(srcFolder.Items, destFolder.Items, recycleFullPath + destFolder.Name);
          else addItemsToRecycle(srcFolder.Items, destFolder.Items, recycleFullPath + "\\" + destFolder.Name);
        }
      }
    }

    /// <summary>
    /// Walks back to front and through subfolders. For each template it resets Favorite in the
    /// templates and recent trees, updates the templates row, and deletes the favorites tree node.
    /// The favorites lists are not changed here.
    /// </summary>
    private void removeFromFavorites(Templates items)
    {
      Guid id;
      TreeListNode node = null;
      //
      for (int i = items.Count - 1; i >= 0; i--)
      {
        if (items[i] is FolderItem)
          removeFromFavorites((items[i] as FolderItem).Items);
        else if (items[i] is TemplateItem)
        {
          id = (items[i] as TemplateItem).ID;
          node = TabTemplates.FindNodeByID(id);
          if (node != null)
          {
            (node.Tag as TemplateItem).Favorite = -1;
            node.ImageIndex = -1;
            node.SelectImageIndex = -1;
            // The row is written with Active status and an empty file name, rather than the item's
            // own info as in doRemoveFromFavorites.
            SQLiteAccessor.updateRow(new RawTemplateItem(node.Tag), new TemplateInfo(TemplateStatus.Active, ""));
          }
          node = TabRecent.FindNodeByID(id);
          if (node != null)
          {
            (node.Tag as TemplateItem).Favorite = -1;
            node.ImageIndex = -1;
            node.SelectImageIndex = -1;
          }
          node = TabFavorites.FindNodeByID(id);
          if (node != null)
          {
            TabFavorites.DeleteNode(node);
          }
        }
      }
    }

    /// <summary>
    /// Saves nothing itself. It calls ReloadAllChanges on every other live inspector region that
    /// has a control, skipping this control's own form, and does nothing when there is no task pane
    /// item.
    /// </summary>
    internal void SaveAllChanges()
    {
      var taskPaneItem = AddinManager.Getinstance().TaskPaneItem;
      if (taskPaneItem != null)
        for (var i = 0; i < taskPaneItem.FormInstanceCount; i++)
        {
          var region = taskPaneItem.FormInstances(i) as FormOutlookInspectorRegion;
          if ((region != null) && (!region.IsDisposed) && (region != this.ParentForm) && (region.userControl != null))
            region.userControl.ReloadAllChanges();
        }
    }
  }
}
