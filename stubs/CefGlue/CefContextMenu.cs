// Stand-in for Xilium.CefGlue's context menu types (CefContextMenuHandler, CefContextMenuParams,
// CefMenuModel) of Chromium Embedded. The stand-in shows no page and so opens no menu; a model just
// keeps its items.
using System.Collections.Generic;

namespace Xilium.CefGlue
{
    public abstract class CefContextMenuHandler
    {
        protected virtual void OnBeforeContextMenu(CefBrowser browser, CefFrame frame, CefContextMenuParams state, CefMenuModel model)
        {
        }
    }

    public sealed class CefContextMenuParams
    {
    }

    public sealed class CefMenuModel
    {
        private readonly List<KeyValuePair<int, string>> _items = new List<KeyValuePair<int, string>>();

        public bool Clear()
        {
            _items.Clear();
            return true;
        }

        public bool AddSeparator()
        {
            _items.Add(new KeyValuePair<int, string>(-1, null));
            return true;
        }

        public bool AddItem(int commandId, string label)
        {
            _items.Add(new KeyValuePair<int, string>(commandId, label));
            return true;
        }
    }
}
