/// <summary>
/// Reads document metadata through string getters for author, creator, title, subject, producer,
/// dates, version, language and a custom property. It also exposes a two-level keyword map and
/// per-name property maps of IPdfObject values.
/// </summary>
internal interface IDocumentMetadata : IGroupNode, IEntryProvider2
{
    ugt GetMetadataNode();

    string GetAuthor();

    string GetCreator();

    Mapping<string, Mapping<string, IPdfObject>> GetKeywordMap();

    string GetSubject();

    string GetTitle();

    string GetProducer();

    string GetCreationDate();

    string GetModificationDate();

    string GetVersion();

    string GetLanguage();

    string GetCustomProperty();

    Mapping<string, IPdfObject> GetPropertyMap(string name);
}
