// Stand-in for DevExpress.XtraRichEdit (RichEditControl, its Document API, options, commands and services):
// a WinForms RichTextBox with text/RTF/HTML in and out, and a Document whose ranges follow later edits.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Export.Rtf;
using DevExpress.XtraRichEdit.Menu;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { Simple }

    public enum RichEditScrollbarVisibility { Auto, Visible }

    public class RichEditMailMergeOptions
    {
        public bool KeepLastParagraph { get; set; }
    }

    public class DocumentSearchOptions
    {
        public int RegExResultMaxGuaranteedLength { get; set; }
    }

    public class VerticalScrollbarOptions
    {
        public RichEditScrollbarVisibility Visibility { get; set; }
    }

    public class RichEditControlOptions
    {
        public RichEditDocumentExportOptions Export { get; } = new RichEditDocumentExportOptions();
        public RichEditMailMergeOptions MailMerge { get; } = new RichEditMailMergeOptions();
        public DocumentSearchOptions Search { get; } = new DocumentSearchOptions();
        public VerticalScrollbarOptions VerticalScrollbar { get; } = new VerticalScrollbarOptions();
    }

    public class RichEditAppearance
    {
        public AppearanceObject Text { get; } = new AppearanceObject();
    }

    /// <summary>A view of the document; its zoom is the control's zoom.</summary>
    public class RichEditView
    {
        private readonly RichEditControl control;

        internal RichEditView(RichEditControl control) { this.control = control; }

        public float ZoomFactor { get { return control.ZoomFactor; } set { control.ZoomFactor = value; } }
    }

    public class SimpleView : RichEditView
    {
        internal SimpleView(RichEditControl control) : base(control) { }

        public Padding Padding { get; set; }
    }

    public class RichEditViewRepository
    {
        internal RichEditViewRepository(RichEditControl control) { SimpleView = new SimpleView(control); }

        public SimpleView SimpleView { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(RichEditPopupMenu menu) { Menu = menu; }
        public RichEditPopupMenu Menu { get; }
    }

    /// <summary>
    /// A rich text editor. Text uses CR LF line breaks; the Document counts each paragraph mark as one
    /// position. RtfText is the RichTextBox's RTF, HtmlText a plain HTML form of the text. Clipboard keys
    /// and the context menu run commands made by the IRichEditCommandFactoryService in the services.
    /// </summary>
    public class RichEditControl : RichTextBox
    {
        private static readonly Regex finalParagraphMark = new Regex(@"\\par\s*\}\s*$");
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private BorderStyles borderStyle;

        public RichEditControl()
        {
            Document = new Document(this);
            Views = new RichEditViewRepository(this);
            services[typeof(IRichEditCommandFactoryService)] = new RichEditCommandFactoryService(this);
            Appearance.Text.ShowOn(this);
        }

        public event EventHandler HtmlTextChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public Document Document { get; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();
        public RichEditViewRepository Views { get; }
        public RichEditView ActiveView { get { return Views.SimpleView; } }
        public RichEditViewType ActiveViewType { get; set; }
        public bool ShowCaretInReadOnly { get; set; } = true;

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value.ToWinForms();
            }
        }

        /// <summary>The text with CR LF line breaks.</summary>
        public new string Text
        {
            get { return Raw.Replace("\n", "\r\n"); }
            set
            {
                base.Text = Normalize(value);
                Document.Reset();
            }
        }

        /// <summary>
        /// The document as RTF. With ExportFinalParagraphMark.Never the last paragraph's mark is left out.
        /// A final paragraph mark read in closes the last paragraph rather than adding an empty one.
        /// </summary>
        public string RtfText
        {
            get
            {
                string rtf = Rtf;
                return Options.Export.Rtf.ExportFinalParagraphMark == ExportFinalParagraphMark.Never ? finalParagraphMark.Replace(rtf, "}") : rtf;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    base.Text = string.Empty;
                else
                {
                    Rtf = value;
                    if (Raw.EndsWith("\n") && finalParagraphMark.IsMatch(value))
                        ReplaceRaw(Raw.Length - 1, 1, string.Empty);
                }
                Document.Reset();
                HtmlTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The text as HTML: one paragraph per line, characters escaped. Setting it takes the text back out.</summary>
        public string HtmlText
        {
            get
            {
                var html = new System.Text.StringBuilder("<html><body>");
                foreach (string line in Raw.Split('\n'))
                    html.Append("<p>").Append(WebUtility.HtmlEncode(line)).Append("</p>");
                return html.Append("</body></html>").ToString();
            }
            set
            {
                string text = Regex.Replace(value ?? string.Empty, @"[\r\n]+", " ");
                text = Regex.Replace(text, @"<br\s*/?>|</p\s*>", "\n", RegexOptions.IgnoreCase);
                text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
                Text = text.EndsWith("\n") ? text.Substring(0, text.Length - 1) : text;
            }
        }

        public T GetService<T>() where T : class
        {
            object service;
            return services.TryGetValue(typeof(T), out service) ? service as T : null;
        }

        public void AddService(Type serviceType, object serviceInstance) { services[serviceType] = serviceInstance; }

        public void RemoveService(Type serviceType) { services.Remove(serviceType); }

        /// <summary>The text with one LF per paragraph mark: what Document positions count.</summary>
        internal string Raw { get { return base.Text; } }

        internal static string Normalize(string text)
        {
            return (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
        }

        /// <summary>Replaces length characters at start with text (LF line breaks).</summary>
        internal void ReplaceRaw(int start, int length, string text)
        {
            SelectRange(this, start, length);
            SelectedText = text;
        }

        /// <summary>Selects a range; the RichTextBox can keep a stale selection unless its start is set first.</summary>
        private static void SelectRange(RichTextBox box, int start, int length)
        {
            box.Select(start, 0);
            box.Select(start, length);
        }

        /// <summary>
        /// Inserts the RTF's text at a position with its character formatting (font, colour) and returns the
        /// number of characters added. The text goes in as plain text and the formatting is laid over it run
        /// by run, since the RichTextBox misplaces multi-paragraph RTF inserted inside a line.
        /// </summary>
        internal int InsertRtf(int position, string rtf)
        {
            using (var source = new RichTextBox { Rtf = rtf })
            {
                string text = source.Text;
                if (text.EndsWith("\n") && finalParagraphMark.IsMatch(rtf))
                    text = text.Substring(0, text.Length - 1);
                ReplaceRaw(position, 0, text);
                for (int start = 0, end; start < text.Length; start = end)
                {
                    SelectRange(source, start, 1);
                    Font font = source.SelectionFont;
                    Color color = source.SelectionColor;
                    for (end = start + 1; end < text.Length; end++)
                    {
                        SelectRange(source, end, 1);
                        if (!Equals(source.SelectionFont, font) || source.SelectionColor != color)
                            break;
                    }
                    SelectRange(this, position + start, end - start);
                    if (font != null)
                        SelectionFont = font;
                    SelectionColor = color;
                }
                return text.Length;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            HtmlTextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            RichEditCommandId id;
            if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
                id = RichEditCommandId.PasteSelection;
            else if (keyData == (Keys.Control | Keys.X) || keyData == (Keys.Shift | Keys.Delete))
                id = RichEditCommandId.CutSelection;
            else if (keyData == (Keys.Control | Keys.C) || keyData == (Keys.Control | Keys.Insert))
                id = RichEditCommandId.CopySelection;
            else if (keyData == (Keys.Control | Keys.A))
                id = RichEditCommandId.SelectAll;
            else
                return base.ProcessCmdKey(ref msg, keyData);
            RichEditCommand command = GetService<IRichEditCommandFactoryService>()?.CreateCommand(id);
            if (command != null && Allows(id))
                command.Execute();
            return true;
        }

        /// <summary>A right click shows the editing commands; PopupMenuShowing may hide some first.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var factory = GetService<IRichEditCommandFactoryService>();
            if (e.Button != MouseButtons.Right || factory == null)
                return;
            var menu = new RichEditPopupMenu();
            foreach (RichEditCommandId id in new[] { RichEditCommandId.CutSelection, RichEditCommandId.CopySelection, RichEditCommandId.PasteSelection, RichEditCommandId.SelectAll })
            {
                RichEditCommand command = factory.CreateCommand(id);
                if (command != null && Allows(id))
                    menu.Items.Add(new DXMenuItem(command.MenuCaption, delegate { command.Execute(); }));
            }
            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu));
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem item in menu.Items)
            {
                DXMenuItem menuItem = item;
                if (menuItem.Visible)
                    strip.Items.Add(menuItem.Caption, null, delegate { menuItem.RaiseClick(); });
            }
            strip.Closed += delegate { BeginInvoke(new Action(strip.Dispose)); };
            if (strip.Items.Count > 0)
                strip.Show(this, e.Location);
        }

        /// <summary>A read-only editor allows only the commands that leave the text as it is.</summary>
        private bool Allows(RichEditCommandId id)
        {
            return !ReadOnly || id == RichEditCommandId.CopySelection || id == RichEditCommandId.SelectAll;
        }
    }

    /// <summary>Makes the editing commands of a control.</summary>
    internal class RichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        private readonly RichEditControl control;

        public RichEditCommandFactoryService(RichEditControl control) { this.control = control; }

        public RichEditCommand CreateCommand(RichEditCommandId id)
        {
            switch (id)
            {
                case RichEditCommandId.CutSelection: return new RichEditCommand("Cut", control.Cut);
                case RichEditCommandId.CopySelection: return new RichEditCommand("Copy", control.Copy);
                case RichEditCommandId.PasteSelection: return new RichEditCommand("Paste", control.Paste);
                case RichEditCommandId.SelectAll: return new RichEditCommand("Select All", control.SelectAll);
                default: return null;
            }
        }
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    /// <summary>Makes the command that runs for a command id; a control's service can be replaced to change a command.</summary>
    public interface IRichEditCommandFactoryService
    {
        RichEditCommand CreateCommand(RichEditCommandId id);
    }
}

namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId { CutSelection, CopySelection, PasteSelection, SelectAll }

    /// <summary>An editing command: its menu caption and what it does.</summary>
    public class RichEditCommand
    {
        private readonly Action execute;

        internal RichEditCommand(string menuCaption, Action execute) { MenuCaption = menuCaption; this.execute = execute; }

        public string MenuCaption { get; }
        public void Execute() { execute(); }
    }
}

namespace DevExpress.XtraRichEdit.Menu
{
    public class RichEditPopupMenu
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    }
}

namespace DevExpress.XtraRichEdit.Export
{
    public class RtfDocumentExporterOptions
    {
        public ExportFinalParagraphMark ExportFinalParagraphMark { get; set; }
    }

    public class RichEditDocumentExportOptions
    {
        public RtfDocumentExporterOptions Rtf { get; } = new RtfDocumentExporterOptions();
    }
}

namespace DevExpress.XtraRichEdit.Export.Rtf
{
    public enum ExportFinalParagraphMark { Always, Never }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    [Flags]
    public enum SearchOptions { None = 0, CaseSensitive = 1, WholeWord = 2 }

    public enum SearchDirection { Forward }

    public class DocumentPosition
    {
        private readonly int position;

        internal DocumentPosition(int position) { this.position = position; }

        public int ToInt() { return position; }
    }

