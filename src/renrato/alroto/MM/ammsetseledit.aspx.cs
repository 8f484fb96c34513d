/*
 * Selection edit page that reads datatype from the query string on every request. It runs the base
 * load for "MM_BA_SELSET" and loads the "BA" language tags only on the first load, not on
 * postbacks.
 */
namespace renrato.alroto.MM
{
    using System;
    using Components.common;

    public class ammsetseledit : NoFlowPage
    {
        protected string datatype = "";

        private void Page_Load(object sender, EventArgs e)
        {
            datatype = Request.QueryString["datatype"];
            if (!this.Page.IsPostBack)
            {
                base.Page_Load("MM_BA_SELSET");
                LoadLanguageTags("BA");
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
