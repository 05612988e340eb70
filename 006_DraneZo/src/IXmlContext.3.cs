/*
 * XML node context exposing base and document URIs, name parts, value and text, and inner and
 * outer XML. It also supports namespace registration, prefix and URI lookups, and access to an
 * XmlNamespaceManager.
 */
using System.Xml;

internal interface IXmlContext
{
    string GetBaseUri();
    string GetDocumentUri();
    IXmpNode GetNavigator();
    string GetPrefix();
    string GetLocalName();
    string GetNamespaceUri();
    string GetValue();
    string GetText();
    string GetTagName();
    string GetInnerXml();
    string GetOuterXml();
    void AddNamespace(string prefix, string uri);
    void AddNamespace(string prefix, string name, string uri);
    string ResolvePrefix(string uri);
    string LookupNamespace(string prefix);
    XmlNamespaceManager GetNamespaceManager();
}
