namespace olTemplatePhrases
{
    using ObroVik.AddIns.olTemplatePhrases;
    using DevExpress.XtraBars;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class ucMainForm : UserControl
    {
        private void InitTreeEvents()
        {
            treeTemplates.Click += new EventHandler(CommonTree_Click);
            treeTemplates.KeyDown += new KeyEventHandler(CommonTree_KeyDown);
            treeTemplates.FocusedNodeChanged += new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);
            treeTemplates.AfterCollapse += new NodeEventHandler(CommonTree_AfterCollapse);
            treeTemplates.AfterExpand += new NodeEventHandler(CommonTree_AfterExpand);
            treeTemplates.DoubleClick += new EventHandler(CommonTree_DoubleClick);
            treeTemplates.MouseUp += new MouseEventHandler(CommonTree_MouseUp);
            treeTemplates.Painter.NodeDragImages.Clear();
            treeTemplates.Painter.NodeDragImages.AddImage(ObroVik.AddIns.olTemplatePhrases.Properties.Resources.drag_drop_1);
            treeTemplates.Painter.NodeDragImages.AddImage(ObroVik.AddIns.olTemplatePhrases.Properties.Resources.drag_drop_2);
            treeTemplates.Painter.NodeDragImages.AddImage(ObroVik.AddIns.olTemplatePhrases.Properties.Resources.drag_drop_3);
            treeTemplates.CalcNodeDragImageIndex += new CalcNodeDragImageIndexEventHandler(CommonTree_CalcNodeDragImageIndex);
            treeTemplates.DragOver += new DragEventHandler(treeTemplates_DragOver);
            treeTemplates.DragDrop += new DragEventHandler(treeTemplates_DragDrop);

            treeSearch.Click += new EventHandler(CommonTree_Click);
            treeSearch.KeyDown += new KeyEventHandler(CommonTree_KeyDown);
            treeSearch.FocusedNodeChanged += new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);
            treeSearch.AfterCollapse += new NodeEventHandler(CommonTree_AfterCollapse);
            treeSearch.AfterExpand += new NodeEventHandler(CommonTree_AfterExpand);
            treeSearch.DoubleClick += new EventHandler(CommonTree_DoubleClick);
            treeSearch.MouseUp += new MouseEventHandler(CommonTree_MouseUp);

