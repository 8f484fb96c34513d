/*
 * Builds and saves form definitions kept in apemodseth (header), apemodsethi (header fields) and
 * apemodsetii (body fields). Aheadstr, Bodystr and headstr turn field rows into HTML and XSL
 * markup strings, with each datatype code choosing the input shape and picker button, and
 * remarkstr fetches single labels. GetItem reads the three tables and, through AddChildNodes3,
 * nests the field rows under the header row as z:row_1 and z:row_2. SaveItem takes that shape back
 * and applies every row's editmode in one transaction. Updates alter the generated apemodn tables
 * directly, while inserts and deletes call FlowFunc to create or drop those tables, the view, and
 * the menu and report rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;
using renrato.Components.common;
using renrato.Components.SY;
using com.midarex.elvavan.DataAccessLayer;
namespace renrato.Components.MM
{
	/// <summary>
	/// Holds no state besides DBStr. AddChildNodes3, GetItem, SaveItem, QuoteName and FlowFunc are
	/// static and need no instance. Aheadstr, Bodystr, headstr and remarkstr are instance methods,
	/// and only remarkstr reads the field.
	/// </summary>
	public class Vammmodset
	{
        public Vammmodset()
		{
		}
       /// <summary>
       /// Connection string read only by remarkstr. Aheadstr, Bodystr and headstr take their own
       /// DBStr parameter, which hides this field inside those methods. It starts as an empty
       /// string, so remarkstr relies on setDBStr having been assigned before it is called.
       /// </summary>
       private string DBStr="";
        /// <summary>
        /// Read-write despite its name: the getter returns exactly the string last given to the
        /// setter, or the initial empty string.
        /// </summary>
        public string setDBStr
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
        /// Merges three DataSets into one XML string: the header row from firstds, with the rows of
        /// secondds placed under z:row_1 and the rows of third under z:row_2. Both child DataSets
        /// are changed in place: their first table is renamed to row, put in the #RowsetSchema
        /// namespace with prefix z, and every column is mapped to an attribute, so each record
        /// serializes as one z:row element. GetItem passes it the apemodseth, apemodsethi and
        /// apemodsetii results, and SaveItem reads the same nesting back with
        /// rs:data/z:row/z:row_1/z:row and z:row_2/z:row.
        /// </summary>
        public static string AddChildNodes3(DataSet firstds,DataSet secondds,DataSet third)
		{
			// The raw XML of firstds is used only to decide whether the header has any rows; the
			// text actually returned comes from NodesToAttributes2 below.
			string strXML=firstds.GetXml();
			string strXML_child="";
			string strXML_child3="";

			// Removing the <NewDataSet> wrapper tags leaves the self-closing form <NewDataSet />
			// untouched. GetXml produces that form for a DataSet with no rows, and the next check
			// turns it into an empty string.
			strXML=strXML.Replace("<NewDataSet>","").Replace("</NewDataSet>","");
			
			if(strXML.Trim().Equals("<NewDataSet />"))
				strXML="";

			// Built before the empty check, so an empty header still returns whatever
			// NodesToAttributes2 produces for it, with no child rowsets attached.
			string strResult=common.ConvertXml.NodesToAttributes2(firstds);

			// Early exit: with no header rows there is nothing to hang children on. In that case
			// secondds and third are neither read nor renamed.
			if (strXML==null || strXML.Trim().Length==0)
				return strResult;

			// Renaming the table to row and giving it the z prefix in the #RowsetSchema namespace
			// makes GetXml write each record as a z:row element. SaveItem selects exactly that
			// shape. Tables[0] has to exist, or the indexer throws before anything is built.
			secondds.Tables[0].TableName="row";
			secondds.Tables["row"].Namespace="#RowsetSchema" ;
			secondds.Tables["row"].Prefix="z";			
			// Attribute mapping places every column value on the z:row element itself instead of
			// in child elements. This matches SaveItem, which reads each field with GetAttribute.
			foreach (DataColumn dc in secondds.Tables["row"].Columns)
			{
				dc.ColumnMapping=MappingType.Attribute; 
			}
			// As with the header, a DataSet without rows serializes to <NewDataSet />. It becomes
			// an empty string here, so the z:row_1 wrapper is written with nothing inside.
			strXML_child=secondds.GetXml().Trim();

			if(strXML_child.Equals("<NewDataSet />"))
				strXML_child="";

			// Same preparation as for secondds, applied to the body-field DataSet that ends up
			// inside z:row_2.
			third.Tables[0].TableName="row";
			third.Tables["row"].Namespace="#RowsetSchema" ;
			third.Tables["row"].Prefix="z";			
			foreach (DataColumn dc in third.Tables["row"].Columns)
			{
				dc.ColumnMapping=MappingType.Attribute; 
			}
			strXML_child3=third.GetXml().Trim();

			if(strXML_child3.Equals("<NewDataSet />"))
				strXML_child3="";
			
			// Every occurrence of /> in the header text is replaced, so the splice expects exactly
			// one self-closing z:row element there. That element is reopened, given z:row_1 and
			// z:row_2 children, and closed with </z:row>. From each child text, the NewDataSet
			// wrappers and the repeated xmlns:z declaration are removed, leaving bare z:row
			// elements. Example: <z:row a='1'/> becomes <z:row
			// a='1'><z:row_1>…</z:row_1><z:row_2>…</z:row_2> </z:row>.
			strResult=strResult.Replace("/>","><z:row_1>"+strXML_child.Replace("<NewDataSet>","").Replace("</NewDataSet>","").Replace("<NewDataSet />","").Replace("xmlns:z=\"#RowsetSchema\"","")+"</z:row_1><z:row_2>"+strXML_child3.Replace("<NewDataSet>","").Replace("</NewDataSet>","").Replace("<NewDataSet />","").Replace("xmlns:z=\"#RowsetSchema\"","")+"</z:row_2> </z:row>");
			
			return strResult;
		}


        /// <summary>
        /// 取得查询新单时的查询栏位
        /// </summary>
        /// <param name="modset_no"></param>
        /// <returns></returns>
        public string Aheadstr(string modset_no, string tablename, string DBStr)
        {
            // Collects the whole HTML fragment. Each field adds a label cell and an input cell,
            // and depending on its position and width it may also open or close a <tr>.
            string advstr = "";
            // Layout counter that pairs fields into table rows. An odd value means the next field
            // starts a new <tr>. An even value means a row is open, and the next field fills its
            // second half and closes it. Full-width fields close their own row and add an extra
            // increment, so the counter comes back odd.
            int icount = 1;
            string rs = "";
            // The command is ended in the finally block on every path, including the empty-string
            // return from the catch.
            SqlCommand mycm = SqlHelper.GetCommand1(DBStr);
            try
            {
                // Only fields with datatype below 5 or above 16 are selected, so codes 5 to 16
                // never reach the switch below. The left join supplies searchset, or an empty
                // string when ammselset has no row for the datatype; the default branch passes it
                // to selectdatadefaultH. Rows arrive in sortno order, which fixes both the
                // on-screen order and the odd/even pairing. tablename is concatenated into the
                // text, so it has to be a plain table name.
                rs = "select a.*,isnull(b.searchset,'') as searchset  from " + tablename + " a "
                   + " left outer join ammselset b on b.datatype=Convert(int,a.datatype) "
                   + " where a.modset_no=@modset_no and (Convert(int,a.datatype)<5 or Convert(int,a.datatype)>16) order by a.sortno ";
               
                mycm.CommandText = rs;
                // modset_no is bound as a parameter, unlike tablename.
                mycm.Parameters.AddWithValue("@modset_no", modset_no);
                SqlDataReader dr = mycm.ExecuteReader();
                // Markup for each row depends on datatype, readonly and data_length.
                // Convert.ToInt16 and Convert.ToBoolean throw on values they cannot parse. Such a
                // throw lands in the catch, and the whole method then returns an empty string
                // instead of the partial fragment.
                while (dr.Read())
                {
                    // Odd-position branch: the field starts a new table row.
                    if (icount % 2 == 1)
                    {
                       
                     switch (Convert.ToInt16(dr["datatype"].ToString()))
                     {
                        // Datatype 0 is a right-aligned text input whose onchange runs toFloat
                        // before headchange and checkchang. When readonly is true, the input has
                        // class and attribute readonly and lacks both name=w1 and the dosetfocus
                        // key handler, so it is left out of the w1 focus group.
                        case 0:
                            if (Convert.ToBoolean(dr["readonly"].ToString()))
                            {
                                // Fields longer than 38 characters take colspan=3 and close their
                                // own row; shorter ones leave the row open for a partner. Example:
                                // data_length 50 gives a full-width row with maxlength and size
                                // 50, while data_length 20 gives a half row.
                                if (Convert.ToInt16(dr["data_length"]) > 38)
                                {

                                    // The checkchang target id is PRMM_ID plus the trimmed sortno,
                                    // with hyphens turned into underscores. Example: sortno 1-2
                                    // becomes PRMM_ID1_2.
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td colspan=3><input type=\"text\" style=\"TEXT-ALIGN: right\" id=" + dr["colid"].ToString().Trim()
                                        + " align='right' class=readonly readonly=1 maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + "  onchange=\"this.value=toFloat(this.value);headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>  </tr>";
                                    // Extra increment for a self-closed row. Together with the
                                    // increment after the switch, it moves the counter by two, for
                                    // example from 1 to 3, so the next field opens a new row.
                                    icount++;
                                }
                                else
                                {
                                    // Half-width variant: it ends after the input cell without
                                    // </tr>, leaving the row open for the next field.
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" style=\"TEXT-ALIGN: right\" id=" + dr["colid"].ToString().Trim()
                                        + "  align='right' class=readonly readonly=1 maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + "  onchange=\"this.value=toFloat(this.value);headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>";


                                }
                            }
                            else
                            {
                                if (Convert.ToInt16(dr["data_length"]) > 38)
                                {
                                    advstr = advstr + "<tr><td width='150'  class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td colspan=3><input type=\"text\" style=\"TEXT-ALIGN: right\" id=" + dr["colid"].ToString().Trim() + " name=w1" +
                                        " align='right' onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString())
                                        + " onchange=\"this.value=toFloat(this.value);headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>  </tr>";
                                    icount++;
                                }
                                else
                                {

                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" style=\"TEXT-ALIGN: right\" id=" + dr["colid"].ToString().Trim() + " name=w1" +
                                        " align='right' onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString())
                                        + " onchange=\"this.value=toFloat(this.value);headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>";
                                }
                            }

                            break;
                        // Datatype 1 is a plain text input. It follows the same width and
                        // read-only rules as datatype 0, but with no numeric conversion on change.
                        case 1:
                            if (Convert.ToBoolean(dr["readonly"].ToString()))
                            {
                                if (Convert.ToInt16(dr["data_length"]) > 38)
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim()
                                        + " readonly=1 class=readonly maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                    icount++;
                                }
                                else
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim()
                                        + " readonly=1 class=readonly maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>";
                                }
                            }
                            else
                            {
                                if (Convert.ToInt16(dr["data_length"]) > 38)
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1"
                                        + " onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                    icount++;
                                }
                                else
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1"
                                        + " onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>";
                                }
                            }

                            break;
                        // Datatype 2 is always half-width, whatever its data_length. The editable
                        // version also calls checkd on blur.
                        case 2:
                            if (Convert.ToBoolean(dr["readonly"].ToString()))
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td> <input type=\"text\" id=" + dr["colid"].ToString().Trim()
                                    + " class=readonly readonly=1  maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>";

                            }
                            else
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" onblur=checkd(this) maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td>";
                            }
                            break;
                        // Datatype 4 is always full-width. Besides the main input, it writes a ...
                        // button calling selpartno and two read-only boxes. Their ids add _desc
                        // and _size to colid, and their headchange calls use those suffixed ids.
                        case 4:
                            advstr = advstr + "<tr ><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                            // The first selpartno argument is the colid written bare, as a script
                            // identifier; the second is the same colid as a string literal.
                            advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selpartno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                            // Companion boxes are 1.5 times data_length wide. The product is a
                            // double, so data_length 10 prints size 15 and 11 prints 16.5.
                            advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_desc readonly=1 class=readonly "
                                  + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_desc');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t";

                            advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_size readonly=1 class=readonly "
                                  + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_size');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> </tr>";
                            icount++;
                            break;
                        // Datatype 17 is an input plus a selcustno button plus a read-only _name
                        // box. Here the width test is different: data_length below 11 gives a half
                        // row, while 11 or more gives colspan=3, a self-closed row and the extra
                        // increment.
                        case 17:
                            if (Convert.ToInt16(dr["data_length"]) < 11)
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td ><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selcustno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button>  ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                      + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td>";
                            }
                            else
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selcustno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button>  ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                      + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> </tr>";
                                icount++;
                            }

                            break;
                        // Datatype 18 uses the same layout and width test as 17, but the button
                        // calls selvendno.
                        case 18:
                            if (Convert.ToInt16(dr["data_length"]) < 11)
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td ><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selvendno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                      + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td>";
                            }
                            else
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selvendno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                      + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> </tr>";
                                icount++;
                            }
                            break;

                        // Datatype 19 is an input with a selremark button and no companion box;
                        // its width follows the 38-character rule of datatypes 0 and 1. The
                        // read-only variant keeps name=w1 and dosetfocus and adds readonly=1.
                        case 19:
                            if (Convert.ToBoolean(dr["readonly"].ToString()))
                            {
                                if (Convert.ToInt16(dr["data_length"]) > 38)
                                {

                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" readonly=1 maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selremark(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> </td> </tr>";

                                    icount++;
                                }
                                else
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" readonly=1 maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selremark(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> </td>";
                                }
                            }
                            else
                            {
                                if (Convert.ToInt16(dr["data_length"]) > 38)
                                {

                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selremark(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> </td> </tr>";

                                    icount++;
                                }
                                else
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selremark(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> </td>";
                                }
                            }
                            break;
                        // Datatype 20 uses the same layout and width test as 17, with a seluser
                        // button.
                        case 20:
                            if (Convert.ToInt16(dr["data_length"]) < 11)
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"seluser(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                     + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> ";
                            }
                            else
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"seluser(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                     + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> </tr>";
                                icount++;
                            }
                            break;
                        // Datatype 21 uses the same layout as 17, with a seldept button. Unlike 17
                        // to 20, sortno is not hyphen-converted in the checkchang id here.
                        case 21:
                            if (Convert.ToInt16(dr["data_length"]) < 11)
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"seldept(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button>  ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                     + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td>";
                            }
                            else
                            {
                                advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"seldept(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button>  ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                     + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td> </tr>";
                                icount++;
                            }
                            break;
                        // Datatype 100 is a select list whose options come from the remark column.
                        // The column is read as value,text entries, each ended by a semicolon.
                        case 100:
                            string temdiv = dr["remark"].ToString().Trim();
                            string strdiv = "";
                            // Example: remark A,Alpha;B,Beta; yields options A/Alpha and then
                            // B/Beta, and the loop stops once no semicolon is left. Empty entries
                            // between two semicolons are skipped. Text after the last semicolon is
                            // never turned into an option.
                            while (temdiv.IndexOf(";") >= 0)
                            {
                                string strdiv1 = temdiv.Substring(0, temdiv.IndexOf(";"));
                                if (strdiv1!="")
                                {
                                    string value = strdiv1.Substring(0, temdiv.IndexOf(","));
                                    string text = strdiv1.Substring(temdiv.IndexOf(",")+1);
                                    strdiv = strdiv + "   <option value='" + value + "'>" + text + "</option>";
                                }
                                
                                // Moves past the first semicolon, so the next pass sees the
                                // following entry.
                                temdiv = temdiv.Substring(temdiv.IndexOf(";") + 1);
                            }

                            // Below 11, the select ends its cell without </tr>; otherwise it
                            // closes the row and takes the extra increment. On a select, the size
                            // attribute sets the number of visible rows, here taken from
                            // data_length.
                            if (Convert.ToInt16(dr["data_length"]) < 11)
                            {
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                + "</td><td ><select   id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\"   onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                advstr = advstr + strdiv + "</select></td> ";
                            }
                            else
                            {
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                 + "</td><td ><select   id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\"   onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                advstr = advstr + strdiv + "</select></td> </tr>";
                                icount++;
                            }
                            break;
                        // Datatype 3 writes nothing, but the increment after the switch still
                        // runs, so it takes up a position in the pairing.
                        case 3:
                            break;
                        // Codes not listed above, except 9999, get an input, a selectdatadefaultH
                        // button and a read-only _name box; 9999 writes nothing. With the query's
                        // filter, this covers negative codes, 22 to 99, and codes above 100.
                        default:
                            if (Convert.ToInt16(dr["datatype"].ToString()) != 9999)
                            {
                                if (Convert.ToInt16(dr["data_length"]) < 11)
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                    // searchset from the ammselset join is the third argument; it
                                    // is empty when no ammselset row matched the datatype.
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selectdatadefaultH(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "','" + dr["searchset"].ToString().Trim() + "')\">...</button>  ";

                                    advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                         + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td>";
                                }
                                else
                                {
                                    advstr = advstr + "<tr><td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td colspan=3><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selectdatadefaultH(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "','" + dr["searchset"].ToString().Trim() + "')\">...</button>  ";

                                    advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                         + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> </tr>";
                                    icount++;
                                }
                            }
                            break;
                        }
                        // Switches the counter's parity. After a half-width field a row stays
                        // open; after a full-width field, which already incremented once, the
                        // counter is odd again.
                        icount++;
                    }
                    else
                    {
                        // Even-position branch: a row is already open, so every case writes only
                        // cells and ends with </tr>, whatever the data_length.
                        switch (Convert.ToInt16(dr["datatype"].ToString()))
                        {
                            case 0:
                                if (Convert.ToBoolean(dr["readonly"].ToString()))
                                {
                                    // In this case sortno is used as is in the checkchang id,
                                    // without the hyphen conversion the odd branch applies for
                                    // datatype 0.
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td><input type=\"text\" style=\"TEXT-ALIGN: right\" id=" + dr["colid"].ToString().Trim()
                                       + "  readonly=1 class=readonly maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"this.value=toFloat(this.value);headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                }
                                else
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td><input type=\"text\" style=\"TEXT-ALIGN: right\" id=" + dr["colid"].ToString().Trim() + " name=w1" +
                                       " onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString())
                                       + " onchange=\"this.value=toFloat(this.value);headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                }
                                break;
                            case 1:
                                if (Convert.ToBoolean(dr["readonly"].ToString()))
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim()
                                        + " readonly=1 class=readonly maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                  
                                }
                                else
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                      + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1"
                                        + " onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                    
                                }
                                break;
                            case 2:
                                if (Convert.ToBoolean(dr["readonly"].ToString()))
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                       + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim()
                                     + " readonly=1 class=readonly maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                    
                                }
                                else
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                      + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1"
                                      + " onkeyup=\"dosetfocus(this,'w1')\" onblur=checkd(this) maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	</td> </tr>";
                                  
                                }

                                break;
                            // In the even branch, datatypes 17, 18, 20 and 21 have no width test
                            // and always close the row.
                            case 17:
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selcustno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                       + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td> </tr>";
                                    
                                break;
                            case 18:
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td ><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selvendno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                       + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td> </tr>";
                               
                                break;
                            case 19:
                                if (Convert.ToBoolean(dr["readonly"].ToString()))
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                         + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 readonly=1 class=readonly maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selremark(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> </td> </tr>";
                                
                                }
                                else
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selremark(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> </td> </tr>";
                                    
                                }
                                break;
                            case 20:
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td ><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">	";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"seluser(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                     + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td> </tr>";
                                
                                break;
                            case 21:
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                  + "</td><td ><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"seldept(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button>  ";

                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                     + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td> </tr>";
                                
                                break;
                            // Same option parsing as in the odd branch; here the select gets no
                            // size attribute.
                            case 100:
                                string temdiv = dr["remark"].ToString().Trim();
                                string strdiv = "";
                                while (temdiv.IndexOf(";") >= 0)
                                {
                                    string strdiv1 = temdiv.Substring(0, temdiv.IndexOf(";"));
                                    if (strdiv1 != "")
                                    {
                                        string value = strdiv1.Substring(0, temdiv.IndexOf(","));
                                        string text = strdiv1.Substring(temdiv.IndexOf(",") + 1);
                                        strdiv = strdiv + "   <option value='" + value + "'>" + text + "</option>";
                                    }
                                    
                                    temdiv = temdiv.Substring(temdiv.IndexOf(";") + 1);
                                }
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                + "</td><td ><select   id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\"   onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" >";
                                advstr = advstr + strdiv + "</select></td> </tr>";
                                    
                                break;
                            case 3:
                                break;
                            // In the even branch, datatype 4 stays inside the open row and closes
                            // it, instead of taking a full row.
                            case 4:
                                advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                    + "</td><td><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">\t";
                                advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selpartno(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "')\">...</button> ";
                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_desc readonly=1 class=readonly "
                                       + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_desc');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t";
                                advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_size readonly=1 class=readonly "
                                       + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_size');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">\t</td> </tr>";
                                break;
                            // Unlike the odd branch, only codes above 100 other than 9999 get
                            // markup here. Codes 22 to 99, negative codes and 9999 write nothing
                            // at an even position.
                            default:
                                if (Convert.ToInt16(dr["datatype"].ToString()) > 100 && Convert.ToInt16(dr["datatype"].ToString()) != 9999)
                                {
                                    advstr = advstr + "<td width='150' class='newaddtbleft' nowrap>" + dr["dataname"].ToString().Trim() + "："
                                        + "</td><td ><input type=\"text\" id=" + dr["colid"].ToString().Trim() + " name=w1 onkeyup=\"dosetfocus(this,'w1')\" maxlength=" + Convert.ToInt16(dr["data_length"].ToString()) + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang(this,'PRMM_ID" + dr["sortno"].ToString().Trim() + "')\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\">";
                                    advstr = advstr + "<button id=\"selbutton\" class=\"selbutton\" name='selbutton' onclick=\"selectdatadefaultH(" + dr["colid"].ToString().Trim() + ",'" + dr["colid"].ToString().Trim() + "','" + dr["searchset"].ToString().Trim() + "')\">...</button>  ";

                                    advstr = advstr + "<input type=\"text\" id=" + dr["colid"].ToString().Trim() + "_name readonly=1 class=readonly "
                                         + " onchange=\"headchange(this,'" + dr["colid"].ToString().Trim() + "_name');\" size=\"" + Convert.ToInt16(dr["data_length"].ToString()) * 1.5 + "\">	</td> </tr>";
                                }
                                break;
                            }
                        // The counter returns to odd, so the next field starts a new row.
                        icount++;
                    }
                }
                dr.Close();

                // A closing </tr> is appended when the counter finishes odd.
                if (icount % 2 == 1)
                {
                    advstr = advstr + "</tr>";

                } 
                return advstr;
            }
            catch
            {
                // Any exception, including a conversion error on a single field, discards
                // everything built so far and yields an empty string.
                return "";
            }
            finally
            {
                SqlHelper.EndCommand(mycm);
            }
        }
        /// <summary>
        /// 取得查询新单时的查询栏位
        /// </summary>
        /// <param name="modset_no"></param>
        /// <returns></returns>
        public string remarkstr(string modset_no,string remarkstr)
        {
            // Returns one label for a module setting. The key modname returns the c_desc of its
            // apemodseth row. Any other value is matched against datatype in apemodsethi, and the
            // dataname of the first matching header field is returned. A missing row and an
            // exception both give an empty string.
            string advstr = "";
            SqlDataReader dr;
            // Uses the instance field DBStr, set through setDBStr, rather than a parameter.
            SqlCommand mycm = SqlHelper.GetCommand1(DBStr);
            try
            {
                if (remarkstr == "modname")
                {
                    // advstr is reused here to hold the SQL text.
                    advstr = " select c_desc from apemodseth where modset_no=@modset_no";
                    mycm.CommandText = advstr;
                    mycm.Parameters.AddWithValue("@modset_no", modset_no);
                    dr = mycm.ExecuteReader();
                    // Only the first row is read, and the reader is closed on both paths before
                    // returning.
                    if (dr.Read())
                    {
                        string res = dr["c_desc"].ToString();
                        dr.Close();
                        return res;
                    }
                    else
                    {
                        dr.Close();
                        return "";
                    }
                }
                else
                {
                    advstr = " select datatype,dataname from apemodsethi where datatype=@datatype and modset_no=@modset_no";

                    mycm.CommandText = advstr;
                    // The remarkstr value is bound as a string parameter, and the comparison with
                    // the datatype column is done by SQL Server. A conversion error there falls
                    // into the catch.
                    mycm.Parameters.AddWithValue("@datatype", remarkstr);
                    mycm.Parameters.AddWithValue("@modset_no", modset_no);
                    dr = mycm.ExecuteReader();
                    if (dr.Read())
                    {
                        string res = dr["dataname"].ToString();
                        dr.Close();
                        return res;
                    }
                    else
                    {
                        dr.Close();
                        return "";
                    }
                }
            }
            catch
            {
                return "";
            }
            finally
            {
                // The finally block also runs after the returns inside try, so the command is
                // ended on every path.
                SqlHelper.EndCommand(mycm);
            }
        }
        /// <summary>
        /// 取得查询新单时的查询身体栏位
        /// </summary>
        /// <param name="modset_no"></param>
        /// <returns></returns>
        public string Bodystr(string modset_no,string DBStr)
        {
            // Builds the body-grid template in two parts. advstr collects one <COL WIDTH> per grid
            // column. headstr collects the matching <td> cells, whose inputs get their values
            // through XSL: xsl:attribute with xsl:value-of, or xsl:eval, on the current row's
            // attributes. Unlike Aheadstr and headstr, this method has no try/catch, so a failed
            // query or conversion reaches the caller.
            SqlCommand mycm = SqlHelper.GetCommand1(DBStr);
            string rs;
            string advstr = "";
            string headstr = "";

            // All body fields are read in sortno order, with no datatype filter. searchset, empty
            // when ammselset has no matching row, feeds the selectdatadefault button.
            rs = "select a.*,isnull(b.searchset,'') as searchset  from apemodsetii a left outer join ammselset b on b.datatype=a.datatype where a.modset_no=@modset_no order by a.sortno";
            mycm.CommandText = rs;
            mycm.Parameters.AddWithValue("@modset_no", modset_no);
            SqlDataReader dr = mycm.ExecuteReader();
            while (dr.Read())
            {
                // One <COL> per field, with width datawidth. Datatypes with companion cells add a
                // further <COL> for each extra cell, so the <COL> count matches the <td> count.
                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) + "\" align=\"center\" />";

                // The cell name is colid with hyphens turned into underscores. Every cell opened
                // here is closed by the </td> after the outer switch, unless a companion cell is
                // opened in between.
                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim().Replace("-", "_") + "'>";
                switch (Convert.ToInt16(dr["datatype"].ToString()))
                {
                    // Datatype 0 is a right-aligned numeric input. Its value comes from xsl:eval
                    // running parseFloat on the attribute named after colid, while the other types
                    // use xsl:value-of. A read-only field adds class rr and readonly=true.
                    case 0:
                        if (Convert.ToBoolean(dr["readonly"].ToString()))
                        {
                            headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToInt16(dr["datawidth"].ToString())
                                   + ";text-align:right;' readonly=\"true\" maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"this.value=toFloat(this.value);inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "');\"";
                        }
                        else
                        {
                            headstr = headstr + "<input type='text' style='border:0;height:16;width:" + Convert.ToInt16(dr["datawidth"].ToString())
                                + ";text-align:right;' maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"this.value=toFloat(this.value);inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "');\"";
                        }

                        // name='w1' and the dosetfocus key handler are added whether or not the
                        // input is read-only.
                        headstr = headstr + " name='w1' onkeyup=\" dosetfocus(this,'w1')\">";
                        headstr = headstr + " <xsl:attribute name='value'>";
                        headstr = headstr + " <xsl:eval> ";
                        headstr = headstr + " parseFloat(this.getAttribute('" + dr["colid"].ToString().Trim() + "'));";
                        headstr = headstr + " </xsl:eval>";
                        headstr = headstr + "</xsl:attribute>";
                        headstr = headstr + "  </input>";
                        break;
                    // Datatype 1 is a centred text input whose value is the row's attribute named
                    // after colid.
                    case 1:
                        if (Convert.ToBoolean(dr["readonly"].ToString()))
                        {
                            headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToInt16(dr["datawidth"].ToString())
                                + ";text-align:center;' readonly=\"true\" maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\"";
                        }
                        else
                        {
                            headstr = headstr + "<input type='text' style='border:0;height:16;width:" + Convert.ToInt16(dr["datawidth"].ToString())
                          + ";text-align:center;' maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\"";
                        }

                        headstr = headstr + " name='w1' onkeyup=\" dosetfocus(this,'w1')\">";
                        headstr = headstr + " <xsl:attribute name='value'>";

                        headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                        headstr = headstr + "</xsl:attribute>";
                        headstr = headstr + "  </input>";

                        break;
                    // Datatype 2 is like datatype 1, with checkd called both on change and on
                    // blur.
                    case 2:
                        if (Convert.ToBoolean(dr["readonly"].ToString()))
                        {

                            headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToInt16(dr["datawidth"].ToString())
                                   + ";text-align:center;' readonly=\"true\" maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkd(this);checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" onblur=\"checkd(this)\"";
                        }
                        else
                        {
                            headstr = headstr + "<input type='text' style='border:0;height:16;width:" + Convert.ToInt16(dr["datawidth"].ToString())
                                + ";text-align:center;' maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkd(this);checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\" onblur=\"checkd(this)\"";
                        }
                        headstr = headstr + " name='w1' onkeyup=\" dosetfocus(this,'w1')\">";
                        headstr = headstr + " <xsl:attribute name='value'>";
                        headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                        headstr = headstr + "</xsl:attribute>";
                        headstr = headstr + "  </input>";
                        break;
                    case 3:
                        // Datatype 3 is a read-only input with no value binding that calls
                        // openfile on double-click. The body table gets fixed file columns for
                        // this type instead of a colid column; see FlowFunc.
                        headstr = headstr + "<input class='rr' style='width:" + Convert.ToInt16(dr["datawidth"].ToString()) + ";cursor:hand' readonly='1' ondblclick='openfile(this)' />";
                        break;                    
                    default:
                        // Datatypes 4 to 9 and codes above 100 get a left-aligned input 20
                        // narrower than the column, leaving room for the picker button. Example:
                        // datawidth 80 gives an input 60 wide. Other codes skip this opening and
                        // go straight to the inner switch.
                        if (Convert.ToInt16(dr["datatype"].ToString()) == 4 || Convert.ToInt16(dr["datatype"].ToString()) == 5 || Convert.ToInt16(dr["datatype"].ToString()) == 6 || Convert.ToInt16(dr["datatype"].ToString()) == 7 || Convert.ToInt16(dr["datatype"].ToString()) == 8 || Convert.ToInt16(dr["datatype"].ToString()) == 9 ||  Convert.ToInt16(dr["datatype"].ToString()) > 100)
                        {
                            if (Convert.ToBoolean(dr["readonly"].ToString()))
                            {
                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) - 20)
                                       + ";text-align:left;' readonly=\"true\" maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\"";
                            }
                            else
                            {
                                headstr = headstr + "<input type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) - 20)
                               + ";text-align:left;' maxlength=\"" + Convert.ToInt16(dr["data_length"].ToString()) + "\" onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "');checkchang_I(this,'PRMM_ID" + dr["sortno"].ToString().Trim().Replace("-", "_") + "')\"";

                            }
                            headstr = headstr + " name='w1' onkeyup=\" dosetfocus(this,'w1')\">";
                            headstr = headstr + " <xsl:attribute name='value'>";
                        }
                        // The inner switch finishes the value binding started above, adds the
                        // picker button and, for most codes, a read-only companion cell.
                        switch (Convert.ToInt16(dr["datatype"].ToString()))
                        {
                            // Datatype 4 adds a selpartno button, then two extra cells, colid_desc
                            // and colid_size. Each has its own <COL>, 1.5 times datawidth wide,
                            // holding an input 2 narrower. Example: datawidth 80 gives columns of
                            // 120 and inputs of 118.
                            case 4:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                // this.parentElement.children(0) gives the picker the first
                                // element in the cell, which is the input written above.
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"selpartno(this.parentElement.children(0),'" + dr["colid"].ToString().Trim() + "')\" />";

                                headstr = headstr + "       </td>";
                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";
                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_desc'>";
                                
                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_desc')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_desc\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "       </td>";

                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";
                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_size'>";
                                
                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_size')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_size\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                break;
                            // Datatype 5 adds a selcustno button and one colid_name cell, sized
                            // like the datatype 4 companions.
                            case 5:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"selcustno(this.parentElement.children(0),'" + dr["colid"].ToString().Trim() + "')\" />";

                                headstr = headstr + "       </td>";
                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";
                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_name'>";
                                
                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_name')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_name\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";

                                break;
                            // Datatype 6 is like 5, with a selvendno button.
                            case 6:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"selvendno(this.parentElement.children(0),'" + dr["colid"].ToString().Trim() + "')\" />";

                                headstr = headstr + "       </td>";
                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";
                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_name'>";
                                
                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_name')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_name\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";

                                break;

                            // Datatype 7 adds only a selremark button. It has no companion cell or
                            // extra <COL>, and its cell is closed by the </td> after the outer
                            // switch.
                            case 7:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"selremark(this.parentElement.children(0),'" + dr["colid"].ToString().Trim() + "')\" />";
                                break;
                            // Datatype 8 is like 5, with a seluser button.
                            case 8:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"seluser(this.parentElement.children(0),'" + dr["colid"].ToString().Trim() + "')\" />";

                                headstr = headstr + "       </td>";
                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";

                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_name'>";

                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_name')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_name\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";

                                break;
                            // Datatype 9 is like 5, with a seldept button.
                            case 9:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"seldept(this.parentElement.children(0),'" + dr["colid"].ToString().Trim() + "')\" />";

                                headstr = headstr + "       </td>";
                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";

                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_name'>";

                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_name')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_name\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                break;

                            // Remaining codes call selectdatadefault with 'yes' and the field's
                            // searchset, then add a colid_name cell like datatype 5.
                            default:
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                headstr = headstr + "<input type='button' name='selbutton' class=\"selbutton1\" onclick=\"selectdatadefault(this.parentElement.children(0),'yes','" + dr["searchset"].ToString().Trim() + "')\" />";

                                headstr = headstr + "       </td>";
                                advstr = advstr + "<COL WIDTH=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" align=\"center\" />";
                                headstr = headstr + "<td name='" + dr["colid"].ToString().Trim() + "_name'>";
              
                                headstr = headstr + "<input class='rr' type='text' style='border:0;height:16;width:" + Convert.ToString(Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 - 2)
                                 + ";text-align:left;' readonly=\"true\"  onchange=\"inputchange(this,'" + dr["colid"].ToString().Trim() + "_name')\">";
                                headstr = headstr + " <xsl:attribute name='value'>";
                                headstr = headstr + "<xsl:value-of select=\"@" + dr["colid"].ToString().Trim() + "_name\" />";
                                headstr = headstr + "</xsl:attribute>";
                                headstr = headstr + "  </input>";
                                break;
                        }
                        break;
                }
                // Closes the last cell opened for this field. That is the main cell for datatypes
                // 0 to 3 and 7, and otherwise the last companion cell.
                headstr = headstr + "       </td>";
             }
               

            dr.Close();
            // Both parts are returned in one string, joined by ' && ': column definitions first,
            // cells second.
            advstr = advstr + " && " + headstr;
            SqlHelper.EndCommand(mycm);
            return advstr;
        }

        /// <summary>
        /// 取得表身栏位的表头
        /// </summary>
        /// <param name="modset_no"></param>
        /// <returns></returns>
        public string headstr(string modset_no,string DBStr)
        {
            // Builds the header cells for the body grid: one cell per field, showing its dataname
            // at its datawidth. Extra cells line up with the companion columns that Bodystr adds,
            // so the two methods have to change together.
            string headstr = "";
            SqlCommand mycm = null;

            try
            {
                string rs;
                // Same table and sortno order as Bodystr, so header cells and body cells come out
                // in the same sequence.
                rs = "select * from apemodsetii where modset_no=@modset_no order by sortno";
                mycm = SqlHelper.GetCommand1(DBStr);
                mycm.CommandText = rs;
                mycm.Parameters.AddWithValue("@modset_no", modset_no);
                SqlDataReader dr = mycm.ExecuteReader();
                while (dr.Read())
                {
                    headstr = headstr + "<td class=\"xmltbhead\" width=\"" + Convert.ToInt16(dr["datawidth"].ToString()) + "\" nowrap>" + dr["dataname"].ToString() + "</td>";

                    // Datatype 4 gets two extra headers, labelled dataname_Name and dataname_Size,
                    // each 1.5 times the width; they face Bodystr's _desc and _size cells.
                    // Example: datawidth 60 gives widths of 90.
                    if (Convert.ToInt16(dr["datatype"].ToString()) == 4)
                    {
                        headstr = headstr + "<td class=\"xmltbhead\" width=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" nowrap>" + dr["dataname"].ToString() + "_Name</td>";
                        headstr = headstr + "<td class=\"xmltbhead\" width=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" nowrap>" + dr["dataname"].ToString() + "_Size</td>";
                    }
                    // Datatypes 5, 6, 8, 9 and codes above 100 get one extra dataname_Name header.
                    // Datatype 7 gets none, as in Bodystr.
                    if (Convert.ToInt16(dr["datatype"].ToString()) == 5 || Convert.ToInt16(dr["datatype"].ToString()) == 6 || Convert.ToInt16(dr["datatype"].ToString()) == 8 || Convert.ToInt16(dr["datatype"].ToString()) == 9 || Convert.ToInt16(dr["datatype"].ToString()) > 100)
                    {
                        headstr = headstr + "<td class=\"xmltbhead\" width=\"" + Convert.ToInt16(dr["datawidth"].ToString()) * 1.5 + "\" nowrap>" + dr["dataname"].ToString() + "_Name</td>";
                    }
                }
                dr.Close();
                SqlHelper.EndCommand(mycm);
                return headstr;

            }
            catch
            {
                // On failure the command is ended only if it was created, and an empty string
                // replaces any partial header.
                if (mycm != null)
                    SqlHelper.EndCommand(mycm);
                return "";
            }
        }
       /// <summary>
       /// 查询新单时，指定新单号查询到新单的记录表头,表身
       /// </summary>
       /// <param name="modset_no"></param>
       /// <param name="DBStr"></param>
       /// <returns></returns>
        public static string GetItem(string modset_no,string DBStr)
		{
             try
            {
				// Three reads for one module setting: its apemodseth row, its header fields from
				// apemodsethi and its body fields from apemodsetii, the field lists in sortno
				// order.
				DataSet DsMOD = SqlHelper.ExecuteDataset(DBStr, CommandType.Text,"select * from apemodseth where modset_no=@modset_no", new SqlParameter("@modset_no", modset_no));
				DataSet DsMODH = SqlHelper.ExecuteDataset(DBStr, CommandType.Text,"select * from apemodsethi where modset_no=@modset_no order by sortno", new SqlParameter("@modset_no", modset_no));
				DataSet DsMODI = SqlHelper.ExecuteDataset(DBStr, CommandType.Text,"select * from apemodsetii where modset_no=@modset_no order by sortno", new SqlParameter("@modset_no", modset_no));

				// AddChildNodes3 renames the field tables in these DataSets and nests their rows
				// under z:row_1 and z:row_2 of the header row.
				string strResult=AddChildNodes3(DsMOD,DsMODH,DsMODI);

				// The document is loaded only to check that the text is well-formed XML, and is
				// then discarded. A parse error sends its message back in place of the XML.
				System.Xml.XmlDocument mydoc=new XmlDocument();
				mydoc.LoadXml (strResult);
				return(strResult);
                
            }
            catch(Exception ex)
            {
                // Errors come back as the exception message through the same string return, so a
                // caller tells a message from XML only by its content.
                return ex.Message;
            }
        }

		/// <summary>
		/// 把xml格式的模组设定存入数据库
		/// </summary>
		/// <param name="lDom">xml格式的模组设定</param>
		/// <returns></returns>
		public static string SaveItem(System.Xml.XmlDocument lDom,string DBStr)
		{
			// Applies one edited module setting, given in the XML shape GetItem produces, inside a
			// single transaction. It returns ok: plus the document number, or an error text. The
			// header row's editmode selects insert (1), update (2) or delete (3), and each field
			// row under z:row_1 and z:row_2 carries its own editmode. Updates also alter the
			// generated apemodn tables; inserts and deletes pass table, view and menu work to
			// FlowFunc on the same command.
			XmlElement el;
			XmlNodeList elist;
            
			string sql="";
			string doc_no="";
            string getnewmodsetno="";
			string getnewsectno="";
            string getnewfucsetno = "";
            string curmodu = "";
            string cursect = "";
            string colname = "";
            string RspStr = "";


			// Default document date, kept when the dodt attribute cannot be converted.
			DateTime dodt=DateTime.Now;
			int reado;
			// Starts at 2. A header editmode other than 1, 2 or 3 therefore runs no header
			// statement but is then treated like an update: field rows are applied, the
			// table-altering step runs, and FlowFunc is skipped.
			int result=2;
			// Flags set when curmodu or cursect is allocated here. The update path uses them to
			// insert asyMod1 or asyMod2 rows instead of updating descriptions.
			int isnewMod=0;
			int isnewSect=0;
			// Every apostrophe in the whole document is doubled before any value is read, so
			// attribute values can sit inside the single-quoted SQL literals below with their
			// apostrophes kept as data. Example: it's becomes it''s in the XML and is stored as
			// it's. Values compared in C#, such as editmode and curmodu, are also read after this
			// change.
			StringBuilder sb=new StringBuilder(lDom.InnerXml);
			sb=sb.Replace("'","''");
			lDom.LoadXml(sb.ToString());
		    // One transactional command carries every statement, every NextSeqno call and the
		    // FlowFunc call. It is committed once at the end, or rolled back on an exception or
		    // when FlowFunc does not reply with ok:.
		    SqlCommand mycm= SqlHelper.GetTranCommand1(DBStr);

			try 
			{
			
                // The manager supplies the rs and z prefixes used by every XPath query below.
                XmlNamespaceManager manager=common.ConvertXml.getNamespaceManager_rsz(lDom.NameTable);

				//表头
                el = (XmlElement)lDom.SelectSingleNode("//rs:data/z:row", manager);
                
                //单据日期为空，则默认当前日期
                string dodt1 = renrato.Components.common.TypeCheck.SubString(el.GetAttribute("dodt"), 0, 10);
                // The shortened dodt value is converted here. An empty or unparsable value leaves
                // the current date, and that date is what NextSeqno receives below.
                try
                {
                    dodt = Convert.ToDateTime(dodt1);
                }
                catch
                {
                }

				// A curmodu of 1 has NextSeqno("MODSET_NO") supply the module code, using dodt and
				// the transaction command, and marks the module as new.
				if(el.GetAttribute("curmodu")=="1")
				{
					VasySeqNo getno=new VasySeqNo();
                    getno.setDBStr = DBStr;
                    getnewmodsetno = getno.NextSeqno("MODSET_NO", dodt, mycm);
					curmodu=getnewmodsetno;
					isnewMod=1;
				}
				else
				{
					curmodu=el.GetAttribute("curmodu");
				}


				// A cursect of 1 has NextSeqno("SECSET_NO") supply a value, and the section code
				// becomes that value joined to the module code with an underscore. Example: S01
				// under module M01 gives S01_M01.
				if(el.GetAttribute("cursect")=="1")
				{
					VasySeqNo getno=new VasySeqNo();
                    getno.setDBStr = DBStr;
                    getnewsectno = getno.NextSeqno("SECSET_NO", dodt, mycm);
					cursect=getnewsectno+"_"+curmodu;
					isnewSect=1;
				}
				else
				{
					cursect=el.GetAttribute("cursect");
				}



				if(el.GetAttribute("cursect")!="1")
					doc_no=el.GetAttribute("cursect");

                // An empty modset_no1 takes the FUCSET_NO value from NextSeqno as is. A supplied
                // value gets a ZZ prefix unless it already starts with ZZ. Example: A12 becomes
                // ZZA12, and ZZA12 stays ZZA12.
                if (el.GetAttribute("modset_no1").Trim().Length == 0)
                {
                    VasySeqNo getno = new VasySeqNo();
                    getno.setDBStr = DBStr;
                    getnewfucsetno = getno.NextSeqno("FUCSET_NO", dodt, mycm);
                }
                else
                {
                    if (el.GetAttribute("modset_no1").StartsWith("ZZ") == false)
                        getnewfucsetno = "ZZ" + el.GetAttribute("modset_no1");
                    else
                       getnewfucsetno =  el.GetAttribute("modset_no1");
                }

                // The document number is the function number, an underscore and the section code.
                // Example: ZZA12 and S01_M01 give ZZA12_S01_M01. A non-empty modset_no attribute
                // replaces it, so an existing setting keeps its stored number.
                doc_no = getnewfucsetno + "_" + cursect;
				if(el.GetAttribute("modset_no")!="")
					doc_no=el.GetAttribute("modset_no");


				string funcdesc=el.GetAttribute("c_desc");
				string modudesc=el.GetAttribute("curmodu_desc");
				string sectdesc=el.GetAttribute("cursect_desc");

				// The header statement is chosen by editmode. Values are concatenated as N'...'
				// literals, relying on the apostrophe doubling above.
				switch (el.GetAttribute("editmode"))
				{
				// The insert stores the document number and the function number. It also stores
				// both the current and the newly allocated module and section numbers; the
				// allocated ones are empty when nothing was allocated. Both timestamps come from
				// getdate().
				case "1":
                    sql = "insert apemodseth(modset_no,modset_no1,c_desc,curmodu,curmodu1,curmodu_desc,cursect,cursect1,cursect_desc,spname,remark,createdt,lasteditdt,createby,lasteditby) values(N'"
						+doc_no+"',N'"+getnewfucsetno+"',N'"+el.GetAttribute("c_desc")+"',N'"+curmodu+"',N'"+getnewmodsetno+"',N'"+modudesc+"',N'"+cursect+"',N'"+getnewsectno+"',N'"+sectdesc
						+"',N'"+el.GetAttribute("spname")+"',N'"+el.GetAttribute("remark")+"', getdate() , getdate() ,N'"
						+el.GetAttribute("createby")+"',N'"+el.GetAttribute("lasteditby")+"')";
                    mycm.CommandText = sql;
                    mycm.ExecuteNonQuery();
                    result=1;
					break;
				// The update rewrites the header by document number. It then keeps the menu tables
				// in step: asymod3 for the function, asyMod2 for sections and asyMod1 for modules,
				// followed by the report rows.
				case "2":
                    sql = "update apemodseth set c_desc=N'" + el.GetAttribute("c_desc") + "',curmodu=N'" + curmodu + "',curmodu_desc=N'" + modudesc + "',cursect=N'" + cursect
						+"',cursect_desc=N'"+sectdesc+"',spname=N'"+el.GetAttribute("spname")
						+"',remark=N'"+el.GetAttribute("remark")
						+"',createby=N'"+el.GetAttribute("createby")+"',lasteditby=N'"+el.GetAttribute("lasteditby")
						+"'  where modset_no='"+doc_no+"'";
                    mycm.CommandText = sql;
                    mycm.ExecuteNonQuery();
                    result=2;
                    // The function menu row is touched only when the document number is longer
                    // than 8 characters and starts with ZZ.
                    if (doc_no.Length > 8)
                    {
                        if (doc_no.StartsWith("ZZ"))
                        {
                            if (funcdesc != "")
                            {
                                sql = "update asymod3 set funcdesc=N'" + funcdesc + "' where funcno='" + doc_no + "'";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }

                            // Moves the function entry to the current module and section. funcdesc
                            // is written here whether it is empty or not.
                            sql = "update asymod3 set moduno='" + curmodu + "',sectno='" + cursect + "',funcdesc=N'" + funcdesc + "' where funcno='" + doc_no + "'";
                            mycm.CommandText = sql;
                            mycm.ExecuteNonQuery();
                        }
                    }

                    // When a section was left, its asyMod2 row is deleted only if no apemodseth
                    // row still names it. The header update above has already moved this setting
                    // off the old section, so only other settings keep it alive. ExecuteScalar
                    // returns null when the query finds no row.
                    if (el.GetAttribute("old_cursect").Length > 8)
                    {
                        if (el.GetAttribute("old_cursect").StartsWith("ZZ"))
                        {
                            mycm.CommandText = "select * from apemodseth where cursect='" + el.GetAttribute("old_cursect") + "' ";
                            object rcnt2 = mycm.ExecuteScalar();

                            if (rcnt2 == null)
                            {
                                sql = "delete from asyMod2 where sectno='" + el.GetAttribute("old_cursect") + "'";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }
                        }
                    }


                    // For a current section with a ZZ prefix and more than 8 characters: an
                    // existing one gets its description updated when a description was given. A
                    // new one is inserted under the current module with sortno 1 and supervisor as
                    // creator.
                    if (cursect.Length > 8)
                    {
                        if (cursect.StartsWith("ZZ"))
                        {
                            if (sectdesc != "" && isnewSect == 0)
                            {
                                sql = "update asymod2 set sectdesc=N'" + sectdesc + "' where sectno='" + cursect + "'";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }

                            if (isnewSect == 1)
                            {
                                sql = "insert into asyMod2(moduno,sectno,sectdesc,sortno,createby,lasteditby) values(N'" + curmodu + "',N'" + cursect + "', N'" + sectdesc + "','1','supervisor','supervisor')";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }
                        }
                    }

                    // Same clean-up for a module that was left, with a length threshold of 3
                    // instead of 8, and asyMod1 instead of asyMod2.
                    if (el.GetAttribute("old_curmodu").Length > 3)
                    {
                        if (el.GetAttribute("old_curmodu").StartsWith("ZZ"))
                        {
                            mycm.CommandText = "select * from apemodseth where curmodu='" + el.GetAttribute("old_curmodu") + "' ";
                            object rcnt1 = mycm.ExecuteScalar();

                            if (rcnt1 == null)
                            {
                                sql = "delete from asyMod1 where moduno='" + el.GetAttribute("old_curmodu") + "'";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }

                        }
                    }
                    
                    // For the current module: an existing one gets its description updated when a
                    // description was given, and a new one is inserted into asyMod1.
                    if (curmodu.Length > 3)
                    {
                        if (curmodu.StartsWith("ZZ"))
                        {
                            if (modudesc != "" && isnewMod == 0)
                            {
                                sql = "update asymod1 set modudesc=N'" + modudesc + "' where moduno='" + curmodu + "'";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }
                        
                            if (isnewMod == 1)
                            {
                                sql = "insert into asyMod1(moduno,modudesc,sortno,createby,lasteditby) values(N'" + curmodu + "',N'" + modudesc + "','598','supervisor','supervisor')";
                                mycm.CommandText = sql;
                                mycm.ExecuteNonQuery();
                            }
                        }
                    }

                    
                    // Report rows are keyed by the first 7 characters of the document number. A
                    // document number shorter than 7 makes Substring throw, which rolls the
                    // transaction back.
                    sql = "update asyrpth set rptdesc=N'" + funcdesc + "' where rptno='" + doc_no.Substring(0, 7) + "'";
                    mycm.CommandText = sql;
                    mycm.ExecuteNonQuery();

                    sql = "update asyrpti set rptname=N'" + funcdesc + "' where rptno='" + doc_no.Substring(0, 7) + "'";
                    mycm.CommandText = sql;
                    mycm.ExecuteNonQuery();

					break;
				// The delete removes the header row and all its field rows by document number. The
				// field loops and the table alteration are skipped for this mode, and FlowFunc
				// drops the generated objects.
				case "3":
					//删除表头
					mycm.CommandText="delete apemodseth where modset_no='"+doc_no+"'";
					mycm.ExecuteNonQuery();
					//删除表体
					mycm.CommandText="delete apemodsethi where modset_no='"+doc_no+"'";
					mycm.ExecuteNonQuery();
					mycm.CommandText="delete apemodsetii where modset_no='"+doc_no+"'";
					mycm.ExecuteNonQuery();

                    // result 3 both skips the field loops and routes the end of the method to
                    // FlowFunc's delete path.
                    result = 3;
					break;
		
				}

				
                //表头
                elist = lDom.SelectNodes("//rs:data/z:row/z:row_1/z:row", manager);
				int q;
				// Header field rows are applied in document order, each by its own editmode, for
				// every mode except delete. Inserts have to happen here, before the table-altering
				// step, because that step reads the assigned colid back from apemodsethi.
				if (result != 3)
					for (q=0;q<=elist.Count-1;q++)
				{
                    el = (XmlElement)elist[q];
					switch (el.GetAttribute("editmode"))
					{
					case "1":
						// readonly of true or 1 stores 1; anything else, including a missing
						// attribute, stores 0.
						if(el.GetAttribute("readonly")=="true" ||  el.GetAttribute("readonly")=="1")
							reado=1;
						else
							reado=0;
						

						// A supplied colid is kept only when no header field of this document
						// already uses it.
						mycm.CommandText="select  count(colid) from apemodsethi where modset_no='"+doc_no+"' and colid='"+el.GetAttribute("colid")+"'";
						object rcnt6=mycm.ExecuteScalar();

						// count comes back as a number that is only tested against zero. An empty
						// colid always falls through to a generated id.
						if(Convert.ToDouble(rcnt6)==0 && el.GetAttribute("colid").Trim().Length!=0)
							colname=el.GetAttribute("colid");
						else
						{
							// Otherwise a new COLH_ id is built from the highest number found from
							// the sixth character of existing colids, plus one; SQL substring is
							// 1-based. Example: with COLH_3 and COLH_7, the maximum is 7 and the
							// new id is COLH_8. With no fields, isnull gives 0 and COLH_1.
							mycm.CommandText="select   isnull(max(Convert(int,substring(colid,6,10))),0) from apemodsethi where modset_no='"+doc_no+"'";
							object rcnt4=mycm.ExecuteScalar();
							int colno=Convert.ToInt16(rcnt4)+1;
							colname="COLH_"+colno;
						}

						// seqno gets a new GUID from newid(). Later updates and deletes find the
						// field by that seqno.
						sql="insert apemodsethi(modset_no,dataname,sortno,seqno,readonly,datatype,data_length,formula,remark,colid,createdt,createby,lasteditby) values(N'"
							+doc_no+"',N'"+el.GetAttribute("dataname")+"','"+el.GetAttribute("sortno")+"',newid(),"+reado
							+",N'"+el.GetAttribute("datatype")+"','"+el.GetAttribute("data_length")+"',N'"+el.GetAttribute("formula")+"',N'"+el.GetAttribute("remark")+"',N'"+colname
							+"',getdate(),N'"+el.GetAttribute("createby")+"',N'"+el.GetAttribute("lasteditby")+"')";
						mycm.CommandText=sql;
						mycm.ExecuteNonQuery();
						break;
					// A field update matches by seqno alone, not by document number. colid and
					// remark are left unchanged.
					case "2":
						if(el.GetAttribute("readonly")=="true" ||  el.GetAttribute("readonly")=="1")
							reado=1;
						else
							reado=0;

						sql="update apemodsethi set dataname=N'"+el.GetAttribute("dataname")
							+"',sortno='"+el.GetAttribute("sortno")+"',readonly="+reado
							+",data_length='"+el.GetAttribute("data_length")
							+"',datatype=N'"+el.GetAttribute("datatype")+"',formula=N'"+el.GetAttribute("formula")
							+"',lasteditby=N'"+el.GetAttribute("lasteditby")+"',lasteditdt=getdate()"
							+" where seqno='"+el.GetAttribute("seqno")+"'";
						mycm.CommandText=sql;
						mycm.ExecuteNonQuery();
						break;
					// A field delete removes the row by seqno. The matching table column is
					// dropped later, and only on the update path.
					case "3":
                        mycm.CommandText = "delete apemodsethi where seqno='" + el.GetAttribute("seqno") + "'";
						mycm.ExecuteNonQuery();
						break;
		
					}
				}

                //身体栏位
                elist = lDom.SelectNodes("//rs:data/z:row/z:row_2/z:row", manager);
				// Body field rows follow the same pattern against apemodsetii, with COLI_ ids and
				// an extra datawidth value.
				if (result != 3)
					for (q=0;q<=elist.Count-1;q++)
				{
                    el = (XmlElement)elist[q];
					switch (el.GetAttribute("editmode"))
					{
					case "1":
						
						if(el.GetAttribute("readonly")=="true" ||  el.GetAttribute("readonly")=="1")
							reado=1;
						else
							reado=0;
						
						mycm.CommandText="select  count(colid) from apemodsetii where modset_no='"+doc_no+"' and colid='"+el.GetAttribute("colid")+"'";
						object rcnt5=mycm.ExecuteScalar();
					
					if (Convert.ToDouble(rcnt5)==0 && el.GetAttribute("colid").Trim().Length!=0)
							colname=el.GetAttribute("colid");
						else
						{
							// Same numbering rule as for header fields: COLI_ plus one more than
							// the highest existing number.
							mycm.CommandText="select  isnull(max(Convert(int,substring(colid,6,10))),0) from apemodsetii where modset_no='"+doc_no+"'";
							object rcnt4=mycm.ExecuteScalar();
							int colno=Convert.ToInt16(rcnt4)+1;
							colname="COLI_"+colno;
						}

						// The new body field gets its GUID seqno from newid() and its creation
						// date from getdate().
						sql="insert apemodsetii(modset_no,dataname,datatype,datawidth,data_length,sortno,seqno,formula,readonly,colid,createby,lasteditby,createdt)"
							+" values(N'"+doc_no+"',N'"+el.GetAttribute("dataname")+"',N'"+el.GetAttribute("datatype")+"','"+el.GetAttribute("datawidth")+"','"+el.GetAttribute("data_length")
							+"','"+el.GetAttribute("sortno")+"',newid(),N'"+el.GetAttribute("formula")+"',"+reado+",N'"+colname
							+"',N'"+el.GetAttribute("createby")+"',N'"+el.GetAttribute("lasteditby")+"',getdate())";
						mycm.CommandText=sql;
						mycm.ExecuteNonQuery();
						break;
					case "2":
						if(el.GetAttribute("readonly")=="true" ||  el.GetAttribute("readonly")=="1")
							reado=1;
						else
							reado=0;
						sql="update apemodsetii set dataname=N'"+el.GetAttribute("dataname")
							+"',datatype=N'"+el.GetAttribute("datatype")
							+"',data_length='"+el.GetAttribute("data_length")
							+"',datawidth='"+el.GetAttribute("datawidth")+"',formula=N'"+el.GetAttribute("formula")
							+"',sortno='"+el.GetAttribute("sortno")+"',readonly="+reado
							+",lasteditby=N'"+el.GetAttribute("lasteditby")+"',lasteditdt=getdate()"
							+" where seqno='"+el.GetAttribute("seqno")+"'";
						mycm.CommandText=sql;
						mycm.ExecuteNonQuery();
						break;
					case "3":
                        mycm.CommandText = "delete apemodsetii where seqno='" + el.GetAttribute("seqno") + "'";
						mycm.ExecuteNonQuery();
						break;
		
					}
				}

                // Update only: the generated tables are altered to match the fields deleted and
                // inserted above. Their names are apemodn, plus the first 7 characters of the
                // document number, plus h for header or i for body. Each group of ALTER statements
                // is collected and sent as one batch, skipped when empty.
                if (result == 2)
                {
                    //动态更改Nxxx7hi表结构
                    string querystr = "";
                    sql = "";

                    // Picks header fields marked for deletion. Their rows are already gone from
                    // apemodsethi, so datatype and colid come from the XML attributes.
                    elist = lDom.SelectNodes("//rs:data/z:row/z:row_1/z:row[@editmode='3']", manager);
                    for (q = 0; q <= elist.Count - 1; q++)
                    {
                        el = (XmlElement)elist[q];

                        // Only header datatypes 0 to 2 and codes above 16 own columns, matching
                        // the filter FlowFunc uses when it creates the table; other codes are
                        // ignored. QuoteName brackets both table and column names.
                        if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) <= 2 || Convert.ToInt16(el.GetAttribute("datatype").Trim()) > 16)
                        {
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " drop column " + QuoteName(el.GetAttribute("colid")) + ";";

                            // Codes above 16 other than 19 also own a colid_name column, which is
                            // dropped together with the main one.
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) > 16 && Convert.ToInt16(el.GetAttribute("datatype").Trim()) != 19)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " drop column " + QuoteName(el.GetAttribute("colid") + "_name") + ";";
                            }
                        }
                    }

                    if (sql != "")
                    {
                        mycm.CommandText = sql;
                        mycm.ExecuteNonQuery();
                    }

                    //单据表头的表结构
                    elist = lDom.SelectNodes("//rs:data/z:row/z:row_1/z:row[@editmode='1']", manager);
                    // For new header fields, the inserted row is looked up by sortno to get the
                    // colid assigned during the insert, since the XML need not carry it. When
                    // several fields share a sortno, the first row read is used.
                    sql = "";
                    for (q = 0; q <= elist.Count - 1; q++)
                    {
                        el = (XmlElement)elist[q];

                        querystr = "select sortno,seqno,dataname,datatype,colid from apemodsethi where modset_no='" + doc_no + "' and sortno='" + el.GetAttribute("sortno").Trim() + "' and (datatype<3 or datatype>16)";
                        mycm.CommandText = querystr;
                        // Each reader is closed before the next pass. Without multiple active
                        // result sets, a connection allows one open reader, and the batch below
                        // also needs the command.
                        SqlDataReader dr1 = mycm.ExecuteReader();
                        if (dr1.Read())
                        {
                            // Column types: 0 float, 1 nvarchar(100), 2 datetime, 19
                            // nvarchar(500). Other codes above 16 get an nvarchar(100) value
                            // column plus an nvarchar(300) _name column.
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 0)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " add " + QuoteName(dr1["colid"].ToString().Trim()) + " [float] NULL;";

                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 1)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " add " + QuoteName(dr1["colid"].ToString().Trim()) + " [nvarchar] (100) NULL;";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 2)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " add " + QuoteName(dr1["colid"].ToString().Trim()) + " [datetime] NULL;";
                            }


                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 19)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " add " + QuoteName(dr1["colid"].ToString().Trim()) + " [nvarchar] (500) NULL;";
                            }

                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) > 16 && Convert.ToInt16(el.GetAttribute("datatype").Trim()) != 19)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " add " + QuoteName(dr1["colid"].ToString().Trim()) + " [nvarchar] (100) NULL;";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "h") + " add " + QuoteName(dr1["colid"].ToString().Trim() + "_name") + " [nvarchar] (300) NULL;";
                            }
                            
                        }
                        dr1.Close();
                    }
                    if (sql != "")
                    {
                        mycm.CommandText = sql;
                        mycm.ExecuteNonQuery();
                    }

                    sql = "";

                    // For deleted body fields, datatype 3 drops the fixed pic, note, packnote,
                    // filename and filetype columns. Other types drop colid, plus _desc and _size
                    // for 4, and _name for codes above 4 except 7.
                    elist = lDom.SelectNodes("//rs:data/z:row/z:row_2/z:row[@editmode='3']", manager);
                    for (q = 0; q <= elist.Count - 1; q++)
                    {
                        el = (XmlElement)elist[q];

                        if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 3)
                        {
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column pic;";
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column note;";
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column packnote;";
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column filename;";
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column filetype;";

                        }
                        else
                        {
                            sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column " + QuoteName(el.GetAttribute("colid")) + ";";
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 4)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column " + QuoteName(el.GetAttribute("colid") + "_desc") + ";";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column " + QuoteName(el.GetAttribute("colid") + "_size") + ";";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) > 4 && Convert.ToInt16(el.GetAttribute("datatype").Trim()) != 7)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " drop column " + QuoteName(el.GetAttribute("colid") + "_name") + ";";
                            }
                        }
                    }
                    if (sql != "")
                    {
                        mycm.CommandText = sql;
                        mycm.ExecuteNonQuery();
                    }

                    elist = lDom.SelectNodes("//rs:data/z:row/z:row_2/z:row[@editmode='1']", manager);
                    sql = "";
                    for (q = 0; q <= elist.Count - 1; q++)
                    {
                        el = (XmlElement)elist[q];
                        // The body lookup has no datatype filter, since every body datatype owns
                        // at least one column.
                        querystr = "select sortno,seqno,dataname,datatype,colid from apemodsetii where modset_no='" + doc_no + "' and sortno='" + el.GetAttribute("sortno").Trim() + "'";
                        mycm.CommandText = querystr;
                        SqlDataReader dr = mycm.ExecuteReader();
                        if (dr.Read())
                        {
                            // Column types: 0 float, 1 nvarchar(100), 2 nvarchar(20), 3 the five
                            // fixed file columns, 4 a value column plus _desc and _size, 7
                            // nvarchar(500). Other codes above 4 get a value column plus _name.
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 0)
                            {
                                // These body ALTER statements carry no semicolons; T-SQL accepts
                                // consecutive statements in one batch without separators.
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim()) + " [float] NULL";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 1)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (100) NULL";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 2)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (20) NULL";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 3)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add pic [image] NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add filename [nvarchar] (200) NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add note [nvarchar] (4000) NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add packnote [nvarchar] (500) NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add filetype [nvarchar] (50) NULL";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 4)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (100) NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim() + "_desc") + " [nvarchar] (200) NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim() + "_size") + " [nvarchar] (100) NULL";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) == 7)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (500) NULL";
                            }
                            if (Convert.ToInt16(el.GetAttribute("datatype").Trim()) > 4 && Convert.ToInt16(el.GetAttribute("datatype").Trim()) != 7)
                            {
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (100) NULL";
                                sql = sql + " alter table " + QuoteName("apemodn" + doc_no.Substring(0, 7) + "i") + " add " + QuoteName(dr["colid"].ToString().Trim() + "_name") + " [nvarchar] (200) NULL";
                            }
                        }
                        dr.Close();
                    }
                    if (sql != "")
                    {
                        mycm.CommandText = sql;
                        mycm.ExecuteNonQuery();
                    }
                }

                // Inserts and deletes continue in FlowFunc on the same command. Any reply not
                // starting with ok:, including 10 when asyMod3 already holds the function, rolls
                // everything back and is returned unchanged.
                if (result != 2)
                {
                    RspStr = FlowFunc(doc_no, funcdesc, cursect, sectdesc, curmodu, modudesc, result, mycm);
                    if (!RspStr.StartsWith("ok:"))
                    {
                        SqlHelper.SqlRollback(mycm);
                        return RspStr;
                    }
                }
				
				// The commit runs only after every statement, and FlowFunc when called, has
				// succeeded. The reply then carries the document number, for example
				// ok:ZZA12_S01_M01.
				SqlHelper.SqlCommit(mycm);
                RspStr = "ok:" + doc_no;
			}
			catch(Exception ex)
			{
				// Any exception rolls the transaction back. The reply joins the message, inner
				// exception, source, stack trace and target site with hyphens.
				SqlHelper.SqlRollback(mycm);
                RspStr = ex.Message + "-" + ex.InnerException + "-" + ex.Source + ex.StackTrace + "-" + ex.TargetSite;
			}

            return RspStr;

		}

       
        /// <summary>
        /// Wraps an identifier in square brackets and doubles any closing bracket inside it, so a
        /// table or column name built from data stays one identifier in DDL. Example: col]x becomes
        /// [col]]x].
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Creates (doType 1) or removes (doType 3) everything generated for one function number.
        /// It works on the caller's transaction command and never commits or rolls back itself. Any
        /// other doType changes nothing and still replies ok:. Success replies ok: plus funcno,
        /// failure replies with exception details, and doType 1 replies 10 when asyMod3 already has
        /// the function. SaveItem calls it after writing or deleting the apemodseth and field rows,
        /// and the queries here depend on that order.
        /// </summary>
        public static string FlowFunc(string funcno, string funcdesc, string cursect, string cursect_desc, string curmodu, string curmodu_desc, int doType, SqlCommand command)
        {
            string filestr = "";
            string RspStr = "";
            string sql = "";
            string rs = "";
            string headstr = "";
            string tailstr = "";
            int rec_s = 0;
            int rec_c = 0;
            int rec_func = 0;
            object rcnt1;

            try
            {
                command.CommandText = "select max(sortno) as sortno from asyMod1 ";
                rcnt1 = command.ExecuteScalar();
                if (rcnt1 != null)
                    rec_s = System.Convert.ToInt16(rcnt1);

                //更改新单表结构
                rs = "apemodn" + funcno.Substring(0, 7);
                // rs, set just above, is apemodn plus the first 7 characters of funcno, and the
                // suffixes h, i and hist name the three generated tables. Example: funcno
                // ZZA1234_S01 gives apemodnZZA1234h, apemodnZZA1234i and apemodnZZA1234hist. A
                // funcno shorter than 7 characters throws before anything changes.
                switch (doType)
                {
                    // Create path: makes sure the module, section and function menu rows exist and
                    // adds report rows. It then creates the header, body and history tables, the
                    // numbering entry and the view.
                    case 1:
                        // An existing module sets rec_c to one more than its highest section
                        // sortno. Example: sections with sortno 1 and 4 give 5. A module with no
                        // sections yields DBNull and leaves rec_c at 0, as does inserting a
                        // missing module.
                        command.CommandText = "select * from asyMod1 where moduno='" + curmodu + "'";
                        rcnt1 = command.ExecuteScalar();
                        if (rcnt1 != null)
                        {
                            command.CommandText = "select max(sortno) as sortno from asyMod2 where moduno='" + curmodu + "'";
                            rcnt1 = command.ExecuteScalar();
                            if (rcnt1 != null && !Convert.IsDBNull(rcnt1))
                                rec_c = System.Convert.ToInt16(rcnt1) + 1;
                        }
                        else
                        {
                            sql = "insert into asyMod1(moduno,modudesc,sortno,createby,lasteditby) values(N'" + curmodu + "',N'" + curmodu_desc + "','598','supervisor','supervisor')";
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // Likewise, an existing section sets rec_func to one more than its highest
                        // function sortno; for example, a single function at 2 gives 3. A missing
                        // section is inserted with sortno rec_c.
                        command.CommandText = "select * from asyMod2 where sectno='" + cursect + "' ";
                        rcnt1 = command.ExecuteScalar();
                        if (rcnt1 != null)
                        {
                            command.CommandText = "select max(sortno) as sortno from asyMod3  where sectno='" + cursect + "'";
                            rcnt1 = command.ExecuteScalar();
                            if (rcnt1 != null && !Convert.IsDBNull(rcnt1))
                                rec_func = System.Convert.ToInt16(rcnt1) + 1;
                        }
                        else
                        {
                            sql = "insert into asyMod2(moduno,sectno,sectdesc,sortno,createby,lasteditby) values(N'" + curmodu + "',N'" + cursect + "', N'" + cursect_desc + "',"+rec_c+",'supervisor','supervisor')";
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // A function number already present in asyMod3 stops here with 10, before
                        // any table is created. SaveItem treats that reply as a failure and rolls
                        // back.
                        command.CommandText = "select * from asyMod3 where funcno='" + funcno + "' ";
                        rcnt1 = command.ExecuteScalar();
                        if (rcnt1 != null)
                        {
                            return "10";
                        }

                        // The function entry points at apenewmodlist.asp, is flagged isworkflow 1
                        // and is sorted by rec_func.
                        sql = "insert into asyMod3(moduno,sectno,funcno,sortno,funcdesc,webpage,createby,lasteditby,isworkflow) values(N'" + curmodu + "',N'" + cursect + "', N'" + funcno + "',"
                            + rec_func + ",N'" + funcdesc + "','../MM/apenewmodlist.asp','supervisor','supervisor','1')";
                        command.CommandText = sql;
                        command.ExecuteNonQuery();

                        //处理报表
                        sql = "insert into asyrpth(rptno,rptdesc) values('" + funcno.Substring(0, 7) + "',N'" + funcdesc + "')";
                        // The report header and detail rows use the 7-character prefix as report
                        // number, and funcno plus .rpt as the file name.
                        command.CommandText = sql;
                        command.ExecuteNonQuery();

                        sql = "insert into asyrpti(rptno,rptname,rptfile) values('" + funcno.Substring(0, 7) + "',N'" + funcdesc + "',N'" + funcno + ".rpt')";
                        command.CommandText = sql;
                        command.ExecuteNonQuery();

                        //单据头
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName(rs + "h") + "') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo]." + QuoteName(rs + "h") + " ";

                        // The header table has fixed leading columns compid, newtb_no and
                        // newtb_nm, then one column per field, then the fixed tail. The same batch
                        // first drops any user table of that name.
                        filestr = filestr + "CREATE TABLE [dbo]." + QuoteName(rs + "h") + " ("
                            + "[compid] [varchar] (2) NOT NULL  DEFAULT (''),"
                            + "[newtb_no] [varchar] (20) NOT NULL  DEFAULT (''),"
                            + "[newtb_nm] [nvarchar] (30) NOT NULL  DEFAULT (''),";
                        // The fixed tail holds doby, dodt, dept_no, remark1 to remark10, the rej,
                        // ok and rec columns for b, c, d and e, dook, and the audit columns. It
                        // also closes the CREATE TABLE.
                        tailstr = "[doby] [varchar] (20) NOT NULL  DEFAULT (''),[dodt] [datetime] NOT NULL  DEFAULT (getdate()),[dept_no] [varchar] (20) NOT NULL  DEFAULT (''),[remark1] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark2] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark3] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark4] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark5] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark6] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark7] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark8] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark9] [nvarchar] (4000) NOT NULL  DEFAULT (''),[remark10] [nvarchar] (4000) NOT NULL  DEFAULT (''),[brej] [smallint] NOT NULL  DEFAULT (0),[bok] [bit] NOT NULL  DEFAULT (0),[brec] [smallint] NOT NULL  DEFAULT (0),[crej] [smallint] NOT NULL  DEFAULT (0),[cok] [bit] NOT NULL  DEFAULT (0),[crec] [smallint] NOT NULL  DEFAULT (0),[drej] [smallint] NOT NULL  DEFAULT (0),[dok] [bit] NOT NULL  DEFAULT (0),[drec] [smallint] NOT NULL  DEFAULT (0),[erej] [smallint] NOT NULL  DEFAULT (0),[eok] [bit] NOT NULL  DEFAULT (0),[erec] [smallint] NOT NULL  DEFAULT (0),[dook] [bit] NOT NULL  DEFAULT (0),[createby] [varchar] (20) NOT NULL  DEFAULT (''),[createdt] [datetime] NOT NULL  DEFAULT (getdate()),[lasteditby] [varchar] (20) NOT NULL  DEFAULT (''),[lasteditdt] [datetime] NOT NULL  DEFAULT (getdate()),) ON [PRIMARY]";

                        //创建Nxxx-yyyyh表头表
                        sql = "select sortno,seqno,dataname,datatype,colid from apemodsethi where modset_no='" + funcno + "' and (datatype<3 or datatype>16) order by sortno";
                        // Same datatype filter as the ALTER path in SaveItem: below 3 or above 16.
                        command.CommandText = sql;

                        SqlDataReader dr = command.ExecuteReader();
                        // Each field is prepended to headstr, so columns end up in reverse sortno
                        // order. Example: COLH_1 then COLH_2 gives [COLH_2] …, [COLH_1] …. Every
                        // fragment ends with a comma so the fixed tail can follow it.
                        while (dr.Read())
                        {
                            if (Convert.ToInt16(dr["datatype"].ToString().Trim()) == 0)
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString().Trim()) + " [float] NULL," + headstr;
                            }
                            if (Convert.ToInt16(dr["datatype"].ToString().Trim()) == 1)
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (100) NULL," + headstr;
                            }
                            if (Convert.ToInt16(dr["datatype"].ToString().Trim()) == 2)
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString().Trim()) + " [datetime] NULL," + headstr;
                            }
                            if (Convert.ToInt16(dr["datatype"].ToString().Trim()) == 19)
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (500) NULL," + headstr;
                            }

                            if (Convert.ToInt16(dr["datatype"].ToString().Trim()) > 16 && Convert.ToInt16(dr["datatype"].ToString().Trim()) != 19)
                            {
                                // Codes above 16 other than 19 get an nvarchar(200) value column
                                // and an nvarchar(500) _name column; in this branch the colid is
                                // not trimmed.
                                headstr = " " + QuoteName(dr["colid"].ToString()) + " [nvarchar] (200) NULL, " + QuoteName(dr["colid"].ToString() + "_name") + " [nvarchar] (500) NULL," + headstr;
                            }                      
                        }

                        filestr = filestr + headstr + tailstr;
                        dr.Close();

                        // The reader was closed just before, so the command can run the CREATE
                        // batch; the body query below then opens a fresh reader.
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();
   
                        //单据身体
                        headstr = "";
                        // The body table is built the same way: fixed columns compid, sortno and
                        // newtb_no, then the field columns, then a tail with doby, a GUID seqno
                        // defaulting to newid(), dodt and audit columns.
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName(rs + "i") + "') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo]." + QuoteName(rs + "i") + " ";

                        filestr = filestr + "CREATE TABLE [dbo]." + QuoteName(rs + "i") + " ("
                            + "[compid] [varchar] (2) NOT NULL  DEFAULT (''),"
                            + "[sortno] [int] NOT NULL  DEFAULT (0),"
                            + "[newtb_no] [nvarchar] (30) NOT NULL  DEFAULT (''),";
                        tailstr = "[doby] [varchar] (20) NOT NULL  DEFAULT (''),[seqno] [uniqueidentifier] NOT NULL DEFAULT (newid()),[dodt] [datetime] NOT NULL  DEFAULT (getdate()),[createby] [varchar] (20) NOT NULL  DEFAULT (''),[createdt] [datetime] NOT NULL  DEFAULT (getdate()),[lasteditby] [varchar] (20) NOT NULL  DEFAULT (''),[lasteditdt] [datetime] NOT NULL  DEFAULT (getdate()),) ON [PRIMARY]";
                        sql = "select sortno,seqno,dataname,datatype,colid from apemodsetii where modset_no='" + funcno + "' order by sortno";
                        command.CommandText = sql;

                        dr = command.ExecuteReader();
                        while (dr.Read())
                        {
                            // Exact body codes are matched as trimmed strings, and the number is
                            // converted only for the above-4 test. Types: 0 float, 1
                            // nvarchar(100), 2 nvarchar(30), 3 the fixed file columns, 4 value
                            // plus _desc and _size, 7 nvarchar(500). Other codes above 4 get a
                            // value column plus _name.
                            if (dr["datatype"].ToString().Trim() == "0")
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString().Trim()) + " [float] NULL," + headstr;
                            }
                            if (dr["datatype"].ToString().Trim() == "1")
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString()) + " [nvarchar] (100) NULL," + headstr;
                            }
                            if (dr["datatype"].ToString().Trim() == "2")
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString().Trim()) + " [nvarchar] (30) NULL," + headstr;
                            }
                            if (dr["datatype"].ToString().Trim() == "3")
                            {
                                headstr = " [pic] [image] NULL, [filename] [nvarchar] (200) NULL, [note] [nvarchar] (4000) NULL, [packnote] [nvarchar] (100) NULL, [filetype] [nvarchar] (50) NULL," + headstr;
                            }
                            if (dr["datatype"].ToString().Trim() == "4")
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString()) + " [nvarchar] (200) NULL, " + QuoteName(dr["colid"].ToString() + "_desc") + " [nvarchar] (500) NULL, " + QuoteName(dr["colid"].ToString() + "_size") + " [nvarchar] (200) NULL," + headstr;
                            }
                            if (dr["datatype"].ToString().Trim() == "7")
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString()) + " [nvarchar] (500) NULL," + headstr;
                            }

                            if (Convert.ToInt16(dr["datatype"].ToString().Trim()) > 4 && dr["datatype"].ToString().Trim() != "7")
                            {
                                headstr = " " + QuoteName(dr["colid"].ToString()) + " [nvarchar] (200) NULL, " + QuoteName(dr["colid"].ToString() + "_name") + " [nvarchar] (500) NULL," + headstr;
                            }

                        }

                        filestr = filestr + headstr + tailstr;
                        dr.Close();

                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        //历史表
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName(rs + "hist") + "') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo]." + QuoteName(rs + "hist") + " ";
                        // The history table holds newtb_no, userno, dotype defaulting to DO, the
                        // audit columns and remark.
                        filestr = filestr + "CREATE TABLE [dbo]." + QuoteName(rs + "hist") + " ("
                            + "[compid] [varchar] (2) NOT NULL  DEFAULT (''),"
                            + "[newtb_no] [varchar] (30) NOT NULL,[userno] [varchar] (20) NOT NULL  DEFAULT (''),[dotype] [char] (4) NOT NULL  DEFAULT ('DO'),[createby] [varchar] (20) NOT NULL  DEFAULT (''),[createdt] [datetime] NOT NULL  DEFAULT (getdate()),[lasteditby] [varchar] (20) NOT NULL  DEFAULT (''),[lasteditdt] [datetime] NOT NULL  DEFAULT (getdate()),[remark] [nvarchar] (1000) NOT NULL  DEFAULT (''),) ON [PRIMARY]";

                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        //增加编码
                        filestr = "insert ASYseqno(seqnoname,seqno,seqdesc,digits,seqtable,seqfld,headstr,createby) values('MM" + funcno + "','001','新增模組" + funcno + "','3','" + rs + "h','newtb_no','ML','supervisor')";
                        // Registers a numbering entry named MM plus funcno, with seqno 001 and
                        // digits 3, for the newtb_no field of the header table.
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        //创建视图
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName("apenewn" + funcno.Substring(0, 7) + "_v") + "') and OBJECTPROPERTY(id, N'IsView') = 1) drop view [dbo]." + QuoteName("apenewn" + funcno.Substring(0, 7) + "_v");
                        // The view is dropped and created in separate commands because CREATE VIEW
                        // has to be the first statement in its batch.
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        // The view, named apenewn plus the 7-character prefix plus _v, left-joins
                        // header to body on newtb_no. It returns the header's newtb_nm along with
                        // every body column.
                        filestr = "CREATE VIEW dbo." + QuoteName("apenewn" + funcno.Substring(0, 7) + "_v") + " AS SELECT         a.newtb_nm AS newtb_nm, b.* FROM             dbo." + QuoteName(rs + "h") + " a LEFT OUTER JOIN dbo." + QuoteName(rs + "i") + " b ON a.newtb_no = b.newtb_no";
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();
                        break;

                    // Delete path: removes the function menu row, then any section or module no
                    // longer named by an apemodseth row, then the report rows, the three tables,
                    // the numbering entry and the view. SaveItem has already deleted this
                    // setting's apemodseth row, so the usage checks see only other settings.
                    case 3:
                        // As in SaveItem, menu rows are removed only for ZZ-prefixed numbers
                        // longer than 8 characters, or longer than 3 characters for modules.
                        if (funcno.Length > 8)
                        {
                            if (funcno.StartsWith("ZZ"))
                            {
                                sql = "delete from asyMod3 where funcno='" + funcno + "'";
                                command.CommandText = sql;
                                command.ExecuteNonQuery();
                            }
                        }

                        if (cursect.Length > 8)
                        {
                            if (cursect.StartsWith("ZZ"))
                            {
                                command.CommandText = "select * from apemodseth where cursect='" + cursect + "' ";
                                rcnt1 = command.ExecuteScalar();

                                if (rcnt1 == null)
                                {
                                    sql = "delete from asyMod2 where sectno='" + cursect + "'";
                                    command.CommandText = sql;
                                    command.ExecuteNonQuery();
                                }

                            }
                        }

                        if (curmodu.Length > 3)
                        {
                            if (curmodu.StartsWith("ZZ"))
                            {
                                command.CommandText = "select * from apemodseth where curmodu='" + curmodu + "' ";
                                rcnt1 = command.ExecuteScalar();

                                if (rcnt1 == null)
                                {
                                    sql = "delete from asyMod1 where moduno='" + curmodu + "'";
                                    command.CommandText = sql;
                                    command.ExecuteNonQuery();
                                }

                            }
                        }

                        //处理报表
                        sql = "delete from asyrpth where rptno='" + funcno.Substring(0, 7) + "'";
                        command.CommandText = sql;
                        command.ExecuteNonQuery();

                        sql = "delete from asyrpti where rptno='" + funcno.Substring(0, 7) + "'";
                        command.CommandText = sql;
                        command.ExecuteNonQuery();

                        // Each drop is guarded by an existence check, so an already missing table
                        // does not fail the delete.
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName(rs + "h") + "') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo]." + QuoteName(rs + "h");
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName(rs + "i") + "') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo]." + QuoteName(rs + "i");
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        //删除历史表
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName(rs + "hist") + "') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo]." + QuoteName(rs + "hist");
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();
                        //删除编码
                        filestr = "delete from ASYseqno where seqnoname='MM" + funcno + "'";
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();

                        //删除视图
                        filestr = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo]." + QuoteName("apenewn" + funcno.Substring(0, 7) + "_v") + "') and OBJECTPROPERTY(id, N'IsView') = 1) drop view [dbo]." + QuoteName("apenewn" + funcno.Substring(0, 7) + "_v");
                        command.CommandText = filestr;
                        command.ExecuteNonQuery();
                        break;

                }
                // Reached after either path, and directly for any other doType.
                RspStr = "ok:" + funcno;
            }
            catch (Exception ex)
            {
                // Errors are returned instead of thrown. SaveItem rolls back when the reply lacks
                // the ok: prefix.
                RspStr = ex.Message + "-" + ex.InnerException + "-" + ex.Source + ex.StackTrace + "-" + ex.TargetSite;
            }

            return RspStr;

        }

    }
}
