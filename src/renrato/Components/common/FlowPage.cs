namespace renrato.Components.common
{
    using System.Data.SqlClient;
    using com.midarex.elvavan.DataAccessLayer;

    /// <summary>
    /// Base of the pages of documents that pass through a flow. A document whose flow history
    /// already holds steps is shown read-only (leditmode "0") unless the page is opened from the
    /// flow itself (flowtype given).
    /// </summary>
    public class FlowPage : NoFlowPage
    {
        protected string flowtype = "";

        protected void Page_Load(string table, string histtable, string keyfield, string keyvalue)
        {
            Page_Load();
            if (keyvalue == null || keyvalue.Length == 0 || (flowtype != null && flowtype.Length > 0))
                return;
            SqlCommand command = SqlHelper.GetCommand1((string)Session["DBStr"]);
            try
            {
                command.CommandText = "select count(*) from [" + histtable.Replace("]", "]]") + "] where [" + keyfield.Replace("]", "]]") + "]=@keyvalue";
                command.Parameters.AddWithValue("@keyvalue", keyvalue);
                if (System.Convert.ToInt32(command.ExecuteScalar()) > 0)
                    leditmode = "0";
            }
            finally
            {
                SqlHelper.EndCommand(command);
            }
        }
    }
}
