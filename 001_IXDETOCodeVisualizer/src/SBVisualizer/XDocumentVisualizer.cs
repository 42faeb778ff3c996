/*
 * Shows the text form of a debugged object in the edit dialog with XML highlighting. When
 * replacement is allowed and OK is pressed, it sends the edited text back through TransferData
 * instead of calling ReplaceObject. TestShowVisualizer pairs it with
 * XDoccumentVisualizerObjectSource so it can run outside a debug session.
 */
namespace IXDETO.CodeVisualizer.SBVisualizer
{
    #region references

    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    using IXDETO.CodeVisualizer.ObjectSource;
    using IXDETO.CodeVisualizer.Views;

    using Microsoft.VisualStudio.DebuggerVisualizers;

    #endregion

    public class XDocumentVisualizer : DialogDebuggerVisualizer
    {
        #region methods

        public static void TestShowVisualizer(object objectToVisualize)
        {
            var visualizerHost =
                new VisualizerDevelopmentHost(objectToVisualize, typeof(XDocumentVisualizer), typeof(XDoccumentVisualizerObjectSource));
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
            if (objectToVisualize != null)
            {
                using (var formMainTextEdit = new FormMainTextEdit())
                {
                    formMainTextEdit.Init(objectToVisualize.ToString(), " - Xml Visualizer", "", objectProvider.IsObjectReplaceable, false);
                    // SetLanguage is called after Init, once the text is loaded, to switch the
                    // editor to XML highlighting.
                    formMainTextEdit.SetLanguage(SupportedLanguage.XML);
                    var dialogResult = windowService.ShowDialog(formMainTextEdit);

                    if (objectProvider.IsObjectReplaceable)
                    {
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // The edited string is binary-serialized into a memory stream and
                            // passed to TransferData, which hands the stream to the object source
                            // on the debuggee side rather than replacing the object directly.
                            Stream stream = new MemoryStream();
                            BinaryFormatter formatter = new BinaryFormatter();
                            formatter.Serialize(stream, formMainTextEdit.SourceCodeText);

                            objectProvider.TransferData(stream);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
