/*
 * Carries out the add-template, add-folder and edit commands of the templates control. Each change
 * is kept in step across three places: the in-memory Templates collections (templates, shared,
 * favorites, sharedFavorites and each folder's Items), the DevExpress tree nodes whose Tag holds
 * the matching item, and the SQLite rows written through SQLiteAccessor. The focused node decides
 * where a new item goes. No node means the personal root, a node with a null Tag is the shared
 * root, a FolderItem receives a child, and a TemplateItem gets a sibling after it. A new item gets
 * its rows inserted, then reindexRowsBk runs over its collection, and SaveAllChanges follows when
 * not standalone.
 */
namespace olTemplatePhrases {
	#region Using directives
	using System;
	using DevExpress.XtraTreeList.Nodes;
	using System.Windows.Forms;
	using DevExpress.XtraBars;
	using DevExpress.XtraEditors;
	using ObroVik.MSO;
	using System.Collections.Generic;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraTab;
	using DevExpress.XtraRichEdit.API.Native;
	using Word = Microsoft.Office.Interop.Word;
	using Outlook = Microsoft.Office.Interop.Outlook;
	using Microsoft.Win32;
#endregion

	public partial class ucMainForm : UserControl {
		/// <summary>
		/// Reads any text selected in the active Outlook editor and opens the add dialog seeded
		/// with it. On OK it places the new template by the focused-node rules, and it disposes the
		/// dialog on OK or Cancel. It returns at once when the Add button is disabled, so callers
		/// other than the button obey the same enabled state.
		/// </summary>
		private void DoNewTemplate() {
			if (!barTemplatesButtonAdd.Enabled) return;

			string selectedText = string.Empty;
			string selectedHTML = string.Empty;
			// The foreground window is taken before any COM call so it can be compared with the
			// explorer's own window handle below.
			IntPtr w = adxWindows.GetActiveWindow();

			Microsoft.Office.Interop.Word._Document wordDocument = null;
			Outlook.Explorer explorer;
			IntPtr explorerHandle;

			// Any failure while reaching the explorer or the editor is swallowed and leaves
			// wordDocument null, so the inspector-based read below is used instead.
			try {
				explorer = AddinModule.CurrentInstance.OutlookApp.ActiveExplorer();

				// With no inspector attached, the only editor available is the explorer's inline
				// reply editor.
				if (this._inspector == null) {
					try {
						explorerHandle = ObroVik.MSO.ADXAddinModule.CurrentInstance.GetOutlookWindowHandle(explorer);

						// The inline editor is read only when the explorer window itself is the
						// active one, so a selection is not taken from a window lying behind
						// another.
						if (w == explorerHandle) {
							// explorer.ActiveInlineResponseWordEditor isn't enabled in Outlook 2003
							wordDocument = explorer.GetType().InvokeMember("ActiveInlineResponseWordEditor",
								System.Reflection.BindingFlags.GetProperty, null, explorer, null) as Word._Document;
						}
					}
					finally {
						// The explorer reference is released once the handle lookup and editor
						// read are done, even if either of them throws.
						System.Runtime.InteropServices.Marshal.ReleaseComObject(explorer);
					}
				}
				else wordDocument = this._inspector.WordEditor as Word._Document;
			}
			catch { }

			// With a Word document, both the plain text and the HTML of the selection are
			// collected, the HTML through the ref argument. Otherwise only text is read from the
			// inspector, and selectedHTML stays empty.
			try {
				if (wordDocument != null) {
					selectedText = AddinModule.CurrentInstance.DoGetSelectedText(wordDocument, ref selectedHTML);
				}
				else {
					selectedText = AddinModule.CurrentInstance.DoGetSelectedText(this._inspector);
				}
			}
			finally {
				// The Word document reference is released right after the selection is read,
				// before the modal dialog opens.
				if (wordDocument != null) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(wordDocument);
				}
			}

			// A null item is passed here, whereas the edit command passes the existing template.
			// The selected text and HTML seed the dialog.
			FormAddTemplateRibbon frmAddTemplateRibbon = new FormAddTemplateRibbon(null, selectedText, selectedHTML);

