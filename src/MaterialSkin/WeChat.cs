/*
 * Main skinned window that gets its settings from a web service at load, offers an update when the
 * online version differs from the local one, and fills a grid and a list view with links found by
 * regex in downloaded HTML. Category buttons call Url_Handler to fetch five result pages for a
 * fixed keyword, then hand the joined HTML to Url_Add, which fills dataGridView1. The static
 * tplurl is shared between the load handler, Thread_Tpl and the tab handler: it first holds an
 * address, then the text fetched from it, and the tab handler parses that text into listView1.
 * Worker methods catch and drop their own exceptions, so a failed fetch leaves the fields as they
 * were.
 */
using MaterialSkin.Controls;
using MaterialSkin.Service;
using MaterialSkin.SQLite;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xilium.CefGlue.WindowsForms;

namespace MaterialSkin
{
	public partial class WeChat : MaterialForm
	{
		/// <summary>
		/// Shared skin manager instance; the constructor registers this form with it so theme and
		/// color scheme apply here.
		/// </summary>
		private readonly MaterialSkinManager materialSkinManager;

		/// <summary>
		/// Static fields are shared by every WeChat instance rather than held per form.
		/// </summary>
		public static string url;

		/// <summary>
		/// Joined HTML of five result pages, set by Gather_Thread from its keyword.
		/// </summary>
		public static string gather_url;

		/// <summary>
		/// Version string read from the service; WeChat_Load compares it with offline_soft_version
		/// to decide whether to show the update dialog.
		/// </summary>
		public static string online_soft_version;

		public static string offline_soft_version;

		public static string update_url;

		private static string gatherapi;

		private static string starturl;

		/// <summary>
		/// Set at load to the service's template address, then replaced by Thread_Tpl with the text
		/// fetched from that address; the template tab parses whatever it holds at that moment.
		/// </summary>
		private static string tplurl;

		private static string sgkeywords;

		private string token;

		private string HtmlSourceCode;

		private string wechataccount;

		private string searchurl;

		private string[] tplurlarr = new string[300];

		private string cefweb3;

		private string cefweb4;

		private string cefweb5;

		private string savefileName;

		private string online_style_version;

		private string xmlfile;

		private string article;

		private string title;

		private string path;

		private int piccount;

		private int beginpage;

		private int tplurlnum;

		private int tplurltotal;

		private int time_cnt;

		private int scrollHeight;

		private int scrollWidth;

		private int pagenum;

		private int b_gzhflag;

		private bool b_version;

		private bool b_urlchange;

		private bool b_hotpageflag;

		private bool b_tplpageflag;

		private bool b_articleflag;

		private bool b_saveflag;

		private bool b_longflag;

		private bool b_loginflag;

		private PrevFrm myChildFrm;

		private bool gzh_flag;

		private bool checkcode_flag;

		private string lpic;

		private string picurl;

		/// <summary>
		/// Fixed capacity of 50; Url_Save reads entries 0 to count-1, so count must not exceed 50.
		/// </summary>
		private string[] cdn_url = new string[50];

		private string[] pixabay_url = new string[30];

		/// <summary>
		/// Four fixed ARGB colors.
		/// </summary>
		private Color[] color = new Color[]
		{
			Color.FromArgb(55, 71, 79),
			Color.FromArgb(63, 81, 181),
			Color.FromArgb(67, 160, 71),
			Color.FromArgb(229, 57, 53)
		};

		private string htmlsource = string.Empty;

		private IContainer components;

		private MaterialTabSelector materialTabSelector1;

		private MaterialTabControl materialTabControl1;

		private TabPage tabPage1;

		private TabPage tabPage2;

		private TabPage tabPage3;

		private DataGridView dataGridView1;

		private Panel panel1;

		private Panel panel2;

		private MaterialSingleLineTextField materialSingleLineTextField1;

		private MaterialRaisedButton materialButton1;

		private MaterialRaisedButton materialRaisedButton1;

		private MaterialRaisedButton materialRaisedButton6;

		private MaterialRaisedButton materialRaisedButton5;

		private MaterialRaisedButton materialRaisedButton4;

		private MaterialRaisedButton materialRaisedButton3;

		private MaterialRaisedButton materialRaisedButton2;

		private Panel panel3;

		private Label label1;

		private MaterialRaisedButton materialRaisedButton18;

		private MaterialRaisedButton materialRaisedButton17;

