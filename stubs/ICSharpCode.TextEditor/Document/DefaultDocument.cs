// Stand-in for ICSharpCode.TextEditor.Document's IDocument, text editor properties and bookmarks,
// kept over the stand-in TextEditorControl's RichTextBox.
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Document
{
    public interface IDocument
    {
        string TextContent { get; }

        ITextEditorProperties TextEditorProperties { get; }

        BookmarkManager BookmarkManager { get; }

        IHighlightingStrategy HighlightingStrategy { get; set; }

        void Replace(int offset, int length, string text);
    }

    /// <summary>
    /// The editor's text and state; a change of the highlighting strategy recolours the text.
    /// </summary>
    public class DefaultDocument : IDocument
    {
        private readonly TextEditorControl _editor;
        private readonly ITextEditorProperties _properties = new DefaultTextEditorProperties();
        private readonly BookmarkManager _bookmarkManager = new BookmarkManager();
        private IHighlightingStrategy _highlightingStrategy = new DefaultHighlightingStrategy();

        internal DefaultDocument(TextEditorControl editor)
        {
            _editor = editor;
        }

        public string TextContent
        {
            get { return _editor.Box.Text; }
        }

        public ITextEditorProperties TextEditorProperties
        {
            get { return _properties; }
        }

        public BookmarkManager BookmarkManager
        {
            get { return _bookmarkManager; }
        }

        public IHighlightingStrategy HighlightingStrategy
        {
            get { return _highlightingStrategy; }
            set
            {
                _highlightingStrategy = value ?? new DefaultHighlightingStrategy();
                _editor.Recolour();
            }
        }

        /// <summary>
        /// Leaves the replaced text selected; a read-only editor is not changed.
        /// </summary>
        public void Replace(int offset, int length, string text)
        {
            if (_editor.IsReadOnly)
            {
                return;
            }
            RichTextBox box = _editor.Box;
            box.Select(offset, length);
            box.SelectedText = text;
            box.Select(offset, text.Length);
        }
    }

    public enum DocumentSelectionMode
    {
        Normal
    }

    public enum LineViewerStyle
    {
        None,
        FullRow
    }

    public enum BracketMatchingStyle
    {
        Before,
        After
    }

    /// <summary>
    /// View and editing options; drawing spaces, markers, line numbers and brackets is a
    /// renderer's work, so they are kept as options.
    /// </summary>
    public interface ITextEditorProperties
    {
        bool ShowSpaces { get; set; }
        bool ShowTabs { get; set; }
        bool ShowEOLMarker { get; set; }
        bool ShowLineNumbers { get; set; }
        LineViewerStyle LineViewerStyle { get; set; }
        BracketMatchingStyle BracketMatchingStyle { get; set; }
        bool AllowCaretBeyondEOL { get; set; }
        bool AutoInsertCurlyBracket { get; set; }
        bool CutCopyWholeLine { get; set; }
        bool ShowMatchingBracket { get; set; }
        int TabIndent { get; set; }
        DocumentSelectionMode DocumentSelectionMode { get; set; }
    }

    public class DefaultTextEditorProperties : ITextEditorProperties
    {
        /// <summary>
        /// Only TabIndent gets a default in this stub, so every other option starts off or at its
        /// enum's first value; the library's DefaultTextEditorProperties starts with line numbers
        /// and matching brackets shown and BracketMatchingStyle.After.
        /// </summary>
        public DefaultTextEditorProperties()
        {
            TabIndent = 4;
        }

        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }
        public bool ShowEOLMarker { get; set; }
        public bool ShowLineNumbers { get; set; }
        public LineViewerStyle LineViewerStyle { get; set; }
        public BracketMatchingStyle BracketMatchingStyle { get; set; }
        public bool AllowCaretBeyondEOL { get; set; }
        public bool AutoInsertCurlyBracket { get; set; }
        public bool CutCopyWholeLine { get; set; }
        public bool ShowMatchingBracket { get; set; }
        public int TabIndent { get; set; }
        public DocumentSelectionMode DocumentSelectionMode { get; set; }
    }

    /// <summary>
    /// A bookmark on a zero-based line.
    /// </summary>
    public class Bookmark
    {
        public Bookmark(int lineNumber)
        {
            LineNumber = lineNumber;
        }

        public int LineNumber { get; private set; }
    }

    public class BookmarkManager
    {
        private readonly List<Bookmark> _marks = new List<Bookmark>();

        public List<Bookmark> Marks
        {
            get { return _marks; }
        }
    }
}
