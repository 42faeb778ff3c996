/*
 * Moves an XDocument between the debugged program and a debugger visualizer as XML text. GetData
 * writes the document's string form with BinaryFormatter, and TransferData reads a string back,
 * parses it and puts its nodes into the same target document. Targets that are not an XDocument
 * are skipped.
 */
using Microsoft.VisualStudio.DebuggerVisualizers;
using System.Xml.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IXDETO.CodeVisualizer.ObjectSource
{
    public class XDoccumentVisualizerObjectSource : VisualizerObjectSource
    {

        public override void TransferData(object target, Stream incomingData, Stream outgoingData)
        {
            if (target is XDocument)
            {
                var bf = new BinaryFormatter();                
                // If the stream holds no string, the cast yields null and XDocument.Parse throws.
                var xmlString = bf.Deserialize(incomingData) as string;                
                // Parsing into a separate document first means malformed XML throws before the
                // target loses its nodes.
                var doc = XDocument.Parse(xmlString);               
                ((XDocument)target).ReplaceNodes(doc.Nodes());
            }
        }


        public override void GetData(object target, Stream outgoingData)
        {
            if (target != null)
            {
                if (target is XDocument)
                {
                    var bf = new BinaryFormatter();
                    bf.Serialize(outgoingData, ((XDocument)target).ToString());
                }
            }
        }


    }




}
