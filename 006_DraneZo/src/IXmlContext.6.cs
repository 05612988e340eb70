/// <summary>
/// XML node view giving names, namespace, value, text, language, location and document name, adding
/// attributes with or without a namespace, mapping prefixes and namespace URIs both ways, and
/// exposing a namespace manager.
/// </summary>
internal interface IXmlContext
{
	string GetLocalName();

	string GetNamespaceUri();

	IXmpField GetParentNode();

	string GetValue();

	string GetPrefix();

	string GetBaseUri();

	string GetInnerText();

	string GetOuterXml();

	string GetXmlLang();

	string GetLocation();

	string GetDocumentName();

	void AddAttribute(string name, string value);

	void AddAttribute(string name, string namespaceUri, string value);

	string ResolvePrefix(string namespaceUri);

	string ResolveNamespace(string prefix);

	System.Xml.XmlNamespaceManager GetNamespaceManager();
}
