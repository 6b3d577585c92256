/*
 * Drives the Options dialog, the Manage Templates window, the trial, about and details dialogs,
 * the support mail and the log file through a live AddinSession, and checks what each commits,
 * keeps or opens. Modal dialogs are opened with Ui.Begin, so the test thread can wait for the form
 * with Ui.WaitFor, set its controls by name with Find, and click a button. Ui.End then waits for
 * the modal call to return before the effects are asserted. Keys are routed by RoutedKeyDown the
 * way the message loop hands them on, so a form's command keys and key preview take part. The
 * Links helper puts an xdg-open script first on the PATH, so opened links are written to a file
 * instead of a browser.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Templates;
using Xunit;
using static olTemplatePhrases.Tests.Steps;
using Strings = ObroVik.AddIns.olTemplatePhrases.Localization.strings;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The Options dialog and its pages, the Manage Templates window, the licence and help dialogs,
    /// the details window and the log; and the rules they rest on. The host takes the links the
    /// add-in opens: web links go to an opener of the test's own that records them (Links).
    /// </summary>
    public class OptionsAndDialogsTests
    {
        /// <summary>Each test starts clean (AddinSession.Clean), with no link recorded.</summary>
        public OptionsAndDialogsTests()
        {
            // The static constructor of Links runs before this first use, so the opener is on the
            // PATH before any session starts.
            Links.Clear();
            AddinSession.Clean();
        }

        [Fact]
        public void OptionsFromThePaneAreCommittedAndAppliedOnOk()
        {
            string other = Consts.TemplatesPath + "other.data";
            Ui.Run(() =>
            {
                // The setting points at the other database only while that database is saved, then
                // goes back, so the session still starts on the main one.
                string main = Settings.TemplatesDatabase;
                Settings.TemplatesDatabase = other;
                Save(new TemplateInfo(TemplateStatus.Active, other), new TemplateItem { Name = "Elsewhere" });
                Settings.TemplatesDatabase = main;
            });
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // With ShowWhenReading still off, the main window has no pane; the assertions
                // after OK show it gets one.
                Assert.Null(session.PaneOf(session.Host.Explorer));
                IAsyncResult shown = Ui.Begin(() => Click(pane, "contextItemOptions"));
                FormOptions options = Ui.WaitFor<FormOptions>();
                Ui.Run(() =>
                {
                    Find<CheckBox>(options, "checkShowWhenReading").Checked = true;
                    Find<RadioButton>(options, "radioButtonRight").Checked = true;
                    // Find<Control> is enough for a text field whose exact type the test does not
                    // depend on.
                    Find<Control>(options, "textBoxTemplatesPath").Text = other;
                    Find<Button>(options, "buttonOK").PerformClick();
                });
                Ui.End(shown);

                // The pane reloaded from the chosen database, the main window got its pane, and a
                // new mail's pane docks on the right.
                Assert.Equal(new[] { "Elsewhere" }, Ui.Run(() => pane.TabTemplates.Nodes.Select(n => Convert.ToString(n.GetValue(0))).ToArray()));
                Assert.Equal(other, Ui.Run(() => Settings.TemplatesDatabase));
                Assert.NotNull(session.PaneOf(session.Host.Explorer));
                Assert.Equal(DockStyle.Right, Ui.Run(() => session.NewMail().RegionPanel.Dock));
            }
        }

        [Fact]
        public void AnOptionCommittedFromTheRibbonIsReadBackAfterARestart()
        {
            // The first session sets the option and is disposed, so the second session can only
            // see the value through what was stored.
            using (AddinSession session = AddinSession.Start())
                SetOption(session, "checkDontShowDelete", true);
            using (AddinSession session = AddinSession.Start())
            {
                IAsyncResult shown = ClickRibbon(session, "Options");
                FormOptions options = Ui.WaitFor<FormOptions>();
                Assert.True(Ui.Run(() => Find<CheckBox>(options, "checkDontShowDelete").Checked));
                Ui.Run(() => Find<Button>(options, "buttonCancel").PerformClick());
                Ui.End(shown);
            }
        }

        [Fact]
        public void CancelLeavesTheSettingsAsTheyWere()
        {
            using (AddinSession session = AddinSession.Start())
            {
                string database = Ui.Run(() => Settings.TemplatesDatabase);
                IAsyncResult shown = ClickRibbon(session, "Options");
                FormOptions options = Ui.WaitFor<FormOptions>();
                Ui.Run(() =>
                {
                    Find<CheckBox>(options, "checkShowWhenReading").Checked = true;
                    Find<CheckBox>(options, "checkDontShowAttach").Checked = true;
                    Find<CheckBox>(options, "checkSaveAdxLog").Checked = true;
                    // A path that does not exist is typed too, showing that Cancel discards the
                    // path without checking it.
                    Find<Control>(options, "textBoxTemplatesPath").Text = "/nowhere/templates.data";
                    Find<Button>(options, "buttonCancel").PerformClick();
                });
                Ui.End(shown);
                // Expected false for all three check boxes: that is their state after
                // AddinSession.Clean, and Cancel must leave them so.
                Assert.Equal(new object[] { false, false, false, database },
                    Ui.Run(() => new object[] { Settings.ShowWhenReading, Settings.DontShowAttach, Settings.SaveAdxLog, Settings.TemplatesDatabase }));
            }
        }

        [Fact]
        public void ADatabasePathThatCannotBeUsedKeepsTheDialogOpen()
        {
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                string database = Ui.Run(() => Settings.TemplatesDatabase);
                // Ctrl+O in the pane's tree.
                IAsyncResult shown = Ui.Begin(() => RoutedKeyDown(pane.TabTemplates.Tree, Keys.O | Keys.Control));
                FormOptions options = Ui.WaitFor<FormOptions>();
                // OK is clicked through Begin, because the refusal shows a modal message box that
                // would block a Ui.Run until it is answered.
                Ui.Begin(() =>
                {
                    Find<Control>(options, "textBoxTemplatesPath").Text = Consts.TemplatesPath + "missing.data";
                    Find<Button>(options, "buttonOK").PerformClick();
                });
                Assert.Contains(ObroVik.AddIns.olTemplatePhrases.Localization.messages.msgPathNotExist, MessageText());
                // The condition is never true, so this waits out its full 300 ms, giving the
                // dialog time to close if it were going to.
                Ui.WaitUntil(() => false, 300);
                Assert.True(Ui.Run(() => options.Visible && Find<Control>(options, "textBoxTemplatesPath").Visible));

                Ui.Run(() => Find<Button>(options, "buttonCancel").PerformClick());
                Ui.End(shown);
                Assert.Equal(database, Ui.Run(() => Settings.TemplatesDatabase));
            }
        }

        [Fact]
        public void ManageIsRefusedWithTheTrialFormThatRefusesActivation()
        {
            using (AddinSession session = AddinSession.Start())
            {
                IAsyncResult shown = ClickRibbon(session, "Manage Templates");
                // Before activation, Manage Templates shows the trial form instead of the window.
                trialForm trial = Ui.WaitFor<trialForm>();
                Assert.Contains(ObroVik.AddIns.Templates.Localization.ui.textTrialExpired, Ui.Run(() => TextOf(trial)));
                // Find with a null name takes a LinkLabel of the trial form, and ClickLink fires
                // its first link as a click would.
                Ui.Run(() => ClickLink(Find<LinkLabel>(trial, null)));
                Assert.Equal(new[] { Strings.ProductBuyPage }, Links.Opened(1));

                Ui.Begin(() =>
                {
                    // An activation code the add-in rejects; the failure message is expected, and
                    // the form stays open for Cancel.
                    Find<Control>(trial, "textBoxCode").Text = "1234-5678";
                    Find<Button>(trial, "buttonActivate").PerformClick();
                });
                Assert.Contains(ObroVik.AddIns.Templates.Localization.ui.msgActivationFailed, MessageText());
                Ui.Answer<trialForm>(DialogResult.Cancel);
                Ui.End(shown);
                // After Cancel on the trial form, no Manage window was ever opened.
                Assert.False(Ui.Run(() => Application.OpenForms.OfType<FormManageTemplates>().Any()));
            }
        }

        [Fact]
        public void TheManageWindowHostsTheStandalonePaneWithItsKeys()
        {
            using (AddinSession session = AddinSession.Start())
            {
                // The window as the Manage button opens it once the licence check has passed.
                DialogResult result = DialogResult.None;
                // The window is built directly here, skipping the ribbon button's licence check.
                IAsyncResult shown = Ui.Begin(() =>
                {
                    using (FormManageTemplates manage = new FormManageTemplates())
                        result = manage.ShowDialogEx();
                });
                FormManageTemplates form = Ui.WaitFor<FormManageTemplates>();
                Assert.True(Ui.Run(() => form.userControl.IsStandalone && form.userControl.Parent != null));
                Ui.Run(() => form.userControl.IsReadFile = 0);

                // Insert opens the add-template dialog modally, so it runs through Begin and is
                // answered with Cancel.
                Ui.Begin(() => RoutedKeyDown(form.userControl.TabTemplates.Tree, Keys.Insert));
                Ui.Answer<FormAddTemplateRibbon>(DialogResult.Cancel);
                Ui.Run(() => RoutedKeyDown(form.userControl.TabTemplates.Tree, Keys.F1));
                // F1 opens the help link with the host's major version added as a query:
                // "?hostversion=16".
                Assert.Equal(new[] { Strings.ProductHelpLink + "?hostversion=16" }, Links.Opened(1));
                // Escape closes the Manage window, and ShowDialogEx returns Cancel, as asserted
                // below.
                Ui.Run(() => RoutedKeyDown(form.userControl.TabTemplates.Tree, Keys.Escape));
                Ui.End(shown);
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void ThePaneMenuOpensTheLogoHelpAndSupportLinksAndAbout()
        {
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Click(pane, "contextItem1");
                // Opened returns every line of the log, so this first wait makes sure the logo
                // link is written before the help link. The next call then expects both lines in
                // order.
                Links.Opened(1);
                Click(pane, "contextItemHelp");
                Assert.Equal(new[] { Strings.ProductLogoLink, Strings.ProductHelpLink }, Links.Opened(2));

                // About shows the version and, while not activated, the activation; its Support
                // button opens the support mail.
                IAsyncResult shown = Ui.Begin(() => Click(pane, "contextItemAbout"));
                aboutForm about = Ui.WaitFor<aboutForm>();
                Assert.Contains(Consts.ProductVersion.ToString(), Ui.Run(() => TextOf(about)));
                Assert.NotNull(Ui.Run(() => Find<Button>(about, "buttonActivate")));
                Ui.Run(() => Find<Button>(about, "buttonSupport").PerformClick());
                Ui.End(shown);

                // The Support button opened a compose window, the last in the host's list,
                // addressed to the support address.
                Assert.Equal(Strings.SupportMailAddress, Ui.Run(() => session.Host.ComposeWindows.Last().Mail.To));
                // The pane's own Activate button is visible while the add-in is not activated.
                Assert.True(Ui.Run(() => Field<Control>(pane, "buttonActivate").Visible));
            }
        }

        [Fact]
        public void TheSupportItemOpensAMailToSupportWithTheProductHostAndLocale()
        {
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Click(pane, "contextItemSupport");

                OutlookHost.ComposeWindow mail = Ui.Run(() => session.Host.ComposeWindows.Last());
                Assert.Equal(Strings.SupportMailAddress, Ui.Run(() => mail.To.Text));
                string product = Strings.ProductName + " version " + Consts.ProductVersion + ObroVik.AddIns.Templates.Localization.ui.textTrialSuffix;
                Assert.Equal(product + "/16.0.0.0", Ui.Run(() => mail.Subject.Text));
                string[] body = Ui.Run(() => mail.Mail.Body).Split('\n');
                Assert.Equal(Strings.ProductName + " (" + Consts.ProductVersion + ObroVik.AddIns.Templates.Localization.ui.textTrialSuffix + ")", body[0]);
                Assert.StartsWith(session.Host.Application.Name + " 2016", body[1]);
                Assert.Contains("(16.0.0.0)", body[1]);
                Assert.EndsWith("Locale - " + System.Globalization.CultureInfo.CurrentUICulture.EnglishName, body[1]);
                Assert.Equal(Environment.OSVersion.VersionString + ", User locale - " + System.Globalization.CultureInfo.CurrentCulture.EnglishName, body[2]);
            }
        }

        [Fact]
        public void CtrlAltShiftIShowsTheDetailsOfTheFocusedTemplate()
        {
            // The item is kept so its generated ID can locate the node and be checked among the
            // details.
            TemplateItem item = Template("Greeting", "Hello");
            StartWith(item);
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                Ui.Run(() => pane.TabTemplates.FocusedNode = pane.TabTemplates.FindNodeByID(item.ID));
                IAsyncResult shown = Ui.Begin(() => RoutedKeyDown(pane.TabTemplates.Tree, Keys.I | Keys.Control | Keys.Alt | Keys.Shift));
                FormDetails details = Ui.WaitFor<FormDetails>();
                // Each list entry is turned into a string, so lines such as "Name: Greeting" can
                // be matched exactly.
                string[] lines = Ui.Run(() => Find<ListBox>(details, "listBoxDetails").Items.Cast<object>().Select(Convert.ToString).ToArray());
                Ui.Answer<FormDetails>(DialogResult.OK);
                Ui.End(shown);
                Assert.Contains("Name: Greeting", lines);
                Assert.Contains("ID: " + item.ID, lines);
                Assert.Contains("Used count: 0", lines);
            }
        }

        [Fact]
        public void TheLogIsWrittenUnderTheTemplatesFolderOnlyWhileItIsOn()
        {
            // The log sits in the templates folder, named after the product's short name with
            // ".log".
            string log = Consts.TemplatesPath + Strings.ProductNameShort + ".log";
            using (AddinSession session = AddinSession.Start())
                SetOption(session, "checkSaveAdxLog", true);
            // The finalize entry is in the log once the first session is disposed, because logging
            // was on when it closed.
            Assert.Contains("AddinModule_AddinFinalize", Ui.Run(() => File.ReadAllText(log)));

            using (AddinSession session = AddinSession.Start())
            {
                SetOption(session, "checkSaveAdxLog", false);
                // With logging off, the old log is deleted and a mail is opened; no new log file
                // may appear, even after the session is disposed.
                Ui.Run(() => File.Delete(log));
                session.NewMail();
            }
            Assert.False(Ui.Run(() => File.Exists(log)));
        }

        // ---- helpers ----

        /// <summary>Options from the ribbon: the check box set as given, then OK.</summary>
        private static void SetOption(AddinSession session, string checkBox, bool on)
        {
            IAsyncResult shown = ClickRibbon(session, "Options");
            FormOptions options = Ui.WaitFor<FormOptions>();
            Ui.Run(() =>
            {
                Find<CheckBox>(options, checkBox).Checked = on;
                Find<Button>(options, "buttonOK").PerformClick();
            });
            Ui.End(shown);
        }

        private static IAsyncResult ClickRibbon(AddinSession session, string caption)
        {
            // First throws if no ribbon item has this caption, so a changed caption fails the test
            // at once.
            return Ui.Begin(() => session.Host.MainWindow.AddinStrip.Items.Cast<ToolStripItem>().First(i => i.Text == caption).PerformClick());
        }

        private static void ClickLink(LinkLabel link)
        {
            // OnLinkClicked is protected, so it is invoked through reflection with the label's
            // first link, as a real click would raise it.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>
        /// A key pressed in a control as the message loop hands it on (KeyDown raises only the key-down):
        /// first the command keys of the control and its forms, then the key-down of the form (key
        /// preview) and the control.
        /// </summary>
        private static void RoutedKeyDown(Control control, Keys keyData)
        {
            // 0x0100 is WM_KEYDOWN. Its wParam carries the key code alone, while the modifiers
            // travel in keyData to ProcessCmdKey.
            Message message = Message.Create(control.Handle, 0x0100, (IntPtr)(int)(keyData & Keys.KeyCode), IntPtr.Zero);
            MethodInfo processCmdKey = typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            // True means a command-key handler in the control or its forms consumed the key, so no
            // key-down event follows, as in the message loop.
            if ((bool)processCmdKey.Invoke(control, new object[] { message, keyData }))
                return;
            KeyEventArgs args = new KeyEventArgs(keyData);
            Form form = control.FindForm();
            // A form with KeyPreview sees the key before the control, and can stop it by setting
            // Handled.
            if (form != null && form.KeyPreview)
                Raise(form, "OnKeyDown", args);
            if (!args.Handled)
                Raise(control, "OnKeyDown", args);
        }

        /// <summary>
        /// Records the web links the host hands on to the system's opener: an xdg-open of the
        /// test's own, first on the PATH, writes each link to a file and opens none.
        /// </summary>
        private static class Links
        {
            /// <summary>
            /// One fixed log path under the temp folder serves every test in the process; Clear
            /// empties it for each test.
            /// </summary>
            private static readonly string log = Path.Combine(Path.GetTempPath(), "olTemplatePhrases-opener", "opened.txt");

            static Links()
            {
                string folder = Path.GetDirectoryName(log), opener = Path.Combine(folder, "xdg-open");
                Directory.CreateDirectory(folder);
                // The script appends its first argument as one line per opened link; the log path
                // is single-quoted in the script.
                File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
                // The script must be executable, or the host cannot start it as xdg-open.
                Process.Start("chmod", "+x " + opener).WaitForExit();
                // The folder is put in front of the existing PATH, so this xdg-open is found
                // before the system's.
                Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            }

            public static void Clear()
            {
                // Deleting a log that does not exist is not an error, since the folder was created
                // in the static constructor.
                File.Delete(log);
            }

            /// <summary>The links handed on so far, once there are as many as expected.</summary>
            public static string[] Opened(int expected)
            {
                // The wait ends once the log holds at least the expected number of links, so
                // earlier links from the same test count too.
                Ui.WaitUntil(() => File.Exists(log) && File.ReadAllLines(log).Length >= expected);
                // The file is checked again, because the wait can end without any link having been
                // written.
                return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            }
        }
    }
}
