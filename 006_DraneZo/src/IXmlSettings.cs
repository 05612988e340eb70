/// <summary>
/// XML settings that expose the root name, prefix, namespace URI, version, encoding, schema and
/// metadata strings, attribute setters with an optional namespace, prefix-to-namespace lookups in
/// both directions, and an XmlNamespaceManager.
/// </summary>
internal interface IXmlSettings
{
    string GetRootName();
    string GetPrefix();
    IXmpField GetNodes();
    string GetNamespaceUri();
    string GetVersion();
    string GetEncoding();
    string GetSchema();
    string GetLanguage();
    string GetAuthor();
    string GetTitle();
    string GetSubject();
    void SetAttribute(string name, string value);
    void SetAttribute(string name, string namespaceUri, string value);
    string Resolve(string prefix);
    string Lookup(string namespaceUri);
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}
