/*
 * Copies a function's document mappings when the query string has save=0, writing CopyItem's
 * result into the response. Any other save value, or none, produces an empty response.
 */
namespace renrato.alroto.MM
{
    using System;

    public class ammconnectsetsave : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            string m_save = Request.QueryString["save"];
            string database = Request.QueryString["database"];
            string userno = Request.QueryString["userno"];
            // The query key is spelled "falg", so callers must send that exact name.
            string flag = Request.QueryString["falg"];

            //保存是复制此功能不同单据的对应关系
            if (m_save != null && m_save == "0")
            {
                Response.Write(Components.MM.Vammconnectset.CopyItem(database, userno, flag, (string)Session["DBStr"]));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
