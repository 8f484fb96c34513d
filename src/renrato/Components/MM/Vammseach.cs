/*
 * Loads and saves a record made of one header row in apemodseth and ordered child rows in
 * apemodseachi, passed to and from the caller as rowset XML whose rs:data/z:row element is the
 * header and whose nested z:row elements are the children. GetItem reads both tables for one
 * modset_no and joins them into XML through ConvertXml.AddChildNodes. SaveItem uses the header's
 * editmode to insert, update or delete the header, updates the menu tables asyMod1, asyMod2 and
 * asyMod3 and the report tables asyrpth and asyrpti to match, then applies each child row's own
 * editmode. Every statement in SaveItem runs on one command from SqlHelper.GetTranCommand1 and
 * ends in SqlCommit, or in SqlRollback on a duplicate function number or any exception. Both
 * methods report failure through the returned string rather than by throwing.
 */
namespace renrato.Components.MM
{
    using com.midarex.elvavan.DataAccessLayer;
    using renrato.Components.common;
    using renrato.Components.SY;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Holds no state; each call works only on the database named by DBStr and on the key or XML
    /// passed in.
    /// </summary>
    public class Vammseach
    {
        /// <summary>
        /// Returns the header and child rows for modset_no as XML text; on any exception it returns
        /// the message, inner exception, source, stack trace and target site joined with dashes, so
        /// the caller gets a string in every case and must tell XML from error text by its content.
        /// </summary>
        public static string GetItem(string modset_no, string DBStr)
        {
            try
            {
                // The key is bound as a parameter, and a null key is sent as an empty string.
                DataSet dataSet = SqlHelper.ExecuteDataset(DBStr, CommandType.Text, "select * from apemodseth where modset_no=@modset_no", new SqlParameter[] { new SqlParameter("@modset_no", modset_no ?? "") });
                // Children are read in sortno order so they appear in that order under the header
                // in the XML.
                DataSet dsChild = SqlHelper.ExecuteDataset(DBStr, CommandType.Text, "select * from apemodseachi where modset_no=@modset_no order by sortno", new SqlParameter[] { new SqlParameter("@modset_no", modset_no ?? "") });
                XmlDocument document = ConvertXml.AddChildNodes(dataSet, dsChild);
                // The datasets are disposed only after AddChildNodes has used them to build the
                // document.
                if (dataSet != null)
                {
                    dataSet.Dispose();
                }
                if (dsChild != null)
                {
                    dsChild.Dispose();
                }
                return document.InnerXml;
            }
            catch (Exception exception)
            {
                return (exception.Message + "-" + exception.InnerException + "-" + exception.Source + exception.StackTrace + "-" + exception.TargetSite);
            }
        }

