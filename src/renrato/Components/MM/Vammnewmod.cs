/*
 * Reads and writes documents kept in per-function tables whose names come from the first seven
 * characters of funcno: a header table ending in "h", a line table ending in "i", and a "hist"
 * table that is touched only on delete. GetItem loads one header and its lines and merges them
 * into a single XML string. SaveItem takes an XML document holding a header z:row with nested line
 * z:rows. On one command and transaction it inserts, updates or deletes the header and each line
 * according to each row's editmode, adding the extra columns that apemodsethi and apemodsetii list
 * for that funcno. It then either confirms the document through FlowConfirm or rewrites its
 * asyalert entry, and commits. FlowConfirm shares the caller's command, so it runs inside that
 * transaction.
 */
namespace renrato.Components.MM
{
    using DataAccessLayer = com.midarex.elvavan.DataAccessLayer;

    public class Vammnewmod
    {
        #region 取单个信息
        /// <summary>
        /// Needs funcno to be at least seven characters, because the table names are built from
        /// funcno.Substring(0, 7); for example "ABCDEFGH" reads apemodnABCDEFGh and
        /// apemodnABCDEFGi. sortby is spliced straight into the ORDER BY of the line query, so it
        /// must be valid column text. Any exception, including a funcno that is too short or a bad
        /// sortby, returns the bare string "error" instead of throwing.
        /// </summary>
        public static string GetItem(string newtb_no, string sortby, string funcno, string DBStr)
        {
            try
            {
                System.Data.DataSet dstemp1, dstemp2;
                string tempstr = "", Re;
                // The left outer joins keep the header row even when doby has no match in asyUser
                // or dept_no has no match in apedept; lname or deptname then come back null. A
                // null newtb_no is sent as an empty string.
                dstemp1 = DataAccessLayer.SqlHelper.ExecuteDataset(DBStr, System.Data.CommandType.Text, "select a.*,b.lname,c.c_desc as deptname from apemodn" + funcno.Substring(0, 7) + "h a left outer join asyUser b on a.doby=b.userno left outer join apedept c on a.dept_no=c.dept_no where a.newtb_no=@newtb_no", new System.Data.SqlClient.SqlParameter("@newtb_no", newtb_no ?? ""));
                dstemp2 = DataAccessLayer.SqlHelper.ExecuteDataset(DBStr, System.Data.CommandType.Text, "select * from apemodn" + funcno.Substring(0, 7) + "i where newtb_no=@newtb_no order by " + sortby, new System.Data.SqlClient.SqlParameter("@newtb_no", newtb_no ?? ""));
                // The header set and the line set are handed to ConvertXml.AddChildNodes2, and its
                // string is returned unchanged.
                tempstr = Components.common.ConvertXml.AddChildNodes2(dstemp1, dstemp2);
                Re = tempstr;
                return Re;
            }
            catch
            {
                return "error";
            }
        }
        #endregion

