/*
 * Checks each way a template reaches the mail being written: the pane's Paste button and tree
 * gestures, the mail macros, Ctrl+Shift+digit shortcuts, default templates for new mails, replies
 * and forwards, Ctrl+C copy, and the inline reply in the main window. Each test seeds the template
 * database with StartWith, starts an AddinSession over the simulated host, and makes UI changes
 * through Ui.Run. It then reads the body through Insert.BodyAfter, which takes a snapshot, runs
 * the action, and waits for the body to differ. Insert.Paste starts the click with Ui.Begin, so
 * dialogs raised during a paste can be answered from the test thread before Ui.End. The expected
 * bodies end with the signature "\n\n-- \nAlex Morgan" that a new mail holds before anything is
 * inserted.
 */
using System;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using static olTemplatePhrases.Tests.Steps;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// Inserting a template into the mail being written, each way the user does it: the pane's paste,
    /// the mail macros, a keyboard shortcut, the default templates, copy, the inline reply.
    /// </summary>
    public class InsertTemplateTests
    {
        [Fact]
        public void PasteFillsTheTemplateInAtTheCursorAndTheUserKeepsTheClipboard()
        {
            // With To "Anna Berg" and Subject "Plans", "Dear ~%TO,\nabout ~%SUBJECT:~%CURSOR
            // thanks" becomes "Dear Anna Berg,\nabout Plans: thanks", and ~%CURSOR leaves no text
            // behind.
            StartWith(Template("Hello", "Dear ~%TO,\nabout ~%SUBJECT:~%CURSOR thanks"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                Ui.Run(() =>
                {
                    mail.To.Text = "Anna Berg";
                    mail.Subject.Text = "Plans";
                    // The clipboard holds the user's own text before the paste, so the second
                    // assertion can show the paste left it in place.
                    Clipboard.SetText("[mine]");
                });

                // The filled text lands ahead of the signature the new mail started with.
                Assert.Equal("Dear Anna Berg,\nabout Plans: thanks\n\n-- \nAlex Morgan", Insert.BodyAfter(mail, () => Insert.Paste(session.PaneOf(mail.Inspector), "Hello")));
                // The caret is where ~%CURSOR was, and the user's own paste there gets the user's clipboard.
                Assert.Equal("Dear Anna Berg,\nabout Plans:[mine] thanks\n\n-- \nAlex Morgan", Insert.BodyAfter(mail, () => Ui.Run(() => session.Host.KeyDown(Keys.Control | Keys.V))));
            }
        }

        [Fact]
        public void EnterDoubleClickAndThePasteStripPasteTheFocusedTemplateToo()
        {
            // Two templates are seeded, so only a paste of the focused one ("Hi") can give the
            // expected text.
            StartWith(Template("Other", "other"), Template("Hi", "hi "));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                ucMainFormNew pane = session.PaneOf(mail.Inspector);
                CustomDXTreeList tree = (CustomDXTreeList)pane.TabTemplates.Tree;
                Focus(pane, tree, "Hi");

                // Each BodyAfter waits for its own change. The final body with three copies, "hi
                // hi hi ", shows that Enter, double-click and the strip click each pasted exactly
                // once.
                Insert.BodyAfter(mail, () => KeyDown(tree, Keys.Return));
                Insert.BodyAfter(mail, () => Raise(tree, "OnDoubleClick", EventArgs.Empty));
                // The row's top comes from the tree's view info, so the mouse-down at x 4, four
                // pixels into the focused row, falls on that row's left edge.
                int row = Ui.Run(() => tree.ViewInfo.RowsInfo[tree.FocusedNode].Bounds.Y);
                Assert.Equal("hi hi hi \n\n-- \nAlex Morgan", Insert.BodyAfter(mail, () => Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 4, row + 4, 0))));
            }
        }

        [Fact]
        public void MailMacrosSetTheMailsFieldsAndLeaveOnlyTheText()
        {
            // Each macro sits on its own line, and the expected body keeps only the last line's
            // text, so the macro lines are consumed entirely.
            StartWith(Template("Order", "~%FILLSUBJECT=Order ~%SUBJECT\n~%ADDCC=Ben Carter\n~%SET_HIGH_IMPORTANCE\n"
                + "~%REQUEST_READ_RECEIPT\n~%REQUEST_DELIVERY_RECEIPT\n~%FROM_ACCOUNT=alex.morgan@example.com\n"
                + "~%BEHALF_OF_NAME=Sales Team\n~%SWITCH_TO_HTML\n~%CLEAR_SIGNATURE\nHello ~%TO, about ~%SUBJECT"),
                Template("Re", "~%FILLSUBJECT=Re: ~%SUBJECT\n"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                Ui.Run(() =>
                {
                    mail.To.Text = "Anna Berg";
                    mail.Subject.Text = "1042";
                    // The mail starts as plain text, so the HTML format asserted below can only
                    // come from ~%SWITCH_TO_HTML.
                    mail.Mail.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain;
                });

                // ~%CLEAR_SIGNATURE emptied the signature that the mail started with.
                Assert.Equal("Hello Anna Berg, about Order 1042\n\n", Insert.BodyAfter(mail, () => Insert.Paste(session.PaneOf(mail.Inspector), "Order")));
                Ui.Run(() =>
                {
                    Assert.Equal("Order 1042", mail.Subject.Text);
                    Assert.Equal("Ben Carter", mail.CC.Text);
                    Assert.Equal(Microsoft.Office.Interop.Outlook.OlImportance.olImportanceHigh, mail.Mail.Importance);
                    Assert.True(mail.Mail.ReadReceiptRequested && mail.Mail.OriginatorDeliveryReportRequested);
                    Assert.Equal("alex.morgan@example.com", mail.Mail.SendUsingAccount.SmtpAddress);
                    Assert.Equal("Sales Team", mail.Mail.SentOnBehalfOfName);
                    Assert.Equal(Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML, mail.Mail.BodyFormat);
                });

                // A subject that holds the macro's own text is taken in once.
                ComposeWindow other = session.NewMail();
                // The subject itself holds the literal text ~%SUBJECT, and the result "Re: Notes
                // on ~%SUBJECT" shows that text is not expanded a second time.
                Ui.Run(() => other.Subject.Text = "Notes on ~%SUBJECT");
                Insert.Paste(session.PaneOf(other.Inspector), "Re");
                Assert.Equal("Re: Notes on ~%SUBJECT", Ui.Run(() => other.Subject.Text));
            }
        }

        [Fact]
        public void ACtrlShiftDigitShortcutInsertsItsTemplate()
        {
            // The third argument 2 is the template's shortcut index. In these tests, index 2
            // answers Ctrl+Shift+1 (Keys.D1), while Ctrl+Shift+2 finds no template.
            StartWith(Template("Thanks", "Thanks for ~%SUBJECT. ", 2));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                Ui.Run(() => mail.Subject.Text = "the offer");

                // KeyDown returns whether the add-in handled the key, and it is asserted inside
                // the action so BodyAfter still waits for the insert.
                Assert.Equal("Thanks for the offer. \n\n-- \nAlex Morgan", Insert.BodyAfter(mail, () => Assert.True(Ui.Run(() => session.Host.KeyDown(Keys.Control | Keys.Shift | Keys.D1)))));
            }
        }

        [Fact]
        public void ShortcutsInsertNothingWithoutTheirTemplateOrIntoASentMail()
        {
            StartWith(Template("Thanks", "Thanks. ", 2));
            // ShowWhenReading is set before the session starts, so an opened received mail gets
            // its own pane below.
            Ui.Run(() => Settings.ShowWhenReading = true);
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                // No template has Ctrl+Shift+2: the key goes on to the host.
                Assert.False(Ui.Run(() => session.Host.KeyDown(Keys.Control | Keys.Shift | Keys.D2)));

                ComposeWindow received = Ui.Run(() => session.Host.Open(session.Host.Inbox[0]));
                Ui.WaitUntil(() => session.PaneOf(received.Inspector) != null);
                // The licence limit is lifted for the received mail's pane, so the licence cannot
                // be what keeps that mail unchanged.
                session.LiftLicenceLimit(session.PaneOf(received.Inspector));
                string body = Ui.Run(() => received.Body.Text);
                // The shortcut is still reported handled, yet neither the received body nor the
                // open new mail changes.
                Assert.True(Ui.Run(() => session.Host.KeyDown(Keys.Control | Keys.Shift | Keys.D1)));
                Insert.Paste(session.PaneOf(received.Inspector), "Thanks");
                // There is no body change to wait for here, so Settle gives any late insert time
                // to show before the bodies are compared.
                Settle();
                Assert.Equal(body, Ui.Run(() => received.Body.Text));
                Assert.Equal("\n\n-- \nAlex Morgan", Ui.Run(() => mail.Body.Text));
            }
        }

        [Fact]
        public void DefaultTemplatesGoIntoNewMailRepliesAndForwards()
        {
            // Indexes 12 to 15 make these the defaults for new mail, reply, reply all and forward,
            // in that order, as the four assertions below show.
            StartWith(Template("New", "Hello,", 12), Template("Re", "Hi ~%TO,", 13), Template("All", "Hi all (~%CC),", 14), Template("Fw", "FYI:", 15));
            using (AddinSession session = AddinSession.Start())
            {
                Ui.Run(() => session.Manager.LicenseState = 0);
                OutlookHost.Host host = session.Host;
                // Each window is opened on the UI thread and then polled until its first line is
                // non-empty, because the default template arrives after the window opens.
                Func<Func<ComposeWindow>, string> firstLine = open =>
                {
                    ComposeWindow window = Ui.Run(open);
                    Ui.WaitUntil(() => window.Body.Text.Split('\n')[0].Length > 0);
                    return Ui.Run(() => window.Body.Text.Split('\n')[0]);
                };

                Assert.Equal("Hello,", firstLine(() => host.NewMail()));
                // For Inbox[0], ~%TO fills with the sender being answered (Anna Berg), and on
                // reply all ~%CC fills with Ben Carter.
                Assert.Equal("Hi Anna Berg,", firstLine(() => host.Reply(host.Inbox[0])));
                Assert.Equal("Hi all (Ben Carter),", firstLine(() => host.ReplyAll(host.Inbox[0])));
                Assert.Equal("FYI:", firstLine(() => host.Forward(host.Inbox[0])));
            }
        }

        [Fact]
        public void CtrlCCopiesTheTemplateForAnotherProgramsPaste()
        {
            StartWith(Template("Address", "12 Long Road\nSpringfield"));
            using (AddinSession session = AddinSession.Start())
            {
                ucMainFormNew pane = session.PaneOfNewMail();
                // Press focuses the named template in the tree and sends Ctrl+C there, and the
                // clipboard then holds the template text unchanged, newline included.
                Press(pane, pane.TabTemplates.Tree, "Address", Keys.Control | Keys.C);
                Assert.Equal("12 Long Road\nSpringfield", Ui.Run(() => Clipboard.GetText()));
            }
        }

        [Fact]
        public void AnInlineReplyGetsThePaneItsDefaultTemplateAndPastes()
        {
            StartWith(Template("Re", "Hi ~%TO,", 13), Template("Sign", "Regards"));
            using (AddinSession session = AddinSession.Start())
            {
                OutlookHost.Host host = session.Host;
                Ui.Run(() => session.Manager.LicenseState = 0);
                // The main window shows no pane while the user only reads.
                Assert.False(Ui.Run(() => host.MainWindow.RegionPanel.Visible));

                Ui.Run(() => host.ReplyInline(host.Inbox[1]));
                RichTextBox editor = host.MainWindow.InlineEditor;
                // The reply to Inbox[1] is filled with the reply default, Hi ~%TO, using that
                // mail's sender.
                Ui.WaitUntil(() => editor.Text.StartsWith("Hi Dana Evans,\n"));
                Assert.StartsWith("Hi Dana Evans,\n", Ui.Run(() => editor.Text));
                ucMainFormNew pane = session.PaneOf(host.Explorer);
                // After the inline reply opens, the main window shows the pane, and that pane
                // reports itself as not standalone.
                Assert.True(Ui.Run(() => host.MainWindow.RegionPanel.Visible && !pane.IsStandalone));

                session.LiftLicenceLimit(pane);
                // The caret goes to the end of the first line, so "Regards" is inserted just
                // before its newline.
                Ui.Run(() => editor.Select(editor.Text.IndexOf('\n'), 0));
                // Enter in the pane's tree (its Paste button follows the pane's state a moment after it shows).
                Press(pane, pane.TabTemplates.Tree, "Sign", Keys.Return);
                Ui.WaitUntil(() => editor.Text.StartsWith("Hi Dana Evans,Regards\n"));
                Assert.Equal("Hi Dana Evans,Regards", Ui.Run(() => editor.Text.Split('\n')[0]));
            }
        }
    }

    /// <summary>The steps the insert and macro tests share.</summary>
    internal static class Insert
    {
        /// <summary>Focuses the template and clicks Paste; the dialogs action answers what the paste asks for while it runs.</summary>
        public static void Paste(ucMainFormNew pane, string name, Action dialogs = null)
        {
            // The template must be focused first, because Paste acts on the focused node.
            Focus(pane, pane.TabTemplates.Tree, name);
            // Begin returns before the click finishes, so the dialogs action can answer the modal
            // forms the paste opens. End then waits for the click to return.
            IAsyncResult clicked = Ui.Begin(() => pane.buttonPaste.PerformClick());
            if (dialogs != null)
                dialogs();
            Ui.End(clicked);
        }

        /// <summary>Runs the action and returns the mail's body once it changed.</summary>
        public static string BodyAfter(ComposeWindow mail, Action action)
        {
            string before = Ui.Run(() => mail.Body.Text);
            action();
            // Waiting on a change rather than a fixed delay means the text read back is the one
            // the action produced.
            Ui.WaitUntil(() => mail.Body.Text != before);
            return Ui.Run(() => mail.Body.Text);
        }

        /// <summary>
        /// Waits for the progress form and activates it, as the window manager does when it comes up (the test
        /// display has none); it then does its work and closes.
        /// </summary>
        public static void ActivateProgress()
        {
            // Raise calls the protected OnActivated, which the form otherwise gets only from a
            // window manager.
            Raise(Ui.WaitFor<ProgressForm>(), "OnActivated", EventArgs.Empty);
        }
    }
}
