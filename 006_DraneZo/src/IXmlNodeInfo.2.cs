/*
 * XML node view that gives name parts, namespace, value, text, type name, id and language. It can
 * set attributes with or without a namespace, look up values, resolve prefixes, and return the
 * XmlNamespaceManager it uses.
 */
using System.Xml;
internal interface IXmlNodeInfo
{
    string GetName();
    string GetValue();
    IXmpValue GetAttributes();
    string GetPrefix();
    string GetNamespace();
    string GetLocalName();
    string GetQualifiedName();
    string GetText();
    string GetTypeName();
    string GetId();
    string GetLang();
    void SetAttribute(string p0, string p1);
    void SetAttributeWithNs(string p0, string p1, string p2);
    string LookupValue(string p0);
    string ResolvePrefix(string p0);
    XmlNamespaceManager GetNamespaceManager();
}
