// Stand-in for the Outlook host: a compose (or read) window, the inspector of one mail. To, CC, BCC and Subject
// follow the mail item both ways; the body editor is the mail's Word document (DocumentClass over the editor),
// whose right-click menu shows the add-in's context menu buttons; the region panel where the add-in's task pane
// docks (at the bottom or on the right). Keys go to the host's keyboard handling.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;

namespace OutlookHost
{
    /// <summary>
    /// Unlike Outlook, whose mail editor keeps formatting, the body here is a plain text box that
    /// writes every change to the mail's Body, so any formatting is lost. The recipient boxes are
    /// plain text written to To, CC and BCC as they are typed. The toolbar holds only a few of
    /// Outlook's commands.
    /// </summary>
    public class ComposeWindow : Form
    {
        /// <summary>The built-in command that checks (resolves) the recipients' names.</summary>
        public const int CheckNamesControlId = 361;

        private readonly Host host;
        private bool syncing;

        internal ComposeWindow(Host host, Outlook.MailItemClass mail)
        {
            this.host = host;
            Mail = mail;
            Size = new Size(1050, 1000);

            Body = new RichTextBox { Dock = DockStyle.Fill, Text = mail.Body, ReadOnly = mail.Sent, AcceptsTab = true };
            Body.TextChanged += (s, e) => mail.Body = Body.Text;
            Body.ContextMenuStrip = bodyMenu();
            Document = new Word.DocumentClass(Body);

            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            To = field(fields, "To", "To", () => mail.To, v => mail.To = v);
            CC = field(fields, "Cc", "CC", () => mail.CC, v => mail.CC = v);
            BCC = field(fields, "Bcc", "BCC", () => mail.BCC, v => mail.BCC = v);
            Subject = field(fields, "Subject", "Subject", () => mail.Subject, v => mail.Subject = v);
            Attachments = new Label { Dock = DockStyle.Fill, AutoSize = true };
            fields.Controls.Add(new Label { Text = "Attached", AutoSize = true });
            fields.Controls.Add(Attachments);
            mail.PropertyChange += name =>
            {
                if (name == "Attachments")
                    showAttachments();
                if (name == "Subject")
                    showTitle();
            };

            Commands = new ToolStrip();
            if (mail.Sent)
            {
                Commands.Items.Add("Reply", null, (s, e) => command("Reply"));
                Commands.Items.Add("Reply all", null, (s, e) => command("ReplyAll"));
                Commands.Items.Add("Forward", null, (s, e) => command("Forward"));
            }
            else
            {
                Commands.Items.Add("Send", null, (s, e) => Send());
                Commands.Items.Add("Paste", null, (s, e) => command("Paste"));
                Commands.Items.Add("Check names", null, (s, e) => Inspector.CommandBars.FindControl(MsoControlType.msoControlButton, CheckNamesControlId, Type.Missing, Type.Missing).Execute());
            }

            RegionPanel = new Panel { Dock = DockStyle.Right, Width = 340, Height = 330, Visible = false };
            Controls.AddRange(new Control[] { Body, RegionPanel, fields, Commands });
            Inspector = new Outlook.InspectorClass(host.Application, mail, Document, this, RegionPanel);
            Inspector.CommandBars.Controls.Add(new CommandBarButton(CheckNamesControlId, () => mail.Recipients.ResolveAll()));
            showTitle();
            showAttachments();
        }

        public Outlook.MailItemClass Mail { get; private set; }
        public Outlook.InspectorClass Inspector { get; private set; }
        public Word.DocumentClass Document { get; private set; }
        public ToolStrip Commands { get; private set; }
        public TextBox To { get; private set; }
        public TextBox CC { get; private set; }
        public TextBox BCC { get; private set; }
        public TextBox Subject { get; private set; }
        public Label Attachments { get; private set; }
        public RichTextBox Body { get; private set; }
        public Panel RegionPanel { get; private set; }

        public void Send()
        {
            Mail.Send();
            Close();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            host.Activate(Inspector);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            host.InspectorClosed(this);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Control focused = FromHandle(msg.HWnd);
            TextBoxBase editor = focused == Body || focused == To || focused == CC || focused == BCC || focused == Subject ? (TextBoxBase)focused : null;
            return host.KeyDown(keyData, editor) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void command(string idMso)
        {
            host.Activate(Inspector);
            host.Module.RibbonControlExecute(idMso);
        }

        /// <summary>The body's right-click menu: the add-in's buttons in the mail editor's context menu.</summary>
        private ContextMenuStrip bodyMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Opening += (s, e) =>
            {
                menu.Items.Clear();
                foreach (ADXRibbonContextMenu context in host.Module.GetContainer().Components.OfType<ADXRibbonContextMenu>())
                {
                    if ((context.Ribbons & ADXRibbons.msrWordDocument) == 0)
                        continue;
                    foreach (ADXRibbonButton button in context.Controls.OfType<ADXRibbonButton>())
                        menu.Items.Add(button.Caption, null, (x, y) => { host.Activate(Inspector); button.RaiseClick(); }).ToolTipText = button.ScreenTip;
                }
                // Unlike Word, whose context menu always shows its own editing items, this menu
                // holds only the add-in's buttons and does not open when there are none.
                e.Cancel = menu.Items.Count == 0;
            };
            return menu;
        }

        private void showAttachments()
        {
            Attachments.Text = string.Join("; ", Enumerable.Range(1, Mail.Attachments.Count).Select(i => Mail.Attachments[i].DisplayName));
        }

        private void showTitle()
        {
            Text = (string.IsNullOrEmpty(Mail.Subject) ? "Untitled" : Mail.Subject) + " - Message";
        }

        /// <summary>A labelled field that writes the mail's property as it is typed and shows the property's changes.</summary>
        private TextBox field(TableLayoutPanel fields, string label, string property, Func<string> get, Action<string> set)
        {
            TextBox box = new TextBox { Dock = DockStyle.Fill, Text = get(), ReadOnly = Mail.Sent };
            box.TextChanged += (s, e) => sync(() => set(box.Text));
            Mail.PropertyChange += name => { if (name == property) sync(() => box.Text = get()); };
            fields.Controls.Add(new Label { Text = label, AutoSize = true });
            fields.Controls.Add(box);
            return box;
        }

        private void sync(Action action)
        {
            if (syncing)
                return;
            syncing = true;
            try
            {
                action();
            }
            finally
            {
                syncing = false;
            }
        }
    }
}
