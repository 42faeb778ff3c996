using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using IXDETO.CodeVisualizer;

namespace IXDETO.CodeVisualizer.ObjectSource
{
    public static class ObjectContextExtensionMethods
    {
        /// <summary>
        /// The SQL the query sends to the store, and the store connection string rather than the EF
        /// metadata one; a null query throws, which the object source catches.
        /// </summary>
        public static SQLQueryOptions ToSqlString(this ObjectQuery objectQuery)
        {
            SQLQueryOptions qo = new SQLQueryOptions();
            qo.SQLCommand = objectQuery.ToTraceString();
            qo.ConnectionString = (objectQuery.Context.Connection as EntityConnection).StoreConnection.ConnectionString;
            qo.IsQuery = true;
            return qo;
        }
    }
}