            treeFavorites.Click += new EventHandler(CommonTree_Click);
            treeFavorites.KeyDown += new KeyEventHandler(CommonTree_KeyDown);
            treeFavorites.FocusedNodeChanged += new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);
            treeFavorites.AfterCollapse += new NodeEventHandler(CommonTree_AfterCollapse);
            treeFavorites.AfterExpand += new NodeEventHandler(CommonTree_AfterExpand);
            treeFavorites.DoubleClick += new EventHandler(CommonTree_DoubleClick);
            treeFavorites.MouseUp += new MouseEventHandler(CommonTree_MouseUp);
            treeFavorites.Painter.NodeDragImages.Clear();
            treeFavorites.Painter.NodeDragImages.AddImage(ObroVik.AddIns.olTemplatePhrases.Properties.Resources.drag_drop_1);
            treeFavorites.Painter.NodeDragImages.AddImage(ObroVik.AddIns.olTemplatePhrases.Properties.Resources.drag_drop_2);
            treeFavorites.Painter.NodeDragImages.AddImage(ObroVik.AddIns.olTemplatePhrases.Properties.Resources.drag_drop_3);
            treeFavorites.CalcNodeDragImageIndex += new CalcNodeDragImageIndexEventHandler(CommonTree_CalcNodeDragImageIndex);
            treeFavorites.DragOver += new DragEventHandler(treeFavorites_DragOver);
            treeFavorites.DragDrop += new DragEventHandler(treeFavorites_DragDrop);

            treeRecent.Click += new EventHandler(CommonTree_Click);
            treeRecent.KeyDown += new KeyEventHandler(CommonTree_KeyDown);
            treeRecent.FocusedNodeChanged += new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);
            treeRecent.AfterCollapse += new NodeEventHandler(CommonTree_AfterCollapse);
            treeRecent.AfterExpand += new NodeEventHandler(CommonTree_AfterExpand);
            treeRecent.DoubleClick += new EventHandler(CommonTree_DoubleClick);
            treeRecent.MouseUp += new MouseEventHandler(CommonTree_MouseUp);
        }

        private void CommonTree_AfterExpand(object sender, NodeEventArgs e)
        {
            FolderItem folder = e.Node.Tag as FolderItem;
            if (folder != null)
            {
                folder.Expanded = true;
                e.Node.ImageIndex = 0;
                e.Node.SelectImageIndex = e.Node.ImageIndex;
            }
        }

        private void CommonTree_AfterCollapse(object sender, NodeEventArgs e)
        {
            FolderItem folder = e.Node.Tag as FolderItem;
            if (folder != null)
            {
                folder.Expanded = false;
                e.Node.ImageIndex = 1;
                e.Node.SelectImageIndex = e.Node.ImageIndex;
            }
        }

        public event Action<object> ActionFocusedNodeChanged
        {
            add { f += value; }
            remove { f -= value; }
        }

        private void DoFocusedNodeChanged(object template)
        {
            if (f != null)
            {
                f.Invoke(template);
            }
        }

        private void CommonTree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            richEditPreview.RtfText = string.Empty;
            DoEnableTreeTemplatesToolbarAndContextMenu(e.Node);
            timerPreviewPane.Stop();
            timerPreviewPane.Start();
            if (insertTemplateMode && e.Node != null && e.Node.Tag != null)
            {
                DoFocusedNodeChanged(e.Node.Tag);
            }
        }

        private void CommonTree_Click(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null && !control.Focused)
            {
                control.Focus();
            }
        }

        private void CommonTree_DoubleClick(object sender, EventArgs e)
        {
            if (focusedNode == null)
            {
                return;
            }
            if (focusedNode.Tag is TemplateItem && barTemplatesButtonPaste.Enabled)
            {
                if (AddinModule.CurrentInstance.showInlineForm && _inspector == null)
                {
                    AddinModule.CurrentInstance.DoPaste2007(focusedNode.Tag as TemplateItem, this);
                }
                else
                {
                    AddinModule.CurrentInstance.DoPaste(focusedNode.Tag as TemplateItem, this);
                }
                DoAddToRecent(getFocusedNode().Tag as TemplateItem);
                if (!isStandalone && this.ParentForm is FormOutlookInspectorRegion)
                {
                    FormOutlookInspectorRegion region = this.ParentForm as FormOutlookInspectorRegion;
                    if (region.RegionState == ObroVik.OL.ADXRegionState.Minimized)
                    {
                        region.GetType().InvokeMember("HideFloating", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, region, null);
                    }
                }
            }
        }

        private void CommonTree_KeyDown(object sender, KeyEventArgs e)
        {
            TreeList tree = sender as TreeList;
            if (tree == null)
            {
                return;
            }
            TreeListNode node = tree.FocusedNode;
            if (node == null)
            {
                return;
            }
            if (e.KeyCode == Keys.Left && e.Modifiers == Keys.None)
            {
                if (node.HasChildren && node.Expanded)
                {
                    node.Expanded = false;
                    return;
                }
                if (node.ParentNode != null)
                {
                    tree.FocusedNode = node.ParentNode;
                    return;
                }
            }
            if (e.KeyCode == Keys.Right && e.Modifiers == Keys.None)
            {
                if (node.HasChildren && !node.Expanded)
                {
                    node.Expanded = true;
                    return;
                }
                if (node.HasChildren)
                {
                    tree.FocusedNode = node.FirstNode;
                    return;
                }
            }
            if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.None)
            {
                if (mainTabControl.SelectedTabPageIndex == 0 || mainTabControl.SelectedTabPageIndex == 1)
                {
                    DoDeleteFolderOrTemplate();
                }
            }
            if (e.KeyCode == Keys.Insert && e.Modifiers == Keys.None && mainTabControl.SelectedTabPageIndex == 0)
            {
                DoNewTemplate();
            }
            if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.None)
            {
                DoEditTemplateOrFodler();
            }
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                DoCopyToClipboard();
            }
        }

        private void CommonTree_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None && tree.State == TreeListState.Regular)
            {
                Point point = tree.PointToClient(Control.MousePosition);
                TreeListHitInfo hitInfo = tree.CalcHitInfo(point);
                if (hitInfo.HitInfoType == HitInfoType.Cell || hitInfo.HitInfoType == HitInfoType.SelectImage || hitInfo.HitInfoType == HitInfoType.StateImage || hitInfo.HitInfoType == HitInfoType.Row || hitInfo.HitInfoType == HitInfoType.RowIndent)
                {
                    tree.FocusedNode = hitInfo.Node;
                    switch (mainTabControl.SelectedTabPageIndex)
                    {
                        case 0:
                            contextMenuTemplates.ShowPopup(Control.MousePosition);
                            break;
                        case 1:
                            contextMenuSearch.ShowPopup(Control.MousePosition);
                            break;
                        case 2:
                            contextMenuFavorites.ShowPopup(Control.MousePosition);
                            break;
                        case 3:
                            contextMenuRecent.ShowPopup(Control.MousePosition);
                            break;
                    }
                }
            }
        }

        private bool IsInReadonlySharedBranch()
        {
            return sharedReadonly && sharedNode != null && focusedNode.RootNode == sharedNode;
        }

        private void DoEnableTreeTemplatesToolbarAndContextMenu(TreeListNode treeListNode)
        {
            focusedNode = treeListNode;
            DoFocusedNodeChanged(focusedNode);
            if (treeListNode == null)
            {
                barTemplatesButtonPaste.Enabled = false;
                barTemplatesButtonCopyToClipboard.Enabled = false;
                barTemplatesButtonAdd.Enabled = true;
                barTemplatesButtonAddFolder.Enabled = true;
                barTemplatesButtonEdit.Enabled = false;
                barTemplatesButtonDelete.Enabled = false;
                barTemplatesButtonAddToFav.Enabled = false;
                barTemplatesButtonRemoveFromFav.Visibility = BarItemVisibility.Never;
                barTemplatesButtonExport.Enabled = false;
                barTemplatesButtonExportForSharing.Enabled = false;
                barTemplatesButtonImport.Enabled = false;
            }
            else
            {
                bool isTemplate = focusedNode.Tag is TemplateItem;
                bool isFolder = focusedNode.Tag is FolderItem;

                richEditPreview.Enabled = var1 != 16 && isTemplate;
                barTemplatesButtonPaste.Enabled = var1 != 16 && !isStandalone && isTemplate;
                barTemplatesButtonCopyToClipboard.Enabled = var1 != 16 && !isStandalone && isTemplate;

                barTemplatesButtonAdd.Enabled = var1 != 16;
                if (barTemplatesButtonAdd.Enabled && sharedReadonly && sharedNode != null)
                {
                    if (focusedNode.RootNode == sharedNode || focusedNode == sharedNode)
                    {
                        barTemplatesButtonAdd.Enabled = false;
                    }
                }
                barTemplatesButtonAddFolder.Enabled = var1 != 16;
                if (barTemplatesButtonAddFolder.Enabled && sharedReadonly && sharedNode != null)
                {
                    if (focusedNode.RootNode == sharedNode || focusedNode == sharedNode)
                    {
                        barTemplatesButtonAddFolder.Enabled = false;
                    }
                }

                barTemplatesButtonEdit.Enabled = var1 == 0;
                if (barTemplatesButtonEdit.Enabled)
                {
                    if (focusedNode.Tag == null && focusedNode.ImageIndex == 16)
                    {
                        barTemplatesButtonEdit.Enabled = false;
                    }
                    if (barTemplatesButtonEdit.Enabled && IsInReadonlySharedBranch())
                    {
                        barTemplatesButtonEdit.Enabled = false;
                    }
                }

                barTemplatesButtonDelete.Enabled = true;
                if (focusedNode.Tag == null && focusedNode.ImageIndex == 16)
                {
                    barTemplatesButtonDelete.Enabled = false;
                }
                if (barTemplatesButtonDelete.Enabled && IsInReadonlySharedBranch())
                {
                    barTemplatesButtonDelete.Enabled = false;
                }

                if (isTemplate && (focusedNode.Tag as TemplateItem).ImageIndex2 == -1)
                {
                    barTemplatesButtonAddToFav.Visibility = BarItemVisibility.Always;
                    barTemplatesButtonAddToFav.Enabled = true;
                }
                else if (isFolder)
                {
                    barTemplatesButtonAddToFav.Visibility = BarItemVisibility.Always;
                    barTemplatesButtonAddToFav.Enabled = false;
                }
                else
                {
                    barTemplatesButtonAddToFav.Visibility = BarItemVisibility.Never;
                }

                if (isTemplate && (focusedNode.Tag as TemplateItem).ImageIndex2 != -1)
                {
                    barTemplatesButtonRemoveFromFav.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    barTemplatesButtonRemoveFromFav.Visibility = BarItemVisibility.Never;
                }

                barTemplatesButtonExport.Enabled = isFolder;
                barTemplatesButtonExportForSharing.Enabled = isFolder;
                barTemplatesButtonImport.Enabled = isFolder;
                if (barTemplatesButtonImport.Enabled && IsInReadonlySharedBranch())
                {
                    barTemplatesButtonImport.Enabled = false;
                }

                if (sharedReadonly && sharedNode != null && shared != null && mainTabControl.SelectedTabPageIndex != 0)
                {
                    Guid id = Guid.Empty;
                    try
                    {
                        id = (Guid)focusedNode.GetValue(1);
                    }
                    catch
                    {
                    }
                    if (shared.LookForItem(id) != null)
                    {
                        barTemplatesButtonEdit.Enabled = false;
                        barTemplatesButtonDelete.Enabled = false;
                    }
                }
            }

            barSearchButtonPaste.Enabled = barTemplatesButtonPaste.Enabled;
            barSearchButtonCopyToClipboard.Enabled = barTemplatesButtonCopyToClipboard.Enabled;
            barSearchButtonEdit.Enabled = barTemplatesButtonEdit.Enabled;
            barSearchButtonDelete.Enabled = barTemplatesButtonDelete.Enabled;
            barSearchButtonAddToFav.Visibility = barTemplatesButtonAddToFav.Visibility;
            barSearchButtonRemoveFromFav.Enabled = barTemplatesButtonRemoveFromFav.Enabled;
            barSearchButtonRemoveFromFav.Visibility = barTemplatesButtonRemoveFromFav.Visibility;
            barSearchButtonExport.Enabled = barTemplatesButtonExport.Enabled;
            barSearchButtonGoto.Enabled = focusedNode != null;

            barFavoritesButtonPaste.Enabled = barTemplatesButtonPaste.Enabled;
            barFavoritesButtonCopyToClipboard.Enabled = barTemplatesButtonCopyToClipboard.Enabled;
            barFavoritesButtonEdit.Enabled = barTemplatesButtonEdit.Enabled;
            barFavoritesButtonAddFolder.Enabled = true;
            barFavoritesButtonRemoveFromFav.Enabled = barTemplatesButtonRemoveFromFav.Enabled;
            if (!barFavoritesButtonRemoveFromFav.Enabled)
            {
                barFavoritesButtonRemoveFromFav.Enabled = mainTabControl.SelectedTabPageIndex == 2 && focusedNode != null && focusedNode.Tag != null;
            }
            barFavoritesButtonExport.Enabled = barTemplatesButtonExport.Enabled;
            barFavoritesButtonGoto.Enabled = focusedNode != null && focusedNode.Tag is TemplateItem;

            barRecentButtonPaste.Enabled = barTemplatesButtonPaste.Enabled;
            barRecentButtonCopyToClipboard.Enabled = barTemplatesButtonCopyToClipboard.Enabled;
            barRecentButtonEdit.Enabled = barTemplatesButtonEdit.Enabled;
            barRecentButtonAddToFav.Visibility = barTemplatesButtonAddToFav.Visibility;
            barRecentButtonRemovefromFav.Enabled = barTemplatesButtonRemoveFromFav.Enabled;
            barRecentButtonRemovefromFav.Visibility = barTemplatesButtonRemoveFromFav.Visibility;
            barRecentButtonGoto.Enabled = focusedNode != null;
        }

        public void BuildTree(Templates phrases, TreeList tree)
        {
            tree.BeginUpdate();
            tree.LockReloadNodes();
            try
            {
                tree.AfterExpand -= new NodeEventHandler(CommonTree_AfterExpand);
                tree.AfterCollapse -= new NodeEventHandler(CommonTree_AfterCollapse);
                tree.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);
                tree.ClearNodes();
                int count = phrases.Count;
                for (int i = 0; i < count; i++)
                {
                    object item = phrases[i];
                    if (item is TemplateItem)
                    {
                        TemplateItem template = item as TemplateItem;
                        TreeListNode templateNode = tree.AppendNode(null, (TreeListNode)null);
                        templateNode.Tag = template;
                        templateNode.SetValue(0, template.Name);
                        templateNode.SetValue(1, template.ID);
                        templateNode.SetValue(2, template.Created);
                        templateNode.SetValue(3, template.Modified);
                        templateNode.SetValue(4, template.Used);
                        templateNode.SetValue(5, template.Count);
                        templateNode.ImageIndex = template.ImageIndex2;
                        templateNode.SelectImageIndex = template.ImageIndex2 == 17 ? 18 : template.ImageIndex2;
                        templateNode.StateImageIndex = template.ImageIndex;
                    }
                    else
                    {
                        FolderItem folder = item as FolderItem;
                        TreeListNode folderNode = tree.AppendNode(null, (TreeListNode)null);
                        folderNode.Tag = folder;
                        folderNode.SetValue(0, folder.Name);
                        folderNode.SetValue(1, folder.ID);
                        folderNode.SetValue(2, folder.Created);
                        folderNode.SetValue(3, folder.Modified);
                        folderNode.ImageIndex = folder.Expanded ? 0 : 1;
                        folderNode.SelectImageIndex = 19;
                        folderNode.StateImageIndex = -1;
                        folder.Items.SortBy(3);
                        BuildBranch(folder.Items, folderNode);
                        folderNode.Expanded = folder.Expanded;
                    }
                }
                tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);
                tree.AfterExpand += new NodeEventHandler(CommonTree_AfterExpand);
                tree.AfterCollapse += new NodeEventHandler(CommonTree_AfterCollapse);
            }
            finally
            {
                tree.EndUpdate();
                tree.UnlockReloadNodes();
            }
        }
    }
}
