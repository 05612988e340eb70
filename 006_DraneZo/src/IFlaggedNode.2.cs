/// <summary>
/// Linked data block with next and previous links, of which only next is settable, plus a mark
/// flag.
/// </summary>
internal interface IFlaggedNode : IDataBlock {
    IFlaggedNode GetNext();
    IFlaggedNode GetPrevious();
    void SetNext(IFlaggedNode node);
    bool IsMarked();
    void SetMarked(bool marked);
}
