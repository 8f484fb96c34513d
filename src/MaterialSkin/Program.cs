using System;
using System.Windows.Forms;

namespace MaterialSkin
{
    /// <summary>
    /// CefApp that adds browser command-line switches and hands out the render-process handler.
    /// </summary>
    internal sealed class DemoApp : Xilium.CefGlue.CefApp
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
        public DemoApp()
            : base()
        {
            // Created once here, so every GetRenderProcessHandler call returns the same instance.
            _renderProcessHandler = new RenderProcessHandler();
        }
    }
}
