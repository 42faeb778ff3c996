// Stand-in for Microsoft.VisualStudio.DebuggerVisualizers.VisualizerDevelopmentHost (Visual Studio debugger API).
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Shows a visualizer on an object without a debugger, doing the debugger's part: the object
    /// source serializes the target, the visualizer works on the deserialized copy, and
    /// replacements and transferred data go back through the object source to the target.
    /// </summary>
    public class VisualizerDevelopmentHost : IVisualizerObjectProvider, IDialogVisualizerService
    {
        private readonly Type _visualizerType;
        private readonly VisualizerObjectSource _objectSource;
        private readonly bool _replacementOK;

        public VisualizerDevelopmentHost(object objectToVisualize, Type visualizer, Type visualizerObjectSource)
            : this(objectToVisualize, visualizer, visualizerObjectSource, false)
        {
        }

        public VisualizerDevelopmentHost(object objectToVisualize, Type visualizer, Type visualizerObjectSource, bool replacementOK)
        {
            DebuggeeObject = objectToVisualize;
            _visualizerType = visualizer;
            _objectSource = (VisualizerObjectSource)Activator.CreateInstance(visualizerObjectSource);
            _replacementOK = replacementOK;
        }

        /// <summary>
        /// The debugged object: the target, or what replaced it.
        /// </summary>
        public object DebuggeeObject { get; private set; }

        public void ShowVisualizer()
        {
            var visualizer = (DialogDebuggerVisualizer)Activator.CreateInstance(_visualizerType);
            visualizer.ShowFromHost(this, this);
        }

        DialogResult IDialogVisualizerService.ShowDialog(Form form)
        {
            return form.ShowDialog();
        }

        bool IVisualizerObjectProvider.IsObjectReplaceable
        {
            get { return _replacementOK; }
        }

        object IVisualizerObjectProvider.GetObject()
        {
            var data = new MemoryStream();
            _objectSource.GetData(DebuggeeObject, data);
            // An object source that wrote nothing gives no object.
            if (data.Length == 0)
            {
                return null;
            }
            data.Position = 0;
            return new BinaryFormatter().Deserialize(data);
        }

        void IVisualizerObjectProvider.ReplaceObject(object newObject)
        {
            var data = new MemoryStream();
            new BinaryFormatter().Serialize(data, newObject);
            data.Position = 0;
            DebuggeeObject = _objectSource.CreateReplacementObject(DebuggeeObject, data);
        }

        Stream IVisualizerObjectProvider.TransferData(Stream outgoingData)
        {
            // The debugger carries the stream's whole content, wherever its position was left.
            var incoming = new MemoryStream();
            outgoingData.Position = 0;
            outgoingData.CopyTo(incoming);
            incoming.Position = 0;
            var reply = new MemoryStream();
            _objectSource.TransferData(DebuggeeObject, incoming, reply);
            reply.Position = 0;
            return reply;
        }
    }
}
