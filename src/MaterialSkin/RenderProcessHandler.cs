using Xilium.CefGlue;

namespace MaterialSkin
{
    /// <summary>
    /// Render-process handler that BrowserApp hands out: once WebKit is up it makes a JsEvent callable
    /// from page script as "jsevent" (the editor page's sendContent calls jsevent.JS2C).
    /// </summary>
    internal sealed class RenderProcessHandler : CefRenderProcessHandler
    {
        protected override void OnWebKitInitialized()
        {
            JsEvent jsEvent = new JsEvent();
            CefRuntime.RegisterExtension("v8/jsevent", CefJavaScriptEx.CreateJsCodeByObject(jsEvent, "jsevent"), new CefJsV8Handler(jsEvent));
            base.OnWebKitInitialized();
        }
    }
}
