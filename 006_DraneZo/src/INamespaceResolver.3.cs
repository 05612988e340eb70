/*
 * XML namespace helper. It reports a prefix, URI, local and qualified names, base URI, language,
 * and schema, description and version text. It registers namespaces with or without a prefix,
 * looks up URIs and prefixes in both directions, and exposes an XmlNamespaceManager and a field
 * parser.
 */
using System.Xml;

internal interface INamespaceResolver
{
	string GetPrefix();

	string GetNamespaceUri();

	IXmpFieldParser GetFieldParser();

	string GetLocalName();

	string GetQualifiedName();

	string GetBaseUri();

	string GetLanguage();

	string GetSchemaName();

	string GetSchemaUri();

	string GetDescription();

	string GetVersion();

	/// <summary>
	/// The two-argument AddNamespace takes no prefix; the three-argument overload does.
	/// </summary>
	void AddNamespace(string localName, string namespaceURI);

	void AddNamespace(string localName, string prefix, string namespaceURI);

	string LookupNamespace(string prefix);

	string LookupPrefix(string namespaceURI);

	XmlNamespaceManager GetNamespaceManager();
}
