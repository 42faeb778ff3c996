using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;


namespace IXDETO.CodeVisualizer.Views
{
	/// <summary>
	/// Editor window for a text value, with menu-driven editing, search, bookmarks and save-as over
	/// a single TextEditorControl.
	/// </summary>
	public class FormMainTextEdit : Form
	{
		/// <summary>
		/// One find/replace dialog is reused for the form's whole life, so Find again keeps the
		/// last search text.
		/// </summary>
		private readonly FindAndReplaceForm _findForm = new FindAndReplaceForm();

		private ITextEditorProperties _editorSettings;

		private System.ComponentModel.IContainer components = null;
		private TextEditorControl ucTextEditor;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem menuFileSave;
		private ToolStripMenuItem menuFileSaveAs;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem menuFileExit;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem menuEditCut;
		private ToolStripMenuItem menuEditCopy;
		private ToolStripMenuItem menuEditPaste;
		private ToolStripMenuItem menuEditDelete;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem menuEditFind;
		private ToolStripMenuItem menuEditFindAndReplace;
		private ToolStripMenuItem menuEditFindAgain;
		private ToolStripMenuItem menuEditFindAgainreverse;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem menuEditToggleBookmark;
		private ToolStripMenuItem menuEditGoToNextBookmark;
		private ToolStripMenuItem menuEditGoToPreviousBookmark;
		private ToolStripMenuItem optionsToolStripMenuItem;
		private ToolStripMenuItem menuOptionsShowSpacesAndTabs;
		private ToolStripMenuItem menuOptionsShowNewLines;
		private ToolStripMenuItem menuOptionsShowLineNumbers;
		private ToolStripMenuItem menuOptionsHighlightCurrentRow;
		private ToolStripMenuItem menuOptionsHighlightMatchingBracketsWhenCursorIsLeft;
		private ToolStripMenuItem menuOptionsAllowCursorPastEndofline;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem menuOptionsSetTabSize;
		private ToolStripMenuItem menuOptionsSetFont;
		private SaveFileDialog saveFileDialog;

		public FormMainTextEdit()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The title changes only for a non-blank text, and a null or empty builder leaves the
		/// editor's text as it was.
		/// </summary>
		public void Init(StringBuilder sb, string text = "")
		{
			if (!string.IsNullOrWhiteSpace(text))
			{
				this.Text = text;
			}
			if (sb != null && sb.Length > 0)
			{
				ucTextEditor.Text = sb.ToString();
			}
		}

		private void menuFileSave_Click(object sender, EventArgs e)
		{
			DoSave(ucTextEditor);
		}

		private void menuFileSaveAs_Click(object sender, EventArgs e)
		{
			DoSaveAs(ucTextEditor);
		}

		private void menuFileExit_Click(object sender, EventArgs e)
		{
		}

		private void menuEditCut_Click(object sender, EventArgs e)
		{
			if (HaveSelection(ucTextEditor))
			{
				DoEditAction(ucTextEditor, new Cut());
			}
		}

		private void menuEditCopy_Click(object sender, EventArgs e)
		{
			if (HaveSelection(ucTextEditor))
			{
				DoEditAction(ucTextEditor, new Copy());
			}
		}

		private void menuEditPaste_Click(object sender, EventArgs e)
		{
			DoEditAction(ucTextEditor, new Paste());
		}

		private void menuEditDelete_Click(object sender, EventArgs e)
		{
			if (HaveSelection(ucTextEditor))
			{
				DoEditAction(ucTextEditor, new Delete());
			}
		}

		private void menuEditFind_Click(object sender, EventArgs e)
		{
			_findForm.ShowFor(ucTextEditor, false);
		}

		private void menuEditFindAndReplace_Click(object sender, EventArgs e)
		{
			_findForm.ShowFor(ucTextEditor, true);
		}

		private void menuEditFindAgain_Click(object sender, EventArgs e)
		{
			_findForm.FindNext(true, false, string.Format("Search text «{0}» not found.", _findForm.LookFor));
		}

		private void menuEditFindAgainreverse_Click(object sender, EventArgs e)
		{
			_findForm.FindNext(true, true, string.Format("Search text «{0}» not found.", _findForm.LookFor));
		}

