/*
 * Splits the module set's body string into two parts for the page. The set number comes from the
 * session value CURFUNC1, Vammmodset.Bodystr returns the text, and the text is cut at the first "
 * && ".
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace renrato.alroto.MM
{
	/// <summary>
	/// apenewmodxsl 的摘要说明。
	/// </summary>
	public class apenewmodxsl : System.Web.UI.Page
	{
		protected string Lstrs="";
		protected string Rstrs="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			string dbstr=(string)Session["DBStr"],bodystr;
			string thismodset_no="";
			// Values of eight characters or fewer leave the set number empty; _default.cs sets
			// CURFUNC1 to an empty string.
			if (((string)Session["CURFUNC1"]).Length>8)
				thismodset_no=((string)Session["CURFUNC1"]).Trim();

			renrato.Components.MM.Vammmodset objh=new renrato.Components.MM.Vammmodset();

			bodystr=objh.Bodystr(thismodset_no,dbstr);
			int pointindex=bodystr.IndexOf(" && ",0,bodystr.Length);
			Lstrs=bodystr.Substring(0,pointindex);
			// The cut keeps the trailing space: for "a && b", Lstrs is "a" and Rstrs is " b".
			Rstrs=bodystr.Substring(pointindex+3);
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
