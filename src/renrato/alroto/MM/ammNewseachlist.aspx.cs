/*
 * Code-behind for a search list page. It loads the heading string for the current function from
 * the apemodseachi setup, binds the lformula repeater to that function's colid, formula and dbid
 * rows, and sets curfunname from asymod3. If asymod3 has no row for the function, curfunname falls
 * back to the "newmode" language string.
 */
namespace renrato.alroto.MM
{
    using System;
    using Components.common;
    using DataAccessLayer = com.midarex.elvavan.DataAccessLayer;

    public class ammNewseachlist : NoFlowPage
    {
        protected System.Web.UI.WebControls.Repeater lformula;
        protected string Hstrt = "";
        protected string curFunc_no = "";
        protected string curfunname = "";
        protected Components.MM.Vammmodset objstrt_h =
            new renrato.Components.MM.Vammmodset();

        private void Page_Load(object sender, EventArgs e)
        {
            string dbstr = (string)Session["DBStr"];
            // The base page load runs before curFunc is read for the heading and the queries
            // below.
            base.Page_Load();
            LoadLanguageTags("PR");
            Hstrt = objstrt_h.Aheadstr(curFunc, "apemodseachi", dbstr);

            System.Data.SqlClient.SqlCommand lCommand = DataAccessLayer.SqlHelper.GetCommand1((string)Session["DBStr"]);

            // Prefixing "" turns a null curFunc into an empty string for the parameter.
            lformula.DataSource = DataAccessLayer.SqlHelper.ExecuteDataset((string)Session["DBStr"], System.Data.CommandType.Text, "select colid,formula,dbid from apemodseachi where modset_no=@modset_no", new System.Data.SqlClient.SqlParameter("@modset_no", "" + curFunc));
            lformula.DataBind();

            lCommand.CommandText = "select funcdesc from asymod3 where funcno=@funcno";
            lCommand.CommandType = System.Data.CommandType.Text;
            lCommand.Parameters.AddWithValue("@funcno", "" + curFunc);
            System.Data.SqlClient.SqlDataReader odr = lCommand.ExecuteReader();

            if (odr.Read())
            {
                curfunname = odr["funcdesc"].ToString();
            }
            else
            {
                curfunname = GetString("newmode");
            }
            // The command is ended once funcdesc has been read, whether or not a row was found.
            DataAccessLayer.SqlHelper.EndCommand(lCommand);

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
