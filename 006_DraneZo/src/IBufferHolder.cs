/// <summary>
/// Exposes a settable byte buffer plus a read-only header and trailer.
/// </summary>
internal interface IBufferHolder
{
    byte[] GetBuffer();

    void SetBuffer(byte[] buffer);

    PdfObjectKind GetHeader();

    IDocumentNode GetTrailer();
}
