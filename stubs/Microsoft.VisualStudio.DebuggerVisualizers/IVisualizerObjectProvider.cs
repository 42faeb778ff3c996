// Stand-in for Microsoft.VisualStudio.DebuggerVisualizers.IVisualizerObjectProvider (Visual Studio debugger API).
using System.IO;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// The visualizer's side of the link to the object being debugged.
    /// </summary>
    public interface IVisualizerObjectProvider
    {
        /// <summary>
        /// True when the debugged value may be replaced or changed.
        /// </summary>
        bool IsObjectReplaceable { get; }

        /// <summary>
        /// A copy of the data the object source wrote for the target.
        /// </summary>
        object GetObject();

        /// <summary>
        /// Replaces the target by this object, through the object source's CreateReplacementObject.
        /// </summary>
        void ReplaceObject(object newObject);

        /// <summary>
        /// Sends the whole stream to the object source's TransferData with the target and returns
        /// what the object source wrote back.
        /// </summary>
        Stream TransferData(Stream outgoingData);
    }
}
