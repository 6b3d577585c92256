using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using static olTemplatePhrases.Tests.Steps;

namespace olTemplatePhrases.Tests
{
    /// <summary>
    /// The rules of the macro engine (TemplateItem.InsertAtt), by kind, each through a paste into a new mail.
    /// </summary>
    public class MacroTests
    {
        [Fact]
        public void RecipientMacrosChangeTheRecipientsAndNameThemFromTheContacts()
        {
            StartWith(Template("Team", "~%FILLTO=Anna Berg;zoe@example.org\n~%ADDTO=dana.evans@example.com\n~%ADDCC=nobody\n"
                + "~%FILLBCC=Ben Carter\n~%ADD_REPLY_RECIPIENTS=alex.morgan@example.com\n"
                + "Hi ~%INSERT_RECIPIENT_FIRSTNAME (~%INSERT_RECIPIENT_LASTNAME); to ~%TO; cc [~%CC]; bcc ~%BCC"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                Ui.Run(() => mail.To.Text = "Ben Carter");

                // The names come from the contacts (the Contacts folder and the directory, loaded once behind a
                // progress form); a recipient who is no contact is named as the mail names it, with no last name.
                Assert.StartsWith("Hi Anna, zoe@example.org, Dana (Berg, Evans); to Anna Berg, zoe@example.org, Dana Evans; cc []; bcc Ben Carter\n",
                    Insert.BodyAfter(mail, () => Insert.Paste(session.PaneOf(mail.Inspector), "Team", Insert.ActivateProgress)));
                Ui.Run(() =>
                {
                    // FILLTO replaced the typed recipient; a name that does not resolve (ADDCC=nobody) is dropped.
                    Assert.Equal("Anna Berg; zoe@example.org; Dana Evans", mail.To.Text);
                    Assert.Equal("", mail.CC.Text);
                    Assert.Equal("Ben Carter", mail.BCC.Text);
                    Assert.Equal("alex.morgan@example.com", mail.Mail.ReplyRecipients[1].Address);
                });
            }
        }

        [Fact]
        public void TextMacrosTakeTheDateTheClipboardTheSelectionAndTheUsersAnswers()
        {
            StartWith(Template("Note", "~%DATE2|~%DATE|~%DATEFMT[yyyy-MM]|~%TIME|~%CLIPBOARD|~%SELECTED|"
                + "~%WHAT_TO_ENTER[Name]/~%WHAT_TO_ENTER[Name]/~%WHAT_TO_ENTER[tea;coffee]"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                Ui.Run(() =>
                {
                    Clipboard.SetText("clip");
                    mail.Body.Select(mail.Body.Text.IndexOf("Alex"), 4);
                });

                DateTime now = DateTime.Now;
                string body = Insert.BodyAfter(mail, () => Insert.Paste(session.PaneOf(mail.Inspector), "Note", () =>
                {
                    // A prompt is asked once for all its places; a list of choices offers its first one.
                    Ui.Answer<FormWhatEnter>(DialogResult.OK, form => form.textBoxEnter.Text = "Zed");
                    Ui.Answer<FormWhatEnter>(DialogResult.OK, form =>
                    {
                        Assert.Equal("tea", form.Value);
                        form.comboBoxEditEnter.Text = "coffee";
                    });
                }));

                // ~%DATE2 (day/month/year) is not taken for ~%DATE followed by a 2; the template replaced the selection.
                Assert.Matches("^\n\n-- \n" + string.Join("\\|", now.Day + "/" + now.Month + "/" + now.Year, now.ToShortDateString(), now.ToString("yyyy-MM"))
                    + @"\|\d+:\d\d:\d\d.*\|clip\|Alex\|Zed/Zed/coffee Morgan$", body);
            }
        }

        [Fact]
        public void AttachMacrosAttachTheFilesFoundAndReportTheMissingOnes()
        {
            string file = Path.Combine(Path.GetTempPath(), "offer-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            File.WriteAllText(file, "offer");
            StartWith(Template("Offer", "~%ATTACHFILE=" + file + "\n~%ATTACHFILE_BY_REF=/nowhere/missing.txt\nAttached: ~%ATTACHMENTS."));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                string[] report = null;

                Assert.StartsWith("Attached: " + Path.GetFileName(file) + ".\n", Insert.BodyAfter(mail, () => Insert.Paste(session.PaneOf(mail.Inspector), "Offer",
                    () => Ui.Answer<FormAttachInfo>(DialogResult.OK, form => report = form.tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()))));
                Assert.Equal(new[] { file + " - Attached!", "/nowhere/missing.txt - Not found!" }, report);
                Assert.Equal(Path.GetFileName(file), Ui.Run(() => mail.Attachments.Text));
            }
            File.Delete(file);
        }

        [Fact]
        public void InsertTemplateFillsInTheNamedTemplateAndDropsAnUnknownName()
        {
            StartWith(Template("Inner", "about ~%SUBJECT"), Template("Outer", "<~%INSERT_TEMPLATE[Inner]><~%INSERT_TEMPLATE[Nobody]>"));
            using (AddinSession session = AddinSession.Start())
            {
                ComposeWindow mail = session.NewMail();
                Ui.Run(() => mail.Subject.Text = "Plans");

                Assert.StartsWith("<about Plans><>\n", Insert.BodyAfter(mail, () => Insert.Paste(session.PaneOf(mail.Inspector), "Outer")));
            }
        }
    }
}
