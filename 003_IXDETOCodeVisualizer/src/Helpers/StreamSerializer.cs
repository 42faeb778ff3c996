using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IXDETO.CodeVisualizer.Helpers
{
    /// <summary>
    /// Binary serialization shared by the object sources, read back by the visualizer's
    /// GetObject.
    /// </summary>
    public static class StreamSerializer
    {
        /// <summary>
        /// A null object writes nothing, which the visualizer receives as null.
        /// </summary>
        public static void ObjectToStream(Stream outgoingData, object data)
        {
            if (data != null)
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(outgoingData, data);
            }
        }
    }
}
