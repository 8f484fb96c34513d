// Stand-in for Xilium.CefGlue's runtime start (CefRuntime, CefMainArgs, CefSettings, CefApp,
// CefCommandLine, CefRenderProcessHandler) of Chromium Embedded. There is no native Chromium: the
// runtime runs in this one process, hands the application its command line and lets its render
// process handler register script extensions, which are kept but never run (no script engine).
using System;
using System.Collections.Generic;

namespace Xilium.CefGlue
{
    public sealed class CefMainArgs
    {
        public CefMainArgs(string[] args)
        {
            Args = args;
        }

        public string[] Args { get; private set; }
    }

    public sealed class CefSettings
    {
    }

    public sealed class CefCommandLine
    {
        private readonly Dictionary<string, string> _switches = new Dictionary<string, string>();

        public void AppendSwitch(string name)
        {
            AppendSwitch(name, string.Empty);
        }

        public void AppendSwitch(string name, string value)
        {
            _switches[name] = value;
        }
    }

    public abstract class CefApp
    {
        protected virtual void OnBeforeCommandLineProcessing(string processType, CefCommandLine commandLine)
        {
        }

        protected virtual CefRenderProcessHandler GetRenderProcessHandler()
        {
            return null;
        }

        internal void Start(CefCommandLine commandLine)
        {
            OnBeforeCommandLineProcessing(string.Empty, commandLine);
            CefRenderProcessHandler handler = GetRenderProcessHandler();
            if (handler != null) handler.WebKitInitialized();
        }
    }

    public abstract class CefRenderProcessHandler
    {
        protected virtual void OnWebKitInitialized()
        {
        }

        internal void WebKitInitialized()
        {
            OnWebKitInitialized();
        }
    }

    public static class CefRuntime
    {
        private static readonly Dictionary<string, KeyValuePair<string, CefV8Handler>> _extensions = new Dictionary<string, KeyValuePair<string, CefV8Handler>>();
        private static CefCommandLine _commandLine;

        /// <summary>Nothing native to load in the stand-in.</summary>
        public static void Load()
        {
        }

        /// <summary>Always the browser process here: returns -1, as Chromium does for it.</summary>
        public static int ExecuteProcess(CefMainArgs args, CefApp application, IntPtr windowsSandboxInfo)
        {
            return -1;
        }

        public static void Initialize(CefMainArgs args, CefSettings settings, CefApp application, IntPtr windowsSandboxInfo)
        {
            _commandLine = new CefCommandLine();
            if (application != null) application.Start(_commandLine);
        }

        public static bool RegisterExtension(string extensionName, string javascriptCode, CefV8Handler handler)
        {
            lock (_extensions) _extensions[extensionName] = new KeyValuePair<string, CefV8Handler>(javascriptCode, handler);
            return true;
        }

        public static void Shutdown()
        {
            lock (_extensions) _extensions.Clear();
            _commandLine = null;
        }
    }
}
