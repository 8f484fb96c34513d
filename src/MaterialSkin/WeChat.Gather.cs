/*
 * Handles the gather actions of the WeChat form. The button and the column 3 grid click share one
 * path: the page for a URL is fetched with GetHtml.WxHtml, a slice between two markers is cut out,
 * a fixed chain of Replace calls rewrites it (placing the gatherapi field before some values), and
 * the result goes through JsString into a script run in cefWebBrowser1's main frame. Url_Add1,
 * Url_Add2 and Url_Add3 each take fetched HTML, pull a title and URL out with regexes or marker
 * offsets, and append six-cell rows to dataGridView1. Clicks on columns 2, 3 and 4 of those rows
 * act on them.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using MaterialSkin.Controls;
using System.Text.RegularExpressions;
using Xilium.CefGlue.WindowsForms;
using Xilium.CefGlue;
using System.Security.Principal;

namespace MaterialSkin
{
    public partial class WeChat : MaterialForm
    {
        /// <summary>
        /// Fetches the URL typed in materialSingleLineTextField1 and pushes its cleaned content
        /// into the embedded browser, but only if the trimmed text contains one of two required
        /// substrings.
        /// </summary>
        private void materialButton1_Click(object sender, EventArgs e)
        {
            // The text is trimmed before both checks and again before fetching, so spaces around
            // the URL do not matter.
            if (materialSingleLineTextField1.Text.Trim().Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2760)) || materialSingleLineTextField1.Text.Trim().Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2704)))
            {
                // Any failure from here on is swallowed by the empty catch, including a missing
                // marker or a failed fetch, so the user gets no message and the browser keeps its
                // old content.
                try
                {
                    string html = GetHtml.WxHtml(materialSingleLineTextField1.Text.Trim());
                    // IndexOf returns -1 for a missing marker, which feeds the offset arithmetic
                    // below and usually ends in an exception that the catch hides.
                    var page_content_start = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4692));
                    var page_content_end = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4716));
                    // Skips 12 characters after the start marker's index and stops 111 characters
                    // before the end marker: with start 100 and end 1000 the slice is
                    // Substring(112, 777), covering indexes 112 to 888. If end minus start is
                    // under 123, the length is negative and Substring throws.
                    html = html.Substring(page_content_start + 12, page_content_end - page_content_start - 123).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4754), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4778) + gatherapi).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4792), "").Trim();
                    // Undoes the gatherapi prefix inserted above wherever it landed directly
                    // before one specific value, so this replace must stay after the previous
                    // line.
                    html = html.Replace(gatherapi + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7308), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7308));
                    html = html.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7344), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7362)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7540), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7562));
                    html = html.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(1096), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7604), "");
                    // Replace calls run left to right on the result of the one before, so each
                    // pattern sees the output of the earlier ones; most of them map different
                    // strings to the same replacement.
                    html = html.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7610), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7662), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7706), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7724), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7746), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7792)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7828), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7850), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7874), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7900), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7914), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7938), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7950), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7972), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7994), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686));

                    // The HTML sits between two fixed script pieces, with the frame's current URL
                    // as the script URL and 0 as the start line.
                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8012) + JsString(html) + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8086), cefWebBrowser1.Browser.GetMainFrame().Url, 0);

                    // Switches to the first tab page once the script has been sent.
                    materialTabControl1.SelectedTab = materialTabControl1.TabPages[0];
                }
                catch { }
            }
            else
            {
                // Reached only when neither required substring is in the field; nothing is
                // fetched.
                MessageBox.Show(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8112), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2350));
            }
        }
        /// <summary>
        /// Dispatches on the clicked column of a gathered row. A header click (RowIndex -1) or an
        /// empty cell throws inside the try and is silently ignored.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 2)
                {
                    // Stores the clicked cell's value in the shared url field before the preview
                    // window is shown.
                    url = dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
                    // Keeps one PrevFrm instance and makes a new one only when none exists yet or
                    // the last one was closed and disposed.
                    if (myChildFrm == null || myChildFrm.IsDisposed)
                    {
                        myChildFrm = new PrevFrm();
                    }
                    myChildFrm.Show();
                    myChildFrm.Focus();
                }
                if (e.ColumnIndex == 3)
                {
                    // Reads the URL from the row's cell named by Ushn1vyok(8184), not from the
                    // clicked cell.
                    var article_url = dataGridView1.Rows[e.RowIndex].Cells[q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8184)].Value.ToString();
                    string html = GetHtml.WxHtml(article_url);
                    var page_content_start = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4692));
                    var page_content_end = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4716));
                    // Same slice and rewrite chain as the button handler, so the offsets 12 and
                    // 123 and every replacement here must be changed together with that copy.
                    html = html.Substring(page_content_start + 12, page_content_end - page_content_start - 123).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4754), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4778) + gatherapi).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4792), "").Trim();
                    // Unlike the button path, this copy trims after undoing the gatherapi prefix.
                    html = html.Replace(gatherapi + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7308), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7308)).Trim();
                    html = html.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7344), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7362)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7540), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7562));
                    html = html.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(1096), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7604), "");
                    html = html.Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7610), "").Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7662), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7706), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7724), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7746), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7792)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7828), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7850), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7874), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7900), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7914), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7938), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7950), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7972), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686)).Replace(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7994), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(7686));

                    cefWebBrowser1.Browser.GetMainFrame().ExecuteJavaScript(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8012) + JsString(html) + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8086), cefWebBrowser1.Browser.GetMainFrame().Url, 0);

                    materialTabControl1.SelectedTab = materialTabControl1.TabPages[0];
                 
                }
                // Column 4 copies the row's URL to the clipboard.
                if (e.ColumnIndex == 4)
                {
                    var article_url = dataGridView1.Rows[e.RowIndex].Cells[q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8184)].Value.ToString();
                    MessageBox.Show(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8196), q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(2350));
                    // MessageBox.Show is modal, so the clipboard is set only after the user
                    // dismisses the message.
                    Clipboard.SetDataObject(article_url);        
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds one row for every regex match in the HTML that contains a required substring; every
        /// row added in one call gets the same title.
        /// </summary>
        public void Url_Add1(string html)
        {
            var title_start = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8212));
            var title_end = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8230));
            // The title starts 7 characters after the start marker's index and ends at the end
            // marker: with start 10 and end 40 this is Substring(17, 23). A missing marker gives a
            // bad range and throws to the caller.
            var title = html.Substring(title_start + 7, title_end - title_start - 7);
            var regextxt = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(3960);
            Regex regex = new Regex(regextxt, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            MatchCollection match = regex.Matches(html);
            for (int i = 0; i <= match.Count - 1; i++)
            {
                var url_text = match[i].ToString();
                // Matches without the substring are skipped, so a page can add zero rows.
                if (url_text.Contains(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8250)))
                {
                    int rowIndex = dataGridView1.Rows.Add();
                    // The row number is Rows.Count minus one, read after the add; when the grid
                    // shows its new-row placeholder, that row is counted too.
                    dataGridView1.Rows[rowIndex].Cells[0].Value = (dataGridView1.Rows.Count - 1).ToString();
                    dataGridView1.Rows[rowIndex].Cells[1].Value = title;
                    dataGridView1.Rows[rowIndex].Cells[2].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8308);
                    // Cell 3 holds the matched URL with a fixed suffix; cells 2, 4 and 5 get fixed
                    // values that the column click handler acts on.
                    dataGridView1.Rows[rowIndex].Cells[3].Value = url_text + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4098);
                    dataGridView1.Rows[rowIndex].Cells[4].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4268);
                    dataGridView1.Rows[rowIndex].Cells[5].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4280);
                }
            }
        }
        /// <summary>
        /// Adds exactly one row built from the first match of each of two regexes.
        /// </summary>
        public void Url_Add2(string html)
        {
            var regextxt1 = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8320);
            Regex regex1 = new Regex(regextxt1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            MatchCollection match1 = regex1.Matches(html);
            var regextxt2 = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4066);
            Regex regex2 = new Regex(regextxt2, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            MatchCollection match2 = regex2.Matches(html);

            // Drops the first 7 characters of the first match and puts a fixed prefix in front. If
            // either regex finds nothing, indexing [0] throws and no row is added.
            var url_text = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8348) + match1[0].ToString().Substring(7);
            // The whole first match of the second regex is used as the title, unchanged.
            var title = match2[0].ToString();

            int rowIndex = dataGridView1.Rows.Add();
            dataGridView1.Rows[rowIndex].Cells[0].Value = (dataGridView1.Rows.Count - 1).ToString();
            dataGridView1.Rows[rowIndex].Cells[1].Value = title;
            dataGridView1.Rows[rowIndex].Cells[2].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8308);
            dataGridView1.Rows[rowIndex].Cells[3].Value = url_text + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4098);
            dataGridView1.Rows[rowIndex].Cells[4].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4268);
            dataGridView1.Rows[rowIndex].Cells[5].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4280);
        }
        /// <summary>
        /// Adds one row whose URL is the first match of the same pattern Url_Add1 uses, with the
        /// title cut between two other markers.
        /// </summary>
        public void Url_Add3(string html)
        {
            var regextxt1 = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(3960);
            Regex regex1 = new Regex(regextxt1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            MatchCollection match1 = regex1.Matches(html);

            var title_start = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8400));
            var title_end = html.IndexOf(q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8408));

            // Throws when the pattern finds no match, before any row is added.
            var url_text = match1[0].ToString();
            // The title starts 2 characters after the start marker's index: with start 50 and end
            // 60 this is Substring(52, 8), indexes 52 to 59.
            var title = html.Substring(title_start + 2, title_end - title_start - 2);
            
            int rowIndex = dataGridView1.Rows.Add();
            dataGridView1.Rows[rowIndex].Cells[0].Value = (dataGridView1.Rows.Count - 1).ToString();
            dataGridView1.Rows[rowIndex].Cells[1].Value = title;
            dataGridView1.Rows[rowIndex].Cells[2].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(8308);
            dataGridView1.Rows[rowIndex].Cells[3].Value = url_text + q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4098);
            dataGridView1.Rows[rowIndex].Cells[4].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4268);
            dataGridView1.Rows[rowIndex].Cells[5].Value = q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(4280);
        }
    }
}
