// Stand-in for the add-in framework's text editor access (ObroVik.OL.TextEditor): the text and selection of a
// plain or rich text editor of the Outlook host, here the WinForms text box that shows it.
using System.Windows.Forms;

namespace ObroVik.OL.TextEditor
{
    public interface ITextDocument
    {
        ITextSelection Selection { get; }
    }

    public interface ITextSelection
    {
        /// <summary>Moving Start past End moves End with it.</summary>
        int Start { get; set; }
        int End { get; }
        /// <summary>Setting it replaces the selected text and selects the new text.</summary>
        string Text { get; set; }
    }

    internal class TextBoxDocument : ITextDocument
    {
        private readonly TextBoxBase editor;

        internal TextBoxDocument(TextBoxBase editor)
        {
            this.editor = editor;
        }

        public ITextSelection Selection
        {
            get { return new TextBoxSelection(editor); }
        }
    }

    internal class TextBoxSelection : ITextSelection
    {
        private readonly TextBoxBase editor;

        internal TextBoxSelection(TextBoxBase editor)
        {
            this.editor = editor;
        }

        public int Start
        {
            get { return editor.SelectionStart; }
            set { editor.Select(value, System.Math.Max(0, End - value)); }
        }

        public int End
        {
            get { return editor.SelectionStart + editor.SelectionLength; }
        }

        public string Text
        {
            get { return editor.SelectedText; }
            set
            {
                int start = editor.SelectionStart;
                editor.SelectedText = value;
                editor.Select(start, value.Length);
            }
        }
    }
}
