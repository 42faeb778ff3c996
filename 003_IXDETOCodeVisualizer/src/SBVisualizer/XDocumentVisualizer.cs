/*
 * Shows an XDocument as XML text in the edit form, using XDoccumentVisualizerObjectSource as the
 * object source. When the object is replaceable and the user presses OK, the edited text is
 * binary-serialized as a plain string and sent with TransferData. The object source therefore
 * receives text, not an XDocument, and must rebuild the document itself.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.VisualStudio.DebuggerVisualizers;
using IXDETO.CodeVisualizer.ObjectSource;
using IXDETO.CodeVisualizer.Views;

[assembly: DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.SBVisualizer.XDocumentVisualizer),
    typeof(XDoccumentVisualizerObjectSource),
    Target = typeof(XDocument),
    Description = "IXDETO.Xml Visualizer")]

namespace IXDETO.CodeVisualizer.SBVisualizer
{
    public class XDocumentVisualizer : DialogDebuggerVisualizer
    {
        public static void TestShowVisualizer(object objectToVisualize)
        {
            VisualizerDevelopmentHost visualizerHost = new VisualizerDevelopmentHost(
                objectToVisualize, 
                typeof(XDocumentVisualizer), 
                typeof(XDoccumentVisualizerObjectSource));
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
                    // XDocument.ToString yields indented XML without the declaration, so any
                    // declaration is not part of the edited text.
                    displayForm.Init(data.ToString(), " - Xml Visualizer", "", objectProvider.IsObjectReplaceable, false);
                    displayForm.SetLanguage(SupportedLanguage.XML);
                    var newTextResult = windowService.ShowDialog(displayForm);
                    if (objectProvider.IsObjectReplaceable && newTextResult == DialogResult.OK)
                    {
                        // Only the string is sent; the object source's TransferData override must
                        // deserialize a string from this stream.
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
