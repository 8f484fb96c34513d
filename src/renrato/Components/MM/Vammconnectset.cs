/*
 * Copies the configuration of one SQL Server database into another database named by the caller.
 * The source is whatever database the connection opens on, because the copy statements name it
 * with no prefix, and the target is always written as "dtbase.dbo.table". Each configuration table
 * first has its current target content saved into a "_back" table, and then has either all rows or
 * a prefixed subset replaced from the source. For every form definition with modtype "0", CopyItem
 * then rebuilds three target tables whose columns come from the source's field definitions. Every
 * step shares one command object from SqlHelper, which ends with SqlCommit on success or
 * SqlRollback on any early exit or exception.
 */
namespace renrato.Components.MM
{
	/****************
	*连接设置组件
	********************/

using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

using com.midarex.elvavan.DataAccessLayer;


	public class Vammconnectset
	{
		public Vammconnectset()
		{
		}

		public string m_CurFonttype="alroto";
		/// <summary>
		/// Filled and read only through setDBStr; CopyItem is static and takes its own DBStr
		/// argument instead.
		/// </summary>
		private String DBStr = "";
		public String setDBStr
		{
		  set 
		  {
			DBStr = value;
		  }
		  get
		  { 
			return DBStr;
		  }
		}
		/// <summary>
		/// Returns "ok" on success, "err:00" if the target name is unusable or the database does
		/// not exist, "err:01" if the source has no form definitions, or the exception text. The
		/// steps run strictly in sequence on the single command cmd, so each one sees the changes
		/// made before it.
		/// </summary>
		public static string CopyItem(string dtbase,string userno,string flag,string DBStr)
		{
			string result="";
			string strsql;
			SqlDataReader rd;
			string  tbname="";
			string  header="";
			string  modfield="";
			string  detail="";
			
			//建立一个command对象
			SqlCommand cmd=com.midarex.elvavan.DataAccessLayer.SqlHelper.GetTranCommand1(DBStr);
			// The adapter is bound to cmd, so Fill later runs whatever CommandText cmd holds at
			// that moment.
			SqlDataAdapter da=new SqlDataAdapter(cmd);				
			DataTable dt=new DataTable();
			
			// Before anything is changed, dtbase must be non-null and consist only of word
			// characters, because it is pasted into every statement below. For example "erp2"
			// passes, but "erp-2" returns "err:00" after a rollback.
			try
			{
				//判断此数据库是否存在
				if (dtbase == null || !Regex.IsMatch(dtbase, @"^\w+$"))
				{
					SqlHelper.SqlRollback(cmd);
					return "err:00";
				}
				cmd.CommandType=CommandType.Text;
				// The name must also be listed in master..sysdatabases; if ExecuteScalar finds no
				// row it returns null and the method stops with "err:00".
				cmd.CommandText="select [name] from master..sysdatabases where [name] ='"+dtbase+"'";
				object dbname = cmd.ExecuteScalar();
				if (dbname == null)
				{
					SqlHelper.SqlRollback(cmd);
					return "err:00";
				}

				//自定义菜单
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asymod1_back' and type in (N'U')) drop table "+dtbase+".dbo.asymod1_back"+
				  ";select * into "+dtbase+".dbo.asymod1_back from "+dtbase+".dbo.asymod1"+
				  ";delete "+dtbase+".dbo.asymod1 where moduno like 'ZZ%'"+
				  ";insert into "+dtbase+".dbo.asymod1(moduno,modudesc,e_modudesc,c_modudesc,sortno) "+
				  "select moduno,modudesc,e_modudesc,c_modudesc,sortno from asymod1 where moduno like 'ZZ%'";
			      // Every copy batch below follows the same order: drop any old target _back
			      // table, snapshot the target table into _back with SELECT INTO, delete rows,
			      // then insert from the source table. Here only module rows whose moduno starts
			      // with "ZZ" are replaced, and all other target rows are left as they are.
			      cmd.CommandType=CommandType.Text;
				  cmd.CommandText=strsql;
				  cmd.ExecuteNonQuery();			   
				
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asymod2_back' and type in (N'U')) drop table "+dtbase+".dbo.asymod2_back"+
					";select * into "+dtbase+".dbo.asymod2_back from "+dtbase+".dbo.asymod2"+
					";delete "+dtbase+".dbo.asymod2 where sectno like 'ZZ%'"+
					";insert into "+dtbase+".dbo.asymod2(moduno,sectno,sectdesc,e_sectdesc,c_sectdesc,sortno) "+
					"select moduno,sectno,sectdesc,e_sectdesc,c_sectdesc,sortno from asymod2 where sectno like 'ZZ%'";
			    cmd.CommandType=CommandType.Text;
			    cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();			   
				
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asymod3_back' and type in (N'U')) drop table "+dtbase+".dbo.asymod3_back"+
					";select * into "+dtbase+".dbo.asymod3_back from "+dtbase+".dbo.asymod3"+
					";delete "+dtbase+".dbo.asymod3 where funcno like 'ZZ%'"+
					";insert into "+dtbase+".dbo.asymod3(moduno,sectno,funcno,sortno,funcdesc,e_funcdesc,c_funcdesc,webpage,isworkflow,modtype) "+
					"select moduno,sectno,funcno,sortno,funcdesc,e_funcdesc,c_funcdesc,webpage,isworkflow,modtype from asymod3 where funcno like 'ZZ%'";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();			   
				
				
				 // Form headers are replaced completely, not by prefix. createby is stamped as the
				 // user number followed by " copy", and lasteditby is stamped as the plain user
				 // number.
				 strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'apemodseth_back' and type in (N'U')) drop table "+dtbase+".dbo.apemodseth_back"+
					";select * into "+dtbase+".dbo.apemodseth_back from "+dtbase+".dbo.apemodseth"+
					";delete "+dtbase+".dbo.apemodseth"+
					";insert into "+dtbase+".dbo.apemodseth(modset_no,modset_no1,c_desc,curmodu,curmodu1,curmodu_desc,cursect,cursect1,cursect_desc,modtype,spname,remark,createby,lasteditby) "+
					"select modset_no,modset_no1,c_desc,curmodu,curmodu1,curmodu_desc,cursect,cursect1,cursect_desc,modtype,spname,remark,@userno+' copy',@userno from apemodseth";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				// A null userno is sent as an empty string, so createby becomes " copy".
				cmd.Parameters.AddWithValue("@userno", userno ?? "");
				cmd.ExecuteNonQuery();			   
				// The parameter is cleared so that later batches, which declare no @userno, do not
				// carry it along.
				cmd.Parameters.Clear();
				

				// The two field-definition tables and the search-definition table below are also
				// replaced completely. Their rows drive the column lists built later in the loop.
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'apemodsethi_back' and type in (N'U')) drop table "+dtbase+".dbo.apemodsethi_back"+
						";select * into "+dtbase+".dbo.apemodsethi_back from "+dtbase+".dbo.apemodsethi"+
					";delete "+dtbase+".dbo.apemodsethi"+
					";insert into "+dtbase+".dbo.apemodsethi(modset_no,sortno,dataname,readonly,datatype,data_length,formula,remark,colid) "+
					"select modset_no,sortno,dataname,readonly,datatype,data_length,formula,remark,colid from apemodsethi";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();			   

			
				
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'apemodsetii_back' and type in (N'U')) drop table "+dtbase+".dbo.apemodsetii_back"+
					";select * into "+dtbase+".dbo.apemodsetii_back from "+dtbase+".dbo.apemodsetii"+
					  ";delete "+dtbase+".dbo.apemodsetii"+
					";delete "+dtbase+".dbo.apemodsetii"+
					";insert into "+dtbase+".dbo.apemodsetii(modset_no,sortno,dataname,readonly,datawidth,datatype,data_length,formula,colid) "+
					"select modset_no,sortno,dataname,readonly,datawidth,datatype,data_length,formula,colid from apemodsetii";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();			   

				
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'apemodseachi_back' and type in (N'U')) drop table "+dtbase+".dbo.apemodseachi_back"+
					";select * into "+dtbase+".dbo.apemodseachi_back from "+dtbase+".dbo.apemodseachi"+
					";delete "+dtbase+".dbo.apemodseachi"+
					";delete "+dtbase+".dbo.apemodseachi"+
				    ";insert into "+dtbase+".dbo.apemodseachi(modset_no,sortno,dataname,readonly,datatype,data_length,remark,colid,formula,dbid) "+
					"select modset_no,sortno,dataname,readonly,datatype,data_length,remark,colid,formula,dbid from apemodseachi";
				cmd.CommandText=strsql;
				cmd.CommandType=CommandType.Text;
				cmd.ExecuteNonQuery();			   

				
				
				 // Only sequence-number rows whose name starts with "MM" are replaced.
				 strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asyseqno_back' and type in (N'U')) drop table "+dtbase+".dbo.asyseqno_back"+
					";select * into "+dtbase+".dbo.asyseqno_back from "+dtbase+".dbo.asyseqno"+
					";delete "+dtbase+".dbo.asyseqno where seqnoname like 'MM%'"+
					";insert into "+dtbase+".dbo.asyseqno(seqnoname,seqno,seqdesc,e_seqdesc,c_seqdesc,digits,mindata,maxdata,headstr,seqtable,seqfld) "+
					"select seqnoname,seqno,seqdesc,e_seqdesc,c_seqdesc,digits,mindata,maxdata,headstr,seqtable,seqfld from asyseqno where seqnoname like 'MM%'";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();			   
				

				
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asyrpth_back' and type in (N'U')) drop table "+dtbase+".dbo.asyrpth_back"+
					";select * into "+dtbase+".dbo.asyrpth_back from "+dtbase+".dbo.asyrpth"+
					";delete "+dtbase+".dbo.asyrpth  where rptno like 'ZZ%'"+
					";insert into "+dtbase+".dbo.asyrpth(rptno,rptdesc,e_rptdesc,c_rptdesc,remark) "+
					"select rptno,rptdesc,e_rptdesc,c_rptdesc,remark from asyrpth where rptno like 'ZZ%'";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();			   


				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asyrpti_back' and type in (N'U')) drop table "+dtbase+".dbo.asyrpti_back"+
					";select * into "+dtbase+".dbo.asyrpti_back from "+dtbase+".dbo.asyrpti"+
					";delete "+dtbase+".dbo.asyrpti where rptno like 'ZZ%'"+
					";insert into "+dtbase+".dbo.asyrpti(rptno,rptfile,rptname,e_rptname,sortno,doby,remark,used,subpath,rptview,testpage,testpara) "+
					"select rptno,rptfile,rptname,e_rptname,sortno,doby,remark,used,subpath,rptview,testpage,testpara from asyrpti where rptno like 'ZZ%'";
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();	

				//读取所有单据定义
				cmd.CommandType=CommandType.Text;
				// The form definitions are read back from the source's apemodseth, the table
				// copied a few steps earlier, and each one drives the rebuild of its tables.
				strsql="select * from apemodseth";
				cmd.CommandText=strsql;
				da.Fill(dt);
			
				// With no definitions there is nothing to build. The rollback also undoes the copy
				// batches already run.
				if (dt.Rows.Count<=0)
				{
					SqlHelper.SqlRollback(cmd);
					return "err:01";
				}

				int i;
				string str;
				// Each target table name is "apemodn" plus the first 7 characters of modset_no;
				// for example "MM00012A" gives "apemodnMM00012". A modset_no shorter than 7
				// characters throws in Substring, which is handled by the catch and rolls
				// everything back.
				for (i=0;i<dt.Rows.Count;i++)
				{
									
					//生成单据表结构
					str=Convert.ToString(dt.Rows[i]["modset_no"]).Substring(0,7);
					tbname="apemodn"+str;
					
					
					// Tables are built only for definitions whose modtype is "0"; other
					// definitions are skipped.
					if (dt.Rows[i]["modtype"].ToString()=="0")
					{
						

					// If the header table already exists, it is copied into "<tbname>h_back" after
					// any older backup is dropped, and then dropped. The new table is created
					// empty, so earlier rows are kept only in the backup.
					header="if exists (select * from "+dtbase+".dbo.sysobjects where name = '"+tbname+"h"+"' and type in (N'U')) "+
						"begin if exists (select * from "+dtbase+".dbo.sysobjects where name = '"+tbname+"h_back"+"' and type in (N'U')) "+
						"begin drop table "+dtbase+".[dbo].["+tbname+"h_back] end "+
					    "select * into "+dtbase+".[dbo].["+tbname+"h_back] from "+dtbase+".[dbo].["+tbname+"h] "+
						"drop table "+dtbase+".[dbo].["+tbname+"h] end "+
						"CREATE TABLE "+dtbase+".[dbo].["+tbname+"h] ("+
						"[compid] [varchar] (2) NOT NULL  DEFAULT (''),"+
						"[newtb_no] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[newtb_nm] [nvarchar] (30) NOT NULL  DEFAULT (''),";
					   
					   // These fixed columns close the column list; the dynamic columns are placed
					   // between header and this part.
					   detail=
						"[doby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[dodt] [datetime] NOT NULL  DEFAULT (getdate()),"+
					    "[dept_no] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[remark1] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark2] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark3] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark4] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark5] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark6] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark7] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark8] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark9] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[remark10] [nvarchar] (300) NOT NULL  DEFAULT (''),"+
						"[brej] [smallint] NOT NULL  DEFAULT (0),"+
						"[bok] [bit] NOT NULL  DEFAULT (0),"+
						"[brec] [smallint] NOT NULL  DEFAULT (0),"+
						"[crej] [smallint] NOT NULL  DEFAULT (0),"+
						"[cok] [bit] NOT NULL  DEFAULT (0),"+
						"[crec] [smallint] NOT NULL  DEFAULT (0),"+
						"[drej] [smallint] NOT NULL  DEFAULT (0),"+
						"[dok] [bit] NOT NULL  DEFAULT (0),"+
						"[drec] [smallint] NOT NULL  DEFAULT (0),"+
						"[erej] [smallint] NOT NULL  DEFAULT (0),"+
						"[eok] [bit] NOT NULL  DEFAULT (0),"+
						"[erec] [smallint] NOT NULL  DEFAULT (0),"+
						"[dook] [bit] NOT NULL  DEFAULT (0),"+
						"[createby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[createdt] [datetime] NOT NULL  DEFAULT (getdate()),"+
						"[lasteditby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[lasteditdt] [datetime] NOT NULL  DEFAULT (getdate()),"+
					   ")"+
					   " ON [PRIMARY]";


					// Only header fields with datatype 0, 1, 2 or above 16 become columns; types 3
					// through 16 are filtered out here.
					strsql="select sortno,seqno,dataname,datatype,colid from apemodsethi where modset_no=@modset_no and (datatype<3 or datatype>16) order by sortno";
				
					cmd.CommandText=strsql;
					cmd.CommandType=CommandType.Text;
					cmd.Parameters.AddWithValue("@modset_no", dt.Rows[i]["modset_no"]);
					rd=cmd.ExecuteReader();
					// Clearing right after ExecuteReader is possible because the value has already
					// been sent, and it lets the next AddWithValue reuse the name @modset_no.
					cmd.Parameters.Clear();
				
				
					// Each column is put in front of modfield, so columns appear in reverse sortno
					// order. For example, rows a (sortno 1) then b (sortno 2) give " [b] ..., [a]
					// ...,".
					while (rd.Read())
					{
					
						// Datatype is read as text and converted; a non-numeric value throws and
						// goes to the catch.
						if (Convert.ToInt16(rd["datatype"].ToString().Trim())==0)
						{
							modfield=" ["+rd["colid"].ToString().Trim()+"] [float] NULL,"+modfield;
						}
						if (Convert.ToInt16(rd["datatype"].ToString().Trim())==1)
						{
							modfield=" ["+rd["colid"].ToString().Trim()+"] [nvarchar] (100) NULL,"+modfield;
						}
						if (Convert.ToInt16(rd["datatype"].ToString().Trim())==2)
						{
							modfield=" ["+rd["colid"].ToString().Trim()+"] [datetime] NULL,"+modfield;
						}
						if (Convert.ToInt16(rd["datatype"].ToString().Trim())==19)
						{
							modfield=" ["+rd["colid"].ToString().Trim()+"] [nvarchar] (500) NULL,"+modfield;
						}
						// Datatypes 17, 18 and 20 or above each add two columns: the colid itself
						// and "<colid>_name".
						if (Convert.ToInt16(rd["datatype"].ToString().Trim())>16 && Convert.ToInt16(rd["datatype"].ToString().Trim())!=19)
						{
							modfield=" ["+rd["colid"].ToString()+"] [nvarchar] (200) NULL, ["+rd["colid"].ToString()+"_name] [nvarchar] (500) NULL,"+modfield;
						}
					}
					strsql=header+modfield+detail;
					// The reader is closed before the CREATE runs, because the connection cannot
					// execute another command while a reader is open on it.
					rd.Close();
					cmd.CommandText=strsql;
					cmd.CommandType=CommandType.Text;
		     		cmd.ExecuteNonQuery();	
					// modfield is reset so the item table does not inherit the header columns.
					modfield="";

						
					
					// The item table is rebuilt with the same backup, drop and create order, and
					// is named with an "i" suffix.
					header="if exists (select * from "+dtbase+".dbo.sysobjects where name = '"+tbname+"i"+"' and type in (N'U')) "+
						"begin if exists (select * from "+dtbase+".dbo.sysobjects where name =  '"+tbname+"i"+"_back"+"' and type in (N'U')) "+
						"begin drop table "+dtbase+".[dbo].["+tbname+"i_back] end "+
						" select * into "+dtbase+".[dbo].["+tbname+"i_back] from "+dtbase+".[dbo].["+tbname+"i] "+
						" drop table "+dtbase+".[dbo].["+tbname+"i] end "+					   
						"CREATE TABLE "+dtbase+".[dbo].["+tbname+"i] ("+
						"[compid] [varchar] (2) NOT NULL  DEFAULT (''),"+
						"[sortno] [int] NOT NULL  DEFAULT (0),"+
						"[newtb_no] [nvarchar] (30) NOT NULL  DEFAULT (''),";
					   
					   detail=
						"[doby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[seqno] [uniqueidentifier] NOT NULL DEFAULT (newid()),"+
						"[dodt] [datetime] NOT NULL  DEFAULT (getdate()),"+
						"[createby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[createdt] [datetime] NOT NULL  DEFAULT (getdate()),"+
						"[lasteditby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[lasteditdt] [datetime] NOT NULL  DEFAULT (getdate()),"+
					   ")"+
					   " ON [PRIMARY]";


					// Unlike the header query, no datatype filter is applied, so every item field
					// row reaches the mapping below.
					strsql="select sortno,seqno,dataname,datatype,colid from apemodsetii where modset_no=@modset_no order by sortno";
				
					cmd.CommandText=strsql;
					cmd.CommandType=CommandType.Text;
					cmd.Parameters.AddWithValue("@modset_no", dt.Rows[i]["modset_no"]);
					rd=cmd.ExecuteReader();
					cmd.Parameters.Clear();
				
				
					while (rd.Read())
					{
					
						if (rd["datatype"].ToString().Trim()=="0")
						{
							modfield=" ["+rd["colid"].ToString().Trim()+"] [float] NULL,"+modfield;
						}
						if (rd["datatype"].ToString().Trim()=="1")
						{
							modfield=" ["+rd["colid"].ToString()+"] [nvarchar] (100) NULL,"+modfield;
						}
						if (rd["datatype"].ToString().Trim()=="2")
						{
							modfield=" ["+rd["colid"].ToString().Trim()+"] [nvarchar] (30) NULL,"+modfield;
						}
						// Datatype 3 adds five fixed column names that do not depend on colid. A
						// second datatype-3 row would repeat those names, the CREATE would then
						// fail, and the catch would run.
						if (rd["datatype"].ToString().Trim()=="3")
						{
							modfield=" [pic] [image] NULL, [filename] [nvarchar] (200) NULL, [note] [nvarchar] (4000) NULL, [packnote] [nvarchar] (100) NULL, [filetype] [nvarchar] (50) NULL,"+modfield;
						}
						if (rd["datatype"].ToString().Trim()=="4")
						{
							modfield=" ["+rd["colid"].ToString()+"] [nvarchar] (200) NULL, ["+rd["colid"].ToString()+"_desc] [nvarchar] (500) NULL, ["+rd["colid"].ToString()+"_size] [nvarchar] (200) NULL,"+modfield;
						}
						if (rd["datatype"].ToString().Trim()=="7")
						{
							modfield=" ["+rd["colid"].ToString()+"] [nvarchar] (500) NULL,"+modfield;
						}
						// Datatypes 5, 6 and 8 or above add the colid column plus "<colid>_name".
						// Type 4 is left out by the ">4" test, and type 7 by the text comparison.
						if (Convert.ToInt16(rd["datatype"].ToString().Trim())>4 && rd["datatype"].ToString().Trim()!="7")
						{
							modfield=" ["+rd["colid"].ToString()+"] [nvarchar] (200) NULL, ["+rd["colid"].ToString()+"_name] [nvarchar] (500) NULL,"+modfield;
						}
					}
					strsql=header+modfield+detail;
					rd.Close();
					cmd.CommandText=strsql;
					cmd.CommandType=CommandType.Text;
					cmd.ExecuteNonQuery();	
					modfield="";
					
					// The history table has only fixed columns, so the batch is run directly with
					// no field query.
					header="if exists (select * from "+dtbase+".dbo.sysobjects where name ='"+tbname+"hist' and type in (N'U')) "+
						"begin if exists (select * from "+dtbase+".dbo.sysobjects where name =  '"+tbname+"hist_back' and type in (N'U')) "+
						"begin drop table "+dtbase+".[dbo].["+tbname+"hist_back] end ;"+
						"select * into "+dtbase+".[dbo].["+tbname+"hist_back] from "+dtbase+".[dbo].["+tbname+"hist] "+
						"drop table "+dtbase+".[dbo].["+tbname+"hist] end "+
						"CREATE TABLE "+dtbase+".[dbo].["+tbname+"hist] ("+
						"[compid] [varchar] (2) NOT NULL  DEFAULT (''),"+
						"[newtb_no] [varchar] (30) NOT NULL,"+
						"[userno] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[dotype] [char] (4) NOT NULL  DEFAULT ('DO'),"+
						"[createby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[createdt] [datetime] NOT NULL  DEFAULT (getdate()),"+
						"[lasteditby] [varchar] (20) NOT NULL  DEFAULT (''),"+
						"[lasteditdt] [datetime] NOT NULL  DEFAULT (getdate()),"+
						"[remark] [nvarchar] (1000) NOT NULL  DEFAULT (''),"+
					   ")"+
					   " ON [PRIMARY]";
					cmd.CommandText=header;
					cmd.CommandType=CommandType.Text;
					cmd.ExecuteNonQuery();	

					}
				}
		

				// After the loop, the custom query definitions and the parameter table are
				// replaced completely in the target.
				cmd.CommandType=CommandType.Text;
				//自定义查询
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'ammselset_back' and type in (N'U')) drop table "+dtbase+".dbo.ammselset_back"+
					";select * into "+dtbase+".dbo.ammselset_back from "+dtbase+".dbo.ammselset"+
					";delete "+dtbase+".dbo.ammselset"+
					";insert into "+dtbase+".dbo.ammselset(datatype,tablename,seldesc,searchset,remark,lasteditby) "+
					"select datatype,tablename,seldesc,searchset,remark,lasteditby from ammselset";
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();	

				cmd.CommandType=CommandType.Text;
				//参数设置
				strsql="if exists (select * from "+dtbase+".dbo.sysobjects where name = 'asypara_back' and type in (N'U')) drop table "+dtbase+".dbo.asypara_back"+
					";select * into "+dtbase+".dbo.asypara_back from "+dtbase+".dbo.asypara"+
					";delete "+dtbase+".dbo.asypara"+
					";insert into "+dtbase+".dbo.asypara(parano,pvalue,pvaluedesc,e_pvaluedesc,c_pvaluedesc) "+
					"select parano,pvalue,pvaluedesc,e_pvaluedesc,c_pvaluedesc from asypara";
				cmd.CommandText=strsql;
				cmd.ExecuteNonQuery();	
					
					// The commit happens only after every batch and every table rebuild has
					// succeeded.
					SqlHelper.SqlCommit(cmd);
				result="ok";

			}

			catch (Exception e)
			{
				// Any failure, including a conversion or Substring error, rolls back all steps and
				// returns text instead of throwing.
				SqlHelper.SqlRollback(cmd);
				// The text joins message, inner exception, source, stack trace and target site.
				// Source and stack trace are joined with no separator between them.
				result=e.Message+"-"+e.InnerException+"-"+e.Source+e.StackTrace+"-"+e.TargetSite;
				return result;
			}
			
			return result;



		}
	}
}
