/*
 * Downloads a page as text with a plain GET request that presents a mobile browser user agent. The
 * two methods differ only in the user-agent string and in the encoding used to read the body.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace MaterialSkin
{
    class GetHtml
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string WxHtml(string url)
        {
            // Every failure is swallowed and returned as an empty string: a bad or null URL, a
            // timeout, or an error status, for which GetResponse throws WebException. Callers
            // therefore cannot tell an empty page from a failed request.
            try
            {
                HttpWebRequest MyHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                MyHttpWebRequest.Method = "GET";
                MyHttpWebRequest.UserAgent = "Mozilla/5.0 (iPhone; CPU iPhone OS 8_4 like Mac OS X) AppleWebKit/600.1.4 (KHTML, like Gecko) Mobile/12H143 MicroMessenger/6.3.4 NetType/WIFI Language/zh_CN";
                // Timeout is in milliseconds, so this is 10 seconds.
                MyHttpWebRequest.Timeout = 10000;
                using (HttpWebResponse MyHttpWebResponse = (HttpWebResponse)MyHttpWebRequest.GetResponse())
                {
                Stream myStream = MyHttpWebResponse.GetResponseStream();
                // Reads the body as UTF-8 unless a byte-order mark says otherwise. The charset in
                // the response headers is not consulted.
                StreamReader streamReader = new StreamReader(myStream, Encoding.UTF8, true);
                string content = streamReader.ReadToEnd();
                // Closing the reader also closes the response stream. The using block then
                // disposes the already-closed response, which has no further effect.
                streamReader.Close();
                MyHttpWebResponse.Close();
                return content;
                }
            }
            catch
            {
                return "";
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string WxHtml1(string url)
        {
            try
            {
                HttpWebRequest MyHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                MyHttpWebRequest.Method = "GET";
                MyHttpWebRequest.UserAgent = "Mozilla/5.0 (Linux; U; Android 2.2; en-us; Nexus One Build/FRF91) AppleWebKit/533.1 (KHTML, like Gecko) Version/4.0 Mobile Safari/533.1 MicroMessenger/4.3.2.216";
                MyHttpWebRequest.Timeout = 10000;
                using (HttpWebResponse MyHttpWebResponse = (HttpWebResponse)MyHttpWebRequest.GetResponse())
                {
                Stream myStream = MyHttpWebResponse.GetResponseStream();
                // On .NET Framework, Encoding.Default is the system ANSI code page, so the same
                // bytes may decode differently on another machine. A byte-order mark still
                // overrides it.
                StreamReader streamReader = new StreamReader(myStream, Encoding.Default, true);
                string content = streamReader.ReadToEnd();
                streamReader.Close();
                MyHttpWebResponse.Close();
                return content;
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
