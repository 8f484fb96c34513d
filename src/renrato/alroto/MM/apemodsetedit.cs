/*
 * Prepares the module-set edit page. It reads editmode, modset_no and flowtype from the query
 * string and runs the NoFlowPage load with the PR language tags. It then fills four repeaters with
 * parameter lists under the SEARCH group, fetched from the session database.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace renrato.alroto.MM
{
	/// <summary>
	/// apemodsetedit 的摘要说明。
	/// </summary>
	public class apemodsetedit : renrato.Components.common.NoFlowPage
	{
		protected System.Web.UI.WebControls.Repeater RDCHK_1;
		protected System.Web.UI.WebControls.Repeater RDCHK_2;
		protected System.Web.UI.WebControls.Repeater DATATP_1;
		protected System.Web.UI.WebControls.Repeater DATATP_2;
		/// <summary>
		/// Becomes null rather than empty when the query string omits modset_no.
		/// </summary>
		protected string modset_no="";
		protected string flowtype="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// 在此处放置用户代码以初始化页面
			leditmode=Request.QueryString["editmode"];
			modset_no=Request.QueryString["modset_no"];
			flowtype=Request.QueryString["flowtype"];

			base.Page_Load();
			base.LoadLanguageTags("PR");
			// GetVAsyparaS fills the shared VasyParaList.VAsyparaS, so each repeater is bound
			// right after its own call, while that member still holds the matching list.
			renrato.Components.SY.VasyParaList.GetVAsyparaS("SEARCH","RDCHK",(string)Session["DBStr"]);
			RDCHK_1.DataSource = renrato.Components.SY.VasyParaList.VAsyparaS;
			RDCHK_1.DataBind();

			// Fetches the same RDCHK list again for the second repeater.
			renrato.Components.SY.VasyParaList.GetVAsyparaS("SEARCH","RDCHK",(string)Session["DBStr"]);
			RDCHK_2.DataSource = renrato.Components.SY.VasyParaList.VAsyparaS;
			RDCHK_2.DataBind();

			renrato.Components.SY.VasyParaList.GetVAsyparaS("SEARCH","DATATP",(string)Session["DBStr"]);
			DATATP_1.DataSource = renrato.Components.SY.VasyParaList.VAsyparaS;
			DATATP_1.DataBind();

			// The second data-type repeater uses the DATA1TP list, not DATATP.
			renrato.Components.SY.VasyParaList.GetVAsyparaS("SEARCH","DATA1TP",(string)Session["DBStr"]);
			DATATP_2.DataSource = renrato.Components.SY.VasyParaList.VAsyparaS;
			DATATP_2.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
