/*
 * Picker page setup. It copies six query-string values into protected fields for the markup on
 * every request. On the first request only, it runs the NoFlowPage load with an empty argument and
 * the BA language tags.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace renrato.alroto.MM
{
	/// <summary>
	/// pickdatadefault 的摘要说明。
	/// </summary>
	public class pickdatadefault : renrato.Components.common.NoFlowPage
	{
		protected string no1="";
		protected string no2="";
		protected string searchset="";
		/// <summary>
		/// Overwritten on every request; when isclick is absent from the query string the field
		/// becomes null, not "yes".
		/// </summary>
		protected string isclick="yes";
		protected string colname="";
		protected string tablename="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			no1=Request.QueryString["no1"];
			no2=Request.QueryString["no2"];
			searchset=Request.QueryString["searchset"];
			isclick=Request.QueryString["isclick"];
			colname=Request.QueryString["colname"];
			tablename=Request.QueryString["tablename"];
			if (!IsPostBack)
			{
				base.Page_Load("");
				if (!IsPostBack)
				{
					base.LoadLanguageTags("BA");
				}
			}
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
