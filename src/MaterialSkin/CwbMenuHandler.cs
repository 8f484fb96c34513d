/*
 * Rebuilds the Chromium context menu from the host control's WinForms ContextMenu each time one is
 * about to open, replacing the browser's default entries.
 */
using System.Collections.Generic;

using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace MaterialSkin
{
    class CwbMenuHandler : CefContextMenuHandler
    {
        CefWebBrowser webBrowser;

        /// <summary>
        /// Pairs each command id handed to CEF with its MenuItem. It is rebuilt on every menu open.
        /// </summary>
        List<CommandItem> commandItems;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CwbMenuHandler(CefWebBrowser browser)
        {
            commandItems = new List<CommandItem>();
            webBrowser = browser;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnBeforeContextMenu(CefBrowser browser, CefFrame frame, CefContextMenuParams state, CefMenuModel model)
        {
            // Clearing both lists first hides Chromium's default entries and drops ids left over
            // from the previous menu.
            model.Clear();
            commandItems.Clear();
            // Ids are given out in item order from 1001. A "-" item becomes a separator but still
            // uses an id and an entry, so the nth MenuItem always gets id 1000+n.
            int index = 1001;
            // Without a ContextMenu, the model is left with no items.
            if (webBrowser.ContextMenu != null)
            {
                foreach (System.Windows.Forms.MenuItem item in webBrowser.ContextMenu.MenuItems)
                {
                    if (item.Text == "-") model.AddSeparator();
                    else model.AddItem(index, item.Text);

                    CommandItem ci = new CommandItem();
                    ci.id = index;
                    ci.item = item;
                    commandItems.Add(ci);
                    index++;

                }
            }
            base.OnBeforeContextMenu(browser, frame, state, model);
        }
    }
    class CommandItem
    {
        public int id;
        public System.Windows.Forms.MenuItem item;
    }
}
