/*
 * Code-behind for the selection-set list page: it fixes the function number to MM_BA_SELSET, then
 * runs the shared NoFlowPage load and the PR language tags.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace renrato.alroto.MM
{
	/// <summary>
	/// ammsetsellist 的摘要说明。
	/// </summary>
	public class ammsetsellist : renrato.Components.common.NoFlowPage
	{
		/// <summary>
		/// Protected so the page markup can read it; it starts empty on every request.
		/// </summary>
		protected string thisfuncno="";


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Since the field always starts empty, this branch runs on every request.
			if (thisfuncno==null || thisfuncno.Length==0)
			{
				thisfuncno="MM_BA_SELSET";
			}

			base.Page_Load();
			base.LoadLanguageTags("PR");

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
