/*
 * Debugger-side view for the SQLQueryOptions built by EFDbContextVisualizerObjectSource. It shows
 * the SQL and its connection string in the form, switches the form to SQL and keeps the text
 * read-only. Any exception message captured in the debuggee is shown as well. On OK with a
 * replaceable target, the same options object is sent back unchanged.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.DebuggerVisualizers;
using IXDETO.CodeVisualizer.ObjectSource;
using IXDETO.CodeVisualizer.Views;

namespace IXDETO.CodeVisualizer.Visualizers
{
    public class EFDbContextVisualizer : DialogDebuggerVisualizer
    {
        public static void TestShowVisualizer(object objectToVisualize)
        {
            VisualizerDevelopmentHost visualizerHost = new VisualizerDevelopmentHost(
                objectToVisualize, 
                typeof(EFDbContextVisualizer), 
                typeof(EFDbContextVisualizerObjectSource), 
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

            // The as cast gives null when the object source sent null, which happens when the
            // target was neither IQueryable nor DbContext; nothing is shown then.
            var queryOptions = objectProvider.GetObject() as SQLQueryOptions;

            if (queryOptions != null)
            {
                using (var displayForm = new FormMainTextEdit())
                {
                    // The editable flag is fixed to false, so the SQL cannot be changed here;
                    // IsQuery is passed straight through.
                    displayForm.Init(queryOptions.SQLCommand, " - EF DbContext Visualizer", queryOptions.ConnectionString, false, queryOptions.IsQuery);
                    displayForm.SetLanguage(SupportedLanguage.SQL);
                    if (!String.IsNullOrEmpty(queryOptions.ExceptionMessage))
                    {
                        displayForm.SetExceptionMessage(queryOptions.ExceptionMessage);
                    }
                    var newTextResult = windowService.ShowDialog(displayForm);

                    if (objectProvider.IsObjectReplaceable && newTextResult == DialogResult.OK)
                    {
                        objectProvider.ReplaceObject(queryOptions);
                    }
                }
            }
        }
    }
}
