/*
 * XML node facade that reports prefix, namespace URI, local and qualified names, inner text, outer
 * XML, base URI, system and public ids, and encoding. It also offers attribute setters, XPath
 * selection returning strings, and a namespace manager.
 */
using System.Xml;
using System.Xml.Schema;

interface IXmlDocumentBuilder
{
    string GetPrefix();
    string GetNamespaceUri();
    IXmpValue GetNodeList();
    string GetLocalName();
    string GetQualifiedName();
    string GetInnerText();
    string GetOuterXml();
    string GetBaseUri();
    string GetSystemId();
    string GetPublicId();
    void SetAttribute(string name, string value);
    void SetAttribute(string name, string namespaceUri, string value);
    string SelectNodes(string xpath);
    string SelectSingleNode(string xpath);
    XmlNamespaceManager GetNamespaceManager();
    string GetEncoding();
}
