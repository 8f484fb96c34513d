// Stand-in for Xilium.CefGlue's runtime start (CefRuntime, CefMainArgs, CefSettings, CefApp,
// CefCommandLine, CefRenderProcessHandler) of Chromium Embedded. There is no native Chromium: the
// runtime runs in this one process, hands the application its command line and lets its render
// process handler register script extensions, which are never run (no script engine).
using System;

namespace Xilium.CefGlue
{
    public sealed class CefMainArgs
    {
        public CefMainArgs(string[] args)
        {
        }
    }

    public sealed class CefSettings
    {
    }

    public sealed class CefCommandLine
    {
        public void AppendSwitch(string name)
        {
            AppendSwitch(name, string.Empty);
        }

        public void AppendSwitch(string name, string value)
        {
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
            if (application != null) application.Start(new CefCommandLine());
        }

        public static bool RegisterExtension(string extensionName, string javascriptCode, CefV8Handler handler)
        {
            return true;
        }

        public static void Shutdown()
        {
        }
    }
}