			if (frmAddTemplateRibbon.ShowDialog() == DialogResult.OK) {
				// No focused node: the template goes first in the personal root list, at tree
				// index 0 and with Position 0 in the collection.
				if (treeTemplates.FocusedNode == null) {
					TreeListNode itemNode = treeTemplates.AppendNode(null, null);
					treeTemplates.SetNodeIndex(itemNode, 0);

					// don't touch the following code!
					TemplateItem template = frmAddTemplateRibbon.Template;
					// The local template and the dialog's Template are the same object, so setting
					// Position after adding it changes the stored item.
					templates.AddChildTemplate(frmAddTemplateRibbon.Template);
					template.Position = 0;

					// Shortcut clashes are resolved against the personal collection before any row
					// is written, so the new template ends up as the only holder of its shortcut
					// there.
					replaceShortCut(template);

					// The RTF row is inserted first so that RtfId is already on the template when
					// RawTemplateItem is built from it for the tree row.
					template.RtfId = SQLiteAccessor.insertRtf(template._rtfText, TemplateStatus.Active);
					template.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(template), TemplateStatus.Active);
					// reindexRowsBk then runs over the whole personal collection, which now
					// contains the new template.
					SQLiteAccessor.reindexRowsBk(templates, template._status);

					// Columns 0 to 5 hold name, ID, created, modified, used and count. Column 1 is
					// the "ID" field that FindNodeByFieldValue searches elsewhere in this file.
					// ImageIndex2 is the node icon, while ImageIndex becomes the state image.
					itemNode.Tag = template;
					itemNode.SetValue(0, template.Name);
					itemNode.SetValue(1, template.ID);
					itemNode.SetValue(2, template.Created);
					itemNode.SetValue(3, template.Modified);
					itemNode.SetValue(4, template.Used);
					itemNode.SetValue(5, template.Count);
					itemNode.ImageIndex = template.ImageIndex2;
					itemNode.SelectImageIndex = template.ImageIndex2;
					itemNode.StateImageIndex = template.ImageIndex;
					treeTemplates.FocusedNode = itemNode;
					// The focus handler is called directly with a null sender, so its work for a
					// newly focused node runs for this one too.
					CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, itemNode));
				}
				else {
					// A null Tag marks the shared root. With no shared collection loaded nothing
					// is added, yet the OK result still reaches SaveAllChanges below.
					if (treeTemplates.FocusedNode.Tag == null) {
						// shared folder
						if (shared != null) {
							// don't touch the following code!
							TemplateItem template = frmAddTemplateRibbon.Template;
							shared.AddChildTemplate(frmAddTemplateRibbon.Template);
							// Status must be Shared before replaceShortCut, so that the duplicate
							// search looks in shared rather than in the personal collection.
							template._status = TemplateStatus.Shared;

							replaceShortCut(template);

							// The node is appended under the shared root and moved to index 0,
							// matching the collection's Position 0.
							TreeListNode itemNode = treeTemplates.AppendNode(null, treeTemplates.FocusedNode.Id);
							treeTemplates.SetNodeIndex(itemNode, 0);
							template.Position = 0;

							template.RtfId = SQLiteAccessor.insertRtf(template._rtfText, TemplateStatus.Shared);
							template.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(template), TemplateStatus.Shared);
							SQLiteAccessor.reindexRowsBk(shared, template._status);

							itemNode.Tag = template;
							itemNode.SetValue(0, template.Name);
							itemNode.SetValue(1, template.ID);
							itemNode.SetValue(2, template.Created);
							itemNode.SetValue(3, template.Modified);
							itemNode.SetValue(4, template.Used);
							itemNode.SetValue(5, template.Count);
							itemNode.ImageIndex = template.ImageIndex2;
							itemNode.SelectImageIndex = template.ImageIndex2;
							itemNode.StateImageIndex = template.ImageIndex;

							// The parent is expanded before the new child takes focus, and
							// MakeNodeVisible then scrolls the child into view.
							treeTemplates.FocusedNode.Expanded = true;
							treeTemplates.FocusedNode = itemNode;
							treeTemplates.MakeNodeVisible(treeTemplates.FocusedNode);
						}
					}
					else {
						// Focused folder: the template becomes its child and takes the folder's
						// TreeId as ParentId and the folder's status, so a child of a shared or
						// favorite folder is stored under that same status.
						if (treeTemplates.FocusedNode.Tag is FolderItem) {
							FolderItem folder = treeTemplates.FocusedNode.Tag as FolderItem;

							if (folder != null) {
								// don't touch the following code!
								TemplateItem template = frmAddTemplateRibbon.Template;
								folder.Items.AddChildTemplate(frmAddTemplateRibbon.Template);

								replaceShortCut(template);

								// ParentId and _status must be set before insertRtf and insertRow,
								// because both calls take the status and the row is built from the
								// template.
								template.ParentId = folder.TreeId;
								template._status = folder._status;
								template.RtfId = SQLiteAccessor.insertRtf(template._rtfText, template._status);
								template.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(template), template._status);
								replaceShortCut(template);
								SQLiteAccessor.reindexRowsBk(folder.Items, template._status);

								TreeListNode itemNode = treeTemplates.AppendNode(null, treeTemplates.FocusedNode.Id);
								// The tree node goes first among the folder's children.
								treeTemplates.SetNodeIndex(itemNode, 0);

								itemNode.Tag = template;
								itemNode.SetValue(0, template.Name);
								itemNode.SetValue(1, template.ID);
								itemNode.SetValue(2, template.Created);
								itemNode.SetValue(3, template.Modified);
								itemNode.SetValue(4, template.Used);
								itemNode.SetValue(5, template.Count);
								itemNode.ImageIndex = template.ImageIndex2;
								itemNode.SelectImageIndex = template.ImageIndex2;
								itemNode.StateImageIndex = template.ImageIndex;

								treeTemplates.FocusedNode.Expanded = true;
								treeTemplates.FocusedNode = itemNode;
								treeTemplates.MakeNodeVisible(treeTemplates.FocusedNode);
							}
						}
						else {
							// Focused template: the new template is inserted right after it, in
							// whichever collection owns the focused one: its parent folder, the
							// shared root or the personal root. For example, with the focused
							// template at position 2, index is 3 and the new one follows it.
							FolderItem parentFolder = null;
							TemplateItem template = null;
							Templates templates = null;
							int index = 0;

							if (treeTemplates.FocusedNode.ParentNode != null) {
								parentFolder = treeTemplates.FocusedNode.ParentNode.Tag as FolderItem;
							}

							if (parentFolder != null) {
								index = parentFolder.Items.IndexOf(treeTemplates.FocusedNode.Tag as TemplateItem) + 1;

								// The dialog template's fields are passed one by one. The
								// TemplateItem returned here, not the dialog's object, is the one
								// stored and tagged below.
								template = parentFolder.Items.InsertChildTemplate(index, frmAddTemplateRibbon.Template.ID,
									frmAddTemplateRibbon.Template.Name, frmAddTemplateRibbon.Template.Text, frmAddTemplateRibbon.Template.SmartTag,
									frmAddTemplateRibbon.Template.ShortCut, frmAddTemplateRibbon.Template.Created, frmAddTemplateRibbon.Template.Used,
									frmAddTemplateRibbon.Template.Modified, frmAddTemplateRibbon.Template.ImageIndex, frmAddTemplateRibbon.Template.ImageIndex2,
									frmAddTemplateRibbon.Template._rtfText);

								templates = parentFolder.Items;
								template.ParentId = parentFolder.TreeId;
								template._status = parentFolder._status;
								template.Position = index;
							}
							else if ((shared != null) && (treeTemplates.FocusedNode.ParentNode == sharedNode)) {
								index = shared.IndexOf(treeTemplates.FocusedNode.Tag as TemplateItem) + 1;

								template = shared.InsertChildTemplate(index, frmAddTemplateRibbon.Template.ID,
									frmAddTemplateRibbon.Template.Name, frmAddTemplateRibbon.Template.Text, frmAddTemplateRibbon.Template.SmartTag,
									frmAddTemplateRibbon.Template.ShortCut, frmAddTemplateRibbon.Template.Created, frmAddTemplateRibbon.Template.Used,
									frmAddTemplateRibbon.Template.Modified, frmAddTemplateRibbon.Template.ImageIndex,
									frmAddTemplateRibbon.Template.ImageIndex2, frmAddTemplateRibbon.Template._rtfText);

								templates = shared;
								template._status = TemplateStatus.Shared;
								template.Position = index;
							}
							else {
								// Otherwise the focused template is at the personal root, and
								// _status stays as returned by InsertChildTemplate.
								index = this.templates.IndexOf(treeTemplates.FocusedNode.Tag as TemplateItem) + 1;

								template = this.templates.InsertChildTemplate(index, frmAddTemplateRibbon.Template.ID,
									frmAddTemplateRibbon.Template.Name, frmAddTemplateRibbon.Template.Text, frmAddTemplateRibbon.Template.SmartTag,
									frmAddTemplateRibbon.Template.ShortCut, frmAddTemplateRibbon.Template.Created, frmAddTemplateRibbon.Template.Used,
									frmAddTemplateRibbon.Template.Modified, frmAddTemplateRibbon.Template.ImageIndex, frmAddTemplateRibbon.Template.ImageIndex2,
									frmAddTemplateRibbon.Template._rtfText);

								templates = this.templates;
								template.Position = index;
							}

							if (template != null) {
								TreeListNode itemNode = null;

								// The tree index mirrors the collection index: one past the
								// focused node among its siblings, so the new node lands directly
								// beneath the focused template.
								if (parentFolder != null) {
									itemNode = treeTemplates.AppendNode(null, treeTemplates.FocusedNode.ParentNode.Id);
									template.ParentId = parentFolder.TreeId;
									treeTemplates.SetNodeIndex(itemNode, treeTemplates.FocusedNode.ParentNode.Nodes.IndexOf(treeTemplates.FocusedNode) + 1);
								}
								else if ((shared != null) && (treeTemplates.FocusedNode.ParentNode == sharedNode)) {
									itemNode = treeTemplates.AppendNode(null, sharedNode);
									treeTemplates.SetNodeIndex(itemNode, sharedNode.Nodes.IndexOf(treeTemplates.FocusedNode) + 1);
								}
								else {
									itemNode = treeTemplates.AppendNode(null, null);
									treeTemplates.SetNodeIndex(itemNode, treeTemplates.Nodes.IndexOf(treeTemplates.FocusedNode) + 1);
								}

								// By now the branch above has settled the status, so the RTF and
								// tree rows go to the matching store. replaceShortCut runs before
								// insertRow, so duplicates are cleared before the new row is
								// written.
								template.RtfId = SQLiteAccessor.insertRtf(template._rtfText, template._status);

								replaceShortCut(template);

								template.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(template), template._status);
								SQLiteAccessor.reindexRowsBk(templates, template._status);

								itemNode.Tag = template;
								itemNode.SetValue(0, template.Name);
								itemNode.SetValue(1, template.ID);
								itemNode.SetValue(2, template.Created);
								itemNode.SetValue(3, template.Modified);
								itemNode.SetValue(4, template.Used);
								itemNode.SetValue(5, template.Count);
								itemNode.ImageIndex = template.ImageIndex2;
								itemNode.SelectImageIndex = template.ImageIndex2;
								itemNode.StateImageIndex = template.ImageIndex;
								treeTemplates.FocusedNode = itemNode;
								treeTemplates.MakeNodeVisible(treeTemplates.FocusedNode);
							}
						}
					}
				}

				// Outside standalone mode all changes are saved after any OK, including the
				// shared-root case where nothing was added.
				if (!this.isStandalone) SaveAllChanges(true);
			}

			if (frmAddTemplateRibbon != null) {
				frmAddTemplateRibbon.Dispose();
				frmAddTemplateRibbon = null;
			}
		}

		/// <summary>
		/// Keeps a shortcut unique within one collection: every other item that LookForItems finds
		/// with the same shortcut loses it. Shared items are checked only against shared and all
		/// others only against templates, so the same shortcut can exist once in each. The item
		/// itself is skipped by ID, so it keeps its shortcut however often this runs. An empty
		/// shortcut skips the search, so any number of items can have none.
		/// </summary>
		private void replaceShortCut(TemplateItem item) {
			if (item.ShortCut != string.Empty) {
				List<TemplateItem> dups = null;
				if (item._status == TemplateStatus.Shared) {
					dups = shared.LookForItems(item.ShortCut);
				}
				else {
					dups = templates.LookForItems(item.ShortCut);
				}

				foreach (TemplateItem dup in dups) {
					if (dup.ID != item.ID) {
						dup.ShortCut = string.Empty;
						// ImageIndex is what the nodes show as their state image, so setting it to
						// -1 here and StateImageIndex to -1 on the node keeps the model and the
						// tree in step.
						dup.ImageIndex = -1;
						dup.commitChanges(dup._status);
						TreeListNode node = treeTemplates.FindNodeByFieldValue("ID", dup.ID);
						if (node != null) {
							node.StateImageIndex = -1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks for a folder name, then creates the folder under favorites when isFavorite is set,
		/// or in the templates tree otherwise, and returns it. Cancel or an empty name returns
		/// null. In the templates tree, a folder placed beside a template goes before the first
		/// TemplateItem among its siblings, so folders stay grouped ahead of templates.
		/// </summary>
		private FolderItem DoNewFolder(bool isFavorite) {
			string name = "New Folder";
			string label = "Enter a new folder name:";

			if (isFavorite) {
				name = "New Favorite Folder";
				label = "Enter a new favorite folder name:";
			}

			// name is passed by ref: it holds the default text on entry and the user's input on
			// return.
			DialogResult result = MessageBoxForm.Show(this, label, "Template Phrases", MessageBoxButtons.OKCancel, ref name);

			// When not standalone, focus is handed back to this control once the modal box closes.
			if (!this.isStandalone) this.Focus();

			FolderItem folder = null;

			if (result == DialogResult.OK && !string.IsNullOrEmpty(name)) {
				folder = new FolderItem(Guid.NewGuid(), name, true);

				TemplateStatus status = TemplateStatus.Active;

				if (isFavorite) {
					int index = 0;

					// With the shared favorites root focused the folder takes index 0. Otherwise
					// NodeIndex gives the focused node's position, and the folder takes that slot.
					if (treeFavorites.FocusedNode != sharedFavoritesNode) {
						index = NodeIndex(treeFavorites.FocusedNode);
					}

					TreeListNode newFolder = null;
					// The focus handler is detached while the node is appended, so appending
					// cannot run it for a node that has no Tag yet. It is attached again once
					// status and ParentId are set.
					treeFavorites.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);

					// The focusedNode field, not treeFavorites.FocusedNode, decides between shared
					// and personal favorites.
					if (focusedNode == sharedFavoritesNode) {
						folder = sharedFavorites.AddChildFolder(folder);

						status = TemplateStatus.Shared | TemplateStatus.Favorite;

						newFolder = treeFavorites.AppendNode(null, sharedFavoritesNode);
					}
					else {
						// A focused item whose status carries the Shared flag also sends the
						// folder to shared favorites. RawTemplateItem is built from the Tag only
						// to read that status.
						if ((focusedNode != null) && (focusedNode.Tag != null) && Consts.HasFlag(new RawTemplateItem(focusedNode.Tag)._status, TemplateStatus.Shared)) {
							folder = sharedFavorites.AddChildFolder(folder);

							status = TemplateStatus.Shared | TemplateStatus.Favorite;

							newFolder = treeFavorites.AppendNode(null, sharedFavoritesNode);
						}
						else {
							folder = favorites.AddChildFolder(folder);

							status = TemplateStatus.Favorite;

							newFolder = treeFavorites.AppendNode(null, null);
						}
					}

					folder._status = status;
					// Favorite folders made here are top level, with ParentId -1 for no parent
					// folder, matching the root case further down.
					folder.ParentId = -1L;
					treeFavorites.FocusedNodeChanged += new FocusedNodeChangedEventHandler(CommonTree_FocusedNodeChanged);

					newFolder.SetValue(0, folder.Name);
					newFolder.SetValue(1, folder.ID);
					newFolder.SetValue(2, folder.Created);
					newFolder.SetValue(3, folder.Modified);

					// Icon 0 is shown for an expanded folder and 1 for a collapsed one. The same
					// choice recurs in every folder branch below.
					if (folder.Expanded) {
						newFolder.ImageIndex = 0;
					}
					else {
						newFolder.ImageIndex = 1;
					}

					newFolder.SelectImageIndex = newFolder.ImageIndex;

					// Folders carry no shortcut marker, so their state image is cleared.
					newFolder.StateImageIndex = -1;

					if (this.mainTabControl.SelectedTabPageIndex == 2) {
						treeFavorites.FocusedNode = newFolder;
						treeFavorites.MakeNodeVisible(treeFavorites.FocusedNode);
					}

					// The node and the collection entry are both moved to index. Deleting the
					// folder by ID and inserting it again at index is how the entry is moved
					// within the collection.
					treeFavorites.SetNodeIndex(newFolder, index);

					if (Consts.HasFlag(status, TemplateStatus.Shared)) {
						this.sharedFavorites.DeleteItem(folder.ID, status, false);
						this.sharedFavorites.InsertChildFolder(index, folder);
					}
					else {
						this.favorites.DeleteItem(folder.ID, status, false);
						this.favorites.InsertChildFolder(index, folder);
					}

					// The row is written after the move and then the whole favorites set is
					// reindexed, so stored positions are recomputed from the current collection.
					folder.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(folder), status);

					if (Consts.HasFlag(status, TemplateStatus.Shared)) {
						SQLiteAccessor.reindexRowsBk(this.sharedFavorites, status);
					}
					else {
						SQLiteAccessor.reindexRowsBk(this.favorites, status);
					}

					newFolder.Tag = folder;
					// The favorites popup menu is rebuilt so it includes the new folder.
					BuildFavoritesPopupMenu();
				}
				else {
					// No focused node: the folder is appended at the end of the personal root, in
					// both the collection and the tree, with Active status.
					if (treeTemplates.FocusedNode == null) {
						folder = templates.AddChildFolder(folder);

						TreeListNode newFolder = treeTemplates.AppendNode(null, null);
						newFolder.SetValue(0, folder.Name);
						newFolder.SetValue(1, folder.ID);
						newFolder.SetValue(2, folder.Created);
						newFolder.SetValue(3, folder.Modified);

						if (folder.Expanded) {
							newFolder.ImageIndex = 0;
						}
						else {
							newFolder.ImageIndex = 1;
						}

						newFolder.SelectImageIndex = newFolder.ImageIndex;
						newFolder.StateImageIndex = -1;

						folder.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(folder), status);
						SQLiteAccessor.reindexRowsBk(templates, status);

						newFolder.Tag = folder;
						// Toolbar and menu states are refreshed for the new node without giving it
						// focus.
						DoEnableTreeTemplatesToolbarAndContextMenu(newFolder);
					}
					else {
						// A null Tag marks the shared root. Status becomes Shared before the
						// check, and with no shared collection nothing is added.
						if (treeTemplates.FocusedNode.Tag == null) {
							status = TemplateStatus.Shared;
							if (shared != null) {
								// A second FolderItem replaces the one made above so that it
								// carries Shared status before AddChildFolder.
								folder = new FolderItem(Guid.NewGuid(), name, true);
								folder._status = TemplateStatus.Shared;
								folder = shared.AddChildFolder(folder);

								TreeListNode newFolder = treeTemplates.AppendNode(null, treeTemplates.FocusedNode);
								// The node is placed first under the shared root and takes focus.
								treeTemplates.SetNodeIndex(newFolder, 0);
								treeTemplates.SetFocusedNode(newFolder);

								newFolder.SetValue(0, folder.Name);
								newFolder.SetValue(1, folder.ID);
								newFolder.SetValue(2, folder.Created);
								newFolder.SetValue(3, folder.Modified);

								if (folder.Expanded) {
									newFolder.ImageIndex = 0;
								}
								else {
									newFolder.ImageIndex = 1;
								}

								newFolder.SelectImageIndex = newFolder.ImageIndex;
								newFolder.StateImageIndex = -1;
								DoEnableTreeTemplatesToolbarAndContextMenu(newFolder);

								// The row is written with Shared status, and the shared set is
								// reindexed before the Tag is attached.
								folder.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(folder), status);
								SQLiteAccessor.reindexRowsBk(shared, status);

								newFolder.Tag = folder;

								if (treeTemplates.FocusedNode.Nodes.Count > 1) {
									bool flag = false;

									int index = 0;
									for (; index < treeTemplates.FocusedNode.Nodes.Count; index++) {
										if ((treeTemplates.FocusedNode.Nodes[index].Tag != null) && treeTemplates.FocusedNode.Nodes[index].Tag is TemplateItem) {
											flag = true;
											break;
										}
									}

									if (flag) {
										treeTemplates.SetNodeIndex(newFolder, index);
										this.shared.DeleteItem(folder.ID, TemplateStatus.Shared, false);
										this.shared.InsertChildFolder(index, folder);
									}
								}
							}
						}
						else {
							// Focused folder: the new folder becomes its child. It takes the
							// parent's status, and the parent's TreeId as ParentId, before it is
							// added.
							if (treeTemplates.FocusedNode.Tag is FolderItem) {
								FolderItem parentFolder = treeTemplates.FocusedNode.Tag as FolderItem;

								if (parentFolder != null) {
									folder._status = parentFolder._status;
									folder.ParentId = parentFolder.TreeId;
									folder = parentFolder.Items.AddChildFolder(folder);

									TreeListNode newFolder = treeTemplates.AppendNode(null, treeTemplates.FocusedNode.Id);
									treeTemplates.SetNodeIndex(newFolder, 0);

									newFolder.SetValue(0, folder.Name);
									newFolder.SetValue(1, folder.ID);
									newFolder.SetValue(2, folder.Created);
									newFolder.SetValue(3, folder.Modified);

									if (folder.Expanded) {
										newFolder.ImageIndex = 0;
									}
									else {
										newFolder.ImageIndex = 1;
									}

									newFolder.SelectImageIndex = newFolder.ImageIndex;
									newFolder.StateImageIndex = -1;

									treeTemplates.SetFocusedNode(newFolder);

									if (treeTemplates.FocusedNode.Nodes.Count > 1) {
										bool flag = false;

										int index = 0;
										for (; index < treeTemplates.FocusedNode.Nodes.Count; index++) {
											if ((treeTemplates.FocusedNode.Nodes[index].Tag != null) && treeTemplates.FocusedNode.Nodes[index].Tag is TemplateItem) {
												flag = true;
												break;
											}
										}

										if (flag) {
											treeTemplates.SetNodeIndex(newFolder, index);
											parentFolder.Items.DeleteItem(folder.ID, TemplateStatus.Active, false);
											parentFolder.Items.InsertChildFolder(index, folder);
											folder.Position = index;
										}
									}

									// Both the row and the reindex use the parent's status, so the
									// folder is stored in the same store as its parent.
									folder.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(folder), parentFolder._status);
									SQLiteAccessor.reindexRowsBk(parentFolder.Items, parentFolder._status);

									newFolder.Tag = folder;

									// At this point the focused node is the new folder, so it is
									// the new folder that expands and is scrolled into view.
									treeTemplates.FocusedNode.Expanded = true;
									treeTemplates.MakeNodeVisible(treeTemplates.FocusedNode);
									DoEnableTreeTemplatesToolbarAndContextMenu(newFolder);
								}
							}
							else {
								// Focused template: the folder joins the collection that owns that
								// template, before its first TemplateItem. For example, in [folder
								// A, folder B, template X] the scan stops at 2, so the new folder
								// becomes the third entry. With no template at all, AddChildFolder
								// appends it and index is reset to -1, meaning no reposition.
								FolderItem parentFolder = null;

								Templates items = null;

								if (treeTemplates.FocusedNode.ParentNode != null) {
									parentFolder = treeTemplates.FocusedNode.ParentNode.Tag as FolderItem;
								}

								if (parentFolder != null) {
									items = parentFolder.Items;
								}
								else if ((shared != null) && (treeTemplates.FocusedNode.ParentNode == sharedNode)) {
									items = shared;
									status = TemplateStatus.Shared;
								}
								else {
									items = this.templates;
									status = TemplateStatus.Active;
								}

								int index = -1;

								if (items != null) {
									bool flag = false;

									index = 0;
									for (; index < items.Count; index++) {
										if (items[index] is TemplateItem) {
											flag = true;
											break;
										}
									}

									// A fresh FolderItem replaces the one made above. Its ParentId
									// is the parent folder's TreeId, or -1 at root level.
									folder = new FolderItem(Guid.NewGuid(), name, true);

									if (parentFolder != null) {
										folder.ParentId = parentFolder.TreeId;
									}
									else {
										folder.ParentId = -1L;
									}

									if (flag) {
										items.InsertChildFolder(index, folder);
									}
									else {
										folder = items.AddChildFolder(folder);
										index = -1;
									}
								}

								if (folder != null) {
									TreeListNode newFolder = null;

									if (parentFolder != null) {
										newFolder = treeTemplates.AppendNode(null, treeTemplates.FocusedNode.ParentNode.Id);

										// An index of -1 leaves the node where AppendNode put it,
										// matching the AddChildFolder case.
										if (index != -1) {
											treeTemplates.SetNodeIndex(newFolder, index);
										}
									}
									else if ((shared != null) && (treeTemplates.FocusedNode.ParentNode == sharedNode)) {
										newFolder = treeTemplates.AppendNode(null, sharedNode);
										status = TemplateStatus.Shared;
										if (index != -1) {
											treeTemplates.SetNodeIndex(newFolder, index);
										}
									}
									else {
										newFolder = treeTemplates.AppendNode(null, null);

										if (index != -1) {
											treeTemplates.SetNodeIndex(newFolder, index);
										}
									}

									newFolder.SetValue(0, folder.Name);
									newFolder.SetValue(1, folder.ID);
									newFolder.SetValue(2, folder.Created);
									newFolder.SetValue(3, folder.Modified);

									if (folder.Expanded) {
										newFolder.ImageIndex = 0;
									}
									else {
										newFolder.ImageIndex = 1;
									}

									newFolder.SelectImageIndex = newFolder.ImageIndex;
									newFolder.StateImageIndex = -1;

									// MakeNodeVisible still targets the focused template here,
									// because focus moves to the new folder only at the end.
									treeTemplates.MakeNodeVisible(treeTemplates.FocusedNode);

									// Position is stored as -1 when the folder was appended rather
									// than inserted.
									folder.Position = index;
									folder.TreeId = SQLiteAccessor.insertRow(new RawTemplateItem(folder), status);
									if (items != null) {
										SQLiteAccessor.reindexRowsBk(items, status);
									}

									newFolder.Tag = folder;
									treeTemplates.SetFocusedNode(newFolder);
									DoEnableTreeTemplatesToolbarAndContextMenu(newFolder);
								}
							}
						}
					}

					// Folder creation saves with false, unlike the true passed after template
					// changes.
					if (!this.isStandalone) SaveAllChanges(false);
				}
			}

			return folder;
		}

		/// <summary>
		/// Edits whatever the focusedNode field points at, in any tree: a template through the add
		/// dialog, a folder through a rename box. The same item can appear as separate nodes in the
		/// templates, search, favorites and recent trees, so each node found by ID there receives
		/// the change. flag records whether anything changed. When tab page 1 is selected, a change
		/// reruns the current search so the results reflect the edit.
		/// </summary>
		private void DoEditTemplateOrFodler() {
			if (!barTemplatesButtonEdit.Enabled) return;

			if (this.focusedNode != null) {
				bool flag = false;

				if (this.focusedNode.Tag is TemplateItem) {
					TemplateItem item = this.focusedNode.Tag as TemplateItem;

					// The existing item is passed with empty selection strings, and the code below
					// reads the edited values straight from item.
					FormAddTemplateRibbon frmAddTemplateRibbon = new FormAddTemplateRibbon(item, string.Empty, string.Empty);

					if (frmAddTemplateRibbon.ShowDialog() == DialogResult.OK) {
						flag = true;

						// Shortcut clashes are resolved first, so other items lose this shortcut
						// before the edited one is committed.
						replaceShortCut(item);

						Guid itemID = (focusedNode.Tag as TemplateItem).ID;

						// Modified is stamped here, not by the dialog, and is then pushed into
						// column 3 of each matching node.
						item.Modified = DateTime.Now;

						this.focusedNode.SetValue(0, item.Name);
						this.focusedNode.SetValue(3, item.Modified);
						this.focusedNode.StateImageIndex = item.ImageIndex;

						// The templates-tree node's Tag may differ from focusedNode's Tag when
						// editing from another tree. The edited fields are therefore copied onto
						// it before it is committed under its own status.
						TreeListNode node = treeTemplates.FindNodeByFieldValue("ID", itemID);
						if (node != null) {
							node.SetValue(0, item.Name);
							node.SetValue(3, item.Modified);
							node.StateImageIndex = item.ImageIndex;

							(node.Tag as TemplateItem).Name = item.Name;
							(node.Tag as TemplateItem).Text = item.Text;
							(node.Tag as TemplateItem)._rtfText = item._rtfText;

							// first rtfId = -1L !
							if (((node.Tag as TemplateItem).RtfId == -1L) ||
								(SQLiteAccessor.getRtfTemplate((node.Tag as TemplateItem).RtfId, item._status) == string.Empty)) {
								// A new RTF row is inserted when the node's template has none yet
								// or its stored RTF reads back empty. Otherwise item keeps its
								// RtfId, and that value is copied onto the node's template next.
								item.RtfId = SQLiteAccessor.insertRtf(item._rtfText, item._status);
							}

							(node.Tag as TemplateItem).RtfId = item.RtfId;
							(node.Tag as TemplateItem).Modified = item.Modified;
							(node.Tag as TemplateItem).ImageIndex = item.ImageIndex;

							(node.Tag as TemplateItem).commitChanges((node.Tag as TemplateItem)._status);
						}

						// Search-tree copies are updated in memory only, with no commitChanges,
						// and here only an RtfId of -1 triggers a new RTF row.
						node = treeSearch.FindNodeByFieldValue("ID", itemID);

						if (node != null) {
							node.SetValue(0, item.Name);
							node.SetValue(3, item.Modified);
							node.StateImageIndex = item.ImageIndex;

							(node.Tag as TemplateItem).Name = item.Name;
							(node.Tag as TemplateItem).Text = item.Text;
							(node.Tag as TemplateItem).RtfText = item._rtfText;

							if ((node.Tag as TemplateItem).RtfId == -1L) {
								item.RtfId = SQLiteAccessor.insertRtf(item._rtfText, item._status);
							}

							(node.Tag as TemplateItem).RtfId = item.RtfId;
							(node.Tag as TemplateItem).Modified = item.Modified;
							(node.Tag as TemplateItem).ImageIndex = item.ImageIndex;
						}

						// The favorites copy is committed with Favorite status, so its row in the
						// favorites store is updated.
						node = treeFavorites.FindNodeByFieldValue("ID", itemID);

						if (node != null) {
							node.SetValue(0, item.Name);
							node.SetValue(3, item.Modified);
							node.StateImageIndex = item.ImageIndex;

							(node.Tag as TemplateItem).Name = item.Name;
							(node.Tag as TemplateItem).Text = item.Text;
							(node.Tag as TemplateItem).RtfText = item._rtfText;

							if ((node.Tag as TemplateItem).RtfId == -1L) {
								item.RtfId = SQLiteAccessor.insertRtf(item._rtfText, item._status);
							}

							(node.Tag as TemplateItem).RtfId = item.RtfId;
							(node.Tag as TemplateItem).Modified = item.Modified;
							(node.Tag as TemplateItem).ImageIndex = item.ImageIndex;
							(node.Tag as TemplateItem).commitChanges(TemplateStatus.Favorite);
						}

						node = treeRecent.FindNodeByFieldValue("ID", itemID);

						// A recent entry is not patched in place. The recent list is reloaded from
						// SQLite, sorted by the configured order and rebuilt into its tree.
						if (node != null) {
							this.recent.Clear();
							this.recent.LoadTreeFromSql(TemplateStatus.Recent);
							this.recent.SortBy(AddinModule.CurrentInstance.Settings.SortRecentBy);
							BuildTree(this.recent, treeRecent);
						}

						// The focus handler is fired again so its work for the focused node
						// reflects the edit.
						CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, this.focusedNode));

						if (!this.isStandalone) SaveAllChanges(true);
					}

					if (frmAddTemplateRibbon != null) {
						frmAddTemplateRibbon.Dispose();
						frmAddTemplateRibbon = null;
					}
				}

				// This check stands apart from the template one, but a Tag has only one type, so
				// at most one of the two branches runs.
				if (this.focusedNode.Tag is FolderItem) {
					string name = (this.focusedNode.Tag as FolderItem).Name;
					Guid itemID = (this.focusedNode.Tag as FolderItem).ID;

					// Cancel or an empty name leaves the folder unchanged and flag false.
					if (MessageBoxForm.Show(this, "Enter a new name of the folder:", "Template Phrases", MessageBoxButtons.OKCancel, ref name) == DialogResult.OK && !string.IsNullOrEmpty(name)) {
						flag = true;

						(this.focusedNode.Tag as FolderItem).Name = name;
						(this.focusedNode.Tag as FolderItem).Modified = DateTime.Now;
						focusedNode.SetValue(0, name);

						TreeListNode treeFocusedNode = treeTemplates.FindNodeByFieldValue("ID", itemID);

						if (treeFocusedNode != null) {
							treeFocusedNode.SetValue(0, name);
							(treeFocusedNode.Tag as FolderItem).Name = name;
							(treeFocusedNode.Tag as FolderItem).Modified = (this.focusedNode.Tag as FolderItem).Modified;
						}

						// Search nodes get only the new caption, and their Tag is not touched.
						treeFocusedNode = treeSearch.FindNodeByFieldValue("ID", itemID);

						if (treeFocusedNode != null) {
							treeFocusedNode.SetValue(0, name);
						}

						treeFocusedNode = treeFavorites.FindNodeByFieldValue("ID", itemID);

						if (treeFocusedNode != null) {
							treeFocusedNode.SetValue(0, name);
							(treeFocusedNode.Tag as FolderItem).Name = name;
							(treeFocusedNode.Tag as FolderItem).Modified = (this.focusedNode.Tag as FolderItem).Modified;
						}

						// The focus handler runs before the folder is committed under its own
						// status, and saving follows when not standalone.
						CommonTree_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, this.focusedNode));

						(this.focusedNode.Tag as FolderItem).commitChanges((this.focusedNode.Tag as FolderItem)._status);

						if (!this.isStandalone) SaveAllChanges(true);
					}

					// When not standalone, focus returns to this control after the rename box
					// closes, even on Cancel.
					if (!this.isStandalone) this.Focus();
				}

				if (this.mainTabControl.SelectedTabPageIndex == 1) {
					if (flag) {
						// Personal results are built into treeSearch first with true as the last
						// argument, then shared results with false, when a shared collection
						// exists.
						Templates foundTemplates = templates.SearchText(comboBoxSearch.Text.ToString());
						BuildTree(foundTemplates, treeSearch, false, true);

						if (shared != null) {
							Templates foundShared = shared.SearchText(comboBoxSearch.Text.ToString());
							BuildTree(foundShared, treeSearch, false, false);
						}

						DoEnableTreeTemplatesToolbarAndContextMenu(treeSearch.FocusedNode);
					}
				}
			}
		}
	}
}
