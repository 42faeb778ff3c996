using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using IXDETO.CodeVisualizer;
using IXDETO.CodeVisualizer.Helpers;
using Microsoft.VisualStudio.DebuggerVisualizers;

namespace IXDETO.CodeVisualizer.ObjectSource
{
    /// <summary>
    /// Runs in the debuggee: turns a SqlCommand (its text and its connection's string) or a
    /// SqlConnection (its string only) into SQLQueryOptions for the SQL visualizers.
    /// </summary>
    public class SqlConnectionVisualizerObjectSource : VisualizerObjectSource
    {
        public override void GetData(object target, Stream outgoingData)
        {
            SQLQueryOptions qo = null;
            if (target is SqlCommand)
            {
                var command = target as SqlCommand;
                qo = new SQLQueryOptions();
                qo.SQLCommand = command.CommandText;
                qo.ConnectionString = command.Connection != null ? command.Connection.ConnectionString : null;
                qo.IsQuery = true;
            }
            else if (target is SqlConnection)
            {
                qo = new SQLQueryOptions();
                qo.ConnectionString = (target as SqlConnection).ConnectionString;
                qo.IsQuery = true;
            }
            StreamSerializer.ObjectToStream(outgoingData, qo);
        }

        /// <summary>
        /// The edited SQL text arrives as a binary-serialized string and becomes the command's
        /// text; a connection has no text to take it.
        /// </summary>
        public override void TransferData(object target, Stream incomingData, Stream outgoingData)
        {
            var sqlText = new BinaryFormatter().Deserialize(incomingData) as string;
            if (target is SqlCommand)
            {
                (target as SqlCommand).CommandText = sqlText;
            }
        }
    }
}
