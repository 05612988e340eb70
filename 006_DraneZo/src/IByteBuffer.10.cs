/// <summary>
/// Byte storage indexable by int or long, with both indexers named ByteAt. It can write its whole
/// content, or an offset and count range, to a stream, and fill a range from a stream through
/// ReadFrom, which returns an int.
/// </summary>
internal interface IByteBuffer : qwm
{
    [System.Runtime.CompilerServices.IndexerName("ByteAt")]
    byte this[int index] { get; set; }
    [System.Runtime.CompilerServices.IndexerName("ByteAt")]
    byte this[long index] { get; set; }
    void WriteTo(System.IO.Stream stream);
    void WriteTo(System.IO.Stream stream, long offset, long count);
    int ReadFrom(System.IO.Stream stream, long offset, long count);
}