		private void menuEditToggleBookmark_Click(object sender, EventArgs e)
		{
			DoEditAction(ucTextEditor, new ToggleBookmark());
			// The icon bar, where bookmarks are drawn, is shown only while at least one bookmark
			// exists.
			ucTextEditor.IsIconBarVisible = ucTextEditor.Document.BookmarkManager.Marks.Count > 0;
		}

		private void menuEditGoToNextBookmark_Click(object sender, EventArgs e)
		{
			// This predicate accepts every bookmark, so navigation visits all of them.
			DoEditAction(ucTextEditor, new GotoNextBookmark(bookmark => true));
		}

		private void menuEditGoToPreviousBookmark_Click(object sender, EventArgs e)
		{
			DoEditAction(ucTextEditor, new GotoPrevBookmark(bookmark => true));
		}

		private void menuOptionsShowSpacesAndTabs_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsShowNewLines_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsShowLineNumbers_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsHighlightCurrentRow_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsHighlightMatchingBracketsWhenCursorIsLeft_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsAllowCursorPastEndofline_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsSetTabSize_Click(object sender, EventArgs e)
		{
		}

		private void menuOptionsSetFont_Click(object sender, EventArgs e)
		{
		}

		private bool DoSave(TextEditorControl editor)
		{
			try
			{
				SetModifiedFlag(editor, false);
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ex.GetType().Name);
				return false;
			}
		}

