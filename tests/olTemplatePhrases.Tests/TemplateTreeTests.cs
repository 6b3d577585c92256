/*
 * These tests check the pane's template tree from end to end. StartWith stores a starting tree
 * built from Template and Folder. Each test then opens a session, acts on the tree through keys,
 * menus, dialogs and drags, and often starts again to see what the database kept. Shape renders a
 * node list as comma-separated names, with children in parentheses, so one string checks both
 * order and nesting. An action that opens a modal dialog runs in the order Ui.Begin, Ui.Answer,
 * Ui.End, and Settle comes before a session ends when a later start must read the result.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using static olTemplatePhrases.Tests.Steps;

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
            // The stored order is Bye, then folder Letters holding Hello; the rtf argument makes
            // "Hello" bold for the preview check.
            StartWith(Template("Bye", "Goodbye"), Folder("Letters", Template("Hello", "Hello there", rtf: @"{\rtf1 {\b Hello} there\par}")));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Assert.Equal("Bye,Letters(Hello)", Ui.Run(() => Shape(tree.Nodes)));

                // This focuses the folder, which is the second top node.
                Ui.Run(() => tree.FocusedNode = tree.Nodes[1]);
                // Left closes the focused folder. The first Right opens it and keeps the focus on
                // it, and the second Right moves the focus to its first child, Hello.
                KeyDown(tree, Keys.Left);
                Assert.False(Ui.Run(() => tree.Nodes[1].Expanded));
                KeyDown(tree, Keys.Right);
                Assert.True(Ui.Run(() => tree.Nodes[1].Expanded && tree.Nodes[1].Focused));
                KeyDown(tree, Keys.Right);
                Assert.Equal("Hello", Ui.Run(() => tree.FocusedNode.GetValue(0)));

                // The preview shows the focused template's formatted text.
                Assert.True(Ui.WaitUntil(() => pane.richEditPreview.Visible && pane.richEditPreview.Text == "Hello there"));
                // Selecting the first character exposes its font, which must be bold from the \b
                // group in the stored rtf.
                Assert.True(Ui.Run(() => { pane.richEditPreview.Select(0, 1); return pane.richEditPreview.SelectionFont.Bold; }));

                // Tab 1 is expected to show favorites and tab 0 templates, each hiding the other.
                Tab(pane, 1);
                Assert.True(Ui.Run(() => pane.TabFavorites.Visible && !pane.TabTemplates.Visible));
                Tab(pane, 0);
                Assert.True(Ui.Run(() => pane.TabTemplates.Visible && !pane.TabFavorites.Visible));
            }
        }

        [Fact]
        public void TheMailsContextMenuMakesATemplateOfTheSelectionInTheFocusedFolder()
        {
            StartWith(Folder("Letters", Template("Hello", "Hello there")));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                Ui.Run(() =>
                {
                    // The folder is focused so that the new template lands inside it.
                    pane.TabTemplates.FocusedNode = pane.TabTemplates.Nodes[0];
                    mail.Body.Text = "Kind regards, Alex";
                    // Select(0, 12) covers the first twelve characters, "Kind regards", and the
                    // dialog must start with exactly that text.
                    mail.Body.Select(0, 12);
                    mail.Body.ContextMenuStrip.Show(mail.Body, Point.Empty);
                });
                // The first item of the mail body's context menu opens the add-template dialog,
                // hence Begin and Answer.
                IAsyncResult clicked = Ui.Begin(() => mail.Body.ContextMenuStrip.Items[0].PerformClick());
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form =>
                {
                    Assert.Equal("Kind regards", Field<Control>(form, "richEditText").Text);
                    Field<Control>(form, "textBoxName").Text = "Regards";
                    // Index 2 of the shortcut list is stored as "Ctrl+Shift+2", as the check after
                    // the restart shows.
                    Field<ObroVik.AddIns.AdxControls.ComboBox>(form, "comboBoxShortcut").SelectedIndex = 2;
                    Field<Control>(form, "textBoxSmartTag").Text = "kr";
                });
                Ui.End(clicked);
                // The new template goes first in the focused folder, ahead of Hello.
                Assert.Equal("Letters(Regards,Hello)", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
                Settle();
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Assert.Equal("Letters(Regards,Hello)", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
                // The first child of Letters is Regards; its Tag carries the stored TemplateItem.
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
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() =>
                {
                    // With top-level Bye focused, the new folder is added after it at top level.
                    tree.FocusedNode = tree.Nodes[0];
                    pane.contextItemNewFolder.PerformClick();
                    // The new folder opens the in-place editor, and Enter commits the typed name.
                    tree.ActiveEditor.Text = "Letters";
                    KeyDown(tree.ActiveEditor, Keys.Enter);
                });
                Assert.Equal("Bye,Letters", Ui.Run(() => Shape(tree.Nodes)));
                Settle();
            }
            Assert.Equal("Bye,Letters", Restarted());
        }

        [Fact]
        public void EditWithF4AndRenameWithF2AreKept()
        {
            StartWith(Template("Bye", "Goodbye"), Template("Hello", "Hello there"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[0]);
                // F4 opens the edit dialog, which starts filled with the focused template's text.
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
                    // F2 starts an in-place rename of the second template.
                    KeyDown(tree, Keys.F2);
                    tree.ActiveEditor.Text = "Greeting";
                    KeyDown(tree.ActiveEditor, Keys.Enter);
                });
                Assert.Equal("Farewell,Greeting", Ui.Run(() => Shape(tree.Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Assert.Equal("Farewell,Greeting", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
                // The dialog's text change is kept as well as the new name.
                Assert.Equal("Farewell, friend", Ui.Run(() => ((TemplateItem)pane.TabTemplates.Nodes[0].Tag).Text));
            }
        }

        [Fact]
        public void ThePreviewsEditIsSavedWithSaveOrAfterTheQuestionOnLeaving()
        {
            StartWith(Template("Bye", "Goodbye"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Ui.Run(() => pane.TabTemplates.FocusedNode = pane.TabTemplates.Nodes[0]);
                // The test waits until the preview holds the stored text, so that the typing
                // extends "Goodbye".
                Ui.WaitUntil(() => pane.richEditPreview.Visible && pane.richEditPreview.Text == "Goodbye");

                Type(pane.richEditPreview, ", Anna");
                // An edit in the preview brings up the inline toolbar that holds Save.
                Assert.True(Ui.Run(() => Field<Control>(pane, "panelInlineEditorToolBar").Visible));
                Ui.Run(() => Field<Button>(pane, "buttonSave").PerformClick());
                // StoredText reads the value from the database, not from the pane.
                Assert.Equal("Goodbye, Anna", StoredText());

                // Leaving the changed preview (the pointer outside it) asks whether to save.
                Type(pane.richEditPreview, "!");
                // The pane's corner at (0,0) is turned into screen coordinates and the pointer is
                // moved there.
                Ui.Run(() => Cursor.Position = pane.PointToScreen(new Point(0, 0)));
                // Raise calls the preview's protected OnLostFocus by name; the question box it
                // opens is why Begin is used.
                IAsyncResult left = Ui.Begin(() => Raise(pane.richEditPreview, "OnLostFocus", EventArgs.Empty));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(left);
                // Answering Yes saves the appended "!".
                Assert.Equal("Goodbye, Anna!", StoredText());
            }
        }

        [Fact]
        public void DeleteAsksUnlessToldNotToAndIsKept()
        {
            StartWith(Template("Bye", "Goodbye"), Template("Hello", "Hello there"), Template("Thanks", "Thank you"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[0]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.Delete));
                // No leaves all three templates in place.
                Ui.Answer<MessageBoxForm>(DialogResult.No);
                Ui.End(pressed);
                Assert.Equal("Bye,Hello,Thanks", Ui.Run(() => Shape(tree.Nodes)));

                // Bye still has the focus, so this press deletes it, leaving Hello and Thanks.
                pressed = Ui.Begin(() => KeyDown(tree, Keys.Delete));
                // The box's don't-show box is ticked before the Yes that closes it.
                Ui.Answer<MessageBoxForm>(DialogResult.Yes, box => Field<CheckBox>(box, "checkEditDontShow").Checked = true);
                Ui.End(pressed);
                // Told not to ask again, the Delete button deletes at once.
                Ui.Run(() =>
                {
                    tree.FocusedNode = tree.Nodes[0];
                    // No dialog is answered here, so the button deletes Hello at once and only
                    // Thanks remains.
                    Field<Button>(pane, "buttonDelete").PerformClick();
                });
                Assert.Equal("Thanks", Ui.Run(() => Shape(tree.Nodes)));
            }
            Assert.Equal("Thanks", Restarted());
        }

        [Fact]
        public void DragAndDropMovesAboveBelowAndIntoAFolder()
        {
            StartWith(Template("A", "a"), Template("B", "b"), Folder("F", Template("C", "c")), Template("D", "d"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                // Drag takes a source, a target and a place: 1 below, -1 above, 0 into. A below D
                // gives B,F(C),D,A; D above B gives D,B,F(C),A; B into F puts B ahead of C.
                Drag(tree, "A", "D", 1);
                Assert.Equal("B,F(C),D,A", Ui.Run(() => Shape(tree.Nodes)));
                Drag(tree, "D", "B", -1);
                Assert.Equal("D,B,F(C),A", Ui.Run(() => Shape(tree.Nodes)));
                Drag(tree, "B", "F", 0);
                Assert.Equal("D,F(B,C),A", Ui.Run(() => Shape(tree.Nodes)));
                // A folder dropped onto its own row stays where it is.
                Drag(tree, "F", "F", 0);
                Assert.Equal("D,F(B,C),A", Ui.Run(() => Shape(tree.Nodes)));
            }
            Assert.Equal("D,F(B,C),A", Restarted());
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void TheOrderIsKeptAfterAMoveAndAfterANewTemplateAtTheTop()
        {
            StartWith(Folder("F", Template("C", "c")), Template("A", "a"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                // Moving F below A gives A,F(C); then Insert with no focus adds New at the top,
                // giving New,A,F(C), and the restart checks that both orders were stored.
                Drag(tree, "F", "A", 1);
                // With nothing focused, Insert puts the new template first.
                Ui.Run(() => tree.FocusedNode = null);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.Insert));
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form => Field<Control>(form, "textBoxName").Text = "New");
                Ui.End(pressed);
                Assert.Equal("New,A,F(C)", Ui.Run(() => Shape(tree.Nodes)));
                Settle();
            }
            Assert.Equal("New,A,F(C)", Restarted());
        }

        [Fact]
        public void AMovedOpenFolderStaysOpenAndTheOrderOfMovesOutlastsALaterSave()
        {
            StartWith(Template("A", "a"), Folder("F", Template("C", "c")), Folder("G", Template("E", "e")));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                // Moving F below G gives A,G(E),F(C); the moved folder must stay open both on
                // screen and in its FolderItem.
                Drag(tree, "F", "G", 1);
                Assert.Equal("A,G(E),F(C)", Ui.Run(() => Shape(tree.Nodes)));
                Assert.True(Ui.Run(() => Node(tree, "F").Expanded && ((FolderItem)Node(tree, "F").Tag).Expanded));
                // Closing and opening the folders saves them again.
                foreach (string name in new[] { "G", "F" })
                {
                    // Closing and reopening each folder, G first and then F, saves them again; the
                    // restart checks that those saves do not undo the moved order.
                    Press(pane, tree, name, Keys.Left);
                    Press(pane, tree, name, Keys.Right);
                }
                Settle();
            }
            Assert.Equal("A,G(E),F(C)", Restarted());
        }

        [Fact]
        public void AShortcutGivenToATemplateIsTakenFromTheOneThatHadIt()
        {
            // A starts with a shortcut and rtf text, and B starts with neither.
            StartWith(Template("A", "a", shortCutIndex: 2, rtf: @"{\rtf1 a}"), Template("B", "b"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[1]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.F4));
                // B is given the first shortcut; after the restart A's shortcut is expected empty
                // and B's "Ctrl+Shift+1".
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form => Field<ObroVik.AddIns.AdxControls.ComboBox>(form, "comboBoxShortcut").SelectedIndex = 1);
                Ui.End(pressed);
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Assert.Equal(new[] { "", "Ctrl+Shift+1" }, Ui.Run(() => pane.TabTemplates.Nodes.Select(n => ((TemplateItem)n.Tag).ShortCut).ToArray()));
                // A keeps its formatted text.
                Assert.Equal(@"{\rtf1 a}", Ui.Run(() => ((TemplateItem)pane.TabTemplates.Nodes[0].Tag).RtfText));
            }
        }

        [Fact]
        public void DeletingAFolderDeletesTheTemplatesInIt()
        {
            // F holds C and a nested folder G holding E, so deleting F must remove four entries.
            StartWith(Folder("F", Template("C", "c"), Folder("G", Template("E", "e"))), Template("A", "a"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() => tree.FocusedNode = tree.Nodes[0]);
                IAsyncResult pressed = Ui.Begin(() => KeyDown(tree, Keys.Delete));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(pressed);
                Assert.Equal("A", Ui.Run(() => Shape(tree.Nodes)));
            }
            // Reading the tree table straight from the database shows that the nested rows went
            // too, leaving only A.
            Assert.Equal(new[] { "A" }, Ui.Run(() => Rows("SELECT name FROM tree")));
        }

        [Fact]
        public void RenamingToAnEmptyNameKeepsTheName()
        {
            StartWith(Template("A", "a"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                CustomDXTreeList tree = TreeOf(pane.TabTemplates);
                Ui.Run(() =>
                {
                    tree.FocusedNode = tree.Nodes[0];
                    KeyDown(tree, Keys.F2);
                    // An empty name is committed, and the template must still be called A, in the
                    // pane and after a restart.
                    tree.ActiveEditor.Text = "";
                    KeyDown(tree.ActiveEditor, Keys.Enter);
                });
                Assert.Equal("A", Ui.Run(() => ((TemplateItem)tree.Nodes[0].Tag).Name));
            }
            Assert.Equal("A", Restarted());
        }

        // ---- helpers ----

        /// <summary>The tree's names after a restart of the host.</summary>
        private static string Restarted()
        {
            // A new session reads the tree only from the database written by the earlier ones.
            using (AddinSession session = AddinSession.Start())
                return Ui.Run(() => Shape(session.PaneOfNewMail(false).TabTemplates.Nodes));
        }

        /// <summary>
        /// This gives the text of the first active template as loaded from the database; the tests
        /// that call it have a single template.
        /// </summary>
        private static string StoredText()
        {
            return Ui.Run(() => ((TemplateItem)Load(TemplateStatus.Active, "")[0]).Text);
        }

        /// <summary>
        /// This runs a query against the template database and returns the first column of each row
        /// as a string.
        /// </summary>
        private static string[] Rows(string query)
        {
            using (SQLiteConnection connection = SQLiteAccessor.getConnection(new TemplateInfo(TemplateStatus.Active, ""), true))
            {
                connection.Open();
                // TakeWhile over a practically endless range calls Read until it gives false;
                // ToArray runs inside the using, while the reader is still open.
                using (SQLiteDataReader reader = new SQLiteCommand(query, connection).ExecuteReader())
                    return Enumerable.Range(0, int.MaxValue).TakeWhile(i => reader.Read()).Select(i => reader.GetString(0)).ToArray();
            }
        }

        /// <summary>The user clicks into the preview and types at its end.</summary>
        private static void Type(RichTextBox preview, string text)
        {
            Ui.Run(() =>
            {
                // Raising OnGotFocus by name makes the preview behave as if it were clicked; the
                // caret then moves to the end, and SelectedText inserts the text there.
                Raise(preview, "OnGotFocus", EventArgs.Empty);
                preview.Select(preview.TextLength, 0);
                preview.SelectedText = text;
            });
        }
    }
}
