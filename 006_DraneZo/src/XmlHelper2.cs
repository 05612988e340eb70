/*
 * Creates XML readers, writers and documents with external resolution turned off, and wraps XPath
 * selection with optional namespace prefixes. Each method is independent, and none keeps state
 * between calls.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Defines auxiliary XML functions.
/// </summary>
internal static class XmlHelper2
{
    public static XmlTextWriter CreateXmlWriter(Stream stream, Encoding encoding)
    {
        // The XML writer owns the StreamWriter, so closing it also closes the stream. NewLine is
        // set on the text writer beneath the XML writer.
        return new XmlTextWriter(new StreamWriter(stream, encoding) { NewLine = StringDecoder2.GetString(1580694430) });
    }

    public static XmlTextReader CreateXmlReader(Stream stream)
    {
        var retval = new XmlTextReader(stream);
        // A null resolver keeps DTDs and external entities from being fetched.
        retval.XmlResolver = null;
        return retval;
    }

    public static XmlTextReader CreateXmlReader(string xmlString, IDictionary<object, object> namespaces)
    {
        XmlNameTable nt = new NameTable();

        XmlNamespaceManager nsManager = new XmlNamespaceManager(nt);
        if (namespaces != null)
        {
            foreach (var pair in namespaces)
            {
                // Keys and values are cast to string, so a non-string entry throws
                // InvalidCastException. A null dictionary adds no prefixes.
                nsManager.AddNamespace((string)pair.Key, (string)pair.Value);
            }
        }

        XmlParserContext xmlPContext = new XmlParserContext(nt, nsManager, null, XmlSpace.Default);

        // Parses the string as a full document with the prefixes above in scope.
        var reader = new XmlTextReader(xmlString, XmlNodeType.Document, xmlPContext);
        reader.XmlResolver = null;
        return reader;
    }

    public static XmlDocument LoadXmlDocument(string data, bool preserveWhitespace)
    {
        XmlDocument doc = new XmlDocument() { XmlResolver = null };
        doc.PreserveWhitespace = preserveWhitespace;
        doc.LoadXml(data);
        return doc;
    }

    public static XmlDocument LoadXmlDocument(Stream s)
    {
        // Whitespace is always kept here, unlike in the string overload, where the caller chooses.
        XmlDocument doc = new XmlDocument() { XmlResolver = null, PreserveWhitespace = true };
        doc.Load(s);
        return doc;
    }

    public static void LoadXmlFile(string str)
    {
        // The document is discarded, so the only effect is an exception when the file cannot be
        // read or parsed.
        var doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(str);
    }

    public static void SaveXmlDocument(System.Xml.XmlDocument doc, Stream stream)
    {
        doc.Save(stream);
    }

    public static string ToXmlString(XmlDocument doc) 
    {
        return doc.OuterXml;
    }

    public static IList<XmlNode> SelectNodes(XmlElement element, String xpath, IDictionary<string, string> namespaces)
    {
        XmlNodeList nodeList;
        // Without namespaces, an XPath expression that uses a prefix throws XPathException because
        // nothing resolves the prefix.
        if (namespaces != null)
        {
            var nsMngr = new XmlNamespaceManager(new NameTable());
            foreach (var entry in namespaces)
            {
                nsMngr.AddNamespace(entry.Key, entry.Value);
            }
            nodeList = element.SelectNodes(xpath, nsMngr);
        }
        else
        {
            nodeList = element.SelectNodes(xpath);
        }

        // Copies the matches into a List so that callers get an indexable IList.
        var retval = new List<XmlNode>();
        foreach (XmlNode node in nodeList)
        {
            retval.Add(node);
        }
        return retval;
    }
}
