/*
 * Runs each debugger visualizer through VisualizerDevelopmentHost and uses a dialog double in
 * place of the user. The double records what the form displays. It then replaces the editor text
 * by select-all and clipboard paste, and closes the form with a menu click. Show calls the
 * visualizer's non-public Show method by reflection and unwraps any exception. Each test then
 * checks what the dialog showed and what the provider or the target holds afterwards. The tests
 * touch real forms and the clipboard, so they run one at a time.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using IXDETO.CodeVisualizer.ObjectSource;
using IXDETO.CodeVisualizer.SBVisualizer;
using IXDETO.CodeVisualizer.Views;
using IXDETO.CodeVisualizer.Visualizers;
using Microsoft.VisualStudio.DebuggerVisualizers;
using VisualizerExample;
using Xunit;

// The tests open WinForms dialogs; they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXDETO.CodeVisualizer.Tests
{
    /// <summary>
    /// Each visualizer runs against the development host as its object provider (the debugger's
    /// part); a double stands for the dialog and the user.
    /// </summary>
    public class VisualizerTests
    {
        /// <summary>
        /// Records what the dialog shows, then, with the dialog open, types NewText over the editor
        /// text as a user does (select all, paste) and ends with Save (Result OK) or Exit.
        /// </summary>
        private class DialogDouble : IDialogVisualizerService
        {
            /// <summary>
            /// When null, no text is typed and the double only clicks Save or Exit.
            /// </summary>
            public string NewText;
            /// <summary>
            /// OK clicks menuFileSave; any other value clicks menuFileExit, which leaves the target
            /// as it was.
            /// </summary>
            public DialogResult Result = DialogResult.OK;
            /// <summary>
            /// Captured before the form opens, so it holds the text as the visualizer filled it,
            /// not as edited.
            /// </summary>
            public string Shown;
            /// <summary>
            /// Stays null when ShowDialog is never called, which the null-target theory relies on.
            /// </summary>
            public string Title;
            /// <summary>
            /// Covers every nested control, so tests can find values shown outside the editor, such
            /// as the connection string.
            /// </summary>
            public string AllText;

            /// <summary>
            /// The cast fails with InvalidCastException for any form other than FormMainTextEdit.
            /// </summary>
            public DialogResult ShowDialog(Form form)
            {
                var editor = (FormMainTextEdit)form;
                Shown = editor.SourceCodeText;
                Title = editor.Text;
                AllText = Texts(editor);
                // The steps must run once the form is visible, because ShowDialog below blocks
                // until the form closes. This handler's closing click is what lets ShowDialog
                // return.
                form.Shown += delegate
                {
                    if (NewText != null)
                    {
                        // Selecting from 0 to the full length makes the paste replace the whole
                        // text instead of inserting into it.
                        FormMainTextEditTests.Select(FormMainTextEditTests.Editor(form), 0, editor.SourceCodeText.Length);
                        Clipboard.SetText(NewText);
                        FormMainTextEditTests.Click(form, "menuEditPaste");
                    }
                    FormMainTextEditTests.Click(form, Result == DialogResult.OK ? "menuFileSave" : "menuFileExit");
                };
                // Returns whatever result the menu handler that closed the form set.
                return form.ShowDialog();
            }

            /// <summary>
            /// Builds the text depth-first: each control's text, a newline, then its children's
            /// texts. For example, form "A" with a child "B" gives "A\nB\n".
            /// </summary>
            private static string Texts(Control control)
            {
                return control.Text + "\n" + string.Concat(control.Controls.Cast<Control>().Select(Texts));
            }
        }

        /// <summary>
        /// The replaceable flag goes to the host and decides whether the visualizer may write back
        /// to the target. The returned provider lets a test read the object afterwards.
        /// </summary>
        private static IVisualizerObjectProvider Show(DialogDebuggerVisualizer visualizer, object target, Type objectSource, DialogDouble dialog, bool replaceable = true)
        {
            var provider = (IVisualizerObjectProvider)new VisualizerDevelopmentHost(target, visualizer.GetType(), objectSource, replaceable);
            try
            {
                // Reflection wraps anything thrown inside Invoke in TargetInvocationException.
                typeof(DialogDebuggerVisualizer).GetMethod("Show", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(visualizer, new object[] { dialog, provider });
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the inner exception with its own stack trace, so an assertion or
                // visualizer failure reports as itself.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
            return provider;
        }

        /// <summary>
        /// The four cases are: builder accepted, string accepted, edit cancelled, and target not
        /// replaceable. Only the first two change the text.
        /// </summary>
        [Theory]
        [InlineData(true, DialogResult.OK, true, "edited")]
        [InlineData(false, DialogResult.OK, true, "edited")]
        [InlineData(true, DialogResult.Cancel, true, "text")]
        [InlineData(false, DialogResult.OK, false, "text")]
        public void StringBuilderVisualizer_WritesBackOnlyAnAcceptedEditOfAReplaceableTarget(bool builder, DialogResult result, bool replaceable, string expected)
        {
            // Both kinds of target start as "text", so only the type and the dialog choice differ
            // between cases.
            object target = builder ? (object)new StringBuilder("text") : "text";
            var dialog = new DialogDouble { NewText = "edited", Result = result };

            var provider = Show(new StringBuilderVisualizer(), target, typeof(VisualizerObjectSource), dialog, replaceable);

            Assert.Equal("text", dialog.Shown);
            Assert.Contains(builder ? "StringBuilder Visualizer" : "String Visualizer", dialog.Title);
            var after = provider.GetObject();
            // Write-back keeps the target's type: a StringBuilder stays a StringBuilder and a
            // string stays a string.
            Assert.IsType(target.GetType(), after);
            Assert.Equal(expected, after.ToString());
        }

        [Fact]
        public void CodeVisualizer_ShowsTheStringAndReplacesItWithTheAcceptedEdit()
        {
            var dialog = new DialogDouble { NewText = "SELECT 2" };

            var provider = Show(new CodeVisualizer.Visualizers.CodeVisualizer(), "SELECT 1", typeof(VisualizerObjectSource), dialog);

            Assert.Equal("SELECT 1", dialog.Shown);
            Assert.Equal("SELECT 2", provider.GetObject());
        }

        [Fact]
        public void XDocumentVisualizer_AcceptedEditChangesTheTargetDocument()
        {
            // The edit swaps in a different root element, so finding the order element proves the
            // document the test holds was changed.
            var document = XDocument.Parse("<customers><customer>Rui</customer></customers>");
            var original = document.ToString();
            var dialog = new DialogDouble { NewText = "<orders><order>7</order></orders>" };

            Show(new XDocumentVisualizer(), document, typeof(XDoccumentVisualizerObjectSource), dialog);

            Assert.Equal(original, dialog.Shown);
            Assert.Equal("7", document.Root.Element("order").Value);
        }

        [Fact]
        public void SqlCommandVisualizer_ShowsSqlAndConnectionAndSendsTheEditIntoTheCommand()
        {
            // The connection is never opened; the visualizer only reads the command text and the
            // connection string.
            var command = new SqlCommand("SELECT Id FROM Customers", new SqlConnection(ShopContext.ConnectionString));
            var dialog = new DialogDouble { NewText = "SELECT Name FROM Customers" };

            var provider = Show(new SqlCommandVisualizer(), command, typeof(SqlConnectionVisualizerObjectSource), dialog);

            Assert.Equal("SELECT Id FROM Customers", dialog.Shown);
            Assert.Contains(ShopContext.ConnectionString, dialog.AllText);
            // After the dialog, the provider holds a SQLQueryOptions flagged as a query rather
            // than the command itself.
            Assert.True(((SQLQueryOptions)provider.GetObject()).IsQuery);
            Assert.Equal("SELECT Name FROM Customers", command.CommandText);
        }

        [Fact]
        public void SqlConnectionVisualizer_ShowsTheConnectionStringWithoutText()
        {
            var connection = new SqlConnection(ShopContext.ConnectionString);
            var dialog = new DialogDouble();

            Show(new SqlConnectionVisualizer(), connection, typeof(SqlConnectionVisualizerObjectSource), dialog);

            // A connection has no SQL text, so the editor is empty. The connection string appears
            // elsewhere on the form and remains unchanged after Save.
            Assert.Equal("", dialog.Shown);
            Assert.Contains(ShopContext.ConnectionString, dialog.AllText);
            Assert.Equal(ShopContext.ConnectionString, connection.ConnectionString);
        }

        [Fact]
        public void EFDbContextVisualizer_ShowsTheSqlOfAQueryWithItsStoreConnection()
        {
            // The query is never run; StartsWith("R") is expected to appear in the generated SQL
            // as LIKE N'R%'.
            var query = ShopContext.Create().Customers.Where(c => c.Name.StartsWith("R"));
            var dialog = new DialogDouble { Result = DialogResult.Cancel };

            var provider = Show(new EFDbContextVisualizer(), query, typeof(EFDbContextVisualizerObjectSource), dialog);

            Assert.Contains("FROM [dbo].[Customers] AS [Extent1]", dialog.Shown);
            Assert.Contains("LIKE N'R%'", dialog.Shown);
            Assert.Contains(ShopContext.ConnectionString, dialog.AllText);
            Assert.True(((SQLQueryOptions)provider.GetObject()).IsQuery);
        }

        [Fact]
        public void EFDbContextVisualizer_ShowsAFailingQueryBuildAsTheExceptionMessage()
        {
            var context = ShopContext.Create();
            var query = context.Customers.Where(c => c.Name == "Rui");
            // Disposing the context before the visualizer builds the SQL makes that build fail.
            // The failure's message must then appear on the form.
            context.Dispose();
            var dialog = new DialogDouble();

            Show(new EFDbContextVisualizer(), query, typeof(EFDbContextVisualizerObjectSource), dialog);

            Assert.Contains("disposed", dialog.AllText);
        }

        [Fact]
        public void EFDbContextVisualizer_ListsTheStatementsSaveChangesWouldRun()
        {
            var dialog = new DialogDouble { Result = DialogResult.Cancel };

            var provider = Show(new EFDbContextVisualizer(), ShopContext.CreateWithChanges(), typeof(EFDbContextVisualizerObjectSource), dialog);

            // Each statement comes first, then one comment line per parameter, then a blank line.
            // The final "" comes from the trailing newline.
            var expected = new[]
            {
                "INSERT [dbo].[Customers] ([Name])", "VALUES (@0)", "-- @0: 'Ana' (Type = String)", "",
                "UPDATE [dbo].[Customers]", "SET [Name] = @0", "WHERE [Id] = @1", "-- @0: 'Rui Costa' (Type = String)", "-- @1: '1' (Type = Int32)", "",
                "DELETE [dbo].[Orders]", "WHERE [Id] = @0", "-- @0: '7' (Type = Int32)", "", ""
            };
            // Normalises line endings so the split matches the expected lines on any newline
            // style.
            Assert.Equal(expected, dialog.Shown.Replace("\r\n", "\n").Split('\n'));
            // A list of pending changes is flagged as not a query, unlike the query cases above.
            Assert.False(((SQLQueryOptions)provider.GetObject()).IsQuery);
        }

        [Theory]
        [InlineData(typeof(StringBuilderVisualizer), typeof(VisualizerObjectSource))]
        [InlineData(typeof(CodeVisualizer.Visualizers.CodeVisualizer), typeof(VisualizerObjectSource))]
        [InlineData(typeof(XDocumentVisualizer), typeof(XDoccumentVisualizerObjectSource))]
        [InlineData(typeof(SqlCommandVisualizer), typeof(SqlConnectionVisualizerObjectSource))]
        [InlineData(typeof(SqlConnectionVisualizer), typeof(SqlConnectionVisualizerObjectSource))]
        [InlineData(typeof(EFDbContextVisualizer), typeof(EFDbContextVisualizerObjectSource))]
        public void Visualizers_OpenNoDialogForANullTarget(Type visualizer, Type objectSource)
        {
            var dialog = new DialogDouble();

            // Each visualizer gets a null target with its matching object source, and none may
            // open the dialog.
            Show((DialogDebuggerVisualizer)Activator.CreateInstance(visualizer), null, objectSource, dialog);

            Assert.Null(dialog.Title);
        }

        [Fact]
        public void SQLQueryOptions_SetExceptionMessage_FlattensTheChainOneMessageALine()
        {
            // The preset value must be replaced, not appended to.
            var options = new SQLQueryOptions { ExceptionMessage = "earlier" };

            options.SetExceptionMessage(new InvalidOperationException("outer", new ArgumentException("middle", new Exception("inner"))));

            // Messages run from outermost to innermost, and each one ends with
            // Environment.NewLine, the last included.
            Assert.Equal("outer" + Environment.NewLine + "middle" + Environment.NewLine + "inner" + Environment.NewLine, options.ExceptionMessage);
        }
    }
}
