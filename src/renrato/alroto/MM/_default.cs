/*
 * Records navigation choices from the query string in session, resets the section and second
 * function keys, then sends the browser to main_pack.aspx.
 */
using System;
using System.Web;
using System.Web.UI;

namespace renrato.alroto.MM
{
	/// <summary>
	/// _default 的摘要说明。
	/// </summary>
	public class _default : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string pcursys=Request.QueryString["pcursys"];
			// An absent or empty pcursys keeps whatever CURSYS the session already holds.
			if(pcursys!=null && pcursys.Length>0)
			{
				Session["CURSYS"]=pcursys;
			}
			
			string pCurmodu=Request.QueryString["pCurmodu"];
			// Unlike CURSYS, this is overwritten on every request, and becomes null when the
			// parameter is missing.
			Session["CURMODU"]=pCurmodu;

			Session["CURSECT"]="";
			Session["CURFUNC1"]="";
			

			Response.Redirect("main_pack.aspx");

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
