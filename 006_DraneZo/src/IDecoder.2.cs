/// <summary>
/// Parses input from a stream reader or a byte array, writes output to a stream writer, and keeps a
/// settable completion flag.
/// </summary>
internal interface IDecoder
{
    IValueAccess GetOptions();
    ObjectKind GetBuffer();
    bool Parse(IStreamReader reader);
    bool Parse(byte[] data);
    bool Write(IStreamWriter writer);
    bool TryParse(byte[] data, IStreamReader reader, out IDocumentNode2 result);
    bool IsComplete();
    void SetComplete(bool value);
}
