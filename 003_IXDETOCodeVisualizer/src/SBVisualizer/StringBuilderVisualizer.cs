/*
 * Shows a StringBuilder, the registered target, in the text-edit form and writes edits back. The
 * default VisualizerObjectSource carries the object across. Show fetches it, opens
 * FormMainTextEdit, and on OK with a replaceable object sends the edited value back to the
 * debuggee. TestShowVisualizer runs the same path in a development host outside the debugger.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.DebuggerVisualizers;
using System.Text;
using IXDETO.CodeVisualizer.Views;

[assembly: DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.SBVisualizer.StringBuilderVisualizer),
    typeof(VisualizerObjectSource),
    Target = typeof(StringBuilder),
    Description = "IXDETO.StringBuilder.Code Visualizer")]

namespace IXDETO.CodeVisualizer.SBVisualizer
{
    public class StringBuilderVisualizer : DialogDebuggerVisualizer
    {
        public static void TestShowVisualizer(object objectToVisualize)
        {
            // The final true allows replacement in the test host, so the write-back branch can be
            // exercised.
            VisualizerDevelopmentHost visualizerHost = new VisualizerDevelopmentHost(objectToVisualize, typeof(StringBuilderVisualizer), typeof(VisualizerObjectSource), true);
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

            object data = objectProvider.GetObject();

            if (data != null)
            {
                using (var displayForm = new FormMainTextEdit())
                {
                    // The title suffix depends on whether the data is a StringBuilder; editing is
                    // enabled only when the debugger allows the object to be replaced.
                    displayForm.Init(data.ToString(), (data is StringBuilder) ? " - StringBuilder Visualizer" : " - String Visualizer", "", objectProvider.IsObjectReplaceable, true);
                    var newTextResult = windowService.ShowDialog(displayForm);
                    if (objectProvider.IsObjectReplaceable && newTextResult == DialogResult.OK)
                    {
                        // A StringBuilder is refilled in place with Clear then Append, so the same
                        // instance goes back. Any other data, such as a string, is swapped for the
                        // new text.
                        if (data is StringBuilder)
                        {
                            (data as StringBuilder).Clear();
                            (data as StringBuilder).Append(displayForm.SourceCodeText);
                        }
                        else
                        {
                            data = displayForm.SourceCodeText;
                        }
                        // ReplaceObject sends the value through the object source to replace the
                        // debuggee's object.
                        objectProvider.ReplaceObject(data);
                    }
                }
            }
        }
    }
}