		private MaterialRaisedButton materialRaisedButton16;

		private MaterialRaisedButton materialRaisedButton15;

		private MaterialRaisedButton materialRaisedButton14;

		private MaterialRaisedButton materialRaisedButton13;

		private MaterialRaisedButton materialRaisedButton12;

		private MaterialRaisedButton materialRaisedButton11;

		private MaterialRaisedButton materialRaisedButton10;

		private MaterialRaisedButton materialRaisedButton9;

		private MaterialRaisedButton materialRaisedButton8;

		private MaterialRaisedButton materialRaisedButton7;

		private Panel panel4;

		private CefWebBrowser cefWebBrowser2;

		private Panel panel5;

		private TabPage tabPage4;

		private Panel panel6;

		private Panel panel7;

		private CefWebBrowser cefWebBrowser3;

		private MaterialFlatButton materialFlatButton1;

		private Panel panel8;

		private MaterialRaisedButton materialRaisedButton22;

		public WebBrowser webBrowser1;

		private CefWebBrowser cefWebBrowser1;

		private Panel panel15;

		private MaterialRaisedButton materialRaisedButton24;

		private Panel panel17;

		private Label label4;

		private MaterialRaisedButton materialRaisedButton25;

		private MaterialSingleLineTextField materialSingleLineTextField4;

		private Label label5;

		private CefWebBrowser cefWebBrowser6;

		private Button button2;

		private Panel panel16;

		private Panel panel18;

		private MaterialRaisedButton materialRaisedButton23;

		private MaterialSingleLineTextField materialSingleLineTextField3;

		private MaterialRaisedButton materialRaisedButton26;

		private ListBox listBox1;

		private ListView listView1;

		private RichTextBox richTextBox1;

		private MaterialLabel materialLabel2;

		private Panel panel9;

		private Button button3;

		private Panel picpanel;

		private Panel panel11;

		private MaterialRaisedButton materialRaisedButton20;

		private MaterialRaisedButton materialRaisedButton21;

		private Button button1;

		private Panel panel10;

		private MaterialRaisedButton materialRaisedButton27;

		private NumericUpDown numericUpDown1;

		private Panel panel12;

		private Button button4;

		private Panel panel13;

		private MaterialRaisedButton materialRaisedButton28;

		private ListBox listBox2;

		private ListBox listBox3;

		private DataGridViewTextBoxColumn 编号;

		private DataGridViewTextBoxColumn 文章标题;

		private DataGridViewLinkColumn 文章链接;

		private DataGridViewButtonColumn Column4;

		private DataGridViewButtonColumn Column1;

		private Button button5;

		private MaterialRaisedButton materialRaisedButton29;

		private MaterialSingleLineTextField materialSingleLineTextField2;

		private Panel panel14;

		private Panel panel19;

		private Label label3;

		private MaterialRaisedButton materialRaisedButton30;

		private Button button6;

		private Button colorBtn1;

		private Button colorBtn2;

		private Button colorBtn3;

		private Button colorBtn4;

		private ToolTip toolTip1;

		private MaterialRaisedButton materialRaisedButton31;

		private NumericUpDown numericUpDown2;

		private Label label6;

		private MaterialRaisedButton materialRaisedButton32;

		private RadioButton radioButton2;

		private RadioButton radioButton1;

		private Button button7;

		private Button button8;

		private CefWebBrowser cefWebBrowser4;

		private Panel panel21;

		private ListBox listBox4;

