/*
 * Byte buffer contract extending IPositioned, with int and long indexers both exposed under the
 * name Item. It also has methods that read data from a stream, either as a whole or from a given
 * position and count.
 */
using System.IO;

internal interface IByteBuffer : IPositioned
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    byte this[int _index] { get; set; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    byte this[long _index] { get; set; }
    void ReadFrom(Stream _stream);
    void ReadFrom(Stream _stream, long _from, long _count);
    int LoadRange(Stream _stream, long _pos, long _count);
}
