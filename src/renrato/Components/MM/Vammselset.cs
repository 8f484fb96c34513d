/*
 * Maintains ammselset entries, each numbered by datatype and naming a database table with a
 * description, search settings and remark, plus two matching asypara rows under DATA1TP and
 * DATATP. GetItem returns the ammselset rows for one datatype as XML. SaveItem reads a rowset XML
 * header and its nested z:row entries, checks through sysobjects and syscolumns that the table and
 * each listed selno column exist, then inserts, updates or deletes inside one transaction command.
 * The answer is "ok:" plus the datatype, or a short error code.
 */
namespace renrato.Components.MM
{
    using com.midarex.elvavan.DataAccessLayer;
    using renrato.Components.common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Xml;

    public class Vammselset
    {
        /// <summary>
        /// Any exception yields an empty string, so the caller gets no error details from this
        /// method.
        /// </summary>
        public static string GetItem(string datatype, string DBStr)
        {
            try
            {
                DataSet dsMaster = SqlHelper.ExecuteDataset(DBStr, CommandType.Text, "select * from ammselset where datatype=@datatype", new SqlParameter[] { new SqlParameter("@datatype", datatype ?? "") });
                return ConvertXml.ConvertXmlDocument2(dsMaster).InnerXml;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns ok:datatype, "10" for a missing table, "20" followed by the first missing column
        /// name, or a code taken from the exception message.
        /// </summary>
        public static string SaveItem(XmlDocument lDom, string DBStr)
        {
            string xmlString = "";
            string lasteditby = "";
            string errcode = "";
            int datatype = 0;
            XmlNodeList list = null;
            XmlElement element;
            XmlElement child;
            int i;
            SqlCommand tranCommand1 = SqlHelper.GetTranCommand1(DBStr);
            try
            {
                xmlString = lDom.InnerXml;
                // The XML is parsed into a separate document, and lDom is not read again or
                // changed.
                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlString);
                XmlNamespaceManager nsmgr = ConvertXml.getNamespaceManager_rsz(document.NameTable);
                element = (XmlElement) document.SelectSingleNode("//rs:data/z:row", nsmgr);
                lasteditby = element.GetAttribute("lasteditby");
                // These parameters are added once and reused by every statement on the command;
                // only @selno is overwritten, once for each child row.
                tranCommand1.Parameters.AddWithValue("@tablename", element.GetAttribute("tablename"));
                tranCommand1.Parameters.AddWithValue("@seldesc", element.GetAttribute("seldesc"));
                tranCommand1.Parameters.AddWithValue("@searchset", element.GetAttribute("searchset"));
                tranCommand1.Parameters.AddWithValue("@remark", element.GetAttribute("remark"));
                tranCommand1.Parameters.AddWithValue("@lasteditby", lasteditby);
                tranCommand1.Parameters.AddWithValue("@datatype", element.GetAttribute("datatype"));
                tranCommand1.Parameters.AddWithValue("@selno", "");
                // For update and delete the datatype attribute must be numeric and fit Int16, or
                // the conversion throws and the catch returns an error code; insert computes its
                // own number below.
                if (element.GetAttribute("editmode") != "1")
                {
                    datatype = Convert.ToInt16(element.GetAttribute("datatype"));
                }
                // Delete skips the table and column checks.
                if (element.GetAttribute("editmode") != "3")
                {
                    tranCommand1.CommandText = "select   count(*)   from   sysobjects   where   id   =   object_id(@tablename)";
                    if (Convert.ToInt16(tranCommand1.ExecuteScalar()) == 0)
                    {
                        SqlHelper.SqlRollback(tranCommand1);
                        return "10";
                    }
                    list = document.SelectNodes("//z:row/z:row", nsmgr);
                    // Checking stops at the first child whose selno is not a column of the table;
                    // only queries have run by then, so nothing written needs undoing.
                    for (i = 0; i < list.Count; i++)
                    {
                        child = (XmlElement) list[i];
                        tranCommand1.Parameters["@selno"].Value = child.GetAttribute("selno");
                        tranCommand1.CommandText = "select count(*) from    syscolumns  a inner join sysObjects c on a.id   =   c.id  where c.name=@tablename and a.name=@selno";
                        if (Convert.ToInt16(tranCommand1.ExecuteScalar()) == 0)
                        {
                            SqlHelper.SqlRollback(tranCommand1);
                            return "20" + child.GetAttribute("selno");
                        }
                    }
                }
                switch (element.GetAttribute("editmode"))
                {
                    case "1":
                        // A new datatype continues from the highest stored one, e.g. max 105 gives
                        // 106; an empty table starts at 101 and first clears asypara rows whose
                        // parano starts with DATA and whose pvalue is above 100.
                        tranCommand1.CommandText = "select isnull(max(datatype),0) from ammselset";
                        datatype = Convert.ToInt16(tranCommand1.ExecuteScalar());
                        if (datatype == 0)
                        {
                            datatype = 101;
                            tranCommand1.CommandText = "delete asypara where parano like 'DATA%' and convert(int,pvalue)>100";
                            tranCommand1.ExecuteNonQuery();
                        }
                        else
                        {
                            datatype++;
                        }
                        object[] objArray1 = new object[3];
                        objArray1[0] = "insert ammselset(datatype,tablename,seldesc,searchset,remark,lasteditby) values(N'";
                        objArray1[1] = datatype;
                        objArray1[2] = "',@tablename,@seldesc,@searchset,@remark,@lasteditby)";
                        tranCommand1.CommandText = string.Concat(objArray1);
                        tranCommand1.ExecuteNonQuery();
                        objArray1 = new object[5];
                        // Two asypara rows, DATA1TP and DATATP, are written with the same datatype
                        // and description in one command text.
                        objArray1[0] = "insert asypara(parano,pvalue,pvaluedesc)values('DATA1TP','";
                        objArray1[1] = datatype;
                        objArray1[2] = "',@seldesc);insert asypara(parano,pvalue,pvaluedesc)values('DATATP','";
                        objArray1[3] = datatype;
                        objArray1[4] = "',@seldesc)";
                        tranCommand1.CommandText = string.Concat(objArray1);
                        tranCommand1.ExecuteNonQuery();
                        break;

                    case "2":
                        tranCommand1.CommandText = "update ammselset set tablename=@tablename,seldesc=@seldesc,searchset=@searchset,remark=@remark,lasteditby=@lasteditby,lasteditdt=getdate() where datatype=@datatype";
                        tranCommand1.ExecuteNonQuery();
                        tranCommand1.CommandText = "update asypara set pvaluedesc=@seldesc where pvalue=@datatype and (parano='DATA1TP' or parano='DATATP')";
                        tranCommand1.ExecuteNonQuery();
                        break;

                    case "3":
                        // Both deletes run in one command text, keyed by the datatype attribute
                        // text.
                        tranCommand1.CommandText = "delete ammselset where datatype=@datatype;delete asypara where pvalue=@datatype and (parano='DATA1TP' or parano='DATATP')";
                        tranCommand1.ExecuteNonQuery();
                        break;
                }
                SqlHelper.SqlCommit(tranCommand1);
                // For update and delete this is the number parsed from the attribute, e.g.
                // attribute 0105 returns ok:105.
                return ("ok:" + datatype);
            }
            catch (Exception exception)
            {
                SqlHelper.SqlRollback(tranCommand1);
                errcode = "10";
                // Later checks override earlier ones, so a message containing both datetime and
                // Violation gives 50; a message matching none gives 10, the same code as a missing
                // table.
                string message = exception.Message;
                if (message.IndexOf("datetime") != -1)
                {
                    errcode = "20";
                }
                if (message.IndexOf("column name") != -1)
                {
                    errcode = "30";
                }
                if (message.IndexOf("float") != -1)
                {
                    errcode = "40";
                }
                if (message.IndexOf("Violation") != -1)
                {
                    errcode = "50";
                }
                return errcode;
            }
        }
    }
}
