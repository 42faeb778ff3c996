/*
 * Shows a SqlCommand's SQL in the edit form, using SqlConnectionVisualizerObjectSource, which
 * delivers a SQLQueryOptions. The connection string and any exception message captured in the
 * debuggee appear alongside the SQL, and the form is set to SQL. When the debugger allows
 * replacement and the user presses OK, the edited SQL is binary-serialized as a string for the
 * object source to apply. TestShowVisualizer runs it in a development host with replacement
 * allowed.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.DebuggerVisualizers;
using IXDETO.CodeVisualizer.ObjectSource;
using IXDETO.CodeVisualizer.Views;

[assembly: DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.Visualizers.SqlCommandVisualizer),
    typeof(SqlConnectionVisualizerObjectSource),
    Target = typeof(SqlCommand),
    Description = "IXDETO.SQL Command Visualizer")]

namespace IXDETO.CodeVisualizer.Visualizers
{
    public class SqlCommandVisualizer : DialogDebuggerVisualizer
    {
        public static void TestShowVisualizer(object objectToVisualize)
        {
            VisualizerDevelopmentHost visualizerHost = new VisualizerDevelopmentHost(
                objectToVisualize, 
                typeof(SqlCommandVisualizer), 
                typeof(SqlConnectionVisualizerObjectSource), 
                true);
            visualizerHost.ShowVisualizer();
        }

        protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
        {
            if (windowService == null)
            {
                throw new ArgumentNullException("windowService");
            }
            if (objectProvider == null)
            {
                throw new ArgumentNullException("objectProvider");
            }

            // The as cast gives null if anything other than a SQLQueryOptions arrives, and then no
            // form opens.
            var queryOptions = objectProvider.GetObject() as SQLQueryOptions;

            if (queryOptions != null)
            {
                using (var displayForm = new FormMainTextEdit())
                {
                    // The text is editable when the debugger lets the target change; the edit
                    // travels back through TransferData below.
                    displayForm.Init(queryOptions.SQLCommand, " - SQL Command Visualizer", queryOptions.ConnectionString, objectProvider.IsObjectReplaceable, queryOptions.IsQuery);
                    displayForm.SetLanguage(SupportedLanguage.SQL);
                    if (!String.IsNullOrEmpty(queryOptions.ExceptionMessage))
                    {
                        // Shows a message recorded in the debuggee while the options were being
                        // built.
                        displayForm.SetExceptionMessage(queryOptions.ExceptionMessage);
                    }
                    var newTextResult = windowService.ShowDialog(displayForm);

                    // Cancel, or a target that cannot be replaced, sends nothing back and leaves
                    // the command untouched.
                    if (objectProvider.IsObjectReplaceable && newTextResult == DialogResult.OK)
                    {
                        // The stream holds a single serialized string, which is what the object
                        // source must read back.
                        System.IO.Stream outgoingData = new System.IO.MemoryStream();
                        var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        binaryFormatter.Serialize(outgoingData, displayForm.SourceCodeText);
                        objectProvider.TransferData(outgoingData);
                    }
                }
            }
        }
    }
}
