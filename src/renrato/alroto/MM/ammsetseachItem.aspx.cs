/*
 * XML endpoint for one search setup. A request with save=1 has its body loaded as XML and passed
 * to Vammseach.SaveItem. Any other request writes an XML declaration followed by GetItem for the
 * modset_no in the query string. Both branches write their result as text/xml.
 */
namespace renrato.alroto.MM
{
    using System;
    using Components.common;

    public class ammsetseachItem : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            string m_save = Request.QueryString["save"];
            string _dbstr = (string)Session["DBStr"];

            // The content type is set before either branch writes anything.
            Response.ContentType = "text/xml";

            //保存
            if (m_save != null && m_save == "1")
            {
                System.Xml.XmlDocument p_dom = new System.Xml.XmlDocument();
                // With no XmlResolver, external resources referenced by the posted body are not
                // fetched while it loads.
                p_dom.XmlResolver = null;
                p_dom.Load(Request.InputStream);
                Response.Write(Components.MM.Vammseach.SaveItem(p_dom, _dbstr));
            }
            else
            {
                string modset_no = Request.QueryString["modset_no"];

                //获取单据
                Response.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                Response.Write(Components.MM.Vammseach.GetItem(modset_no, _dbstr));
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
