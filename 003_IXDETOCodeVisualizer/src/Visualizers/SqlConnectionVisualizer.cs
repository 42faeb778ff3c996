/*
 * Registers a Visual Studio debugger visualizer for SqlConnection values, paired with an object
 * source that runs in the debugged process and sends back a SQLQueryOptions object. Show reads
 * that object, opens a SQL text editor with the command, connection string and any exception
 * message, and, when allowed and confirmed, serializes the edited text back through TransferData.
 * TestShowVisualizer runs the same flow outside a debugging session.
 */
using System;
using System.IO;
 
using Microsoft.VisualStudio.DebuggerVisualizers;
using IXDETO.CodeVisualizer.ObjectSource;
using IXDETO.CodeVisualizer.Views;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;

[assembly: DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.Visualizers.SqlConnectionVisualizer),
    typeof(SqlConnectionVisualizerObjectSource),
    Target = typeof(SqlConnection),
    Description = "IXDETO.SQL Connection Visualizer")]
 
namespace IXDETO.CodeVisualizer.Visualizers {
    public class SqlConnectionVisualizer : DialogDebuggerVisualizer {
        public static void TestShowVisualizer(object objectToVisualize) {
            // The final true argument makes the object replaceable, so the write-back path can be
            // exercised in testing.
            VisualizerDevelopmentHost visualizerHost = new VisualizerDevelopmentHost(objectToVisualize, typeof(SqlConnectionVisualizer), typeof(SqlConnectionVisualizerObjectSource), true);
            visualizerHost.ShowVisualizer();
        }
 
        protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider) {
            if (windowService == null) {
                throw new ArgumentNullException("windowService");
            }
            if (objectProvider == null) {
                throw new ArgumentNullException("objectProvider");
            }

            // A null or non-SQLQueryOptions result ends the call without showing any UI.
            SQLQueryOptions queryOptions = objectProvider.GetObject() as SQLQueryOptions;
            if (queryOptions == null) return;

            FormMainTextEdit displayForm = new FormMainTextEdit();
            displayForm.Init(queryOptions.SQLCommand, " - SQL Command Visualizer", queryOptions.ConnectionString, objectProvider.IsObjectReplaceable, queryOptions.IsQuery);
            displayForm.SetLanguage(SupportedLanguage.SQL);
            if (!String.IsNullOrEmpty(queryOptions.ExceptionMessage)) {
                displayForm.SetExceptionMessage(queryOptions.ExceptionMessage);
            }
            
            // SourceCodeText is read inside this block, before the form is disposed.
            using (displayForm) {
                
                DialogResult result = windowService.ShowDialog(displayForm);
 
                // Cancelling or closing the dialog discards any edits.
                if (objectProvider.IsObjectReplaceable && result == DialogResult.OK) {
                    // Transfer text back to host.
                    Stream outgoingData = new MemoryStream();
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The edited text is sent as a single serialized string for the object
                    // source's TransferData handler.
                    formatter.Serialize(outgoingData, displayForm.SourceCodeText);
                    objectProvider.TransferData(outgoingData);
                }
                
            }
        }
    }
}
