/*
 * XML metadata getters for ids, names, URIs, language, encoding, version and standalone. Also
 * covers namespace adding, prefix and URI lookup, and access to a System.Xml XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlMetadata
{
    string GetPublicId();

    string GetSystemId();

    INodeMapper GetOwner();

    string GetLocalName();

    string GetNamespaceUri();

    string GetBaseUri();

    string GetLanguage();

    string GetEncodingName();

    string GetXmlVersion();

    string GetStandalone();

    string GetDocumentType();

    void AddNamespace(string p0, string p1);

    void AddNamespace(string p0, string p1, string p2);

    string LookupNamespace(string p0);

    string LookupPrefix(string p0);

    XmlNamespaceManager GetNamespaceManager();
}
