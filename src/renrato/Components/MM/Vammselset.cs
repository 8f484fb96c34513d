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
                xmlString = lDom.InnerXml.Replace("'", "''");
                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlString);
                XmlNamespaceManager nsmgr = ConvertXml.getNamespaceManager_rsz(document.NameTable);
                element = (XmlElement) document.SelectSingleNode("//rs:data/z:row", nsmgr);
                s = element.GetAttribute("lasteditby");
                if (element.GetAttribute("editmode") != "1")
                {
                    num = Convert.ToInt16(element.GetAttribute("datatype"));
                }
                if (element.GetAttribute("editmode") != "3")
                {
                    tranCommand1.CommandText = "select   count(*)   from   sysobjects   where   id   =   object_id('" + element.GetAttribute("tablename") + "')";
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
                        string[] textArray1 = new string[5];
                        textArray1[0] = "select count(*) from    syscolumns  a inner join sysObjects c on a.id   =   c.id  where c.name='";
                        textArray1[1] = element.GetAttribute("tablename");
                        textArray1[2] = "' and a.name='";
                        textArray1[3] = child.GetAttribute("selno");
                        textArray1[4] = "'";
                        command1.CommandText = string.Concat(textArray1);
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
                        object[] objArray1 = new object[13];
                        objArray1[0] = "insert ammselset(datatype,tablename,seldesc,searchset,remark,lasteditby) values(N'";
                        objArray1[1] = num;
                        objArray1[2] = "',N'";
                        objArray1[3] = element.GetAttribute("tablename");
                        objArray1[4] = "',N'";
                        objArray1[5] = element.GetAttribute("seldesc");
                        objArray1[6] = "',N'";
                        objArray1[7] = element.GetAttribute("searchset");
                        objArray1[8] = "',N'";
                        objArray1[9] = element.GetAttribute("remark");
                        objArray1[10] = "',N'";
                        objArray1[11] = s;
                        objArray1[12] = "')";
                        command2.CommandText = string.Concat(objArray1);
                        tranCommand1.ExecuteNonQuery();
                        SqlCommand command3 = tranCommand1;
                        objArray1 = new object[9];
                        objArray1[0] = "insert asypara(parano,pvalue,pvaluedesc)values('DATA1TP','";
                        objArray1[1] = num;
                        objArray1[2] = "',N'";
                        objArray1[3] = element.GetAttribute("seldesc");
                        objArray1[4] = "');insert asypara(parano,pvalue,pvaluedesc)values('DATATP','";
                        objArray1[5] = num;
                        objArray1[6] = "',N'";
                        objArray1[7] = element.GetAttribute("seldesc");
                        objArray1[8] = "')";
                        command3.CommandText = string.Concat(objArray1);
                        tranCommand1.ExecuteNonQuery();
                        break;

                    case "2":
                        SqlCommand command4 = tranCommand1;
                        string[] textArray2 = new string[13];
                        textArray2[0] = "update ammselset set tablename=N'";
                        textArray2[1] = element.GetAttribute("tablename");
                        textArray2[2] = "',seldesc=N'";
                        textArray2[3] = element.GetAttribute("seldesc");
                        textArray2[4] = "',searchset=N'";
                        textArray2[5] = element.GetAttribute("searchset");
                        textArray2[6] = "',remark=N'";
                        textArray2[7] = element.GetAttribute("remark");
                        textArray2[8] = "',lasteditby=N'";
                        textArray2[9] = element.GetAttribute("lasteditby");
                        textArray2[10] = "',lasteditdt=getdate() where datatype='";
                        textArray2[11] = element.GetAttribute("datatype");
                        textArray2[12] = "'";
                        command4.CommandText = string.Concat(textArray2);
                        tranCommand1.ExecuteNonQuery();
                        SqlCommand command5 = tranCommand1;
                        textArray2 = new string[5];
                        textArray2[0] = "update asypara set pvaluedesc=N'";
                        textArray2[1] = element.GetAttribute("seldesc");
                        textArray2[2] = "' where pvalue='";
                        textArray2[3] = element.GetAttribute("datatype");
                        textArray2[4] = "' and (parano='DATA1TP' or parano='DATATP')";
                        command5.CommandText = string.Concat(textArray2);
                        tranCommand1.ExecuteNonQuery();
                        break;

                    case "3":
                        SqlCommand command6 = tranCommand1;
                        string[] textArray3 = new string[5];
                        textArray3[0] = "delete ammselset where datatype='";
                        textArray3[1] = element.GetAttribute("datatype");
                        textArray3[2] = "';delete asypara where pvalue='";
                        textArray3[3] = element.GetAttribute("datatype");
                        textArray3[4] = "' and (parano='DATA1TP' or parano='DATATP')";
                        command6.CommandText = string.Concat(textArray3);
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
