/*
 * Builds a fixed dialog: a label, a read-only box with the address and two buttons whose
 * DialogResult ends ShowDialog. Enter chooses update and Escape chooses cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin
{
    /// <summary>
    /// Tells of the new version WeChat.online_soft_version at WeChat.update_url. OK closes the
    /// program for the update (WeChat_Load closes the main form on OK), Cancel goes on.
    /// </summary>
    public class UpdateFrm : Form
    {
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;

        public UpdateFrm() => this.InitializeComponent();

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            base.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(360, 20);
            this.label1.Text = "发现新版本 " + WeChat.online_soft_version + "，下载地址：";
            this.textBox1.Location = new Point(12, 36);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(360, 20);
            this.textBox1.Text = WeChat.update_url;
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(216, 68);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 25);
            this.button1.Text = "更新";
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(297, 68);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 25);
            this.button2.Text = "取消";
            base.AcceptButton = this.button1;
            base.CancelButton = this.button2;
            base.ClientSize = new Size(384, 105);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.button2);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "UpdateFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "更新";
            base.ResumeLayout(false);
        }
    }
}
