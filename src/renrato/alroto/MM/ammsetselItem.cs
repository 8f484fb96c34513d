/*
 * Serves one XML endpoint with two modes. When save is 1, the posted XML body goes to
 * Vammselset.SaveItem; any other request reads the datatype item through Vammselset.GetItem. Both
 * modes use the session connection string DBStr and answer as text/xml.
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
	/// ammsetselItem 的摘要说明。
	/// </summary>
	public class ammsetselItem : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string save = Request.QueryString["save"];
			string dbstr=(string)Session["DBStr"];
			Response.ContentType = "text/xml";
			if(save != null && save == "1")
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, loading the posted body fetches no external DTDs or entities.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(Request.InputStream);
				Response.Write(Vammselset.SaveItem(xmlDoc,dbstr));
			}
			else
			{
				string datatype=Request.QueryString["datatype"];
				// Only the read branch puts an XML declaration first; the save reply is written
				// exactly as SaveItem returns it.
				Response.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				Response.Write(Vammselset.GetItem(datatype,dbstr));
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