        #region 保存单个信息
        /// <summary>
        /// Returns "ok:" followed by the document number after a commit. After a rollback it
        /// returns the exception text, so callers tell the outcome apart by the "ok:" prefix.
        /// </summary>
        public static string SaveItem(System.Xml.XmlDocument lDom, string funcno, string DBStr)
        {
            System.Xml.XmlDocument rDom = new System.Xml.XmlDocument();
            System.Xml.XmlElement lrow;
            System.Xml.XmlNodeList lrows;
            string newtb_no, createby, lasteditby;
            int i;
            string tempstr1 = "";
            string tempvalue = "";
            string dodt = "";
            string str_sql = "";
            string str_field = "";
            System.Data.SqlClient.SqlDataReader dr;
            bool isState = false;
            string editmode;
            System.DateTime long_dodt; long_dodt = new System.DateTime();

            // Doubles every apostrophe in the whole XML and reloads it, so attribute values can be
            // placed inside the quoted SQL literals built below (O'Neil becomes O''Neil). Values
            // sent as parameters undo this with Replace("''", "'") before binding.
            System.Text.StringBuilder tempSB = new System.Text.StringBuilder(lDom.InnerXml);
            tempSB = tempSB.Replace("'", "''");
            lDom.LoadXml(tempSB.ToString());

            renrato.Components.common.VasyAlert valert = new Components.common.VasyAlert();
            valert.setDBStr = DBStr;
            // Every statement below, and the calls to IsNoByFlow, NextSeqno, GetNextFlow and
            // FlowConfirm, run on this one command. The single SqlCommit at the end, or
            // SqlRollback in the catch, therefore covers all of them.
            System.Data.SqlClient.SqlCommand lCommand = DataAccessLayer.SqlHelper.GetTranCommand1(DBStr);
            Components.SY.VasySeqNo VSeqNo;
            System.Xml.XmlNamespaceManager nsmgr;

            try
            {
                nsmgr = Components.common.ConvertXml.getNamespaceManager_rsz(lDom.NameTable);

                // Only the first header row is used. If there is none, lrow is null, the next line
                // throws, and the catch rolls back.
                lrow = (System.Xml.XmlElement)lDom.SelectSingleNode("//xml/rs:data/z:row", nsmgr);
                // A dodt longer than ten characters is cut to its first ten characters, which
                // drops any time part. A shorter value is kept as it is.
                if (lrow.GetAttribute("dodt").Length > 10)
                {
                    dodt = lrow.GetAttribute("dodt").Substring(0, 10);

                }
                else
                {
                    dodt = lrow.GetAttribute("dodt");
                }
                // A dodt that cannot be parsed is ignored, so long_dodt keeps the default
                // DateTime. It is used only to request a sequence number.
                try
                {
                    long_dodt = System.Convert.ToDateTime(dodt);
                }
                catch { }

                //得到序列号
                if (lrow.GetAttribute("newtb_no").Length == 0)
                {
                    // A new number is drawn only when the header has no newtb_no, using the key
                    // "MM" plus funcno and the shared transaction command. Otherwise the number
                    // sent by the client is kept.
                    VSeqNo = new Components.SY.VasySeqNo();
                    VSeqNo.setDBStr = DBStr;
                    newtb_no = VSeqNo.NextSeqno("MM" + funcno, long_dodt, lCommand);
                }
                else
                {
                    newtb_no = lrow.GetAttribute("newtb_no");
                }

                // Editmode "1" inserts, "2" updates and "3" deletes, for both the header switch
                // and the line switch below. Any other value skips the header switch.
                editmode = lrow.GetAttribute("editmode");
                createby = lrow.GetAttribute("createby");
                lasteditby = lrow.GetAttribute("lasteditby");


                if (editmode != "1")
                {
                    isState = !common.DataTools.IsNoByFlow(funcno, DBStr, "newtb_no='" + newtb_no + "'", "apemodn" + funcno.Substring(0, 7) + "h", lCommand);
                }
                switch (lrow.GetAttribute("editmode"))
                {
                    case "1":
                        // The column list in tempstr1 and the value list in str_sql are built in
                        // the same order, so every column appended later must have its value
                        // appended at the same step. dodt goes in through the @dodt parameter.
                        tempstr1 = "insert apemodn" + funcno.Substring(0, 7) + "h(newtb_no,newtb_nm,dodt,doby,dept_no,remark1,remark2,remark3,remark4,remark5,remark6,remark7,remark8,remark9,remark10,createby,lasteditby";
                        str_sql = ") values('" + newtb_no + "',N'" + lrow.GetAttribute("newtb_nm") + "',@dodt,N'"
                            + lrow.GetAttribute("doby") + "',N'"
                            + lrow.GetAttribute("dept_no") + "',N'"
                            + lrow.GetAttribute("remark1") + "',N'"
                            + lrow.GetAttribute("remark2") + "',N'"
                            + lrow.GetAttribute("remark3") + "',N'"
                            + lrow.GetAttribute("remark4") + "',N'"
                            + lrow.GetAttribute("remark5") + "',N'"
                            + lrow.GetAttribute("remark6") + "',N'"
                            + lrow.GetAttribute("remark7") + "',N'"
                            + lrow.GetAttribute("remark8") + "',N'"
                            + lrow.GetAttribute("remark9") + "',N'"
                            + lrow.GetAttribute("remark10") + "',N'"
                            + lrow.GetAttribute("createby") + "','" + lrow.GetAttribute("lasteditby") + "'";

                        // Extra header columns are the apemodsethi rows for this funcno whose
                        // datatype text sorts below '03' or above '16', taken in sortno order.
                        // Each row adds one column and the header attribute of the same name as
                        // its value.
                        str_field = "select sortno,seqno,datatype,colid from apemodsethi where modset_no='" + funcno + "' and (datatype<'03' or datatype>'16') order by sortno";
                        lCommand.CommandText = str_field;
                        dr = lCommand.ExecuteReader();
                        while (dr.Read())
                        {
                            tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim();
                            str_sql = str_sql + ",N'" + lrow.GetAttribute(dr["colid"].ToString().Trim()) + "'";
                            // A datatype above 16, other than 19, also stores a companion
                            // colid_name column. For example, colid f1 with datatype 17 writes f1
                            // and f1_name, while f1 with datatype 19 writes only f1.
                            if (System.Convert.ToInt16(dr["datatype"].ToString()) > 16 && System.Convert.ToInt16(dr["datatype"].ToString()) != 19)
                            {
                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_name";
                                str_sql = str_sql + ",N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_name") + "'";
                            }
                        }
                        // The reader must be closed before the same command runs the insert on its
                        // connection.
                        dr.Close();
                        tempstr1 = tempstr1 + str_sql + ")";
                        lCommand.CommandText = tempstr1;
                        lCommand.Parameters.AddWithValue("@dodt", dodt.Replace("''", "'"));
                        lCommand.ExecuteNonQuery();
                        // Clearing the parameters stops @dodt from being carried into the next
                        // statement on the shared command.
                        lCommand.Parameters.Clear();
                        break;
                    case "2":
                        // Rewrites the fixed header columns. The server sets lasteditdt with
                        // getdate(), and createby is left unchanged.
                        tempstr1 = "update apemodn" + funcno.Substring(0, 7) + "h set newtb_nm=N'" + lrow.GetAttribute("newtb_nm") + "',dodt=@dodt"
                            + ",doby='" + lrow.GetAttribute("doby") + "',dept_no=N'" + lrow.GetAttribute("dept_no") + "',remark1=N'"
                            + lrow.GetAttribute("remark1") + "',remark2=N'"
                            + lrow.GetAttribute("remark2") + "',remark3=N'"
                            + lrow.GetAttribute("remark3") + "',remark4=N'"
                            + lrow.GetAttribute("remark4") + "',remark5=N'"
                            + lrow.GetAttribute("remark5") + "',remark6=N'"
                            + lrow.GetAttribute("remark6") + "',remark7=N'"
                            + lrow.GetAttribute("remark7") + "',remark8=N'"
                            + lrow.GetAttribute("remark8") + "',remark9=N'"
                            + lrow.GetAttribute("remark9") + "',remark10=N'"
                            + lrow.GetAttribute("remark10") + "',lasteditby='" + lrow.GetAttribute("lasteditby") + "',lasteditdt=getdate()";
                        str_sql = " where newtb_no='" + newtb_no + "'";

                        // Unlike the insert, each extra header column here is bound as a parameter
                        // named after its colid, with the doubled apostrophes undone first.
                        str_field = "select sortno,seqno,datatype,colid from apemodsethi where modset_no='" + funcno + "' and (datatype<3 or datatype>16) order by sortno";
                        lCommand.CommandText = str_field;
                        dr = lCommand.ExecuteReader();
                        while (dr.Read())
                        {
                            tempvalue = lrow.GetAttribute(dr["colid"].ToString().Trim());
                            // Values of columns with datatype 2 are cut to ten characters, the
                            // same way dodt is.
                            if (System.Convert.ToInt16(dr["datatype"].ToString()) == 2 && tempvalue.Length > 10)
                            {
                                tempvalue = tempvalue.Substring(0, 10);
                            }
                            tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "=@" + dr["colid"].ToString().Trim();
                            lCommand.Parameters.AddWithValue("@" + dr["colid"].ToString().Trim(), tempvalue.Replace("''", "'"));
                            if (System.Convert.ToInt16(dr["datatype"].ToString()) > 16 && System.Convert.ToInt16(dr["datatype"].ToString()) != 19)
                            {
                                // The companion _name column for datatype above 16, other than 19,
                                // is still written as an inline literal, not as a parameter.
                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_name=N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_name") + "'";
                            }
                        }
                        dr.Close();
                        tempstr1 = tempstr1 + str_sql;
                        lCommand.CommandText = tempstr1;
                        // @dodt is added after the loop, so both it and the per-column parameters
                        // are cleared together once the update has run.
                        lCommand.Parameters.AddWithValue("@dodt", dodt.Replace("''", "'"));
                        lCommand.ExecuteNonQuery();
                        lCommand.Parameters.Clear();

                        break;
                    case "3":
                        // Removes the header, its hist rows and its lines by the newtb_no
                        // attribute, then removes the document's asyalert rows by funcno and
                        // refno.
                        lCommand.CommandText = "delete apemodn" + funcno.Substring(0, 7) + "h where newtb_no='" + lrow.GetAttribute("newtb_no") + "'";
                        lCommand.ExecuteNonQuery();
                        lCommand.CommandText = "delete apemodn" + funcno.Substring(0, 7) + "hist where newtb_no='" + lrow.GetAttribute("newtb_no") + "'";
                        lCommand.ExecuteNonQuery();
                        lCommand.CommandText = "delete apemodn" + funcno.Substring(0, 7) + "i where newtb_no='" + lrow.GetAttribute("newtb_no") + "'";
                        lCommand.ExecuteNonQuery();
                        tempstr1 = "delete asyalert where funcno='" + funcno + "' and refno='" + newtb_no + "'";
                        lCommand.CommandText = tempstr1;
                        lCommand.CommandType = System.Data.CommandType.Text;
                        lCommand.ExecuteNonQuery();
                        break;
                }

                // Lines are processed for every header editmode except delete. Each nested z:row
                // is handled by its own editmode, so unchanged lines can be sent with none.
                if (editmode != "3")
                {
                    lrows = lDom.SelectNodes("//z:row/z:row", nsmgr);
                    for (i = 0; i < lrows.Count; i++)
                    {
                        lrow = (System.Xml.XmlElement)lrows[i];
                        switch (lrow.GetAttribute("editmode"))
                        {
                            case "1":
                                // New lines get the header's newtb_no, so lines of a newly
                                // numbered header are linked to the generated number.
                                tempstr1 = "insert apemodn" + funcno.Substring(0, 7) + "i(newtb_no,sortno,createby,lasteditby,lasteditdt";
                                str_sql = ") values('" + newtb_no + "','" + lrow.GetAttribute("sortno") + "','" + lrow.GetAttribute("createby") + "','" + lrow.GetAttribute("lasteditby") + "', getdate()";

                                // The apemodsetii column list is read again for every line row.
                                str_field = "select sortno,seqno,datatype,colid from apemodsetii where modset_no='" + funcno + "'order by sortno";
                                lCommand.CommandText = str_field;
                                dr = lCommand.ExecuteReader();
                                while (dr.Read())
                                {
                                    // Datatype 3 columns are skipped. Datatype 4 also writes _desc
                                    // and _size, and datatypes above 3 other than 4 and 7 also
                                    // write _name. For example, c1 with datatype 4 writes c1,
                                    // c1_desc and c1_size; with 5 it writes c1 and c1_name; with 7
                                    // it writes only c1.
                                    if (System.Convert.ToInt16(dr["datatype"].ToString()) != 3)
                                    {
                                        tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim();
                                        str_sql = str_sql + ",N'" + lrow.GetAttribute(dr["colid"].ToString().Trim()) + "'";
                                        if (System.Convert.ToInt16(dr["datatype"].ToString()) > 3 && System.Convert.ToInt16(dr["datatype"].ToString()) != 7)
                                        {
                                            if (System.Convert.ToInt16(dr["datatype"].ToString()) == 4)
                                            {
                                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_desc";
                                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_size";
                                                str_sql = str_sql + ",N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_desc") + "'";
                                                str_sql = str_sql + ",N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_size") + "'";
                                            }
                                            else
                                            {
                                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_name";
                                                str_sql = str_sql + ",N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_name") + "'";
                                            }
                                        }
                                    }
                                }
                                dr.Close();
                                tempstr1 = tempstr1 + str_sql + ")";
                                lCommand.CommandText = tempstr1;
                                lCommand.ExecuteNonQuery();
                                break;
                            case "2":
                                tempstr1 = "update apemodn" + funcno.Substring(0, 7) + "i set lasteditby='" + lrow.GetAttribute("lasteditby") + "',lasteditdt=getdate()";
                                // A line is updated by seqno alone, not by seqno together with
                                // newtb_no.
                                str_sql = " where seqno='" + lrow.GetAttribute("seqno") + "'";

                                str_field = "select sortno,seqno,datatype,colid from apemodsetii where modset_no='" + funcno + "'order by sortno";
                                lCommand.CommandText = str_field;
                                dr = lCommand.ExecuteReader();
                                while (dr.Read())
                                {
                                    if (System.Convert.ToInt16(dr["datatype"].ToString()) != 3)
                                    {
                                        tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "=N'" + lrow.GetAttribute(dr["colid"].ToString().Trim()) + "'";
                                        if (System.Convert.ToInt16(dr["datatype"].ToString()) > 3 && System.Convert.ToInt16(dr["datatype"].ToString()) != 7)
                                        {
                                            if (System.Convert.ToInt16(dr["datatype"].ToString()) == 4)
                                            {
                                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_desc=N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_desc") + "'";
                                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_size=N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_size") + "'";
                                            }
                                            else
                                            {
                                                tempstr1 = tempstr1 + "," + dr["colid"].ToString().Trim() + "_name=N'" + lrow.GetAttribute(dr["colid"].ToString().Trim() + "_name") + "'";
                                            }
                                        }
                                    }
                                }
                                dr.Close();
                                tempstr1 = tempstr1 + str_sql;
                                lCommand.CommandText = tempstr1;
                                lCommand.ExecuteNonQuery();
                                break;
                            case "3":
                                // Line deletes match on seqno alone.
                                lCommand.CommandText = "delete apemodn" + funcno.Substring(0, 7) + "i where seqno='" + lrow.GetAttribute("seqno") + "'";
                                lCommand.ExecuteNonQuery();
                                break;
                        }
                    }
                }
                switch (editmode)
                {
                    case "1":
                        // IsNoByFlow is checked again after the writes. When it returns true, the
                        // header is marked dook=1 and FlowConfirm runs with doType 1. Otherwise an
                        // asyalert row is rewritten with the next flow step from GetNextFlow.
                        isState = !common.DataTools.IsNoByFlow(funcno, DBStr, "newtb_no='" + newtb_no + "'", "apemodn" + funcno.Substring(0, 7) + "h", lCommand);
                        if (!isState)
                        {
                            tempstr1 = "update apemodn" + funcno.Substring(0, 7) + "h set dook=1 where newtb_no='" + newtb_no + "'";
                            lCommand.CommandText = tempstr1;
                            lCommand.CommandType = System.Data.CommandType.Text;
                            lCommand.ExecuteNonQuery();
                            // FlowConfirm reports failure with text that starts with "er". On
                            // success, break leaves the switch and skips the alert insert below.
                            // On failure, the exception thrown sends control to the rollback.
                            if (!common.TypeCheck.SubString(FlowConfirm(newtb_no, 1, lCommand, funcno), 0, 2).Equals("er"))
                            {
                                break;
                            }
                            else
                            {
                                throw new System.Exception();
                            }
                        }
                        //单据接口<s>
                        tempstr1 = "delete asyalert where funcno='" + funcno + "' and refno='" + newtb_no + "'";
                        lCommand.CommandText = tempstr1;
                        lCommand.CommandType = System.Data.CommandType.Text;
                        lCommand.ExecuteNonQuery();
                        // The alert row names the creator as both refby and refcreateby, and takes
                        // its remark from the configured "addno" text.
                        tempstr1 = "insert asyalert(refno,funcno,reffld,dotype,refby,refcreateby,remark)"
                            + " values(N'" + newtb_no + "',N'" + funcno + "','newtb_no',N'" + valert.GetNextFlow(lCommand, funcno, "m") +
                            "',N'" + createby + "','" + createby + "',N'" + Components.common.ERPConfig.GetString("addno") + "')";
                        lCommand.CommandText = tempstr1;
                        lCommand.CommandType = System.Data.CommandType.Text;
                        lCommand.ExecuteNonQuery();
                        //单据接口<e>
                        break;
                    case "2":
                        //修改表头是否已经存在审核流程记录如果没有则自动插入表记录
                        isState = !common.DataTools.IsNoByFlow(funcno, DBStr, "newtb_no='" + newtb_no + "'", "apemodn" + funcno.Substring(0, 7) + "h", lCommand);
                        if (!isState)
                        {
                            // Two statements in one batch remove any existing alert for the
                            // document and mark the header dook=1 before FlowConfirm runs.
                            lCommand.CommandText = "delete asyalert where funcno='" + funcno + "' and refno='" + newtb_no + "';update apemodn"
                                + funcno.Substring(0, 7) + "h set dook=1 where newtb_no='" + newtb_no + "'";
                            lCommand.ExecuteNonQuery();
                            if (common.TypeCheck.SubString(FlowConfirm(newtb_no, 1, lCommand, funcno), 0, 2).Equals("er"))
                            {
                                throw new System.Exception();
                            }
                        }
                        else
                        {
                            //单据接口<S>
                            tempstr1 = "delete asyalert where funcno='" + funcno + "' and refno='" + newtb_no + "'";
                            lCommand.CommandText = tempstr1;
                            lCommand.CommandType = System.Data.CommandType.Text;
                            lCommand.ExecuteNonQuery();
                            // On an update the alert's refby and the start of its remark are
                            // lasteditby, and the remark ends with the configured "modifyno" text.
                            tempstr1 = "insert asyalert(refno,funcno,reffld,dotype,refby,refcreateby,remark)"
                               + "values(N'" + newtb_no + "',N'" + funcno + "','newtb_no',N'" + valert.GetNextFlow(lCommand, funcno, "m") +
                               "','" + lasteditby + "','" + createby + "',N'" + lasteditby + Components.common.ERPConfig.GetString("modifyno") + "')";
                            lCommand.CommandText = tempstr1;
                            lCommand.CommandType = System.Data.CommandType.Text;
                            lCommand.ExecuteNonQuery();
                            //单据接口<E>
                        }
                        break;
                }
                // The commit happens only after the header, the lines and the flow or alert steps
                // have all succeeded.
                DataAccessLayer.SqlHelper.SqlCommit(lCommand);
                return "ok:" + newtb_no;
            }
            catch (System.Exception ex)
            {
                DataAccessLayer.SqlHelper.SqlRollback(lCommand);
                // Joins the message, the inner exception, the source, the stack trace and the
                // target site into one string. It lacks the "ok:" prefix, which is how callers
                // detect the failure.
                string Re = ex.Message + "-" + ex.InnerException + "-" + ex.Source + ex.StackTrace + "-" + ex.TargetSite;
                return Re;
            }
        }
        #endregion

        #region 流程确认
        public static string FlowConfirm(string newtb_no, int doType, System.Data.SqlClient.SqlCommand command, string funcno)
        {
            string tempstr; object temp;
            try
            {
                command.CommandText = "select spname from apemodseth where modset_no=@modset_no";
                command.Parameters.AddWithValue("@modset_no", funcno ?? "");
                temp = command.ExecuteScalar();
                // The lookup parameter is cleared before the procedure parameters are added, so
                // @modset_no is not sent to the procedure.
                command.Parameters.Clear();
                if (System.Convert.ToString(temp) != "")
                {
                    tempstr = (string)temp;
                    if (doType == 1)
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = tempstr;
                        command.Parameters.Add("@danno", System.Data.SqlDbType.VarChar, 20).Value = newtb_no;
                        command.Parameters.Add("@doType", System.Data.SqlDbType.TinyInt).Value = 1;
                        // The header and line table names go in as VarChar parameters of size 38
                        // (18 + 20).
                        command.Parameters.Add("@tableH", System.Data.SqlDbType.VarChar, 18 + 20).Value = "apemodn" + funcno.Substring(0, 7) + "h";
                        command.Parameters.Add("@tableI", System.Data.SqlDbType.VarChar, 18 + 20).Value = "apemodn" + funcno.Substring(0, 7) + "i";
                        command.ExecuteNonQuery();
                        // Setting the command back to Text and clearing its parameters lets the
                        // caller reuse it for plain SQL after a successful run.
                        command.CommandType = System.Data.CommandType.Text;
                        command.Parameters.Clear();
                    }
                    else
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = tempstr;
                        command.Parameters.Add("@danno", System.Data.SqlDbType.VarChar, 20).Value = newtb_no;
                        command.Parameters.Add("@doType", System.Data.SqlDbType.TinyInt).Value = 0;
                        command.Parameters.Add("@tableH", System.Data.SqlDbType.VarChar, 18 + 20).Value = "apemodn" + funcno.Substring(0, 7) + "h";
                        command.Parameters.Add("@tableI", System.Data.SqlDbType.VarChar, 18 + 20).Value = "apemodn" + funcno.Substring(0, 7) + "i";
                        command.ExecuteNonQuery();
                        command.CommandType = System.Data.CommandType.Text;
                        command.Parameters.Clear();
                    }
                }
                return "ok";
            }
            catch (System.Exception ex)
            {
                string Re = "error:" + ex.Message + "-" + ex.InnerException + "-" + ex.Source + ex.StackTrace + "-" + ex.TargetSite;
                return Re;
            }
        }
        #endregion
    }
}