        /// <summary>
        /// Applies the edits described in lDom and returns "ok:" plus the record key on success,
        /// "10" when an inserted record's function number already exists in asyMod3, or the
        /// exception details on any failure.
        /// </summary>
        public static string SaveItem(XmlDocument lDom, string DBStr)
        {
            string funcdesc = "";
            string curmodu_desc = "";
            string cursect_desc = "";
            // str4 holds the date text first and is then reused for the text of each SQL
            // statement.
            string str4 = "";
            string curmodu = "";
            string curmodu1 = "";
            string cursect1 = "";
            string cursect = "";
            string modset_no = "";
            string modset_no1 = "";
            // Fallback date for sequence numbering, kept when dodt does not convert.
            DateTime dt = DateTime.Now;
            // Set to 1 only when a new module or section number is drawn here, so update mode
            // inserts the asyMod1 or asyMod2 row instead of refreshing its description.
            int isnewMod = 0;
            int isnewSect = 0;
            // Every apostrophe in the document is doubled and the XML reloaded, because the values
            // below are spliced into SQL string literals; a description it's becomes it''s and is
            // stored as it's. All attribute values read from lDom after this point are already
            // doubled.
            StringBuilder builder = new StringBuilder(lDom.InnerXml);
            builder = builder.Replace("'", "''");
            lDom.LoadXml(builder.ToString());
            // The command is obtained before the try so the catch block can roll it back; every
            // statement in this method reuses it.
            SqlCommand tranCommand1 = SqlHelper.GetTranCommand1(DBStr);
            try
            {
                XmlNamespaceManager nsmgr = ConvertXml.getNamespaceManager_rsz(lDom.NameTable);
                XmlElement node = (XmlElement) lDom.SelectSingleNode("//rs:data/z:row", nsmgr);
                // Only the first ten characters of dodt are converted, so a value with a time part
                // keeps just its date portion.
                str4 = TypeCheck.SubString(node.GetAttribute("dodt"), 0, 10);
                // A dodt that fails to convert is ignored and dt stays the current time.
                try
                {
                    dt = Convert.ToDateTime(str4);
                }
                catch
                {
                }
                // A fresh VasySeqNo is created for each number drawn, pointed at DBStr and given
                // the transaction command so the draw is part of the same transaction.
                VasySeqNo no = null;
                // A curmodu of "1" requests a new module number from the MODSET_NO sequence; any
                // other value is used as an existing module number, and curmodu1 stays empty.
                if (node.GetAttribute("curmodu") == "1")
                {
                    no = new VasySeqNo {
                        setDBStr=DBStr
                    };
                    curmodu1 = no.NextSeqno("MODSET_NO", dt, tranCommand1);
                    curmodu = curmodu1;
                    isnewMod = 1;
                }
                else
                {
                    curmodu = node.GetAttribute("curmodu");
                }
                // Sections follow the same rule, but a new number has the module appended, e.g.
                // sequence value S and module M give cursect S_M, while cursect1 keeps the bare S.
                if (node.GetAttribute("cursect") == "1")
                {
                    no = new VasySeqNo {
                        setDBStr = DBStr
                    };
                    cursect1 = no.NextSeqno("SECSET_NO", dt, tranCommand1);
                    cursect = cursect1 + "_" + curmodu;
                    isnewSect = 1;
                }
                else
                {
                    cursect = node.GetAttribute("cursect");
                }
                // A blank modset_no1 draws a number from the FUCSET_NO sequence; otherwise the
                // value is made to start with ZZ, so 123 becomes ZZ123 and ZZ123 stays as is.
                if (node.GetAttribute("modset_no1").Trim().Length == 0)
                {
                    no = new VasySeqNo {
                        setDBStr = DBStr
                    };
                    modset_no1 = no.NextSeqno("FUCSET_NO", dt, tranCommand1);
                }
                else if (!node.GetAttribute("modset_no1").StartsWith("ZZ"))
                {
                    modset_no1 = "ZZ" + node.GetAttribute("modset_no1");
                }
                else
                {
                    modset_no1 = node.GetAttribute("modset_no1");
                }
                // The key joins the function, section and module parts, e.g. ZZ123 and S_M give
                // ZZ123_S_M; a non-empty modset_no attribute replaces it, which is how update and
                // delete address an existing record.
                modset_no = modset_no1 + "_" + cursect;
                if (node.GetAttribute("modset_no") != "")
                {
                    modset_no = node.GetAttribute("modset_no");
                }
                funcdesc = node.GetAttribute("c_desc");
                curmodu_desc = node.GetAttribute("curmodu_desc");
                cursect_desc = node.GetAttribute("cursect_desc");
                string editmode = node.GetAttribute("editmode");
                // editmode 1 inserts, 2 updates and 3 deletes the header; any other value leaves
                // the header and menu tables alone and goes on to the child rows.
                switch (editmode)
                {
                    case "1":
                        string[] textArray1 = new string[23];
                        // The header is stored with modtype '1', with createdt and lasteditdt both
                        // set from the server clock.
                        textArray1[0] = "insert apemodseth(modset_no,modset_no1,c_desc,curmodu,curmodu1,curmodu_desc,cursect,cursect1,cursect_desc,modtype,createdt,lasteditdt,createby,lasteditby) values(N'";
                        textArray1[1] = modset_no;
                        textArray1[2] = "',N'";
                        textArray1[3] = modset_no1;
                        textArray1[4] = "',N'";
                        textArray1[5] = funcdesc;
                        textArray1[6] = "',N'";
                        textArray1[7] = curmodu;
                        textArray1[8] = "',N'";
                        textArray1[9] = curmodu1;
                        textArray1[10] = "',N'";
                        textArray1[11] = curmodu_desc;
                        textArray1[12] = "',N'";
                        textArray1[13] = cursect;
                        textArray1[14] = "',N'";
                        textArray1[15] = cursect1;
                        textArray1[16] = "',N'";
                        textArray1[17] = cursect_desc;
                        textArray1[18] = "','1',getdate() , getdate() ,N'";
                        // createby and lasteditby come from the header attributes, while the
                        // asyMod rows below are written with fixed user names.
                        textArray1[19] = node.GetAttribute("createby");
                        textArray1[20] = "',N'";
                        textArray1[21] = node.GetAttribute("lasteditby");
                        textArray1[22] = "')";
                        str4 = string.Concat(textArray1);
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        // ExecuteScalar returns null when the query yields no row, so a non-null
                        // result means the module already exists in asyMod1.
                        tranCommand1.CommandText = "select * from asyMod1 where moduno='" + curmodu + "'";
                        object obj2 = tranCommand1.ExecuteScalar();
                        int sectsortno = 0;
                        int funcsortno = 0;
                        if (obj2 != null)
                        {
                            // For an existing module the new section's sort number is one past the
                            // highest asyMod2 sortno, e.g. max 4 gives 5; with no sections the max
                            // is DBNull and sectsortno stays 0. Convert.ToInt16 throws above
                            // 32767, which sends control to the rollback.
                            tranCommand1.CommandText = "select max(sortno) as sortno from asyMod2 where moduno='" + curmodu + "'";
                            obj2 = tranCommand1.ExecuteScalar();
                            if ((obj2 != null) && !Convert.IsDBNull(obj2))
                            {
                                sectsortno = Convert.ToInt16(obj2) + 1;
                            }
                        }
                        else
                        {
                            // An unknown module is created with sortno 598, and sectsortno stays 0
                            // for the section inserted below.
                            textArray1 = new string[5];
                            textArray1[0] = "insert into asyMod1(moduno,modudesc,sortno,createby,lasteditby) values('";
                            textArray1[1] = curmodu;
                            textArray1[2] = "',N'";
                            textArray1[3] = curmodu_desc;
                            textArray1[4] = "','598','supervisor','supervisor')";
                            str4 = string.Concat(textArray1);
                            tranCommand1.CommandText = str4;
                            tranCommand1.ExecuteNonQuery();
                        }
                        // One level down the same pattern repeats: an existing section sets
                        // funcsortno one past its highest asyMod3 sortno, otherwise the section is
                        // inserted with the sectsortno computed above.
                        tranCommand1.CommandText = "select * from asyMod2 where sectno='" + cursect + "' ";
                        object obj3 = tranCommand1.ExecuteScalar();
                        if (obj3 != null)
                        {
                            tranCommand1.CommandText = "select max(sortno) as sortno from asyMod3  where sectno='" + cursect + "'";
                            obj3 = tranCommand1.ExecuteScalar();
                            if ((obj3 != null) && !Convert.IsDBNull(obj3))
                            {
                                funcsortno = Convert.ToInt16(obj3) + 1;
                            }
                        }
                        else
                        {
                            object[] objArray1 = new object[9];
                            objArray1[0] = "insert into asyMod2(moduno,sectno,sectdesc,sortno,createby,lasteditby) values('";
                            objArray1[1] = curmodu;
                            objArray1[2] = "','";
                            objArray1[3] = cursect;
                            objArray1[4] = "', N'";
                            objArray1[5] = cursect_desc;
                            objArray1[6] = "',";
                            objArray1[7] = sectsortno;
                            objArray1[8] = ",'supervisor','supervisor')";
                            str4 = string.Concat(objArray1);
                            tranCommand1.CommandText = str4;
                            tranCommand1.ExecuteNonQuery();
                        }
                        // A function number already in asyMod3 aborts the whole insert: the
                        // rollback also undoes the header and any module or section rows added
                        // above, and the caller gets "10".
                        tranCommand1.CommandText = "select * from asyMod3 where funcno='" + modset_no + "' ";
                        object obj4 = tranCommand1.ExecuteScalar();
                        if (obj4 != null)
                        {
                            SqlHelper.SqlRollback(tranCommand1);
                            return "10";
                        }
                        object[] objArray2 = new object[11];
                        // The function row gets funcsortno, a fixed web page and isworkflow '0'.
                        objArray2[0] = "insert into asyMod3(moduno,sectno,funcno,sortno,funcdesc,webpage,createby,lasteditby,isworkflow) values('";
                        objArray2[1] = curmodu;
                        objArray2[2] = "','";
                        objArray2[3] = cursect;
                        objArray2[4] = "', '";
                        objArray2[5] = modset_no;
                        objArray2[6] = "',";
                        objArray2[7] = funcsortno;
                        objArray2[8] = ",N'";
                        objArray2[9] = funcdesc;
                        objArray2[10] = "','../MM/ammNewseachlist.asp','supervisor','supervisor','0')";
                        str4 = string.Concat(objArray2);
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        string[] textArray2 = new string[5];
                        textArray2[0] = "insert into asyrpth(rptno,rptdesc) values('";
                        // The report number is the first seven characters of modset_no; a key
                        // shorter than seven characters makes Substring throw, which rolls back
                        // everything written so far.
                        textArray2[1] = modset_no.Substring(0, 7);
                        textArray2[2] = "',N'";
                        textArray2[3] = funcdesc;
                        textArray2[4] = "')";
                        str4 = string.Concat(textArray2);
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        string[] textArray3 = new string[7];
                        // The report file name is the description with .rpt appended, e.g. Sales
                        // gives Sales.rpt.
                        textArray3[0] = "insert into asyrpti(rptno,rptname,rptfile) values('";
                        textArray3[1] = modset_no.Substring(0, 7);
                        textArray3[2] = "',N'";
                        textArray3[3] = funcdesc;
                        textArray3[4] = "',N'";
                        textArray3[5] = funcdesc;
                        textArray3[6] = ".rpt')";
                        str4 = string.Concat(textArray3);
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        break;

                    // Update mode rewrites the header row matched on modset_no, so the modset_no
                    // attribute normally supplies the existing key; createby is overwritten along
                    // with the other fields.
                    case "2":
                        string[] textArray4 = new string[16];
                        textArray4[0] = "update apemodseth set c_desc=N'";
                        textArray4[1] = node.GetAttribute("c_desc");
                        textArray4[2] = "',curmodu=N'";
                        textArray4[3] = curmodu;
                        textArray4[4] = "',curmodu_desc=N'";
                        textArray4[5] = curmodu_desc;
                        textArray4[6] = "',cursect=N'";
                        textArray4[7] = cursect;
                        textArray4[8] = "',cursect_desc=N'";
                        textArray4[9] = cursect_desc;
                        textArray4[10] = "',spname=N'";
                        textArray4[11] = node.GetAttribute("spname");
                        textArray4[12] = "',createby=N'";
                        textArray4[13] = node.GetAttribute("createby");
                        textArray4[14] = "',lasteditby=N'";
                        textArray4[15] = node.GetAttribute("lasteditby");
                        str4 = string.Concat(textArray4);
                        // The header must be updated before the orphan checks below, so that this
                        // record no longer counts as a user of its old section or module.
                        str4 = str4 + "'  where modset_no='" + modset_no + "'";
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        // Menu rows are touched only when the key starts with ZZ and is longer
                        // than eight characters; the function row is then moved to the current
                        // module and section and given the current description.
                        if ((modset_no.Length > 8) && modset_no.StartsWith("ZZ"))
                        {
                            if (funcdesc != "")
                            {
                                string[] textArray5 = new string[5];
                                textArray5[0] = "update asymod3 set funcdesc=N'";
                                textArray5[1] = funcdesc;
                                textArray5[2] = "' where funcno='";
                                textArray5[3] = modset_no;
                                textArray5[4] = "'";
                                str4 = string.Concat(textArray5);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                            string[] textArray6 = new string[9];
                            textArray6[0] = "update asymod3 set moduno='";
                            textArray6[1] = curmodu;
                            textArray6[2] = "',sectno='";
                            textArray6[3] = cursect;
                            textArray6[4] = "',funcdesc=N'";
                            textArray6[5] = funcdesc;
                            textArray6[6] = "' where funcno='";
                            textArray6[7] = modset_no;
                            textArray6[8] = "'";
                            str4 = string.Concat(textArray6);
                            tranCommand1.CommandText = str4;
                            tranCommand1.ExecuteNonQuery();
                        }
                        // When the record has left old_cursect, that section is removed from
                        // asyMod2 only if no header still refers to it; because this header was
                        // already updated, moving the last record out of a section deletes the
                        // section.
                        if ((node.GetAttribute("old_cursect").Length > 8) && node.GetAttribute("old_cursect").StartsWith("ZZ"))
                        {
                            tranCommand1.CommandText = "select * from apemodseth where cursect='" + node.GetAttribute("old_cursect") + "' ";
                            object obj5 = tranCommand1.ExecuteScalar();
                            if (obj5 == null)
                            {
                                str4 = "delete from asyMod2 where sectno='" + node.GetAttribute("old_cursect") + "'";
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                        }
                        // For the current section, an existing one gets its description refreshed
                        // unless the description is empty, and a newly numbered one (cursect "1"
                        // on input) is inserted with sortno '1'.
                        if ((cursect.Length > 8) && cursect.StartsWith("ZZ"))
                        {
                            if ((cursect_desc != "") && (isnewSect == 0))
                            {
                                string[] textArray7 = new string[5];
                                textArray7[0] = "update asymod2 set sectdesc=N'";
                                textArray7[1] = cursect_desc;
                                textArray7[2] = "' where sectno='";
                                textArray7[3] = cursect;
                                textArray7[4] = "'";
                                str4 = string.Concat(textArray7);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                            if (isnewSect == 1)
                            {
                                string[] textArray8 = new string[7];
                                textArray8[0] = "insert into asyMod2(moduno,sectno,sectdesc,sortno,createby,lasteditby) values('";
                                textArray8[1] = curmodu;
                                textArray8[2] = "','";
                                textArray8[3] = cursect;
                                textArray8[4] = "', N'";
                                textArray8[5] = cursect_desc;
                                textArray8[6] = "','1','supervisor','supervisor')";
                                str4 = string.Concat(textArray8);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                        }
                        // Module handling mirrors the section handling, but its length threshold
                        // is three characters instead of eight.
                        if ((node.GetAttribute("old_curmodu").Length > 3) && node.GetAttribute("old_curmodu").StartsWith("ZZ"))
                        {
                            tranCommand1.CommandText = "select * from apemodseth where curmodu='" + node.GetAttribute("old_curmodu") + "' ";
                            object obj6 = tranCommand1.ExecuteScalar();
                            if (obj6 == null)
                            {
                                str4 = "delete from asyMod1 where moduno='" + node.GetAttribute("old_curmodu") + "'";
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                        }
                        if ((curmodu.Length > 3) && curmodu.StartsWith("ZZ"))
                        {
                            if ((curmodu_desc != "") && (isnewMod == 0))
                            {
                                string[] textArray9 = new string[5];
                                textArray9[0] = "update asymod1 set modudesc=N'";
                                textArray9[1] = curmodu_desc;
                                textArray9[2] = "' where moduno='";
                                textArray9[3] = curmodu;
                                textArray9[4] = "'";
                                str4 = string.Concat(textArray9);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                            // A newly numbered module is inserted with sortno 598, the same value
                            // the insert branch uses.
                            if (isnewMod == 1)
                            {
                                string[] textArray10 = new string[5];
                                textArray10[0] = "insert into asyMod1(moduno,modudesc,sortno,createby,lasteditby) values('";
                                textArray10[1] = curmodu;
                                textArray10[2] = "',N'";
                                textArray10[3] = curmodu_desc;
                                textArray10[4] = "','598','supervisor','supervisor')";
                                str4 = string.Concat(textArray10);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                        }
                        // Report rows are found by the same seven-character prefix of modset_no
                        // used when they were inserted.
                        string[] textArray11 = new string[5];
                        textArray11[0] = "update asyrpth set rptdesc=N'";
                        textArray11[1] = funcdesc;
                        textArray11[2] = "' where rptno='";
                        textArray11[3] = modset_no.Substring(0, 7);
                        textArray11[4] = "'";
                        str4 = string.Concat(textArray11);
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        string[] textArray12 = new string[5];
                        textArray12[0] = "update asyrpti set rptname=N'";
                        textArray12[1] = funcdesc;
                        textArray12[2] = "' where rptno='";
                        textArray12[3] = modset_no.Substring(0, 7);
                        textArray12[4] = "'";
                        str4 = string.Concat(textArray12);
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        break;

                    // Delete removes the header and all of its child rows before the menu checks,
                    // so the existence queries below see only other records that still use the
                    // section or module.
                    case "3":
                        tranCommand1.CommandText = "delete apemodseth where modset_no='" + modset_no + "'";
                        tranCommand1.ExecuteNonQuery();
                        tranCommand1.CommandText = "delete apemodseachi where modset_no='" + modset_no + "'";
                        tranCommand1.ExecuteNonQuery();
                        // The asyMod3 row is deleted only for ZZ keys longer than eight
                        // characters; other keys leave asyMod3 unchanged.
                        if ((modset_no.Length > 8) && modset_no.StartsWith("ZZ"))
                        {
                            str4 = "delete from asyMod3 where funcno='" + modset_no + "'";
                            tranCommand1.CommandText = str4;
                            tranCommand1.ExecuteNonQuery();
                        }
                        if ((cursect.Length > 8) && cursect.StartsWith("ZZ"))
                        {
                            tranCommand1.CommandText = "select * from apemodseth where cursect='" + cursect + "' ";
                            object obj7 = tranCommand1.ExecuteScalar();
                            if (obj7 == null)
                            {
                                str4 = "delete from asyMod2 where sectno='" + cursect + "'";
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                        }
                        if ((curmodu.Length > 3) && curmodu.StartsWith("ZZ"))
                        {
                            tranCommand1.CommandText = "select * from apemodseth where curmodu='" + curmodu + "' ";
                            object obj8 = tranCommand1.ExecuteScalar();
                            if (obj8 == null)
                            {
                                str4 = "delete from asyMod1 where moduno='" + curmodu + "'";
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                            }
                        }
                        // Report rows are matched on the seven-character prefix of modset_no, so a
                        // shorter key throws here and rolls back the deletes above.
                        str4 = "delete from asyrpth where rptno='" + modset_no.Substring(0, 7) + "'";
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        str4 = "delete from asyrpti where rptno='" + modset_no.Substring(0, 7) + "'";
                        tranCommand1.CommandText = str4;
                        tranCommand1.ExecuteNonQuery();
                        break;
                }
                // Child rows are skipped after a header delete because all of them were already
                // removed; otherwise each nested z:row is applied according to its own editmode.
                if (editmode != "3")
                {
                    XmlNodeList list = lDom.SelectNodes("//rs:data/z:row/z:row", nsmgr);
                    for (int i = 0; i <= (list.Count - 1); i++)
                    {
                        node = (XmlElement) list[i];
                        switch (node.GetAttribute("editmode"))
                        {
                            case "1":
                                string colid;
                                // colid is COLH_ plus a number: SQL substring is 1-based, so
                                // position 6 starts right after COLH_, e.g. existing COLH_7 and
                                // COLH_12 give max 12 and the new colid COLH_13. The query runs
                                // inside the transaction, so rows inserted earlier in this loop
                                // are counted.
                                tranCommand1.CommandText = "select  max(Convert(int,substring(colid,6,10))) from apemodseachi where modset_no='" + modset_no + "'";
                                object obj9 = tranCommand1.ExecuteScalar();
                                // With no child rows yet for this key the max is DBNull and the
                                // row's own sortno supplies the number, e.g. sortno 3 gives
                                // COLH_3.
                                if (!Convert.IsDBNull(obj9))
                                {
                                    colid = "COLH_" + (Convert.ToInt16(obj9) + 1);
                                }
                                else
                                {
                                    colid = "COLH_" + node.GetAttribute("sortno");
                                }
                                string[] textArray13 = new string[23];
                                // seqno is generated by newid() and is the only key that later
                                // updates and deletes of this child use.
                                textArray13[0] = "insert apemodseachi(modset_no,dataname,sortno,seqno,datatype,data_length,remark,colid,formula,dbid,createdt,createby,lasteditby) values(N'";
                                textArray13[1] = modset_no;
                                textArray13[2] = "',N'";
                                textArray13[3] = node.GetAttribute("dataname");
                                textArray13[4] = "',N'";
                                textArray13[5] = node.GetAttribute("sortno");
                                textArray13[6] = "',newid(),N'";
                                textArray13[7] = node.GetAttribute("datatype");
                                textArray13[8] = "',N'";
                                textArray13[9] = node.GetAttribute("data_length");
                                textArray13[10] = "',N'";
                                textArray13[11] = node.GetAttribute("remark");
                                textArray13[12] = "',N'";
                                textArray13[13] = colid;
                                textArray13[14] = "',N'";
                                textArray13[15] = node.GetAttribute("formula");
                                textArray13[16] = "',N'";
                                textArray13[17] = node.GetAttribute("dbid");
                                textArray13[18] = "',getdate(),N'";
                                textArray13[19] = node.GetAttribute("createby");
                                textArray13[20] = "',N'";
                                textArray13[21] = node.GetAttribute("lasteditby");
                                textArray13[22] = "')";
                                str4 = string.Concat(textArray13);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                                break;

                            case "2":
                                // A child is updated by seqno alone, not by modset_no, and its
                                // lasteditdt is set from the server clock.
                                string[] textArray14 = new string[19];
                                textArray14[0] = "update apemodseachi set dataname=N'";
                                textArray14[1] = node.GetAttribute("dataname");
                                textArray14[2] = "',sortno=N'";
                                textArray14[3] = node.GetAttribute("sortno");
                                textArray14[4] = "',data_length='";
                                textArray14[5] = node.GetAttribute("data_length");
                                textArray14[6] = "',datatype=N'";
                                textArray14[7] = node.GetAttribute("datatype");
                                textArray14[8] = "',formula=N'";
                                textArray14[9] = node.GetAttribute("formula");
                                textArray14[10] = "',dbid=N'";
                                textArray14[11] = node.GetAttribute("dbid");
                                textArray14[12] = "',remark=N'";
                                textArray14[13] = node.GetAttribute("remark");
                                textArray14[14] = "',lasteditby=N'";
                                textArray14[15] = node.GetAttribute("lasteditby");
                                textArray14[16] = "',lasteditdt=getdate() where seqno='";
                                textArray14[17] = node.GetAttribute("seqno");
                                textArray14[18] = "'";
                                str4 = string.Concat(textArray14);
                                tranCommand1.CommandText = str4;
                                tranCommand1.ExecuteNonQuery();
                                break;

                            case "3":
                                // A child is deleted by seqno alone, without checking which header
                                // it belongs to.
                                tranCommand1.CommandText = "delete apemodseachi where seqno='" + node.GetAttribute("seqno") + "'";
                                tranCommand1.ExecuteNonQuery();
                                break;
                        }
                    }
                }
                // The commit runs only after every header, menu, report and child statement has
                // succeeded.
                SqlHelper.SqlCommit(tranCommand1);
                return ("ok:" + modset_no);
            }
            catch (Exception exception)
            {
                // Any exception, including a null header node when the XML has no rs:data/z:row,
                // rolls back everything done on the command and returns the exception details
                // instead of ok.
                SqlHelper.SqlRollback(tranCommand1);
                return (exception.Message + "-" + exception.InnerException + "-" + exception.Source + exception.StackTrace + "-" + exception.TargetSite);
            }
        }
    }
}
