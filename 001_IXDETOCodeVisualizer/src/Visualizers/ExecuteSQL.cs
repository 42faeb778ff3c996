/*
 * Runs a SQL text against SQL Server and returns the rows in a new DataSet. The connection is
 * opened, filled from, closed and disposed on success. The finally block closes it only if an
 * exception left it open, and the exception still reaches the caller.
 */
using System.Data.SqlClient;
using System.Data;

namespace IXDETO.CodeVisualizer.Visualizers
{
    public class ExecuteSQL
    {

        public static System.Data.DataSet DevolveDataSetPorSql(string sql, string connetionString)
        {

            
            DataSet ds = new DataSet();

            SqlConnection connection = null;
            try
            {
                connection = new SqlConnection(connetionString);

                connection.Open();

                SqlDataAdapter da;

                da = new SqlDataAdapter(sql, connection);
                // Fill adds one table per result set, so a statement that returns no rows leaves
                // the DataSet with no tables.
                da.Fill(ds);

                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                    connection.Dispose();
                }

                da.Dispose();
                connection.Dispose();
                
                return ds;
            }
            finally
            {
                // The null check covers a constructor that threw on a bad connection string; after
                // the success path the state is already Closed.
                if (connection != null && connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                    connection.Dispose();
                }
            }

        }

    }
}
