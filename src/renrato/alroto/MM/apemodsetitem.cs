/*
 * XML endpoint for a module set. When save is 1, it loads the posted body and returns the reply
 * from Vammmodset.SaveItem; otherwise it returns Vammmodset.GetItem for the modset_no query value.
 * Both use the session DBStr and send text/xml.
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
	/// apemodsetitem 的摘要说明。
	/// </summary>
	public class apemodsetitem : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string save = Request.QueryString["save"];
			string dbstr=(string)Session["DBStr"];
			Response.ContentType = "text/xml";
			// Any save value other than "1", including none, falls through to the read branch.
			if(save != null && save == "1")
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(Request.InputStream);
				Response.Write(Vammmodset.SaveItem(xmlDoc,dbstr));
			}
			else
			{
				string modset_no=Request.QueryString["modset_no"];
				// The read reply gets an XML declaration written ahead of the GetItem output; the
				// save reply gets none.
				Response.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				Response.Write(Vammmodset.GetItem(modset_no,dbstr));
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
