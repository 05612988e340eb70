/// <summary>
/// Disposable reader over font table data: integers, ushort arrays, byte pairs and header info,
/// plus rewind, seek, skip and end checks.
/// </summary>
internal interface IFontTableReader : global::System.IDisposable
{
    int ReadInt32();
    int ReadInt16();
    global::IGraphicsContext GetHeaderInfo();
    void ReadUInt16Array(ushort[] buffer);
    byte ReadPair(out int first, out int second);
    void Rewind();
    void SkipBlock();
    void Seek();
    bool IsAtEnd();
}
