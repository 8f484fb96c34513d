// Stand-in for Xilium.CefGlue.WindowsForms (CefWebBrowser, LoadEndEventArgs, AddressChangedEventArgs)
// of Chromium Embedded. Plain: no rendering. Navigating (to StartUrl once the control is created, or
// by LoadUrl) fetches the page over HTTP with the system's proxy settings (http_proxy), then sets
// Address and raises AddressChanged and LoadEnd on the UI thread. The control paints a plain box
// showing its address.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Xilium.CefGlue.WindowsForms
{
    public sealed class LoadEndEventArgs : EventArgs
    {
        public LoadEndEventArgs(CefFrame frame)
        {
            Frame = frame;
        }

        public CefFrame Frame { get; private set; }
    }

    public sealed class AddressChangedEventArgs : EventArgs
    {
    }

    public class CefWebBrowser : Control
    {
        private string _pendingUrl;
        private int _navigation;

        public CefWebBrowser()
        {
            Browser = new CefBrowser(this);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public string StartUrl { get; set; }

        public CefBrowserSettings BrowserSettings { get; set; }

        public CefBrowser Browser { get; private set; }

        public string Address { get; private set; }

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        public event EventHandler<LoadEndEventArgs> LoadEnd;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            string url = _pendingUrl ?? StartUrl;
            _pendingUrl = null;
            if (!string.IsNullOrEmpty(url)) Navigate(url);
        }

        /// <summary>Fetches url on a worker thread; a later navigation supersedes an unfinished one.
        /// Before the control is created the url is kept and loaded once it is.</summary>
        internal void Navigate(string url)
        {
            int navigation = Interlocked.Increment(ref _navigation);
            if (!IsHandleCreated)
            {
                _pendingUrl = url;
                return;
            }
            new Thread(() =>
            {
                string source = Fetch(url);
                try
                {
                    BeginInvoke(new Action(() =>
                    {
                        if (navigation == _navigation) Loaded(url, source);
                    }));
                }
                catch (InvalidOperationException)
                {
                    // the control was closed meanwhile
                }
            }) { IsBackground = true }.Start();
        }

        private void Loaded(string url, string source)
        {
            CefFrame frame = Browser.GetMainFrame();
            frame.Loaded(url, source);
            Address = url;
            Invalidate();
            if (AddressChanged != null) AddressChanged(this, new AddressChangedEventArgs());
            if (LoadEnd != null) LoadEnd(this, new LoadEndEventArgs(frame));
        }

        private static string Fetch(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 15000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    // The charset named in Content-Type, else UTF-8 (Chromium sniffs; this does not).
                    Encoding encoding = Encoding.UTF8;
                    Match charset = Regex.Match(response.ContentType ?? string.Empty, @"charset=""?([\w-]+)", RegexOptions.IgnoreCase);
                    try
                    {
                        if (charset.Success) encoding = Encoding.GetEncoding(charset.Groups[1].Value);
                    }
                    catch (ArgumentException)
                    {
                    }
                    return new StreamReader(stream, encoding, true).ReadToEnd();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(Color.White);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Address ?? StartUrl ?? string.Empty, Font, new Point(4, 4), Color.Black);
        }
    }
}
