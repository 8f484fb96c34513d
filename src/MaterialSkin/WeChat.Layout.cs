/*
 * Builds the main form: four tabs under a header selector, a side column of buttons, and colour
 * buttons on the title bar, each wired to a WeChat handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin.Controls;
using Xilium.CefGlue.WindowsForms;

namespace MaterialSkin
{
    public partial class WeChat : MaterialForm
    {
        // .NET Framework raises Shown from the message loop, and not when Load closed the form; Mono
        // raises it inside Application.Run, where an exception of WeChat_Shown would end the program.
        protected override void OnShown(EventArgs e)
        {
            if (IsHandleCreated)
            {
                // Queued to run after the current message; if no handle exists, Shown is not
                // raised at all.
                BeginInvoke(new Action(() => base.OnShown(e)));
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.materialTabSelector1 = new MaterialTabSelector();
            this.materialTabControl1 = new MaterialTabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.dataGridView1 = new DataGridView();
            this.编号 = new DataGridViewTextBoxColumn();
            this.文章标题 = new DataGridViewTextBoxColumn();
            this.文章链接 = new DataGridViewLinkColumn();
            this.Column4 = new DataGridViewButtonColumn();
            this.Column1 = new DataGridViewButtonColumn();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.panel5 = new Panel();
            this.panel6 = new Panel();
            this.panel7 = new Panel();
            this.panel8 = new Panel();
            this.panel9 = new Panel();
            this.panel10 = new Panel();
            this.panel11 = new Panel();
            this.panel12 = new Panel();
            this.panel13 = new Panel();
            this.panel14 = new Panel();
            this.panel15 = new Panel();
            this.panel16 = new Panel();
            this.panel17 = new Panel();
            this.panel18 = new Panel();
            this.panel19 = new Panel();
            this.panel21 = new Panel();
            this.picpanel = new Panel();
            this.materialSingleLineTextField1 = new MaterialSingleLineTextField();
            this.materialSingleLineTextField2 = new MaterialSingleLineTextField();
            this.materialSingleLineTextField3 = new MaterialSingleLineTextField();
            this.materialSingleLineTextField4 = new MaterialSingleLineTextField();
            this.materialButton1 = new MaterialRaisedButton();
            this.materialRaisedButton1 = new MaterialRaisedButton();
            this.materialRaisedButton2 = new MaterialRaisedButton();
            this.materialRaisedButton3 = new MaterialRaisedButton();
            this.materialRaisedButton4 = new MaterialRaisedButton();
            this.materialRaisedButton5 = new MaterialRaisedButton();
            this.materialRaisedButton6 = new MaterialRaisedButton();
            this.materialRaisedButton7 = new MaterialRaisedButton();
            this.materialRaisedButton8 = new MaterialRaisedButton();
            this.materialRaisedButton9 = new MaterialRaisedButton();
            this.materialRaisedButton10 = new MaterialRaisedButton();
            this.materialRaisedButton11 = new MaterialRaisedButton();
            this.materialRaisedButton12 = new MaterialRaisedButton();
            this.materialRaisedButton13 = new MaterialRaisedButton();
            this.materialRaisedButton14 = new MaterialRaisedButton();
            this.materialRaisedButton15 = new MaterialRaisedButton();
            this.materialRaisedButton16 = new MaterialRaisedButton();
            this.materialRaisedButton17 = new MaterialRaisedButton();
            this.materialRaisedButton18 = new MaterialRaisedButton();
            this.materialRaisedButton20 = new MaterialRaisedButton();
            this.materialRaisedButton21 = new MaterialRaisedButton();
            this.materialRaisedButton22 = new MaterialRaisedButton();
            this.materialRaisedButton23 = new MaterialRaisedButton();
            this.materialRaisedButton24 = new MaterialRaisedButton();
            this.materialRaisedButton25 = new MaterialRaisedButton();
            this.materialRaisedButton26 = new MaterialRaisedButton();
            this.materialRaisedButton27 = new MaterialRaisedButton();
            this.materialRaisedButton28 = new MaterialRaisedButton();
            this.materialRaisedButton29 = new MaterialRaisedButton();
            this.materialRaisedButton30 = new MaterialRaisedButton();
            this.materialRaisedButton31 = new MaterialRaisedButton();
            this.materialRaisedButton32 = new MaterialRaisedButton();
            this.materialFlatButton1 = new MaterialFlatButton();
            this.materialLabel2 = new MaterialLabel();
            this.label1 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.button5 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.button8 = new Button();
            this.button9 = new Button();
            this.colorBtn1 = new Button();
            this.colorBtn2 = new Button();
            this.colorBtn3 = new Button();
            this.colorBtn4 = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.cefWebBrowser1 = new CefWebBrowser();
            this.cefWebBrowser2 = new CefWebBrowser();
            this.cefWebBrowser3 = new CefWebBrowser();
            this.cefWebBrowser4 = new CefWebBrowser();
            this.cefWebBrowser6 = new CefWebBrowser();
            this.webBrowser1 = new WebBrowser();
            this.listBox1 = new ListBox();
            this.listBox2 = new ListBox();
            this.listBox3 = new ListBox();
            this.listBox4 = new ListBox();
            this.listView1 = new ListView();
            this.richTextBox1 = new RichTextBox();
            this.numericUpDown1 = new NumericUpDown();
            this.numericUpDown2 = new NumericUpDown();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            base.SuspendLayout();

            // Tabs: the editor, gathering, templates and WeChat's sign-in page; the selector shows them.
            this.materialTabSelector1.BaseTabControl = this.materialTabControl1;
            this.materialTabSelector1.Dock = DockStyle.Top;
            this.materialTabSelector1.Name = "materialTabSelector1";
            this.materialTabSelector1.Size = new Size(1096, 36);
            this.materialTabControl1.Controls.Add(this.tabPage1);
            this.materialTabControl1.Controls.Add(this.tabPage2);
            this.materialTabControl1.Controls.Add(this.tabPage4);
            this.materialTabControl1.Controls.Add(this.tabPage3);
            this.materialTabControl1.Dock = DockStyle.Fill;
            this.materialTabControl1.Name = "materialTabControl1";
            this.materialTabControl1.SelectedIndexChanged += new EventHandler(this.materialTabControl1_SelectedIndexChanged);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "编辑器";
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "文章采集";
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new Size(946, 618);
            this.tabPage4.Text = "模板";
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "微信登录";

            // tabPage1: the editor and, beside it, the stacked panels that the side buttons bring up.
            this.cefWebBrowser1.Dock = DockStyle.Fill;
            this.cefWebBrowser1.Name = "cefWebBrowser1";
            this.cefWebBrowser1.StartUrl = "about:blank";
            this.cefWebBrowser1.LoadEnd += new EventHandler<LoadEndEventArgs>(this.cefWebBrowser1_LoadEnd);
            this.panel9.Dock = DockStyle.Right;
            this.panel9.Name = "panel9";
            this.panel9.Size = new Size(330, 600);
            this.panel9.Controls.Add(this.panel12);
            this.panel9.Controls.Add(this.panel13);
            this.panel9.Controls.Add(this.panel16);
            this.panel9.Controls.Add(this.panel11);
            this.panel9.Controls.Add(this.panel10);
            this.tabPage1.Controls.Add(this.cefWebBrowser1);
            this.tabPage1.Controls.Add(this.panel9);
            foreach (Panel p in new Panel[] { this.panel10, this.panel11, this.panel12, this.panel13, this.panel16 })
            {
                p.Dock = DockStyle.Fill;
            }
            // panel12: the message of the editor page and the cover choice.
            this.panel12.Name = "panel12";
            this.materialLabel2.Dock = DockStyle.Top;
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new Size(330, 40);
            this.radioButton1.Location = new Point(8, 48);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(150, 24);
            this.radioButton1.Text = "多张封面";
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new Point(160, 48);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(150, 24);
            this.radioButton2.Text = "单一封面";
            this.listBox1.Location = new Point(8, 80);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(314, 200);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Visible = false;
            this.panel12.Controls.Add(this.materialLabel2);
            this.panel12.Controls.Add(this.radioButton1);
            this.panel12.Controls.Add(this.radioButton2);
            this.panel12.Controls.Add(this.listBox1);
            this.panel12.Controls.Add(this.richTextBox1);
            // panel13: the saved articles.
            this.panel13.Name = "panel13";
            this.listBox2.Dock = DockStyle.Fill;
            this.listBox2.Name = "listBox2";
            this.listBox2.MouseClick += new MouseEventHandler(this.listBox2_MouseClick);
            this.materialRaisedButton30.Dock = DockStyle.Bottom;
            this.materialRaisedButton30.Name = "materialRaisedButton30";
            this.materialRaisedButton30.Text = "删除";
            this.materialRaisedButton30.Click += new EventHandler(this.materialRaisedButton30_Click);
            this.materialRaisedButton28.Dock = DockStyle.Bottom;
            this.materialRaisedButton28.Name = "materialRaisedButton28";
            this.materialRaisedButton28.Text = "返回";
            this.materialRaisedButton28.Click += new EventHandler(this.materialRaisedButton28_Click);
            this.panel13.Controls.Add(this.listBox2);
            this.panel13.Controls.Add(this.materialRaisedButton30);
            this.panel13.Controls.Add(this.materialRaisedButton28);
            // panel16: saving the editor's article under a title, with the saved titles.
            this.panel16.Name = "panel16";
            this.panel18.Dock = DockStyle.Top;
            this.panel18.Name = "panel18";
            this.panel18.Size = new Size(330, 80);
            this.materialSingleLineTextField3.Location = new Point(8, 8);
            this.materialSingleLineTextField3.Name = "materialSingleLineTextField3";
            this.materialSingleLineTextField3.Size = new Size(314, 28);
            this.materialRaisedButton23.Location = new Point(8, 44);
            this.materialRaisedButton23.Name = "materialRaisedButton23";
            this.materialRaisedButton23.Size = new Size(150, 30);
            this.materialRaisedButton23.Text = "保存";
            this.materialRaisedButton23.Click += new EventHandler(this.materialRaisedButton23_Click_1);
            this.materialRaisedButton26.Location = new Point(172, 44);
            this.materialRaisedButton26.Name = "materialRaisedButton26";
            this.materialRaisedButton26.Size = new Size(150, 30);
            this.materialRaisedButton26.Text = "返回";
            this.materialRaisedButton26.Click += new EventHandler(this.materialRaisedButton26_Click_1);
            this.panel18.Controls.Add(this.materialSingleLineTextField3);
            this.panel18.Controls.Add(this.materialRaisedButton23);
            this.panel18.Controls.Add(this.materialRaisedButton26);
            this.listBox3.Dock = DockStyle.Fill;
            this.listBox3.Name = "listBox3";
            this.listBox3.Click += new EventHandler(this.listBox3_Click);
            this.panel16.Controls.Add(this.listBox3);
            this.panel16.Controls.Add(this.panel18);
            // panel11: the long picture of the article.
            this.panel11.Name = "panel11";
            this.panel8.Dock = DockStyle.Top;
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(330, 40);
            this.materialRaisedButton22.Location = new Point(4, 5);
            this.materialRaisedButton22.Name = "materialRaisedButton22";
            this.materialRaisedButton22.Size = new Size(100, 30);
            this.materialRaisedButton22.Text = "保存图片";
            this.materialRaisedButton22.Click += new EventHandler(this.materialRaisedButton22_Click);
            this.materialRaisedButton20.Location = new Point(114, 5);
            this.materialRaisedButton20.Name = "materialRaisedButton20";
            this.materialRaisedButton20.Size = new Size(100, 30);
            this.materialRaisedButton20.Text = "网页链接";
            this.materialRaisedButton20.Click += new EventHandler(this.materialRaisedButton20_Click_1);
            this.materialRaisedButton21.Location = new Point(224, 5);
            this.materialRaisedButton21.Name = "materialRaisedButton21";
            this.materialRaisedButton21.Size = new Size(100, 30);
            this.materialRaisedButton21.Text = "返回";
            this.materialRaisedButton21.Click += new EventHandler(this.materialRaisedButton21_Click_1);
            this.panel8.Controls.Add(this.materialRaisedButton22);
            this.panel8.Controls.Add(this.materialRaisedButton20);
            this.panel8.Controls.Add(this.materialRaisedButton21);
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.NewWindow += new CancelEventHandler(this.webBrowser1_NewWindow);
            this.panel11.Controls.Add(this.webBrowser1);
            this.panel11.Controls.Add(this.panel8);
            // panel10: the pictures, with the bar of the picture site (panel14) or of WeChat (panel19).
            this.panel10.Name = "panel10";
            this.panel14.Dock = DockStyle.Top;
            this.panel14.Name = "panel14";
            this.panel14.Size = new Size(330, 72);
            this.materialSingleLineTextField2.Location = new Point(8, 4);
            this.materialSingleLineTextField2.Name = "materialSingleLineTextField2";
            this.materialSingleLineTextField2.Size = new Size(206, 28);
            this.materialRaisedButton29.Location = new Point(222, 4);
            this.materialRaisedButton29.Name = "materialRaisedButton29";
            this.materialRaisedButton29.Size = new Size(100, 30);
            this.materialRaisedButton29.Text = "搜索";
            this.materialRaisedButton29.Click += new EventHandler(this.materialRaisedButton29_Click_1);
            this.label3.Location = new Point(8, 44);
            this.label3.Name = "label3";
            this.label3.Size = new Size(40, 20);
            this.label3.Text = "页";
            this.numericUpDown1.Location = new Point(52, 42);
            this.numericUpDown1.Minimum = 1;
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(60, 24);
            this.numericUpDown1.ValueChanged += new EventHandler(this.numericUpDown1_ValueChanged);
            this.materialRaisedButton27.Location = new Point(222, 38);
            this.materialRaisedButton27.Name = "materialRaisedButton27";
            this.materialRaisedButton27.Size = new Size(100, 30);
            this.materialRaisedButton27.Text = "关闭";
            this.materialRaisedButton27.Click += new EventHandler(this.materialRaisedButton27_Click);
            this.panel14.Controls.Add(this.materialSingleLineTextField2);
            this.panel14.Controls.Add(this.materialRaisedButton29);
            this.panel14.Controls.Add(this.label3);
            this.panel14.Controls.Add(this.numericUpDown1);
            this.panel14.Controls.Add(this.materialRaisedButton27);
            this.panel19.Dock = DockStyle.Top;
            this.panel19.Name = "panel19";
            this.panel19.Size = new Size(330, 40);
            this.panel19.Visible = false;
            this.label6.Location = new Point(8, 10);
            this.label6.Name = "label6";
            this.label6.Size = new Size(40, 20);
            this.label6.Text = "页";
            this.numericUpDown2.Location = new Point(52, 8);
            this.numericUpDown2.Maximum = 5;
            this.numericUpDown2.Minimum = 1;
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new Size(60, 24);
            this.numericUpDown2.ValueChanged += new EventHandler(this.numericUpDown2_ValueChanged);
            this.materialRaisedButton32.Location = new Point(116, 5);
            this.materialRaisedButton32.Name = "materialRaisedButton32";
            this.materialRaisedButton32.Size = new Size(100, 30);
            this.materialRaisedButton32.Text = "获取";
            this.materialRaisedButton32.Click += new EventHandler(this.materialRaisedButton32_Click);
            this.materialRaisedButton31.Location = new Point(222, 5);
            this.materialRaisedButton31.Name = "materialRaisedButton31";
            this.materialRaisedButton31.Size = new Size(100, 30);
            this.materialRaisedButton31.Text = "关闭";
            this.materialRaisedButton31.Click += new EventHandler(this.materialRaisedButton31_Click);
            this.panel19.Controls.Add(this.label6);
            this.panel19.Controls.Add(this.numericUpDown2);
            this.panel19.Controls.Add(this.materialRaisedButton32);
            this.panel19.Controls.Add(this.materialRaisedButton31);
            this.picpanel.AutoScroll = true;
            this.picpanel.Dock = DockStyle.Fill;
            this.picpanel.Name = "picpanel";
            this.panel10.Controls.Add(this.picpanel);
            this.panel10.Controls.Add(this.panel19);
            this.panel10.Controls.Add(this.panel14);

            // tabPage2: gathering by address, by category and by search; the search browser lies
            // behind the grid and comes to the front for a check code.
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(946, 40);
            this.materialSingleLineTextField1.Location = new Point(8, 6);
            this.materialSingleLineTextField1.Name = "materialSingleLineTextField1";
            this.materialSingleLineTextField1.Size = new Size(600, 28);
            this.materialButton1.Location = new Point(616, 5);
            this.materialButton1.Name = "materialButton1";
            this.materialButton1.Size = new Size(100, 30);
            this.materialButton1.Text = "采集";
            this.materialButton1.Click += new EventHandler(this.materialButton1_Click);
            this.panel1.Controls.Add(this.materialSingleLineTextField1);
            this.panel1.Controls.Add(this.materialButton1);
            this.panel17.Dock = DockStyle.Top;
            this.panel17.Name = "panel17";
            this.panel17.Size = new Size(946, 40);
            this.label4.Location = new Point(8, 10);
            this.label4.Name = "label4";
            this.label4.Size = new Size(60, 20);
            this.label4.Text = "搜索";
            this.materialSingleLineTextField4.Location = new Point(72, 6);
            this.materialSingleLineTextField4.Name = "materialSingleLineTextField4";
            this.materialSingleLineTextField4.Size = new Size(400, 28);
            this.materialRaisedButton25.Location = new Point(480, 5);
            this.materialRaisedButton25.Name = "materialRaisedButton25";
            this.materialRaisedButton25.Size = new Size(100, 30);
            this.materialRaisedButton25.Text = "搜文章";
            this.materialRaisedButton25.Click += new EventHandler(this.materialRaisedButton25_Click);
            this.materialRaisedButton24.Location = new Point(588, 5);
            this.materialRaisedButton24.Name = "materialRaisedButton24";
            this.materialRaisedButton24.Size = new Size(100, 30);
            this.materialRaisedButton24.Text = "公众号";
            this.materialRaisedButton24.Click += new EventHandler(this.materialRaisedButton24_Click);
            this.panel17.Controls.Add(this.label4);
            this.panel17.Controls.Add(this.materialSingleLineTextField4);
            this.panel17.Controls.Add(this.materialRaisedButton25);
            this.panel17.Controls.Add(this.materialRaisedButton24);
            // The categories: materialRaisedButton1..6 in panel2, 7..18 in panel3 under it.
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(220, 500);
            this.label1.Dock = DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new Size(220, 24);
            this.label1.Text = "分类";
            this.panel3.Location = new Point(0, 136);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(220, 220);
            MaterialRaisedButton[] categories = new MaterialRaisedButton[] { this.materialRaisedButton1, this.materialRaisedButton2, this.materialRaisedButton3, this.materialRaisedButton4, this.materialRaisedButton5, this.materialRaisedButton6, this.materialRaisedButton7, this.materialRaisedButton8, this.materialRaisedButton9, this.materialRaisedButton10, this.materialRaisedButton11, this.materialRaisedButton12, this.materialRaisedButton13, this.materialRaisedButton14, this.materialRaisedButton15, this.materialRaisedButton16, this.materialRaisedButton17, this.materialRaisedButton18 };
            for (int i = 0; i < categories.Length; i++)
            {
                int row = (i < 6 ? i : i - 6) / 2;
                categories[i].Location = new Point(6 + i % 2 * 106, (i < 6 ? 28 : 0) + row * 36);
                categories[i].Name = "materialRaisedButton" + (i + 1);
                categories[i].Size = new Size(100, 30);
                categories[i].Text = (i + 1).ToString();
                categories[i].Click += new EventHandler(this.materialRaisedButton_Click);
                (i < 6 ? this.panel2 : this.panel3).Controls.Add(categories[i]);
            }
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.label1);
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.编号, this.文章标题, this.文章链接, this.Column4, this.Column1 });
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.编号.HeaderText = "编号";
            this.编号.Name = "编号";
            this.编号.Width = 60;
            this.文章标题.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.文章标题.HeaderText = "文章标题";
            this.文章标题.Name = "文章标题";
            this.文章链接.HeaderText = "文章链接";
            this.文章链接.Name = "文章链接";
            this.文章链接.Width = 200;
            this.Column4.HeaderText = "采集";
            this.Column4.Name = "Column4";
            this.Column4.Width = 60;
            this.Column1.HeaderText = "复制";
            this.Column1.Name = "Column1";
            this.Column1.Width = 60;
            this.panel15.Dock = DockStyle.Fill;
            this.panel15.Name = "panel15";
            this.cefWebBrowser6.Dock = DockStyle.Fill;
            this.cefWebBrowser6.Name = "cefWebBrowser6";
            this.cefWebBrowser6.LoadEnd += new EventHandler<LoadEndEventArgs>(this.cefWebBrowser6_LoadEnd);
            this.panel15.Controls.Add(this.cefWebBrowser6);
            this.tabPage2.Controls.Add(this.dataGridView1);
            this.tabPage2.Controls.Add(this.panel15);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.panel17);
            this.tabPage2.Controls.Add(this.panel1);

            // tabPage4: the template list and its page; button8 spreads the page over the tab, button7
            // puts it back.
            this.panel6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel6.Location = new Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(300, 618);
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.Name = "listView1";
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            this.materialFlatButton1.Dock = DockStyle.Bottom;
            this.materialFlatButton1.Name = "materialFlatButton1";
            this.materialFlatButton1.Size = new Size(300, 36);
            this.materialFlatButton1.Text = "用到编辑器";
            this.materialFlatButton1.Click += new EventHandler(this.materialFlatButton_Click);
            this.panel6.Controls.Add(this.listView1);
            this.panel6.Controls.Add(this.materialFlatButton1);
            this.panel7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel7.Location = new Point(300, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(646, 618);
            this.cefWebBrowser3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cefWebBrowser3.Location = new Point(0, 0);
            this.cefWebBrowser3.Name = "cefWebBrowser3";
            this.cefWebBrowser3.Size = new Size(646, 618);
            this.panel7.Controls.Add(this.cefWebBrowser3);
            this.tabPage4.Controls.Add(this.panel7);
            this.tabPage4.Controls.Add(this.panel6);

            // tabPage3: WeChat's sign-in page.
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Name = "panel4";
            this.cefWebBrowser2.Dock = DockStyle.Fill;
            this.cefWebBrowser2.Name = "cefWebBrowser2";
            this.cefWebBrowser2.StartUrl = "https://mp.weixin.qq.com/";
            this.cefWebBrowser2.LoadEnd += new EventHandler<LoadEndEventArgs>(this.cefWebBrowser2_LoadEnd);
            this.panel4.Controls.Add(this.cefWebBrowser2);
            this.tabPage3.Controls.Add(this.panel4);

            // panel5: the side buttons over the hot-article browser (panel21).
            this.panel5.Dock = DockStyle.Right;
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(150, 616);
            this.label5.BackColor = this.color[3];
            this.label5.Dock = DockStyle.Top;
            this.label5.ForeColor = Color.White;
            this.label5.Name = "label5";
            this.label5.Size = new Size(150, 30);
            this.label5.Text = "工具";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            this.panel21.Dock = DockStyle.Fill;
            this.panel21.Name = "panel21";
            this.listBox4.Dock = DockStyle.Top;
            this.listBox4.Name = "listBox4";
            this.listBox4.Size = new Size(150, 60);
            this.cefWebBrowser4.Dock = DockStyle.Fill;
            this.cefWebBrowser4.Name = "cefWebBrowser4";
            this.cefWebBrowser4.StartUrl = "about:blank";
            this.cefWebBrowser4.AddressChanged += new EventHandler<AddressChangedEventArgs>(this.cefWebBrowser4_AddressChanged);
            this.cefWebBrowser4.LoadEnd += new EventHandler<LoadEndEventArgs>(this.cefWebBrowser4_LoadEnd);
            this.panel21.Controls.Add(this.cefWebBrowser4);
            this.panel21.Controls.Add(this.listBox4);
            this.panel5.Controls.Add(this.panel21);
            Button[] side = new Button[] { this.button9, this.button8, this.button7, this.button6, this.button5, this.button4, this.button3, this.button2, this.button1 };
            string[] sideText = new string[] { "微信公众平台", "热点文章", "还原", "编辑器", "图片素材", "标题列表", "文章列表", "长图", "公众号图片" };
            for (int i = 0; i < side.Length; i++)
            {
                side[i].BackColor = this.color[3];
                side[i].Dock = DockStyle.Top;
                side[i].FlatStyle = FlatStyle.Flat;
                side[i].ForeColor = Color.White;
                side[i].Name = "button" + (side.Length - i);
                side[i].Size = new Size(150, 32);
                side[i].Text = sideText[i];
                this.panel5.Controls.Add(side[i]);
            }
            this.panel5.Controls.Add(this.label5);
            this.button1.Click += new EventHandler(this.button1_Click_1);
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button2.MouseEnter += new EventHandler(this.button2_MouseEnter);
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button4.Click += new EventHandler(this.button4_Click);
            this.button5.Click += new EventHandler(this.button5_Click);
            this.button6.Click += new EventHandler(this.button6_Click);
            this.button7.Click += new EventHandler(this.button7_Click);
            this.button8.Click += new EventHandler(this.button8_Click);
            this.button9.Click += new EventHandler(this.button9_Click);

            // The colour buttons at the right of the title bar; WeChat_SizeChanged keeps them there.
            Button[] colorBtns = new Button[] { this.colorBtn1, this.colorBtn2, this.colorBtn3, this.colorBtn4 };
            string[] colorTips = new string[] { "蓝灰", "靛蓝", "绿", "红" };
            for (int i = 0; i < colorBtns.Length; i++)
            {
                colorBtns[i].BackColor = this.color[i];
                colorBtns[i].FlatStyle = FlatStyle.Flat;
                colorBtns[i].Location = new Point(1010 + i * 20, 36);
                colorBtns[i].Name = "colorBtn" + (i + 1);
                colorBtns[i].Size = new Size(16, 16);
                colorBtns[i].Click += new EventHandler(this.colorBtn_Click);
                this.toolTip1.SetToolTip(colorBtns[i], colorTips[i]);
            }

            base.ClientSize = new Size(1100, 720);
            base.Controls.Add(this.materialTabControl1);
            base.Controls.Add(this.panel5);
            base.Controls.Add(this.materialTabSelector1);
            base.Controls.AddRange(colorBtns);
            base.Name = "WeChat";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "mm_setup";
            base.Load += new EventHandler(this.WeChat_Load);
            base.Shown += new EventHandler(this.WeChat_Shown);
            base.SizeChanged += new EventHandler(this.WeChat_SizeChanged);
            base.ResumeLayout(false);
        }
    }
}
