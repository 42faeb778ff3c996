// Stand-in for ICSharpCode.TextEditor's TextEditorControl, TextAreaControl, TextArea, Caret and
// SelectionManager, built on a WinForms RichTextBox.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    /// <summary>
    /// Code editor control: the text lives in a RichTextBox, which is coloured by the document's
    /// highlighting strategy after every change.
    /// </summary>
    public class TextEditorControl : UserControl
    {
        /// <summary>
        /// The text and its colours live in this RichTextBox. The library's TextEditorControl has
        /// no such box and draws the text of its own document itself.
        /// </summary>
        internal readonly RichTextBox Box = new RichTextBox();
        private readonly DefaultDocument _document;
        private readonly TextAreaControl _textAreaControl;
        private int _updateLevel;
        private bool _colouring;
        private string _colouredText = "";

        public TextEditorControl()
        {
            _document = new DefaultDocument(this);
            _textAreaControl = new TextAreaControl(new TextArea(this));
            Box.Dock = DockStyle.Fill;
            Box.WordWrap = false;
            Box.AcceptsTab = true;
            Box.HideSelection = false;
            Box.DetectUrls = false;
            Box.TextChanged += delegate (object sender, EventArgs e)
            {
                if (!_colouring)
                {
                    RecolourChanges();
                    OnTextChanged(e);
                }
            };
            // Mono's RichTextBox paints the text in one colour again when shown or given a font.
            Box.VisibleChanged += delegate
            {
                if (Box.Visible)
                {
                    Recolour();
                }
            };
            Box.FontChanged += delegate { Recolour(); };
            Box.DragEnter += delegate (object sender, DragEventArgs e) { OnDragEnter(e); };
            Box.DragDrop += delegate (object sender, DragEventArgs e) { OnDragDrop(e); };
            Controls.Add(Box);
            Font = new Font(FontFamily.GenericMonospace, 10f);
        }

        public override string Text
        {
            get { return Box.Text; }
            set { Box.Text = value ?? ""; }
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = Box.AllowDrop = value; }
        }

        public bool IsReadOnly
        {
            get { return Box.ReadOnly; }
            set { Box.ReadOnly = value; }
        }

        /// <summary>
        /// Shown in the icon bar, which only a renderer draws; kept as an option.
        /// </summary>
        public bool IsIconBarVisible { get; set; }

        public string FileName { get; set; }

        public IDocument Document
        {
            get { return _document; }
        }

        public ITextEditorProperties TextEditorProperties
        {
            get { return _document.TextEditorProperties; }
        }

        public TextAreaControl ActiveTextAreaControl
        {
            get { return _textAreaControl; }
        }

        public void LoadFile(string fileName)
        {
            Text = File.ReadAllText(fileName);
            FileName = fileName;
            Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategyForFile(fileName);
        }

        public void SaveFile(string fileName)
        {
            File.WriteAllText(fileName, Text);
            FileName = fileName;
        }

        /// <summary>
        /// Colouring waits until the outermost EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            _updateLevel++;
        }

        public void EndUpdate()
        {
            if (_updateLevel > 0 && --_updateLevel == 0)
            {
                RecolourChanges();
            }
        }

        internal void Recolour()
        {
            _colouredText = "";
            RecolourChanges();
        }

        /// <summary>
        /// Recolours the part that differs from the text coloured last, so typing stays quick.
        /// </summary>
        private void RecolourChanges()
        {
            string text = Box.Text;
            if (text == _colouredText)
            {
                return;
            }
            int common = Math.Min(text.Length, _colouredText.Length);
            int start = 0;
            while (start < common && text[start] == _colouredText[start])
            {
                start++;
            }
            int end = 0;
            while (end < common - start && text[text.Length - 1 - end] == _colouredText[_colouredText.Length - 1 - end])
            {
                end++;
            }
            Recolour(start, text.Length - end);
        }

        /// <summary>
        /// Paints the lines from..to in the fore colour, then the highlighting rules' matches of
        /// the whole text that reach them in their colour (widening the lines to each match),
        /// keeping the selection.
        /// </summary>
        private void Recolour(int from, int to)
        {
            if (_updateLevel > 0 || _colouring)
            {
                return;
            }
            _colouring = true;
            try
            {
                string text = _colouredText = Box.Text;
                int lineStart = from <= 0 ? 0 : text.LastIndexOf('\n', Math.Min(from, text.Length) - 1) + 1;
                int lineEnd = text.IndexOf('\n', Math.Min(to, text.Length));
                lineEnd = lineEnd < 0 ? text.Length : lineEnd;
                var matches = new List<KeyValuePair<Capture, Color>>();
                foreach (var match in _document.HighlightingStrategy.Colour(text))
                {
                    if (match.Key.Index < lineEnd && match.Key.Index + match.Key.Length > lineStart)
                    {
                        matches.Add(match);
                        lineStart = Math.Min(lineStart, match.Key.Index);
                        lineEnd = Math.Max(lineEnd, match.Key.Index + match.Key.Length);
                    }
                }
                int start = Box.SelectionStart;
                int length = Box.SelectionLength;
                Box.Select(lineStart, lineEnd - lineStart);
                Box.SelectionColor = ForeColor;
                foreach (var match in matches)
                {
                    Box.Select(match.Key.Index, match.Key.Length);
                    Box.SelectionColor = match.Value;
                }
                Box.Select(start, length);
            }
            finally
            {
                _colouring = false;
            }
        }
    }

    public class TextAreaControl
    {
        private readonly TextArea _textArea;

        internal TextAreaControl(TextArea textArea)
        {
            _textArea = textArea;
        }

        public TextArea TextArea
        {
            get { return _textArea; }
        }
    }

    /// <summary>
    /// The editing surface the edit actions work on.
    /// </summary>
    public class TextArea
    {
        internal readonly TextEditorControl Editor;

        internal TextArea(TextEditorControl editor)
        {
            Editor = editor;
            Caret = new Caret(editor.Box);
            SelectionManager = new SelectionManager(editor.Box);
        }

        public Caret Caret { get; private set; }

        public SelectionManager SelectionManager { get; private set; }

        public IDocument Document
        {
            get { return Editor.Document; }
        }

        public bool AutoClearSelection { get; set; }
    }

    /// <summary>
    /// The caret stands at the end of the selection.
    /// </summary>
    public class Caret
    {
        private readonly RichTextBox _box;

        internal Caret(RichTextBox box)
        {
            _box = box;
        }

        public int Offset
        {
            get { return _box.SelectionStart + _box.SelectionLength; }
        }

        /// <summary>
        /// Zero-based line; setting it puts the caret at the start of that line.
        /// </summary>
        public int Line
        {
            get { return _box.GetLineFromCharIndex(Offset); }
            // The library's Caret keeps its column when Line is set, as far as the new line
            // allows. This stub drops the column and clears the selection instead.
            set { _box.Select(Math.Max(0, _box.GetFirstCharIndexFromLine(value)), 0); }
        }

        public void UpdateCaretPosition()
        {
            _box.ScrollToCaret();
        }
    }

    public class SelectionManager
    {
        private readonly RichTextBox _box;

        internal SelectionManager(RichTextBox box)
        {
            _box = box;
        }

        public bool HasSomethingSelected
        {
            get { return _box.SelectionLength > 0; }
        }

        public string SelectedText
        {
            get { return _box.SelectedText; }
        }

        public void SetSelection(int offset, int length)
        {
            _box.Select(offset, length);
        }

        public void ClearSelection()
        {
            _box.Select(_box.SelectionStart + _box.SelectionLength, 0);
        }
    }
}
