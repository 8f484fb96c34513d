/*
 * Handles the form's button, list and embedded-browser events for writing articles in the Chromium
 * editor held by cefWebBrowser1: it swaps panels and injects scripts that click links, set cover
 * images, fill the article body and recolor the page. Saved titles, article bodies and picture
 * addresses come from a password-protected SQLite file under the application's base directory. The
 * four query methods in this file each open and dispose their own connection. Picture browsing has
 * two modes chosen by gzh_flag: stored or backend pictures from cdn_url, or Pixabay pictures from
 * pixabay_url, paged through two numeric up-down controls. Text taken from the database or the
 * picture lists is escaped with JsString before it is placed into a script.
 */
using MaterialSkin.Controls;
using MaterialSkin.SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace MaterialSkin
{
    public partial class WeChat : MaterialForm
    {
        /// <summary>
        /// Stores the trimmed title, raises b_saveflag and then clicks the visible link in the
        /// editor page; an empty title only shows a prompt and runs no script.
        /// </summary>
        private void materialRaisedButton23_Click_1(object sender, EventArgs e)
        {
            title = materialSingleLineTextField3.Text.Trim();
            if (title != "")
            {
                b_saveflag = true;
                // The script finds the first anchor whose text equals the fixed label and whose
                // box overlaps the viewport, then sends it a synthetic bubbling click and stops.
                // The overlap test takes right >= 0, left <= window width, bottom >= 0 and top <=
                // client height, so a link that is only partly on screen still counts.
                string jsstring = @"(function(){
            function getClientHeight()
            {
                var v_ch = document.compatMode == 'CSS1Compat' ? document.documentElement.clientHeight : document.body.clientHeight;
                return v_ch;
            }
            var e = document.createEvent('HTMLEvents');
            e.initEvent('click',true,true);
            var v_ch = getClientHeight();
            var v_b = document.body;
            var elems = v_b.getElementsByTagName('a');
            for(var j = 0, length = elems.length; j < length; j++) {
                var a = elems[j];
                if(a.innerText == '网页链接')
                {
                    var rect = a.getBoundingClientRect();
                    if(rect.right >= 0 && rect.left <= window.innerWidth && rect.bottom >= 0 && rect.top <= v_ch)
                    {
                        a.dispatchEvent(e);
                        break;
                    }
                }
            }
        })();";
                // Passing the frame's current Url as the script URL makes errors in the injected
                // code report against the loaded page; 0 is the starting line.
                cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(jsstring, cefWebBrowser1.Browser.GetMainFrame().Url, 0);
            }
            else
            {
                MessageBox.Show("请输入标题！", "提示");
            }
            try
            {
            }
            catch
            { }
        }

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared; FocusedItem can still be
        /// set then, so the focused row's page is loaded again.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //选中列表项跳到相应的微信公众号文章
            if (listView1.FocusedItem != null)
            {
                // The third column (SubItems[2]) holds the article address; it is kept in cefweb3
                // and loaded into cefWebBrowser3.
                cefweb3 = listView1.FocusedItem.SubItems[2].Text;
                cefWebBrowser3.Browser.GetMainFrame().LoadUrl(cefweb3);
            }
        }

        /// <summary>
        /// Appends every title in mtable to listBox2 in row order; the caller clears the list
        /// first, otherwise the titles would be doubled.
        /// </summary>
        private void open_Display()
        {
            string strExeFileName = AppDomain.CurrentDomain.BaseDirectory + @"graberdb\\graber.db";
            string connStr = string.Format(@"Data Source={0};Version=3;Password={1}", strExeFileName, "YOUR_DB_PASSWORD");
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                // A connection that was just constructed starts closed, so this branch runs on
                // every call.
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = @"select title from mtable ";
                        // The reader is not wrapped in using; it is released when the connection
                        // block is disposed.
                        SQLiteDataReader dr = cmd.ExecuteReader();
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                listBox2.Items.Add(dr.GetString(0));
                            }
                        }
                        cmd.Dispose();
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Copies each pic_url row into cdn_url from index 0 in row order. Slots past the last row
        /// keep whatever they held before, so callers rely on piccount rather than on the length of
        /// cdn_url.
        /// </summary>
        private void wxpic_Display()
        {
            //读取
            string strExeFileName = AppDomain.CurrentDomain.BaseDirectory + @"graberdb\\graber.db";
            string connStr = string.Format(@"Data Source={0};Version=3;Password={1}", strExeFileName, "YOUR_DB_PASSWORD");
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = @"select pic_url from mpic";
                        SQLiteDataReader dr = cmd.ExecuteReader();
                        if (dr.HasRows)
                        {
                            int num = 0;
                            while (dr.Read())
                            {
                               cdn_url[num] = dr.GetString(0);
                               num++;
                            }
                        }
                        cmd.Dispose();
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Does the same query as open_Display but fills listBox3, the list that feeds the title
        /// field through listBox3_Click.
        /// </summary>
        private void save_Display()
        {
            //读取
            string strExeFileName = AppDomain.CurrentDomain.BaseDirectory + @"graberdb\\graber.db";
            string connStr = string.Format(@"Data Source={0};Version=3;Password={1}", strExeFileName, "YOUR_DB_PASSWORD");
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = @"select title from mtable ";
                        SQLiteDataReader dr = cmd.ExecuteReader();
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                listBox3.Items.Add(dr.GetString(0));
                            }
                        }
                        cmd.Dispose();
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the second column of the first mtable row whose title matches, or "" when
        /// nothing matches. The title is sent as a bound parameter, so quotes in a title cannot
        /// change the SQL.
        /// </summary>
        private string open_Select(string title)
        {
            //读取
            string strExeFileName = AppDomain.CurrentDomain.BaseDirectory + @"graberdb\\graber.db";
            string connStr = string.Format(@"Data Source={0};Version=3;Password={1}", strExeFileName, "YOUR_DB_PASSWORD");
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = @"select * from mtable where title=@title ";
                        cmd.Parameters.Add("@title", DbType.String).Value = title;
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // Returning from inside the loop still disposes the reader,
                                // command and connection through their using blocks, so the Close
                                // call below is skipped without leaving the file open.
                                return dr.GetString(1);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return "";
        }

        /// <summary>
        /// Shows the saved-article panel and reloads listBox2 from the database; the Clear must
        /// come first because open_Display only appends.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            panel12.SendToBack();
            panel13.BringToFront();
            listBox2.Items.Clear();
            open_Display();
        }

        public void GetResponseCallBack(IAsyncResult ia)
        {

        }

        /// <summary>
        /// Runs the same visible-link click as materialRaisedButton23_Click_1 but without checking
        /// the title or setting b_saveflag.
        /// </summary>
        private void materialRaisedButton20_Click_1(object sender, EventArgs e)
        {
            string jsstring = @"(function(){
            function getClientHeight()
            {
                var v_ch = document.compatMode == 'CSS1Compat' ? document.documentElement.clientHeight : document.body.clientHeight;
                return v_ch;
            }
            var e = document.createEvent('HTMLEvents');
            e.initEvent('click',true,true);
            var v_ch = getClientHeight();
            var v_b = document.body;
            var elems = v_b.getElementsByTagName('a');
            for(var j = 0, length = elems.length; j < length; j++) {
                var a = elems[j];
                if(a.innerText == '网页链接')
                {
                    var rect = a.getBoundingClientRect();
                    if(rect.right >= 0 && rect.left <= window.innerWidth && rect.bottom >= 0 && rect.top <= v_ch)
                    {
                        a.dispatchEvent(e);
                        break;
                    }
                }
            }
        })();";
            cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(jsstring, cefWebBrowser1.Browser.GetMainFrame().Url, 0);
        }

        private void materialRaisedButton21_Click_1(object sender, EventArgs e)
        {
            panel12.BringToFront();
            panel11.SendToBack();
        }

        /// <summary>
        /// Enters backend picture mode. When mpic holds 1 to 50 rows, the first page comes straight
        /// from the database and the method returns. With 0 rows, more than 50 rows, or an
        /// exception in that path, it falls through to loading the list page online, which needs a
        /// login.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            panel14.Hide();
            panel19.Show();
            gzh_flag = true;
            beginpage = 0;   //先从第一个开始看起
            // piccount is shared with numericUpDown2_ValueChanged, which uses it to decide how
            // many pictures are left for a later page.
            piccount = SQLiteMethod.Count("SELECT COUNT(*) FROM mpic");
            try
            {
                if (piccount > 0 && piccount <= 50)
                {
                    panel10.BringToFront();
                    panel10.Show();
                    picpanel.Controls.Clear();
                    wxpic_Display();
                    // Shows at most ten pictures: with piccount 7 the loop adds indices 0 to 6,
                    // and with piccount 35 it adds 0 to 9.
                    for (int i = 0; (piccount >= 10) ? i < 10 : i < piccount; i++)
                    {
                        AddPicture(i);
                    }
                    return;
                }
            }
            catch
            {

            }
            if (!b_loginflag)
            {
                // Selecting page 1 before page 3 forces a real tab change, so page 3's selection
                // events fire even when it was already showing.
                materialTabControl1.SelectedTab = materialTabControl1.TabPages[1];
                materialTabControl1.SelectedTab = materialTabControl1.TabPages[3];
                MessageBox.Show("请先登陆微信！", "提示");
            }
            else
            {
                panel10.BringToFront();
                panel10.Show();
                picpanel.Controls.Clear();
                token = GetToken();
                // beginpage was set to 0 above, so this request starts at item 0 and asks for 50
                // items.
                int begin = beginpage * 50;
                cefWebBrowser6.Browser.GetMainFrame().LoadUrl(@"https://mp.weixin.qq.com/cgi-bin/appmsg?action=list_ex&begin=" + begin + @"&count=50&fakeid=&type=10&query=&token=" + token + @"&lang=zh_CN");
            }
        }
        /// <summary>
        /// Returns everything after "token=" in cefWebBrowser2's address. For an address ending
        /// "&amp;token=123&amp;lang=zh_CN", IndexOf finds the "t" of "token", the +6 skips "token="
        /// and the result is "123&amp;lang=zh_CN".
        /// </summary>
        private string GetToken()
        {
            string wxurl = cefWebBrowser2.Address.Trim();
            int index = wxurl.IndexOf("token");
            return wxurl.Substring(index + 6);
        }

        /// <summary>
        /// Puts the clicked picture into the editor's td_301 element. The PictureBox's Name holds
        /// its position on the current page as digits.
        /// </summary>
        private void pi_Click(object sender, EventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            int index = Convert.ToInt16(p.Name);
            string picUrl;
            if(gzh_flag)
            {
                // In backend mode the page offset is (page - 1) * 10. On page 3 the offset is 20,
                // so the picture named "2" uses cdn_url[22], prefixed with gatherapi.
                int offset= Convert.ToInt16((numericUpDown2.Value - 1) * 10);
                picUrl = gatherapi + cdn_url[index + offset];
            }
            else
            {
                picUrl = pixabay_url[index];
            }
            string script = @"(function(){  
                var i = document.getElementById('td_301');
                i.src = '"+ JsString(picUrl) + @"';})();";
            cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(script, cefWebBrowser1.Browser.GetMainFrame().Url, 0);
        }
        /// <summary>
        /// Clears the wait cursor once the picture box has finished loading its image
        /// asynchronously.
        /// </summary>
        private void pictureBox_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            p.UseWaitCursor=false;
        }
         

        /// <summary>
        /// Only the main frame's source is requested; the visitor hands the HTML to OnLoginSource
        /// asynchronously, after this handler has returned.
        /// </summary>
        private void cefWebBrowser2_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                CwbStringVisitor vs = new CwbStringVisitor(new Action<string>(OnLoginSource));
                e.Frame.GetSource(vs);
            }
        }

        private void materialRaisedButton27_Click(object sender, EventArgs e)
        {
            panel10.Hide();
            panel11.Hide();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            panel16.BringToFront();
            panel12.SendToBack();
            listBox3.Items.Clear();
            save_Display();
        }

        private void materialRaisedButton28_Click(object sender, EventArgs e)
        {
            panel12.BringToFront();
            panel13.SendToBack();
        }

        /// <summary>
        /// Loads the saved body for the clicked title, trims it down and writes it into the editor
        /// page's js_content element. radioButton1 chooses whether a cover picture is also set.
        /// </summary>
        private void listBox2_MouseClick(object sender, MouseEventArgs e)
        {
            if (listBox2.SelectedItem != null)
            {
                string savedTitle = listBox2.SelectedItem.ToString();
                string content = open_Select(savedTitle);
                richTextBox1.Text = content;
                // The body is read back from richTextBox1, so the later steps work on the text as
                // the box holds it.
                content = richTextBox1.Text;
                //替换、去空格和标签
                content = content.Replace("<p> ", "<p>").Replace("&nbsp;", "").Trim();
                content = content.Replace("<div>", "").Replace("</div>","");
                // Trace: "<div><p> Hi&nbsp;<br></div>" becomes "<div><p>Hi<br></div>" after the
                // first replacements, "<p>Hi<br>" once the div tags are removed, and "<p>Hi<p>"
                // after this step.
                content = System.Text.RegularExpressions.Regex.Replace(content, @"<br>", "<p>");
                content =content.Trim();
                if (radioButton1.Checked)
                {//多张CDN图片循环
                    // cdn_url is joined with newlines and escaped, then split back into an array
                    // inside the page. Math.floor(Math.random()*60) picks one of indices 0 to 59
                    // as the url302 source.
                    string coversScript = @"(function(){
                var i = '" + JsString(string.Join("\n", cdn_url)) + @"'.split('\n');
                var l = i.length;
                var j = Math.floor((Math.random()*60));
                var k = document.getElementById('url302');
                k.src = i[j];
                var box = document.querySelector('iframe');
                var innerDoc = box.contentDocument || box.contentWindow.document;  
                var m = document.getElementById('js_content');
                m.innerHTML = '" + JsString(content) + @"';
                })();";
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(coversScript, cefWebBrowser1.Browser.GetMainFrame().Url, 0);
                }
                else
                {//单一封面CDN图片
                    string coverScript = @"(function(){
                var i = document.getElementById('td_301');
                var box = document.querySelector('iframe');
                var innerDoc = box.contentDocument || box.contentWindow.document;  
                var m = document.getElementById('js_content');
                m.innerHTML = '" + JsString(content) + @"';
                })();";
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(coverScript, cefWebBrowser1.Browser.GetMainFrame().Url, 0);
                }
            }
        }

        // text as the content of a quoted script string: backslashes, quotes, line breaks and "</" escaped
        private static string JsString(string text)
        {
            // Example: it's</p> becomes it\'s<\/p>. Backslashes are replaced first; doing them
            // later would double the backslashes added for quotes and line breaks.
            return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029").Replace("</", "<\\/");
        }

        /// <summary>
        /// Removes the selected title from listBox2 and deletes its file, article + title +
        /// ".html". File.Delete does nothing when that file does not exist.
        /// </summary>
        private void materialRaisedButton29_Click(object sender, EventArgs e)
        {
            if (listBox2.SelectedItem != null)
            {
                string filename = article + listBox2.SelectedItem.ToString() + ".html";
                listBox2.Items.Remove(listBox2.SelectedItem);
                System.IO.File.Delete(filename);
            }
        }

        /// <summary>
        /// Enters Pixabay mode. gzh_flag = false makes pi_Click and numericUpDown1_ValueChanged use
        /// pixabay_url and Pixabay paging, and the search field and button are shown.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            panel14.Show();
            panel19.Hide();
            gzh_flag = false;
            //第一页
            materialRaisedButton29.Show();
            materialSingleLineTextField4.Show();
            panel10.BringToFront();
            panel10.Show();
            picpanel.Controls.Clear();
            // The front page's HTML is fetched on the UI thread, and pixabaypic then works from
            // it.
            string strwx = GetHtml.WxHtml(@"https://pixabay.com/zh/");
            pixabaypic(strwx);
        }

        /// <summary>
        /// Searches Pixabay with the typed text, or loads the home page when the field is empty.
        /// The text goes into the path as typed.
        /// </summary>
        private void materialRaisedButton29_Click_1(object sender, EventArgs e)
        {
            picpanel.Controls.Clear();
            string intext = materialSingleLineTextField2.Text.Trim();
            string strwx="";
            if (intext == "")
            {
                strwx = GetHtml.WxHtml(@"https://pixabay.com");
            }
            else
            {
                strwx = GetHtml.WxHtml(@"https://pixabay.com/zh/images/search/" + intext + @"/");
            }
            pixabaypic(strwx);
        }

        /// <summary>
        /// Changes page in whichever picture mode is active, after clearing the panel.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            //当前显示的界面改变时，一起变动
            picpanel.Controls.Clear();
            if (!gzh_flag)
            {
                var intext = materialSingleLineTextField2.Text.Trim();
                string strwx = "";
                //获取下一个30张的地址
                decimal innum = numericUpDown1.Value * 30;
                if (intext == "")
                {
                    strwx = GetHtml.WxHtml(@"https://pixabay.com/zh/photos/?pagi=" + innum.ToString());
                }
                else
                {
                    strwx = GetHtml.WxHtml(@"https://pixabay.com/zh/images/search/" + intext + @"/?pagi=" + innum.ToString());
                }
                pixabaypic(strwx);
            }
            else
            {
                //当前显示的界面改变时，一起变动
                string wxtoken = GetToken();
                // In backend mode pages are 12 items wide: page 3 gives begin=24 and count=12.
                string begin = ((numericUpDown1.Value - 1) * 12).ToString();
                cefWebBrowser6.Browser.GetMainFrame().LoadUrl(@"https://mp.weixin.qq.com/cgi-bin/operate_appmsg?sub=list_card&begin=" + begin + @"&count=12&token=" + wxtoken + @"&lang=zh_CN");
            }
        }

        /// <summary>
        /// Copies the clicked saved title into the title field that materialRaisedButton23_Click_1
        /// reads.
        /// </summary>
        private void listBox3_Click(object sender, EventArgs e)
        {
            if (listBox3.SelectedItem != null)
            {
                materialSingleLineTextField3.Text = listBox3.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Deletes the selected title's row through SQLiteMethod.Delete, then removes the first
        /// list entry equal to that string.
        /// </summary>
        private void materialRaisedButton30_Click(object sender, EventArgs e)
        {
            if (listBox2.SelectedItem != null)
            {
                SQLiteMethod.Delete(listBox2.SelectedItem.ToString());
                listBox2.Items.Remove(listBox2.SelectedItem.ToString());

            }
        }

        /// <summary>
        /// Reapplies the skin and sends the editor browser back to starturl.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            LoadSkin();
            cefWebBrowser1.Browser.GetMainFrame().LoadUrl(starturl);
        }

        /// <summary>
        /// Maps the four color buttons to skin indices 0 to 3; any other sender falls back to 0.
        /// ConfigSkin is called with the index before ChangeColor applies the colors.
        /// </summary>
        private void colorBtn_Click(object sender, EventArgs e)
        {
            int skinnum=0;
            if (sender == colorBtn1)
            {
                skinnum = 0;
            }
            else if (sender == colorBtn2)
            {
                skinnum = 1;
            }
            else if (sender == colorBtn3)
            {
                skinnum = 2;
            }
            else if (sender == colorBtn4)
            {
                skinnum = 3;
            }
            ConfigSkin(skinnum);
            ChangeColor(skinnum);
        }

        /// <summary>
        /// Sets one of four MaterialSkin color schemes. It then paints the side buttons, label5 and
        /// panel8 with color[skinnum] and sets the editor page's body text color to match. An index
        /// outside 0 to 3 leaves the scheme as it was but is still used to index color.
        /// </summary>
        private void ChangeColor(int skinnum)
        {
            Color tempColor;
            if (skinnum == 0)
            {
                materialSkinManager.ColorScheme = new ColorScheme(Primary.BlueGrey800, Primary.BlueGrey900,
                    Primary.BlueGrey500, Accent.LightBlue200, TextShade.WHITE);
            }
            else if (skinnum == 1)
            {
                materialSkinManager.ColorScheme = new ColorScheme(Primary.Indigo500, Primary.Indigo700,
                    Primary.Indigo100, Accent.Pink200, TextShade.WHITE);
            }
            else if (skinnum == 2)
            {
                materialSkinManager.ColorScheme = new ColorScheme(Primary.Green600, Primary.Green700,
                    Primary.Green200, Accent.Red100, TextShade.WHITE);
            }
            else if (skinnum == 3)
            {
                materialSkinManager.ColorScheme = new ColorScheme(Primary.Red600, Primary.Red900,
                    Primary.Green200, Accent.LightGreen700, TextShade.WHITE);
            }
            tempColor = color[skinnum];
            //change按钮色
            label5.BackColor = tempColor;
            button1.BackColor = tempColor;
            button2.BackColor = tempColor;
            button3.BackColor = tempColor;
            button4.BackColor = tempColor;
            button5.BackColor = tempColor;
            button6.BackColor = tempColor;
            button7.BackColor = tempColor;
            button8.BackColor = tempColor;
            button9.BackColor = tempColor;
            panel8.BackColor= tempColor;
            //js 改变网页的color
            string strcolor = System.Drawing.ColorTranslator.ToHtml(tempColor);
            
            cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(@"(function(){
                var i = document.getElementsByTagName('body')[0].style;
                i.color = '" + strcolor + @"';})();", cefWebBrowser1.Browser.GetMainFrame().Url, 0);
        }

        private void materialRaisedButton31_Click(object sender, EventArgs e)
        {
            panel10.Hide();
            panel11.Hide();
        }

        /// <summary>
        /// Shows up to ten pictures for the chosen page from the pictures already loaded. With
        /// piccount 25 and page 3, remaining is 25 - 20 = 5, so indices 0 to 4 are added. When
        /// nothing is left, the current pictures stay on screen.
        /// </summary>
        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            //当前显示的界面改变时，一起变动
            int remaining = piccount-Convert.ToInt16((numericUpDown2.Value - 1) * 10);
            if (remaining > 0)
            {
                picpanel.Controls.Clear();
                for (int i = 0; (remaining >= 10) ? i < 10 : i < remaining; i++)
                {
                    AddPicture(i);
                }
            }
        }

        /// <summary>
        /// Keeps the four color buttons pinned 20 pixels apart from the right edge on colorBtn1's
        /// row. With a width of 800 they sit at x 710, 730, 750 and 770.
        /// </summary>
        private void WeChat_SizeChanged(object sender, EventArgs e)
        {
            colorBtn1.Location = new Point(this.Width-90, colorBtn1.Location.Y);
            colorBtn2.Location = new Point(this.Width - 70, colorBtn1.Location.Y);
            colorBtn3.Location = new Point(this.Width - 50, colorBtn1.Location.Y);
            colorBtn4.Location = new Point(this.Width - 30, colorBtn1.Location.Y);
        }

        /// <summary>
        /// Runs the same login check and online list request as button1_Click_1, skipping the
        /// stored-picture path.
        /// </summary>
        private void materialRaisedButton32_Click(object sender, EventArgs e)
        {
            if (!b_loginflag)
            {
                materialTabControl1.SelectedTab = materialTabControl1.TabPages[1];
                materialTabControl1.SelectedTab = materialTabControl1.TabPages[3];
                MessageBox.Show("请先登陆微信！", "提示");
            }
            else
            {
                panel10.BringToFront();
                panel10.Show();
                picpanel.Controls.Clear();
                token = GetToken();
                int begin = beginpage * 50;
                cefWebBrowser6.Browser.GetMainFrame().LoadUrl(@"https://mp.weixin.qq.com/cgi-bin/appmsg?action=list_ex&begin=" + begin + @"&count=50&fakeid=&type=10&query=&token=" + token + @"&lang=zh_CN");
            }
        }

        /// <summary>
        /// Applies the stored skin once the form is first shown.
        /// </summary>
        private void WeChat_Shown(object sender, EventArgs e)
        {
            LoadSkin();
        }

        /// <summary>
        /// Undocks the panel and the browser so they return to their own bounds.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            panel7.Dock = DockStyle.None;
            cefWebBrowser3.Dock = DockStyle.None;
        }

        /// <summary>
        /// Fills the view with cefWebBrowser3, brings it to the front and loads a fixed
        /// search-results page.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            panel7.Dock = DockStyle.Fill;
            cefWebBrowser3.Dock = DockStyle.Fill;
            cefWebBrowser3.BringToFront();
            cefWebBrowser3.Browser.GetMainFrame().LoadUrl(@"http://weixin.sogou.com/weixin?type=2&ie=utf8&s_from=input&query=%E7%83%AD%E7%82%B9");
        }

        private void cefWebBrowser4_AddressChanged(object sender, Xilium.CefGlue.WindowsForms.AddressChangedEventArgs e)
        {
            // BeginInvoke queues the Show onto the form's UI thread instead of touching the button
            // from the browser event's thread.
            this.BeginInvoke(new Action(() =>
            {
                button7.Show();
            }));
        }

        private void cefWebBrowser4_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            // b_hotpageflag makes the redirect to the hot-search page with sgkeywords happen once;
            // without it, that page's own LoadEnd would trigger the load again without end.
            if (!b_hotpageflag)
            {
                cefWebBrowser4.Browser.GetMainFrame().LoadUrl(@"https://hotsearch.example/" + sgkeywords);
                b_hotpageflag = true;
            }
            
        }

        private void cefWebBrowser1_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            // LoadSkin runs on every load end, including subframes, while the source is fetched
            // only for the main frame and passed to OnEditorSource.
            LoadSkin();
            if (e.Frame.IsMain)
            {
                CwbStringVisitor vs = new CwbStringVisitor(new Action<string>(OnEditorSource));
                e.Frame.GetSource(vs);
            }
        }

        private void button9_Click(object sender, EventArgs e)
        {
            cefWebBrowser1.Browser.GetMainFrame().LoadUrl(@"https://mp.weixin.qq.com/");
        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
