namespace renrato.Components.common
{
    using System.Data.SqlClient;

    /// <summary>
    /// Alerts (asyalert) tell the next step of a document's flow. The steps run in the order of the
    /// flow columns of the document tables: m (the maker), then b, c, d and e.
    /// </summary>
    public class VasyAlert
    {
        private const string Steps = "mbcde";
        private string DBStr = "";

        public string setDBStr
        {
            set { DBStr = value; }
            get { return DBStr; }
        }

        /// <summary>The step after curstep for the function's documents; "" when the flow ends.</summary>
        public string GetNextFlow(SqlCommand command, string funcno, string curstep)
        {
            object isworkflow = DataTools.WorkflowMark(command, funcno);
            int i = Steps.IndexOf(curstep);
            if (isworkflow == null || i < 0 || i + 1 >= Steps.Length)
                return "";
            return Steps.Substring(i + 1, 1);
        }
    }
}
