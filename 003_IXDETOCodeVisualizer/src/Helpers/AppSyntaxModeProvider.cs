/*
 * Supplies syntax-highlighting definitions to the text editor from resources embedded in the
 * running assembly. The constructor reads the index resource once into a list of modes. The editor
 * then asks for each mode's definition file, which is opened from the same assembly under the same
 * namespace prefix plus the mode's file name.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using ICSharpCode.TextEditor.Document;

namespace IXDETO.CodeVisualizer.Helpers
{
    public class AppSyntaxModeProvider : ISyntaxModeFileProvider
    {
        List<SyntaxMode> syntaxModes;
        public ICollection<SyntaxMode> SyntaxModes
        {
            get
            {
                return syntaxModes;
            }
        }

        public AppSyntaxModeProvider()
        {
            Assembly assemly = Assembly.GetExecutingAssembly();

            Stream syntaxModeStream = assemly.GetManifestResourceStream("IXDETO.CodeVisualizer.Helpers.SyntaxModes.xml");
            if (syntaxModeStream != null)
            {
                syntaxModes = SyntaxMode.GetSyntaxModes(syntaxModeStream);
            }
            else
            {
                // If the index resource is absent, the list is empty rather than null, so the
                // editor sees no modes.
                syntaxModes = new List<SyntaxMode>();
            }
        }

        public XmlTextReader GetSyntaxModeFile(SyntaxMode syntaxMode)
        {
            Assembly assemly = Assembly.GetExecutingAssembly();
            Stream syntaxModeStream = assemly.GetManifestResourceStream("IXDETO.CodeVisualizer.Helpers." + syntaxMode.FileName);
            return new XmlTextReader(syntaxModeStream);
        }

        /// <summary>
        /// Does nothing: the list is fixed once the constructor has run.
        /// </summary>
        public void UpdateSyntaxModeList()
        {
        }
    }
}
