// Stand-in for Xilium.CefGlue's browser and frame (CefBrowser, CefFrame, CefStringVisitor,
// CefBrowserSettings) of Chromium Embedded. No rendering and no script engine: a frame fetches its
// page over HTTP (with the system proxy settings) and keeps the text; scripts sent to it are written
// to standard output.
using System;
using Xilium.CefGlue.WindowsForms;

namespace Xilium.CefGlue
{
    public sealed class CefBrowserSettings
    {
    }

    public abstract class CefStringVisitor
    {
        protected abstract void Visit(string value);

        internal void Deliver(string value)
        {
            Visit(value);
        }
    }

    public sealed class CefBrowser
    {
        private readonly CefFrame _mainFrame;

        internal CefBrowser(CefWebBrowser host)
        {
            _mainFrame = new CefFrame(host);
        }

        public CefFrame GetMainFrame()
        {
            return _mainFrame;
        }
    }

    public sealed class CefFrame
    {
        private readonly CefWebBrowser _host;
        private string _source = string.Empty;

        internal CefFrame(CefWebBrowser host)
        {
            _host = host;
        }

        public bool IsMain { get { return true; } }

        public string Url { get; private set; }

        public void LoadUrl(string url)
        {
            _host.Navigate(url);
        }

        /// <summary>Runs nothing: writes the script and this frame's URL to standard output.</summary>
        public void ExecuteJavaScript(string code, string url, int line)
        {
            Console.Out.WriteLine("ExecuteJavaScript " + url + ":" + line);
            Console.Out.WriteLine(code);
            Console.Out.Flush();
        }

        /// <summary>Hands the fetched page text to the visitor ("" when the fetch failed).</summary>
        public void GetSource(CefStringVisitor visitor)
        {
            visitor.Deliver(_source);
        }

        internal void Loaded(string url, string source)
        {
            Url = url;
            _source = source;
        }
    }
}
