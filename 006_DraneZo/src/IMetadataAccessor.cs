using System.Xml;

/// <summary>
/// Dates come back as strings, so callers parse them themselves.
/// </summary>
internal interface IMetadataAccessor
{
    string GetTitle();
    string GetAuthor();
    IXmpValue GetRoot();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetCreationDate();
    string GetModificationDate();
    string GetDescription();
    string GetRights();
    void SetProperty(string name, string value);
    /// <summary>
    /// This overload also takes a namespace URI, used along with GetNamespace to map prefixes.
    /// </summary>
    void SetProperty(string name, string value, string namespaceUri);
    string GetProperty(string name);
    string GetNamespace(string prefix);
    XmlNamespaceManager GetNamespaceManager();
}
