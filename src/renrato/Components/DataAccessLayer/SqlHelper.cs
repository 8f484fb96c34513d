/*
 * Hands out SQL Server commands on newly opened connections, optionally inside a transaction, and
 * runs one-off queries into a DataSet. A caller takes a command from GetCommand1 or
 * GetTranCommand1, runs statements on it, then ends it with EndCommand, SqlCommit or SqlRollback,
 * each of which closes the command's connection.
 */
namespace com.midarex.elvavan.DataAccessLayer
{
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Opens the module's SQL Server connections. A command from GetCommand1 or GetTranCommand1 owns
    /// its open connection (and transaction); EndCommand, SqlCommit and SqlRollback close it.
    /// </summary>
    public class SqlHelper
    {
        public static SqlCommand GetCommand1(string connectionString)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            // The connection stays open after this returns, and nothing here closes it, so the
            // caller must release it through EndCommand.
            connection.Open();
            SqlCommand command = connection.CreateCommand();
            command.CommandType = CommandType.Text;
            return command;
        }

        public static SqlCommand GetTranCommand1(string connectionString)
        {
            SqlCommand command = GetCommand1(connectionString);
            // The transaction is started on the command's own connection; SqlCommit and
            // SqlRollback later reach it through command.Transaction.
            command.Transaction = command.Connection.BeginTransaction();
            return command;
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(commandText, connection);
                command.CommandType = commandType;
                if (commandParameters != null)
                {
                    foreach (SqlParameter p in commandParameters)
                    {
                        command.Parameters.Add(p);
                    }
                }
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                // Detaches the caller's parameters, since a SqlParameter can belong to only one
                // command's collection, so the same objects can be passed to a later call.
                command.Parameters.Clear();
                return ds;
            }
        }

        public static void EndCommand(SqlCommand command)
        {
            // The connection is read before the command is disposed so it can still be closed;
            // closing it also rolls back any transaction left uncommitted.
            SqlConnection connection = command.Connection;
            command.Dispose();
            if (connection != null)
            {
                connection.Close();
            }
        }

        public static void SqlCommit(SqlCommand command)
        {
            try
            {
                command.Transaction.Commit();
            }
            finally
            {
                // In finally so the connection closes even when Commit throws.
                EndCommand(command);
            }
        }

        public static void SqlRollback(SqlCommand command)
        {
            try
            {
                command.Transaction.Rollback();
            }
            finally
            {
                EndCommand(command);
            }
        }
    }
}
