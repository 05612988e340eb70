/*
 * The same members as IUrlAccessor, except that GetRoot returns an IXmpValue. It reads metadata
 * strings, sets properties with or without a namespace, and exposes an XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlAccessor
{
	string GetPrefix();

	string GetNamespaceUri();

	IXmpValue GetRoot();

	string GetTitle();

	string GetCreator();

	string GetDescription();

	string GetSubject();

	string GetProducer();

	string GetKeywords();

	string GetCreateDate();

	string GetModifyDate();

	void SetProperty(string name, string value);

	void SetProperty(string namespaceUri, string name, string value);

	string GetProperty(string name);

	string GetNamespacePrefix(string namespaceUri);

	XmlNamespaceManager GetNamespaceManager();
}
