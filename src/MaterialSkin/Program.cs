using System;
using System.Windows.Forms;

[assembly: System.Reflection.AssemblyVersion("1.3.7.5")]

namespace MaterialSkin
{
    /// <summary>
    /// CefApp that adds browser command-line switches and hands out the render-process handler.
    /// </summary>
    internal sealed class BrowserApp : Xilium.CefGlue.CefApp
    {
        private Xilium.CefGlue.CefRenderProcessHandler _renderProcessHandler;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnBeforeCommandLineProcessing(string processType, Xilium.CefGlue.CefCommandLine commandLine)
        {
            // The profile sits under "data" in the current working directory rather than beside
            // the executable, so it changes with the launch directory.
            commandLine.AppendSwitch("user-data-dir", Environment.CurrentDirectory + "/data");
            commandLine.AppendSwitch("Context-menu", "DisableReload");
            commandLine.AppendSwitch("disable-resize");
            commandLine.AppendSwitch("disable-drag");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Xilium.CefGlue.CefRenderProcessHandler GetRenderProcessHandler()
        {
            return _renderProcessHandler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BrowserApp()
            : base()
        {
            // Created once here, so every GetRenderProcessHandler call returns the same instance.
            _renderProcessHandler = new RenderProcessHandler();
        }
    }

    internal static class Program
    {
        /// <summary>
        /// Starts the Chromium runtime with BrowserApp, signs in through LoginFrm and, when that ends
        /// with OK, runs WeChat; the runtime is shut down at exit.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Xilium.CefGlue.CefRuntime.Load();
            Xilium.CefGlue.CefMainArgs mainArgs = new Xilium.CefGlue.CefMainArgs(args);
            BrowserApp app = new BrowserApp();
            if (Xilium.CefGlue.CefRuntime.ExecuteProcess(mainArgs, app, IntPtr.Zero) != -1)
            {
                return;
            }
            Xilium.CefGlue.CefRuntime.Initialize(mainArgs, new Xilium.CefGlue.CefSettings(), app, IntPtr.Zero);
            WeChat.offline_soft_version = "V" + typeof(Program).Assembly.GetName().Version;
            // Under Mono an asynchronous HttpWebRequest (as WCF sends WeChat_Load's service calls)
            // may finish through the UI thread's context, which those calls block until they time out.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Application.EnableVisualStyles();
            if (new LoginFrm().ShowDialog() == DialogResult.OK)
            {
                Application.Run(new WeChat());
            }
            Xilium.CefGlue.CefRuntime.Shutdown();
        }
    }
}
