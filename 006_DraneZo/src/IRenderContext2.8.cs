/// <summary>
/// Exposes document metadata strings, options and PDF object resources.
/// </summary>
internal interface IRenderContext2 : IAttributed, tvr
{
    jqw GetOptions();
    string GetTitle();
    string GetAuthor();
    /// <summary>
    /// Resources nest two string-keyed maps that end in IPdfObject, and GetResourceGroup returns a
    /// map of the inner type.
    /// </summary>
    AttributeMap<string, AttributeMap<string, IPdfObject>> GetResources();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetCreationDate();
    string GetModificationDate();
    string GetLanguage();
    string GetBaseUri();
    AttributeMap<string, IPdfObject> GetResourceGroup(string name);
}
