/*
 * Holds an XML naming context: a prefix, a namespace URI, converter rules and eight qualified
 * names. It also registers namespaces, with or without an alias, and looks up a URI from a prefix
 * or a prefix from a URI, with an XmlNamespaceManager exposed for that mapping.
 */
using System.Xml;
using System.Xml.XPath;

internal interface INodeContext
{
    string Prefix();

    string NamespaceUri();

    IXmlConverter Rules();

    string QualifiedNameFirst();

    string QualifiedNameSecond();

    string QualifiedNameThird();

    string QualifiedNameFourth();

    string QualifiedNameFifth();

    string QualifiedNameSixth();

    string QualifiedNameSeventh();

    string QualifiedNameEighth();

    void RegisterNamespace(string prefix, string uri);

    void RegisterNamespaceAlias(string prefix, string uri, string alias);

    string GetNamespaceUri(string prefix);

    string GetPrefixForUri(string uri);

    XmlNamespaceManager GetNamespaceManager();
}
