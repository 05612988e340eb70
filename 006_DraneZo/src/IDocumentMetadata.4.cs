/// <summary>
/// Read-only access to document information strings such as author, title, keywords and creation
/// date, plus the owner, a nested property map, and custom values looked up by key.
/// </summary>
internal interface IDocumentMetadata : IBaseNode, IContentItem
{
    IOwner GetOwner();
    string GetAuthor();
    string GetSubject();
    IMap<string, IMap<string, IDomNode>> GetProperties();
    string GetCreator();
    string GetProducer();
    string GetKeywords();
    string GetTitle();
    string GetLanguage();
    string GetVersion();
    string GetCreationDate();
    string GetCustomKey();
    IMap<string, IDomNode> GetCustomValue(string key);
}
