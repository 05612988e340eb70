/*
 * Creates XML readers, writers and documents with external resolution turned off, and copies XPath
 * results into a list. Each reader and document factory sets XmlResolver to null, so DTDs and
 * external entities referenced by the input are not fetched. Namespace prefixes supplied as a
 * dictionary are registered before parsing or XPath selection, so prefixed names resolve.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal static class XmlHelper
{
	public static XmlTextWriter CreateXmlWriter(Stream stream, Encoding encoding)
	{
		// Line breaks written by the XML writer use the string table's newline text instead of the
		// platform default.
		StreamWriter streamWriter = new StreamWriter(stream, encoding);
		streamWriter.NewLine = StringTable5.Lookup(-844702103);
		return new XmlTextWriter(streamWriter);
	}

	public static XmlTextReader CreateXmlReader(Stream stream)
	{
		return new XmlTextReader(stream)
		{
			XmlResolver = null
		};
	}

	public static XmlTextReader CreateXmlReaderWithNamespaces(string xml, Dictionary<string, string> namespaceTable)
	{
		// The reader's parser context shares one name table with the namespace manager, so the
		// registered prefixes resolve while parsing the string as a full document.
		NameTable nt = new NameTable();
		XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(nt);
		if (namespaceTable != null)
		{
			foreach (KeyValuePair<string, string> item in namespaceTable)
			{
				xmlNamespaceManager.AddNamespace(item.Key, item.Value);
			}
		}
		XmlParserContext xmlParserContext = new XmlParserContext(nt, xmlNamespaceManager, null, XmlSpace.Default);
		return new XmlTextReader(xml, XmlNodeType.Document, xmlParserContext)
		{
			XmlResolver = null
		};
	}

	[ElementTag(true)]
	public static XmlDocument ParseXmlDocument(string xml, bool preserveWhitespace)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		// With preserveWhitespace false, whitespace-only text nodes are dropped on load.
		xmlDocument.PreserveWhitespace = preserveWhitespace;
		xmlDocument.LoadXml(xml);
		return xmlDocument;
	}

	[ElementTag(true)]
	public static XmlDocument LoadXmlDocument(Stream stream)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.PreserveWhitespace = true;
		xmlDocument.Load(stream);
		return xmlDocument;
	}

	[ElementTag(true)]
	public static void LoadXmlFile(string path)
	{
		// Parses the file and discards the document, so the caller sees only an exception when
		// loading fails.
		new XmlDocument
		{
			XmlResolver = null
		}.Load(path);
	}

	[ElementTag(true)]
	public static void SaveXmlDocument(XmlDocument document, Stream stream)
	{
		document.Save(stream);
	}

	[ElementTag(true)]
	public static string SerializeXml(XmlDocument document)
	{
		return document.OuterXml;
	}

	public static IList<XmlNode> SelectXmlNodes(XmlElement element, string xpath, System.Collections.Generic.Dictionary<string, string> namespaces)
	{
		XmlNodeList xmlNodeList;
		// With no namespace table, an XPath that uses a prefix has nothing to resolve it against
		// and throws.
		if (namespaces != null)
		{
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
			foreach (System.Collections.Generic.KeyValuePair<string, string> item in namespaces)
			{
				xmlNamespaceManager.AddNamespace(item.Key, item.Value);
			}
			xmlNodeList = element.SelectNodes(xpath, xmlNamespaceManager);
		}
		else
		{
			xmlNodeList = element.SelectNodes(xpath);
		}
		List<XmlNode> list = new List<XmlNode>();
		// Copies the live XmlNodeList into a plain list that stays fixed when the document changes
		// later.
		foreach (XmlNode item2 in xmlNodeList)
		{
			list.Add(item2);
		}
		return list;
	}
}
