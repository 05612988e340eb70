/// <summary>
/// Document node with settable offset, length and writer, read-only position and capacity, reader
/// and stream info, a range accessor by start and count, and Flush.
/// </summary>
internal interface IObjectStream : IDocumentNode2, IDocumentNode
{
    long GetOffset();
    void SetOffset(long offset);
    long GetLength();
    void SetLength(long length);
    long GetPosition();
    IStreamReader GetInfo();
    bool IsOpen();
    IObjectDictionary GetReader();
    long GetCapacity();
    IDrawingContext GetRange(int start, int count);
    IObjectDictionary GetWriter();
    void SetWriter(IObjectDictionary writer);
    void Flush();
}
