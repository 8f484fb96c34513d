/*
 * Fetches web pages for picture and article material, cuts them down with fixed string surgery,
 * and shows the result in the first CEF browser through document.write. It also renders
 * webBrowser1 to an image file, runs a Sogou article search in another CEF browser, and builds
 * single-column lists of PictureBox controls that load image URLs asynchronously from the cdn_url
 * and pixabay_url arrays. Incoming WM_COPYDATA messages are routed by two flags: b_saveflag stores
 * the payload in SQLite, and b_longflag merges it into a template file. button2_Click sets
 * b_longflag before it asks the page script for content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MaterialSkin.Controls;
using MaterialSkin.SQLite;
using System.IO;
using System.Diagnostics;
using MaterialSkin.View;
using System.Threading;
using Xilium.CefGlue;
using System.Text.RegularExpressions;
using MaterialSkin.Properties;
using MaterialSkin;

namespace MaterialSkin
{
    public partial class WeChat : MaterialForm
    {
        #region 素材搜索
        private void materialFlatButton_Click(object sender, EventArgs e)
        {
            string strhtml = string.Empty;
            try
            {
                if (cefweb3.Contains("thumb/URL"))
                {
                    // Only materialFlatButton1 fetches HTML here; for any other sender strhtml
                    // stays empty, IndexOf returns -1 and the Substring below throws into the
                    // catch.
                    if (sender == this.materialFlatButton1)
                    {
                        strhtml = GetHtml.WxHtml(cefweb3);
                    }
                    int s = strhtml.IndexOf("pic_content middle_tabs50");
                    int t = strhtml.IndexOf("seoIntro");
                    // The fragment starts 12 characters after the first marker and ends 111
                    // characters before "seoIntro": with s=1000 and t=5000 it starts at 1012 with
                    // length 3877 and ends at 4889. If t - s is less than 123 the length is
                    // negative and Substring throws.
                    strhtml = strhtml.Substring(s + 12, t - s - 123);
                    // Protocol-relative values that open with a quote and "//" become absolute
                    // http URLs prefixed with gatherapi; the next replacements undo that prefix
                    // where it landed in front of ".gather.example/".
                    strhtml = strhtml.Replace(@"""" + "//", @"""http://" + gatherapi);
                    strhtml = strhtml.Replace(@"""<", "").Trim();
                    strhtml = strhtml.Replace(gatherapi + ".gather.example/", ".gather.example/").Trim();
                    strhtml = strhtml.Replace(@"только-ваш@файл.com", @"user@mail.example");
                    strhtml = strhtml.Replace(@"support@gather.example", @"user@mail.example");
                    strhtml = strhtml.Replace("mmbiz_jpg", @"user@mail.example");
                    strhtml = strhtml.Replace(@"www.edu", @"user@mail.example");
                    strhtml = strhtml.Replace(">?<", "><");
                    strhtml = strhtml.Replace(">?", ">");
                    // Removing "amp;" turns every "&amp;" entity into a bare "&".
                    strhtml = strhtml.Replace(@"amp;", "");
                    // U+FEFF is the zero-width no-break space (byte order mark), which would
                    // otherwise end up inside the written document.
                    strhtml = strhtml.Replace("\uFEFF", "");
                    strhtml = strhtml.Replace("<![if lt IE 9]>", "");
                    strhtml = strhtml.Replace("<![endif]-->", " ");
                    strhtml = strhtml.Replace("<!--<![endif]-->", " ");
                    // A digit followed by ".?" becomes a single space, except for 2, which keeps
                    // "2. ".
                    strhtml = strhtml.Replace("1.?", " ");
                    strhtml = strhtml.Replace("2.?", "2. ");
                    strhtml = strhtml.Replace("3.?", " ");
                    strhtml = strhtml.Replace("4.?", " ");
                    strhtml = strhtml.Replace("5.?", " ");
                    strhtml = strhtml.Replace("6.?", " ");
                    strhtml = strhtml.Replace("7.?", " ");
                    strhtml = strhtml.Replace("8.?", " ");
                    strhtml = strhtml.Replace("9.?", " ");
                    strhtml = strhtml.Replace(@"●  з. epub", " ");
                    strhtml = strhtml.Replace("0.?", " ");
                    // The pattern matches runs of two or more whitespace characters and deletes
                    // them completely, while single spaces survive: "a  b" becomes "ab", but "a b"
                    // is kept.
                    strhtml = System.Text.RegularExpressions.Regex.Replace(strhtml, @"\s[\s]+", "");
                    strhtml = strhtml.Trim();
                    // The cleaned HTML is embedded in a single-quoted JavaScript string literal
                    // through JsString and written with document.write into the main frame. The
                    // frame's current URL is passed as the script URL and 0 as the start line.
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript("var str='" + JsString(strhtml) + "';document.write(str);", cefWebBrowser1.Browser.GetMainFrame().Url, 0);
                    // Brings the first tab, where the rendered result is shown, to the front.
                    materialTabControl1.SelectedTab = materialTabControl1.TabPages[0];
                }
                else if (cefweb3.Contains("http://"))
                {
                    strhtml = strhtml.Replace(@"amp;", "").Replace("\uFEFF", "");
                    strhtml = GetHtml.WxHtml1(cefweb3);
                    // Puts a space after an opening quote that precedes "http", so '"http' becomes
                    // '" http'.
                    strhtml = strhtml.Replace(@"""http", @""" http");
                    strhtml = strhtml.Replace(@"""<", "").Trim();
                    strhtml = strhtml.Replace(@"amp;", "").Replace("\uFEFF", "");
                    strhtml = System.Text.RegularExpressions.Regex.Replace(strhtml, @"\s[\s]+", "");
                    strhtml = strhtml.Trim();
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript("var str='" + JsString(strhtml) + "';document.write(str);", cefWebBrowser1.Browser.GetMainFrame().Url, 0);
                    materialTabControl1.SelectedTab = materialTabControl1.TabPages[0];
                }
                else if (cefweb3.Contains("shaobiu"))
                {
                    strhtml = GetHtml.WxHtml1(cefweb3);
                    int s = strhtml.IndexOf("pic_content middle_tabs50");
                    int t = strhtml.IndexOf("seoIntro");
                    // Same markers as the first branch but a shorter cut: the end lands 6
                    // characters before "seoIntro", so with s=1000 and t=5000 it starts at 1012,
                    // has length 3982 and ends at 4994.
                    strhtml = strhtml.Substring(s + 12, t - s - 18);
                    // The fragment is shown in richTextBox1 and read back from the control, so
                    // whatever text normalisation the control applies carries into the
                    // replacements below.
                    richTextBox1.Text = strhtml;
                    strhtml = richTextBox1.Text;
                    strhtml = strhtml.Replace(@"""http", @""" http");
                    strhtml = strhtml.Replace(@"""<", "").Trim();
                    strhtml = strhtml.Replace(@"amp;", "");
                    strhtml = strhtml.Replace("\uFEFF", "");
                    strhtml = strhtml.Replace("<![if lt IE 9]>", "");
                    strhtml = strhtml.Replace("<![endif]-->", " ");
                    strhtml = strhtml.Replace("<!--<![endif]-->", " ");
                    strhtml = strhtml.Replace("1.?", " ");
                    strhtml = strhtml.Replace("2.?", "2. ");
                    strhtml = strhtml.Replace("3.?", " ");
                    strhtml = strhtml.Replace("4.?", " ");
                    strhtml = strhtml.Replace("5.?", " ");
                    strhtml = strhtml.Replace("6.?", " ");
                    strhtml = strhtml.Replace("7.?", " ");
                    strhtml = strhtml.Replace("8.?", " ");
                    strhtml = strhtml.Replace("9.?", " ");
                    strhtml = strhtml.Replace(@"●  з. epub", " ");
                    strhtml = strhtml.Replace("0.?", " ");
                    strhtml = System.Text.RegularExpressions.Regex.Replace(strhtml, @"\s[\s]+", "");
                    strhtml = strhtml.Trim();
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript("var str='" + JsString(strhtml) + "';document.write(str);", cefWebBrowser1.Browser.GetMainFrame().Url, 0);
                    materialTabControl1.SelectedTab = materialTabControl1.TabPages[0];
                }
                else
                {
                    // Any https scheme is rewritten to http before the fetch, so WxHtml1 always
                    // receives an http URL in this branch.
                    cefweb3 = cefweb3.Replace("https://", "http://");
                    strhtml = GetHtml.WxHtml1(cefweb3);
                    strhtml = strhtml.Replace(@"""http", @""" http");
                    strhtml = strhtml.Replace(@"""<", "").Trim();
                    strhtml = strhtml.Replace(@"amp;", "").Replace("\uFEFF", "");
                    strhtml = System.Text.RegularExpressions.Regex.Replace(strhtml, @"\s[\s]+", "");
                    strhtml = strhtml.Trim();
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript("var str='" + JsString(strhtml) + "';document.write(str);", cefWebBrowser1.Browser.GetMainFrame().Url, 0);
                    materialTabControl1.SelectedTab = materialTabControl1.TabPages[0];
                }
            }
            catch { }
        }

        /// <summary>
        /// Captures the whole page, not only the visible part: webBrowser1 is resized to the body's
        /// scroll size and its scroll bars are turned off so that DrawToBitmap covers the full
        /// document.
        /// </summary>
        private void materialRaisedButton22_Click(object sender, EventArgs e)
        {
            scrollHeight = webBrowser1.Document.Body.ScrollRectangle.Height;
            scrollWidth = webBrowser1.Document.Body.ScrollRectangle.Width;
            webBrowser1.ClientSize = new Size(scrollWidth, scrollHeight);
            webBrowser1.ScrollBarsEnabled = false;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = @"保存图片";
            saveFileDialog.Filter = "Jpeg图片|*.jpg|Gif图片|*.gif|PNG图片|*.png";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                savefileName = saveFileDialog.FileName;
                Bitmap bitmap = new Bitmap(scrollWidth, scrollHeight);
                webBrowser1.BringToFront();
                webBrowser1.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
                // FilterIndex is 1-based and follows the filter string order: 1 picks Jpeg, 2
                // picks Gif and 3 picks Png.
                bitmap.Save(savefileName, new[] { System.Drawing.Imaging.ImageFormat.Jpeg, System.Drawing.Imaging.ImageFormat.Gif, System.Drawing.Imaging.ImageFormat.Png }[saveFileDialog.FilterIndex - 1]);
                bitmap.Dispose();
            }
            // Restores the fixed 306 by 570 size and the scroll bars whether or not the dialog was
            // confirmed.
            webBrowser1.ClientSize = new Size(306, 570);
            webBrowser1.ScrollBarsEnabled = true;

        }
        #endregion
        #region 截图
        private void materialRaisedButton21_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region 打开上传界面
        private void materialRaisedButton20_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region 获取网页宽和高，
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Records the loaded document's scroll size in the shared fields after each page load,
            // including pages set through DocumentText in DefWndProc.
            scrollHeight = webBrowser1.Document.Body.ScrollRectangle.Height;
            scrollWidth = webBrowser1.Document.Body.ScrollRectangle.Width;
        }
        #endregion
        #region 地址栏隐藏

        private void materialRaisedButton23_Click(object sender, EventArgs e)
        {
            panel15.Visible = true;
        }


        private void materialRaisedButton26_Click(object sender, EventArgs e)
        {
            panel15.Visible = false;
        }
        #endregion
        #region  文章搜索
        private void materialRaisedButton25_Click(object sender, EventArgs e)
        {
            if (materialSingleLineTextField4.Text.Trim() != "")
            {
                // Builds a Sogou WeChat search URL with type=2 and the trimmed text
                // percent-encoded by Uri.EscapeDataString, so spaces and non-ASCII text survive in
                // the query.
                searchurl = "https://weixin.sogou.com/weixin?type=2&ie=utf8&query=" + Uri.EscapeDataString(materialSingleLineTextField4.Text.Trim());
                cefWebBrowser6.Browser.GetMainFrame().LoadUrl(searchurl);
                // Clears the result grid, sets b_articleflag and resets pagenum to 1 so that a new
                // search starts from an empty first page.
                dataGridView1.Rows.Clear();
                b_articleflag = true;
                pagenum = 1;
            }
            else
            {
                MessageBox.Show("搜索内容不能为空...", "BRIRONOR");
            }
        }
        #endregion
        #region 根据微信公众号打开微信
        private void materialRaisedButton24_Click(object sender, EventArgs e)
        {
            wechataccount = materialSingleLineTextField4.Text.Trim();
            if (wechataccount != "")
            {
                string url = "weixin://profile/" + wechataccount;
                Process.Start(url);
            }
            else
            {
                MessageBox.Show("搜索内容不能为空...", "BRIRONOR");
            }
        }
        #endregion
        #region 屏蔽掉弹出新窗口
        private void webBrowser1_NewWindow(object sender, CancelEventArgs e)
        {
            // Cancels every new-window request, so links that would open a window do nothing.
            e.Cancel = true;
        }
        #endregion
        #region 多线程下载,解析网页图片地址
        private void pic_display(string htmlcode)
        {
            // Empties the wemedia_picture table and the picture panel before new URLs are
            // collected, so results from earlier calls do not remain.
            MaterialSkin.SQLite.SQLiteMethod.DeleteTable("wemedia_picture");
            picpanel.Controls.Clear();
            int m = 0;
            // The bracket group is a character class, so it matches any run of i, m, g, digits,
            // '*' and '.', not a literal word; the unescaped dots outside it match any character.
            string pattern = @"(https|http)://[img\d*.]*imgtag.com/(.*?).(jpg|gif)";
            Regex re = new Regex(pattern, RegexOptions.IgnoreCase); //实例化类 
            MatchCollection mc = re.Matches(htmlcode);
            for (int j = 0; j <= mc.Count - 1; j++)  //匹配IMG标签
            {
                // Only matches that also contain "mmbiz_jpg" are kept, and they are packed into
                // cdn_url from index 0 in match order.
                if (mc[j].ToString().Contains("mmbiz_jpg"))
                {
                    cdn_url[m] = mc[j].ToString();
                    m = m + 1;
                }
            }

            Thread t = new Thread(Url_Save);
            // Url_Save runs on its own thread and receives the kept count m as its object
            // argument.
            t.Start(m);
            piccount = m;
            // Shows at most the first 10 pictures: with m=25 this adds indices 0 through 9, and
            // with m=4 it adds 0 through 3.
            for (int i = 0; i < (m < 10 ? m : 10); i++)
            {
                AddPicture(i);
            }


        }
        #endregion
        #region 添加图像列表
        private void AddPicture(int i)
        {
            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            pictureBox1.InitialImage = global::MaterialSkin.Properties.Resources.loading;
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

            int column;
            int row;
            // Dividing by 1 leaves the column always 0 and the row equal to i, so the boxes form
            // one column 230 pixels apart; for example, i=2 is placed at (35, 475).
            column = i % 1;
            row = i / 1;
            pictureBox1.Location = new System.Drawing.Point(35 + column * 230, 15 + row * 230);
            pictureBox1.Name = i.ToString();
            pictureBox1.Size = new System.Drawing.Size(220, 220);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new EventHandler(pi_Click);
            pictureBox1.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(pictureBox_LoadCompleted);
            pictureBox1.UseWaitCursor = true;
            pictureBox1.WaitOnLoad = false;
            // numericUpDown2 acts as a page number with 10 pictures per page: page 3 gives offset
            // 20, so box i=4 loads cdn_url[24].
            int offset = Convert.ToInt16((numericUpDown2.Value - 1) * 10);
            if (i + offset >= piccount)
            {
                // When the paged index passes the number of collected URLs, the box is dropped
                // without being loaded or added to the panel.
                return;
            }
            pictureBox1.LoadAsync(cdn_url[i + offset]);
            picpanel.Controls.Add(pictureBox1);
        }
        #endregion
        #region 解析图片函数
        /// <summary>
        /// Reads up to 30 "data-lazy=" values from the HTML and stops early when no marker is left.
        /// Each pass cuts the consumed text away, so the next IndexOf finds the following marker.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pixabaypic(string htmlcode)
        {
            int m = 0;
            while (m < 30)
            {
                int site = htmlcode.IndexOf("data-lazy=");
                if (site == -1)
                {
                    return;
                }
                int end = htmlcode.IndexOf(@"""", site + 12);
                // The value starts 12 characters after the marker and ends 3 characters before the
                // closing quote: with site=100 and end=160 it starts at 112 with length 45. "_340"
                // is changed to "_640" in the stored URL.
                pixabay_url[m] = htmlcode.Substring(site + 12, end - site - 15).Replace(@"_340", @"_640");
                // The remaining text starts 20 characters past the closing quote, and the next
                // search begins there.
                htmlcode = htmlcode.Substring(end + 20);
                // Entries containing "jpg_blank" are stored but get no box; m still increases, so
                // the later boxes keep their row positions and leave a gap.
                if (!pixabay_url[m].Contains("jpg_blank"))
                {
                    AddPic(m);
                }
                m++;
            }
        }
        /// <summary>
        /// Like AddPicture but with 185-pixel boxes at x 55 and y 25 + i*230, loading
        /// pixabay_url[i] directly with no page offset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddPic(int i)
        {
            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();

            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox1.InitialImage = global::MaterialSkin.Properties.Resources.loading;
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

            int column;
            int row;
            column = i % 1;
            row = i / 1;
            pictureBox1.Location = new System.Drawing.Point(55 + column * 230, 25 + row * 230);
            pictureBox1.Name = i.ToString();
            pictureBox1.Size = new System.Drawing.Size(185, 185);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new EventHandler(pi_Click);
            pictureBox1.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(pictureBox_LoadCompleted);
            pictureBox1.UseWaitCursor = true;
            pictureBox1.WaitOnLoad = false;
            pictureBox1.LoadAsync(pixabay_url[i]);
            picpanel.Controls.Add(pictureBox1);
        }

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens MeituFrm as a non-modal window, so this form stays usable.
            MeituFrm meitu = new MeituFrm();
            meitu.Show();
        }

        private void button2_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Intercepts the Win32 WM_COPYDATA message (0x004A) and reads its lParam as a
        /// COPYDATASTRUCT whose lpData is used as the payload string. The message is not passed to
        /// the base handler, and both flag branches can run for the same message if both flags are
        /// set.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            const int WM_COPYDATA = 0x004A;
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                if (b_saveflag)
                {
                    int result = 0;
                    // listBox3 serves as the list of saved titles: a new title is inserted with
                    // Save and added to the list, while a known title is updated in place.
                    if (!listBox3.Items.Contains(title))
                    {
                        result = MaterialSkin.SQLite.SQLiteMethod.Save(1, 0, title, cds.lpData, DateTime.Now.ToString());
                        listBox3.Items.Add(title);
                    }
                    else
                    {
                        result = MaterialSkin.SQLite.SQLiteMethod.Update(title, cds.lpData);
                    }
                    if (result > 0)
                    {
                        MessageBox.Show("保存成功", "BRIRONOR");
                    }
                    // The flag is cleared after one message, so later WM_COPYDATA messages are not
                    // saved until it is set again.
                    b_saveflag = false;
                }
                if (b_longflag)
                {
                    FileStream fs = new FileStream(lpic, FileMode.Open);
                    StreamReader sr = new StreamReader(fs);
                    string html = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();
                    // The template file at lpic has its "{content}" placeholder replaced with the
                    // payload and is then shown in webBrowser1, which triggers DocumentCompleted
                    // and updates the scroll size.
                    html = html.Replace("{content}", cds.lpData);
                    webBrowser1.DocumentText = html;
                    b_longflag = false;
                }
                return;
            }
            base.DefWndProc(ref m);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            panel11.BringToFront();
            panel12.SendToBack();
            panel11.Show();
            panel10.Hide();
            // b_longflag is set before the script call, so a WM_COPYDATA message that arrives
            // afterwards is merged into the template instead of being ignored.
            b_longflag = true;
            string script = "window.sendContent();";
            cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(script, cefWebBrowser1.Browser.GetMainFrame().Url, 0);
        }

        private void materialRaisedButton26_Click_1(object sender, EventArgs e)
        {
            panel16.SendToBack();
            panel12.BringToFront();
        }

        private void SortFiles()
        {
            // Lists every file in the article directory and orders the array by creation time.
            DirectoryInfo directory = new DirectoryInfo(article);
            FileInfo[] files = directory.GetFiles("*.*");
            SortAsFileCreationTime(ref files);
        }

        private void SortAsFileCreationTime(ref FileInfo[] arrFi)
        {
            // Sorts in ascending creation time, oldest first; Array.Sort is not stable, so files
            // with equal times may end up in any order.
            Array.Sort(arrFi, delegate (FileInfo x, FileInfo y) { return x.CreationTime.CompareTo(y.CreationTime); });
        }
    }
}
