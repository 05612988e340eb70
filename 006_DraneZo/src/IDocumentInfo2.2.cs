/// <summary>
/// Read side of document metadata: settings, string fields such as title, author, subject and
/// keywords, creation and modification strings, custom entries, and lookup of one entry by key.
/// </summary>
internal interface IDocumentInfo2 : IDocumentNodeCollection, IContentNode
{
    IDocumentSettings GetSettings();
    string GetTitle();
    string GetAuthor();
    IPair<string, IPair<string, IPage>> GetCustom();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetCreated();
    string GetModified();
    string GetVersion();
    string GetLanguage();
    IPair<string, IPage> GetEntry(string key);
}