    /// <summary>A stretch of the document. It follows later edits: text inserted or removed before it moves it.</summary>
    public class DocumentRange
    {
        internal int start, end;
        private readonly Document wholeOf;

        internal DocumentRange(int start, int end, Document wholeOf = null)
        {
            this.start = start;
            this.end = end;
            this.wholeOf = wholeOf;
        }

        internal int StartPos { get { return wholeOf != null ? 0 : start; } }
        internal int EndPos { get { return wholeOf != null ? wholeOf.Length : end; } }

        public DocumentPosition Start { get { return new DocumentPosition(StartPos); } }
        public int Length { get { return EndPos - StartPos; } }
    }

    public class Paragraph
    {
        internal Paragraph(DocumentRange range) { Range = range; }

        /// <summary>The paragraph's text and its paragraph mark.</summary>
        public DocumentRange Range { get; }
    }

    public class ParagraphCollection
    {
        private readonly List<Paragraph> paragraphs;

        internal ParagraphCollection(List<Paragraph> paragraphs) { this.paragraphs = paragraphs; }

        public int Count { get { return paragraphs.Count; } }
        public Paragraph this[int index] { get { return paragraphs[index]; } }
    }

    public interface ISearchResult
    {
        DocumentRange CurrentResult { get; }
        bool FindNext();
        void Replace(string replaceWith);
    }

