/*
 * Runs SQLite commands against a stored connection string. Each call opens its own connection,
 * attaches any parameters and runs one command. ExecuteNonQuery serializes its writes through a
 * static lock shared by every instance, and it turns any exception into a return of 0.
 * ExecuteScalar lets exceptions propagate. ExecuteReader leaves its connection open and hands it
 * to the returned reader, so the caller must dispose that reader to close the connection.
 */
using System.Collections.Generic;
using System.Threading;
using System.Data.SQLite;
using System.Data;
using hU4x3GePSuIEn9q1kR;

namespace MaterialSkin.SQLite
{
    public class SQLiteHelper
    {
        string strConn = string.Empty;
        /// <summary>
        /// Static, so writes are serialized across all helper instances in the process. Reads never
        /// take this lock.
        /// </summary>
        static readonly object writeLock = new object();

        public SQLiteHelper(string conn)
        {
            strConn = conn;
        }

        public SQLiteHelper(string path, string pass)
        {
            // Builds the connection string by formatting path and pass into a format string from
            // the string table.
            strConn = string.Format(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(9468), path, pass);
        }

        public int ExecuteNonQuery(string sql, params SQLiteParameter[] parms)
        {
            using (SQLiteConnection conn = new SQLiteConnection(strConn))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    try
                    {
                        if (parms != null)
                        {
                            cmd.Parameters.AddRange(parms);
                        }
                        conn.Open();
                        // The lock is taken only after Open, so opening connections still runs
                        // concurrently. The finally releases the lock even when execution throws.
                        Monitor.Enter(writeLock);
                        int count;
                        try
                        {
                            count = cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            Monitor.Exit(writeLock);
                        }
                        cmd.Dispose();
                        conn.Close();
                        return count;
                    }
                    catch
                    {
                        // Also catches failures from Open or AddRange. A result of 0 can therefore
                        // mean an error or simply no affected rows.
                        return 0;
                    }
                }
            }
        }

        public object ExecuteScalar(string sql, params SQLiteParameter[] parms)
        {
            using (SQLiteConnection conn = new SQLiteConnection(strConn))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    if (parms != null)
                    {
                        cmd.Parameters.AddRange(parms);
                    }
                    conn.Open();
                    // Returns null when the query yields no rows, and exceptions reach the caller.
                    return cmd.ExecuteScalar();
                }
            }
        }

        public SQLiteDataReader ExecuteReader(string sql, params SQLiteParameter[] parms)
        {
            // This connection is not wrapped in a using. CloseConnection makes closing the reader
            // close the connection, and disposing the command does not close it.
            SQLiteConnection conn = new SQLiteConnection(strConn);

            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                if (parms != null)
                {
                    cmd.Parameters.AddRange(parms);
                }
                conn.Open();
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
        }
    }
}
