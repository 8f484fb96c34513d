/*
 * Prepares the edit page for one new-module record. It derives the header and item table names
 * from curFunc_no and starts the FlowPage load on the header table, its hist table and the
 * newtb_no key. It then fetches four note captions, the module name and two heading strings
 * through Vammmodset. A count over apemodsethi sets iftag.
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
	/// apenewmodedit 的摘要说明。
	/// </summary>
	public class apenewmodedit : renrato.Components.common.FlowPage
	{
		protected string Hstrt="";//表头
		protected string BHstrt="";//表身表头
		/// <summary>
		/// newtb_no picks the record; curFunc_no names the module set whose layout and tables are
		/// used.
		/// </summary>
		protected string newtb_no="",curFunc_no="";
		protected string thistable="";
		protected string thistable_i="";
		protected string remarkstr="";
		/// <summary>
		/// True only when headstr returned a non-blank body heading.
		/// </summary>
		protected bool havebi=false;

		protected renrato.Components.MM.Vammmodset objstrt_h=new renrato.Components.MM.Vammmodset();
		
		protected string notes1="",notes2="",notes3="",notes4="",modname="",iftag="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			string dbstr=(string)Session["DBStr"];
			leditmode=Request.QueryString["editmode"];
			newtb_no=Request.QueryString["newtb_no"];
			flowtype=Request.QueryString["flowtype"];

			curFunc_no=Request.QueryString["curFunc_no"];
			// curFunc_no needs at least seven characters; for example "ABCDEFG12" gives
			// apemodnABCDEFGh and apemodnABCDEFGi.
			thistable="apemodn"+curFunc_no.Substring(0,7)+"h";
			thistable_i="apemodn"+curFunc_no.Substring(0,7)+"i";
			base.Page_Load( "apemodn"+curFunc_no.Substring(0,7)+"h", "apemodn"+curFunc_no.Substring(0,7)+"hist", "newtb_no", newtb_no);
			base.LoadLanguageTags("PR");

			//取得句型
			objstrt_h.setDBStr=dbstr;
			notes1=objstrt_h.remarkstr(curFunc_no,"13");
			// A blank caption from remarkstr falls back to the localized "note" text plus its
			// number, so the four captions stay distinct.
			if (notes1.Trim()=="")
				notes1=base.GetString("note")+"1";
			notes2=objstrt_h.remarkstr(curFunc_no,"14");
			if (notes2.Trim()=="")
				notes2=base.GetString("note")+"2";
			notes3=objstrt_h.remarkstr(curFunc_no,"15");
			if (notes3.Trim()=="")
				notes3=base.GetString("note")+"3";
			notes4=objstrt_h.remarkstr(curFunc_no,"16");
			if (notes4.Trim()=="")
				notes4=base.GetString("note")+"4";
			modname=objstrt_h.remarkstr(curFunc_no,"modname");
			Hstrt=objstrt_h.Aheadstr(curFunc_no,"apemodsethi",dbstr);
			BHstrt=objstrt_h.headstr(curFunc_no,dbstr);
			if (BHstrt.Trim()!="")
				havebi=true;
			else
				havebi=false;

			SqlCommand objcmd=com.midarex.elvavan.DataAccessLayer.SqlHelper.GetCommand1(dbstr);
			objcmd.CommandText="select count(*) from apemodsethi where modset_no=@modset_no and (datatype<'3' or datatype>'16')";
			objcmd.Parameters.AddWithValue("@modset_no",curFunc_no);
			SqlDataReader dr=objcmd.ExecuteReader();
			if (dr.Read())
			{
				// More than four counted rows, for example 5, set iftag to "1"; four or fewer
				// leave it at "0".
				if (Convert.ToInt16(dr[0])>4)
					iftag="1";
				dr.Close();
			}
			com.midarex.elvavan.DataAccessLayer.SqlHelper.EndCommand(objcmd);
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
