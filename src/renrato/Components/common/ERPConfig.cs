namespace renrato.Components.common
{
    using System;
    using System.IO;
    using System.Web;
    using System.Xml;

    /// <summary>
    /// Reads the module's language file, App_Data/language.xml: &lt;module name="..."&gt; groups of
    /// &lt;tag key="..."&gt;text&lt;/tag&gt;. Texts for the components themselves are in the "ERP" group.
    /// </summary>
    public class ERPConfig
    {
        private static XmlDocument language;

        public static string GetString(string key)
        {
            return GetString("ERP", key);
        }

        /// <summary>The text of a tag in a group; a tag that is not in the file gives its key back.</summary>
        public static string GetString(string module, string key)
        {
            XmlNode node = Language().SelectSingleNode("/language/module[@name='" + module + "']/tag[@key='" + key + "']");
            return node == null ? key : node.InnerText;
        }

        internal static XmlNodeList GetTags(string module)
        {
            return Language().SelectNodes("/language/module[@name='" + module + "']/tag");
        }

        private static XmlDocument Language()
        {
            if (language == null)
            {
                string root = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(Path.Combine(root, "App_Data"), "language.xml"));
                language = doc;
            }
            return language;
        }
    }
}
