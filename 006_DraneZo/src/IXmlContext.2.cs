/*
 * Reads an XML node's names, value, text, base URI and language, and handles namespace prefixes
 * through attribute setters, prefix lookup and a namespace manager.
 */
using System.Xml;

internal interface IXmlContext
{
    string GetNodeName();

    string GetNodeValue();

    IXmlNodeConverter GetOwnerDocument();

    string GetNamespaceUri();

    #region Schemes and namespaces

    string GetLocalName();

    string GetPrefix();

    string GetBaseUri();

    string GetQualifiedName();

    string GetTextContent();

    string GetDisplayName();

    string GetLanguage();

    void SetAttribute(string prefix, string nsUri);

    void SetAttribute(string prefix, string nsUri, string shortPrefix);

    string GetAttribute(string prefix);

    string ResolvePrefix(string prefix);

    /// <summary>
    /// XmlNamespaceManager maps prefixes to namespace URIs in nested scopes pushed and popped with
    /// PushScope and PopScope.
    /// </summary>
    XmlNamespaceManager GetNamespaceManager();

    #endregion
}
