namespace renrato.Components.common
{
    using System.Collections;
    using System.Xml;

    /// <summary>
    /// Base of the module's pages. curFunc is the function the page works for: the query's
    /// "pCurfunc" (kept in Session["CURFUNC1"]) or the session's current one, or the number a page
    /// names itself.
    /// </summary>
    public class NoFlowPage : System.Web.UI.Page
    {
        protected string curFunc = "";
        protected string leditmode = "";
        private Hashtable tags = new Hashtable();

        protected void Page_Load()
        {
            string pcurfunc = Request.QueryString["pCurfunc"];
            if (pcurfunc != null && pcurfunc.Length > 0)
            {
                Session["CURFUNC1"] = pcurfunc;
            }
            curFunc = (string)Session["CURFUNC1"];
        }

        protected void Page_Load(string funcno)
        {
            curFunc = funcno;
        }

        /// <summary>Adds the tags of one group of the language file to those GetString finds.</summary>
        protected void LoadLanguageTags(string module)
        {
            foreach (XmlElement tag in ERPConfig.GetTags(module))
            {
                tags[tag.GetAttribute("key")] = tag.InnerText;
            }
        }

        protected string GetString(string key)
        {
            object text = tags[key];
            return text == null ? key : (string)text;
        }
    }
}
