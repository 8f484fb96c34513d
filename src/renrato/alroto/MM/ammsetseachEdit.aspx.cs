/*
 * Edit page for search setup that reads editmode, modset_no and flowtype from the query string and
 * binds four repeaters to parameter lists. RDCHK_1 and RDCHK_2 show the SEARCH/RDCHK list,
 * DATATP_1 shows SEARCH/DATATP and DATATP_2 shows SEARCH/DATA1TP.
 */
namespace renrato.alroto.MM
{
    using System;
    using Components.common;

    public class ammsetseachEdit : NoFlowPage
    {
        protected System.Web.UI.WebControls.Repeater RDCHK_1;
        protected System.Web.UI.WebControls.Repeater RDCHK_2;
        protected System.Web.UI.WebControls.Repeater DATATP_1;
        protected System.Web.UI.WebControls.Repeater DATATP_2;
        protected string modset_no = "";
        protected string flowtype = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            // editmode is stored in the inherited leditmode field before the base page load runs.
            leditmode = Request.QueryString["editmode"];
            modset_no = Request.QueryString["modset_no"];
            flowtype = Request.QueryString["flowtype"];
            base.Page_Load();
            LoadLanguageTags("PR");
            // Each repeater is bound right after its GetVAsyparaS call, because the repeaters read
            // the same static VAsyparaS member and so take whichever list was fetched last.
            Components.SY.VasyParaList.GetVAsyparaS("SEARCH", "RDCHK", (string)Session["DBStr"]);
            RDCHK_1.DataSource = Components.SY.VasyParaList.VAsyparaS;
            RDCHK_1.DataBind();
            RDCHK_2.DataSource = Components.SY.VasyParaList.VAsyparaS;
            RDCHK_2.DataBind();
            Components.SY.VasyParaList.GetVAsyparaS("SEARCH", "DATATP", (string)Session["DBStr"]);
            DATATP_1.DataSource = Components.SY.VasyParaList.VAsyparaS;
            DATATP_1.DataBind();
            Components.SY.VasyParaList.GetVAsyparaS("SEARCH", "DATA1TP", (string)Session["DBStr"]);
            DATATP_2.DataSource = Components.SY.VasyParaList.VAsyparaS;
            DATATP_2.DataBind();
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
