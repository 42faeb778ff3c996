/*
 * A modeless find-and-replace dialog, laid out in code, that works on whichever TextEditorControl
 * was last passed to ShowFor. Each search reads the whole document text and the caret offset,
 * looks for LookFor as plain text, and on a hit selects the match in the active text area. Replace
 * depends on that selection: it swaps the selected text only when it still equals the search text,
 * then moves on with FindNext. ShowFor must run before Replace or ReplaceAll, which use the editor
 * without a null check, while FindNext just reports not found until then.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ICSharpCode.TextEditor;

namespace IXDETO.CodeVisualizer.Views
{
    /// <summary>
    /// Find and replace dialog over a TextEditorControl. Its owner keeps one instance, so closing
    /// only hides it and Find again reuses the last search text. Searches ignore case and wrap
    /// round the text.
    /// </summary>
    public class FindAndReplaceForm : Form
    {
        /// <summary>
        /// Null until ShowFor; each later ShowFor points the same dialog at another editor.
        /// </summary>
        private TextEditorControl _editor;
        private readonly TextBox txtLookFor = new TextBox();
        private readonly TextBox txtReplaceWith = new TextBox();
        private readonly Label lblReplaceWith = new Label();
        private readonly Button btnFindNext = new Button();
        private readonly Button btnReplace = new Button();
        private readonly Button btnReplaceAll = new Button();

        public FindAndReplaceForm()
        {
            Label lblLookFor = new Label();
            lblLookFor.Text = "Find what:";
            lblLookFor.SetBounds(8, 11, 80, 20);
            txtLookFor.Name = "txtLookFor";
            txtLookFor.SetBounds(90, 8, 220, 20);
            lblReplaceWith.Text = "Replace with:";
            lblReplaceWith.SetBounds(8, 37, 80, 20);
            txtReplaceWith.Name = "txtReplaceWith";
            txtReplaceWith.SetBounds(90, 34, 220, 20);
            // viaF3 false puts the not-found message over this dialog rather than over the
            // editor's window.
            AddButton(btnFindNext, "btnFindNext", "Find next", 0, delegate { FindNext(false, false, NotFoundMessage()); });
            AddButton(btnReplace, "btnReplace", "Replace", 1, delegate { Replace(); });
            AddButton(btnReplaceAll, "btnReplaceAll", "Replace all", 2, delegate { ReplaceAll(); });
            Controls.AddRange(new Control[] { lblLookFor, txtLookFor, lblReplaceWith, txtReplaceWith });
            // Enter in either text box runs Find next.
            AcceptButton = btnFindNext;
            ClientSize = new Size(420, 120);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The raw box text, with no trimming; an empty value makes FindNext find nothing and
        /// ReplaceAll replace nothing.
        /// </summary>
        public string LookFor
        {
            get { return txtLookFor.Text; }
        }

        /// <summary>
        /// Shows the dialog for the editor; the replace fields are shown only in replace mode.
        /// </summary>
        public void ShowFor(TextEditorControl editor, bool replaceMode)
        {
            _editor = editor;
            Text = replaceMode ? "Find and replace" : "Find";
            // The chained assignment gives all four controls the same Visible value.
            lblReplaceWith.Visible = txtReplaceWith.Visible = btnReplace.Visible = btnReplaceAll.Visible = replaceMode;
            Owner = editor.FindForm();
            Show();
            // Selecting the kept text lets the user type over the previous search at once.
            txtLookFor.SelectAll();
            txtLookFor.Focus();
        }

        /// <summary>
        /// Selects the next match after the caret (or the previous one before the selection). When
        /// there is none, messageIfNotFound is shown over the editor's window when called from it
        /// (viaF3), else over this dialog.
        /// </summary>
        public bool FindNext(bool viaF3, bool searchBackward, string messageIfNotFound)
        {
            int found = -1;
            if (_editor != null && LookFor.Length > 0)
            {
                TextArea textArea = _editor.ActiveTextAreaControl.TextArea;
                string text = _editor.Document.TextContent;
                int caret = textArea.Caret.Offset;
                if (searchBackward)
                {
                    // With the caret at the end of a selected match, this steps back past it:
                    // selection "abc" at 10..13 with the caret at 13 gives start 9, so the same
                    // match is not found again.
                    int start = caret - textArea.SelectionManager.SelectedText.Length - 1;
                    // A negative start, near the top of the text, skips straight to the
                    // wrap-around search.
                    found = start >= 0 ? text.LastIndexOf(LookFor, start, StringComparison.OrdinalIgnoreCase) : -1;
                    found = found >= 0 ? found : text.LastIndexOf(LookFor, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    // IndexOf from the caret; with the caret at the very end this returns -1 and
                    // the wrap below takes over.
                    found = text.IndexOf(LookFor, caret, StringComparison.OrdinalIgnoreCase);
                    found = found >= 0 ? found : text.IndexOf(LookFor, StringComparison.OrdinalIgnoreCase);
                }
                if (found >= 0)
                {
                    // Selects found..found+length; UpdateCaretPosition brings the view up to date
                    // with the caret.
                    textArea.SelectionManager.SetSelection(found, LookFor.Length);
                    textArea.Caret.UpdateCaretPosition();
                }
            }
            // A null message lets callers test the result without a message box; a missing editor
            // or empty search also ends here with found -1.
            if (found < 0 && messageIfNotFound != null)
            {
                MessageBox.Show(viaF3 && _editor != null ? _editor.FindForm() : this, messageIfNotFound, Text);
            }
            return found >= 0;
        }

        private string NotFoundMessage()
        {
            return string.Format("Search text «{0}» not found.", LookFor);
        }

        /// <summary>
        /// Replaces the selection when it is the search text, then finds the next match.
        /// </summary>
        private void Replace()
        {
            TextArea textArea = _editor.ActiveTextAreaControl.TextArea;
            string selected = textArea.SelectionManager.SelectedText;
            // Without a matching selection nothing is replaced, so the first click only finds.
            if (selected.Length > 0 && string.Equals(selected, LookFor, StringComparison.OrdinalIgnoreCase))
            {
                // Takes the match start as the caret minus the selection length, assuming the
                // caret sits at the selection's end: caret 13 with "abc" selected replaces 10..13.
                _editor.Document.Replace(textArea.Caret.Offset - selected.Length, selected.Length, txtReplaceWith.Text);
            }
            FindNext(false, false, NotFoundMessage());
        }

        private void ReplaceAll()
        {
            int count = 0;
            string text = _editor.Document.TextContent;
            // Regex.Escape makes the search literal ("a.b" becomes "a\.b"), and the evaluator's
            // return value is inserted as is, so "$" in the replacement is not a substitution; the
            // evaluator also counts the matches.
            string replaced = LookFor.Length == 0 ? text : Regex.Replace(text, Regex.Escape(LookFor), delegate { count++; return txtReplaceWith.Text; }, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            if (count == 0)
            {
                MessageBox.Show(this, NotFoundMessage(), Text);
                return;
            }
            // One Replace over the whole document; the selection is cleared because its old
            // offsets no longer point at the same text.
            _editor.Document.Replace(0, text.Length, replaced);
            _editor.ActiveTextAreaControl.TextArea.SelectionManager.ClearSelection();
        }

        private void AddButton(Button button, string name, string text, int row, EventHandler click)
        {
            button.Name = name;
            button.Text = text;
            // Rows 0, 1 and 2 land at y = 6, 33 and 60, beside the two text boxes.
            button.SetBounds(318, 6 + row * 27, 94, 24);
            button.Click += click;
            Controls.Add(button);
        }

        /// <summary>
        /// Closing only hides the dialog, so the owner can show it again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is turned into Hide; closing for other reasons, such as the
            // owner or the application closing, disposes the dialog as usual.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
