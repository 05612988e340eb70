/*
 * Names and namespace handling for an XML node: URI, prefix, local and full names, value, text,
 * base URI, document-type ids and internal subset. It adds namespaces, looks up in both
 * directions, prefix from URI and URI from prefix, and exposes the System.Xml XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlNameResolver
{
    string GetNamespaceUri();

    string GetPrefix();

    INodeCloner GetNode2();

    string GetLocalName();

    string GetValue();

    string GetName();

    string GetText();

    string GetBaseUri();

    string GetSystemId();

    string GetPublicId();

    string GetInternalSubset();

    void AddNamespace(string prefix, string uri);

    void AddNamespace(string prefix, string uri, string scope);

    string LookupPrefix(string uri);

    string LookupNamespace(string prefix);

    XmlNamespaceManager GetNamespaceManager();
}
