namespace landelia {
    using System;
    using System.IO;
    using System.Net;
    using System.Data;
    using System.Text;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;
    public class PageCrawler {
        public string StartUrl;
        public int MaxDepth;
        public int ThreadId;
        public SqlConnection Connection;             //数据
        public string BaseUrl;                       //原页面
        public int LinkCount = 0;                    //抓取计数
        public string PageContent;                   //当前页面内容
        public string Title;                         //页面标题
        public DataTable LinkTable;                  //链接表
        public DataTable PageTable;                  //内容表
        public PageCrawler(string url1, int le1, int thid2) {
            BaseUrl = "";
            StartUrl = url1;
            MaxDepth = le1;
            ThreadId = thid2;
        }
        public void ExtractLinks(int pid) {                   //取得页面中的连接
            string re1String = @"<a[^>]+?href=""?(?<href>[^>""" + "(\"\\s*TARGET=)]*)(\"\\s*TARGET=(.*))?\"?[^>]*>(?<text>(?!</a>).*?)</a>";
            Regex regex = new Regex(re1String, RegexOptions.Compiled);
            MatchCollection matches = regex.Matches(PageContent);
            for (int i = 0; i < matches.Count; i++) {
                try {
                    DataRow newRow = LinkTable.NewRow();
                    string addhref = matches[i].Groups["href"].Value.ToString();
                    if (addhref != "" && addhref != "#") {
                        if (addhref.Length >= 7) {
                            string hh = addhref.Substring(0, 7);
                            if (hh != "http://") addhref = ResolveUrl(BaseUrl, addhref);
                            if (hh == "mailto:") {
                                continue;
                            }
                        } else addhref = ResolveUrl(BaseUrl, addhref);
                        newRow["href"] = addhref;
                        newRow["id"] = pid + 1;
                        LinkTable.Rows.Add(newRow);
                        LinkCount++;
                    }
                } catch { continue; }
            }
        }
        public void CleanContent() {
            PageContent = PageContent.Replace("®", "®");
            PageContent = Regex.Replace(PageContent, "<SCRIPT[^>]*?>.*?</SCRIPT>", "", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
            PageContent = PageContent.Replace("  ", "");
            PageContent = Regex.Replace(PageContent, @"<(.[^>]*)>", "", RegexOptions.Compiled | RegexOptions.Singleline);
            Regex rg = new Regex(@"([\u4e00-\u9fa5]*[\w])");
            MatchCollection matches = rg.Matches(PageContent);
            PageContent = "";
            for (int i = 0; i < matches.Count; i++) PageContent += matches[i].Groups[0].Value;
        }
        public string GetBaseDirectory(string url2) {
            bool urlflag;
            int pos = url2.IndexOf("#");
            if (pos != -1) url2 = url2.Substring(0, pos);
            Uri u = new Uri(url2);
            string stru = u.AbsolutePath;
            if ((stru.LastIndexOf(".") >= stru.LastIndexOf("/")) || (stru.IndexOf(".") != -1)) urlflag = (stru != "/" ? false : true); else urlflag = true;
            if (urlflag) {
                if (url2.LastIndexOf("/") == url2.Length - 1) return url2; else return url2 + "/";
            } else return url2.Substring(0, url2.LastIndexOf("/") + 1);
        }
        public string DownloadPage(string url) {                                 //根据URL返回内容
            if (CheckUrl(url) != ".shtml") return ""; else {
                string str;
                string url1 = "";
                try {
                    Uri u = new Uri(url); Console.WriteLine(url);
                    WebRequest wq = WebRequest.Create(url);
                    wq.Timeout = AppConfig.p;
                    using (WebResponse wr = wq.GetResponse())
                    if (u.Equals(wr.ResponseUri)) {
                        string header = wr.Headers.ToString().ToLower();
                        Stream s1 = wr.GetResponseStream();                          // 声名一个 Stream 并 把返回的网页内容写进Stream 返回
                        StreamReader sr = new StreamReader(s1, Encoding.Default);   //声名一个StreamReader
                        url1 = sr.ReadToEnd();
                        wr.Close(); s1.Close(); sr.Close();
                        url1 = url1.ToLower();
                        str = url1;
                    } else {
                        Console.WriteLine("重定向URL[{0}]到URL[{1}],取消对原URL的抓取请求。", url, wr.ResponseUri);
                        return "";
                    }
                } catch {
                    Console.WriteLine("线程ID: " + ThreadId + " Error: " + url);
                    str = "";
                }
                return str;
            }
        }
        public void ExtractTitle() {                             //取得标题
            Regex r1 = new Regex(@"<title>(.*)</title>", RegexOptions.Compiled);
            Match title = r1.Match(PageContent);
            if (title.Success) Title = title.Groups[1].Value;
            else Title = "";
        }
        public string CheckUrl(string url1) {               //取得URL 后缀
            string strPrefix;
            try {
                string strPostfix = "";
                Uri u = new Uri(url1);
                string path = u.AbsolutePath;                 //获取url 文件名
                if (path.LastIndexOf(".") == path.Length - 1) return ".notfind";
                string geturlID = ".";
                if (path.IndexOf(geturlID) == -1) return "";
                int pos = path.LastIndexOf(".");
                strPostfix = path.Substring(pos + 1, 3);
                if (strPostfix == "") return ".notdir";
                string ext = ">shtml>jsp>php>";       //定义需要抓取文件类型(突破文件扩展名的限制)
                if (ext.IndexOf(strPostfix) != -1) return ".shtml";
                else strPrefix = "";
            } catch { strPrefix = ""; }
            return strPrefix;
        }
        public string ResolveUrl(string oldurl, string Url) {                     //根据当前页地址与上级页面url地址返回新的URl地址
            try {
                Uri u1 = new Uri(oldurl);
                Uri u2 = new Uri(u1, Url);
                return u2.ToString();
            } catch { return ""; }
        }
        public void Crawl() {          //往数据中添加抓取来的数据
            string connString = "server=" + AppConfig.f + ";database=" + AppConfig.c + ";uid=" + AppConfig.c481dbe8dc50af3f + ";pwd=" + AppConfig.f27210aa9fd0ecaf + ";";
            Connection = new SqlConnection(connString);
            Connection.Open();
            LinkTable = new DataTable("tables");
            DataColumn dc1 = new DataColumn(); //链接表
            dc1.DataType = System.Type.GetType("System.String");
            dc1.ColumnName = "href";
            dc1.Unique = true;
            LinkTable.Columns.Add(dc1);
            DataColumn dc2 = new DataColumn();
            dc2.DataType = System.Type.GetType("System.Int32");
            dc2.ColumnName = "id";
            LinkTable.Columns.Add(dc2);
            PageTable = new DataTable("tables1");
            DataColumn dc3 = new DataColumn();  //文章表
            dc3.DataType = System.Type.GetType("System.String");
            dc3.ColumnName = "href";
            PageTable.Columns.Add(dc3);
            DataColumn dc4 = new DataColumn();
            dc4.DataType = System.Type.GetType("System.String");
            dc4.ColumnName = "content";
            PageTable.Columns.Add(dc4);         //页面内容 
            DataColumn dc5 = new DataColumn();
            dc5.DataType = System.Type.GetType("System.String");
            dc5.ColumnName = "webtitle";
            PageTable.Columns.Add(dc5);         //页面标题 
            PageContent = DownloadPage(StartUrl);
            if (PageContent == "") {
                Console.WriteLine("重定向默认都为前台页面，退出");
                Connection.Dispose(); LinkTable.Clear(); PageTable.Clear();
            } else {
                BaseUrl = GetBaseDirectory(StartUrl); ExtractLinks(0);
                ExtractTitle(); CleanContent();
                DataRow newRow = PageTable.NewRow();
                newRow["href"] = StartUrl; newRow["content"] = PageContent;
                newRow["webtitle"] = Title; PageTable.Rows.Add(newRow);
                PageTable.AcceptChanges();
                CrawlStoredLinks();
                SqlCommand myCmd = new SqlCommand(); myCmd.Connection = Connection;
                string cmdSql = ""; AppConfig.n[ThreadId] = 0;
                foreach (DataRow rt in PageTable.Rows) {       //内容表
                    try {
                        cmdSql = "insert into [" + AppConfig.a5886b2a445f53f4 + "]([href],[contents],[webtitle])" +
                            " values (@href,@contents,@webtitle)";
                        myCmd.CommandText = cmdSql;
                        myCmd.Parameters.Clear();
                        myCmd.Parameters.AddWithValue("@href", rt["href"].ToString());
                        myCmd.Parameters.AddWithValue("@contents",
                            rt["content"].ToString().Replace("'48x48.ico'", "").Replace("rgba(0, 0, 0, 0.5)", "transparent").Replace(
                            "rgba(255, 255, 255, 0.6)", "transparent"));
                        myCmd.Parameters.AddWithValue("@webtitle", rt["webtitle"].ToString());
                        myCmd.ExecuteNonQuery();
                        AppConfig.n[ThreadId]++;
                    } catch { Console.WriteLine("线程ID: " + ThreadId + " Error: " + rt["href"]); continue; }
                }
                PageTable.Clear(); LinkTable.Clear(); LinkTable.Dispose(); PageTable.Dispose(); myCmd.Dispose(); Connection.Dispose();
            }
        }
        public void CrawlStoredLinks() {                                 //开始存档
            int my_num = 0;
            for (int t = 0; t < LinkCount; t++) {
                int level2 = int.Parse(LinkTable.Rows[t]["id"].ToString());
                if (my_num > AppConfig.q - 2) return;
                if (level2 <= MaxDepth - 1) {
                    string tempurl = LinkTable.Rows[t]["href"].ToString();
                    PageContent = DownloadPage(tempurl);
                    if (PageContent != "") {
                        BaseUrl = GetBaseDirectory(tempurl);
                        if (level2 <= MaxDepth - 2) ExtractLinks(level2);
                        ExtractTitle(); CleanContent();
                        Console.WriteLine("[线程 " + ThreadId + "! 处理队列条数: " + level2 + " 占总队列:" + t * 100 / LinkCount + "% 处理URL:" + tempurl);
                        DataRow newRow = PageTable.NewRow();
                        newRow["href"] = tempurl;
                        newRow["content"] = PageContent;
                        newRow["webtitle"] = Title;
                        PageTable.Rows.Add(newRow);
                        my_num++;
                        GC.Collect();
                    }
                }
            }
        }
    }
}
