/// <summary>
/// A PdfObject and document node that tracks 64-bit size, capacity, position and limit. It also
/// exposes ranges, attribute maps and a settable sibling map, and can be closed.
/// </summary>
internal interface ILongValueStore : PdfObject, IDocumentNode3
{
    long GetSize();
    void SetSize(long size);
    long GetCapacity();
    void SetCapacity(long capacity);
    long GetPosition();
    ITextStream GetRange();
    bool IsFrozen();
    IAttributeMap4 GetMap();
    long GetLimit();
    IContentNode GetNode(int start, int end);
    IAttributeMap4 GetSibling();
    void SetSibling(IAttributeMap4 sibling);
    void Close();
}
