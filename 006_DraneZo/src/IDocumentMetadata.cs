/// <summary>
/// Contract for document metadata. Fixed fields such as title, author and keywords come back as
/// strings, and dates come through an INodeTransformer. Generic key/value storage can optionally
/// sit under a namespace prefix, with prefix lookup and access to the XmlNamespaceManager.
/// </summary>
internal interface IDocumentMetadata
{
    string GetTitle();

    string GetAuthor();

    INodeTransformer GetDates();

    string GetSubject();

    string GetKeywords();

    string GetCreator();

    string GetProducer();

    string GetCopyright();

    string GetLanguage();

    string GetVersion();

    string GetCategory();

    void SetValue(string key, string value);

    void SetValue(string prefix, string key, string value);

    string GetValue(string key);

    string GetNamespace(string prefix);

    System.Xml.XmlNamespaceManager GetNamespaceManager();
}
