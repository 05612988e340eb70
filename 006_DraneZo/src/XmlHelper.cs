/*
 * Wraps common System.Xml steps. It creates text readers and writers over streams or strings,
 * loads XmlDocument instances, saves or serializes them, and runs XPath queries with an optional
 * prefix map. The readers and loaders that take a stream, string or file name set XmlResolver to
 * null, so external resources such as DTDs are not fetched. In the namespace dictionaries each key
 * is a prefix and each value is its namespace URI.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

internal static class XmlHelper
{
    public static XmlTextWriter CreateXmlWriter(Stream stream, Encoding encoding)
    {
        // Wraps the stream in a StreamWriter with the given encoding and replaces its NewLine
        // string, so line breaks in the output follow that setting rather than the platform
        // default.
        return new XmlTextWriter(new StreamWriter(stream, encoding)
        {
            NewLine = StringDecoder2.GetString(1580694430)
        });
    }

    public static XmlTextReader CreateXmlReader(Stream stream)
    {
        return new XmlTextReader(stream)
        {
            XmlResolver = null
        };
    }

    /// <summary>
    /// The prefixes are registered in the parser context, so the XML can use them without declaring
    /// them itself. A null map leaves only the manager's built-in bindings.
    /// </summary>
    public static XmlTextReader CreateXmlReader(string xml, Dictionary<string, string> namespaces)
    {
        NameTable nt = new NameTable();
        XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(nt);
        if (namespaces != null)
        {
            foreach (KeyValuePair<string, string> keyValuePair in namespaces)
            {
                xmlNamespaceManager.AddNamespace(keyValuePair.Key, keyValuePair.Value);
            }
        }
        // The manager and the context share one NameTable, so the names they atomize match.
        XmlParserContext context = new XmlParserContext(nt, xmlNamespaceManager, null, XmlSpace.Default);
        return new XmlTextReader(xml, XmlNodeType.Document, context)
        {
            XmlResolver = null
        };
    }

    /// <summary>
    /// Like the readers above, this loader sets the resolver to null so no outside resources
    /// are pulled in while reading.
    /// </summary>
    [SkipPort(true)]
    public static XmlDocument LoadXmlDocument(string xml, bool preserveWhitespace)
    {
        XmlDocument result = new XmlDocument
        {
            PreserveWhitespace = preserveWhitespace,
            XmlResolver = null
        };
        result.LoadXml(xml);
        return result;
    }

    [SkipPort(true)]
    public static XmlDocument LoadXmlDocument(Stream stream)
    {
        // Unlike the string overload, this one always preserves whitespace.
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.PreserveWhitespace = true;
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(stream);
        return xmlDocument;
    }

    [SkipPort(true)]
    public static void LoadXmlFile(string fileName)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(fileName);
    }

    [SkipPort(true)]
    public static void SaveXmlDocument(XmlDocument document, Stream stream)
    {
        document.Save(stream);
    }

    [SkipPort(true)]
    public static string GetOuterXml(XmlDocument document)
    {
        return document.OuterXml;
    }

    /// <summary>
    /// Runs the XPath query on the element and copies the matches into a new List, in the order
    /// XmlNodeList yields them. No matches gives an empty list.
    /// </summary>
    public static IList<XmlNode> SelectNodes(XmlElement element, string xpath, Dictionary<string, string> namespaces)
    {
        XmlNodeList xmlNodeList;
        // Prefixed names in the XPath resolve only through the manager built from the map. With a
        // null map, the overload without a manager is used, so the query must use no prefixes.
        if (namespaces != null)
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
            foreach (KeyValuePair<string, string> keyValuePair in namespaces)
            {
                xmlNamespaceManager.AddNamespace(keyValuePair.Key, keyValuePair.Value);
            }
            xmlNodeList = element.SelectNodes(xpath, xmlNamespaceManager);
        }
        else
        {
            xmlNodeList = element.SelectNodes(xpath);
        }
        List<XmlNode> result = new List<XmlNode>();
        foreach (object obj in xmlNodeList)
        {
            XmlNode item = (XmlNode)obj;
            result.Add(item);
        }
        return result;
    }
}
