/*
 * XML endpoint for new-module items keyed by curFunc_no. When save is 1, it loads the posted body
 * and passes it to Vammnewmod.SaveItem. Other requests read newtb_no and return the output of
 * Vammnewmod.GetItem with sortby passed through, after an XML declaration. Both branches use the
 * session DBStr and reply as text/xml.
 */
using System;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using renrato.Components.MM;


namespace renrato.alroto.MM
{
	/// <summary>
	/// apenewmoditem 的摘要说明。
	/// </summary>
	public class apenewmoditem : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string curFunc_no=Request.QueryString["curFunc_no"];
			// Used only by the read branch, which passes it to GetItem unchanged.
			string sortby=Request.QueryString["sortby"];
			string save = Request.QueryString["save"];
			string dbstr=(string)Session["DBStr"];
            
			Response.ContentType = "text/xml";
			if(save != null && save == "1")
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, external DTDs or entities in the posted XML are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(Request.InputStream);
                Response.Write(Vammnewmod.SaveItem(xmlDoc, curFunc_no, dbstr));
			}
			else
			{
				string newtb_no=Request.QueryString["newtb_no"];
				Response.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                Response.Write(Vammnewmod.GetItem(newtb_no, sortby, curFunc_no, dbstr));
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
