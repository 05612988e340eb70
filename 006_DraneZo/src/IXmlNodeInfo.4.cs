/// <summary>
/// Has the same members as IXmlContext, except that GetParentNode returns an IXmlNode rather than
/// an IXmpField.
/// </summary>
internal interface IXmlNodeInfo
{
	string GetLocalName();

	string GetNamespaceUri();

	IXmlNode GetParentNode();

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
