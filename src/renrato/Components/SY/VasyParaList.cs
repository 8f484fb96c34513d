namespace renrato.Components.SY
{
    using System.Collections;
    using System.Data;
    using com.midarex.elvavan.DataAccessLayer;

    /// <summary>One value of a parameter group (asypara); VAsyparaS holds the group last read.</summary>
    public class VasyParaList
    {
        public static ArrayList VAsyparaS = new ArrayList();

        private string m_pvalue;
        private string m_pvaluedesc;

        public string pvalue
        {
            get { return m_pvalue; }
        }

        public string pvaluedesc
        {
            get { return m_pvaluedesc; }
        }

        /// <summary>
        /// Replaces VAsyparaS with a new list of the values of parameter group parano, in value
        /// order. The list is shared, so a page binds it before the next call replaces it.
        /// </summary>
        public static void GetVAsyparaS(string sysno, string parano, string DBStr)
        {
            DataSet ds = SqlHelper.ExecuteDataset(DBStr, CommandType.Text, "select pvalue,pvaluedesc from asypara where parano=@parano order by pvalue", new System.Data.SqlClient.SqlParameter("@parano", parano ?? ""));
            ArrayList list = new ArrayList();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                VasyParaList para = new VasyParaList();
                para.m_pvalue = row["pvalue"].ToString().Trim();
                para.m_pvaluedesc = row["pvaluedesc"].ToString();
                list.Add(para);
            }
            VAsyparaS = list;
        }
    }
}
