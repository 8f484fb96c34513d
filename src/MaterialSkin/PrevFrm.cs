using System.Drawing;
using System.Windows.Forms;
using Xilium.CefGlue.WindowsForms;

namespace MaterialSkin
{
    /// <summary>
    /// Shows the article at WeChat.url, which WeChat's grid sets just before it opens this form.
    /// </summary>
    public class PrevFrm : Form
    {
        private CefWebBrowser cefWebBrowser1;

        public PrevFrm() => this.InitializeComponent();

        private void InitializeComponent()
        {
            this.cefWebBrowser1 = new CefWebBrowser();
            base.SuspendLayout();
            this.cefWebBrowser1.Dock = DockStyle.Fill;
            this.cefWebBrowser1.Name = "cefWebBrowser1";
            this.cefWebBrowser1.StartUrl = WeChat.url;
            base.ClientSize = new Size(420, 640);
            base.Controls.Add(this.cefWebBrowser1);
            base.Name = "PrevFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "预览";
            base.ResumeLayout(false);
        }
    }
}
