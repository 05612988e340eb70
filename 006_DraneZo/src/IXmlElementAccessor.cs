/*
 * Accessor for an XML element's name parts, namespace, text, markup, value, attribute, XPath,
 * schema type and base URI, with attribute setters, prefix and namespace lookups, and a namespace
 * manager.
 */
using System.Xml;

internal interface IXmlElementAccessor
{
    string GetPrefix();
    string GetLocalName();
    IMatcher GetNode();
    string GetNamespaceUri();
    string GetInnerText();
    string GetOuterXml();
    string GetValue();
    string GetAttribute();
    string GetXPath();
    string GetSchemaType();
    string GetBaseUri();
    void SetAttribute(string name, string value);
    /// <summary>
    /// This overload places the attribute in the given namespace URI.
    /// </summary>
    void SetAttribute(string name, string namespaceUri, string value);
    string LookupPrefix(string namespaceUri);
    string LookupNamespace(string prefix);
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}
