// Stand-in for the Outlook host: the main window (explorer). The host's commands and the add-in's ribbon tab as
// tool strips, the inbox list, the reading pane with its inline reply editor, and on the right the region panel
// where the add-in's task pane docks. Closing it shuts the host down.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    /// <summary>
    /// Unlike Outlook, the list shows one set of items and allows only a single selection, and the
    /// reading pane shows each mail's plain text Body rather than its formatted content.
    /// </summary>
    public class ExplorerWindow : Form
    {
        private readonly Host host;
        private readonly Label readingHeader = new Label();
        private readonly Label inlineHeader = new Label();
        private bool selecting;

        internal ExplorerWindow(Host host)
        {
            this.host = host;
            Text = "Inbox - " + host.Application.Name;
            Size = new Size(1150, 720);

            HomeStrip = new ToolStrip();
            HomeStrip.Items.Add("New mail", null, (s, e) => host.NewMail());
            HomeStrip.Items.Add("Reply", null, (s, e) => withSelected(host.Reply));
            HomeStrip.Items.Add("Reply all", null, (s, e) => withSelected(host.ReplyAll));
            HomeStrip.Items.Add("Forward", null, (s, e) => withSelected(host.Forward));
            HomeStrip.Items.Add("Reply inline", null, (s, e) => withSelected(host.ReplyInline));
            HomeStrip.Items.Add("Open", null, (s, e) => withSelected(host.Open));
            AddinStrip = new ToolStrip();
            AddinStrip.ImageScalingSize = new Size(24, 24);

            ItemList = new ListView { Dock = DockStyle.Left, Width = 320, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            ItemList.Columns.Add("From", 110);
            ItemList.Columns.Add("Subject", 200);
            ItemList.SelectedIndexChanged += (s, e) => { if (!selecting) selectionChanged(); };
            ItemList.DoubleClick += (s, e) => withSelected(host.Open);

            ReadingPane = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window };
            readingHeader.Dock = DockStyle.Top;
            readingHeader.Height = 48;
            InlineEditor = new RichTextBox { Dock = DockStyle.Fill };
            inlineHeader.Dock = DockStyle.Top;
            inlineHeader.Height = 20;
            ToolStrip inlineStrip = new ToolStrip();
            inlineStrip.Items.Add("Send", null, (s, e) => host.CloseInlineResponse(true));
            inlineStrip.Items.Add("Discard", null, (s, e) => host.CloseInlineResponse(false));
            InlinePanel = new Panel { Dock = DockStyle.Bottom, Height = 260, Visible = false };
            InlinePanel.Controls.AddRange(new Control[] { InlineEditor, inlineHeader, inlineStrip });
            Panel reading = new Panel { Dock = DockStyle.Fill };
            reading.Controls.AddRange(new Control[] { ReadingPane, InlinePanel, readingHeader });

            RegionPanel = new Panel { Dock = DockStyle.Right, Width = 340, Visible = false };
            Controls.AddRange(new Control[] { reading, ItemList, RegionPanel, AddinStrip, HomeStrip });
            Explorer = new Outlook.ExplorerClass(host.Application, this, RegionPanel);
        }

        public Outlook.ExplorerClass Explorer { get; private set; }
        public ToolStrip HomeStrip { get; private set; }
        /// <summary>The add-in's ribbon tab (or toolbar): a label per tab and group, a button per ribbon button.</summary>
        public ToolStrip AddinStrip { get; private set; }
        public ListView ItemList { get; private set; }
        public RichTextBox ReadingPane { get; private set; }
        public Panel InlinePanel { get; private set; }
        public RichTextBox InlineEditor { get; private set; }
        public Panel RegionPanel { get; private set; }

        internal void ShowItems(IEnumerable<Outlook.MailItemClass> items)
        {
            foreach (Outlook.MailItemClass mail in items)
                ItemList.Items.Add(new ListViewItem(new[] { mail.SenderName, mail.Subject }) { Tag = mail });
        }

        internal void SelectItem(Outlook.MailItemClass mail)
        {
            if (Explorer.SelectedItems.Count == 1 && Explorer.SelectedItems[0] == mail)
                return;
            selecting = true;
            foreach (ListViewItem item in ItemList.Items)
                item.Selected = item.Tag == mail;
            selecting = false;
            selectionChanged();
        }

        /// <summary>From version 14 the explorer ribbon tabs' buttons; before it the explorer toolbars' buttons.</summary>
        internal void ShowAddinControls(IContainer components, bool ribbon)
        {
            if (ribbon)
            {
                // Every matching tab is laid out on the one strip, each marked by a bold label,
                // whereas Outlook shows each ribbon tab on its own.
                foreach (ADXRibbonTab tab in components.Components.OfType<ADXRibbonTab>())
                {
                    if ((tab.Ribbons & ADXRibbons.msrOutlookExplorer) == 0)
                        continue;
                    AddinStrip.Items.Add(new ToolStripLabel(tab.Caption) { Font = new Font(Font, FontStyle.Bold) });
                    addRibbonControls(tab.Controls);
                }
                return;
            }
            foreach (ADXOlExplorerCommandBar bar in components.Components.OfType<ADXOlExplorerCommandBar>())
            {
                AddinStrip.Items.Add(new ToolStripLabel(bar.CommandBarName) { Font = new Font(Font, FontStyle.Bold) });
                // Only buttons are shown here; any other kind of command bar control is skipped,
                // whereas Outlook shows every control a toolbar holds.
                foreach (ADXCommandBarButton button in bar.Controls.OfType<ADXCommandBarButton>())
                {
                    Image image = button.ImageList != null && button.Image < button.ImageList.Images.Count ? button.ImageList.Images[button.Image] : null;
                    AddinStrip.Items.Add(button.Caption, image, (s, e) => button.RaiseClick());
                }
            }
        }

        internal void OpenInline(Outlook.MailItemClass mail)
        {
            InlineEditor.Text = mail.Body;
            InlineEditor.Select(0, 0);
            showInlineHeader(mail);
            mail.PropertyChange += name => showInlineHeader(mail);
            InlineEditor.TextChanged += inlineTextChanged;
            InlinePanel.Visible = true;
            Explorer.ActiveInlineResponse = mail;
            Explorer.ActiveInlineResponseWordEditor = new Microsoft.Office.Interop.Word.DocumentClass(InlineEditor);
        }

        internal void CloseInline()
        {
            InlineEditor.TextChanged -= inlineTextChanged;
            InlinePanel.Visible = false;
            Explorer.ActiveInlineResponse = null;
            Explorer.ActiveInlineResponseWordEditor = null;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            host.Activate(Explorer);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            host.ShutDown();
            base.OnFormClosed(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Control focused = FromHandle(msg.HWnd);
            TextBoxBase editor = focused == InlineEditor || focused == ReadingPane ? (TextBoxBase)focused : null;
            return host.KeyDown(keyData, editor) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void inlineTextChanged(object sender, EventArgs e)
        {
            ((Outlook.MailItemClass)Explorer.ActiveInlineResponse).Body = InlineEditor.Text;
        }

        private void showInlineHeader(Outlook.MailItemClass mail)
        {
            inlineHeader.Text = "To: " + mail.To + "    Cc: " + mail.CC + "    Subject: " + mail.Subject;
        }

        private void selectionChanged()
        {
            List<Outlook.MailItemClass> selected = ItemList.SelectedItems.Cast<ListViewItem>().Select(i => (Outlook.MailItemClass)i.Tag).ToList();
            Outlook.MailItemClass mail = selected.FirstOrDefault();
            readingHeader.Text = mail == null ? "" : "From: " + mail.SenderName + " <" + mail.SenderEmailAddress + ">\nTo: " + mail.To
                + (mail.CC.Length > 0 ? "    Cc: " + mail.CC : "") + "\nSubject: " + mail.Subject;
            ReadingPane.Text = mail == null ? "" : mail.Body;
            host.SelectionChanged(selected);
        }

        private void withSelected(Func<Outlook.MailItemClass, object> action)
        {
            Outlook.MailItemClass mail = ItemList.SelectedItems.Count > 0 ? (Outlook.MailItemClass)ItemList.SelectedItems[0].Tag : null;
            if (mail != null)
                action(mail);
        }

        private void addRibbonControls(ADXRibbonControlCollection controls)
        {
            foreach (ADXRibbonComponent control in controls)
            {
                ADXRibbonGroup group = control as ADXRibbonGroup;
                ADXRibbonButton button = control as ADXRibbonButton;
                if (group != null)
                {
                    AddinStrip.Items.Add(new ToolStripSeparator());
                    AddinStrip.Items.Add(new ToolStripLabel(group.Caption, group.Glyph == null ? null : group.Glyph.ToBitmap()));
                    addRibbonControls(group.Controls);
                }
                else if (button != null)
                {
                    ToolStripItem item = AddinStrip.Items.Add(button.Caption, button.Glyph == null ? null : button.Glyph.ToBitmap(), (s, e) => button.RaiseClick());
                    item.ToolTipText = button.ScreenTip;
                }
            }
        }
    }
}
