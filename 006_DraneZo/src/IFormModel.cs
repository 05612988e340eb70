/// <summary>
/// Tree node contract exposing Metadata2 and document info strings such as title, author and
/// producer. Fields come back as nested LookupMap tables keyed by two strings down to IPdfObject
/// values, or one inner table by name.
/// </summary>
internal interface IFormModel : IGroupedNode, ITreeNode
{
    Metadata2 GetMetadata();
    string GetTitle();
    string GetAuthor();
    LookupMap<string, LookupMap<string, IPdfObject>> GetFields();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetLanguage();
    string GetVersion();
    string GetCategory();
    string GetDescription();
    LookupMap<string, IPdfObject> GetField(string name);
}
