using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MaterialSkin.SQLite;
using System.Text.RegularExpressions;
using MaterialSkin.Controls;
using System.Runtime.InteropServices;
using System.ServiceModel;
using q3uifC6dT931xg0UY6;
using hU4x3GePSuIEn9q1kR;

namespace MaterialSkin
{
    public partial class WeChat : MaterialForm
    {
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        private string HtmlSourceText;

        private string page_str;

        #region 
        private void OnLoginSource(string text)
        {
            receive_message(text);
        }

        private void OnEditorSource(string text)
        {
            receive_double(text);
        }

        private void receive_message(string text)
        {
            BeginInvoke(new Action(() =>
            {
                HtmlSourceCode = text;
                if (HtmlSourceCode.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17334))) //微信不在线
                {
                    b_loginflag = false;
                }
                else
                {
                    b_loginflag = true;
                }
            }));
        }

        private void receive_double(string text)
        {
            BeginInvoke(new Action(() =>
            {
                HtmlSourceCode = text;

                if (HtmlSourceCode.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17346)) > 0 && HtmlSourceCode.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17364)) - HtmlSourceCode.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17346)) >= 7)
                {
                    int index_start = HtmlSourceCode.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17346));
                    int index_end = HtmlSourceCode.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17364));
                    materialLabel2.Text = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17390) + HtmlSourceCode.Substring(index_start + 7, index_end - index_start - 7);
                    panel12.BringToFront();
                }
            }));
        }

        #endregion


        #region cefWebBrowser6
        private void cefWebBrowser6_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                CwbStringVisitor vs = new CwbStringVisitor(checkcode_flag ? new Action<string>(receive_checkcode_message) : new Action<string>(receive_search_message));
                e.Frame.GetSource(vs);
            }
        }

        private void receive_checkcode_message(string text)
        {
            BeginInvoke(new Action(() =>
            {
                HtmlSourceCode = text;
                if (HtmlSourceCode.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16504)))
                {
                    panel15.BringToFront();
                }
                else
                {
                    panel15.SendToBack();
                    string url = cefWebBrowser6.Address;
                    cefWebBrowser6.Browser.GetMainFrame().LoadUrl(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16520) + url);
                    checkcode_flag = false;
                }
            }
                ));
        }



        // 处理消息
        private void receive_search_message(string text)
        {
            BeginInvoke(new Action(() =>
            {
                HtmlSourceText = text;
                page_str = text;
                try
                {
                    if (page_str.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16504)))
                    {
                        string url = cefWebBrowser6.Address;
                        cefWebBrowser6.Browser.GetMainFrame().LoadUrl(url);
                        checkcode_flag = true;
                        panel15.BringToFront();
                        return;
                    }
                    else
                    {
                        panel15.SendToBack();
                    }


                    int start = 0;




                    start = page_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16548));  //获得图标


                    if (page_str != "" && b_loginflag && start > 0)
                    {
                        page_str = page_str.Substring(start);
                        pic_display(page_str);

                    }
                    if (page_str != "" && b_gzhflag > 0) //查询微信公众号
                    {
                        page_str = page_str.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16568), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(464)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16586), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16606), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16624)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16630), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16648)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16654), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16666), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7604), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2650));

                        if (b_gzhflag == 1)
                        {
                            int count = Regex.Matches(page_str, q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16672)).Count;
                            if (count > 0)
                            {
                                page_str = page_str.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16698), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16728));
                                Url_Add1(page_str);
                            }
                            else
                            {
                                MessageBox.Show(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16806),q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2350));
                            }
                            b_gzhflag = 0;
                            return;
                        }
                        else
                        {
                            if (Regex.Matches(page_str, q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16836)).Count < 1 && b_gzhflag == 2)//没有公众号
                            {
                                MessageBox.Show(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16854), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2350));
                                b_gzhflag = 0;
                                return;
                            }
                            if (Regex.Matches(page_str, q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16836)).Count >= 1 && b_gzhflag == 2)
                            {
                                int account_count = Regex.Matches(page_str, q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16836)).Count;
                                for (int i = 0; i < account_count; i++)
                                {
                                    int account_start = page_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16836));
                                    int account_end = page_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16892));
                                    string account_str = page_str.Substring(account_start, account_end - account_start + 8);
                                    int name_start = account_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16908));
                                    int name_end = account_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16936));
                                    string account_name = account_str.Substring(name_start + 14, name_end - name_start - 14);
                                    if (account_name == wechataccount)
                                    {
                                        string pattern = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(3960);
                                        Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
                                        MatchCollection mc = re.Matches(account_str);
                                        string account_url = mc[0].ToString();

                                        if (account_url.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2532)) || account_url.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2598)))
                                        {
                                            cefWebBrowser6.Browser.GetMainFrame().LoadUrl(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16520)+account_url);
                                            b_gzhflag = 1;
                                            return;
                                        }

                                    }
                                    page_str = page_str.Substring(account_end + 8);

                                }

                                MessageBox.Show(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16854), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2350));
                                b_gzhflag = 0;
                                return;
                            }
                        }
                    }

                    if (page_str != "" && b_articleflag)//查询微信文章
                    {
                        int start1 = 0; int end1 = 0;
                        string article_str = string.Empty;
                        page_str = page_str.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16568),q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(464)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16586), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16606), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16624)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16630), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16648)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16654), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7604), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(1560)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16956), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2650)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(16988), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2650)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17002), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2650)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17014), "");
                        int count = Regex.Matches(page_str, q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17046)).Count;
                        if (count > 0)
                        {
                            for (int j = 0; j < count; j++)
                            {
                                start1 = page_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17110));  //获得网址开始地方
                                end1 = page_str.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17122));   //获得网址结束地方
                                article_str = page_str.Substring(start1, end1 - start1 + 5);
                                Url_Add3(article_str);
                                page_str = page_str.Substring(end1 + 5);
                            }

                            if (pagenum++ <= 9)//搜索文章列表页面
                            {

                                string url_3 = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17136) + Uri.EscapeDataString(materialSingleLineTextField4.Text) + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17238) + pagenum;
                                cefWebBrowser6.Browser.GetMainFrame().LoadUrl(url_3);
                            }
                            else
                            {
                                pagenum = 1;
                                b_articleflag = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(17076), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2350));
                            pagenum = 1;
                            b_articleflag = false;
                        }
                    }
                }
                catch
                { }
            }));
        }
        #endregion

        #region

        private void AddHotArticle()
        {
            if (cefWebBrowser4.Address.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2760)) || cefWebBrowser4.Address.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2704)))
            {


                DataGridViewRow dgr = new DataGridViewRow();
                foreach (DataGridViewColumn dgc in dataGridView1.Columns)
                {
                    dgr.Cells.Add(dgc.CellTemplate.Clone() as DataGridViewCell);
                }

                //获取网页内容

                string html = GetHtml.WxHtml(cefWebBrowser4.Address);
                //获取标题
                int index_title_start = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15114));
                int index_title_end = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15144));
                string article_title = index_title_start < 0 || index_title_end - index_title_start < 53 ? "" : html.Substring(index_title_start + 15, index_title_end - index_title_start - 53).Trim();

                dgr.Cells[0].Value = DateTime.Now.ToString(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(15172));
                dgr.Cells[1].Value = article_title;
                dgr.Cells[2].Value = cefWebBrowser4.Address;
                dgr.Cells[3].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4268);
                dgr.Cells[4].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4280);
                dataGridView1.Rows.Insert(0, dgr);
                dataGridView1.ClearSelection();
                dataGridView1.Rows[0].Selected = true;
            }
        }
        #endregion
    }
}
