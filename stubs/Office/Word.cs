// Stand-in for the Word object model (Microsoft.Office.Interop.Word) of the Outlook host: the mail body in a
// compose window is a Word document. Here the document is bound to the host's WinForms text editor, which holds
// the text and the selection. Word ends paragraphs with "\r"; the editor with "\n", one character each, so
// positions are the same in both.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Word
{
    public interface _Document
    {
        Application Application { get; }
        Bookmarks Bookmarks { get; }
        Range Content { get; }
    }

    public interface Document : _Document
    {
    }

    public interface _Application
    {
        Selection Selection { get; }
    }

    public interface Application : _Application
    {
    }

    /// <summary>
    /// The document over an editor. Edits, made here or typed in the editor, move the bookmarks behind them: the
    /// text before the edit is kept, and whatever follows the changed stretch shifts by the change in length.
    /// </summary>
    public class DocumentClass : Document
    {
        private readonly ApplicationClass application;
        private string text;

        // Host side: the editor that shows the document.
        public DocumentClass(RichTextBox editor)
        {
            Editor = editor;
            application = new ApplicationClass(this);
            Bookmarks = new Bookmarks(this);
            text = editor.Text;
            editor.TextChanged += (s, e) => edited();
        }

        public Bookmarks Bookmarks { get; private set; }

        // Host side: the editor that holds the text and the selection.
        public RichTextBox Editor { get; private set; }

        public Application Application
        {
            get { return application; }
        }

        public Range Content
        {
            get { return new Range(this, 0, Editor.TextLength); }
        }

        // Host side.
        public Range Range(ref object Start, ref object End)
        {
            return new Range(this, Convert.ToInt32(Start), Convert.ToInt32(End));
        }

        private void edited()
        {
            string now = Editor.Text;
            int same = Math.Min(text.Length, now.Length);
            int start = 0;
            while (start < same && text[start] == now[start])
                start++;
            int tail = 0;
            while (tail < same - start && text[text.Length - 1 - tail] == now[now.Length - 1 - tail])
                tail++;
            Bookmarks.Moved(start, text.Length - tail, now.Length - text.Length);
            text = now;
        }

        internal static string ToWord(string text)
        {
            return text.Replace('\n', '\r');
        }

        internal static string FromWord(string text)
        {
            return text.Replace("\r\n", "\n").Replace('\r', '\n');
        }
    }

    public class Bookmarks
    {
        private readonly DocumentClass document;
        private readonly Dictionary<string, Bookmark> items = new Dictionary<string, Bookmark>(StringComparer.OrdinalIgnoreCase);

        internal Bookmarks(DocumentClass document)
        {
            this.document = document;
        }

        public bool Exists(string Name)
        {
            return items.ContainsKey(Name);
        }

        public Bookmark Item(ref object Index)
        {
            return items[(string)Index];
        }

        /// <summary>Marks the stretch of the Range given; a bookmark of the same name is replaced.</summary>
        public Bookmark Add(string Name, ref object Range)
        {
            Range range = (Range)Range;
            Bookmark bookmark = new Bookmark(document, range.Start, range.End);
            items[Name] = bookmark;
            return bookmark;
        }

        internal void Moved(int start, int oldEnd, int change)
        {
            foreach (Bookmark bookmark in items.Values)
                bookmark.Moved(start, oldEnd, change);
        }
    }

    public class Bookmark
    {
        private readonly DocumentClass document;
        private int start;
        private int end;

        internal Bookmark(DocumentClass document, int start, int end)
        {
            this.document = document;
            this.start = start;
            this.end = end;
        }

        public Range Range
        {
            get { return new Range(document, start, end); }
        }

        /// <summary>The text from start to oldEnd was replaced, changing the length by change.</summary>
        internal void Moved(int editStart, int oldEnd, int change)
        {
            start = start >= oldEnd ? start + change : Math.Min(start, editStart);
            end = end >= oldEnd ? end + change : Math.Max(Math.Min(end, editStart), start);
        }
    }

    /// <summary>The Word application of one document: its selection is that document's selection.</summary>
    public class ApplicationClass : Application
    {
        private readonly DocumentClass document;

        internal ApplicationClass(DocumentClass document)
        {
            this.document = document;
        }

        public Selection Selection
        {
            get { return new Selection(document.Editor); }
        }
    }

    /// <summary>The editor's selection.</summary>
    public class Selection
    {
        private readonly RichTextBox editor;

        internal Selection(RichTextBox editor)
        {
            this.editor = editor;
        }

        /// <summary>Moving Start past End moves End with it.</summary>
        public int Start
        {
            get { return editor.SelectionStart; }
            set
            {
                int end = Math.Max(End, value);
                editor.Select(value, end - value);
            }
        }

        /// <summary>Moving End before Start moves Start with it.</summary>
        public int End
        {
            get { return editor.SelectionStart + editor.SelectionLength; }
            set
            {
                int start = Math.Min(Start, value);
                editor.Select(start, value - start);
            }
        }

        public string Text
        {
            get { return DocumentClass.ToWord(editor.SelectedText); }
        }

        /// <summary>Puts the selected text and its rich text on the clipboard.</summary>
        public void Copy()
        {
            DataObject data = new DataObject();
            data.SetData(DataFormats.UnicodeText, editor.SelectedText);
            data.SetData(DataFormats.Rtf, editor.SelectedRtf);
            Clipboard.SetDataObject(data, true);
        }
    }

    /// <summary>A stretch of the document between two positions.</summary>
    public class Range
    {
        private readonly DocumentClass document;

        internal Range(DocumentClass document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; internal set; }
        public int End { get; internal set; }

        public Find Find
        {
            get { return new Find(this); }
        }

        internal DocumentClass Document
        {
            get { return document; }
        }

        /// <summary>Replacing the text leaves the range around the new text.</summary>
        public string Text
        {
            get { return DocumentClass.ToWord(document.Editor.Text.Substring(Start, End - Start)); }
            set
            {
                string text = DocumentClass.FromWord(value ?? "");
                document.Editor.Select(Start, End - Start);
                document.Editor.SelectedText = text;
                End = Start + text.Length;
            }
        }

        public void Select()
        {
            document.Editor.Select(Start, End - Start);
        }
    }

    /// <summary>
    /// Finds text in its range: the first call from the range's start, later calls from the range's end, up to
    /// the end of the range as it was given (which moves with edits inside it). A match narrows the range to the
    /// found text.
    /// </summary>
    public class Find
    {
        private readonly Range range;
        private readonly int tail;
        private bool searched;

        internal Find(Range range)
        {
            this.range = range;
            tail = range.Document.Editor.TextLength - range.End;
        }

        public string Text { get; set; }

        public void ClearFormatting()
        {
        }

        /// <summary>
        /// Finds the Find's own Text, case-insensitive as Word matches by default; the add-in passes every argument
        /// missing, so none is looked at. Returns whether the text was found.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord,
            ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward,
            ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKana,
            ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
        {
            string find = DocumentClass.FromWord(Text ?? "");
            int from = searched ? range.End : range.Start;
            searched = true;
            string text = range.Document.Editor.Text;
            int stop = text.Length - tail;
            int pos = find.Length > 0 && stop - from >= find.Length ? text.IndexOf(find, from, stop - from, StringComparison.OrdinalIgnoreCase) : -1;
            if (pos < 0)
                return false;
            range.Start = pos;
            range.End = pos + find.Length;
            return true;
        }
    }
}
