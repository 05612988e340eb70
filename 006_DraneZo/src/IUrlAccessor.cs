/*
 * A metadata accessor with a prefix, a namespace URI and an INodeTransform root. It reads title,
 * creator, description, subject, producer, keywords, and create and modify dates as strings.
 * Properties can be set with or without a namespace URI.
 */
using System.Xml;

internal interface IUrlAccessor
{
	string GetPrefix();

	string GetNamespaceUri();

	INodeTransform GetRoot();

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
