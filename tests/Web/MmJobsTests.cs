using System.Net;
using Xunit;

namespace Tests.Web
{
    // One test a job of the MM module, each through its pages.
    public class MmJobsTests
    {
        readonly MmSite site = new MmSite();

        [Fact]
        public void ModuleEntryKeepsSystemAndModuleAndOpensTheFrames()
        {
            var r = site.Get("_default.aspx?pcursys=ERP&pCurmodu=MM");
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            Assert.EndsWith("main_pack.aspx", r.Headers.Location.ToString());
            string pack = site.Text("main_pack.aspx");
            Assert.Contains("src=\"main_top.aspx\"", pack);
            Assert.Contains("src=\"main_left.aspx\"", pack);
            Assert.Contains("ERP / MM", site.Text("main_top.aspx"));
        }

        [Fact]
        public void SelectionSettingIsAddedChangedAndDeleted()
        {
            Assert.Contains("ammsetseledit.aspx", site.Text("ammsetsellist.aspx"));
            Assert.Contains("ammsetselItem.aspx?datatype=','1'", site.Text("ammsetseledit.aspx"));
            string ok = site.Post("ammsetselItem.aspx?save=1", MmSite.Rows(
                "editmode='1' tablename='asyuser' seldesc='Users' searchset='userno' remark='' lasteditby='tester'", "<z:row selno='userno' />"));
            Assert.StartsWith("ok:", ok);
            string type = ok.Substring(3);
            Assert.Contains("seldesc=\"Users\"", site.Text("ammsetselItem.aspx?datatype=" + type));
            Assert.Equal(ok, site.Post("ammsetselItem.aspx?save=1", MmSite.Rows(
                "editmode='2' datatype='" + type + "' tablename='asyuser' seldesc='People' searchset='lname' remark='' lasteditby='tester'", "<z:row selno='lname' />")));
            Assert.Contains("seldesc=\"People\"", site.Text("ammsetselItem.aspx?datatype=" + type));
            Assert.Equal(ok, site.Post("ammsetselItem.aspx?save=1", MmSite.Rows("editmode='3' datatype='" + type + "'")));
            Assert.DoesNotContain("z:row", site.Text("ammsetselItem.aspx?datatype=" + type));
        }

        [Fact]
        public void SearchSettingIsSavedAndBuildsTheSearchFieldsOfItsFunction()
        {
            Assert.Contains("ammsetseachEdit.aspx", site.Text("ammsetseachlist.aspx"));
            string edit = site.Text("ammsetseachEdit.aspx?editmode=1");
            Assert.Contains("<option value=\"3\">Attachment</option>", edit);
            Assert.Contains("<option value=\"17\">Customer</option>", edit);
            Assert.Contains("value=\"1\">Yes", edit);
            string ok = site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='MM' cursect='MM_BA' modset_no1='' modset_no='' c_desc='Find users' createby='tester' lasteditby='tester' dodt='2024-05-01'",
                "<z:row editmode='1' dataname='User' sortno='1' datatype='1' data_length='20' remark='' formula='userno' dbid='asyuser' createby='tester' lasteditby='tester' />"
                + "<z:row editmode='1' dataname='Part' sortno='2' datatype='4' data_length='10' remark='' formula='' dbid='' createby='tester' lasteditby='tester' />"));
            Assert.StartsWith("ok:", ok);
            string func = ok.Substring(3);
            Assert.Contains("dataname=\"User\"", site.Text("ammsetseachItem.aspx?modset_no=" + func));
            string search = site.Text("ammNewseachlist.aspx?pCurfunc=" + func);
            Assert.Contains("<title>Find users</title>", search);
            Assert.Contains("id=COLH_1 name=w1", search);
            Assert.Contains("id=COLH_2 name=w1", search);
            Assert.Contains("id=\"F_COLH_1\" value=\"userno\" dbid=\"asyuser\"", search);
        }

        [Fact]
        public void FormModelIsSavedWithItsHeadAndBodyFields()
        {
            Assert.Contains("apemodsetedit.aspx", site.Text("ammsetlist.aspx"));
            string edit = site.Text("apemodsetedit.aspx?editmode=1");
            Assert.Contains("value=\"1\">Yes", edit);
            Assert.Contains("<option value=\"17\">Customer</option>", edit);
            string model = site.NewModel("Orders");
            string item = site.Text("apemodsetitem.aspx?modset_no=" + model);
            Assert.Contains("<z:row_1>", item);
            Assert.Contains("colid=\"COLH_2\"", item);
            Assert.Contains("colid=\"COLI_2\"", item);
        }

        [Fact]
        public void NewFormDocumentIsWrittenAndReadThroughItsPages()
        {
            string model = site.NewModel("Deliveries");
            Assert.Contains("<h3>Deliveries</h3>", site.Text("apenewmodlist.aspx?pCurfunc=" + model));
            string edit = site.Text("apenewmodedit.aspx?editmode=1&curFunc_no=" + model);
            Assert.Contains("id=COLH_2 name=w1", edit);
            Assert.Contains("Deliver to:", edit);
            Assert.Contains(">Qty</td>", edit);
            string no = site.NewDocument(model, "First");
            string doc = site.Text("apenewmoditem.aspx?sortby=sortno&curFunc_no=" + model + "&newtb_no=" + no);
            Assert.Contains("COLH_2_name=\"First customer\"", doc);
            Assert.Contains("deptname=\"Head office\"", doc);
            Assert.Contains("COLI_1=\"Widget\"", doc);
            string xsl = site.Text("apenewmodxsl.aspx");
            new System.Xml.XmlDocument().LoadXml(xsl);
            Assert.Contains("<COL WIDTH=\"60\"", xsl);
            Assert.Contains("<xsl:value-of select=\"@COLI_1\" />", xsl);
        }

        [Fact]
        public void SettingsAreCopiedToAnotherDatabase()
        {
            Assert.Contains("CopyNewMod.aspx", site.Text("ammcopylist.aspx"));
            Assert.Contains("action=\"ammconnectsetsave.aspx\"", site.Text("CopyNewMod.aspx"));
            string model = site.NewModel("Returns");
            Assert.Equal("ok", site.Text("ammconnectsetsave.aspx?save=0&falg=&userno=tester&database=" + MmSite.CopyDb));
            Assert.Equal("tester copy", MmSite.Scalar(MmSite.CopyDb, "select createby from apemodseth where modset_no=@v0", model));
            Assert.Equal(1, System.Convert.ToInt32(MmSite.Scalar(MmSite.CopyDb, "select count(*) from sysobjects where name=@v0", "apemodn" + model.Substring(0, 7) + "h")));
            Assert.StartsWith("<?xml", site.Text("ammcopylistitem.aspx?state=1"));
        }

        [Fact]
        public void PickDataPageCarriesTheQueryValues()
        {
            string pick = site.Text("pickdatadefault.aspx?no1=A1&no2=B2&searchset=userno&colname=COLH_1&tablename=asyuser");
            Assert.Contains("id=\"no1\" value=\"A1\"", pick);
            Assert.Contains("id=\"tablename\" value=\"asyuser\"", pick);
            Assert.Contains("Pick a value", pick);
        }
    }
}
