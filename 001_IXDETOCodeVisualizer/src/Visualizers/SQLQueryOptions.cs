/*
 * Holds a connection string, a SQL command, an exception text and a query flag in one object.
 * Serializable lets BinaryFormatter write it. SetExceptionMessage turns an exception chain into
 * the stored text.
 */
using System;
using System.Text;

namespace IXDETO.CodeVisualizer
{
    [Serializable()]
    public class SQLQueryOptions
    {
        string _connectionString;
        string _sqlCommand;
        string _exceptionMessage;
        bool _isQuery;

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public string SQLCommand
        {
            get { return _sqlCommand; }
            set { _sqlCommand = value; }
        }

        public string ExceptionMessage
        {
            get { return _exceptionMessage; }
            set { _exceptionMessage = value; }
        }

        public bool IsQuery
        {
            get { return _isQuery; }
            set { _isQuery = value; }
        }

        public void SetExceptionMessage(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ex.Message);

            // Walks the InnerException chain outermost first, one line per message. For example,
            // an exception wrapping one inner exception gives two lines. Reassigning ex changes
            // only the local reference, not the caller's exception.
            while (ex.InnerException != null)
            {
                sb.AppendLine(ex.InnerException.Message);
                ex = ex.InnerException;
            }

            this.ExceptionMessage = sb.ToString();

        }
    }
}
