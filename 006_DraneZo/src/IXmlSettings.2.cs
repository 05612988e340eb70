/*
 * XML settings: namespace, prefix, root, encoding, version, doctype, schema and node names.
 * Namespaces are added by prefix and URI, optionally with a schema. It also escapes and unescapes
 * text and gives a namespace manager.
 */
using System.Xml;
internal interface IXmlSettings {
    string GetNamespaceUri();
    string GetPrefix();
    IPathNode GetNodes();
    string GetRootName();
    string GetEncoding();
    string GetVersionString();
    string GetDocType();
    string GetSchema();
    string GetAttributeName();
    string GetElementName();
    string GetTextName();
    void AddNamespace(string prefix, string uri);
    void AddNamespace(string prefix, string uri, string schema);
    string Escape(string text);
    string Unescape(string text);
    XmlNamespaceManager GetNamespaceManager();
}
