using System;
using System.Drawing;
using System.Windows.Forms;
using Xilium.CefGlue.WindowsForms;

namespace MaterialSkin
{
    /// <summary>
    /// Shows the article at WeChat.url, which WeChat's grid sets just before it shows and focuses
    /// this form, also when the form is already open.
    /// </summary>
    public class PrevFrm : Form
    {
        private CefWebBrowser cefWebBrowser1;
        private string address;

        public PrevFrm() => this.InitializeComponent();

        // The grid calls Focus() on an open PrevFrm, which hands the focus on to the page.
        private void cefWebBrowser1_GotFocus(object sender, EventArgs e)
        {
            if (this.address != WeChat.url)
            {
                this.address = WeChat.url;
                this.cefWebBrowser1.Browser.GetMainFrame().LoadUrl(this.address);
            }
        }

        private void InitializeComponent()
        {
            this.cefWebBrowser1 = new CefWebBrowser();
            base.SuspendLayout();
            this.cefWebBrowser1.Dock = DockStyle.Fill;
            this.cefWebBrowser1.Name = "cefWebBrowser1";
            this.cefWebBrowser1.StartUrl = this.address = WeChat.url;
            this.cefWebBrowser1.GotFocus += new EventHandler(this.cefWebBrowser1_GotFocus);
            base.ClientSize = new Size(420, 640);
            base.Controls.Add(this.cefWebBrowser1);
            base.Name = "PrevFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "预览";
            base.ResumeLayout(false);
        }
    }
}
