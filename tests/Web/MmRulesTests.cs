using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Web
{
    // The rules and error paths the MM jobs rest on: the SaveItem edit modes, their error codes,
    // and CopyItem's checks of the target database.
    public class MmRulesTests
    {
        readonly MmSite site = new MmSite();

        [Fact]
        public void SelectionSaveAnswersMissingTableAndColumnWithTheirCodes()
        {
            Assert.Equal("10", site.Post("ammsetselItem.aspx?save=1", MmSite.Rows("editmode='1' tablename='nosuchtable' seldesc='x' lasteditby='tester'")));
            Assert.Equal("20nosuchcol", site.Post("ammsetselItem.aspx?save=1", MmSite.Rows(
                "editmode='1' tablename='asyuser' seldesc='x' lasteditby='tester'", "<z:row selno='userno' /><z:row selno='nosuchcol' />")));
            // Neither attempt leaves a write behind, and saving goes on working.
            string ok = site.Post("ammsetselItem.aspx?save=1", MmSite.Rows("editmode='1' tablename='apedept' seldesc='Depts' lasteditby='tester'", "<z:row selno='dept_no' />"));
            Assert.StartsWith("ok:", ok);
            // A new selection type is offered as a data type of head and body fields.
            Assert.Contains("<option value=\"" + ok.Substring(3) + "\">Depts</option>", site.Text("apemodsetedit.aspx?editmode=1"));
        }

        [Fact]
        public void SearchSettingChangeRenamesItsFunctionAndDeleteRemovesIt()
        {
            string func = site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='MM' cursect='MM_BA' modset_no1='' modset_no='' c_desc='Find depts' createby='tester' lasteditby='tester' dodt=''",
                "<z:row editmode='1' dataname='Dept' sortno='1' datatype='21' data_length='10' remark='' formula='' dbid='' createby='tester' lasteditby='tester' />")).Substring(3);
            Assert.Equal("ok:" + func, site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='2' curmodu='MM' cursect='MM_BA' modset_no1='" + func.Substring(0, 7) + "' modset_no='" + func + "' c_desc='Departments' spname='' createby='tester' lasteditby='tester' dodt=''")));
            Assert.Contains("<title>Departments</title>", site.Text("ammNewseachlist.aspx?pCurfunc=" + func));
            Assert.Equal("ok:" + func, site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='3' curmodu='MM' cursect='MM_BA' modset_no1='" + func.Substring(0, 7) + "' modset_no='" + func + "' dodt=''")));
            Assert.Contains("<title>New form</title>", site.Text("ammNewseachlist.aspx?pCurfunc=" + func));
            Assert.DoesNotContain("z:row", site.Text("ammsetseachItem.aspx?modset_no=" + func));
        }

        [Fact]
        public void SearchSettingGoesIntoAModuleWithoutSectionsAndASectionWithoutFunctions()
        {
            // A new module put in an existing section has no section of its own.
            string first = site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='1' curmodu_desc='Stores' cursect='MM_BA' modset_no1='' modset_no='' c_desc='Find stock' createby='tester' lasteditby='tester' dodt=''")).Substring(3);
            string modu = (string)MmSite.Scalar("erp", "select curmodu from apemodseth where modset_no=@v0", first);
            // A function moved out of its new section leaves that section without functions.
            string moved = site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='MM' cursect='1' cursect_desc='Extra' modset_no1='' modset_no='' c_desc='Find parts' createby='tester' lasteditby='tester' dodt=''")).Substring(3);
            Assert.Equal("ok:" + moved, site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='2' curmodu='MM' cursect='MM_BA' modset_no1='" + moved.Substring(0, 7) + "' modset_no='" + moved + "' c_desc='Find parts' spname='' createby='tester' lasteditby='tester' dodt=''")));
            Assert.StartsWith("ok:", site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='" + modu + "' cursect='" + moved.Substring(8) + "' modset_no1='' modset_no='' c_desc='Find bins' createby='tester' lasteditby='tester' dodt=''")));
        }

        [Fact]
        public void SearchSettingOrFormModelOnATakenFunctionNumberIsRefused()
        {
            Assert.Equal("10", site.Post("ammsetseachItem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='MM' cursect='MM_BA' modset_no1='' modset_no='MM_BA_BA' c_desc='Clash' createby='tester' lasteditby='tester' dodt=''")));
            Assert.Equal("10", site.Post("apemodsetitem.aspx?save=1", MmSite.Rows(
                "editmode='1' curmodu='MM' cursect='MM_BA' modset_no1='' modset_no='MM_BA_BA' c_desc='Clash' spname='' remark='' createby='tester' lasteditby='tester'")));
            Assert.Equal(0, System.Convert.ToInt32(MmSite.Scalar("erp", "select count(*) from apemodseth where modset_no=@v0", "MM_BA_BA")));
            Assert.StartsWith("ok:", site.Post("ammsetselItem.aspx?save=1", MmSite.Rows("editmode='1' tablename='asyuser' seldesc='After' lasteditby='tester'")));
        }

        [Fact]
        public void FormModelChangeAddsTheColumnAndDeleteDropsTheFunction()
        {
            string model = site.NewModel("Visits");
            string item = site.Text("apemodsetitem.aspx?modset_no=" + model);
            string amount = Regex.Match(item, "seqno=\"([^\"]+)\" dataname=\"Amount\"").Groups[1].Value;
            string qty = Regex.Match(item, "seqno=\"([^\"]+)\" dataname=\"Qty\"").Groups[1].Value;
            Assert.Equal("ok:" + model, site.Post("apemodsetitem.aspx?save=1", MmSite.Rows(
                "editmode='2' curmodu='" + model.Substring(14) + "' cursect='" + model.Substring(8) + "' modset_no1='" + model.Substring(0, 7) + "' modset_no='" + model + "' c_desc='Visits' spname='' remark='' createby='tester' lasteditby='tester'",
                "<z:row_1><z:row editmode='1' dataname='Room' sortno='4' readonly='1' datatype='1' data_length='8' colid='' />"
                + "<z:row editmode='2' seqno='" + amount + "' dataname='Total' sortno='1' readonly='0' datatype='0' data_length='10' formula='' /></z:row_1>"
                + "<z:row_2><z:row editmode='3' seqno='" + qty + "' datatype='0' colid='COLI_2' /></z:row_2>")));
            item = site.Text("apemodsetitem.aspx?modset_no=" + model);
            Assert.Contains("dataname=\"Total\"", item);
            Assert.DoesNotContain("dataname=\"Qty\"", item);
            string ok = site.Post("apenewmoditem.aspx?save=1&curFunc_no=" + model, MmSite.Rows("editmode='1' newtb_no='' newtb_nm='Visit' dodt='2024-05-02' COLH_1='1' COLH_4='B12' createby='tester' lasteditby='tester'"));
            Assert.StartsWith("ok:", ok);
            Assert.Contains("COLH_4=\"B12\"", site.Text("apenewmoditem.aspx?sortby=sortno&curFunc_no=" + model + "&newtb_no=" + ok.Substring(3)));
            string edit = site.Text("apenewmodedit.aspx?editmode=1&curFunc_no=" + model);
            Assert.Contains("id=COLH_4 readonly=1", edit);
            Assert.DoesNotContain(">Qty</td>", edit);
            // The customer field gives its column to a vendor field.
            string customer = Regex.Match(item, "seqno=\"([^\"]+)\" dataname=\"Customer\"").Groups[1].Value;
            Assert.Equal("ok:" + model, site.Post("apemodsetitem.aspx?save=1", MmSite.Rows(
                "editmode='2' curmodu='" + model.Substring(14) + "' cursect='" + model.Substring(8) + "' modset_no1='" + model.Substring(0, 7) + "' modset_no='" + model + "' c_desc='Visits' spname='' remark='' createby='tester' lasteditby='tester'",
                "<z:row_1><z:row editmode='3' seqno='" + customer + "' datatype='17' colid='COLH_2' />"
                + "<z:row editmode='1' dataname='Vendor' sortno='5' readonly='0' datatype='18' data_length='10' colid='COLH_2' /></z:row_1>")));
            Assert.Contains("selvendno(COLH_2", site.Text("apenewmodedit.aspx?editmode=1&curFunc_no=" + model));

            Assert.Equal("ok:" + model, site.Post("apemodsetitem.aspx?save=1", MmSite.Rows(
                "editmode='3' curmodu='" + model.Substring(14) + "' cursect='" + model.Substring(8) + "' modset_no1='" + model.Substring(0, 7) + "' modset_no='" + model + "'")));
            Assert.DoesNotContain("z:row", site.Text("apemodsetitem.aspx?modset_no=" + model));
            Assert.Contains("<h3>New form</h3>", site.Text("apenewmodlist.aspx?pCurfunc=" + model));
            Assert.Equal(0, System.Convert.ToInt32(MmSite.Scalar("erp", "select count(*) from sysobjects where name=@v0", "apemodn" + model.Substring(0, 7) + "h")));
        }

        [Fact]
        public void FormModelInANewSectionOfAModuleWithoutSectionsGetsItsTables()
        {
            // A new module put in an existing section has no section of its own.
            string first = site.NewModel("Stock", "1", "MM_BA");
            string model = site.NewModel("Stock count", (string)MmSite.Scalar("erp", "select curmodu from apemodseth where modset_no=@v0", first));
            Assert.Equal(1, System.Convert.ToInt32(MmSite.Scalar("erp", "select count(*) from sysobjects where name=@v0", "apemodn" + model.Substring(0, 7) + "h")));
        }

        [Fact]
        public void DocumentChangeAndDeleteKeepItsFlowAlertInStep()
        {
            string model = site.NewModel("Repairs");
            string no = site.NewDocument(model, "Leak");
            // Functions made from a model run through the flow: the next step is b.
            Assert.Equal("b", MmSite.Scalar("erp", "select dotype from asyalert where refno=@v0 and funcno=@v1", no, model));
            Assert.Equal("ok:" + no, site.Post("apenewmoditem.aspx?save=1&curFunc_no=" + model, MmSite.Rows(
                "editmode='2' newtb_no='" + no + "' newtb_nm='Big leak' dodt='2024-05-03' COLH_1='7' createby='tester' lasteditby='boss'")));
            Assert.Contains("newtb_nm=\"Big leak\"", site.Text("apenewmoditem.aspx?sortby=sortno&curFunc_no=" + model + "&newtb_no=" + no));
            Assert.Equal("boss", MmSite.Scalar("erp", "select refby from asyalert where refno=@v0 and funcno=@v1", no, model));
            Assert.Equal("ok:" + no, site.Post("apenewmoditem.aspx?save=1&curFunc_no=" + model, MmSite.Rows("editmode='3' newtb_no='" + no + "'")));
            Assert.DoesNotContain("z:row", site.Text("apenewmoditem.aspx?sortby=sortno&curFunc_no=" + model + "&newtb_no=" + no));
            Assert.Null(MmSite.Scalar("erp", "select dotype from asyalert where refno=@v0 and funcno=@v1", no, model));
        }

        [Fact]
        public void DocumentOutsideTheFlowIsRefusedWhenItsProcedureFails()
        {
            string model = site.NewModel("Loans");
            // The function taken out of the flow, which no page of this module does: with no
            // procedure set, its documents are confirmed at once; a failing procedure refuses them.
            MmSite.Scalar("erp", "update asymod3 set isworkflow='0' where funcno=@v0", model);
            string no = site.NewDocument(model, "Laptop");
            Assert.Equal(1, System.Convert.ToInt32(MmSite.Scalar("erp", "select dook from apemodn" + model.Substring(0, 7) + "h where newtb_no=@v0", no)));
            MmSite.Scalar("erp", "update apemodseth set spname='mm_loancheck' where modset_no=@v0", model);
            string failed = site.Post("apenewmoditem.aspx?save=1&curFunc_no=" + model, MmSite.Rows("editmode='1' newtb_no='' newtb_nm='Phone' dodt='2024-05-04' createby='tester' lasteditby='tester'"));
            Assert.False(failed.StartsWith("ok:"), failed);
            Assert.Equal(1, System.Convert.ToInt32(MmSite.Scalar("erp", "select count(*) from apemodn" + model.Substring(0, 7) + "h")));
        }

        [Theory]
        [InlineData("erp;drop table asypara")]
        [InlineData("nosuchdb")]
        public void CopyRefusesABadOrMissingDatabase(string database)
        {
            Assert.Equal("err:00", site.Text("ammconnectsetsave.aspx?save=0&userno=tester&database=" + System.Uri.EscapeDataString(database)));
            Assert.NotEqual(0, System.Convert.ToInt32(MmSite.Scalar("erp", "select count(*) from asypara where parano=@v0", "RDCHK")));
        }
    }
}
