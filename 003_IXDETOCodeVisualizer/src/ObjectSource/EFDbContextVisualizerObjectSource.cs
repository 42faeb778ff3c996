/*
 * Runs in the debuggee: it converts the inspected IQueryable or DbContext into a SQLQueryOptions
 * and serializes it for EFDbContextVisualizer to read. The assembly attributes register this pair
 * for both target types. Any exception raised during conversion is put into a fresh options
 * object, so the visualizer can show the message.
 */
using System;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IXDETO.CodeVisualizer;
using IXDETO.CodeVisualizer.Helpers;
using Microsoft.VisualStudio.DebuggerVisualizers;

[assembly: DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.Visualizers.EFDbContextVisualizer),
    typeof(IXDETO.CodeVisualizer.ObjectSource.EFDbContextVisualizerObjectSource),
    Description = "View AllVisualItemCollection",
    Target = typeof(IQueryable))]
[assembly: DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.Visualizers.EFDbContextVisualizer),
    typeof(IXDETO.CodeVisualizer.ObjectSource.EFDbContextVisualizerObjectSource),
    Description = "IXDETO.EF DbContext Visualizer",
    Target = typeof(DbContext))]

namespace IXDETO.CodeVisualizer.ObjectSource
{
    public class EFDbContextVisualizerObjectSource : VisualizerObjectSource
    {
        public override void GetData(object target, System.IO.Stream outgoingData)
        {
            SQLQueryOptions qo=null;
            try
            {
                // IQueryable is tested first; a target matching neither type leaves qo null, and
                // null is serialized.
                if (target is IQueryable)
                {
                    qo = (target as IQueryable).ToSqlString();
                }
                else if(target is DbContext)
                {
                    qo = (target as DbContext).ToSqlString();
                }
            }
            catch (Exception ex)
            {
                qo = new SQLQueryOptions();
                qo.SetExceptionMessage(ex);
            }
            StreamSerializer.ObjectToStream(outgoingData, qo);
        }
    }
}