    /// <summary>
    /// The content of a RichEditControl. Positions count characters, each paragraph mark as one; every
    /// range handed out is kept up to date when the document is edited through this API.
    /// </summary>
    public class Document
    {
        private readonly RichEditControl control;
        private readonly List<WeakReference<DocumentRange>> liveRanges = new List<WeakReference<DocumentRange>>();

        internal Document(RichEditControl control) { this.control = control; }

        public string Text { get { return control.Text; } }

        /// <summary>The whole document, however it grows or shrinks.</summary>
        public DocumentRange Range { get { return new DocumentRange(0, 0, this); } }

        public ParagraphCollection Paragraphs
        {
            get
            {
                var paragraphs = new List<Paragraph>();
                string raw = control.Raw;
                int start = 0;
                for (int mark = raw.IndexOf('\n'); ; mark = raw.IndexOf('\n', start))
                {
                    int end = mark < 0 ? raw.Length : mark;
                    paragraphs.Add(new Paragraph(new DocumentRange(start, end + 1)));
                    if (mark < 0)
                        break;
                    start = mark + 1;
                }
                return new ParagraphCollection(paragraphs);
            }
        }

        internal int Length { get { return control.Raw.Length; } }

        /// <summary>Edits show at once, so there is nothing to hold back between these calls.</summary>
        public void BeginUpdate() { }

        public void EndUpdate() { }

        public string GetText(DocumentRange range)
        {
            int start = Clamp(range.StartPos), end = Clamp(range.EndPos);
            return control.Raw.Substring(start, Math.Max(0, end - start)).Replace("\n", "\r\n");
        }

        public DocumentRange[] FindAll(string textToFind, SearchOptions options)
        {
            var found = new List<DocumentRange>();
            string text = RichEditControl.Normalize(textToFind);
            for (int at = Find(text, options, 0, Length); at >= 0; at = Find(text, options, at + text.Length, Length))
                found.Add(Track(at, at + text.Length));
            return found.ToArray();
        }

        public DocumentRange[] FindAll(Regex regex)
        {
            var found = new List<DocumentRange>();
            foreach (Match match in regex.Matches(control.Raw))
                found.Add(Track(match.Index, match.Index + match.Length));
            return found.ToArray();
        }

        public ISearchResult StartSearch(string textToFind, SearchOptions options, SearchDirection direction, DocumentRange range)
        {
            return new SearchResult(this, RichEditControl.Normalize(textToFind), options, range);
        }

        public void Replace(DocumentRange range, string text) { Edit(range.StartPos, range.EndPos, RichEditControl.Normalize(text)); }

        public void InsertText(DocumentPosition position, string text) { Edit(position.ToInt(), position.ToInt(), RichEditControl.Normalize(text)); }

