/*
 * Drives the template tree's preview pane and the enabled and visible state of its toolbar buttons
 * and context menu items. When tree focus changes, CommonTree_FocusedNodeChanged refreshes command
 * state and restarts timerPreviewPane, whose one-shot tick loads the focused template into
 * richEditPreview. Edits in the preview set contentChanged through onPreviewHtmlTextChanged, which
 * swaps panelToolBar for panelInlineEditorToolBar. Save or cancel then writes the text back or
 * restores originalTemplate, and restarts the timer. Tree key presses map to edit, paste, delete,
 * favorites, rename, clipboard and dialog actions, and DoEnableTreeTemplatesToolbarAndContextMenu
 * runs the enable* helpers on the UI thread.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;
using System.Threading;
using System.Linq;


using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.olTemplatePhrases.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.OL;
using ObroVik.MSO;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using System.Data.SQLite;
using System.Drawing.Drawing2D;
using DevExpress.XtraTreeList.ViewInfo;

namespace olTemplatePhrases
{
    partial class ucMainFormNew : UserControl
    {
        /// <summary>
        /// Picks the owner window for message boxes. Without a parent form it uses this control's
        /// own handle. Inside an inspector region it asks the module for the Outlook window,
        /// preferring the inspector over the explorer. Any other case, including a region holding
        /// neither object, falls back to the parent form's handle.
        /// </summary>
        private Win32WindowAdapter getActiveOutlookWindow()
        {
            if (this.ParentForm == null)
                return new Win32WindowAdapter(this.Handle);

            if (this.ParentForm is FormOutlookInspectorRegion)
            {
                if ((this.ParentForm as FormOutlookInspectorRegion).InspectorObj != null)
                    return new Win32WindowAdapter(AddinManager.Getinstance().Module.GetOutlookWindowHandle((this.ParentForm as FormOutlookInspectorRegion).InspectorObj));
                if ((this.ParentForm as FormOutlookInspectorRegion).ExplorerObj != null)
                    return new Win32WindowAdapter(AddinManager.Getinstance().Module.GetOutlookWindowHandle((this.ParentForm as FormOutlookInspectorRegion).ExplorerObj));
            }
            return new Win32WindowAdapter(this.ParentForm.Handle);
        }
        /// <summary>
        /// Prompts to save unsaved preview edits when focus leaves the preview. The cursor position
        /// is converted to this control's client coordinates and tested against panelBottom's
        /// bounds. A point inside panelBottom is not treated as leaving, so no prompt appears and
        /// the dirty state is kept.
        /// </summary>
        private void onPreviewLostFocus(object sender, System.EventArgs e)
        {
            AddinManager.Logger.AddMessage("richEditPreview_LostFocus");
            Point pt = this.PointToClient(Cursor.Position);
            Rectangle r = new Rectangle(panelBottom.Left, panelBottom.Top, panelBottom.Width, panelBottom.Height);
            Microsoft.Office.Interop.Outlook.Inspector inspector = null;
            Microsoft.Office.Interop.Outlook.Explorer explorer = null;
            try
            {
                if (!r.Contains(pt))
                {
                    // The flag is cleared and the handler detached before the modal question. The
                    // dialog taking focus then cannot enter this path a second time. The cancel
                    // path's HtmlText assignment also cannot mark the editor dirty again.
                    if (contentChanged)
                    {
                        contentChanged = false;
                        if (richEditPreview != null)
                            richEditPreview.HtmlTextChanged -= onPreviewHtmlTextChanged;

                        // Yes saves the edits and any other answer reverts them. Both handlers are
                        // called with a null sender, and neither reads it.
                        if (Messages.ShowQuestion(getActiveOutlookWindow(), ObroVik.AddIns.olTemplatePhrases.AddinImages.template_phrases, ObroVik.AddIns.olTemplatePhrases.Localization.messages.msgTemplateSaveChanges, strings.ProductNameShort, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            onButtonSave_Click(null, new System.EventArgs());
                        else
                            onButtonCancel_Click(null, new System.EventArgs());
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the prompt, save or cancel are logged and not rethrown. The finally
                // block below still resets the editor state.
                AddinManager.Logger.AddException("RichEditPreview_Leave error ", ex);
            }
            finally
            {
                if (inspector != null)
                    Marshal.ReleaseComObject(inspector);
                inspector = null;
                if (explorer != null)
                    Marshal.ReleaseComObject(explorer);
                explorer = null;
                // Runs on every path where focus leaves the panel, including after the prompt, so
                // the editor is never left marked dirty or still subscribed to HtmlTextChanged
                // after focus leaves. Whoever starts editing must subscribe the handler again.
                if (!r.Contains(pt))
                {
                    contentChanged = false;
                    if (richEditPreview != null)
                        richEditPreview.HtmlTextChanged -= onPreviewHtmlTextChanged;
                }
            }
        }
        /// <summary>
        /// Marks the preview dirty when its HTML differs from originalTemplate. A new template
        /// counts as dirty even when the HTML is equal, so it can always be saved. For example,
        /// with originalTemplate "&lt;p&gt;a&lt;/p&gt;" and equal HTML, an existing template is
        /// clean but a new one is dirty.
        /// </summary>
        private void onPreviewHtmlTextChanged(object sender, EventArgs e)
        {
            if (originalTemplate != richEditPreview.HtmlText)
                contentChanged = true;
            else
                if (isNewTemplate)
                    contentChanged = true;
                else
                    contentChanged = false;

            // The two toolbars are mutually exclusive: a dirty editor shows the inline toolbar
            // with Save enabled, and a clean one shows the normal toolbar.
            buttonSave.Enabled = contentChanged;
            panelInlineEditorToolBar.Visible = contentChanged;
            panelToolBar.Visible = !contentChanged;
        }
        /// <summary>
        /// originalTemplate is updated before saving, so later HtmlTextChanged comparisons treat
        /// the saved text as the clean baseline.
        /// </summary>
        private void onButtonSave_Click(object sender, System.EventArgs e)
        {
            contentChanged = false;
            originalTemplate = richEditPreview.HtmlText;
            TreeListNode treeListNode = getFocusedNode();
            // Only template nodes are written back, storing both the plain Text and the RTF before
            // saveTemplateItem persists the item. Folder nodes are just refocused.
            if (treeListNode.Tag is TemplateItem)
            {
                TemplateItem ti = treeListNode.Tag as TemplateItem;
                ti.Text = richEditPreview.Text;
                ti._rtfText = richEditPreview.RtfText;
                saveTemplateItem(ti, false);
            }
            // Refocusing the same node and restarting the timer reloads the preview from the
            // stored item, not from the editor.
            setFocusedNode(treeListNode);
            panelInlineEditorToolBar.Visible = false;
            panelToolBar.Visible = true;
            timerPreviewPane.Start();
        }
        /// <summary>
        /// Reverts the editor to the HTML captured as originalTemplate, then restores the normal
        /// toolbar. Restarting the timer reloads the stored item into the preview.
        /// </summary>
        private void onButtonCancel_Click(object sender, System.EventArgs e)
        {
            contentChanged = false;
            richEditPreview.HtmlText = originalTemplate;
            panelInlineEditorToolBar.Visible = false;
            panelToolBar.Visible = true;
            timerPreviewPane.Start();
        }
        /// <summary>
        /// Creates the rich editor lazily, once, and only while the preview is visible.
        /// IsInitRichEdit guards against a second initialisation, and the designer skips it
        /// entirely.
        /// </summary>
        private void InitPreviewPane()
        {
            if (this.DesignMode)
                return;

            if (Settings.PreviewVisible && !IsInitRichEdit)
                InitRichEdit();
        }
        /// <summary>
        /// Stopping first makes each Start produce exactly one reload.
        /// CommonTree_FocusedNodeChanged restarts the timer on every focus change, so quick
        /// arrowing through the tree loads only the last node.
        /// </summary>
        private void onTimerPreviewPane_Tick(object sender, System.EventArgs e)
        {
            timerPreviewPane.Stop();
            if (Settings.PreviewVisible)
            {
                // Makes sure the editor exists before it is filled, since the preview may have
                // been turned on after the control loaded.
                InitPreviewPane();
                TreeListNode treeListNode = getFocusedNode();
                if (treeListNode == null)
                {
                    richEditPreview.Visible = false;
                    labelNoPreview.Visible = true;
                }
                else
                    if (treeListNode.Tag is TemplateItem)
                    {
                        // Editing permission follows the template's own read-only flag.
                        richEditPreview.ReadOnly = (treeListNode.Tag as TemplateItem).info.ReadOnly;
                        richEditPreview.Visible = true;
                        labelNoPreview.Visible = false;
                        // Plain text is assigned first as a fallback. RTF replaces it only when
                        // the item has RTF and UsePlainText is off. An item with empty RTF
                        // therefore previews as plain text.
                        richEditPreview.Text = (treeListNode.Tag as TemplateItem).Text;
                        if ((treeListNode.Tag as TemplateItem).RtfText.Length != 0 && !Settings.UsePlainText)
                            richEditPreview.RtfText = (treeListNode.Tag as TemplateItem).RtfText;
                    }
                    else
                    {
                        // Folders and other tag types show the "no preview" label instead of the
                        // editor.
                        richEditPreview.Visible = false;
                        labelNoPreview.Visible = true;
                    }
            }
        }
        /// <summary>
        /// Raised only in insert mode, carrying the focused node's Tag object.
        /// </summary>
        public event System.Action<object> ActionFocusedNodeChanged;
        internal void DoFocusedNodeChanged(object template)
        {
            // The null check lets the tree work with no subscriber attached.
            if (ActionFocusedNodeChanged != null)
                ActionFocusedNodeChanged(template);
        }
        /// <summary>
        /// Returns before anything is updated while the editor does not exist, so toolbar state is
        /// also left untouched then. Command state is refreshed synchronously, before the delayed
        /// preview reload.
        /// </summary>
        internal void CommonTree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (richEditPreview == null)
                return;

            DoEnableTreeTemplatesToolbarAndContextMenu(e.Node);

            if (e.Node != null)
            {
                richEditPreview.RtfText = string.Empty; // dummy reset to update richtext
                // Stop and Start restart the timer interval instead of letting an earlier tick
                // fire for a node that has since lost focus.
                timerPreviewPane.Stop();
                timerPreviewPane.Start();

                // In insert mode, subscribers receive the newly focused item immediately, without
                // waiting for the timer.
                if (insertTemplateMode && e.Node.Tag != null)
                    DoFocusedNodeChanged(e.Node.Tag);
            }
            else
            {
                // With no focused node, the preview is hidden at once and not left showing the
                // previous template.
                richEditPreview.Visible = false;
                labelNoPreview.Visible = true;
            }
        }

        /// <summary>
        /// Double-clicking a template edits it in the standalone window and pastes it otherwise.
        /// Folders and empty space do nothing.
        /// </summary>
        internal void onTree_DoubleClick(object sender, System.EventArgs e)
        {
            AddinManager.Logger.AddMessage("CommonTree_DoubleClick() start");
            var node = getFocusedNode();
            if (node == null) return;
            if (node.Tag is TemplateItem)
            {
                if (isStandalone)
                    doEditTemplateOrFolder();
                else
                    doPasteTemplate();
            }
            AddinManager.Logger.AddMessage("CommonTree_DoubleClick() ok");
        }

        /// <summary>
        /// RowsInfo holds entries only for rows the tree has laid out. Any other row yields
        /// Rectangle.Empty. The caller then shows the menu at the tree's top-left corner, because
        /// (0, 0 + 0) maps to the tree's screen origin.
        /// </summary>
        private static Rectangle GetNodeBounds(TreeList tree, TreeListNode node)
        {
            if (tree.ViewInfo.RowsInfo[node] != null)
                return tree.ViewInfo.RowsInfo[node].Bounds;

            return Rectangle.Empty;
        }

		// Tree list invoke control context menu using the menu key
		//
        internal void OnCommonTreeKeyDown(object sender, KeyEventArgs e)
        {
            // Each key is tested in its own if, not an else chain. Keys that act on a node sit
            // inside the focused-node check. Insert, the details chord, Ctrl+O, F3 and Ctrl+F are
            // handled even when nothing is focused.
            CustomDXTreeList tree = sender as CustomDXTreeList;
            if (tree != null)
            {
                TreeListNode focusedNode = tree.FocusedNode;
                if (focusedNode != null)
                {
                    // Plain Enter edits a writable template in standalone mode. In Outlook it
                    // pastes without checking the node type here.
                    if (e.KeyCode == Keys.Return && e.Modifiers == Keys.None)
                    {
                        if (isStandalone)
                        {
                            if ((focusedNode.Tag is TemplateItem) && !new TemplateInfo(focusedNode.Tag).ReadOnly)
                                doEditTemplateOrFolder();
                        }
                        else
                            doPasteTemplate();
                    }
                    // The menu is laid out before showing and opened just below the focused row's
                    // left edge. It then takes focus so arrow keys move through its items.
                    if (e.KeyCode == Keys.Apps && e.Modifiers == Keys.None)
                    {
                        Rectangle bounds = GetNodeBounds(tree, focusedNode);

                        contextMenuTemplates.PerformLayout();
                        Point location = tree.PointToScreen(new Point(bounds.X, bounds.Y + bounds.Height));
                        contextMenuTemplates.Show(location);
                        contextMenuTemplates.Focus();
                    }
                    // Left collapses an expanded node, otherwise moves focus to the parent. Right
                    // expands a collapsed node, otherwise moves to the first child. Right does
                    // nothing on leaves.
                    if (e.KeyCode == Keys.Left && e.Modifiers == Keys.None)
                    {
                        if (focusedNode.HasChildren && focusedNode.Expanded)
                            focusedNode.Expanded = false;
                        else
                            if (focusedNode.ParentNode != null)
                                tree.FocusedNode = focusedNode.ParentNode;
                    }

                    if (e.KeyCode == Keys.Right && e.Modifiers == Keys.None)
                    {
                        if (focusedNode.HasChildren && !focusedNode.Expanded)
                            focusedNode.Expanded = true;
                        else
                            if (focusedNode.HasChildren)
                            tree.FocusedNode = focusedNode.FirstNode;
                    }
                    // Delete is ignored for read-only items. The delete routine applies its own
                    // further checks.
                    if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.None && !new TemplateInfo(focusedNode.Tag).ReadOnly)
                        doDeleteFolderOrTemplate();
                    // Numpad multiply toggles favorites for a writable template: a Favorite value
                    // of -1 adds it, and any other value removes it.
                    if (e.KeyCode == Keys.Multiply && e.Modifiers == Keys.None && tree.FocusedNode.Tag is TemplateItem && !new TemplateInfo(focusedNode.Tag).ReadOnly)
                        if ((tree.FocusedNode.Tag as TemplateItem).Favorite == -1)
                            doAddToFavorites(null);
                        else
                            doRemoveFromFavorites();
                    // F4 and F2 follow the same state as the visible Edit button and the enabled
                    // Rename item. The keys therefore cannot do what the UI currently forbids.
                    // Handled stops the tree's default F2 processing.
                    if (e.KeyCode == Keys.F4 && e.Modifiers == Keys.None && !new TemplateInfo(focusedNode.Tag).ReadOnly && buttonEdit.Visible)
                        doEditTemplateOrFolder();
                    if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.None && !new TemplateInfo(focusedNode.Tag).ReadOnly && contextItemRename.Enabled)
                    {
                        tree.SetRenameMode();
                        e.Handled = true;
                    }
                    // Ctrl+C copies through the same routine as the menu item, so it obeys that
                    // item's Enabled state.
                    if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
                    {
                        doCopyToClipboard();
                        e.Handled = true;
                    }
                }

                // Insert creates a template only on the first tab, and not while a read-only node
                // is focused.
                if (e.KeyCode == Keys.Insert && e.Modifiers == Keys.None)
                {
                    if (focusedNode != null && new TemplateInfo(focusedNode.Tag).ReadOnly)
                        return;
                    if (mainTabControl.ActiveTabIndex == 0)
                        DoNewTemplate();
                }

                if (e.Alt && e.Control && e.Shift && e.KeyCode == Keys.I)
                {
                    FormDetails fd = new FormDetails();
                    try
                    {
                        fd.FillDetails(focusedNode);
                        fd.ShowDialogEx();
                    }
                    finally
                    {
                        fd.Dispose();
                    }
                }
                // Ctrl+O opens options with onTemplatesReload as a callback. The dialog appears in
                // the taskbar when this control has no parent form or sits on an ADXOlForm.
                if (e.Control && e.KeyCode == Keys.O)
                {
                    FormOptions fo = new FormOptions(this.onTemplatesReload);
                    fo.ShowInTaskbar = ((this.ParentForm == null) || (this.ParentForm is ObroVik.OL.ADXOlForm));
                    fo.ShowDialogEx();
                }
                // F3 and Ctrl+F move keyboard focus to the search panel.
                if ((e.KeyCode == Keys.F3 && e.Modifiers == Keys.None)
                    ||
                    (e.KeyCode == Keys.F && e.Modifiers == Keys.Control))
                {
                    panelSearch.Focus();
                }
            }
        }

        /// <summary>
        /// Callback handed to FormOptions, so changes made there reload all templates.
        /// </summary>
        public void onTemplatesReload(object obj, EventArgs args)
        {
            ReloadAllChanges();
        }

        internal void DoEnableTreeTemplatesToolbarAndContextMenuAsync(TreeListNode focusedNode)
        {
            // Runs the refresh on a short-lived background thread after a 50 ms pause. The method
            // it calls sees InvokeRequired and re-enters itself on the UI thread. Any exception on
            // this thread is discarded.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // data no yet loaded
                    System.Threading.Thread.Sleep(50);
                    DoEnableTreeTemplatesToolbarAndContextMenu(focusedNode);
                }
                catch (Exception)
                { }
            }));

            // The apartment state must be set before Start, because it cannot be changed once the
            // thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        internal void DoEnableTreeTemplatesToolbarAndContextMenu(TreeListNode focusedNode)
        {
			// Calls from other threads are marshalled to the UI thread with a blocking Invoke. The
			// method then returns, so the body below only ever runs on the UI thread.
			if (this.InvokeRequired)
			{
				this.Invoke(new Action<TreeListNode>(this.DoEnableTreeTemplatesToolbarAndContextMenu), focusedNode);
				return;
			}
			try
			{
				// These helpers accept a null node and run first. The branches below can then
				// override their results for shared and favorite nodes.
				enablePaste(focusedNode);
				enableNew();
				enableEdit(focusedNode);
				enableDelete(focusedNode);
				enableExport(focusedNode);
				enableImport(focusedNode);

				// With nothing focused, clipboard and go-to-original are unavailable and the
				// remove-from-favorites items are hidden.
				if (focusedNode == null)
				{
					contextItemCopyToClipboard.Enabled = false;
					setFavoritesButtons(true);
					contextItemGoToOriginal.Visible = false;
					buttonRemoveFromFavorites.Visible = false;
					contextItemRemoveFromFavorites.Visible = false;
					updateSharedButton(false);
				}
				else
				{
					// Both the shared root and its favorites root count as shared for the shared
					// button.
					bool isShared = ConnectedBases.IsSharedRootNode(focusedNode) || ConnectedBases.IsSharedRootFavoriteNode(focusedNode);
					updateSharedButton(isShared);

					try
					{
						if (richEditPreview != null)
						{
							// When IsReadFile is 16 the preview is disabled outright. Otherwise it
							// is enabled only for templates.
							if (IsReadFile == 16)
								richEditPreview.Enabled = false;
							else
								richEditPreview.Enabled = (focusedNode.Tag is TemplateItem);
						}
					}
					catch (Exception ex)
					{
						AddinManager.Logger.AddException("DoEnableTreeTemplatesToolbarAndContextMenu richEditPreview", ex);
					}

					enableCopyToClipboard(focusedNode);
					enableNewTemplate(focusedNode);
					enableNewFolder(focusedNode);
					enableGoToOriginal(focusedNode);

					// A shared folder at tree level 0 hides all three favorites controls.
					if (focusedNode.Level == 0 && focusedNode.Tag is FolderItem && (focusedNode?.Tag as FolderItem).info.Status.HasFlag(TemplateStatus.Shared))
					{
						buttonRemoveFromFavorites.Visible = false;
						contextItemRemoveFromFavorites.Visible = false;
						buttonAddToFavorites.Visible = false;
					}
					else
					{
						// Looks up the shared base that owns the focused item's file. The result
						// is null for items outside any shared base.
						SharedItem sharedItem = ConnectedBases.GetItem(new TemplateInfo(focusedNode?.Tag).FileName);
						// On the favorites tab, remove is offered only for writable templates.
						if (mainTabControl.ActiveTabIndex == 1) // favorites
						{
							setFavoritesButtons(true);
							buttonRemoveFromFavorites.Visible = (focusedNode?.Tag is TemplateItem && !new TemplateInfo(focusedNode?.Tag).ReadOnly);
							contextItemRemoveFromFavorites.Visible = (focusedNode?.Tag is TemplateItem && !new TemplateInfo(focusedNode?.Tag).ReadOnly);
						}
						else
						{
							// A node counts as inside a read-only shared base when it is that
							// base's shared node, or its root is.
							bool isReadOnlySharedNode = (sharedItem != null) && sharedItem.ReadOnly // ro or new
								&& ((focusedNode.RootNode == sharedItem.SharedNode) || (focusedNode == sharedItem.SharedNode));
							if (isReadOnlySharedNode)
							{
								contextItemRemoveFromFavorites.Visible = false;
								buttonRemoveFromFavorites.Visible = false;
								setFavoritesButtons(true);
							}
							else
							{
								if (focusedNode.Tag is TemplateItem)
								{
									if (new TemplateInfo(focusedNode?.Tag).ReadOnly)
									{
										setFavoritesButtons(true);
										buttonRemoveFromFavorites.Visible = false;
										contextItemRemoveFromFavorites.Visible = false;
									}
									else
									{
										// Passes true when the template is already a favorite.
										// Both remove items are then shown exactly when the add
										// button ended up hidden.
										setFavoritesButtons((focusedNode?.Tag as TemplateItem)?.Favorite != -1);
										contextItemRemoveFromFavorites.Visible = !buttonAddToFavorites.Visible;
										buttonRemoveFromFavorites.Visible = !buttonAddToFavorites.Visible;
									}
								}
								else
								{
									setFavoritesButtons(true);
									contextItemRemoveFromFavorites.Visible = false;
									buttonRemoveFromFavorites.Visible = false;
								}

								// This overrides the remove button's visibility set above: for
								// templates it depends only on whether Favorite differs from -1.
								// For every other tag it is hidden.
								if (focusedNode.Tag is TemplateItem && (focusedNode.Tag as TemplateItem).Favorite != -1)
									buttonRemoveFromFavorites.Visible = true;
								else
									buttonRemoveFromFavorites.Visible = false;
							}
						}
						// Runs after enableEdit and enableDelete, so it can switch their buttons
						// off again. This applies only outside the first tab and only for
						// read-only shared bases with a shared node.
						if (sharedItem != null && sharedItem.ReadOnly && sharedItem.SharedNode != null && mainTabControl.ActiveTabIndex != 0)
						{
							// if target item exists in shared info -> disable edit
							Guid ID = Guid.Empty;
							try
							{
								// Column 1 is read as the item's Guid. If the cast throws, ID
								// stays Guid.Empty.
								ID = (Guid)focusedNode.GetValue(1);
							}
							catch { }
							if (sharedItem.Templates.LookForItem(ID) != null)
							{
								buttonEdit.Enabled = false;
								buttonDelete.Enabled = false;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged with its stack trace, leaving whatever states were already
				// set in place.
				AddinManager.Logger.AddException("DoEnableTreeTemplatesToolbarAndContextMenu", ex);
				AddinManager.Logger.AddMessage(ex.StackTrace);
			}
        }

        private void enableNew()
        {
        }

        /// <summary>
        /// Also keeps the collapse/expand menu item in step: it is shown only for folders, and its
        /// caption reflects the node's current expanded state.
        /// </summary>
        private void enablePaste(TreeListNode treeListNode)
        {
            try
            {
                if (treeListNode == null)
                    contextItemCollapseExpand.Visible = false;
                else
                {
                    contextItemCollapseExpand.Visible = treeListNode.Tag is FolderItem;
                    contextItemCollapseExpand.Text = treeListNode.Expanded ? ObroVik.AddIns.olTemplatePhrases.Localization.ui.menuItemCollapse : ObroVik.AddIns.olTemplatePhrases.Localization.ui.menuItemExpand;
                }

                // The standalone window hides both paste controls.
                if (isStandalone) // no paste button for standalone window
                {
                    buttonPaste.Visible = !isStandalone;
                    contextItemPaste.Visible = !isStandalone;
                }
                else
                {
                    // With no node, the button is only disabled. Its visibility and the menu
                    // item's visibility keep their previous values.
                    if (treeListNode == null)
                        buttonPaste.Enabled = false;
                    else
                    {
                        // Folders hide paste. When IsReadFile is 16 it stays visible but disabled.
                        bool enabled = !(treeListNode.Tag is FolderItem);
                        buttonPaste.Visible = enabled;
                        contextItemPaste.Visible = enabled;
                        if (IsReadFile == 16)
                            buttonPaste.Enabled = false;
                        else
                            buttonPaste.Enabled = (!isStandalone && (treeListNode.Tag is TemplateItem));
                    }
                    // The menu item always mirrors the button's enabled state in the Outlook case.
                    contextItemPaste.Enabled = buttonPaste.Enabled;
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enablePaste", ex);
            }
        }
        /// <summary>
        /// Both "new template" items need IsReadFile to be 0 and a writable node. Only
        /// contextItemNewTemplate is further disabled under a read-only shared root. The status
        /// test is exact equality, so a status with more flags than Shared skips that check.
        /// </summary>
        private void enableNewTemplate(TreeListNode treeListNode)
        {
            try
            {
                contextItemNewTemplate.Enabled = (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly);
                contextItemNewTemplate1.Enabled = (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly);
                if (contextItemNewTemplate.Enabled && new TemplateInfo(treeListNode.Tag).Status == TemplateStatus.Shared)
                {
                    SharedItem sharedItem = ConnectedBases.GetItem(new TemplateInfo(treeListNode.Tag));
                    if (sharedItem != null && sharedItem.ReadOnly && treeListNode.RootNode == sharedItem.SharedNode)
                    {
                        contextItemNewTemplate.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableNewTemplate", ex);
            }
        }
        /// <summary>
        /// Both "new folder" items are enabled only when IsReadFile is 0 and the focused node is
        /// writable.
        /// </summary>
        private void enableNewFolder(TreeListNode treeListNode)
        {
            try
            {
                contextItemNewFolder.Enabled = (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly);
                contextItemNewFolder1.Enabled = (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableNewFolder", ex);
            }
        }
        /// <summary>
        /// Visible follows Enabled, so the item disappears in the standalone window, for folders,
        /// and when IsReadFile is 16.
        /// </summary>
        private void enableCopyToClipboard(TreeListNode treeListNode)
        {
            try
            {
                if (IsReadFile == 16)
                    contextItemCopyToClipboard.Enabled = false;
                else
                {
                    contextItemCopyToClipboard.Enabled = (!isStandalone && (treeListNode.Tag is TemplateItem));
                }
                contextItemCopyToClipboard.Visible = contextItemCopyToClipboard.Enabled;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableCopyToClipboard", ex);
            }
        }

        /// <summary>
        /// Rename state is refreshed first. Folders hide the Edit button. For templates it also
        /// needs IsReadFile 0 and a writable item. A null node hides the button and disables the
        /// menu item.
        /// </summary>
        private void enableEdit(TreeListNode treeListNode)
        {
            try
            {
                enableRename(treeListNode);
                if (treeListNode == null)
                {
                    buttonEdit.Visible = false;
                    contextItemEdit.Enabled = false;
                }
                else
                {
                    bool enabled = !(treeListNode.Tag is FolderItem);
                    buttonEdit.Visible = enabled;
                    buttonEdit.Enabled = enabled && ((treeListNode != null) && (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly));
                    contextItemEdit.Enabled = enabled && ((treeListNode != null) && (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly));
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableEdit", ex);
            }

        }
        /// <summary>
        /// Rename is blocked only for a shared folder at level 0. For example, a level-1 shared
        /// folder gets true from the first test and can be renamed if writable.
        /// </summary>
        private void enableRename(TreeListNode treeListNode)
        {
            try
            {
                if (treeListNode == null)
                {
                    contextItemRename.Enabled = false;
                }
                else
                {
                    // root shared node rename disabled
                    bool isEditAllowed = treeListNode.Level != 0
                        || !(treeListNode.Tag is FolderItem)
                        || ((treeListNode.Tag as FolderItem).info.Status.HasFlag(TemplateStatus.Shared)) == false;
                    contextItemRename.Enabled = isEditAllowed && ((IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly));

                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableRename", ex);
            }
        }

        /// <summary>
        /// Shared roots hide the button and disable the menu item. The button's Enabled flag is
        /// still computed from IsReadFile and the read-only state alone.
        /// </summary>
        private void enableDelete(TreeListNode treeListNode)
        {
            try
            {
                buttonDelete.Visible = treeListNode != null;
                contextITemDelete.Enabled = treeListNode != null;
                if (treeListNode != null)
                {
                    bool enabled = !(ConnectedBases.IsSharedRootFavoriteNode(treeListNode) || ConnectedBases.IsSharedRootNode(treeListNode));
                    buttonDelete.Visible = enabled;
                    contextITemDelete.Enabled = enabled;
                    buttonDelete.Enabled = (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly);
                    contextITemDelete.Enabled = (enabled && (IsReadFile == 0) && (!new TemplateInfo(treeListNode.Tag).ReadOnly));
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableDelete", ex);
            }
        }

        /// <summary>
        /// Go-to-original is hidden on the first tab. On the favorites tab it is offered for
        /// templates only, and on any other tab for every focused node.
        /// </summary>
        private void enableGoToOriginal(TreeListNode treeListNode)
        {
            try
            {
                if (mainTabControl.ActiveTabIndex == 0)
                    contextItemGoToOriginal.Visible = false;
                else
                    if (mainTabControl.ActiveTabIndex == 1)
                    contextItemGoToOriginal.Visible = (treeListNode != null) && (treeListNode.Tag is TemplateItem);
                else
                    contextItemGoToOriginal.Visible = (treeListNode != null);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableGoToOriginal", ex);
            }
        }
        private void enableExport(TreeListNode treeListNode)
        {
            try
            {
                // Export is offered for folders only.
                contextItemExport.Enabled = (treeListNode != null) && (treeListNode.Tag is FolderItem);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableExport", ex);
            }
        }
        private void enableImport(TreeListNode treeListNode)
        {
            try
            {
                // Import needs a writable folder or template on the first tab.
                contextItemImport.Enabled = (treeListNode != null) && ((treeListNode.Tag is FolderItem) || (treeListNode.Tag is TemplateItem)) && (mainTabControl.ActiveTabIndex == 0) && !new TemplateInfo(treeListNode.Tag).ReadOnly;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("enableImport", ex);
            }
        }

        /// <summary>
        /// Switches to the first tab and focuses the node whose ID matches the selected item. The
        /// handler is then called directly, so toolbar state and preview are refreshed for the
        /// found node.
        /// </summary>
        private void doGotoOriginal()
        {
            TreeListNode treeListNode = getFocusedNode();
            if ((treeListNode != null) && (treeListNode.Tag is BaseTemplateItem))
            {
                mainTabControl.ActiveTabIndex = 0;
                Guid id = (treeListNode.Tag as BaseTemplateItem).ID;
                TreeListNode node = TabTemplates.FindNodeByID(id);
                if (node != null)
                {
                    TabTemplates.FocusedNode = node;
                    CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, node));
                }
            }
        }

        private void doCopyToClipboard()
        {
            // When IsReadFile is 16 the trial form is shown. enableCopyToClipboard keeps the item
            // disabled in that state, so the check below then returns without copying.
            if (IsReadFile == 16)
            {
                using (var info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                    info.ShowTrialForm();
            }
            if (!contextItemCopyToClipboard.Enabled) return;

            var node = getFocusedNode();
            if (node == null) return;
            if (node.Tag is FolderItem) return;
            // Templates with empty text are not copied and not added to recent.
            if (!string.IsNullOrEmpty((node.Tag as TemplateItem).Text))
            {
                var item = node.Tag as TemplateItem;

                // Recorded as recent before the copy, so a clipboard failure still leaves the
                // recent entry.
                doAddToRecent(item);
                try
                {
                    // Plain text is placed alongside RTF. Items without RTF use the plain text for
                    // both formats.
                    ClipboardHelper.SetClipboardData(item.Text, string.IsNullOrEmpty(item.RtfText) ? item.Text : item.RtfText);
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("DoCopyToClipboard() data.SetData", ex);
                }
            }
        }
    }
}
