/*
 * Exercises the pane's favorites, recent, search, shared file, export and import lists through the
 * AddinSession and Steps helpers. Each test stores a templates database with StartWith, then runs
 * one or more sessions in sequence; each new session is a restart that keeps the settings and
 * templates folder, which is how persistence is checked. An action that opens a dialog is started
 * with Ui.Begin, the dialog is answered (AnswerFileDialog, Ui.Answer or MessageText), and Ui.End
 * then waits for the action to return. Stored results are read back with Load and polled with
 * Ui.WaitUntil, because the pane writes positions in the background.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using OutlookHost;
using Xunit;
using static olTemplatePhrases.Tests.Steps;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The pane's lists beside the template tree: favorites, recent, search, shared template
    /// files, export and import, each kept so that a restart shows it; and the rules they rest on.
    /// </summary>
    public class PaneListsTests
    {
        [Fact]
        public void FavoritesAreAddedMovedOpenedAndRemovedAndARestartShowsThem()
        {
            // The first session marks favorites and reorders them; the second session is a restart
            // that checks the stored order came back.
            StartWith(Template("A", "Alpha"), Template("B", "Beta"), Template("C", "Gamma"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                TreeList favorites = TreeOf(pane.TabFavorites);
                // * on a template of the Templates tab makes it a favorite, shown first.
                Ui.Run(() =>
                {
                    // Each press puts its template on top, so pressing A, then B, then C leaves
                    // the order C,B,A.
                    foreach (string name in new[] { "A", "B", "C" })
                        Press(pane, pane.TabTemplates.Tree, name, Keys.Multiply);
                    Tab(pane, 1);
                });
                Assert.Equal("C,B,A", Ui.Run(() => Shape(favorites.Nodes)));

                // A dropped on the upper part of C's row goes above it.
                Ui.WaitUntil(() => favorites.ViewInfo.RowsInfo[favorites.Nodes[0]] != null);
                // A where of -1 aims two pixels below the top of C's row; Drag reads that row's
                // bounds, so the row must already have view info, which the wait above ensures.
                Drag(favorites, "A", "C", -1);
                Assert.Equal("A,C,B", Ui.Run(() => Shape(favorites.Nodes)));
                // The new order is written in the background, so the stored list is polled; if it
                // does not match within the default ten seconds, WaitUntil returns false and the
                // assert fails.
                Assert.True(Ui.WaitUntil(() => Shape(Load(TemplateStatus.Favorite, "")) == "A,C,B"));
                // C dropped onto its own row stays where it is.
                Drag(favorites, "C", "C", -1);
                // The drop onto its own row leaves A,C,B exactly as before.
                Assert.Equal("A,C,B", Ui.Run(() => Shape(favorites.Nodes)));

                // Go to original shows the template in the Templates tab.
                Ui.Run(() =>
                {
                    // Focus also refreshes the toolbar and menu for B, so the Go to original item
                    // matches that node when it is clicked.
                    Focus(pane, favorites, "B");
                    Click(pane, "contextItemGoToOriginal");
                });
                // Column 0 holds the shown name, the same value that Shape and Node read.
                Assert.Equal("B", Ui.Run(() => Convert.ToString(pane.TabTemplates.FocusedNode.GetValue(0))));
            }
            // This is a restart, so the favorites here come only from what the first session
            // stored.
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                TreeList favorites = TreeOf(pane.TabFavorites);
                Assert.Equal("A,C,B", Ui.Run(() => Shape(favorites.Nodes)));

                // * on a favorite in the Favorites tab takes it out.
                Ui.Run(() =>
                {
                    Tab(pane, 1);
                    Press(pane, favorites, "C", Keys.Multiply);
                });
                // The tree and the stored list must both lose C.
                Assert.Equal("A,B", Ui.Run(() => Shape(favorites.Nodes)));
                Assert.Equal("A,B", Ui.Run(() => Shape(Load(TemplateStatus.Favorite, ""))));
            }
        }

        [Fact]
        public void FavoritesInsideAFavoriteFolderAreMovedAboveAndBelow()
        {
            // A favorites folder of the add-in's own database, as an earlier version kept them.
            StartWith(Template("X", "x"), Template("Y", "y"), Template("Z", "z"));
            // This favorites list is saved on top of the Active list that StartWith stored, in the
            // same database file.
            Save(Ui.Run(() => new TemplateInfo(TemplateStatus.Favorite, Settings.TemplatesDatabase)),
                Folder("Team", Template("X", "x"), Template("Y", "y"), Template("Z", "z")));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                TreeList favorites = TreeOf(pane.TabFavorites);
                Ui.Run(() =>
                {
                    Tab(pane, 1);
                    // A collapsed folder's children have no rows, so the folder is expanded and
                    // Z's row is waited for before the drag.
                    Node(favorites, "Team").Expanded = true;
                });
                Assert.True(Ui.WaitUntil(() => favorites.ViewInfo.RowsInfo[Node(favorites, "Z")] != null));
                // Z is dropped above X inside the folder, giving Team(Z,X,Y).
                Drag(favorites, "Z", "X", -1);
                Assert.Equal("Team(Z,X,Y)", Ui.Run(() => Shape(favorites.Nodes)));
                // A where of 1 aims at the lower edge of Y's row, so Z moves below Y and the
                // original order X,Y,Z returns.
                Drag(favorites, "Z", "Y", 1);
                Assert.Equal("Team(X,Y,Z)", Ui.Run(() => Shape(favorites.Nodes)));
            }
            // The check runs after the session is disposed, so it reads what the background write
            // left on disk.
            Assert.True(Ui.WaitUntil(() => Shape(Load(TemplateStatus.Favorite, "")) == "Team(X,Y,Z)"));
        }

        [Fact]
        public void AFavoriteDroppedOntoAFavoriteFolderGoesIntoIt()
        {
            // A favorites folder of the add-in's own database, as an earlier version kept them.
            // W's old index (0) lies inside the folder's items, so it must not decide the place.
            StartWith(Template("X", "x"), Template("Y", "y"), Template("Z", "z"), Template("W", "w"));
            Save(Ui.Run(() => new TemplateInfo(TemplateStatus.Favorite, Settings.TemplatesDatabase)), Template("W", "w"), Folder("Team", Template("X", "x"), Template("Y", "y"), Template("Z", "z")));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                TreeList favorites = TreeOf(pane.TabFavorites);
                Tab(pane, 1);
                // A where of 0 aims at the middle of Team's row, so W goes into the folder as its
                // last child, not beside it.
                Drag(favorites, "W", "Team", 0);
                Assert.Equal("Team(X,Y,Z,W)", Ui.Run(() => Shape(favorites.Nodes)));
            }
            // W is stored inside Team, not at its old top-level place.
            Assert.True(Ui.WaitUntil(() => Shape(Load(TemplateStatus.Favorite, "")) == "Team(X,Y,Z,W)"));
        }

        [Fact]
        public void PastedTemplatesGoToTheTopOfRecentUntilTheOptionsClearIt()
        {
            // A gets shortcut index 2, which the third session triggers with Ctrl+Shift+1.
            StartWith(Template("A", "Alpha", shortCutIndex: 2), Template("B", "Beta"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                // Each Paste waits until the template's text is in the body, so the two pastes
                // reach Recent in order and B, the later one, is on top.
                Paste(pane, mail, "A");
                Paste(pane, mail, "B");
                Assert.Equal("B,A", Ui.Run(() => Shape(TreeOf(pane.TabRecent).Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                TreeList recent = TreeOf(pane.TabRecent);
                // A restart still shows B,A, so Recent is stored and not only kept in memory.
                Assert.Equal("B,A", Ui.Run(() => Shape(recent.Nodes)));

                // Options, Recent page: Clear the list, then OK.
                ClearHistoryInOptions<ucOptionsRecent>(pane, 3);
                // Clearing from the options empties the open pane's Recent tree at once.
                Assert.Equal("", Ui.Run(() => Shape(recent.Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                // The third session shows that the cleared list stayed cleared.
                Assert.Equal("", Ui.Run(() => Shape(TreeOf(pane.TabRecent).Nodes)));

                // A shortcut used while the empty Recent tab is shown puts its template there.
                Tab(pane, 2);
                // The key goes to the host, not to the pane, so it exercises the shortcut path
                // rather than a tree key.
                Ui.Run(() => session.Host.KeyDown(Keys.Control | Keys.Shift | Keys.D1));
                // The body is polled because the paste can finish after the key handler returns.
                Assert.True(Ui.WaitUntil(() => mail.Body.Text.Contains("Alpha")));
                Assert.Equal("A", Ui.Run(() => Shape(TreeOf(pane.TabRecent).Nodes)));
            }
        }

        [Fact]
        public void SearchFiltersTheTreeAfterTypingAndKeepsItsHistoryUntilTheOptionsClearIt()
        {
            StartWith(Folder("Letters", Template("Hello", "Hello there")), Template("Bye", "Goodbye"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // The search box is a private field of a private search panel, reached by both
                // designer names.
                ComboBoxEdit box = SearchBox(pane);
                Ui.Run(() =>
                {
                    // Focus comes first, so leaving the box later is a real loss of focus, which
                    // saves its text for the next session.
                    box.Focus();
                    box.Text = "bye";
                });
                // The filter applies some time after typing, so the tree is polled until only Bye
                // remains.
                Assert.True(Ui.WaitUntil(() => Shape(pane.TabTemplates.Nodes) == "Bye"));

                // Enter moves to the results.
                KeyDown(box, Keys.Enter);
                // Enter in the box moves the focus to the tree of results.
                Assert.True(Ui.Run(() => pane.TabTemplates.Tree.Focused));

                // No match is an empty tree; Esc clears the search and the whole tree is back.
                Ui.Run(() => box.Text = "nothing like it");
                Assert.True(Ui.WaitUntil(() => Shape(pane.TabTemplates.Nodes) == ""));
                // Esc is sent through the panel's ProcessCmdKey, since the panel takes the key
                // before the box does.
                Ui.Run(() => Escape(box));
                Assert.True(Ui.WaitUntil(() => Shape(pane.TabTemplates.Nodes) == "Letters(Hello),Bye"));
                Assert.Equal("", Ui.Run(() => box.Text));
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                ComboBoxEdit box = SearchBox(pane);
                // The history is expected to hold only "bye"; the later "nothing like it" is not
                // in it.
                Assert.Equal(new object[] { "bye" }, Ui.Run(() => HistoryOf(box)));
                // The text saved when the box last lost focus is back, and filters the tree.
                Assert.Equal("bye", Ui.Run(() => box.Text));
                Assert.True(Ui.WaitUntil(() => Shape(pane.TabTemplates.Nodes) == "Bye"));

                // Options, Search page: Clear the list, then OK; the drop-down opens empty.
                ClearHistoryInOptions<ucOptionsSearch>(pane, 2);
                // The drop-down is opened so the check covers the list the user would see.
                Ui.Run(() => box.ShowPopup());
                Assert.Empty(Ui.Run(() => HistoryOf(box)));
                Ui.Run(() => box.ClosePopup());
            }
            // A fresh session also shows an empty history, so the clear was stored.
            using (AddinSession session = AddinSession.Start())
                Assert.Empty(Ui.Run(() => HistoryOf(SearchBox(session.PaneOfNewMail()))));
        }

        [Fact]
        public void ASharedFileIsARootWhoseTemplatesPasteUntilDeleteDisconnectsIt()
        {
            StartWith(Template("Bye", "Goodbye"));
            // SharedFile writes the file in the home folder; the pane shows its root as "team",
            // the file name without extension.
            string team = SharedFile("team", Folder("Team", Template("Standup", "Standup at ten")), Template("Lunch", "Lunch?"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                // The file is connected only through the pane's menu, and the connection is kept
                // in the settings.
                Connect(pane, team);
                Assert.Equal("Bye,team(Team(Standup),Lunch)", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
                // A template of the shared file pastes like one of the add-in's own.
                Paste(pane, mail, "Lunch");
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Assert.Equal("Bye,team(Team(Standup),Lunch)", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));

                // Delete on the root asks, then disconnects the file.
                IAsyncResult deleted = Ui.Begin(() => Press(pane, pane.TabTemplates.Tree, "team", Keys.Delete));
                // Delete opens a confirmation, so the press was started with Begin; Yes is
                // answered before End waits for it.
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(deleted);
                Assert.Equal("Bye", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
            {
                Assert.Equal("Bye", Ui.Run(() => Shape(session.PaneOfNewMail().TabTemplates.Nodes)));
                // The disconnect is stored: after a restart the list of shared files is empty.
                Assert.Empty(Ui.Run(() => Settings.SharingList));
            }
        }

        [Fact]
        public void ABranchExportedAndImportedAgainGivesTheSameTree()
        {
            StartWith(Folder("Letters", Template("Hello", "Hello there"), Folder("Old", Template("Dear", "Dear Sir"))), Folder("Archive"), Template("Bye", "Goodbye"));
            string branch = InHome("branch.data"), all = InHome("all.data");
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                TreeList tree = pane.TabTemplates.Tree;
                Focus(pane, tree, "Old");
                // Only the focused folder Old, with its child Dear, goes into branch.data.
                Export(pane, "contextItemExport", branch);
                // The exported folder stays where it is when it is saved again.
                Ui.Run(() => Node(tree, "Old").Expanded = false);
                // The whole-tree export is taken before the import, so all.data has no copy in
                // Archive.
                Export(pane, "contextItemExportAll", all);

                // With Archive focused, the imported Old(Dear) lands inside Archive, and the
                // original stays in Letters.
                Focus(pane, tree, "Archive");
                IAsyncResult imported = Ui.Begin(() => Click(pane, "contextItemImport"));
                AnswerFileDialog(branch);
                Ui.End(imported);
                // The import ends with a message box, answered only after the import action has
                // returned.
                Ui.Answer<MessageBoxForm>(DialogResult.OK);
                // Expected shape after the import: Letters still holds its own Old(Dear), and
                // Archive gains a second Old(Dear).
                Assert.Equal("Letters(Hello,Old(Dear)),Archive(Old(Dear)),Bye", Ui.Run(() => Shape(tree.Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
                Assert.Equal("Letters(Hello,Old(Dear)),Archive(Old(Dear)),Bye", Ui.Run(() => Shape(session.PaneOfNewMail().TabTemplates.Nodes)));

            // The database exported whole holds the tree as it was.
            Assert.Equal("Letters(Hello,Old(Dear)),Archive,Bye", Ui.Run(() => Shape(Load(TemplateStatus.Export, all))));
        }

        [Fact]
        public void AFavoriteGoesWithItsDeletedTemplate()
        {
            StartWith(Template("A", "Alpha"), Template("B", "Beta"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // A becomes a favorite before it is deleted, so the Favorites check below has
                // something to lose.
                Press(pane, pane.TabTemplates.Tree, "A", Keys.Multiply);
                IAsyncResult deleted = Ui.Begin(() => Press(pane, pane.TabTemplates.Tree, "A", Keys.Delete));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(deleted);
                // Deleting the template removes its favorite from the open pane at once.
                Assert.Equal("", Ui.Run(() => Shape(TreeOf(pane.TabFavorites).Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // After a restart, only B is left in the tree, and Favorites is empty too.
                Assert.Equal("B", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
                Assert.Equal("", Ui.Run(() => Shape(TreeOf(pane.TabFavorites).Nodes)));
            }
        }

        [Fact]
        public void RecentKeepsOnlyAsManyEntriesAsTheOptionsSay()
        {
            StartWith(Template("A", "Alpha"), Template("B", "Beta"), Template("C", "Gamma"));
            // Set after StartWith because StartWith calls Clean, which deletes the settings key;
            // set before Start so the session reads it.
            Ui.Run(() => Settings.RememberLastRecentEntries = 2);
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                foreach (string name in new[] { "A", "B", "C" })
                    Paste(pane, mail, name);
                // With a limit of 2, pasting A, B and C drops the oldest, A, leaving C,B.
                Assert.Equal("C,B", Ui.Run(() => Shape(TreeOf(pane.TabRecent).Nodes)));
            }
            using (AddinSession session = AddinSession.Start())
                Assert.Equal("C,B", Ui.Run(() => Shape(TreeOf(session.PaneOfNewMail().TabRecent).Nodes)));
        }

        [Fact]
        public void AFilterMatchingOnlyAFolderChildShowsThatTemplateReadyToPaste()
        {
            StartWith(Folder("Letters", Template("Hello", "Hello there"), Template("Thanks", "Thank you")), Template("Bye", "Goodbye"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                // "thank" matches only Thanks, which sits inside Letters, and the filtered tree
                // shows it without its folder.
                Ui.Run(() => SearchBox(pane).Text = "thank");
                Assert.True(Ui.WaitUntil(() => Shape(pane.TabTemplates.Nodes) == "Thanks"));
                // Paste finds Thanks at any level through Node, and Enter on it must put "Thank
                // you" in the mail.
                Paste(pane, mail, "Thanks");
            }
        }

        [Fact]
        public void ASharedFileThatIsNoTemplatesDatabaseOrIsGoneGetsTheMessage()
        {
            StartWith(Template("Bye", "Goodbye"));
            string notes = InHome("notes.data"), team = SharedFile("team", Template("Lunch", "Lunch?"), Template("Tea", "Tea?"));
            // Plain text in a .data file is not a templates database, so it cannot be loaded as
            // one.
            File.WriteAllText(notes, "Not a database");
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // The click opens the file dialog and then an error box, both before it returns,
                // so it is started with Begin.
                IAsyncResult connected = Ui.Begin(() => Click(pane, "contextItemAddSharedTemplates1"));
                AnswerFileDialog(notes);
                // MessageText answers the box with OK; only after that can the click end.
                Assert.Contains("cannot load the shared templates from \"" + notes + "\"", MessageText());
                Ui.End(connected);
                // The failed connect leaves the tree as it was.
                Assert.Equal("Bye", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
                // team is connected only so that the deletion below leaves a stale entry in the
                // settings.
                Connect(pane, team);
            }
            // Deleting the file between sessions leaves a shared file entry that names a missing
            // file.
            File.Delete(team);
            using (AddinSession session = AddinSession.Start())
            {
                // The list names a file that is gone: the new mail's pane says so as it loads.
                IAsyncResult opened = Ui.Begin(() => session.Host.NewMail());
                // The message shows while the mail's pane loads, so the new mail is started with
                // Begin rather than through session.NewMail.
                Assert.Contains("cannot find the shared templates file \"" + team + "\"", MessageText());
                Ui.End(opened);
                // That pane did not come through NewMail, so its licence limit is lifted here
                // before its tree is read.
                Assert.Equal("Bye", Ui.Run(() => Shape(session.LiftLicenceLimit(session.PaneOf(session.Host.ComposeWindows.Last().Inspector)).TabTemplates.Nodes)));
            }
        }

        [Fact]
        public void AnImportIntoASharedFolderGoesIntoTheSharedFile()
        {
            StartWith(Template("Bye", "Goodbye"));
            string team = SharedFile("team", Folder("Team", Template("Standup", "Standup at ten")), Template("Lunch", "Lunch?"));
            // extra is never connected; it serves only as the file that is imported.
            string extra = SharedFile("extra", Folder("Extra", Template("Note", "A note")));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Connect(pane, team);
                // Focusing a folder inside the shared root makes the import target that file
                // rather than the add-in's own database.
                Focus(pane, pane.TabTemplates.Tree, "Team");
                IAsyncResult imported = Ui.Begin(() => Click(pane, "contextItemImport"));
                AnswerFileDialog(extra);
                Ui.End(imported);
                Ui.Answer<MessageBoxForm>(DialogResult.OK);
                // Extra is placed before Standup inside Team.
                Assert.Equal("Bye,team(Team(Extra(Note),Standup),Lunch)", Ui.Run(() => Shape(pane.TabTemplates.Nodes)));
            }
            // The shared file holds the import; the add-in's own Active list still holds only Bye.
            Assert.Equal("Team(Extra(Note),Standup),Lunch", Ui.Run(() => Shape(Load(TemplateStatus.Shared, team))));
            Assert.Equal("Bye", Ui.Run(() => Shape(Load(TemplateStatus.Active, ""))));
        }

        [Fact]
        public void FavoritesOfASharedFileAreKeptInThatFileInTheirOrder()
        {
            StartWith(Template("Bye", "Goodbye"));
            string team = SharedFile("team", Template("Lunch", "Lunch?"), Template("Tea", "Tea?"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Connect(pane, team);
                TreeList favorites = TreeOf(pane.TabFavorites);
                Ui.Run(() =>
                {
                    // Favorites of a shared template are grouped under the file's root, newest
                    // first, so Lua then Tea gives team(Tea,Lunch).
                    Press(pane, pane.TabTemplates.Tree, "Lunch", Keys.Multiply);
                    Press(pane, pane.TabTemplates.Tree, "Tea", Keys.Multiply);
                    Tab(pane, 1);
                });
                // Tea, marked last, is first under team.
                Assert.Equal("team(Tea,Lunch)", Ui.Run(() => Shape(favorites.Nodes)));

                // A cleared filter rebuilds the file's root; the pane's focus handler stays attached once.
                Ui.Run(() => SearchBox(pane).Text = "tea");
                // While filtered, the favorites tree shows Tea alone, without the team root.
                Assert.True(Ui.WaitUntil(() => Shape(favorites.Nodes) == "Tea"));
                Ui.Run(() => Escape(SearchBox(pane)));
                Assert.True(Ui.WaitUntil(() => Shape(favorites.Nodes) == "team(Tea,Lunch)"));
                // The private field that backs the tree's FocusedNodeChanged event is read by
                // reflection, so its handlers can be counted.
                Delegate handlers = Ui.Run(() => (Delegate)typeof(TreeList).GetField("FocusedNodeChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(favorites));
                // Exactly one handler with that name means that rebuilding the root after the
                // filter was cleared did not attach it a second time.
                Assert.Single(handlers.GetInvocationList(), handler => handler.Method.Name == "CommonTree_FocusedNodeChanged");

                // Tea dropped on the lower part of Lunch's row goes below it.
                Assert.True(Ui.WaitUntil(() => favorites.ViewInfo.RowsInfo[Node(favorites, "Lunch")] != null));
                // A where of 1 aims near the bottom of Lunch's row, so Tea goes below it.
                Drag(favorites, "Tea", "Lunch", 1);
                Assert.Equal("team(Lunch,Tea)", Ui.Run(() => Shape(favorites.Nodes)));
            }
            // The shared file holds them in that order, the add-in's own database none.
            Assert.True(Ui.WaitUntil(() => Shape(Load(TemplateStatus.Favorite | TemplateStatus.Shared, team)) == "Lunch,Tea"));
            // No favorite of the shared file leaks into the add-in's own favorites list.
            Assert.Equal("", Ui.Run(() => Shape(Load(TemplateStatus.Favorite, ""))));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // After a restart, the order comes back from the shared file.
                Assert.Equal("team(Lunch,Tea)", Ui.Run(() => Shape(TreeOf(pane.TabFavorites).Nodes)));

                // A deleted template of the shared file leaves its favorites too.
                Tab(pane, 0);
                // The delete confirmation is answered Yes, as in the other delete tests.
                IAsyncResult deleted = Ui.Begin(() => Press(pane, pane.TabTemplates.Tree, "Lunch", Keys.Delete));
                Ui.Answer<MessageBoxForm>(DialogResult.Yes);
                Ui.End(deleted);
                // Deleting Lunch from the shared file also removes its favorite from the pane.
                Assert.Equal("team(Tea)", Ui.Run(() => Shape(TreeOf(pane.TabFavorites).Nodes)));
            }
            // The shared file's stored favorites lose Lunch as well, which is polled because of
            // the background write.
            Assert.True(Ui.WaitUntil(() => Shape(Load(TemplateStatus.Favorite | TemplateStatus.Shared, team)) == "Tea"));
        }

        // ---- helpers ----

        /// <summary>A templates file of these items in the test's home folder, as another user would share it.</summary>
        private static string SharedFile(string name, params BaseTemplateItem[] items)
        {
            // InHome removes any file left from an earlier run, so Save writes these items into a
            // new database.
            string path = InHome(name + ".data");
            // Shared status with an explicit path makes Save write into that file rather than the
            // add-in's database.
            Save(new TemplateInfo(TemplateStatus.Shared, path), items);
            return path;
        }

        /// <summary>A path in the test's home folder, with no file there yet.</summary>
        private static string InHome(string name)
        {
            // Path.Combine throws ArgumentNullException when HOME is unset, so these tests need
            // that variable.
            string path = Path.Combine(Environment.GetEnvironmentVariable("HOME"), name);
            // File.Delete does nothing when the file is missing, so a first run passes here.
            File.Delete(path);
            return path;
        }

        private static ComboBoxEdit SearchBox(ucMainFormNew pane)
        {
            // Runs on the UI thread because it reads the pane's fields; callers that are already
            // there run it in place.
            return Ui.Run(() => Field<ComboBoxEdit>(Field<ucSearchPanel>(pane, "panelSearch"), "textBoxSearch"));
        }

        private static object[] HistoryOf(ComboBoxEdit box)
        {
            // Copies the drop-down items into an array so xUnit compares them by value.
            return Enumerable.Range(0, box.Properties.Items.Count).Select(i => box.Properties.Items[i]).ToArray();
        }

        /// <summary>Esc in the search panel, which takes it before the box.</summary>
        private static void Escape(ComboBoxEdit box)
        {
            // An empty message is enough here, since only the key argument is passed along with
            // it.
            Message message = new Message();
            // The method is ucSearchPanel's, invoked on the box's parent, so the box must sit
            // directly in that panel.
            typeof(ucSearchPanel).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box.Parent, new object[] { message, Keys.Escape });
        }

        /// <summary>Pastes the template with Enter in the Templates tab; waits for its text in the mail.</summary>
        private static void Paste(ucMainFormNew pane, ComposeWindow mail, string name)
        {
            // The text is read from the focused node's TemplateItem after Enter, on the same UI
            // call, so the wait below looks for exactly that template.
            string text = Ui.Run(() =>
            {
                Tab(pane, 0);
                Press(pane, pane.TabTemplates.Tree, name, Keys.Enter);
                return ((TemplateItem)pane.TabTemplates.FocusedNode.Tag).Text;
            });
            // Waiting runs the UI thread's messages, so a paste that completes asynchronously can
            // finish; it fails after ten seconds.
            Assert.True(Ui.WaitUntil(() => mail.Body.Text.Contains(text)));
        }

        /// <summary>Connects a shared templates file through the pane's menu and the open dialog.</summary>
        private static void Connect(ucMainFormNew pane, string path)
        {
            // The focus and the click run in one started action, because the click opens the file
            // dialog and does not return until that dialog closes.
            IAsyncResult connected = Ui.Begin(() =>
            {
                Focus(pane, pane.TabTemplates.Tree, "Bye");
                Click(pane, "contextItemAddSharedTemplates1");
            });
            // AnswerFileDialog runs on the test thread while the click is still waiting.
            AnswerFileDialog(path);
            Ui.End(connected);
        }

        /// <summary>Exports through the menu item and the save dialog; waits for the done message.</summary>
        private static void Export(ucMainFormNew pane, string menuItem, string path)
        {
            // Export runs in three steps: start the click, answer the save dialog, wait for the
            // click to end, then close the done message.
            IAsyncResult exported = Ui.Begin(() => Click(pane, menuItem));
            AnswerFileDialog(path);
            Ui.End(exported);
            Ui.Answer<MessageBoxForm>(DialogResult.OK);
        }

        /// <summary>
        /// Waits for the open or save dialog, types the path into its file name box and presses its
        /// Open or Save button, as the user would.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            // The dialog is found by its type name only, the first visible form of that name.
            Form dialog = Ui.WaitFor<Form>(f => f.GetType().Name == "DialogForm");
            Ui.Run(() =>
            {
                // The file name box is the first control whose type is exactly ComboBox and whose
                // style is DropDown; subclasses are skipped.
                AllControls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                // The first button captioned Open or Save accepts the dialog; there is no match
                // for any other caption.
                AllControls(dialog).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
        }

        /// <summary>Options from the pane's menu, its page of type TPage (the tab at pageIndex): Clear the list, then OK.</summary>
        private static void ClearHistoryInOptions<TPage>(ucMainFormNew pane, int pageIndex) where TPage : Control
        {
            // The options form is modal, so the click is started with Begin and waited for after
            // the form is answered.
            IAsyncResult shown = Ui.Begin(() => Click(pane, "contextItemOptions"));
            Ui.Answer<FormOptions>(DialogResult.OK, options =>
            {
                // The first tab control of the form is switched to the page, so that the page's
                // controls are in place.
                Find<ObroVik.AddIns.AdxControls.TabControl>(options, null).ActiveTabIndex = pageIndex;
                // The first control of type TPage holds the clear button.
                Find<Button>(Find<TPage>(options, null), "btnClearHistory").PerformClick();
                // After OK is clicked, Answer also sets the result to OK, which closes the form if
                // the click has not done so already.
                Find<Button>(options, "buttonOK").PerformClick();
            });
            // The menu click returns only after the options form has closed.
            Ui.End(shown);
        }
    }
}
