namespace renrato.Components.common
{
    using System;
    using System.Data.SqlClient;

    public class DataTools
    {
        /// <summary>
        /// True when documents of the function need no flow: the function is not marked as a
        /// workflow function (asymod3.isworkflow other than "1", or no asymod3 row). Runs on the
        /// caller's command (and transaction); the document itself is not consulted.
        /// </summary>
        public static bool IsNoByFlow(string funcno, string DBStr, string where, string table, SqlCommand command)
        {
            object isworkflow = WorkflowMark(command, funcno);
            return isworkflow == null || Convert.ToString(isworkflow).Trim() != "1";
        }

        /// <summary>The function's asymod3.isworkflow, null when it has no asymod3 row.</summary>
        internal static object WorkflowMark(SqlCommand command, string funcno)
        {
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = "select isworkflow from asymod3 where funcno=@funcno";
            command.Parameters.AddWithValue("@funcno", funcno ?? "");
            object isworkflow = command.ExecuteScalar();
            command.Parameters.Clear();
            return isworkflow;
        }
    }
}
