using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Tests.Web
{
    // The MM module as a browser sees it: xsp4 on 127.0.0.1:8089 and the SQL Server stand-in on
    // 127.0.0.1:14330, both started by the test command. One session (cookie) a test.
    public class MmSite
    {
        public const string CopyDb = "erpcopy";
        readonly HttpClient http;

        public MmSite()
        {
            HttpClientHandler handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            http = new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1:8089/alroto/MM/") };
        }

        public static string ConnectionString(string db)
        {
            return "Data Source=127.0.0.1,14330;Initial Catalog=" + db + ";User ID=sa;Password=sa";
        }

        public HttpResponseMessage Get(string page)
        {
            return http.GetAsync(page).Result;
        }

        public string Text(string page)
        {
            HttpResponseMessage r = Get(page);
            string body = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, page + ": " + body);
            return body;
        }

        public string Post(string page, string xml)
        {
            HttpResponseMessage r = http.PostAsync(page, new StringContent(xml, Encoding.UTF8, "text/xml")).Result;
            return r.Content.ReadAsStringAsync().Result;
        }

        // The rowset XML the *Item pages read: one master row (attributes, children).
        public static string Rows(string master, string children = "")
        {
            return "<xml xmlns:rs=\"urn:schemas-microsoft-com:rowset\" xmlns:z=\"#RowsetSchema\"><rs:data><z:row " + master + ">"
                + children + "</z:row></rs:data></xml>";
        }

        // Runs sql on a database of the stand-in, values given as @v0, @v1, ...
        public static object Scalar(string db, string sql, params string[] values)
        {
            using (SqlConnection c = new SqlConnection(ConnectionString(db)))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@v" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        // A form model (function) with a number and a customer field in the head, a remark
        // label, and a text and a number column in the body, by default in a new module and
        // section; returns its number.
        public string NewModel(string name, string curmodu = "1", string cursect = "1")
        {
            string ok = Post("apemodsetitem.aspx?save=1", Rows(
                "editmode='1' curmodu='" + curmodu + "' curmodu_desc='Test module' cursect='" + cursect + "' cursect_desc='Test section' modset_no1='' modset_no='' c_desc='" + name + "' spname='' remark='' createby='tester' lasteditby='tester' dodt=''",
                "<z:row_1><z:row editmode='1' dataname='Amount' sortno='1' readonly='0' datatype='0' data_length='10' colid='' />"
                + "<z:row editmode='1' dataname='Customer' sortno='2' readonly='0' datatype='17' data_length='10' colid='' />"
                + "<z:row editmode='1' dataname='Deliver to' sortno='3' readonly='0' datatype='13' data_length='20' colid='' /></z:row_1>"
                + "<z:row_2><z:row editmode='1' dataname='Item' sortno='1' readonly='0' datatype='1' datawidth='80' data_length='20' colid='' />"
                + "<z:row editmode='1' dataname='Qty' sortno='2' readonly='0' datatype='0' datawidth='60' data_length='10' colid='' /></z:row_2>"));
            Assert.StartsWith("ok:", ok);
            return ok.Substring(3);
        }

        public string NewDocument(string model, string name)
        {
            string ok = Post("apenewmoditem.aspx?save=1&curFunc_no=" + model, Rows(
                "editmode='1' newtb_no='' newtb_nm='" + name + "' dodt='2024-05-01' doby='supervisor' dept_no='D01' remark1='back door' COLH_1='12.5' COLH_2='C01' COLH_2_name='First customer' createby='tester' lasteditby='tester'",
                "<z:row editmode='1' sortno='1' COLI_1='Widget' COLI_2='3' createby='tester' lasteditby='tester' />"));
            Assert.StartsWith("ok:", ok);
            return ok.Substring(3);
        }
    }
}
