/*
 * Drives FormMainTextEdit, the visualizers' editor dialog, through its public members and named
 * menu items, then checks its text, caption, controls, editor options and saved settings. Each
 * test builds the form with Open, which calls Init as the visualizers do. Item finds menu items by
 * name, and Control finds controls by name at any depth. Tests that need the dialog on screen run
 * their steps from ShowAnd's Shown handler, inside ShowDialog's modal loop. Dialogs the form opens
 * in turn are found and answered by a WinForms timer that polls Application.OpenForms. Option
 * tests write to Properties.Settings.Default and switch the option back in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using IXDETO.CodeVisualizer.Views;
using Xunit;

namespace IXDETO.CodeVisualizer.Tests
{
    /// <summary>
    /// The editor dialog as the visualizers open it (Init, then the menus), under Xvfb.
    /// </summary>
    public class FormMainTextEditTests
    {
        /// <summary>
        /// The caption suffix goes after "Code Visualizer" in the form's caption, as the Init test
        /// shows. Passing editable as false makes the editor read-only, and isQuery decides whether
        /// the Execute item is available.
        /// </summary>
        private static FormMainTextEdit Open(string text, bool editable = true, bool isQuery = false, string connectionString = "")
        {
            var form = new FormMainTextEdit();
            form.Init(text, " - Test", connectionString, editable, isQuery);
            return form;
        }

        /// <summary>
        /// Looks only at the top-level menus and the items directly in their drop-downs. Single
        /// throws when no item, or more than one, has the name, so a renamed item fails the test
        /// right here.
        /// </summary>
        private static ToolStripMenuItem Item(Form form, string name)
        {
            return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(menu => new[] { menu }.Concat(menu.DropDownItems.OfType<ToolStripMenuItem>()))
                .Single(item => item.Name == name);
        }

        internal static void Click(Form form, string menuItem)
        {
            Item(form, menuItem).PerformClick();
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            // The second argument true makes Find search nested controls too. Single makes a
            // missing or duplicated name fail at once instead of returning the wrong control.
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static TextEditorControl Editor(Form form)
        {
            return Control<TextEditorControl>(form, "ucTextEditor");
        }

        /// <summary>
        /// Runs the action on the shown dialog and closes it if the action did not.
        /// </summary>
        private static DialogResult ShowAnd(Form form, Action action)
        {
            // The handler is attached before ShowDialog, because ShowDialog blocks until the form
            // closes. The action therefore runs while the dialog is really on screen. A form the
            // action already ended, for example by Save setting DialogResult, is not closed a
            // second time.
            form.Shown += delegate
            {
                action();
                if (form.DialogResult == DialogResult.None)
                {
                    form.Close();
                }
            };
            return form.ShowDialog();
        }

        /// <summary>
        /// Answers the next dialog (prompt or message) with answer, once it is open, and returns
        /// the text of its controls.
        /// </summary>
        private static Func<string> Answer(Form owner, Action<Form> answer)
        {
            // The timer runs on the UI thread and ticks inside the modal loop of whatever dialog
            // the next click opens, so it must be started before that click. It stops at the first
            // dialog found, so each call answers one dialog. If no dialog ever appeared, the
            // returned function gives null.
            string seen = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Takes the most recently opened visible form other than the owner. The find
                // window is skipped because it stays open beside the form while messages appear.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != owner && f.Visible && !(f is FindAndReplaceForm));
                if (dialog != null)
                {
                    timer.Stop();
                    // Read before answering, while the dialog still has its controls. The caption
                    // comes first, so a message titled Find gives a string starting "Find|".
                    seen = dialog.Text + "|" + string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text));
                    answer(dialog);
                }
            };
            timer.Start();
            return () => seen;
        }

        /// <summary>
        /// Goes through the SelectionManager, so the caret ends at offset + length.
        /// </summary>
        internal static void Select(TextEditorControl editor, int offset, int length)
        {
            editor.ActiveTextAreaControl.TextArea.SelectionManager.SetSelection(offset, length);
        }

        [Fact]
        public void Init_ShowsTheTextReadOnlyWithItsConnectionStringAndOffersTheQuery()
        {
            // With editable false and isQuery true, the editor should be read-only and the Execute
            // item available. The plain second form reverses both.
            using (var form = Open("SELECT 1", false, true, "Data Source=db"))
            {
                Assert.Equal("SELECT 1", form.SourceCodeText);
                Assert.Equal("Code Visualizer - Test", form.Text);
                Assert.True(Editor(form).IsReadOnly);
                Assert.Equal("Data Source=db", Control<TextBox>(form, "txtConnectionString").Text);
                Assert.True(Item(form, "menuQueryExecute").Available);
            }
            using (var form = Open("text"))
            {
                Assert.False(Editor(form).IsReadOnly);
                Assert.False(Item(form, "menuQueryExecute").Available);
            }
        }

        [Fact]
        public void SetLanguage_ColoursTheShownTextFromTheEmbeddedSyntaxModes()
        {
            // Offsets in "select 'x' -- note": 0 is the s of select (keyword, blue), 8 is the x
            // inside the quotes (string, red), 14 is the n of note (comment, green).
            using (var form = Open("select 'x' -- note", false))
            {
                form.SetLanguage(SupportedLanguage.SQL);
                var box = Editor(form).Controls.OfType<RichTextBox>().Single();
                // Moving the selection to read a colour only selects text and does not change it,
                // so it does not trigger recolouring.
                Func<int, int> colourAt = offset => { box.Select(offset, 1); return box.SelectionColor.ToArgb(); };
                // Colours are read only while the form is shown, because the editor is recoloured
                // when it becomes visible.
                ShowAnd(form, () =>
                {
                    Assert.Equal(Color.Blue.ToArgb(), colourAt(0));
                    Assert.Equal(Color.Red.ToArgb(), colourAt(8));
                    Assert.Equal(Color.Green.ToArgb(), colourAt(14));

                    form.SetLanguage(SupportedLanguage.XML);
                    Editor(form).Text = "<a>select</a>";
                    // In "<a>select</a>", offset 1 is the tag name a and should be blue. Offset 4
                    // lies inside select, which should no longer be coloured as an SQL keyword.
                    Assert.Equal(Color.Blue.ToArgb(), colourAt(1));
                    Assert.NotEqual(Color.Blue.ToArgb(), colourAt(4));
                });
            }
        }

        [Fact]
        public void SetExceptionMessage_ShowsTheMessageInTheDialog()
        {
            using (var form = Open("SELECT 1"))
            {
                form.SetExceptionMessage("Invalid object name 'x'.");
                bool shown = false;
                // Visible is read inside the shown dialog, since a control on a form that is not
                // shown reports false.
                ShowAnd(form, () => shown = Control<TextBox>(form, "txtExceptionMessage").Visible);

                Assert.True(shown);
                Assert.Equal("Invalid object name 'x'.", Control<TextBox>(form, "txtExceptionMessage").Text);
            }
        }

        [Fact]
        public void Save_EndsWithOkAndClearsTheModifiedMarkThatAnEditSet()
        {
            using (var form = Open("text"))
            {
                // The caption is caught after the edit but before Save: the edit should add " *",
                // and Save should remove it again.
                string caption = null;
                var result = ShowAnd(form, () =>
                {
                    Editor(form).Text = "edited";
                    caption = form.Text;
                    Click(form, "menuFileSave");
                });

                Assert.Equal("Code Visualizer - Test *", caption);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("Code Visualizer - Test", form.Text);
                Assert.Equal("edited", form.SourceCodeText);
            }
        }

        [Fact]
        public void Exit_ClosesWithoutAccepting()
        {
            using (var form = Open("text"))
            {
                Assert.Equal(DialogResult.Cancel, ShowAnd(form, () => Click(form, "menuFileExit")));
            }
        }

        /// <summary>
        /// Types the name of a file that does not exist yet into the save dialog (under Mono a form of
        /// its own) and saves; a refusal (a message over the dialog) is recorded and the dialog cancelled.
        /// </summary>
        [Fact]
        public void SaveAs_WritesTheTextToANewFile()
        {
            // A random name in the temp folder, so the save dialog is not asked to overwrite an
            // existing file.
            var fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sql");
            string refused = null;
            bool saved = false;
            using (var form = Open("SELECT 1"))
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
                    var controls = dialog == null ? new Control[0] : dialog.Controls.Cast<Control>().ToArray();
                    // Any visible dialog without a combo box is taken as a message over the save
                    // dialog. Its caption is recorded and it is closed.
                    if (dialog != null && !controls.OfType<ComboBox>().Any())
                    {
                        refused = dialog.Text;
                        dialog.Close();
                    }
                    else if (dialog != null && (!saved || refused != null))
                    {
                        controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        var button = controls.OfType<Button>().Single(b => b.Text == (saved ? "Cancel" : "Save"));
                        saved = true;
                        // BeginInvoke makes the click run after this Tick handler returns, not
                        // nested inside it.
                        dialog.BeginInvoke((Action)button.PerformClick);
                    }
                };
                timer.Start();
                ShowAnd(form, () => Click(form, "menuFileSaveAs"));
            }

            Assert.Null(refused);
            Assert.Equal("SELECT 1", File.ReadAllText(fileName));
            File.Delete(fileName);
        }

        [Fact]
        public void CutCopyPasteDelete_EditTheSelection()
        {
            using (var form = Open("abc def"))
            {
                var editor = Editor(form);
                // In "abc def", offsets 0 to 4 are "abc ". Cutting them leaves "def", with the
                // caret at 0. Pasting there restores "abc def".
                Select(editor, 0, 4);
                Click(form, "menuEditCut");
                Assert.Equal("def", form.SourceCodeText);

                Click(form, "menuEditPaste");
                Assert.Equal("abc def", form.SourceCodeText);

                // Copying "def" (offsets 4 to 7) and pasting it over "abc" (0 to 3) gives "def
                // def". Deleting " def" (3 to 7) then leaves "def".
                Select(editor, 4, 3);
                Click(form, "menuEditCopy");
                Select(editor, 0, 3);
                Click(form, "menuEditPaste");
                Assert.Equal("def def", form.SourceCodeText);

                Select(editor, 3, 4);
                Click(form, "menuEditDelete");
                Assert.Equal("def", form.SourceCodeText);
            }
        }

        [Fact]
        public void FindAndFindAgain_SelectTheNextMatchBothWaysAndReportNoMatch()
        {
            using (var form = Open("one two one two"))
            {
                var textArea = Editor(form).ActiveTextAreaControl.TextArea;
                ShowAnd(form, () =>
                {
                    Click(form, "menuEditFind");
                    var find = form.OwnedForms.OfType<FindAndReplaceForm>().Single();
                    // The search text is upper case while the text is lower case, so the matches
                    // found show the search ignores case.
                    Control<TextBox>(find, "txtLookFor").Text = "TWO";
                    Click(form, "menuEditFindAgain");
                    // In "one two one two" the matches are 4 to 7 and 12 to 15. The caret stands
                    // at the end of the selected match, so it moves 7, then 15, then back to 7 for
                    // the reverse search.
                    Assert.Equal(7, textArea.Caret.Offset);
                    Click(form, "menuEditFindAgain");
                    Assert.Equal(15, textArea.Caret.Offset);
                    Click(form, "menuEditFindAgainreverse");
                    Assert.Equal(7, textArea.Caret.Offset);

                    Control<TextBox>(find, "txtLookFor").Text = "three";
                    // Answer must be set up before the click, which blocks in the "not found"
                    // message until Answer closes it.
                    var message = Answer(form, dialog => dialog.Close());
                    Click(form, "menuEditFindAgain");
                    Assert.StartsWith("Find|", message());
                    // After a failed search the previous match "two" at 4 to 7 should still be
                    // selected.
                    Assert.Equal("two", textArea.SelectionManager.SelectedText);
                });
            }
        }

        [Fact]
        public void FindAndReplace_ReplacesTheMatchAndAll()
        {
            using (var form = Open("one two one two"))
            {
                ShowAnd(form, () =>
                {
                    Click(form, "menuEditFindAndReplace");
                    var find = form.OwnedForms.OfType<FindAndReplaceForm>().Single();
                    Control<TextBox>(find, "txtLookFor").Text = "TWO";
                    Control<TextBox>(find, "txtReplaceWith").Text = "2";
                    // With no match selected yet, the first Replace only selects the first "two"
                    // and leaves the text unchanged. The second Replace replaces that selection
                    // with "2".
                    Control<Button>(find, "btnReplace").PerformClick();
                    Assert.Equal("one two one two", form.SourceCodeText);
                    Control<Button>(find, "btnReplace").PerformClick();
                    Assert.Equal("one 2 one two", form.SourceCodeText);

                    Control<TextBox>(find, "txtLookFor").Text = "one";
                    // Replace All changes every "one": "one 2 one two" becomes "2 2 2 two".
                    Control<Button>(find, "btnReplaceAll").PerformClick();
                    Assert.Equal("2 2 2 two", form.SourceCodeText);
                });
            }
        }

        [Fact]
        public void Bookmarks_ToggleAndGoRoundThem()
        {
            using (var form = Open("a\nb\nc\nd\ne"))
            {
                var caret = Editor(form).ActiveTextAreaControl.TextArea.Caret;
                caret.Line = 1;
                Click(form, "menuEditToggleBookmark");
                caret.Line = 3;
                Click(form, "menuEditToggleBookmark");
                caret.Line = 4;
                Click(form, "menuEditToggleBookmark");
                Click(form, "menuEditToggleBookmark");
                Assert.Equal(new[] { 1, 3 }, Editor(form).Document.BookmarkManager.Marks.Select(m => m.LineNumber).OrderBy(l => l));

                caret.Line = 2;
                Click(form, "menuEditGoToNextBookmark");
                Assert.Equal(3, caret.Line);
                Click(form, "menuEditGoToNextBookmark");
                Assert.Equal(1, caret.Line);
                Click(form, "menuEditGoToPreviousBookmark");
                Assert.Equal(3, caret.Line);
            }
        }

        [Fact]
        public void DroppedFile_OpensInTheEditor()
        {
            // A GUID name means the dropped file cannot collide with an existing one.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sql");
            File.WriteAllText(file, "SELECT 3");
            try
            {
                using (var form = Open("text"))
                {
                    var box = Editor(form).Controls.OfType<RichTextBox>().Single();
                    var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                    // OnDragDrop is protected, so reflection calls it on the inner RichTextBox.
                    // This raises the box's DragDrop event, which the editor forwards to its own
                    // OnDragDrop.
                    typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { drop });

                    Assert.Equal("SELECT 3", form.SourceCodeText);
                    Assert.Equal(file, Editor(form).FileName);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("menuOptionsShowSpacesAndTabs", "ShowSpaces")]
        [InlineData("menuOptionsShowNewLines", "ShowEOLMarker")]
        [InlineData("menuOptionsShowLineNumbers", "ShowLineNumbers")]
        [InlineData("menuOptionsHighlightCurrentRow", "HighlightCurrentRow")]
        [InlineData("menuOptionsHighlightMatchingBracketsWhenCursorIsLeft", "HighlightMatching")]
        [InlineData("menuOptionsAllowCursorPastEndofline", "AllowCaretBeyondEOL")]
        public void OptionToggle_FlipsTheEditorOptionAndIsKeptForTheNextDialog(string menuItem, string setting)
        {
            var settings = Properties.Settings.Default;
            bool before = (bool)settings[setting];
            // Joins the values of all ITextEditorProperties properties into one string, so a
            // change to any option makes the strings differ.
            Func<FormMainTextEdit, string> options = f => string.Join(",", typeof(ITextEditorProperties).GetProperties().Select(p => p.GetValue(Editor(f).TextEditorProperties)));
            using (var form = Open("text"))
            {
                string optionsBefore = options(form);
                Click(form, menuItem);
                try
                {
                    Assert.NotEqual(optionsBefore, options(form));
                    Assert.Equal(!before, Item(form, menuItem).Checked);
                    // Reload reads the stored settings again, so the assertion after it proves the
                    // toggle was saved and not only kept in memory.
                    settings.Reload();
                    Assert.Equal(!before, (bool)settings[setting]);
                    // A second dialog opened now should start with the same options and the same
                    // checked state.
                    using (var next = Open("text"))
                    {
                        Assert.Equal(options(form), options(next));
                        Assert.Equal(!before, Item(next, menuItem).Checked);
                    }
                }
                finally
                {
                    // A second click restores the stored setting, so other tests and later runs
                    // start from the same value.
                    Click(form, menuItem);
                }
                Assert.Equal(optionsBefore, options(form));
            }
        }

        [Fact]
        public void Open_AppliesTheSettingsThatHaveNoMenu()
        {
            var settings = Properties.Settings.Default;
            bool before = settings.CutCopyWholeLine;
            // The setting is changed only in memory before Open. The test expects Open to read the
            // setting without any menu action, and finally puts the old value back.
            settings.CutCopyWholeLine = !before;
            try
            {
                using (var form = Open("text"))
                {
                    Assert.Equal(!before, Editor(form).TextEditorProperties.CutCopyWholeLine);
                }
            }
            finally
            {
                settings.CutCopyWholeLine = before;
            }
        }

        [Fact]
        public void SetTabSize_TakesANumberAndIgnoresAWrongEntry()
        {
            using (var form = Open("text"))
            {
                var properties = Editor(form).TextEditorProperties;
                Func<string, Action<Form>> type = entry => dialog =>
                {
                    // The prompt is expected to hold exactly one TextBox and to have an
                    // AcceptButton.
                    dialog.Controls.OfType<TextBox>().Single().Text = entry;
                    dialog.AcceptButton.PerformClick();
                };
                ShowAnd(form, () =>
                {
                    Answer(form, type("8"));
                    Click(form, "menuOptionsSetTabSize");
                    Assert.Equal(8, properties.TabIndent);

                    // "eight" is not a number, so the tab size should stay 8 from the first entry.
                    Answer(form, type("eight"));
                    Click(form, "menuOptionsSetTabSize");
                    Assert.Equal(8, properties.TabIndent);
                });
            }
        }

        [Fact]
        public void ExecuteQuery_FailureIsShownAsTheExceptionMessage()
        {
            // The connection string carries a keyword that is not valid. The query should fail
            // with a message that names it, and no result tab should be added.
            using (var form = Open("SELECT 1", false, true, "Bogus Keyword=1"))
            {
                Click(form, "menuQueryExecute");

                // ToLowerInvariant makes the check ignore the case of the keyword in the message.
                Assert.Contains("bogus keyword", Control<TextBox>(form, "txtExceptionMessage").Text.ToLowerInvariant());
                Assert.Empty(Control<TabControl>(form, "tabResults").TabPages.Cast<TabPage>());
            }
        }
    }
}
