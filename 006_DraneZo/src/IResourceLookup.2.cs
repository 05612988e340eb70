/*
 * Declares the same members as IResourceInfo, except that GetReader returns an IXmlParser.
 * SetAttribute optionally takes a namespace URI.
 */
using System.Xml;

internal interface IResourceLookup
{
    string GetKey();
    string GetName();
    IXmlParser GetReader();
    string GetPath();
    string GetLocale();
    string GetVersion();
    string GetTitle();
    string GetDescription();
    string GetPrefix();
    string GetSuffix();
    string GetNamespace();
    void SetAttribute(string name, string value);
    void SetAttribute(string name, string value, string namespaceUri);
    string Resolve(string name);
    string Lookup(string name);
    XmlNamespaceManager GetNamespaceManager();
}
