/*
 * Describes a resource by key, name, path, locale, version, title, description, prefix, suffix and
 * namespace, with attribute setters, Resolve and Lookup, and an XmlNamespaceManager; its reader is
 * an IXmpValueReader.
 */
using System.Xml;

internal interface IResourceInfo
{
    string GetKey();
    string GetName();
    IXmpValueReader GetReader();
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
