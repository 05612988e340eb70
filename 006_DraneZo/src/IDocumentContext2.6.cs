/// <summary>
/// Document context contract exposing source, header, Brush2 items, owner, options and four boolean
/// state checks.
/// </summary>
internal interface IDocumentContext2
{
    SourceRoot GetSource();
    HeaderInfo GetHeader();
    ItemCollection<Brush2> GetItems();
    ForInitializer GetOwner();
    bool IsReady();
    bool IsValid();
    bool IsLocked();
    bool IsEmpty();
    Options GetOptions();
}
