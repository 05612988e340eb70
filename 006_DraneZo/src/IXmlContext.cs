/// <summary>
/// Read access to an XML node's prefix, namespace, local name, value, base URI, language, text,
/// type, key and default, plus a metadata reader. SetAttribute takes two or three strings.
/// ResolveName and ResolvePrefix translate names and prefixes, and GetManager exposes the
/// XmlNamespaceManager.
/// </summary>
internal interface IXmlContext
{
    string GetPrefix();
    string GetNamespace();
    IXmpMetadataReader GetMetadataReader();

    string GetLocalName();

    string GetValue();

    string GetBaseUri();

    string GetLanguage();

    string GetText();

    string GetType();

    string GetKey();

    string GetDefault();

    void SetAttribute(string p0, string p1);
    void SetAttribute(string p0, string p1, string p2);

    string ResolveName(string p0);

    string ResolvePrefix(string p0);

    global::System.Xml.XmlNamespaceManager GetManager();
}
