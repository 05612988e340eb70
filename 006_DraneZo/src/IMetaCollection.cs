/// <summary>
/// Read-only metadata giving a title, subject and description. ISourceInfo items are reached by int
/// index or found by string.
/// </summary>
internal interface IMetaCollection
{
    string GetTitle();
    string GetSubject();
    string GetDescription();
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ISourceInfo this[int p0] { get; }
    ISourceInfo Find(string p0);
}
