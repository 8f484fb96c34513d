/*
 * A COM-visible object whose public members can be exposed to page script. It holds one parameter
 * value and renders array values as a bracketed list of quoted strings. It also sends a string to
 * another top-level window through WM_COPYDATA.
 */
using System;
using System.Text;
using Xilium.CefGlue;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MaterialSkin
{
    [ComVisible(true)]
    public class JsEvent
    {
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, // handle to destination window 
                                              int Msg, // message 
                                              int wParam, // first message parameter 
                                              ref COPYDATASTRUCT lParam // second message parameter 
          );
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
        public static string mmstr = string.Empty;
        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT layout. lpData is marshaled as a NUL-terminated ANSI
        /// string, so the receiver gets a pointer to a temporary copy.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object myParam;

        public object MyParam
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            { return myParam; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            { myParam = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object GetMyParam()
        {
            // MyParam must be set, because a null value throws at GetType. An array must be
            // castable to object[] (a string[] is, an int[] is not) and hold no nulls, since each
            // element is converted with ToString. For example, {"a", 1} gives the string
            // ["a","1"], and a non-array value is returned as it is.
            if (MyParam.GetType().IsArray)
            {
                string ret = "[";
                object[] objs = (object[])MyParam;

                for (int i = 0; i < objs.Length; i++)
                {
                    ret = ret + "\"" + objs[i].ToString() + "\"";
                    if (i < objs.Length - 1)
                    {
                        ret = ret + ",";
                    }

                }
                ret = ret + "]";

                return ret;
            }
            else
                return MyParam;
        }


        string lpic = System.Windows.Forms.Application.StartupPath+"\\皮肤";
        string pvurl = System.Windows.Forms.Application.StartupPath + "\\新建文件夹\\index.html";


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void JS2C(string dir)
        {
            // A null dir does nothing, not even the window lookup.
            if (dir != null)
            {
                // Finds a top-level window by its title alone, since the class name is passed as
                // null.
                int hWnd = FindWindow(null, "mm_setup");

                if (hWnd == 0)
                {
                    System.Windows.Forms.MessageBox.Show("目标未启动!");
                    return;
                }
                // 构建COPYDATASTRUCT结构体变量.
                // WM_COPYDATA 的 dwData 参数.
                byte[] bytes = System.Text.Encoding.Default.GetBytes(dir);
                // cbData counts the bytes in the system ANSI encoding plus one for the terminating
                // NUL that LPStr marshaling adds, so "abc" gives 4.
                int len = bytes.Length;
                COPYDATASTRUCT cds;
                cds.dwData = (IntPtr)1;
                // WM_COPYDATA 的 cbData 参数.
                cds.cbData = len + 1;
                // WM_COPYDATA 的 lpData 参数.
                cds.lpData = dir;
                // 0x4A is WM_COPYDATA. SendMessage blocks until the target window has handled the
                // message, and the marshaled copy of lpData is valid only during the call. The
                // return value is ignored.
                SendMessage(hWnd, 0x4A, 0, ref cds);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JsEvent()
        {
        }




    }
}
