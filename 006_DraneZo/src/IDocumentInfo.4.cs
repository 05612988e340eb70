/// <summary>
/// Returns document metadata as strings, such as title, author, producer, keywords, dates and
/// version, along with an info dictionary and XML namespaces. It also reads and writes custom
/// properties by name.
/// </summary>
internal interface IDocumentInfo
{
	string GetTitle();

	string GetSubject();

	IXmlNodeParser GetInfoDictionary();

	string GetAuthor();

	string GetCreator();

	string GetProducer();

	string GetKeywords();

	string GetCreationDate();

	string GetModificationDate();

	string GetApplication();

	string GetVersion();

	void SetCustomProperty(string name, string value);

	/// <summary>
	/// Works like SetCustomProperty, but also takes a namespace URI for the property.
	/// </summary>
	void SetCustomPropertyWithNamespace(string name, string value, string namespaceUri);

	string GetCustomProperty(string name);

	string ResolvePropertyName(string name);

	System.Xml.XmlNamespaceManager GetXmlNamespaces();
}
