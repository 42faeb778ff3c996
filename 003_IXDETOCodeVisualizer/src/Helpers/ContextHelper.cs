using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Globalization;
using System.Linq;
using System.Text;

namespace IXDETO.CodeVisualizer.Helpers
{
    /// <summary>
    /// Writes out the statements SaveChanges would send for the pending changes of a context.
    /// </summary>
    public static class ContextHelper
    {
        /// <summary>
        /// One INSERT, UPDATE or DELETE per added, modified or deleted entity, on the table and
        /// columns its mapping names; each value is a parameter listed under its statement.
        /// </summary>
        public static string GetSQLCommands(ObjectContext objectContext)
        {
            // SaveChanges first detects the changes made to plain entities, and so does this list.
            objectContext.DetectChanges();
            var containerMapping = objectContext.MetadataWorkspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single();
            var sb = new StringBuilder();
            foreach (var entry in objectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted))
            {
                // Relationships are written through the foreign key columns of the entities.
                if (entry.IsRelationship)
                {
                    continue;
                }
                var fragment = containerMapping.EntitySetMappings.Single(m => m.EntitySet.Name == entry.EntitySet.Name)
                    .EntityTypeMappings.SelectMany(m => m.Fragments).First();
                var columns = fragment.PropertyMappings.OfType<ScalarPropertyMapping>().ToDictionary(m => m.Property.Name, m => m.Column);
                var table = "[" + fragment.StoreEntitySet.Schema + "].[" + fragment.StoreEntitySet.Table + "]";
                var values = new List<object>();
                if (entry.State == EntityState.Added)
                {
                    // Identity and computed columns are filled by the store.
                    var inserted = columns.Where(c => c.Value.StoreGeneratedPattern == StoreGeneratedPattern.None).ToList();
                    sb.AppendLine("INSERT " + table + " (" + string.Join(", ", inserted.Select(c => "[" + c.Value.Name + "]")) + ")");
                    sb.AppendLine("VALUES (" + string.Join(", ", inserted.Select(c => AddParameter(values, entry.CurrentValues[c.Key]))) + ")");
                }
                else
                {
                    if (entry.State == EntityState.Modified)
                    {
                        sb.AppendLine("UPDATE " + table);
                        sb.AppendLine("SET " + string.Join(", ", entry.GetModifiedProperties().Select(p => "[" + columns[p].Name + "] = " + AddParameter(values, entry.CurrentValues[p]))));
                    }
                    else
                    {
                        sb.AppendLine("DELETE " + table);
                    }
                    sb.AppendLine("WHERE " + string.Join(" AND ", entry.EntityKey.EntityKeyValues.Select(k => "[" + columns[k.Key].Name + "] = " + AddParameter(values, k.Value))));
                }
                for (int i = 0; i < values.Count; i++)
                {
                    var value = values[i];
                    sb.AppendLine(value == null || value is DBNull
                        ? string.Format("-- @{0}: NULL", i)
                        : string.Format(CultureInfo.InvariantCulture, "-- @{0}: '{1}' (Type = {2})", i, value, value.GetType().Name));
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        private static string AddParameter(List<object> values, object value)
        {
            values.Add(value);
            return "@" + (values.Count - 1);
        }
    }
}
