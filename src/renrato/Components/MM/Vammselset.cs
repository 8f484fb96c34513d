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

        public static string SaveItem(XmlDocument lDom, string DBStr)
        {
            string xmlString = "";
            string s = "";
            string str2 = "";
            int num = 0;
            XmlNodeList list = null;
            XmlElement element;
            XmlElement child;
            int i;
            SqlCommand tranCommand1 = SqlHelper.GetTranCommand1(DBStr);
            try
            {
                xmlString = lDom.InnerXml;
                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlString);
                XmlNamespaceManager nsmgr = ConvertXml.getNamespaceManager_rsz(document.NameTable);
                element = (XmlElement) document.SelectSingleNode("//rs:data/z:row", nsmgr);
                s = element.GetAttribute("lasteditby");
                tranCommand1.Parameters.AddWithValue("@tablename", element.GetAttribute("tablename"));
                tranCommand1.Parameters.AddWithValue("@seldesc", element.GetAttribute("seldesc"));
                tranCommand1.Parameters.AddWithValue("@searchset", element.GetAttribute("searchset"));
                tranCommand1.Parameters.AddWithValue("@remark", element.GetAttribute("remark"));
                tranCommand1.Parameters.AddWithValue("@lasteditby", s);
                tranCommand1.Parameters.AddWithValue("@datatype", element.GetAttribute("datatype"));
                tranCommand1.Parameters.AddWithValue("@selno", "");
                if (element.GetAttribute("editmode") != "1")
                {
                    num = Convert.ToInt16(element.GetAttribute("datatype"));
                }
                if (element.GetAttribute("editmode") != "3")
                {
                    tranCommand1.CommandText = "select   count(*)   from   sysobjects   where   id   =   object_id(@tablename)";
                    if (Convert.ToInt16(tranCommand1.ExecuteScalar()) == 0)
                    {
                        SqlHelper.SqlRollback(tranCommand1);
                        return "10";
                    }
                    list = document.SelectNodes("//z:row/z:row", nsmgr);
                    for (i = 0; i < list.Count; i++)
                    {
                        child = (XmlElement) list[i];
                        SqlCommand command1 = tranCommand1;
                        command1.Parameters["@selno"].Value = child.GetAttribute("selno");
                        command1.CommandText = "select count(*) from    syscolumns  a inner join sysObjects c on a.id   =   c.id  where c.name=@tablename and a.name=@selno";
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
                        tranCommand1.CommandText = "select isnull(max(datatype),0) from ammselset";
                        num = Convert.ToInt16(tranCommand1.ExecuteScalar());
                        if (num == 0)
                        {
                            num = 101;
                            tranCommand1.CommandText = "delete asypara where parano like 'DATA%' and convert(int,pvalue)>100";
                            tranCommand1.ExecuteNonQuery();
                        }
                        else
                        {
                            num++;
                        }
                        SqlCommand command2 = tranCommand1;
                        object[] objArray1 = new object[3];
                        objArray1[0] = "insert ammselset(datatype,tablename,seldesc,searchset,remark,lasteditby) values(N'";
                        objArray1[1] = num;
                        objArray1[2] = "',@tablename,@seldesc,@searchset,@remark,@lasteditby)";
                        command2.CommandText = string.Concat(objArray1);
                        tranCommand1.ExecuteNonQuery();
                        SqlCommand command3 = tranCommand1;
                        objArray1 = new object[5];
                        objArray1[0] = "insert asypara(parano,pvalue,pvaluedesc)values('DATA1TP','";
                        objArray1[1] = num;
                        objArray1[2] = "',@seldesc);insert asypara(parano,pvalue,pvaluedesc)values('DATATP','";
                        objArray1[3] = num;
                        objArray1[4] = "',@seldesc)";
                        command3.CommandText = string.Concat(objArray1);
                        tranCommand1.ExecuteNonQuery();
                        break;

                    case "2":
                        SqlCommand command4 = tranCommand1;
                        command4.CommandText = "update ammselset set tablename=@tablename,seldesc=@seldesc,searchset=@searchset,remark=@remark,lasteditby=@lasteditby,lasteditdt=getdate() where datatype=@datatype";
                        tranCommand1.ExecuteNonQuery();
                        SqlCommand command5 = tranCommand1;
                        command5.CommandText = "update asypara set pvaluedesc=@seldesc where pvalue=@datatype and (parano='DATA1TP' or parano='DATATP')";
                        tranCommand1.ExecuteNonQuery();
                        break;

                    case "3":
                        SqlCommand command6 = tranCommand1;
                        command6.CommandText = "delete ammselset where datatype=@datatype;delete asypara where pvalue=@datatype and (parano='DATA1TP' or parano='DATATP')";
                        tranCommand1.ExecuteNonQuery();
                        break;
                }
                SqlHelper.SqlCommit(tranCommand1);
                return ("ok:" + num);
            }
            catch (Exception exception)
            {
                SqlHelper.SqlRollback(tranCommand1);
                str2 = "10";
                string message = exception.Message;
                if (message.IndexOf("datetime") != -1)
                {
                    str2 = "20";
                }
                if (message.IndexOf("column name") != -1)
                {
                    str2 = "30";
                }
                if (message.IndexOf("float") != -1)
                {
                    str2 = "40";
                }
                if (message.IndexOf("Violation") != -1)
                {
                    str2 = "50";
                }
                return str2;
            }
        }
    }
}
