/// <summary>
/// Decoder with two Decode overloads, one from a text reader and one from a byte array, a Verify
/// step against a writer, a TryDecode that returns its object through an out parameter, and a ready
/// flag that SetReady writes and IsReady reads.
/// </summary>
internal interface IDecoder
{
    ISerializer GetHeader();
    PdfObjectType GetBody();
    bool Decode(ITextStreamReader reader);
    bool Decode(byte[] data);
    bool Verify(IStreamWriter2 writer);
    bool TryDecode(byte[] data, ITextStreamReader reader, out IDocumentObject result);
    bool IsReady();
    void SetReady(bool value);
}
