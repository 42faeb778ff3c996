// Stand-in for Microsoft.VisualStudio.DebuggerVisualizers.VisualizerObjectSource (Visual Studio debugger API).
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Runs beside the debugged object: writes its data for the visualizer and applies what the
    /// visualizer sends back.
    /// </summary>
    public class VisualizerObjectSource
    {
        /// <summary>
        /// Writes the target binary-serialized; a null target writes nothing.
        /// </summary>
        public virtual void GetData(object target, Stream outgoingData)
        {
            if (target != null)
            {
                new BinaryFormatter().Serialize(outgoingData, target);
            }
        }

        /// <summary>
        /// Reads the object that replaces the target.
        /// </summary>
        public virtual object CreateReplacementObject(object target, Stream incomingData)
        {
            return new BinaryFormatter().Deserialize(incomingData);
        }

        /// <summary>
        /// Applies data sent by the visualizer; an object source that accepts data overrides it.
        /// </summary>
        public virtual void TransferData(object target, Stream incomingData, Stream outgoingData)
        {
            throw new NotSupportedException(GetType().Name + " accepts no transferred data.");
        }
    }
}
