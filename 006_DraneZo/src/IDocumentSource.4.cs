/// <summary>
/// Document source that exposes pages and standard metadata strings: title, author, subject,
/// keywords, creator, producer, creation and modification dates, version and language. It also
/// exposes properties looked up by name and a two-level nested property map.
/// </summary>
internal interface IDocumentSource : IAnnotationGroup, ITreeNode2
{
    pzf GetPages();
    string GetTitle();
    string GetAuthor();
    AttributeMap<string, AttributeMap<string, IDocumentNode>> GetNestedProperties();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetCreationDate();
    string GetModificationDate();
    string GetVersion();
    string GetLanguage();
    AttributeMap<string, IDocumentNode> GetProperty(string p0);
}
