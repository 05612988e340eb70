/// <summary>
/// Linked node contract whose links are all INumeric values: head, tail, next, previous, sibling,
/// and first and last child. Every link is settable except tail, and the node also has a settable
/// parent owning list.
/// </summary>
internal interface ILinkedNode : IDataCursor, IDocumentObject, IDomNode
{
    INumeric GetHead();
    INumeric GetTail();
    void SetHead(INumeric value);
    IOwnedList GetParentNode3();
    void SetParentNode(IOwnedList parent);
    INumeric GetNext();
    void SetNext(INumeric value);
    INumeric GetPrevious();
    void SetPrevious(INumeric value);
    INumeric GetFirstChild();
    void SetFirstChild(INumeric value);
    INumeric GetLastChild();
    void SetLastChild(INumeric value);
    INumeric GetSibling();
    void SetSibling(INumeric value);
}
