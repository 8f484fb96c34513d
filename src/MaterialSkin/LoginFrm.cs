/*
 * Shows an embedded browser at a login page. Once the main frame's loaded source contains a
 * specific marker text, it stores that source in a static field, marks success and closes with
 * DialogResult.OK; closing any other way gives Cancel. On load, a background thread calls a WSDL
 * client to overwrite the static version, download, gather, start and template fields, and keeps
 * the existing values if a call throws.
 */
#pragma warning disable 1591

namespace MaterialSkin
{
    using MaterialSkin.Service;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows.Forms;
    using Xilium.CefGlue;
    using Xilium.CefGlue.WindowsForms;

    public class LoginFrm : Form
    {
        /// <summary>
        /// Filled with the main frame's HTML only when the marker text is found, so other code can
        /// read it after an OK result.
        /// </summary>
        public static string htmlsource = string.Empty;
        public static string online_soft_version = "V1.3.7.5";
        public static string update_url = "https://files.example/download";
        public static string gatherapi = "为您提供良心谷歌机打码客户端,简单又实用。";
        public static string starturl = "20180325";
        public static string tplurl = string.Empty;
        private bool login_flag = false;
        private IContainer components = null;
        private CefWebBrowser cefWebBrowser1;
        private Panel panel1;

        public LoginFrm() => this.InitializeComponent();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cefWebBrowser1_LoadEnd(object sender, LoadEndEventArgs e)
        {
            // Only the top-level frame is checked, so pages loaded in subframes never trigger the
            // login check.
            if (e.Frame.IsMain)
            {
                // GetSource hands the text to this visitor callback, and BeginInvoke queues the
                // form work onto the UI thread that owns the form.
                CwbStringVisitor visitor = new CwbStringVisitor(delegate (string text) {
                    this.BeginInvoke(new Action(delegate {
                        if (text.Contains("我的个人中心"))
                        {
                            htmlsource = text;
                            // Set before Close so the FormClosed handler sees success and does not
                            // overwrite the result with Cancel.
                            this.login_flag = true;
                            this.Close();
                            base.DialogResult = DialogResult.OK;
                        }
                    }));
                });
                e.Frame.GetSource(visitor);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(LoginFrm));
            this.cefWebBrowser1 = new CefWebBrowser();
            this.panel1 = new Panel();
            base.SuspendLayout();
            this.cefWebBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cefWebBrowser1.BrowserSettings = null;
            this.cefWebBrowser1.Location = new Point(2, 36);
            this.cefWebBrowser1.Name = "cefWebBrowser1";
            this.cefWebBrowser1.Size = new Size(473, 333);
            this.cefWebBrowser1.StartUrl = "http://www.login-portal.example/login.aspx";
            this.cefWebBrowser1.TabIndex = 2;
            this.cefWebBrowser1.Text = "cefWebBrowser1";
            this.cefWebBrowser1.LoadEnd += new EventHandler<LoadEndEventArgs>(this.cefWebBrowser1_LoadEnd);
            this.panel1.BackColor = Color.FromArgb(0xff, 0xe0, 0xc0);
            this.panel1.ForeColor = SystemColors.Control;
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(473, 45);
            this.panel1.TabIndex = 3;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(477, 371);
            base.Controls.Add(this.cefWebBrowser1);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "LoginFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            base.FormClosed += new FormClosedEventHandler(this.LoginFrm_FormClosed);
            base.Load += new EventHandler(this.LoginFrm_Load);
            base.Click += new EventHandler(this.LoginFrm_Click);
            base.ResumeLayout(false);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => 
            Process.Start("http://www.support-site.example");

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginFrm_Click(object sender, EventArgs e)
        {
            this.cefWebBrowser1.Browser.GetMainFrame().LoadUrl("http://127.0.0.1:80/10untua");
        }

        private void LoginFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including the one after a successful login, so the flag decides
            // which result remains.
            if (!this.login_flag)
            {
                base.DialogResult = DialogResult.Cancel;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginFrm_Load(object sender, EventArgs e)
        {
            // The service calls run on a separate thread so that waiting on the endpoint does not
            // block the form.
            new Thread(new ThreadStart(this.Thread_Api)).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Thread_Api()
        {
            try
            {
                WSDLPortTypeClient client = new WSDLPortTypeClient();
                // Each value is assigned as soon as its call returns, so a failure partway leaves
                // earlier fields updated and later ones unchanged.
                online_soft_version = client.Version().Trim();
                update_url = client.Downlaod().Trim();
                gatherapi = client.Gather().Trim();
                starturl = client.Start().Trim();
                // Unlike the other results, this one is stored without trimming.
                tplurl = client.Tpl();
                client.Close();
            }
            catch
            {
            }
        }
    }
}