        /// <summary>Inserts the RTF's content with its formatting at the position.</summary>
        public void InsertRtfText(DocumentPosition position, string rtfText)
        {
            if (string.IsNullOrEmpty(rtfText))
                return;
            int at = Clamp(position.ToInt());
            Shift(at, 0, control.InsertRtf(at, rtfText));
        }

        public void Delete(DocumentRange range) { Edit(range.StartPos, range.EndPos, string.Empty); }

        /// <summary>The document was loaded anew: earlier ranges no longer apply.</summary>
        internal void Reset() { liveRanges.Clear(); }

        internal DocumentRange Track(int start, int end)
        {
            var range = new DocumentRange(start, end);
            liveRanges.Add(new WeakReference<DocumentRange>(range));
            return range;
        }

        /// <summary>The first match of text starting in [from, to) that ends by 'to', or -1.</summary>
        internal int Find(string text, SearchOptions options, int from, int to)
        {
            string raw = control.Raw;
            to = Math.Min(to, raw.Length);
            if (text.Length == 0 || from > raw.Length)
                return -1;
            StringComparison comparison = (options & SearchOptions.CaseSensitive) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int at = raw.IndexOf(text, from, comparison); at >= 0 && at + text.Length <= to; at = at + 1 > raw.Length ? -1 : raw.IndexOf(text, at + 1, comparison))
                if ((options & SearchOptions.WholeWord) == 0 || IsWholeWord(raw, at, text.Length))
                    return at;
            return -1;
        }

        private static bool IsWholeWord(string raw, int at, int length)
        {
            bool startsWord = IsWordChar(raw[at]) && at > 0 && IsWordChar(raw[at - 1]);
            bool endsWord = IsWordChar(raw[at + length - 1]) && at + length < raw.Length && IsWordChar(raw[at + length]);
            return !startsWord && !endsWord;
        }

        private static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

        private int Clamp(int position) { return Math.Max(0, Math.Min(position, Length)); }

        private void Edit(int start, int end, string text)
        {
            start = Clamp(start);
            end = Math.Max(start, Clamp(end));
            control.ReplaceRaw(start, end - start, text);
            Shift(start, end - start, text.Length);
        }

        /// <summary>
        /// Moves the live ranges after [start, start + removed) was replaced by 'added' characters: ranges
        /// behind it move by the difference, a range ending at it grows over the new text (unless the edit
        /// only inserts after it), and parts inside the replaced text shrink to its start.
        /// </summary>
        private void Shift(int start, int removed, int added)
        {
            int oldEnd = start + removed, delta = added - removed;
            liveRanges.RemoveAll(reference =>
            {
                DocumentRange range;
                if (!reference.TryGetTarget(out range))
                    return true;
                int a = range.start, b = range.end;
                range.start = a >= oldEnd ? a + delta : a > start ? start : a;
                range.end = b > oldEnd || (b == oldEnd && (removed > 0 || a >= start)) ? b + delta : b > start ? start : b;
                return false;
            });
        }

        private class SearchResult : ISearchResult
        {
            private readonly Document document;
            private readonly string text;
            private readonly SearchOptions options;
            private readonly DocumentRange range;

            public SearchResult(Document document, string text, SearchOptions options, DocumentRange range)
            {
                this.document = document;
                this.text = text;
                this.options = options;
                this.range = range;
            }

            public DocumentRange CurrentResult { get; private set; }

            /// <summary>Finds the next match after the current one (the first in the range at the start).</summary>
            public bool FindNext()
            {
                int from = CurrentResult != null ? CurrentResult.EndPos : range.StartPos;
                int at = document.Find(text, options, from, range.EndPos);
                CurrentResult = at < 0 ? null : document.Track(at, at + text.Length);
                return CurrentResult != null;
            }

            public void Replace(string replaceWith)
            {
                if (CurrentResult != null)
                    document.Replace(CurrentResult, replaceWith);
            }
        }
    }
}
