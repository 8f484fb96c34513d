namespace renrato.alroto.MM
{
    using System;

    public class ammconnectsetsave : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            string m_save = Request.QueryString["save"];
            string dbstr = Request.QueryString["database"];
            string m_employee1 = Request.QueryString["userno"];
            string m_employee2 = Request.QueryString["falg"];

            //保存是复制此功能不同单据的对应关系
            if (m_save != null && m_save == "0")
            {
                Response.Write(Components.MM.Vammconnectset.CopyItem(dbstr, m_employee1, m_employee2, (string)Session["DBStr"]));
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
