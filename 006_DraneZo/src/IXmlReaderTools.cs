/*
 * XML naming helper that exposes the prefix, namespace URI, local and qualified names, value,
 * text, base URI, encoding and version. It also offers namespace registration, lookups from prefix
 * to URI and back, and the XmlNamespaceManager.
 */
using System;
using System.Xml;

internal interface IXmlReaderTools
{
    String GetPrefix();

    String GetNamespaceUri();

    IXmpValue GetXmpValue();

    String GetLocalName();

    String GetValue();

    String GetText();

    String GetName();

    String GetQualifiedName();

    String GetBaseUri();

    String GetEncoding();

    String GetVersion();

    void AddNamespace(String prefix, String uri);

    /// <summary>
    /// The three-argument form adds a localName between the prefix and the uri.
    /// </summary>
    void AddNamespace(String prefix, String localName, String uri);

    String LookupNamespace(String prefix);

    String LookupPrefix(String uri);

    XmlNamespaceManager GetNamespaceManager();
}
