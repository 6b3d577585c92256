/*
 * These xUnit tests each start the add-in in a host session from a known state and check what it
 * does at start and at quit. AddinSession.Clean comes before each first start, and settings are
 * written before the session starts, so that the start reads them. Calls that touch add-in or pane
 * state go through Ui.Run, which hands back the value of its lambda. Disposing a session ends the
 * host, so a later Start is a fresh start of the add-in over whatever it stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Common.OL;
using ObroVik.MSO;
using Xunit;
using static olTemplatePhrases.Tests.Steps;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The add-in's start in the host: AddinModule -> AddinManager -> AddinInitialize ->
    /// AddinStartupComplete -> initForms -> the pane; and the rules of that path.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void TheHostStartsTheAddinWithItsLimitedPaneOnTheExplorer()
        {
            // Cleaning first makes this a first start with no database, which is why exactly one
            // start message is expected below.
            AddinSession.Clean();
            // The main window shows the pane when the user asked for it while reading.
            Ui.Run(() => Settings.ShowWhenReading = true);
            using (AddinSession session = AddinSession.Start())
            {
                // First start: the built-in database is written after the warning about the missing one.
                Assert.Single(session.StartMessages);
                Assert.True(Ui.Run(() => SQLiteAccessor.tablesExist()));

                ucMainFormNew pane = session.PaneOf(session.Host.Explorer);
                Assert.NotNull(pane);
                // A freshly written database holds no templates, so the tree has no top nodes.
                Assert.Equal(0, Ui.Run(() => pane.TabTemplates.Nodes.Count));
                // The licence stand-in refuses: the pane is limited and disabled.
                Assert.Equal(16, Ui.Run(() => pane.IsReadFile));
                // The pane and the manager are each expected to report the same value, written
                // once in decimal and once in hex.
                Assert.Equal(0x10, session.Manager.LicenseState);
                Assert.False(Ui.Run(() => session.Manager.TaskPaneItem.Enabled));

                // A compose window gets a pane of its own.
                OutlookHost.ComposeWindow mail = session.NewMail(false);
                Assert.NotNull(session.PaneOf(mail.Inspector));
                // NotSame proves the compose window gets a new pane instance and does not share
                // the explorer's.
                Assert.NotSame(pane, session.PaneOf(mail.Inspector));
            }
        }

        [Fact]
        public void OldXmlFilesAreImportedOnceIntoTheRecreatedDatabase()
        {
            AddinSession.Clean();
            // An empty first session writes the database and settings, so TemplatesDatabase can be
            // read next.
            using (AddinSession.Start()) { }
            string database = Ui.Run(() => Settings.TemplatesDatabase);
            // This template goes into the database before the import, and the assertions below
            // find only the XML content, so it does not survive the recreation.
            Save(new TemplateInfo(TemplateStatus.Active, database), new TemplateItem { Name = "Kept?" });
            const string hello = "<template name=\"Hello\" hint=\"5b0e7a53-0f43-4c55-9d2a-3f1e2b6c8d11\">Hello there</template>";
            // The same template appears in both files: nested in an open folder in the templates
            // file and at top level in the favorites file.
            File.WriteAllText(Consts.TemplatesFileName, "<templates><folder name=\"Letters\" expanded=\"True\">" + hello + "</folder></templates>");
            File.WriteAllText(Consts.FavoritesFileName, "<templates>" + hello + "</templates>");

            using (AddinSession session = AddinSession.Start())
            {
                // Unlike a first start, this start raises no warning.
                Assert.Empty(session.StartMessages);
                ucMainFormNew pane = session.PaneOfNewMail();
                // The pane's two trees and the two stored lists must both read
                // "Letters(Hello),Hello", with children in parentheses.
                Assert.Equal("Letters(Hello),Hello", Ui.Run(() => Shape(pane.TabTemplates.Nodes) + "," + Shape(TreeOf(pane.TabFavorites).Nodes)));
                Assert.Equal("Letters(Hello),Hello", Ui.Run(() => Shape(Load(TemplateStatus.Active, database)) + "," + Shape(Load(TemplateStatus.Favorite, database))));
                // Select(File.Exists) gives four flags: both XML files are gone and both backups
                // exist, so a later start has nothing left to import.
                Assert.Equal(new[] { false, false, true, true }, new[] { Consts.TemplatesFileName, Consts.FavoritesFileName, Consts.TemplatesFileNameBak, Consts.FavoritesFileNameBak }.Select(File.Exists));

                // With nothing focused, Insert puts the new template first.
                Ui.Run(() => pane.TabTemplates.FocusedNode = null);
                // Begin starts the key press without waiting for it, since the press opens a modal
                // dialog. Answer fills in that dialog and closes it, and End then waits for the
                // press to finish.
                IAsyncResult pressed = Ui.Begin(() => KeyDown(pane.TabTemplates.Tree, Keys.Insert));
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.OK, form => Field<Control>(form, "textBoxName").Text = "New");
                Ui.End(pressed);
                // Pending work is settled before the session ends, because the next start reads
                // the database.
                Settle();
            }
            // "New" is first and Letters holds Hello only once, so the insertion was stored and
            // the XML was not imported a second time.
            using (AddinSession session = AddinSession.Start())
                Assert.Equal("New,Letters(Hello)", Ui.Run(() => Shape(session.PaneOfNewMail(false).TabTemplates.Nodes)));
        }

        [Fact]
        public void AnUnsupportedHostVersionGetsTheWarningAndNoPane()
        {
            AddinSession.Clean();
            using (AddinSession session = AddinSession.Start("0.0.0.0"))
            {
                Assert.Equal(OutlookVersion.UNSUPPORTED, adxOutlookUtils.Application.appVersion);
                // Either the version text or the product name in a message satisfies the check.
                Assert.Contains(session.StartMessages, m => m.Contains("0.0") || m.Contains(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductName));
                // WaitUntil must give false here, meaning no pane form was created within the wait
                // of 1500.
                Assert.False(Ui.WaitUntil(() => session.Manager.TaskPaneItem.FormInstanceCount > 0, 1500));
            }
        }

        [Fact]
        public void OnVersion14AndLaterQuitRunsTheShutdownSteps()
        {
            AddinSession.Clean();
            // The log is switched on before the start so that the shutdown steps can write to it.
            Ui.Run(() => Settings.SaveAdxLog = true);
            // No using here: the shutdown behaviour must be set before the session is disposed by
            // hand.
            AddinSession session = AddinSession.Start();
            string log = Consts.TemplatesPath + ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductNameShort + ".log";
            Ui.Run(() =>
            {
                session.Host.Module.OutlookShutdownBehavior = OutlookShutdownBehavior.PerformAdditinalClosingSteps;
                // Deleting the old log leaves only lines written during this shutdown for the
                // assertion.
                File.Delete(log);
            });
            session.Dispose();

            // The host raised only Quit; the add-in ran its own shutdown and finalize steps.
            Assert.Contains("AddinModule_AddinFinalize", File.ReadAllText(log));
        }
    }
}
