using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using OutlookHost;
using Xunit;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The template tree of the pane: browse, new, edit, rename, delete and move, each kept in the
    /// template database so that a restart shows it; and the rules those jobs rest on.
    /// </summary>
    public class TemplateTreeTests
    {
        [Fact]
        public void TheTreeShowsTheStoredOrderOpensWithKeysPreviewsAndSwitchesTabs()
        {
            StartWith(Template("Bye", "Goodbye"), Folder("Letters", Template("Hello", "Hello there", @"{\rtf1 {\b Hello} there\par}")));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Assert.Equal("Bye, Letters[Hello]", Ui.Run(() => Names(tree.Nodes)));

                Ui.Run(() => tree.FocusedNode = tree.Nodes[1]);
                Ui.Run(() => KeyDown(tree, Keys.Left));
                Assert.False(Ui.Run(() => tree.Nodes[1].Expanded));
                Ui.Run(() => KeyDown(tree, Keys.Right));
                Assert.True(Ui.Run(() => tree.Nodes[1].Expanded && tree.Nodes[1].Focused));
                Ui.Run(() => KeyDown(tree, Keys.Right));
                Assert.Equal("Hello", Ui.Run(() => tree.FocusedNode.GetValue(0)));

                // The preview shows the focused template's formatted text.
                Assert.True(Ui.WaitUntil(() => pane.richEditPreview.Visible && pane.richEditPreview.Text == "Hello there"));
                Assert.True(Ui.Run(() => { pane.richEditPreview.Select(0, 1); return pane.richEditPreview.SelectionFont.Bold; }));

                Ui.Run(() => Field<ObroVik.AddIns.AdxControls.TabControl>(pane, "mainTabControl").ActiveTabIndex = 1);
                Assert.True(Ui.Run(() => pane.TabFavorites.Visible && !pane.TabTemplates.Visible));
                Ui.Run(() => Field<ObroVik.AddIns.AdxControls.TabControl>(pane, "mainTabControl").ActiveTabIndex = 0);
                Assert.True(Ui.Run(() => pane.TabTemplates.Visible && !pane.TabFavorites.Visible));
            }
        }

        [Fact]
        public void TheMailsContextMenuMakesATemplateOfTheSelectionInTheFocusedFolder()
        {
            StartWith(Folder("Letters", Template("Hello", "Hello there")));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail;
                ucMainFormNew pane = Open(session, out mail);
                Ui.Run(() =>
                {
                    pane.TabTemplates.FocusedNode = pane.TabTemplates.Nodes[0];
                    mail.Body.Text = "Kind regards, Alex";
                    mail.Body.Select(0, 12);
                    mail.Body.ContextMenuStrip.Show(mail.Body, Point.Empty);
                });
                IAsyncResult clicked = Ui.Begin(() => mail.Body.ContextMenuStrip.Items[0].PerformClick());
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form =>
                {
                    Assert.Equal("Kind regards", Field<Control>(form, "richEditText").Text);
                    Field<Control>(form, "textBoxName").Text = "Regards";
                    Field<ObroVik.AddIns.AdxControls.ComboBox>(form, "comboBoxShortcut").SelectedIndex = 2;
                    Field<Control>(form, "textBoxSmartTag").Text = "kr";
                });
                Ui.End(clicked);
                Assert.Equal("Letters[Regards, Hello]", Ui.Run(() => Names(pane.TabTemplates.Nodes)));
                Settle();
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                Assert.Equal("Letters[Regards, Hello]", Ui.Run(() => Names(pane.TabTemplates.Nodes)));
                TemplateItem stored = (TemplateItem)Ui.Run(() => pane.TabTemplates.Nodes[0].Nodes[0].Tag);
                Assert.Equal(new[] { "Kind regards", "kr", "Ctrl+Shift+2" }, new[] { stored.Text, stored.SmartTag, stored.ShortCut });
            }
        }

        [Fact]
        public void ANewFolderIsNamedInPlaceAndKept()
        {
            StartWith(Template("Bye", "Goodbye"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() =>
                {
                    tree.FocusedNode = tree.Nodes[0];
                    pane.contextItemNewFolder.PerformClick();
                    tree.ActiveEditor.Text = "Letters";
                    KeyDown(tree.ActiveEditor, Keys.Enter);
                });
                Assert.Equal("Bye, Letters", Ui.Run(() => Names(tree.Nodes)));
                Settle();
            }
            Assert.Equal("Bye, Letters", Restarted());
        }

        [Fact]
        public void EditWithF4AndRenameWithF2AreKept()
        {
            StartWith(Template("Bye", "Goodbye"), Template("Hello", "Hello there"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[0]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.F4));
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form =>
                {
                    Assert.Equal("Goodbye", Field<Control>(form, "richEditText").Text);
                    Field<Control>(form, "textBoxName").Text = "Farewell";
                    Field<Control>(form, "richEditText").Text = "Farewell, friend";
                });
                Ui.End(pressed);
                Ui.Run(() =>
                {
                    tree.FocusedNode = tree.Nodes[1];
                    KeyDown(tree, Keys.F2);
                    tree.ActiveEditor.Text = "Greeting";
                    KeyDown(tree.ActiveEditor, Keys.Enter);
                });
                Assert.Equal("Farewell, Greeting", Ui.Run(() => Names(tree.Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                Assert.Equal("Farewell, Greeting", Ui.Run(() => Names(pane.TabTemplates.Nodes)));
                Assert.Equal("Farewell, friend", Ui.Run(() => ((TemplateItem)pane.TabTemplates.Nodes[0].Tag).Text));
            }
        }

        [Fact]
        public void ThePreviewsEditIsSavedWithSaveOrAfterTheQuestionOnLeaving()
        {
            StartWith(Template("Bye", "Goodbye"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                Ui.Run(() => pane.TabTemplates.FocusedNode = pane.TabTemplates.Nodes[0]);
                Ui.WaitUntil(() => pane.richEditPreview.Visible && pane.richEditPreview.Text == "Goodbye");

                Type(pane.richEditPreview, ", Anna");
                Assert.True(Ui.Run(() => Field<Control>(pane, "panelInlineEditorToolBar").Visible));
                Ui.Run(() => Field<Button>(pane, "buttonSave").PerformClick());
                Assert.Equal("Goodbye, Anna", StoredText());

                // Leaving the changed preview (the pointer outside it) asks whether to save.
                Type(pane.richEditPreview, "!");
                Ui.Run(() => Cursor.Position = pane.PointToScreen(new Point(0, 0)));
                IAsyncResult left = Ui.Begin(() => Raise(pane.richEditPreview, "OnLostFocus", EventArgs.Empty));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(left);
                Assert.Equal("Goodbye, Anna!", StoredText());
            }
        }

        [Fact]
        public void DeleteAsksUnlessToldNotToAndIsKept()
        {
            StartWith(Template("Bye", "Goodbye"), Template("Hello", "Hello there"), Template("Thanks", "Thank you"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[0]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.Delete));
                Ui.Answer<MessageBoxForm>(DialogResult.No);
                Ui.End(pressed);
                Assert.Equal("Bye, Hello, Thanks", Ui.Run(() => Names(tree.Nodes)));

                pressed = Ui.Begin(() => KeyDown(tree, Keys.Delete));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes, box => Field<CheckBox>(box, "checkEditDontShow").Checked = true);
                Ui.End(pressed);
                // Told not to ask again, the Delete button deletes at once.
                Ui.Run(() =>
                {
                    tree.FocusedNode = tree.Nodes[0];
                    Field<Button>(pane, "buttonDelete").PerformClick();
                });
                Assert.Equal("Thanks", Ui.Run(() => Names(tree.Nodes)));
            }
            Assert.Equal("Thanks", Restarted());
        }

        [Fact]
        public void DragAndDropMovesAboveBelowAndIntoAFolder()
        {
            StartWith(Template("A", "a"), Template("B", "b"), Folder("F", Template("C", "c")), Template("D", "d"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Drag(tree, "A", "D", 1);
                Assert.Equal("B, F[C], D, A", Ui.Run(() => Names(tree.Nodes)));
                Drag(tree, "D", "B", -1);
                Assert.Equal("D, B, F[C], A", Ui.Run(() => Names(tree.Nodes)));
                Drag(tree, "B", "F", 0);
                Assert.Equal("D, F[B, C], A", Ui.Run(() => Names(tree.Nodes)));
            }
            Assert.Equal("D, F[B, C], A", Restarted());
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void TheOrderIsKeptAfterAMoveAndAfterANewTemplateAtTheTop()
        {
            StartWith(Folder("F", Template("C", "c")), Template("A", "a"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Drag(tree, "F", "A", 1);
                // With nothing focused, Insert puts the new template first.
                Ui.Run(() => tree.FocusedNode = null);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.Insert));
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form => Field<Control>(form, "textBoxName").Text = "New");
                Ui.End(pressed);
                Assert.Equal("New, A, F[C]", Ui.Run(() => Names(tree.Nodes)));
                Settle();
            }
            Assert.Equal("New, A, F[C]", Restarted());
        }

        [Fact]
        public void AShortcutGivenToATemplateIsTakenFromTheOneThatHadIt()
        {
            StartWith(Template("A", "a", shortCutIndex: 2), Template("B", "b"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[1]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.F4));
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form => Field<ObroVik.AddIns.AdxControls.ComboBox>(form, "comboBoxShortcut").SelectedIndex = 1);
                Ui.End(pressed);
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                Assert.Equal(new[] { "", "Ctrl+Shift+1" }, Ui.Run(() => pane.TabTemplates.Nodes.Select(n => ((TemplateItem)n.Tag).ShortCut).ToArray()));
            }
        }

        [Fact]
        public void DeletingAFolderDeletesTheTemplatesInIt()
        {
            StartWith(Folder("F", Template("C", "c"), Folder("G", Template("E", "e"))), Template("A", "a"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[0]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.Delete));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(pressed);
                Assert.Equal("A", Ui.Run(() => Names(tree.Nodes)));
            }
            Assert.Equal(new[] { "A" }, Ui.Run(() => Rows("SELECT name FROM tree")));
        }

        [Fact]
        public void RenamingToAnEmptyNameKeepsTheName()
        {
            StartWith(Template("A", "a"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = Open(session);
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() =>
                {
                    tree.FocusedNode = tree.Nodes[0];
                    KeyDown(tree, Keys.F2);
                    tree.ActiveEditor.Text = "";
                    KeyDown(tree.ActiveEditor, Keys.Enter);
                });
                Assert.Equal("A", Ui.Run(() => ((TemplateItem)tree.Nodes[0].Tag).Name));
            }
            Assert.Equal("A", Restarted());
        }

        // ---- helpers ----

        private static void StartWith(params BaseTemplateItem[] items)
        {
            AddinSession.Clean();
            Templates tree = new Templates();
            tree.AddRange(items);
            Ui.Run(() => tree.SaveTreeToSql(new TemplateInfo(TemplateStatus.Active, Settings.TemplatesDatabase)));
        }

        private static FolderItem Folder(string name, params BaseTemplateItem[] items)
        {
            FolderItem folder = new FolderItem(Guid.NewGuid(), name, true);
            folder.Items.AddRange(items);
            return folder;
        }

        private static TemplateItem Template(string name, string text, string rtf = "", int shortCutIndex = -1)
        {
            return new TemplateItem { Name = name, Text = text, _rtfText = rtf, ShortCutIndex = shortCutIndex };
        }

        private static ucMainFormNew Open(AddinSession session)
        {
            ComposeWindow mail;
            return Open(session, out mail);
        }

        /// <summary>
        /// A new mail whose pane is as a bought copy has it: enabled, not limited, with New
        /// template, New folder and the toolbar as the lifted licence state has them.
        /// </summary>
        private static ucMainFormNew Open(AddinSession session, out ComposeWindow mail)
        {
            mail = session.NewMail();
            ucMainFormNew pane = session.PaneOf(mail.Inspector);
            Ui.Run(() =>
            {
                session.Manager.TaskPaneItem.Enabled = true;
                pane.contextItemNewTemplate.Enabled = pane.contextItemNewFolder.Enabled = true;
                pane.DoEnableTreeTemplatesToolbarAndContextMenu(pane.TabTemplates.FocusedNode);
            });
            return pane;
        }

        /// <summary>The names in the tree after a restart of the host.</summary>
        private static string Restarted()
        {
            using (AddinSession session = AddinSession.Start())
                return Ui.Run(() => Names(session.PaneOf(session.NewMail(false).Inspector).TabTemplates.Nodes));
        }

        /// <summary>Waits for the positions that the pane writes in the background.</summary>
        private static void Settle()
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(SQLiteAccessor).GetField("_bw", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Ui.WaitUntil(() => !worker.IsBusy);
        }

        private static string StoredText()
        {
            Templates stored = new Templates();
            Ui.Run(() => stored.LoadTreeFromSql(new TemplateInfo(TemplateStatus.Active, "")));
            return ((TemplateItem)stored[0]).Text;
        }

        private static string[] Rows(string query)
        {
            using (SQLiteConnection connection = SQLiteAccessor.getConnection(new TemplateInfo(TemplateStatus.Active, ""), true))
            {
                connection.Open();
                using (SQLiteDataReader reader = new SQLiteCommand(query, connection).ExecuteReader())
                    return Enumerable.Range(0, int.MaxValue).TakeWhile(i => reader.Read()).Select(i => reader.GetString(0)).ToArray();
            }
        }

        private static string Names(TreeListNodes nodes)
        {
            return string.Join(", ", nodes.Select(n => n.GetValue(0) + (n.Tag is FolderItem && n.HasChildren ? "[" + Names(n.Nodes) + "]" : "")));
        }

        private static CustomDXTreeList TreeOf(Control tab)
        {
            return Field<CustomDXTreeList>(tab, "tree");
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>A key pressed in the control that has the focus.</summary>
        private static void KeyDown(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>The user clicks into the preview and types at its end.</summary>
        private static void Type(RichTextBox preview, string text)
        {
            Ui.Run(() =>
            {
                Raise(preview, "OnGotFocus", EventArgs.Empty);
                preview.Select(preview.TextLength, 0);
                preview.SelectedText = text;
            });
        }

        /// <summary>
        /// Drags the node named source onto the row of the node named target: where below zero
        /// drops above it, zero into it, above zero below it.
        /// </summary>
        private static void Drag(CustomDXTreeList tree, string source, string target, int where)
        {
            Ui.Run(() =>
            {
                TreeListNode dragged = tree.FindNodeByFieldValue("Name", source), onto = tree.FindNodeByFieldValue("Name", target);
                tree.FocusedNode = dragged;
                Rectangle row = tree.ViewInfo.RowsInfo[onto].Bounds;
                Point point = tree.PointToScreen(new Point(row.Left + 40, where < 0 ? row.Top + 2 : where > 0 ? row.Bottom - 2 : row.Top + row.Height / 2));
                DragEventArgs drag = new DragEventArgs(new DataObject(dragged), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.None);
                Raise(tree, "OnDragEnter", drag);
                Raise(tree, "OnDragOver", drag);
                Raise(tree, "OnDragDrop", drag);
            });
            Settle();
        }
    }
}
