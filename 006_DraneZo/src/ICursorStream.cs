/// <summary>
/// Stream cursor over a document object: capacity, position and source are read-write, while length
/// and end are read-only; GetRange returns a cursor for a start and count, alongside IsOpen and
/// Flush.
/// </summary>
internal interface ICursorStream : IDocumentObject, IDomNode
{
    long GetCapacity();

    void SetCapacity(long capacity);

    long GetPosition();

    void SetPosition(long position);

    long GetLength();

    IStreamReader2 GetReader();

    bool IsOpen();

    PdfDictionary GetBuffer();

    long GetEnd();

    IDataCursor GetRange(int start, int count);

    PdfDictionary GetSource();

    void SetSource(PdfDictionary source);

    void Flush();
}
