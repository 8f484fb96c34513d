/*
 * Crawls a site breadth-first from one start URL and writes each fetched page's href, cleaned text
 * and title into a SQL Server table. Crawl downloads the start page, then CrawlStoredLinks walks
 * LinkTable as a growing queue, and each page reached adds its own links to it. All methods share
 * the instance fields PageContent, BaseUrl, Title, LinkCount and the two DataTables, so the steps
 * for a page must run in order: set BaseUrl, ExtractLinks, ExtractTitle, then CleanContent. Page
 * rows build up in memory and are inserted only after crawling ends.
 */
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
        /// <summary>
        /// Counts rows actually added to LinkTable, so it always equals LinkTable's row count and
        /// is the loop bound in CrawlStoredLinks.
        /// </summary>
        public int LinkCount = 0;                    //抓取计数
        public string PageContent;                   //当前页面内容
        public string Title;                         //页面标题
        public DataTable LinkTable;                  //链接表
        public DataTable PageTable;                  //内容表
        public PageCrawler(string startUrl, int maxDepth, int threadId) {
            BaseUrl = "";
            StartUrl = startUrl;
            MaxDepth = maxDepth;
            ThreadId = threadId;
        }
        public void ExtractLinks(int depth) {                   //取得页面中的连接
            // Captures the href up to a quote, space or '>' and the anchor text; the text group is
            // matched but never read here.
            string pattern = @"<a[^>]+?href=""?(?<href>[^>""" + "(\"\\s*TARGET=)]*)(\"\\s*TARGET=(.*))?\"?[^>]*>(?<text>(?!</a>).*?)</a>";
            Regex regex = new Regex(pattern, RegexOptions.Compiled);
            MatchCollection matches = regex.Matches(PageContent);
            for (int i = 0; i < matches.Count; i++) {
                try {
                    DataRow newRow = LinkTable.NewRow();
                    string href = matches[i].Groups["href"].Value;
                    // Skips empty and '#' links; duplicates are dropped further down when the
                    // unique href column throws on Add.
                    if (href != "" && href != "#") {
                        if (href.Length >= 7) {
                            string scheme = href.Substring(0, 7);
                            if (scheme != "http://") href = ResolveUrl(BaseUrl, href);
                            // The mailto check comes after resolving, but continue discards the
                            // link either way.
                            if (scheme == "mailto:") {
                                continue;
                            }
                        } else href = ResolveUrl(BaseUrl, href);
                        newRow["href"] = href;
                        // The id column holds the link's depth, one more than the page it was
                        // found on.
                        newRow["id"] = depth + 1;
                        LinkTable.Rows.Add(newRow);
                        LinkCount++;
                    }
                } catch { continue; }
            }
        }
        public void CleanContent() {
            PageContent = Regex.Replace(PageContent, "<SCRIPT[^>]*?>.*?</SCRIPT>", "", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
            PageContent = PageContent.Replace("  ", "");
            // Tags are stripped only after the title is read, which is why ExtractTitle has to run
            // first.
            PageContent = Regex.Replace(PageContent, @"<(.[^>]*)>", "", RegexOptions.Compiled | RegexOptions.Singleline);
            // Each match is a run of CJK ideographs followed by one word character, so joining the
            // matches keeps only word characters: "Hi, 你好!" becomes "Hi你好".
            Regex words = new Regex(@"([\u4e00-\u9fa5]*[\w])");
            MatchCollection matches = words.Matches(PageContent);
            PageContent = "";
            for (int i = 0; i < matches.Count; i++) PageContent += matches[i].Groups[0].Value;
        }
        public string GetBaseDirectory(string url) {
            bool isDirectory;
            int pos = url.IndexOf("#");
            if (pos != -1) url = url.Substring(0, pos);
            Uri u = new Uri(url);
            string path = u.AbsolutePath;
            if ((path.LastIndexOf(".") >= path.LastIndexOf("/")) || (path.IndexOf(".") != -1)) isDirectory = path == "/"; else isDirectory = true;
            if (isDirectory) {
                if (url.LastIndexOf("/") == url.Length - 1) return url; else return url + "/";
            } else return url.Substring(0, url.LastIndexOf("/") + 1);
        }
        public string DownloadPage(string url) {                                 //根据URL返回内容
            // Only URLs that CheckUrl labels ".shtml" are fetched; every other URL yields an empty
            // string, which callers treat as "skip".
            if (CheckUrl(url) != ".shtml") return ""; else {
                string content;
                try {
                    Uri u = new Uri(url); Console.WriteLine(url);
                    WebRequest request = WebRequest.Create(url);
                    request.Timeout = AppConfig.p;
                    using (WebResponse response = request.GetResponse())
                    if (u.Equals(response.ResponseUri)) {
                        Stream stream = response.GetResponseStream();                          // 声名一个 Stream 并 把返回的网页内容写进Stream 返回
                        StreamReader reader = new StreamReader(stream, Encoding.Default);   //声名一个StreamReader
                        content = reader.ReadToEnd();
                        response.Close(); stream.Close(); reader.Close();
                        // Lowercasing makes the lowercase "<title>" pattern and the case-sensitive
                        // link pattern match pages written in uppercase.
                        content = content.ToLower();
                    } else {
                        Console.WriteLine("重定向URL[{0}]到URL[{1}],取消对原URL的抓取请求。", url, response.ResponseUri);
                        return "";
                    }
                } catch {
                    Console.WriteLine("线程ID: " + ThreadId + " Error: " + url);
                    content = "";
                }
                return content;
            }
        }
        public void ExtractTitle() {                             //取得标题
            // Without Singleline, a title broken across lines does not match and Title becomes
            // empty.
            Regex titlePattern = new Regex(@"<title>(.*)</title>", RegexOptions.Compiled);
            Match title = titlePattern.Match(PageContent);
            if (title.Success) Title = title.Groups[1].Value;
            else Title = "";
        }
        public string CheckUrl(string url) {               //取得URL 后缀
            string result;
            try {
                string extension = "";
                Uri u = new Uri(url);
                string path = u.AbsolutePath;                 //获取url 文件名
                if (path.LastIndexOf(".") == path.Length - 1) return ".notfind";
                if (path.IndexOf(".") == -1) return "";
                int pos = path.LastIndexOf(".");
                // Takes exactly three characters after the last dot, so "shtml" gives "sht" and
                // "html" gives "htm", both found in the list below; a shorter extension such as
                // "js" makes Substring throw and the catch returns "".
                extension = path.Substring(pos + 1, 3);
                if (extension == "") return ".notdir";
                string wanted = ">shtml>jsp>php>";       //定义需要抓取文件类型(突破文件扩展名的限制)
                if (wanted.IndexOf(extension) != -1) return ".shtml";
                else result = "";
            } catch { result = ""; }
            return result;
        }
        public string ResolveUrl(string pageUrl, string url) {                     //根据当前页地址与上级页面url地址返回新的URl地址
            try {
                Uri page = new Uri(pageUrl);
                // Relative URLs combine with pageUrl; absolute ones replace it, and an invalid
                // pageUrl makes the method return "".
                Uri resolved = new Uri(page, url);
                return resolved.ToString();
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
            // The start page goes through the same CheckUrl filter, so a start URL without a
            // matching extension ends the crawl right away.
            PageContent = DownloadPage(StartUrl);
            if (PageContent == "") {
                Console.WriteLine("重定向默认都为前台页面，退出");
                Connection.Dispose(); LinkTable.Clear(); PageTable.Clear();
            } else {
                // Links found on the start page are stored at depth 1.
                BaseUrl = GetBaseDirectory(StartUrl); ExtractLinks(0);
                ExtractTitle(); CleanContent();
                DataRow newRow = PageTable.NewRow();
                newRow["href"] = StartUrl; newRow["content"] = PageContent;
                newRow["webtitle"] = Title; PageTable.Rows.Add(newRow);
                PageTable.AcceptChanges();
                // All crawling finishes before any insert, so every page's text stays in PageTable
                // until this point.
                CrawlStoredLinks();
                SqlCommand myCmd = new SqlCommand(); myCmd.Connection = Connection;
                string cmdSql = ""; AppConfig.n[ThreadId] = 0;
                foreach (DataRow rt in PageTable.Rows) {       //内容表
                    try {
                        // The table name is concatenated into the SQL, while the three values go
                        // in as parameters.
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
                        // The per-thread slot reset above rises only after an insert succeeds, so
                        // a failed row is logged and skipped without being counted.
                        AppConfig.n[ThreadId]++;
                    } catch { Console.WriteLine("线程ID: " + ThreadId + " Error: " + rt["href"]); continue; }
                }
                PageTable.Clear(); LinkTable.Clear(); LinkTable.Dispose(); PageTable.Dispose(); myCmd.Dispose(); Connection.Dispose();
            }
        }
        public void CrawlStoredLinks() {                                 //开始存档
            int fetched = 0;
            // LinkCount is re-read on every pass, so links that ExtractLinks adds during the loop
            // are visited in the same run, in breadth-first order.
            for (int t = 0; t < LinkCount; t++) {
                int depth = int.Parse(LinkTable.Rows[t]["id"].ToString());
                // The limit check comes before each fetch; with a configured value of 10, the loop
                // returns after 9 pages from links.
                if (fetched > AppConfig.q - 2) return;
                // With MaxDepth 3, depth-1 links are fetched and searched for more links; depth-2
                // links are fetched but not searched, since 2 is above MaxDepth - 2.
                if (depth <= MaxDepth - 1) {
                    string url = LinkTable.Rows[t]["href"].ToString();
                    PageContent = DownloadPage(url);
                    if (PageContent != "") {
                        BaseUrl = GetBaseDirectory(url);
                        if (depth <= MaxDepth - 2) ExtractLinks(depth);
                        ExtractTitle(); CleanContent();
                        // t is always below LinkCount here, so the division never has a zero
                        // divisor.
                        Console.WriteLine("[线程 " + ThreadId + "! 处理队列条数: " + depth + " 占总队列:" + t * 100 / LinkCount + "% 处理URL:" + url);
                        DataRow newRow = PageTable.NewRow();
                        newRow["href"] = url;
                        newRow["content"] = PageContent;
                        newRow["webtitle"] = Title;
                        PageTable.Rows.Add(newRow);
                        fetched++;
                        GC.Collect();
                    }
                }
            }
        }
    }
}
