/*
 * Sets up the new-module list page and looks up its caption. The localized base load runs on the
 * first request only. Every request reads funcdesc from asymod3 for the current function and falls
 * back to the "newmode" text when there is no row or an error occurs.
 */
using System;
using System.Data;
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
	/// apenewmodlist 的摘要说明。
	/// </summary>
	public class apenewmodlist : renrato.Components.common.NoFlowPage
	{
		protected string curfunname="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postback the base load is skipped, but the caption lookup below still runs.
			if (!IsPostBack)
			{
				base.Page_Load();
				base.LoadLanguageTags("PR");
			}
			SqlCommand objcmd=null;
			try
			{
				string mysql="";
				objcmd=com.midarex.elvavan.DataAccessLayer.SqlHelper.GetCommand1((string)Session["DBStr"]);
				mysql="select funcdesc from asymod3 where funcno=@funcno";

				objcmd.CommandText=mysql;
				// A null curFunc is sent as DBNull, which an SQL equality test never matches, so
				// the caption falls back to "newmode".
				objcmd.Parameters.AddWithValue("@funcno",(object)curFunc ?? DBNull.Value);
				SqlDataReader dr=objcmd.ExecuteReader();
				if (dr.Read())
				{
					curfunname=dr["funcdesc"].ToString();
				}
				else
				{
					curfunname=base.GetString("newmode");
				}
				com.midarex.elvavan.DataAccessLayer.SqlHelper.EndCommand(objcmd);
			}
			catch
			{
				// The command is closed here only if GetCommand1 got as far as returning one.
				if (objcmd!=null)
					com.midarex.elvavan.DataAccessLayer.SqlHelper.EndCommand(objcmd);
				curfunname=base.GetString("newmode");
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
