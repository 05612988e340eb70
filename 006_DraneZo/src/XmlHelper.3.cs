/// <summary>
/// Creates XML text readers, writers and XmlDocument instances over streams, strings and files.
/// Each reader and document has XmlResolver set to null, so external resources such as DTDs and
/// external entities are not fetched. It also runs XPath queries, optionally namespace-aware, and
/// returns the matches as a list.
/// </summary>
internal static class XmlHelper {
    public static global::System.Xml.XmlTextWriter CreateXmlWriter(global::System.IO.Stream stream, global::System.Text.Encoding encoding) {
        return new global::System.Xml.XmlTextWriter(new global::System.IO.StreamWriter(stream, encoding) {
            // The writer's line terminator comes from the string table instead of the platform
            // default.
            NewLine = StringTable2.GetString2(2122252492)
        });
    }

    public static global::System.Xml.XmlTextReader CreateXmlReader(global::System.IO.Stream stream) {
        return new global::System.Xml.XmlTextReader(stream) {
            XmlResolver = null
        };
    }

    /// <summary>
    /// Registers each supplied prefix-to-URI pair in a parser context, so that markup using those
    /// prefixes parses without declaring them itself. A null map simply registers nothing.
    /// </summary>
    public static global::System.Xml.XmlTextReader CreateXmlReader(string xml, global::System.Collections.Generic.Dictionary<string, string> xmlns) {
        global::System.Xml.NameTable nameTable = new global::System.Xml.NameTable();
        global::System.Xml.XmlNamespaceManager xmlNamespaceManager = new global::System.Xml.XmlNamespaceManager(nameTable);
        if (xmlns != null) {
            foreach (global::System.Collections.Generic.KeyValuePair<string, string> item in xmlns) {
                xmlNamespaceManager.AddNamespace(item.Key, item.Value);
            }
        }
        global::System.Xml.XmlParserContext context = new global::System.Xml.XmlParserContext(nameTable, xmlNamespaceManager, null, global::System.Xml.XmlSpace.Default);
        global::System.Xml.XmlTextReader xmlTextReader = new global::System.Xml.XmlTextReader(xml, global::System.Xml.XmlNodeType.Document, context);
        xmlTextReader.XmlResolver = null;
        return xmlTextReader;
    }

    [Exclude(true)]
    public static global::System.Xml.XmlDocument ParseXml(string xml, bool preserveWhitespace) {
        global::System.Xml.XmlDocument xmlDocument = new global::System.Xml.XmlDocument {
            XmlResolver = null,
            PreserveWhitespace = preserveWhitespace
        };
        xmlDocument.LoadXml(xml);
        return xmlDocument;
    }

    [Exclude(true)]
    public static global::System.Xml.XmlDocument ParseXml(global::System.IO.Stream stream) {
        global::System.Xml.XmlDocument xmlDocument = new global::System.Xml.XmlDocument {
            XmlResolver = null,
            PreserveWhitespace = true
        };
        xmlDocument.Load(stream);
        return xmlDocument;
    }

    [Exclude(true)]
    public static void LoadXmlFile(string filePath) {
        global::System.Xml.XmlDocument xmlDocument = new global::System.Xml.XmlDocument {
            XmlResolver = null
        };
        xmlDocument.Load(filePath);
    }

    [Exclude(true)]
    public static void SaveXml(global::System.Xml.XmlDocument element, global::System.IO.Stream stream) {
        element.Save(stream);
    }

    [Exclude(true)]
    public static string ToXmlString(global::System.Xml.XmlDocument xmlDocument) {
        return xmlDocument.OuterXml;
    }

    /// <summary>
    /// Without a namespace map, any prefixes in the XPath cannot be resolved and the query throws
    /// an XPathException. The matches are copied into a new list, so the caller gets an IList
    /// detached from the live XmlNodeList.
    /// </summary>
    public static global::System.Collections.Generic.IList<global::System.Xml.XmlNode> SelectXmlNodes(global::System.Xml.XmlElement element, string xpath, global::System.Collections.Generic.Dictionary<string, string> xmlns) {
        global::System.Xml.XmlNodeList xmlNodeList;
        if (xmlns != null) {
            global::System.Xml.XmlNamespaceManager xmlNamespaceManager = new global::System.Xml.XmlNamespaceManager(new global::System.Xml.NameTable());
            foreach (global::System.Collections.Generic.KeyValuePair<string, string> item in xmlns) {
                xmlNamespaceManager.AddNamespace(item.Key, item.Value);
            }
            xmlNodeList = element.SelectNodes(xpath, xmlNamespaceManager);
        } else {
            xmlNodeList = element.SelectNodes(xpath);
        }
        global::System.Collections.Generic.List<global::System.Xml.XmlNode> list = new global::System.Collections.Generic.List<global::System.Xml.XmlNode>();
        foreach (global::System.Xml.XmlNode node in xmlNodeList) {
            list.Add(node);
        }
        return list;
    }
}
