/*
 * Keeps the three template trees (all templates, favorites, recent) in step with the SQLite store
 * and reacts to the control's toolbar, menu, tab and splitter events. ReloadAllChanges rebuilds
 * every collection and tree and restores focus by ID. doAddToRecent updates the usage data of each
 * copy of a template it finds and maintains the recent list. DoHandleShortcut, FindTemplate and
 * FindTemplateByName search local templates before the connected shared bases. DoSearch filters
 * only the active tab's tree, so tab changes and reloads call it again. All of these share the
 * templates, favorites, recent and ConnectedBases collections and the Settings values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.AdxControls;
using SplitterEventArgs = System.Windows.Forms.SplitterEventArgs;
using CancelEventArgs = System.ComponentModel.CancelEventArgs;
using Control = System.Windows.Forms.Control;
using RichEditControl = DevExpress.XtraRichEdit.RichEditControl;
using TextBoxBase = System.Windows.Forms.TextBoxBase;
using MenuItem = System.Windows.Forms.ToolStripMenuItem;
using ObroVik.AddIns.Common;
using ContextMenu = System.Windows.Forms.ContextMenu;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.olTemplatePhrases;
using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases
{
  internal partial class ucMainFormNew : UserControl
  {
    /// <summary>
    /// Each tab follows the same sequence: read the focused node's "ID", clear and reload the
    /// collection, rebuild the tree, then look the ID up in the new tree. Focus moves back only if
    /// the item still exists; otherwise it stays wherever BuildTree left it. Any exception is
    /// logged and ends the reload, so later tabs are then not rebuilt.
    /// </summary>
    public void ReloadAllChanges()
    {
      try
      {
        recycle.Clear();
        // The ID is read before Clear because the rebuilt tree holds new node objects, and the ID
        // value is the only thing that can be matched across the rebuild.
        object ID = null;
        if (TabTemplates.FocusedNode != null)
          ID = TabTemplates.FocusedNode.GetValue("ID");

        templates.Clear();
        templates.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Active, ""));
        // Templates are sorted by the fixed key 3, while the recent list uses the user's
        // Settings.SortRecentBy.
        templates.SortBy(3);
        TabTemplates.BuildTree(templates);

        // Shared bases are reconnected from Settings.SharingList: existing connections are cleared
        // and each listed file is added again through doAddSharedTemplates, so a file no longer in
        // the list is gone after the reload.
        if (Settings.SharingList.Count != 0)
        {
          if (ConnectedBases != null)
            ConnectedBases.ClearAll();
          foreach (string file in Settings.SharingList)
            doAddSharedTemplates(file);
        }
        else
        {
          ConnectedBases.ClearAll();
        }

        if (ID != null)
        {
          TreeListNode tln = TabTemplates.FindNodeByID(ID);
          if (tln != null)
            TabTemplates.FocusedNode = tln;
        }

        ID = null;
        if (TabFavorites.FocusedNode != null)
          ID = TabFavorites.FocusedNode.GetValue("ID");

        favorites.Clear();
        favorites.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Favorite, ""));
        TabFavorites.BuildTree(favorites);

        if (ID != null)
        {
          TreeListNode tln = TabFavorites.FindNodeByID(ID);
          if (tln != null)
            TabFavorites.FocusedNode = tln;
        }

        ID = null;
        if (TabRecent.FocusedNode != null)
          ID = TabRecent.FocusedNode.GetValue("ID");

        recent.Clear();
        recent.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Recent, ""));
        recent.SortBy(Settings.SortRecentBy);
        TabRecent.BuildTree(recent);

        if (ID != null)
        {
          TreeListNode tln = TabRecent.FindNodeByID(ID);
          if (tln != null)
            TabRecent.FocusedNode = tln;
        }

        // After all trees are rebuilt, the toolbar and menu state is recomputed for the active
        // tab's focused node, and the current search text is applied again to the active tree.
        DoEnableTreeTemplatesToolbarAndContextMenu(getFocusedNode());
        DoSearch(panelSearch.TextToSearch);
      }
      catch (Exception ee)
      {
        AddinManager.Logger.AddException("ReloadAllChanges", ee);
      }
    }

    /// <summary>
    /// When ClearRecent is set, the tree, the in-memory list and the stored rows are all emptied.
    /// The list is then trimmed from its end down to RememberLastRecentEntries; for example, 12
    /// entries with a limit of 10 lose the last two. The list is re-sorted and the tree rebuilt
    /// only when entries remain.
    /// </summary>
    internal void DoSettingsChanged()
    {
      if (Settings.ClearRecent)
      {
        TabRecent.ClearRecentTree();
        this.recent.Clear();
        SQLiteAccessor.clearRecent();
      }
      // Entries are removed from the end, so which ones are dropped depends on the list's current
      // order.
      while (this.recent.Count > Settings.RememberLastRecentEntries)
      {
        this.recent.RemoveAt(this.recent.Count - 1);
      }
      if (this.recent.Count > 0)
      {
        this.recent.SortBy(Settings.SortRecentBy);
        TabRecent.BuildTree(this.recent);
      }
    }

    /// <summary>
    /// Every copy of the template found by ID in the Templates, Favorites and Recent trees gets
    /// Used set to the same moment and Count raised by one. The Templates and Favorites copies are
    /// written back through SQLiteAccessor.updateRow. If Recent has no node for the item, the item
    /// is added there instead. Exceptions are logged and end the update early.
    /// </summary>
    private void doAddToRecent(TemplateItem tItem)
    {
      AddinManager.Logger.AddMessage("-> DoAddToRecent() start");
      try
      {
        if (tItem != null)
        {
          AddinManager.Logger.AddMessage("DoAddToRecent() tItem != null");
          TemplateInfo t = tItem.info;
          // A single timestamp is taken so that every copy receives the same Used value.
          DateTime now = DateTime.Now;
          {
            TreeListNode node = TabTemplates.FindNodeByID(tItem.ID);
            if (node != null)
            {
              TemplateItem temp = node.Tag as TemplateItem;
              if (temp != null)
              {
                temp.Used = now;
                temp.Count += 1;
                AddinManager.Logger.AddMessage("DoAddToRecent() Templates updateRow");
                SQLiteAccessor.updateRow(new RawTemplateItem(temp), temp.info);
                AddinManager.Logger.AddMessage("DoAddToRecent() Templates updateRow OK");
              }
            }
          }
          AddinManager.Logger.AddMessage("DoAddToRecent() SQLiteAccessor.updateRow Templates OK");

          {
            TreeListNode node = TabFavorites.FindNodeByID(tItem.ID);
            if (node != null)
            {
              TemplateItem temp = node.Tag as TemplateItem;
              temp.Used = now;
              temp.Count = temp.Count + 1;
              // The favorite copy is saved with a fresh Favorite-status TemplateInfo instead of
              // temp.info, unlike the Templates copy above.
              SQLiteAccessor.updateRow(new RawTemplateItem(temp), new TemplateInfo(TemplateStatus.Favorite, ""));
            }
          }
          AddinManager.Logger.AddMessage("DoAddToRecent() SQLiteAccessor.updateRow Favorites OK");

          {
            TreeListNode node = TabRecent.FindNodeByID(tItem.ID);
            if (node != null)
            {
              AddinManager.Logger.AddMessage("DoAddToRecent() node != null");
              if (node.Tag != null)
              {
                TemplateItem temp = node.Tag as TemplateItem;
                if (temp != null)
                {
                  AddinManager.Logger.AddMessage("DoAddToRecent() temp != null");
                  temp.Used = now;
                  temp.Count++;

                  // When the Favorites tab (index 1) is active, the recent copy's Favorite field
                  // and both node image indexes are set to 17.
                  if (mainTabControl.ActiveTabIndex == 1)
                  {
                    temp.Favorite = 17;
                    node.ImageIndex = 17;
                    node.SelectImageIndex = 17;
                  }
                }
              }
              AddinManager.Logger.AddMessage("DoAddToRecent() this.recent.SortBy");
              // The list is re-sorted because Used or Count may have changed its position under
              // SortRecentBy before the tree is rebuilt.
              this.recent.SortBy(Settings.SortRecentBy);
              AddinManager.Logger.AddMessage("DoAddToRecent() this.recent.SortBy OK");

              // Focus is carried across the rebuild only when the Recent tab (index 2) is active;
              // on other tabs the rebuilt Recent tree keeps whatever focus BuildTree gives it.
              object oldFocusedNodeId = null;
              if (mainTabControl.ActiveTabIndex == 2 && TabRecent.FocusedNode != null)
                oldFocusedNodeId = TabRecent.FocusedNode.GetValue("ID");
              AddinManager.Logger.AddMessage("DoAddToRecent() TabRecent.BuildTree(this.recent);");
              TabRecent.BuildTree(this.recent);
              AddinManager.Logger.AddMessage("DoAddToRecent() TabRecent.BuildTree(this.recent); OK");
              if (oldFocusedNodeId != null)
              {
                TreeListNode item = TabRecent.FindNodeByID(oldFocusedNodeId);
                if (item != null)
                  TabRecent.FocusedNode = item;
              }
              AddinManager.Logger.AddMessage("DoAddToRecent() node != null OK");
            }
            else
            {
              AddinManager.Logger.AddMessage("DoAddToRecent() node == null");
              // Nothing is added when the limit is 0. A full list first drops its last entry, so
              // the count stays at the limit: with a limit of 10 and 10 entries, the count falls
              // to 9 and the addition brings it back to 10.
              if (Settings.RememberLastRecentEntries > 0)
              {
                if (this.recent.Count >= Settings.RememberLastRecentEntries)
                  this.recent.RemoveAt(this.recent.Count - 1);

                this.recent.AddChildTemplate(tItem);
                // After the in-memory addition, the list is loaded again from the Recent rows in
                // the database and then sorted.
                this.recent.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Recent, ""));
                this.recent.SortBy(Settings.SortRecentBy);

                object oldFocusedNodeId = null;
                if (mainTabControl.ActiveTabIndex == 2 && TabRecent.FocusedNode != null)
                  oldFocusedNodeId = TabRecent.FocusedNode.GetValue("ID");

                TabRecent.BuildTree(this.recent);

                if (oldFocusedNodeId != null)
                {
                  TreeListNode item = TabRecent.FindNodeByID(oldFocusedNodeId);
                  if (item != null)
                    TabRecent.FocusedNode = item;
                }
              }
              AddinManager.Logger.AddMessage("DoAddToRecent() node == null OK");
            }
          }
        }
        AddinManager.Logger.AddMessage("<- DoAddToRecent() ok");
      }
      catch (Exception e)
      {
        AddinManager.Logger.AddException("DoAddToRecent() ", e);
      }
    }

    /// <summary>
    /// Pastes the template bound to a shortcut and records its use. Local templates are searched
    /// first; connected shared bases are searched only when nothing local matches. DoPasteInline is
    /// used when AddinManager reports an inline response and this control has no _inspector;
    /// otherwise DoPaste is used. When no template matches, nothing is pasted and only the start
    /// and end messages are logged.
    /// </summary>
    internal void DoHandleShortcut(string shortcutText)
    {
      {
        AddinManager.Logger.AddMessage("DoHandleShortcut start " + shortcutText);

        string fixed_shortcut = shortcutText;
        // Only the first "D" is removed: "D5" becomes "5" and "DD1" becomes "D1". An input of just
        // "D" becomes empty and is skipped by the check below.
        if (shortcutText.IndexOf("D") >= 0)
          fixed_shortcut = shortcutText.Remove(shortcutText.IndexOf("D"), 1);

        if (!string.IsNullOrEmpty(fixed_shortcut))
        {
          {
            var ti = templates.LookForItem(fixed_shortcut);
            if (ti != null)
            {
              if (AddinManager.Getinstance().IsInlineResponse  && _inspector == null)
                AddinManager.Getinstance().DoPasteInline(ti, RichEditDoPaste);
              else
                AddinManager.Getinstance().DoPaste(ti, RichEditDoPaste);
              doAddToRecent(ti);
            }
            else
            {
              if (ConnectedBases != null)
              {
                ti = ConnectedBases.LookForItem(fixed_shortcut);
                if (ti != null)
                {
                  if (AddinManager.Getinstance().IsInlineResponse && _inspector == null)
                    AddinManager.Getinstance().DoPasteInline(ti, RichEditDoPaste);
                  else
                    AddinManager.Getinstance().DoPaste(ti, RichEditDoPaste);
                  doAddToRecent(ti);
                }
              }
            }
          }
        }
        AddinManager.Logger.AddMessage("DoHandleShortcut end");
      }
    }

    /// <summary>
    /// Resolves a shortcut without pasting, with the same local-first order as DoHandleShortcut. It
    /// returns null for an empty shortcut or when no source matches.
    /// </summary>
    internal TemplateItem FindTemplate(string shortcut)
    {
      if (!string.IsNullOrEmpty(shortcut))
      {
        TemplateItem ti = templates.LookForItem(shortcut);
        if (ti != null)
          return ti;
        else if (ConnectedBases != null)
          return ConnectedBases.LookForItem(shortcut);
      }
      return null;
    }

    /// <summary>
    /// Uses the same local-first precedence, but searches by name through LookForItem2.
    /// </summary>
    internal TemplateItem FindTemplateByName(string templateName)
    {
      if (!string.IsNullOrEmpty(templateName))
      {
        TemplateItem ti = templates.LookForItem2(templateName);
        if (ti != null)
          return ti;
        else if (ConnectedBases != null)
          return ConnectedBases.LookForItem2(templateName);
      }
      return null;
    }

    /// <summary>
    /// Moves keyboard focus into the tree of the active tab; tab indexes other than 0 to 2 do
    /// nothing.
    /// </summary>
    public void SelectActiveControl()
    {
      switch (mainTabControl.ActiveTabIndex)
      {
        case 0: TabTemplates.ActivateTree(); break;
        case 1: TabFavorites.ActivateTree(); break;
        case 2: TabRecent.ActivateTree(); break;
      }
    }


    /// <summary>
    /// Paste buttons are enabled only outside standalone mode. The activate button shows a key
    /// sprite with the remaining trial days as a badge while trialDays is positive, otherwise a red
    /// key with badge -1. The saved tab, search filter and splitter layout are then restored.
    /// </summary>
    private void on_Load(object sender, EventArgs e)
    {
      TabTemplates.EnablePasteButton = !this.isStandalone;
      TabFavorites.EnablePasteButton = !this.isStandalone;
      TabRecent.EnablePasteButton = !this.isStandalone;
      
      if (trialDays > 0) {
        this.buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.Key;
        this.buttonActivate.Badge = trialDays;
      } 
      else {
        this.buttonActivate.ImageSprite = ObroVik.AddIns.Common.DPISprites.KeyRed;
        this.buttonActivate.Badge = -1;
      }

      this.mainTabControl.ActiveTabIndex = Settings.ActivePageIndex;
      DoSearch(panelSearch.TextToSearch);

      if (Settings.PreviewVisible)
      {
        this.InitPreviewPane();
        this.splitter.SplitPosition = Settings.SplitterPos;
      } else {
        // With the preview hidden, the splitter sits at the toolbar's height, which collapses the
        // preview area.
        this.splitter.SplitPosition = this.panelToolBar.Height;
      }

      // A saved position within 100 pixels of the bottom is reset to a third of the height; for
      // example, height 600 and position 550 (over 500) becomes 200. The splitter is already
      // placed by then, so the corrected value only affects later reads of Settings.SplitterPos.
      if (Settings.SplitterPos > this.Height - 100)
        Settings.SplitterPos = this.Height / 3;

      this.DoEnableTreeTemplatesToolbarAndContextMenu(this.getFocusedNode());
    }

    /// <summary>
    /// Applies the stored layout by sizing panelBottom directly: the saved position when the
    /// preview is visible (after initializing the pane), otherwise the toolbar height. It does
    /// nothing when panelBottom is null.
    /// </summary>
    public void SetSplitterPosition()
    {
      if (panelBottom != null) {
        if (Settings.PreviewVisible) {
          this.InitPreviewPane();
          panelBottom.Height = Settings.SplitterPos;
        } else {
          panelBottom.Height = this.panelToolBar.Height;
        }
      }
    }

    /// <summary>
    /// The right-click menu opens only when no modifier key is held and the tree is in its Regular
    /// state. A click on a cell, row, preview, footer or button focuses that node first; a click
    /// elsewhere keeps the current focus but still shows the menu.
    /// </summary>
    internal void OnCommonTreeMouseUp(object sender, MouseEventArgs e)
    {
      TreeList tree = sender as TreeList;
      if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None && tree.State == TreeListState.Regular)
      {
        Point point = tree.PointToClient(Control.MousePosition);
        TreeListHitInfo hitInfo = tree.CalcHitInfo(point);
        if (hitInfo.HitInfoType == HitInfoType.Cell || hitInfo.HitInfoType == HitInfoType.RowPreview || 
          hitInfo.HitInfoType == HitInfoType.RowFooter || hitInfo.HitInfoType == HitInfoType.Row || 
          hitInfo.HitInfoType == HitInfoType.Button)
        {
          tree.FocusedNode = hitInfo.Node;
        }
        this.contextMenuTemplates.Show(Control.MousePosition);
        this.contextMenuTemplates.Focus();
      }
    }

    /// <summary>
    /// A left click focuses the node under it and then checks two strips btnTreePasteWidth wide.
    /// For example, with a width of 24 on a row 300 wide, x from 0 to 23 pastes through the
    /// double-click handler if the tree's paste button is enabled, and x of 276 or more opens the
    /// context menu at the click point.
    /// </summary>
    internal void OnCommonTreeMouseClick(object sender, MouseEventArgs e)
    {
      CustomDXTreeList tree = sender as CustomDXTreeList;
      TreeListHitTest hitTest = tree.ViewInfo.GetHitTest(e.Location);
      if (hitTest != null)
      {
        tree.FocusedNode = hitTest.Node;
        if (e.Location.X < btnTreePasteWidth && tree.EnablePasteButton)
        {
          onTree_DoubleClick(null, new EventArgs());
        }
        if (hitTest.RowInfo != null)
        {
          if (e.Location.X >= hitTest.RowInfo.Bounds.Width - btnTreePasteWidth)
          {
            tree.FocusedNode = hitTest.Node;
            this.contextMenuTemplates.Show(tree.PointToScreen(e.Location));
          }
        }
      }
    }

    /// <summary>
    /// Settings are saved before the switch, and then only the new tab's tree is shown. A tab
    /// change made with the keyboard leaves focus where it is; other changes move focus into the
    /// tree. DoSearch runs again because filtering only reaches the active tree.
    /// </summary>
    private void onMainTabControl_TabChanged(object sender, EventArgs e)
    {
      this.SaveSettings();
      switch (mainTabControl.ActiveTabIndex)
      {
        case 0:
          this.TabTemplates.Visible = true;
          this.TabFavorites.Visible = false;
          this.TabRecent.Visible = false;
          if (!mainTabControl.KeyboardChange)
            this.TabTemplates.ActivateTree();
          break;
        case 1:
          this.TabTemplates.Visible = false;
          this.TabFavorites.Visible = true;
          this.TabRecent.Visible = false;
          if (!mainTabControl.KeyboardChange)
            this.TabFavorites.ActivateTree();
          break;
        case 2:
          this.TabTemplates.Visible = false;
          this.TabFavorites.Visible = false;
          this.TabRecent.Visible = true;
          if (!mainTabControl.KeyboardChange)
            this.TabRecent.ActivateTree();
          break;
        default:
          break;
      }
      DoSearch(panelSearch.TextToSearch);
      DoEnableTreeTemplatesToolbarAndContextMenu(this.getFocusedNode());
    }

    private void onButtonEditTemplate_Click(object sender, EventArgs e)
    {
      doEditTemplateOrFolder();
    }

    private void onButtonDeleteTemplate_Click(object sender, EventArgs e)
    {
      doDeleteFolderOrTemplate();
    }

    private void onButtonDelete_Click(object sender, EventArgs e)
    {
      doDeleteFolderOrTemplate();
    }

    private void onButtonAddTemplateToFavorites_Click(object sender, EventArgs e)
    {
      doAddToFavorites(null);
      this.buttonRemoveFromFavorites.Focus();
    }

    private void onButtonRemoveTemplateFromFavorites_Click(object sender, EventArgs e)
    {
      doRemoveFromFavorites();
      this.buttonAddToFavorites.Focus();
    }

    /// <summary>
    /// Adds one menu entry per favorite folder, each tagged with its FolderItem and handled by
    /// favFolder_Click, then a new-folder entry. A focused node with Shared status takes its
    /// folders from its shared base in ConnectedBases; other nodes take them from the local
    /// favorites. Only the direct entries of the list are checked. With no focused node, the items
    /// are left empty.
    /// </summary>
    private void buildFavotitesPopupMenu(ToolStripItemCollection items)
    {
      items.Clear();
      TreeListNode tln = getFocusedNode();
      if (tln == null)
        return;

      FolderItem folder = null;
      ContextMenuItem menu = null;
      if (new TemplateInfo(tln.Tag).Status == TemplateStatus.Shared) {
        SharedItem sItem = ConnectedBases.GetItem(new TemplateInfo(tln.Tag));
        if (sItem != null) {
          for (int i = 0; i < sItem.Favorites.Count; i++) {
            if (sItem.Favorites[i] is FolderItem) {
              folder = sItem.Favorites[i] as FolderItem;
              menu = new ContextMenuItem();
              menu.Text = folder.Name;
              menu.Tag = folder;
              menu.Click += favFolder_Click;
              items.Add(menu);
            }
          }
        }
      }
      else {
        for (int i = 0; i < favorites.Count; i++) {
          if (favorites[i] is FolderItem) {
            folder = favorites[i] as FolderItem;
            menu = new ContextMenuItem();
            menu.Text = folder.Name;
            menu.Tag = folder;
            menu.Click += favFolder_Click;
            items.Add(menu);
          }
        }
      }

      contextMenuFavorites.Items.Add(new ContextMenuSeparator());

      ContextMenuItem miAddFolder = new ContextMenuItem();
      miAddFolder.Text = Localization.ui.captionNewFavoriteFolderName;
      miAddFolder.ImageSprite = AddinDPISprites.FavoriteFolder;
      miAddFolder.Click += popupFavoritesAddFolder_Click;
      items.Add(miAddFolder);

    }

    /// <summary>
    /// A null result from doNewFolder adds nothing to favorites.
    /// </summary>
    private void popupFavoritesAddFolder_Click(object sender, EventArgs e)
    {
      FolderItem folder = doNewFolder(true);
      if (folder != null)
        doAddToFavorites(folder);
    }
    private void favFolder_Click(object sender, EventArgs e)
    {
      // The Tag set in buildFavotitesPopupMenu carries the target folder.
      doAddToFavorites((sender as ContextMenuItem).Tag as FolderItem);
    }

    private void onButtonExport_Click(object sender, EventArgs e)
    {
      doExportSQL();
    }

    private void onButtonCopyToClipboard_Click(object sender, EventArgs e)
    {
      doCopyToClipboard();
    }


    private void onButtonPaste_Click(object sender, EventArgs e)
    {
      doPasteTemplate();
    }

    private void onButtonImport_Click(object sender, EventArgs e)
    {
      doImportFromSQL();
    }

    private void onButtonEdit_Click(object sender, EventArgs e)
    {
      doEditTemplateOrFolder();
    }

    private void onButtonGoToOriginal_Click(object sender, EventArgs e)
    {
      doGotoOriginal();
    }

    private void onButtonAddToFavorites_Click(object sender, EventArgs e)
    {
      doAddToFavorites(null);
    }

    private void onButtonRemoveFromFavorites_Click(object sender, EventArgs e)
    {
      doRemoveFromFavorites();
    }

    /// <summary>
    /// Before the menu shows, item states are recomputed for the focused node. The favorites
    /// submenu is cleared each time the add button is visible, and it is refilled only when
    /// showFavFolders is set.
    /// </summary>
    private void onContextMenuTemplates_Opening(object sender, CancelEventArgs e)
    {
      TreeListNode tln = this.getFocusedNode();
      this.DoEnableTreeTemplatesToolbarAndContextMenu(tln);
      if (buttonAddToFavorites.Visible)
      {
        contextItemAddToFavorites.DropDownItems.Clear();
        if (showFavFolders)
          buildFavotitesPopupMenu(contextItemAddToFavorites.DropDownItems);
      }
    }


    /// <summary>
    /// PerformLayout runs first so ClientRectangle reflects the current items. The menu is then
    /// placed with its right edge at the button's right edge and its bottom at the button's top: a
    /// 30-wide button and a 200×150 menu give (-170, -150) relative to the button.
    /// </summary>
    private void onButtonOptionsPopup_Click(object sender, EventArgs e)
    {
      this.contextAbout.PerformLayout();
      this.contextAbout.Show((Control)this.buttonOptionsPopup, this.buttonOptionsPopup.Width - this.contextAbout.ClientRectangle.Width, -this.contextAbout.ClientRectangle.Height);
      this.contextAbout.Focus();
    }

    private void onButtonOptions_Click(object sender, EventArgs e)
    {
      FormOptions form = new FormOptions(onTemplatesReload);
      // A taskbar entry is shown when there is no parent form or the parent is an ADXOlForm.
      form.ShowInTaskbar = (this.ParentForm == null || this.ParentForm as ObroVik.OL.ADXOlForm != null ? true : false);
      form.ShowDialogEx(null);
      if (form != null)
      {
        form.Dispose();
        form = null;
      }
    }

    private void onButtonHelp_Click(object sender, EventArgs e)
    {
      Process.Start(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink);
    }

    private void onButtonSupport_Click(object sender, EventArgs e)
    {
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
      {
        // In standalone mode this control is passed to OpenSupportEmail.
        if (this.isStandalone)
          threadInfo.OpenSupportEmail(this);
        else
          threadInfo.OpenSupportEmail();
      }
    }

    private void onButtonAbout_Click(object sender, EventArgs e)
    {
      using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
      {
        // A dialog result of Ignore leads to the support email.
        if (threadInfo.ShowAboutForm(false) == DialogResult.Ignore)
        {
          if (this.isStandalone)
            threadInfo.OpenSupportEmail(this);
          else
            threadInfo.OpenSupportEmail();
        }
        // An activated version hides the activate button and resets IsReadFile to 0; otherwise the
        // trial days are refreshed from threadInfo.
        if (threadInfo.ActivatedVersion)
        {
          this.ShowActivateButton(false);
          this.IsReadFile = 0;
        }
        else
        {
          this.TrialDays = threadInfo.TrialDays;         
        }
      }
    }


    private void onButtonNewTemplate_Click(object sender, EventArgs e)
    {
      // New templates are created on the Templates tab, so that tab is selected first.
      if (mainTabControl.ActiveTabIndex != 0)
        mainTabControl.ActiveTabIndex = 0;
      DoNewTemplate();
    }

    private void onButtonNewFolder_Click(object sender, EventArgs e)
    {
      if (mainTabControl.ActiveTabIndex != 0)
        mainTabControl.ActiveTabIndex = 0;
      doNewFolder(mainTabControl.ActiveTabIndex == 1);
    }


    /// <summary>
    /// The sharing dialog receives the file name of the focused node only when it is a level-0
    /// shared root or shared favorites root; any other node, or no node, passes an empty string.
    /// </summary>
    private void onButtonAddSharedTemplates_Click(object sender, EventArgs e)
    {
      TreeListNode node = getFocusedNode();
      if (node == null)
        doSharing("");
      else if (node.Level == 0) {
        if (ConnectedBases.IsSharedRootNode(node) || ConnectedBases.IsSharedRootFavoriteNode(node)) {
          TemplateInfo info = new TemplateInfo(node.Tag);
          doSharing(info.FileName);
        } else
          doSharing("");
      }
      else 
        doSharing("");
      
  
    }

    private void onButtonLogo_Click(object sender, EventArgs e)
    {
      Process.Start(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductLogoLink);
    }

    private void onSplitter_SplitterMoved(object sender, SplitterEventArgs e)
    {
      // The preview counts as hidden only when the splitter sits exactly at the toolbar height
      // plus the splitter's own height; any other position counts as visible and is stored.
      Settings.PreviewVisible = splitter.SplitPosition != this.panelToolBar.Height + splitter.Height;
      Settings.SplitterPos = splitter.SplitPosition;
    }

 
    /// <summary>
    /// The toggle restarts timerPreviewPane with Stop then Start, which begins its interval again,
    /// and returns the splitter to the saved position. When the preview is visible, the toggle
    /// collapses it to the toolbar height.
    /// </summary>
    private void onSplitter_DoubleClick(object sender, EventArgs e)
    {
      if (Settings.PreviewVisible == false) {
        this.InitPreviewPane();
        timerPreviewPane.Stop();
        timerPreviewPane.Start();
        splitter.SplitPosition = Settings.SplitterPos;
        Settings.PreviewVisible = true;
      }
      else {
        this.splitter.SplitPosition = this.panelToolBar.Height;
        Settings.PreviewVisible = false;
      }
    }

    private void onButtonActivate_Click(object sender, EventArgs e)
    {
      // The activate button uses the About flow, which also refreshes the activation and trial
      // state.
      onButtonAbout_Click(this, EventArgs.Empty);
    }

    private void onButtonRename_Click(object sender, EventArgs e)
    {
      // Rename mode applies to the tree of the active tab only.
      switch (mainTabControl.ActiveTabIndex)
      {
        case 0: TabTemplates.SetRenameMode(); break;
        case 1: TabFavorites.SetRenameMode(); break;
        case 2: TabRecent.SetRenameMode(); break;
      }

    }

    private void onContextNew_Opening(object sender, CancelEventArgs e)
    {

    }

    

    /// <summary>
    /// Only the active tab's tree is filtered; the other trees are filtered when their tab becomes
    /// active, because TabChanged calls this method. The toolbar state is then recomputed and the
    /// preview timer started, so the preview refresh waits for the timer.
    /// </summary>
    private void DoSearch(string textToSearch)
    {
      switch (mainTabControl.ActiveTabIndex)
      {
        case 0: TabTemplates.ApplyFilter(textToSearch); break;
        case 1: TabFavorites.ApplyFilter(textToSearch); break;
        case 2: TabRecent.ApplyFilter(textToSearch); break;
        default: break;
      }
      
      DoEnableTreeTemplatesToolbarAndContextMenu(this.getFocusedNode());
      this.timerPreviewPane.Start();
    }

    private void onPanelSearch_SearchTextChanghed(string textToSearch)
    {
      DoSearch(textToSearch);
    }

    private void onButtonNew_Click(object sender, EventArgs e)
    {
      DoNewTemplate();
    }

    private void onPanelTabs_SizeChanged(object sender, EventArgs e)
    {

    }

    private void onButtonPaste_VisibleChanged(object sender, EventArgs e)
    {
      // The separator next to Paste is shown and hidden together with it.
      lineSeparator1.Visible = buttonPaste.Visible;
    }

    private void onButtonExportAll_Click(object sender, EventArgs e)
    {
      doExportAllSQL();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // The splitter is made visible whenever the control becomes visible; hiding the control does
      // not hide it here.
      if (this.Visible && this.splitter != null)
        this.splitter.Visible = true;
    }

    private void onPanelSearch_KeyDown(object sender, KeyEventArgs e)
    {
      // Enter in the search box moves focus into the active tree and is marked handled so no other
      // handler acts on the key.
      if (e.KeyData == Keys.Return)
      {
        this.SelectActiveControl();
        e.Handled = true;
      }
    }

    private void onButtonCollapseExpand_Click(object sender, EventArgs e)
    {
      // Toggles expansion of the focused node; nothing happens when no node is focused.
      TreeListNode node = getFocusedNode();
      if (node != null)
         node.Expanded = !node.Expanded;
    }
  }
}