		private Button button9;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WeChat()
		{
			// Defaults are set before InitializeComponent so any handler it wires sees initialised
			// fields; file paths join the app directory with fixed relative names.
			this.token = "";
			this.HtmlSourceCode = string.Empty;
			this.wechataccount = string.Empty;
			this.searchurl = string.Empty;
			this.cefweb3 = string.Empty;
			this.cefweb4 = string.Empty;
			this.cefweb5 = string.Empty;
			this.savefileName = string.Empty;
			this.online_style_version = string.Empty;
			this.xmlfile = AppDomain.CurrentDomain.BaseDirectory + Literals.Get(3490);
			this.article = Application.StartupPath + Literals.Get(3526);
			this.title = string.Empty;
			this.piccount = 0;
			this.beginpage = 0;
			this.tplurlnum = 0;
			this.tplurltotal = 0;
			this.time_cnt = 0;
			this.scrollHeight = 0;
			this.scrollWidth = 0;
			this.pagenum = 0;
			this.b_gzhflag = 0;
			this.b_version = false;
			this.b_urlchange = false;
			this.b_hotpageflag = false;
			this.b_tplpageflag = false;
			this.b_articleflag = false;
			this.b_saveflag = false;
			this.b_longflag = false;
			this.b_loginflag = false;
			this.myChildFrm = null;
			this.checkcode_flag = false;
			this.lpic = Application.StartupPath + Literals.Get(1160);
			this.picurl = Application.StartupPath + Literals.Get(3548);
			this.InitializeComponent();
			// The skin manager is set up after InitializeComponent so the controls it themes
			// already exist.
			this.materialSkinManager = MaterialSkinManager.Instance;
			this.materialSkinManager.AddFormToManage(this);
			this.materialSkinManager.Theme = MaterialSkinManager.Themes.DARK;
			this.materialSkinManager.ColorScheme = new ColorScheme(Primary.Red600, Primary.Red900, Primary.Green200, Accent.LightGreen700, TextShade.WHITE);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Version_Thread()
		{
			try
			{
				string text = GetHtml.WxHtml(Literals.Get(3582));
				this.online_style_version = text.Substring(0, 8).Trim();
				WeChat.online_soft_version = text.Substring(8, 5).Trim();
				WeChat.update_url = text.Substring(13);
				this.b_version = true;
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Thread_Tpl()
		{
			try
			{
				// Fetches the address now in tplurl and overwrites the field with the page text,
				// so the field changes from an address to content only when the fetch succeeds.
				string text = GetHtml.WxHtml(WeChat.tplurl);
				WeChat.tplurl = text.Trim();
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Thread_AutoUpdate()
		{
			// Downloads the whole response into one buffer sized from ContentLength, then writes
			// it to a file under the startup path. Any exception, including a negative length from
			// a server that sends none, is swallowed and no file is written.
			long length = 0L;
			try
			{
			WebRequest request = WebRequest.Create(Literals.Get(3660));
			WebResponse response = request.GetResponse();
			length = response.ContentLength;
				Stream responseStream = response.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream);
				byte[] array = new byte[length];
				int remaining = array.Length;
				int offset = 0;
				// length is never decremented, so the loop ends only on a zero-byte read: either
				// the stream ends, or the buffer is full and Read is asked for zero bytes.
				while (length > 0L)
				{
					Application.DoEvents();
					int read = responseStream.Read(array, offset, remaining);
					if (read == 0)
					{
						break;
					}
					offset += read;
					remaining -= read;
					// Progress in percent: with 512 KB read of a 1024 KB buffer, 512 / 1024 * 100
					// rounds to 50.
					float readKb = offset / 1024f;
					float totalKb = array.Length / 1024f;
					int percent = (int)Math.Round((double)readKb / totalKb * 100.0);
				}
				string filename = Application.StartupPath + Literals.Get(3748);
				FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
				fileStream.Write(array, 0, array.Length);
				responseStream.Close();
				streamReader.Close();
				fileStream.Close();
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Gather_Thread(object obj)
		{
			WeChat.gather_url = this.Url_Handler(obj.ToString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Url_Save(object count)
		{
			// Saves the first count entries of cdn_url with a timestamp, passing the loop index
			// twice to UrlSave.
			for (int i = 0; i < (int)count; i++)
			{
				SQLiteMethod.UrlSave(i, i, this.cdn_url[i], DateTime.Now.ToString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WeChat_Load(object sender, EventArgs e)
		{
			// Reads every setting from the service in one call sequence; if any call throws, the
			// remaining settings keep their previous values and b_version stays false.
			this.TopMost = false;
			this.panel15.SendToBack();
			try
			{
				WSDLPortTypeClient wsdlportTypeClient = new WSDLPortTypeClient();
				WeChat.online_soft_version = wsdlportTypeClient.Version().Trim();
				WeChat.update_url = wsdlportTypeClient.Downlaod().Trim();
				WeChat.gatherapi = wsdlportTypeClient.Gather().Trim();
				WeChat.starturl = wsdlportTypeClient.Start().Trim();
				WeChat.tplurl = wsdlportTypeClient.Tpl();
				WeChat.sgkeywords = wsdlportTypeClient.Keywords();
				wsdlportTypeClient.Close();
				// When the versions differ the update dialog is shown, and confirming it closes
				// this form before the list view is set up. If the dialog is cancelled, loading
				// continues and b_version is still set.
				if (!WeChat.online_soft_version.Equals(WeChat.offline_soft_version))
				{
					using (UpdateFrm updateFrm = new UpdateFrm())
					if (updateFrm.ShowDialog() == DialogResult.OK)
					{
						this.Close();
						return;
					}
				}
				this.b_version = true;
			}
			catch
			{
			}
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Columns.Add(Literals.Get(3782), 50, HorizontalAlignment.Right);
			this.listView1.Columns.Add(Literals.Get(3790), 328, HorizontalAlignment.Left);
			// The third column is 1 pixel wide, so it is practically hidden while it holds each
			// row's link for later use.
			this.listView1.Columns.Add(Literals.Get(3802), 1, HorizontalAlignment.Left);
			// The template text is fetched off the UI thread; if the template tab is opened before
			// the fetch finishes, its parser sees the address rather than the page text.
			Thread thread = new Thread(new ThreadStart(this.Thread_Tpl));
			thread.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadSkin()
		{
			// Reads the saved color index from the settings XML and passes it to ChangeColor; a
			// missing node or non-numeric text throws to the caller.
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(this.xmlfile);
			string innerText = ((XmlElement)xmlDocument.SelectSingleNode(Literals.Get(3810))).InnerText;
			this.ChangeColor(int.Parse(innerText));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConfigSkin(int num)
		{
			// Writes num back into the same XML node that LoadSkin reads, saving the whole
			// document over the file.
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(this.xmlfile);
			XmlElement xmlElement = (XmlElement)xmlDocument.SelectSingleNode(Literals.Get(3810));
			xmlElement.InnerText = num.ToString();
			xmlDocument.Save(this.xmlfile);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string Url_Handler(string keyword)
		{
			string text = string.Empty;
			string result = string.Empty;
			// Issues five requests and joins their HTML. The first request puts the keyword in the
			// slot that later requests fill with the page number, so for keyword k the middle
			// parts are k, k then k, 1, then k, 2, up to k, 4. The requests run one after another
			// on the calling thread and any failure propagates.
			for (int i = 0; i < 5; i++)
			{
				if (i == 0)
				{
					text = Literals.Get(3840) + keyword + Literals.Get(3914) + keyword + Literals.Get(3920);
					result = GetHtml.WxHtml(text);
				}
				else
				{
					text = Literals.Get(3840) + keyword + Literals.Get(3914) + i.ToString() + Literals.Get(3920);
					result += GetHtml.WxHtml(text);
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Url_Add(string html)
		{
			try
			{
				// Rebuilds the grid from scratch on each call; the outer regex isolates one entry
				// per match, and the two inner regexes pull that entry's link and title.
				this.dataGridView1.Rows.Clear();
				string pattern = Literals.Get(3934);
				Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
				MatchCollection matchCollection = regex.Matches(html);
				for (int i = 0; i <= matchCollection.Count - 1; i++)
				{
					string entry = matchCollection[i].ToString();
					pattern = Literals.Get(3960);
					Regex regex2 = new Regex(pattern, RegexOptions.IgnoreCase);
					MatchCollection matchCollection2 = regex2.Matches(entry);
					pattern = Literals.Get(4066);
					Regex regex3 = new Regex(pattern, RegexOptions.IgnoreCase);
					MatchCollection matchCollection3 = regex3.Matches(entry);
					try
					{
						// Only the first link and title match of an entry are used; if either is
						// missing the indexer throws, the inner catch skips that entry and no row
						// is added.
						string url_text = matchCollection2[0].ToString();
						string title_text = matchCollection3[0].ToString();
						int index = this.dataGridView1.Rows.Add();
						// The row number comes from the match index, not the row count, so skipped
						// entries leave gaps: if entries 1 and 3 parse and 2 does not, the rows
						// are numbered "1" and "3".
						this.dataGridView1.Rows[index].Cells[0].Value = (i + 1).ToString();
						this.dataGridView1.Rows[index].Cells[1].Value = title_text;
						this.dataGridView1.Rows[index].Cells[2].Value = url_text + Literals.Get(4098);
						// Columns 3 and 4 are button columns that receive fixed captions.
						this.dataGridView1.Rows[index].Cells[3].Value = Literals.Get(4268);
						this.dataGridView1.Rows[index].Cells[4].Value = Literals.Get(4280);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void materialRaisedButton_Click(object sender, EventArgs e)
		{
			// One shared click handler for the eighteen category buttons; each maps to a fixed
			// keyword, fetches its five pages and refills the grid. The fetch blocks the UI
			// thread, and a sender not listed here does nothing.
			if (sender == this.materialRaisedButton1)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4292)));
				return;
			}
			if (sender == this.materialRaisedButton2)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4304)));
				return;
			}
			if (sender == this.materialRaisedButton3)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4318)));
				return;
			}
			if (sender == this.materialRaisedButton4)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4330)));
				return;
			}
			if (sender == this.materialRaisedButton5)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4342)));
				return;
			}
			if (sender == this.materialRaisedButton6)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4354)));
				return;
			}
			if (sender == this.materialRaisedButton7)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4366)));
				return;
			}
			if (sender == this.materialRaisedButton8)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4378)));
				return;
			}
			if (sender == this.materialRaisedButton9)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4390)));
				return;
			}
			if (sender == this.materialRaisedButton10)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4402)));
				return;
			}
			if (sender == this.materialRaisedButton11)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4414)));
				return;
			}
			if (sender == this.materialRaisedButton12)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4426)));
				return;
			}
			if (sender == this.materialRaisedButton13)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4440)));
				return;
			}
			if (sender == this.materialRaisedButton14)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4454)));
				return;
			}
			if (sender == this.materialRaisedButton15)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4468)));
				return;
			}
			if (sender == this.materialRaisedButton16)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4482)));
				return;
			}
			if (sender == this.materialRaisedButton17)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4496)));
				return;
			}
			if (sender == this.materialRaisedButton18)
			{
				this.Url_Add(this.Url_Handler(Literals.Get(4510)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void materialTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The checks run in sequence rather than as else-if, so for one tab a later block can
			// override the visibility set by an earlier one.
			if (this.materialTabControl1.SelectedTab.Name == Literals.Get(4524))
			{
				this.button6.Visible = true;
				this.button7.Visible = false;
				this.button8.Visible = false;
				this.panel5.Visible = true;
				this.panel21.Visible = false;
			}
			if (this.materialTabControl1.SelectedTab.Name == Literals.Get(4544) || this.materialTabControl1.SelectedTab.Name == Literals.Get(4564))
			{
				this.panel5.Visible = false;
				this.panel21.Visible = false;
			}
			if (this.materialTabControl1.SelectedTab.Name == Literals.Get(4584))
			{
				this.button6.Visible = false;
				this.button7.Visible = true;
				this.button8.Visible = true;
				this.panel5.Visible = true;
				this.panel21.Visible = true;
			}
			if (this.materialTabControl1.SelectedTab.Name == Literals.Get(4544) && !this.b_hotpageflag)
			{
				this.button7.Visible = true;
				this.button8.Visible = true;
			}
			// The template list is built only the first time its tab is opened. The flag is set
			// before loading, so if the load fails it is not retried on later visits.
			if (this.materialTabControl1.SelectedTab.Name == Literals.Get(4584) && !this.b_tplpageflag)
			{
				this.b_tplpageflag = true;
				this.listView1.Items.Clear();
				try
				{
					// An empty tplurl means no template data arrived from the service, so it is
					// fetched directly here instead.
					if (WeChat.tplurl == "")
					{
						WeChat.tplurl = GetHtml.WxHtml1(Literals.Get(4604));
					}
					string pattern = Literals.Get(3960);
					Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
					MatchCollection matchCollection = regex.Matches(WeChat.tplurl);
					pattern = Literals.Get(4066);
					Regex regex2 = new Regex(pattern, RegexOptions.IgnoreCase);
					MatchCollection matchCollection2 = regex2.Matches(WeChat.tplurl);
					// Links and titles are paired by index from two separate match lists; if there
					// are fewer titles than links, the indexer throws and the catch keeps the
					// items added so far.
					for (int i = 0; i <= matchCollection.Count - 1; i++)
					{
						string url_text = matchCollection[i].ToString();
						string title_text = matchCollection2[i].ToString();
						// The item number is taken from the current item count, so numbers run 1,
						// 2, 3 in the order items are added.
						ListViewItem item = this.listView1.Items.Add((this.listView1.Items.Count + 1).ToString());
						item.SubItems.Add(title_text);
						item.SubItems.Add(url_text);
					}
				}
				catch
				{
				}
			}
		}
	}
}
