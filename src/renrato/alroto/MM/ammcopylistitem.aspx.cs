/*
 * Answers state=1 with a text/xml response that holds only the XML declaration and no element. Any
 * other state writes nothing.
 */
namespace renrato.alroto.MM
{
    using System;

    public class ammcopylistitem : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            string m_state = Request.QueryString["state"];

            //获取数据
            if (m_state != null && m_state == "1")
            {
                Response.ContentType = "text/xml";
                Response.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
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
