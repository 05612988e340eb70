/*
 * Contract that reports an XML node's naming and document identifiers, registers prefix-to-URI
 * namespaces with an optional scope, looks them up in either direction and exposes an
 * XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlNamespaceSource
{
	string GetPrefix();

	string GetLocalName();

	IXmpValue GetValue();

	string GetNamespaceUri();

	string GetBaseUri();

	string GetSystemId();

	string GetPublicId();

	string GetEncoding();

	string GetName();

	string GetDisplayName();

	string GetDocumentType();

	void AddNamespace(string prefix, string uri);

	void AddNamespaceScoped(string prefix, string uri, string scope);

	string LookupNamespace(string prefix);

	string LookupPrefix(string uri);

	XmlNamespaceManager GetNamespaceManager();
}
