/*
 * Exposes XML names, text values and namespace lookups, and returns a System.Xml
 * XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlContext
{
	string GetNamespaceUri();

	string GetPrefix();

	IXmpReader GetNamespaceScope();

	string GetLocalName();

	string GetQualifiedName();

	string GetBaseUri();

	string GetLanguage();

	string GetSpace();

	string GetText();

	string GetValue();

	string GetInnerXml();

	void AddNamespace(string prefix, string uri);

	/// <summary>
	/// This overload of AddNamespace also takes a scope string.
	/// </summary>
	void AddNamespace(string prefix, string uri, string scope);

	string LookupNamespace(string prefix);

	string LookupPrefix(string uri);

	XmlNamespaceManager GetNamespaceManager();
}
