/*
 * Turns an Entity Framework query or context into a SQLQueryOptions for display. For an
 * IQueryable, it reflects through the non-public InternalQuery and ObjectQuery properties and
 * hands the resulting ObjectQuery to ObjectContextExtensionMethods. For a DbContext, it takes the
 * store connection string and asks ContextHelper for the SQL commands.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using IXDETO.CodeVisualizer;
using IXDETO.CodeVisualizer.Helpers;

namespace IXDETO.CodeVisualizer.ObjectSource
{
    public static class DbContextExtensionMethods
    {
        public static SQLQueryOptions ToSqlString(this IQueryable queryable)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // If the queryable has no InternalQuery property, GetProperty returns null and the
            // next line throws; EFDbContextVisualizerObjectSource catches that and reports the
            // message.
            PropertyInfo internalQueryProperty = queryable.GetType().GetProperty("InternalQuery", flags);
            object internalQuery = internalQueryProperty.GetValue(queryable);
            PropertyInfo objectQueryProperty = internalQuery.GetType().GetProperty("ObjectQuery", flags);
            object objectQuery = objectQueryProperty.GetValue(internalQuery);
            return ObjectContextExtensionMethods.ToSqlString(objectQuery as ObjectQuery);
        }

        public static SQLQueryOptions ToSqlString(this DbContext dbContext)
        {
            SQLQueryOptions qo = new SQLQueryOptions();
            ObjectContext objectContext = ((IObjectContextAdapter)dbContext).ObjectContext;
            // Uses the provider-level store connection beneath the EntityConnection, so the string
            // is the plain database one.
            qo.ConnectionString = (objectContext.Connection as EntityConnection).StoreConnection.ConnectionString;
            qo.SQLCommand = ContextHelper.GetSQLCommands(objectContext);
            return qo;
        }
    }
}
