/// <summary>
/// Reads from a stream reader or a byte array and writes to an IByteWriter. TryRead yields a
/// PdfObject through its out parameter, with an at-end flag alongside.
/// </summary>
interface IStreamReader2
{
    IAsyncStreamCopier GetReader();
    PdfObjectType GetWriter();
    bool Read(IStreamReader p0);
    bool Read(byte[] p0);
    bool Write(IByteWriter p0);
    bool TryRead(byte[] p0, IStreamReader p1, out PdfObject p2);
    bool IsAtEnd();
    void SetAtEnd(bool p0);
}
