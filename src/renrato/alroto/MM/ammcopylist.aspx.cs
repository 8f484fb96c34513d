/*
 * Page that only runs the base NoFlowPage load and loads the "PR" language tags.
 */
namespace renrato.alroto.MM
{
    using System;
    using Components.common;

    public class ammcopylist : NoFlowPage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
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
