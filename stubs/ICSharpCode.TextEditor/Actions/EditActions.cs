// Stand-in for ICSharpCode.TextEditor.Actions' edit actions (clipboard, delete, bookmarks) run
// on the stand-in TextArea.
using System;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Actions
{
    public interface IEditAction
    {
        void Execute(TextArea textArea);
    }

    /// <summary>
    /// Cuts the selection to the clipboard; a read-only editor only copies it.
    /// </summary>
    public class Cut : IEditAction
    {
        public void Execute(TextArea textArea)
        {
            if (textArea.Editor.IsReadOnly)
            {
                textArea.Editor.Box.Copy();
            }
            else
            {
                textArea.Editor.Box.Cut();
            }
        }
    }

    public class Copy : IEditAction
    {
        public void Execute(TextArea textArea)
        {
            textArea.Editor.Box.Copy();
        }
    }

    /// <summary>
    /// Pastes the clipboard's text, without its formatting, over the selection.
    /// </summary>
    public class Paste : IEditAction
    {
        public void Execute(TextArea textArea)
        {
            if (!textArea.Editor.IsReadOnly && Clipboard.ContainsText())
            {
                textArea.Editor.Box.SelectedText = Clipboard.GetText();
            }
        }
    }

    /// <summary>
    /// Deletes the selection.
    /// </summary>
    public class Delete : IEditAction
    {
        public void Execute(TextArea textArea)
        {
            if (textArea.SelectionManager.HasSomethingSelected)
            {
                textArea.Document.Replace(textArea.Caret.Offset - textArea.SelectionManager.SelectedText.Length, textArea.SelectionManager.SelectedText.Length, "");
            }
        }
    }

    /// <summary>
    /// Sets a bookmark on the caret's line, or removes the one there.
    /// </summary>
    public class ToggleBookmark : IEditAction
    {
        public void Execute(TextArea textArea)
        {
            int line = textArea.Caret.Line;
            var marks = textArea.Document.BookmarkManager.Marks;
            if (marks.RemoveAll(mark => mark.LineNumber == line) == 0)
            {
                marks.Add(new Bookmark(line));
            }
        }
    }

    /// <summary>
    /// Moves the caret to the nearest accepted bookmark below the caret's line, or round to the
    /// first one.
    /// </summary>
    public class GotoNextBookmark : IEditAction
    {
        private readonly Predicate<Bookmark> _predicate;

        public GotoNextBookmark(Predicate<Bookmark> predicate)
        {
            _predicate = predicate;
        }

        public void Execute(TextArea textArea)
        {
            GoTo(textArea, _predicate, 1);
        }

        /// <summary>
        /// direction 1 goes down, -1 up: the accepted bookmark nearest past the caret's line in
        /// that direction, else the farthest one back.
        /// </summary>
        internal static void GoTo(TextArea textArea, Predicate<Bookmark> predicate, int direction)
        {
            int line = textArea.Caret.Line;
            Bookmark best = null;
            foreach (Bookmark mark in textArea.Document.BookmarkManager.Marks)
            {
                if (!predicate(mark))
                {
                    continue;
                }
                bool ahead = (mark.LineNumber - line) * direction > 0;
                bool bestAhead = best != null && (best.LineNumber - line) * direction > 0;
                if (best == null || (ahead && !bestAhead) || (ahead == bestAhead && (mark.LineNumber - best.LineNumber) * direction < 0))
                {
                    best = mark;
                }
            }
            if (best != null)
            {
                textArea.Caret.Line = best.LineNumber;
            }
        }
    }

    public class GotoPrevBookmark : IEditAction
    {
        private readonly Predicate<Bookmark> _predicate;

        public GotoPrevBookmark(Predicate<Bookmark> predicate)
        {
            _predicate = predicate;
        }

        public void Execute(TextArea textArea)
        {
            GotoNextBookmark.GoTo(textArea, _predicate, -1);
        }
    }
}
