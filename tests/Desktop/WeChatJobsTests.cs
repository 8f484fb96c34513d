/*
 * Drives the desktop program's main window WeChat and its sign-in path from the test thread.
 * Private fields and protected handlers are reached by reflection, and the message loop is pumped
 * until an asynchronous browser or service result shows. Tests that need stored articles insert a
 * row into the encrypted SQLite file through Sql, open a window, and delete the row afterwards
 * even if the job fails. Script sent to the browser is read back by redirecting Console.Out around
 * the action. The static constructor runs before any of this: it fixes the base directory the
 * database path is built from and sets the proxy for the service calls.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using Xunit;

namespace Tests.Desktop
{
    // The jobs of the desktop program, each through WeChat as Program.Main joins it, against the
    // vendor stand-in (stubs/VendorService on 127.0.0.1:8070, which is also the HTTP proxy).
    public class WeChatJobsTests
    {
        /// <summary>
        /// Covers instance and static, public and non-public members, so one lookup finds private
        /// controls and static settings alike.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private const string Password = "YOUR_DB_PASSWORD";
        /// <summary>
        /// Plain concatenation, so it relies on the trailing '/' the static constructor ensures: a
        /// base of /x/bin would otherwise give /x/bingraberdb/graber.db.
        /// </summary>
        private static string Db => AppDomain.CurrentDomain.BaseDirectory + "graberdb/graber.db";

        static WeChatJobsTests()
        {
            // Under Mono, xunit's app domain has no '/' at the end of its base directory, unlike the
            // program's own start; WeChat.Panels.cs appends the database path to it.
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
            {
                ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", Any).GetValue(AppDomain.CurrentDomain)).ApplicationBase += "/";
            }
            // As Program.Main does, for the service calls in WeChat_Load.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            if (Environment.GetEnvironmentVariable("http_proxy") == null)
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8070");
            }
        }

        /// <summary>
        /// Pass a null owner for static fields. A wrong name leaves GetField null and throws
        /// NullReferenceException, and a wrong T throws InvalidCastException.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)typeof(WeChat).GetField(name, Any).GetValue(owner);

        /// <summary>
        /// PerformClick raises Click only when the button can be selected, so the window must be
        /// shown and the button visible and enabled; Open shows the form first for this reason.
        /// </summary>
        private static void Click(WeChat w, string button) => Get<Button>(w, button).PerformClick();

        /// <summary>
        /// The protected On… method is looked up by the exact runtime type of e. A MouseEventArgs
        /// finds OnMouseClick(MouseEventArgs), and EventArgs.Empty finds OnClick(EventArgs).
        /// Exceptions from handlers arrive wrapped in TargetInvocationException.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, Any, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        /// <summary>
        /// Runs queued window messages every 10 ms for up to 30 seconds. The final call to done
        /// counts a condition that turned true just at the deadline.
        /// </summary>
        private static bool Pump(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            return done();
        }

        // What the Chromium stand-in writes for ExecuteJavaScript while action runs.
        private static string Sent(Action action)
        {
            TextWriter old = Console.Out;
            var sent = new StringWriter();
            Console.SetOut(sent);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so output after an action that throws is not captured.
                Console.SetOut(old);
            }
            return sent.ToString();
        }

        private static int Sql(string password, string sql, params object[] values)
        {
            using (var conn = new SQLiteConnection("Data Source=" + Db + (password == null ? "" : ";Password=" + password)))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        // As Program.Main starts WeChat once LoginFrm has signed in.
        private static WeChat Open()
        {
            WeChat.offline_soft_version = "V" + typeof(WeChat).Assembly.GetName().Version;
            var w = new WeChat();
            w.Show();
            // One pass of the message loop lets work queued during Show run before the job starts.
            Application.DoEvents();
            return w;
        }

        private static void WithArticle(string title, string content, Action<WeChat> job)
        {
            // The row is deleted in finally by title, so the cleanup also removes any older row
            // left with the same title.
            Sql(Password, "insert into mtable (title, content) values (@p0, @p1)", title, content);
            try
            {
                using (WeChat w = Open())
                {
                    job(w);
                }
            }
            finally
            {
                // The program holds no lock on the database once the job is done.
                Sql(Password, "delete from mtable where title = @p0", title);
            }
        }

        [Fact]
        public void SignInThroughLoginFrmThenTheMainWindowWithItsFourTabs()
        {
            Exception failed = null;
            var main = new Thread(() =>
            {
                try
                {
                    typeof(WeChat).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                }
                catch (Exception e)
                {
                    failed = e;
                }
            });
            // The thread runs the program's own Main. Windows Forms needs an STA thread, and the
            // apartment state can only be set before Start.
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            WeChat w = null;
            Assert.True(SpinWait.SpinUntil(() =>
            {
                try
                {
                    // Application.OpenForms is read here while the program's thread may be adding
                    // forms, so enumeration can throw; that counts as not yet. The Visible filter
                    // skips a WeChat that has been created but not yet shown.
                    return (w = Application.OpenForms.OfType<WeChat>().FirstOrDefault(f => f.Visible)) != null;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }, 60000));
            string[] tabs = null;
            // The form belongs to the program's thread, so reading its tabs and closing it go
            // through Invoke. The Join below expects the close to end that thread.
            w.Invoke(new Action(() =>
            {
                tabs = Get<MaterialTabControl>(w, "materialTabControl1").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
                w.Close();
            }));
            Assert.True(main.Join(30000));
            Assert.Null(failed);
            Assert.Contains("我的个人中心", LoginFrm.htmlsource);
            Assert.Equal(new[] { "编辑器", "文章采集", "模板", "微信登录" }, tabs);
            // Program.Main gave the build's version: equal to the service's, so no update was offered.
            Assert.Equal(WeChat.online_soft_version, WeChat.offline_soft_version);
        }

        [Fact]
        public void WeChatLoadTakesTheServiceSettingsAndOffersTheUpdateWhenVersionsDiffer()
        {
            foreach (DialogResult answer in new[] { DialogResult.Cancel, DialogResult.OK })
            {
                // Differs from the service's version, so WeChat_Load offers the update; the loop
                // answers Cancel, then OK.
                WeChat.offline_soft_version = "V0.0.0.1";
                UpdateFrm offered = null;
                // A Windows Forms timer ticks only while messages are pumped, here inside the
                // modal UpdateFrm's loop. Setting DialogResult on a modal form closes it.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    offered = Application.OpenForms.OfType<UpdateFrm>().FirstOrDefault();
                    if (offered != null)
                    {
                        timer.Stop();
                        offered.DialogResult = answer;
                    }
                };
                timer.Start();
                using (var w = new WeChat())
                {
                    w.Show();
                    // If the dialog never came up, offered stays null and the next assert fails.
                    timer.Dispose();
                    Assert.NotNull(offered);
                    // OK closes the program for the update, Cancel goes on.
                    Assert.Equal(answer == DialogResult.Cancel, w.Visible);
                }
            }
            // Static fields keep what the last WeChat_Load set after the windows are disposed, so
            // other tests see these values too.
            Assert.Equal("V1.3.7.5", WeChat.online_soft_version);
            Assert.Equal("http://www.login-portal.example/download/setup.exe", WeChat.update_url);
            Assert.Equal("www.login-portal.example/gather?url=", Get<string>(null, "gatherapi"));
            Assert.Equal("http://www.login-portal.example/editor.html", Get<string>(null, "starturl"));
            Assert.Equal("search?q=热点", Get<string>(null, "sgkeywords"));
        }

        [Fact]
        public void SavedArticlesAreListedAndOneOpensIntoTheEditor()
        {
            WithArticle("saved-article", "<div>it's<br>one\ntwo&nbsp;</div>", w =>
            {
                Click(w, "button3");
                ListBox list = Get<ListBox>(w, "listBox2");
                Assert.Same(Get<Panel>(w, "panel13"), Get<Panel>(w, "panel9").Controls[0]);
                Assert.Contains("saved-article", list.Items.Cast<string>());
                list.SelectedItem = "saved-article";
                // With the single cover, then with several covers.
                foreach (bool several in new[] { false, true })
                {
                    // Set to false first, then true.
                    Get<RadioButton>(w, "radioButton1").Checked = several;
                    string sent = Sent(() => Raise(list, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                    // Traced from the stored content: the apostrophe is escaped, <br> becomes <p>,
                    // the newline becomes \n, and the div and &nbsp; are dropped.
                    Assert.Contains("m.innerHTML = 'it\\'s<p>one\\ntwo';", sent);
                    Assert.DoesNotContain("coversScript", sent);
                }
            });
            // The file is encrypted: without its password it is no database.
            Assert.Throws<SQLiteException>(() => Sql(null, "select count(*) from mtable"));
        }

        [Fact]
        public void SavedTitlesFillTheTitleField()
        {
            WithArticle("saved-title", "text", w =>
            {
                Click(w, "button4");
                ListBox list = Get<ListBox>(w, "listBox3");
                Assert.Same(Get<Panel>(w, "panel16"), Get<Panel>(w, "panel9").Controls[0]);
                list.SelectedItem = "saved-title";
                // The title list reacts to Click, while the article list above is raised through
                // OnMouseClick.
                Raise(list, "OnClick", EventArgs.Empty);
                Assert.Equal("saved-title", Get<MaterialSingleLineTextField>(w, "materialSingleLineTextField3").Text);
            });
        }

        [Fact]
        public void ThePageBridgeGivesScriptTheMethodsOfJsEventAndReportsFailedCalls()
        {
            // As RenderProcessHandler registers it.
            var jsEvent = new JsEvent();
            // Runs of whitespace are collapsed to one space, so the asserts don't depend on the
            // generator's line breaks or indentation.
            string code = Regex.Replace(CefJavaScriptEx.CreateJsCodeByObject(jsEvent, "jsevent"), @"\s+", " ");
            Assert.StartsWith("window.jsevent || (jsevent = {}); (function(){ ", code);
            Assert.Contains("jsevent.JS2C = function(arg0){ native function JS2C(arg0); return JS2C(arg0); };", code);
            Assert.EndsWith("})();", code);

            var handler = new CefJsV8Handler(jsEvent);
            Func<string, object[], string[]> execute = (name, values) =>
            {
                // Each CefV8Value is built through a non-public one-argument constructor. The last
                // two slots are output parameters that Invoke writes back into args: slot 3 is the
                // return value and slot 4 the exception message.
                var args = new object[] { name, null, values.Select(v => (CefV8Value)Activator.CreateInstance(typeof(CefV8Value), Any, null, new[] { v }, null)).ToArray(), null, null };
                Assert.True((bool)typeof(CefJsV8Handler).GetMethod("Execute", Any).Invoke(handler, args));
                return new[] { ((CefV8Value)args[3])?.GetStringValue(), (string)args[4] };
            };
            execute("set_MyParam", new object[] { 2.5 });
            // The value comes back through ToString in the current culture, so a culture with a
            // decimal comma expects "2,5".
            Assert.Equal(new[] { 2.5.ToString(), null }, execute("GetMyParam", new object[0]));
            // JS2C without its argument fails, and script is told.
            string[] failed = execute("JS2C", new object[0]);
            // JS2C takes one argument, as the generated code shows. Called with none, Execute
            // still returns true but gives no value and sets an exception message.
            Assert.Null(failed[0]);
            Assert.NotEmpty(failed[1]);
        }

        [Fact]
        public void TheFreePicturesPageGivesAPictureForEachEntryButTheBlankOnes()
        {
            using (WeChat w = Open())
            {
                string entry = "<img src=\"/static/blank.gif\" data-lazy=\" https://cdn.pixabay.example/{0}_340.jpg 1x\" alt=\"\">";
                string page = "<html lang=\"zh\"><body>" + string.Format(entry, "one") + string.Format(entry, "jpg_blank") + string.Format(entry, "two") + "</body></html>";
                typeof(WeChat).GetMethod("pixabaypic", Any).Invoke(w, new object[] { page });
                Assert.Equal(new[] { "https://cdn.pixabay.example/one_640.jpg", "https://cdn.pixabay.example/two_640.jpg" },
                    Get<Panel>(w, "picpanel").Controls.Cast<PictureBox>().Select(p => p.ImageLocation));
            }
        }

        [Fact]
        public void HotArticleBrowsersShowTheServiceKeywordsAndTheHotList()
        {
            using (WeChat w = Open())
            {
                CefWebBrowser hot = Get<CefWebBrowser>(w, "cefWebBrowser4");
                // The address is the service's keyword path appended to the hot-search host,
                // compared without percent-encoding.
                Assert.True(Pump(() => hot.Address == "https://hotsearch.example/search?q=热点"));
                Button restore = Get<Button>(w, "button7");
                // Hiding the restore button and reloading shows that loading the hot page is what
                // makes it visible again.
                restore.Hide();
                hot.Browser.GetMainFrame().LoadUrl(hot.Address);
                Assert.True(Pump(() => restore.Visible));
                Get<MaterialTabControl>(w, "materialTabControl1").SelectedTab = Get<TabPage>(w, "tabPage4");
                Panel panel7 = Get<Panel>(w, "panel7");
                CefWebBrowser page = Get<CefWebBrowser>(w, "cefWebBrowser3");
                Click(w, "button8");
                // button8 docks panel7 over its parent's whole client area, and button7 below
                // undocks it back to left 300.
                Assert.Equal(DockStyle.Fill, panel7.Dock);
                Assert.Equal(panel7.Parent.ClientSize, panel7.Size);
                // The query is the keyword's UTF-8 bytes percent-encoded.
                Assert.True(Pump(() => page.Address == "http://weixin.sogou.com/weixin?type=2&ie=utf8&s_from=input&query=%E7%83%AD%E7%82%B9"));
                Click(w, "button7");
                Assert.Equal(DockStyle.None, panel7.Dock);
                Assert.Equal(300, panel7.Left);
            }
        }

        [Fact]
        public void WeChatSignInPageOpensInTheEditor()
        {
            using (WeChat w = Open())
            {
                CefWebBrowser editor = Get<CefWebBrowser>(w, "cefWebBrowser1");
                Click(w, "button9");
                Assert.True(Pump(() => editor.Address == "https://mp.weixin.qq.com/"));
            }
        }

        [Fact]
        public void ALinkInTheGatheredListShowsItsArticleInTheOpenPreview()
        {
            using (WeChat w = Open())
            {
                DataGridView grid = Get<DataGridView>(w, "dataGridView1");
                grid.Rows.Add("1", "one", "https://mp.weixin.qq.com/s/one");
                grid.Rows.Add("2", "two", "https://mp.weixin.qq.com/s/two");
                // Column 2 of row 0 is the link cell. The click on row 1 below reuses the same
                // PrevFrm and only changes its address.
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, 0));
                PrevFrm preview = Application.OpenForms.OfType<PrevFrm>().Single();
                CefWebBrowser page = (CefWebBrowser)preview.Controls[0];
                Assert.True(Pump(() => page.Address == "https://mp.weixin.qq.com/s/one"));
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, 1));
                Assert.Same(preview, Application.OpenForms.OfType<PrevFrm>().Single());
                Assert.True(Pump(() => page.Address == "https://mp.weixin.qq.com/s/two"));
                // Closed here so no PrevFrm stays open when a later test looks one up with Single.
                preview.Close();
            }
        }

        [Fact]
        public void PanelButtonsBringUpTheirPanels()
        {
            using (WeChat w = Open())
            {
                // A control brought to the front moves to index 0 of its parent's Controls, so
                // index 0 is the panel on top.
                Func<string, bool> front = name => Get<Panel>(w, "panel9").Controls[0] == Get<Panel>(w, name);
                Panel pictures = Get<Panel>(w, "panel10");
                Click(w, "button3");
                Assert.True(front("panel13"));
                Click(w, "materialRaisedButton28");
                Assert.True(front("panel12"));
                Click(w, "button4");
                Assert.True(front("panel16"));
                Click(w, "materialRaisedButton26");
                Assert.True(front("panel12"));
                // button2 also sends window.sendContent() to the browser while it brings panel11
                // forward.
                string sent = Sent(() => Click(w, "button2"));
                Assert.True(front("panel11"));
                Assert.False(pictures.Visible);
                Assert.Contains("window.sendContent();", sent);
                Click(w, "materialRaisedButton21");
                Assert.True(front("panel12"));
                Click(w, "button5");
                Assert.True(front("panel10") && pictures.Visible);
                Assert.True(Get<Panel>(w, "panel14").Visible && !Get<Panel>(w, "panel19").Visible);
                // This button hides both the pictures panel and panel11.
                Click(w, "materialRaisedButton27");
                Assert.False(pictures.Visible || Get<Panel>(w, "panel11").Visible);
            }
        }

        [Fact]
        public void ResizingTheWindowMovesTheColourButtons()
        {
            using (WeChat w = Open())
            {
                w.Width = 900;
                // At width 900 the four buttons sit 20 px apart, from 810 to 870, all at top 36.
                Assert.Equal(new[] { 810, 830, 850, 870 }, Enumerable.Range(1, 4).Select(i => Get<Button>(w, "colorBtn" + i).Left));
                Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(36, Get<Button>(w, "colorBtn" + i).Top));
            }
        }
    }
}
