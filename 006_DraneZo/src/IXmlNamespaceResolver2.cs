/*
 * Describes an XML node by its URIs, names, prefix, kind, value, text and markup. It also manages
 * namespace prefixes through add calls, lookups in both directions and an XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlNamespaceResolver2
{
	string GetNamespaceUri();
	string GetLocalName();
	IPathNode GetNodeKind();
	string GetBaseUri();
	string GetValue();
	string GetNodeName();
	string GetPrefix();
	string GetInnerXml();
	string GetOuterXml();
	string GetTextContent();
	string GetDefaultNamespace();
	void AddNamespace3(string prefix, string namespaceUri);
	void AddNamespace2(string prefix, string namespaceUri, string localName);
	string LookupNamespace(string nsPrefix);
	string LookupPrefix(string localName);
	XmlNamespaceManager GetNamespaceManager();
}
