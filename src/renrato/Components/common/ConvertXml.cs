namespace renrato.Components.common
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The rowset XML that the GetItem methods give and the SaveItem methods read back:
    /// &lt;xml&gt;&lt;rs:data&gt;&lt;z:row col="value" .../&gt;&lt;/rs:data&gt;&lt;/xml&gt;, one attribute a non-null
    /// column, child rows nested as z:row elements inside their master row.
    /// </summary>
    public class ConvertXml
    {
        private const string RsNamespace = "urn:schemas-microsoft-com:rowset";
        private const string ZNamespace = "#RowsetSchema";

        public static XmlNamespaceManager getNamespaceManager_rsz(XmlNameTable nameTable)
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(nameTable);
            manager.AddNamespace("rs", RsNamespace);
            manager.AddNamespace("z", ZNamespace);
            return manager;
        }

        /// <summary>
        /// Rows of the first table as text; each row ends in "/>" and nothing else in the text
        /// does, so callers can nest children by replacing it.
        /// </summary>
        public static string NodesToAttributes2(DataSet ds)
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(text, settings))
            {
                w.WriteStartElement("xml");
                w.WriteAttributeString("xmlns", "rs", null, RsNamespace);
                w.WriteAttributeString("xmlns", "z", null, ZNamespace);
                w.WriteStartElement("rs", "data", RsNamespace);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        w.WriteStartElement("z", "row", ZNamespace);
                        foreach (DataColumn col in ds.Tables[0].Columns)
                        {
                            if (!row.IsNull(col))
                            {
                                w.WriteAttributeString(col.ColumnName, ToText(row[col]));
                            }
                        }
                        w.WriteEndElement();
                    }
                }
                w.WriteFullEndElement();
                w.WriteFullEndElement();
            }
            return text.ToString();
        }

        public static XmlDocument ConvertXmlDocument2(DataSet ds)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(NodesToAttributes2(ds));
            return doc;
        }

        /// <summary>The master rows of ds with the rows of dsChild nested in the first of them.</summary>
        public static XmlDocument AddChildNodes(DataSet ds, DataSet dsChild)
        {
            XmlDocument doc = ConvertXmlDocument2(ds);
            XmlNamespaceManager nsmgr = getNamespaceManager_rsz(doc.NameTable);
            XmlElement master = (XmlElement)doc.SelectSingleNode("//rs:data/z:row", nsmgr);
            if (master != null)
            {
                foreach (XmlNode child in ConvertXmlDocument2(dsChild).SelectNodes("//rs:data/z:row", nsmgr))
                {
                    master.AppendChild(doc.ImportNode(child, true));
                }
            }
            return doc;
        }

        public static string AddChildNodes2(DataSet ds, DataSet dsChild)
        {
            return AddChildNodes(ds, dsChild).InnerXml;
        }

        private static string ToText(object value)
        {
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, "yyyy-MM-ddTHH:mm:ss");
            if (value is bool)
                return XmlConvert.ToString((bool)value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