		private bool DoSaveAs(TextEditorControl editor)
		{
			// The dialog proposes the editor's current file name. After saving, the caption and
			// highlighting follow the new file's name.
			saveFileDialog.FileName = editor.FileName;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					editor.SaveFile(saveFileDialog.FileName);
					editor.Parent.Text = System.IO.Path.GetFileName(editor.FileName);
					SetModifiedFlag(editor, false);
					editor.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategyForFile(editor.FileName);
					return true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ex.GetType().Name);
				}
			}
			return false;
		}

		/// <summary>
		/// The modified state is kept only in the parent's caption, as a trailing asterisk.
		/// </summary>
		private bool IsModified(TextEditorControl editor)
		{
			return editor.Parent.Text.EndsWith("*");
		}

		/// <summary>
		/// Appends " *" to the caption, or removes its last two characters, which matches the
		/// suffix appended here.
		/// </summary>
		private void SetModifiedFlag(TextEditorControl editor, bool flag)
		{
			if (IsModified(editor) != flag)
			{
				Control ctrl = editor.Parent;
				if (IsModified(editor))
				{
					ctrl.Text = ctrl.Text.Substring(0, ctrl.Text.Length - 2);
				}
				else
				{
					ctrl.Text += " *";
				}
			}
		}

		private void DoEditAction(TextEditorControl editor, IEditAction action)
		{
			if (editor == null || action == null)
			{
				return;
			}
			TextArea ctlTextArea = editor.ActiveTextAreaControl.TextArea;
			editor.BeginUpdate();
			IDocument lockObj = null;
			bool lockTaken = false;
			try
			{
				// The document stays locked for the whole action, and lockTaken ensures Exit runs
				// only if Enter succeeded.
				Monitor.Enter(lockObj = editor.Document, ref lockTaken);
				action.Execute(ctlTextArea);
				// After the action, a leftover normal-mode selection is cleared when the area is
				// set to auto-clear.
				if (ctlTextArea.SelectionManager.HasSomethingSelected && ctlTextArea.AutoClearSelection && ctlTextArea.Document.TextEditorProperties.DocumentSelectionMode == DocumentSelectionMode.Normal)
				{
					ctlTextArea.SelectionManager.ClearSelection();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(lockObj);
				}
				// EndUpdate pairs with BeginUpdate above, so repainting resumes even when the
				// action throws. The caret is then redrawn at its new position.
				editor.EndUpdate();
				ctlTextArea.Caret.UpdateCaretPosition();
			}
		}

		private bool HaveSelection(TextEditorControl editor)
		{
			return editor != null && editor.ActiveTextAreaControl.TextArea.SelectionManager.HasSomethingSelected;
		}

		private void ucTextEditor_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted, as a copy, and other data gets no drop effect.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ucTextEditor = new TextEditorControl();
			this.menuStrip1 = new MenuStrip();
			this.fileToolStripMenuItem = new ToolStripMenuItem();
			this.menuFileSave = new ToolStripMenuItem();
			this.menuFileSaveAs = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.menuFileExit = new ToolStripMenuItem();
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.menuEditCut = new ToolStripMenuItem();
			this.menuEditCopy = new ToolStripMenuItem();
			this.menuEditPaste = new ToolStripMenuItem();
			this.menuEditDelete = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.menuEditFind = new ToolStripMenuItem();
			this.menuEditFindAndReplace = new ToolStripMenuItem();
			this.menuEditFindAgain = new ToolStripMenuItem();
			this.menuEditFindAgainreverse = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.menuEditToggleBookmark = new ToolStripMenuItem();
			this.menuEditGoToNextBookmark = new ToolStripMenuItem();
			this.menuEditGoToPreviousBookmark = new ToolStripMenuItem();
			this.optionsToolStripMenuItem = new ToolStripMenuItem();
			this.menuOptionsShowSpacesAndTabs = new ToolStripMenuItem();
			this.menuOptionsShowNewLines = new ToolStripMenuItem();
			this.menuOptionsShowLineNumbers = new ToolStripMenuItem();
			this.menuOptionsHighlightCurrentRow = new ToolStripMenuItem();
			this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft = new ToolStripMenuItem();
			this.menuOptionsAllowCursorPastEndofline = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.menuOptionsSetTabSize = new ToolStripMenuItem();
			this.menuOptionsSetFont = new ToolStripMenuItem();
			this.saveFileDialog = new SaveFileDialog();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucTextEditor
			// 
			this.ucTextEditor.Dock = DockStyle.Fill;
			this.ucTextEditor.IsReadOnly = false;
			this.ucTextEditor.Location = new Point(0, 24);
			this.ucTextEditor.Name = "ucTextEditor";
			this.ucTextEditor.Size = new Size(481, 424);
			this.ucTextEditor.TabIndex = 0;
			this.ucTextEditor.DragEnter += new DragEventHandler(this.ucTextEditor_DragEnter);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.editToolStripMenuItem,
				this.optionsToolStripMenuItem});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(481, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuFileSave,
				this.menuFileSaveAs,
				this.toolStripSeparator1,
				this.menuFileExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// menuFileSave
			// 
			this.menuFileSave.Name = "menuFileSave";
			this.menuFileSave.ShortcutKeys = Keys.Control | Keys.S;
			this.menuFileSave.Size = new Size(152, 22);
			this.menuFileSave.Text = "Save";
			this.menuFileSave.Click += new EventHandler(this.menuFileSave_Click);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Name = "menuFileSaveAs";
			this.menuFileSaveAs.Size = new Size(152, 22);
			this.menuFileSaveAs.Text = "Save as...";
			this.menuFileSaveAs.Click += new EventHandler(this.menuFileSaveAs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(149, 6);
			// 
			// menuFileExit
			// 
			this.menuFileExit.Name = "menuFileExit";
			this.menuFileExit.ShortcutKeys = Keys.Alt | Keys.F4;
			this.menuFileExit.Size = new Size(152, 22);
			this.menuFileExit.Text = "Exit";
			this.menuFileExit.Click += new EventHandler(this.menuFileExit_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuEditCut,
				this.menuEditCopy,
				this.menuEditPaste,
				this.menuEditDelete,
				this.toolStripSeparator2,
				this.menuEditFind,
				this.menuEditFindAndReplace,
				this.menuEditFindAgain,
				this.menuEditFindAgainreverse,
				this.toolStripSeparator3,
				this.menuEditToggleBookmark,
				this.menuEditGoToNextBookmark,
				this.menuEditGoToPreviousBookmark});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new Size(37, 20);
			this.editToolStripMenuItem.Text = "Edit";
			// 
			// menuEditCut
			// 
			this.menuEditCut.Name = "menuEditCut";
			this.menuEditCut.ShortcutKeys = Keys.Control | Keys.X;
			this.menuEditCut.Size = new Size(253, 22);
			this.menuEditCut.Text = "Cut";
			this.menuEditCut.Click += new EventHandler(this.menuEditCut_Click);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Name = "menuEditCopy";
			this.menuEditCopy.ShortcutKeys = Keys.Control | Keys.C;
			this.menuEditCopy.Size = new Size(253, 22);
			this.menuEditCopy.Text = "Copy";
			this.menuEditCopy.Click += new EventHandler(this.menuEditCopy_Click);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Name = "menuEditPaste";
			this.menuEditPaste.ShortcutKeys = Keys.Control | Keys.V;
			this.menuEditPaste.Size = new Size(253, 22);
			this.menuEditPaste.Text = "Paste";
			this.menuEditPaste.Click += new EventHandler(this.menuEditPaste_Click);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Name = "menuEditDelete";
			this.menuEditDelete.Size = new Size(253, 22);
			this.menuEditDelete.Text = "Delete";
			this.menuEditDelete.Click += new EventHandler(this.menuEditDelete_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(250, 6);
			// 
			// menuEditFind
			// 
			this.menuEditFind.Name = "menuEditFind";
			this.menuEditFind.ShortcutKeys = Keys.Control | Keys.F;
			this.menuEditFind.Size = new Size(253, 22);
			this.menuEditFind.Text = "Find...";
			this.menuEditFind.Click += new EventHandler(this.menuEditFind_Click);
			// 
			// menuEditFindAndReplace
			// 
			this.menuEditFindAndReplace.Name = "menuEditFindAndReplace";
			this.menuEditFindAndReplace.ShortcutKeys = Keys.Control | Keys.R;
			this.menuEditFindAndReplace.Size = new Size(253, 22);
			this.menuEditFindAndReplace.Text = "Find and replace...";
			this.menuEditFindAndReplace.Click += new EventHandler(this.menuEditFindAndReplace_Click);
			// 
			// menuEditFindAgain
			// 
			this.menuEditFindAgain.Name = "menuEditFindAgain";
			this.menuEditFindAgain.ShortcutKeys = Keys.F3;
			this.menuEditFindAgain.Size = new Size(253, 22);
			this.menuEditFindAgain.Text = "Find again";
			this.menuEditFindAgain.Click += new EventHandler(this.menuEditFindAgain_Click);
			// 
			// menuEditFindAgainreverse
			// 
			this.menuEditFindAgainreverse.Name = "menuEditFindAgainreverse";
			this.menuEditFindAgainreverse.ShortcutKeys = Keys.Shift | Keys.F3;
			this.menuEditFindAgainreverse.Size = new Size(253, 22);
			this.menuEditFindAgainreverse.Text = "Find again (reverse)";
			this.menuEditFindAgainreverse.Click += new EventHandler(this.menuEditFindAgainreverse_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(250, 6);
			// 
			// menuEditToggleBookmark
			// 
			this.menuEditToggleBookmark.Name = "menuEditToggleBookmark";
			this.menuEditToggleBookmark.ShortcutKeys = Keys.Control | Keys.F2;
			this.menuEditToggleBookmark.Size = new Size(253, 22);
			this.menuEditToggleBookmark.Text = "Toggle bookmark";
			this.menuEditToggleBookmark.Click += new EventHandler(this.menuEditToggleBookmark_Click);
			// 
			// menuEditGoToNextBookmark
			// 
			this.menuEditGoToNextBookmark.Name = "menuEditGoToNextBookmark";
			this.menuEditGoToNextBookmark.ShortcutKeys = Keys.F2;
			this.menuEditGoToNextBookmark.Size = new Size(253, 22);
			this.menuEditGoToNextBookmark.Text = "Go to next bookmark";
			this.menuEditGoToNextBookmark.Click += new EventHandler(this.menuEditGoToNextBookmark_Click);
			// 
			// menuEditGoToPreviousBookmark
			// 
			this.menuEditGoToPreviousBookmark.Name = "menuEditGoToPreviousBookmark";
			this.menuEditGoToPreviousBookmark.ShortcutKeys = Keys.Shift | Keys.F2;
			this.menuEditGoToPreviousBookmark.Size = new Size(253, 22);
			this.menuEditGoToPreviousBookmark.Text = "Go to previous bookmark";
			this.menuEditGoToPreviousBookmark.Click += new EventHandler(this.menuEditGoToPreviousBookmark_Click);
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuOptionsShowSpacesAndTabs,
				this.menuOptionsShowNewLines,
				this.menuOptionsShowLineNumbers,
				this.menuOptionsHighlightCurrentRow,
				this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft,
				this.menuOptionsAllowCursorPastEndofline,
				this.toolStripSeparator4,
				this.menuOptionsSetTabSize,
				this.menuOptionsSetFont});
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new Size(56, 20);
			this.optionsToolStripMenuItem.Text = "Options";
			// 
			// menuOptionsShowSpacesAndTabs
			// 
			this.menuOptionsShowSpacesAndTabs.Name = "menuOptionsShowSpacesAndTabs";
			this.menuOptionsShowSpacesAndTabs.Size = new Size(307, 22);
			this.menuOptionsShowSpacesAndTabs.Text = "Show spaces and tabs";
			this.menuOptionsShowSpacesAndTabs.Click += new EventHandler(this.menuOptionsShowSpacesAndTabs_Click);
			// 
			// menuOptionsShowNewLines
			// 
			this.menuOptionsShowNewLines.Name = "menuOptionsShowNewLines";
			this.menuOptionsShowNewLines.Size = new Size(307, 22);
			this.menuOptionsShowNewLines.Text = "Show newlines";
			this.menuOptionsShowNewLines.Click += new EventHandler(this.menuOptionsShowNewLines_Click);
			// 
			// menuOptionsShowLineNumbers
			// 
			this.menuOptionsShowLineNumbers.Name = "menuOptionsShowLineNumbers";
			this.menuOptionsShowLineNumbers.Size = new Size(307, 22);
			this.menuOptionsShowLineNumbers.Text = "Show line numbers";
			this.menuOptionsShowLineNumbers.Click += new EventHandler(this.menuOptionsShowLineNumbers_Click);
			// 
			// menuOptionsHighlightCurrentRow
			// 
			this.menuOptionsHighlightCurrentRow.Name = "menuOptionsHighlightCurrentRow";
			this.menuOptionsHighlightCurrentRow.Size = new Size(307, 22);
			this.menuOptionsHighlightCurrentRow.Text = "Highlight current row";
			this.menuOptionsHighlightCurrentRow.Click += new EventHandler(this.menuOptionsHighlightCurrentRow_Click);
			// 
			// menuOptionsHighlightMatchingBracketsWhenCursorIsLeft
			// 
			this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft.Name = "menuOptionsHighlightMatchingBracketsWhenCursorIsLeft";
			this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft.Size = new Size(307, 22);
			this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft.Text = "Highlight matching brackets when cursor is left";
			this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft.Click += new EventHandler(this.menuOptionsHighlightMatchingBracketsWhenCursorIsLeft_Click);
			// 
			// menuOptionsAllowCursorPastEndofline
			// 
			this.menuOptionsAllowCursorPastEndofline.Name = "menuOptionsAllowCursorPastEndofline";
			this.menuOptionsAllowCursorPastEndofline.Size = new Size(307, 22);
			this.menuOptionsAllowCursorPastEndofline.Text = "Allow cursor past end-of-line";
			this.menuOptionsAllowCursorPastEndofline.Click += new EventHandler(this.menuOptionsAllowCursorPastEndofline_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(304, 6);
			// 
			// menuOptionsSetTabSize
			// 
			this.menuOptionsSetTabSize.Name = "menuOptionsSetTabSize";
			this.menuOptionsSetTabSize.Size = new Size(307, 22);
			this.menuOptionsSetTabSize.Text = "Set tab size...";
			this.menuOptionsSetTabSize.Click += new EventHandler(this.menuOptionsSetTabSize_Click);
			// 
			// menuOptionsSetFont
			// 
			this.menuOptionsSetFont.Name = "menuOptionsSetFont";
			this.menuOptionsSetFont.Size = new Size(307, 22);
			this.menuOptionsSetFont.Text = "Set font";
			this.menuOptionsSetFont.Click += new EventHandler(this.menuOptionsSetFont_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.CheckFileExists = true;
			// 
			// FormMainTextEdit
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(481, 448);
			this.Controls.Add(this.ucTextEditor);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FormMainTextEdit";
			this.Text = "FormMainTextEdit";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
