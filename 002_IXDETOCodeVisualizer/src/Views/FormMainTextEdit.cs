/*
 * A text editor form built on the ICSharpCode TextEditor, which the visualizers show as a modal
 * dialog. Init loads the text, title, read-only state and an optional connection string. Edit
 * items run clipboard and bookmark actions through DoEditAction, and find items share one find
 * form. Option toggles store the user settings and then reapply them through ApplySettings. The
 * window title doubles as the modified flag: a trailing " *" is added on text changes and cleared
 * by Save, which also ends the dialog with OK. For a query, Execute runs the text and shows each
 * result table on a tab, or shows the failure below the editor.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using IXDETO.CodeVisualizer.Helpers;
using IXDETO.CodeVisualizer.Visualizers;


namespace IXDETO.CodeVisualizer.Views
{
	public class FormMainTextEdit : Form
	{
		/// <summary>
		/// One find form serves every find item, so the search text from Find is still there for
		/// Find again; Dispose releases it.
		/// </summary>
		private readonly FindAndReplaceForm _findForm = new FindAndReplaceForm();

		/// <summary>
		/// The editor's own properties object, taken by ApplySettings, which the constructor calls;
		/// the tab-size item reads and changes it directly.
		/// </summary>
		private ITextEditorProperties _editorSettings;

		/// <summary>
		/// The connection string given to Init, on which the query runs.
		/// </summary>
		private string _connectionString;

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
		private FontDialog fontDialog;
		private ToolStripMenuItem menuQueryExecute;
		private TextBox txtConnectionString;
		private TextBox txtExceptionMessage;
		private TabControl tabResults;

		/// <summary>
		/// The highlighting of every language comes from the syntax modes embedded in this
		/// assembly.
		/// </summary>
		static FormMainTextEdit()
		{
			// Runs once before the first form is built, so the provider is registered before
			// SetLanguage or DoSaveAs ask for a highlighting strategy.
			HighlightingManager.Manager.AddSyntaxModeFileProvider(new AppSyntaxModeProvider());
		}

		public FormMainTextEdit()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because ApplySettings writes into the editor and
			// into the menu checks.
			ApplySettings();
		}

		/// <summary>
		/// The editor's text.
		/// </summary>
		public string SourceCodeText
		{
			// Reads the live editor, so after an edit it returns the edited text rather than the
			// text given to Init.
			get { return ucTextEditor.Text; }
		}

		/// <summary>
		/// Shows the text unmodified, read-only unless editable, with its connection string (when
		/// there is one) above it; the query entry is offered only for a query.
		/// </summary>
		public void Init(string text, string title, string connectionString, bool editable, bool isQuery)
		{
			// Null text becomes empty, and the title is prefixed; for example, " - Code
			// Visualizer" gives "Code Visualizer - Code Visualizer".
			Init(new StringBuilder(text ?? ""), "Code Visualizer" + title);
			ucTextEditor.IsReadOnly = !editable;
			_connectionString = connectionString;
			txtConnectionString.Text = connectionString;
			txtConnectionString.Visible = !string.IsNullOrEmpty(connectionString);
			menuQueryExecute.Visible = isQuery;
			// If TextChanged marked the title while the text was loading, this removes the mark,
			// so the dialog opens unmodified.
			SetModifiedFlag(ucTextEditor, false);
		}

		public void SetLanguage(SupportedLanguage language)
		{
			// The enum member's name is used as the highlighting name, so each SupportedLanguage
			// member must match a syntax mode name that the manager knows.
			ucTextEditor.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategy(language.ToString());
		}

		/// <summary>
		/// Shows the message below the text; an empty message hides it.
		/// </summary>
		public void SetExceptionMessage(string message)
		{
			txtExceptionMessage.Text = message;
			// Null counts as empty, which is how a successful query hides an earlier failure.
			txtExceptionMessage.Visible = !string.IsNullOrEmpty(message);
		}

		/// <summary>
		/// A blank or whitespace title keeps the current one, and a null or empty builder leaves
		/// the editor's text as it was; the builder is only read, through ToString.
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

		/// <summary>
		/// Accepts the edit: the dialog ends with OK.
		/// </summary>
		private void menuFileSave_Click(object sender, EventArgs e)
		{
			// DoSave only clears the modified mark and writes no file; setting OK on the modal
			// form closes it, so the caller can take the text.
			if (DoSave(ucTextEditor))
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void menuFileSaveAs_Click(object sender, EventArgs e)
		{
			// Writes a file but leaves DialogResult alone, so the dialog stays open and this item
			// alone never produces OK.
			DoSaveAs(ucTextEditor);
		}

		private void menuFileExit_Click(object sender, EventArgs e)
		{
			// A Cancel result keeps the visualizers from replacing the target.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Runs the text on the connection string and shows each returned table on its own tab; a
		/// failure is shown one message a line, outermost first.
		/// </summary>
		private void menuQueryExecute_Click(object sender, EventArgs e)
		{
			try
			{
				// Runs the current editor text, not the text given to Init; if this throws, the
				// old result tabs stay as they were.
				DataSet result = ExecuteSQL.DevolveDataSetPorSql(SourceCodeText, _connectionString);
				// Disposing a tab page removes it from its parent's collection, and the loop
				// relies on that to end.
				while (tabResults.TabPages.Count > 0)
				{
					tabResults.TabPages[0].Dispose();
				}
				// Each page is titled with its table's name; a result with no tables leaves the
				// tab control hidden.
				foreach (DataTable table in result.Tables)
				{
					DataGridView grid = new DataGridView();
					grid.Dock = DockStyle.Fill;
					grid.ReadOnly = true;
					grid.DataSource = table;
					TabPage page = new TabPage(table.TableName);
					page.Controls.Add(grid);
					tabResults.TabPages.Add(page);
				}
				tabResults.Visible = tabResults.TabPages.Count > 0;
				SetExceptionMessage(null);
			}
			catch (Exception ex)
			{
				// SQLQueryOptions builds the message text from the exception.
				SQLQueryOptions failure = new SQLQueryOptions();
				failure.SetExceptionMessage(ex);
				SetExceptionMessage(failure.ExceptionMessage);
			}
		}

		private void menuEditCut_Click(object sender, EventArgs e)
		{
			// Cut, Copy and Delete run only when there is a selection; Paste always runs.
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
			// Repeats the search text held by the find form; the forward and reverse items differ
			// only in the second flag.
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
			// exists, so removing the last bookmark hides it.
			ucTextEditor.IsIconBarVisible = ucTextEditor.Document.BookmarkManager.Marks.Count > 0;
		}

		private void menuEditGoToNextBookmark_Click(object sender, EventArgs e)
		{
			// The predicate accepts every bookmark, so any mark is a stop.
			DoEditAction(ucTextEditor, new GotoNextBookmark(bookmark => true));
		}

		private void menuEditGoToPreviousBookmark_Click(object sender, EventArgs e)
		{
			DoEditAction(ucTextEditor, new GotoPrevBookmark(bookmark => true));
		}

		private void menuOptionsShowSpacesAndTabs_Click(object sender, EventArgs e)
		{
			// Each toggle flips the stored setting and saves it at once; ApplySettings then
			// redraws the editor and the menu check from the stored values.
			Properties.Settings.Default.ShowSpaces = !Properties.Settings.Default.ShowSpaces;
			SaveSettings();
		}

		private void menuOptionsShowNewLines_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.ShowEOLMarker = !Properties.Settings.Default.ShowEOLMarker;
			SaveSettings();
		}

		private void menuOptionsShowLineNumbers_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.ShowLineNumbers = !Properties.Settings.Default.ShowLineNumbers;
			SaveSettings();
		}

		private void menuOptionsHighlightCurrentRow_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.HighlightCurrentRow = !Properties.Settings.Default.HighlightCurrentRow;
			SaveSettings();
		}

		private void menuOptionsHighlightMatchingBracketsWhenCursorIsLeft_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.HighlightMatching = !Properties.Settings.Default.HighlightMatching;
			SaveSettings();
		}

		private void menuOptionsAllowCursorPastEndofline_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.AllowCaretBeyondEOL = !Properties.Settings.Default.AllowCaretBeyondEOL;
			SaveSettings();
		}

		/// <summary>
		/// Only a whole number above zero changes the tab width.
		/// </summary>
		private void menuOptionsSetTabSize_Click(object sender, EventArgs e)
		{
			int tabSize;
			// A cancelled prompt returns null, which fails TryParse, as does any non-number; zero
			// and negatives are also skipped. For example, "4" sets a width of 4, while "0" or
			// "abc" changes nothing; the width goes only to the editor, not to the stored
			// settings.
			if (int.TryParse(AskFor("Set tab size", _editorSettings.TabIndent.ToString()), out tabSize) && tabSize > 0)
			{
				_editorSettings.TabIndent = tabSize;
				ucTextEditor.Refresh();
			}
		}

		private void menuOptionsSetFont_Click(object sender, EventArgs e)
		{
			// The dialog starts from the current font, and a cancel leaves the font unchanged.
			fontDialog.Font = ucTextEditor.Font;
			if (fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				ucTextEditor.Font = fontDialog.Font;
			}
		}

		/// <summary>
		/// Asks for one line of text; null when cancelled.
		/// </summary>
		private string AskFor(string caption, string value)
		{
			// The prompt is disposed on return; Enter presses OK through AcceptButton, and closing
			// the window yields Cancel, so the method returns null.
			using (Form prompt = new Form())
			{
				TextBox entry = new TextBox();
				entry.Dock = DockStyle.Top;
				entry.Text = value;
				Button ok = new Button();
				ok.Dock = DockStyle.Bottom;
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				prompt.Text = caption;
				prompt.Controls.Add(entry);
				prompt.Controls.Add(ok);
				prompt.AcceptButton = ok;
				prompt.ClientSize = new Size(240, 50);
				prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
				prompt.StartPosition = FormStartPosition.CenterParent;
				return prompt.ShowDialog(this) == DialogResult.OK ? entry.Text : null;
			}
		}

		private void SaveSettings()
		{
			// Saving before applying keeps the editor showing exactly what was stored.
			Properties.Settings.Default.Save();
			ApplySettings();
		}

		/// <summary>
		/// Puts the kept settings into the editor's options and the menu's checks.
		/// </summary>
		private void ApplySettings()
		{
			Properties.Settings settings = Properties.Settings.Default;
			_editorSettings = ucTextEditor.TextEditorProperties;
			_editorSettings.ShowSpaces = settings.ShowSpaces;
			// One setting drives both spaces and tabs, matching the single menu item.
			_editorSettings.ShowTabs = settings.ShowSpaces;
			_editorSettings.ShowEOLMarker = settings.ShowEOLMarker;
			_editorSettings.ShowLineNumbers = settings.ShowLineNumbers;
			_editorSettings.LineViewerStyle = settings.HighlightCurrentRow ? LineViewerStyle.FullRow : LineViewerStyle.None;
			// A checked item maps to Before, and a cleared one maps to After.
			_editorSettings.BracketMatchingStyle = settings.HighlightMatching ? BracketMatchingStyle.Before : BracketMatchingStyle.After;
			_editorSettings.AllowCaretBeyondEOL = settings.AllowCaretBeyondEOL;
			// These three settings have no menu item; they come only from the stored settings.
			_editorSettings.AutoInsertCurlyBracket = settings.AutoInsertCurlyBracket;
			_editorSettings.CutCopyWholeLine = settings.CutCopyWholeLine;
			_editorSettings.ShowMatchingBracket = settings.ShowMatchingBracket;
			menuOptionsShowSpacesAndTabs.Checked = settings.ShowSpaces;
			menuOptionsShowNewLines.Checked = settings.ShowEOLMarker;
			menuOptionsShowLineNumbers.Checked = settings.ShowLineNumbers;
			menuOptionsHighlightCurrentRow.Checked = settings.HighlightCurrentRow;
			menuOptionsHighlightMatchingBracketsWhenCursorIsLeft.Checked = settings.HighlightMatching;
			menuOptionsAllowCursorPastEndofline.Checked = settings.AllowCaretBeyondEOL;
			ucTextEditor.Refresh();
		}

		/// <summary>
		/// Returns false only if clearing the mark throws, after the error is shown.
		/// </summary>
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
			saveFileDialog.FileName = editor.FileName;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					editor.SaveFile(saveFileDialog.FileName);
					// The form's title becomes the file name without its folder, and the
					// highlighting is then chosen from the new name's extension.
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

		private bool IsModified(TextEditorControl editor)
		{
			// The form's title is the flag: a trailing "*" means modified.
			return editor.Parent.Text.EndsWith("*");
		}

		private void SetModifiedFlag(TextEditorControl editor, bool modified)
		{
			// Nothing changes when the title already matches, so repeated TextChanged events add
			// only one mark.
			if (IsModified(editor) != modified)
			{
				Control ctrl = editor.Parent;
				if (IsModified(editor))
				{
					// Strips the two characters that the else branch appends; for example, "Code
					// Visualizer *" goes back to "Code Visualizer".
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
			// BeginUpdate batches the repaint; the finally block runs EndUpdate and refreshes the
			// caret even if the action throws.
			editor.BeginUpdate();
			try
			{
				// The document stays locked for the whole action.
				lock (editor.Document)
				{
					action.Execute(ctlTextArea);
					// A leftover selection is cleared only when auto-clear is on and the document
					// is in normal selection mode.
					if (ctlTextArea.SelectionManager.HasSomethingSelected && ctlTextArea.AutoClearSelection && ctlTextArea.Document.TextEditorProperties.DocumentSelectionMode == DocumentSelectionMode.Normal)
					{
						ctlTextArea.SelectionManager.ClearSelection();
					}
				}
			}
			finally
			{
				editor.EndUpdate();
				ctlTextArea.Caret.UpdateCaretPosition();
			}
		}

		private bool HaveSelection(TextEditorControl editor)
		{
			// A null editor counts as having no selection.
			return editor != null && editor.ActiveTextAreaControl.TextArea.SelectionManager.HasSomethingSelected;
		}

		private void ucTextEditor_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Only file drops get the copy effect; any other data keeps no effect, so its drop
				// is refused.
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// The first dropped file's text opens in the editor.
		/// </summary>
		private void ucTextEditor_DragDrop(object sender, DragEventArgs e)
		{
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files != null && files.Length > 0)
			{
				// Only the first file is loaded, and it replaces the current text; any other
				// dropped files are ignored.
				ucTextEditor.LoadFile(files[0]);
			}
		}

		private void ucTextEditor_TextChanged(object sender, EventArgs e)
		{
			SetModifiedFlag(ucTextEditor, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				// The find form is not held in components, so it is disposed here directly.
				_findForm.Dispose();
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
			this.fontDialog = new FontDialog();
			this.menuQueryExecute = new ToolStripMenuItem();
			this.txtConnectionString = new TextBox();
			this.txtExceptionMessage = new TextBox();
			this.tabResults = new TabControl();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucTextEditor
			// 
			this.ucTextEditor.AllowDrop = true;
			this.ucTextEditor.Dock = DockStyle.Fill;
			this.ucTextEditor.IsReadOnly = false;
			this.ucTextEditor.Location = new Point(0, 24);
			this.ucTextEditor.Name = "ucTextEditor";
			this.ucTextEditor.Size = new Size(481, 424);
			this.ucTextEditor.TabIndex = 0;
			this.ucTextEditor.DragEnter += new DragEventHandler(this.ucTextEditor_DragEnter);
			this.ucTextEditor.DragDrop += new DragEventHandler(this.ucTextEditor_DragDrop);
			this.ucTextEditor.TextChanged += new EventHandler(this.ucTextEditor_TextChanged);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.editToolStripMenuItem,
				this.optionsToolStripMenuItem,
				this.menuQueryExecute});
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
			// menuQueryExecute
			// 
			this.menuQueryExecute.Name = "menuQueryExecute";
			this.menuQueryExecute.ShortcutKeys = Keys.F5;
			this.menuQueryExecute.Text = "Execute query";
			this.menuQueryExecute.Visible = false;
			this.menuQueryExecute.Click += new EventHandler(this.menuQueryExecute_Click);
			// 
			// txtConnectionString
			// 
			this.txtConnectionString.Dock = DockStyle.Top;
			this.txtConnectionString.Name = "txtConnectionString";
			this.txtConnectionString.ReadOnly = true;
			this.txtConnectionString.Visible = false;
			// 
			// txtExceptionMessage
			// 
			this.txtExceptionMessage.Dock = DockStyle.Bottom;
			this.txtExceptionMessage.ForeColor = Color.DarkRed;
			this.txtExceptionMessage.Multiline = true;
			this.txtExceptionMessage.Name = "txtExceptionMessage";
			this.txtExceptionMessage.ReadOnly = true;
			this.txtExceptionMessage.ScrollBars = ScrollBars.Vertical;
			this.txtExceptionMessage.Size = new Size(481, 60);
			this.txtExceptionMessage.Visible = false;
			// 
			// tabResults
			// 
			this.tabResults.Dock = DockStyle.Bottom;
			this.tabResults.Name = "tabResults";
			this.tabResults.Size = new Size(481, 160);
			this.tabResults.Visible = false;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.CheckFileExists = false;
			// 
			// FormMainTextEdit
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(481, 448);
			this.Controls.Add(this.ucTextEditor);
			this.Controls.Add(this.txtExceptionMessage);
			this.Controls.Add(this.tabResults);
			this.Controls.Add(this.txtConnectionString);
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
