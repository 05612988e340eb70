/*
 * Byte buffer extending IByteBuffer2 with int and long indexers, plus bulk copying to a stream or
 * reading from one, over a whole buffer or a range.
 */
using System.IO;

internal interface IByteBuffer3 : IByteBuffer2
{
    /// <summary>
    /// IndexerName makes both indexers compile to a property named Octet instead of the default
    /// Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Octet")]
    byte this[int index]
    {
        get;
        set;
    }
    [System.Runtime.CompilerServices.IndexerName("Octet")]
    byte this[long index]
    {
        get;
        set;
    }
    void CopyTo(Stream output);
    void CopyTo(Stream output, long offset, long length);
    int ReadFrom(Stream input, long offset, long length);
}
