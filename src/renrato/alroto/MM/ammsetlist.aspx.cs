/*
 * List page whose function number defaults to "MM_BA_BA" when empty. The default is set before the
 * base page load and the "PR" language tags are loaded.
 */
namespace renrato.alroto.MM
{
    using System;
    using Components.common;

    public class ammsetlist : NoFlowPage
    {
        protected string thisfuncno = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (thisfuncno == null || thisfuncno.Length == 0)
            {
                thisfuncno = "MM_BA_BA";
            }
            base.Page_Load();
            LoadLanguageTags("PR");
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
