/// <summary>
/// Holds a list of IDocumentPart records that can be read and added to.
/// </summary>
internal interface IEntryCollection
{
    System.Collections.Generic.List<IDocumentPart> GetRecords();
    void AddRecord(IDocumentPart record);
}
