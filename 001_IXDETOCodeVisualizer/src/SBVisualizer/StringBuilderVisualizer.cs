/*
 * Shows a debugged string or StringBuilder as text in an edit dialog. When the debugger allows the
 * object to be replaced and the user confirms with OK, it writes the edited text back. Show reads
 * the object from the provider and fills the form, and only after the dialog closes does it decide
 * whether to write back.
 */
namespace IXDETO.CodeVisualizer.SBVisualizer
{
    #region references

    using System;
    using System.Text;

    using IXDETO.CodeVisualizer.Views;

    using Microsoft.VisualStudio.DebuggerVisualizers;

    #endregion

    public class StringBuilderVisualizer : DialogDebuggerVisualizer
    {
        #region methods

        public static void TestShowVisualizer(object objectToVisualize)
        {
            // The last argument tells the development host the object may be replaced, so the
            // write-back path can also be tried outside a live debug session.
            var visualizerHost =
                new VisualizerDevelopmentHost(objectToVisualize, typeof(StringBuilderVisualizer), typeof(VisualizerObjectSource), true);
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

            var objectToVisualize = objectProvider.GetObject();
            // A null object shows no dialog; the method simply returns.
            if (objectToVisualize != null)
            {
                using (var formMainTextEdit = new FormMainTextEdit())
                {
                    // The caption suffix is chosen from the runtime type, and whether the object
                    // can be replaced is passed on to the form.
                    formMainTextEdit.Init(
                        objectToVisualize.ToString(),
                        objectToVisualize is StringBuilder ? " - StringBuilder Visualizer" : " - String Visualizer",
                        "",
                        objectProvider.IsObjectReplaceable,
                        true);
                    var dialogResult = windowService.ShowDialog(formMainTextEdit);

                    if (objectProvider.IsObjectReplaceable)
                    {
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // A StringBuilder is cleared and refilled in place, so the same
                            // instance is handed back. Any other object, such as a string, is
                            // swapped for the edited text.
                            if (objectToVisualize is StringBuilder)
                            {
                                (objectToVisualize as StringBuilder).Clear();
                                (objectToVisualize as StringBuilder).Append(formMainTextEdit.SourceCodeText);
                            }
                            else
                            {
                                objectToVisualize = formMainTextEdit.SourceCodeText;
                            }

                            objectProvider.ReplaceObject(objectToVisualize);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
