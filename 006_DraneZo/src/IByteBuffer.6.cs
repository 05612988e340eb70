/*
 * Byte buffer indexed by int or long that writes to and reads from streams, either whole or by
 * offset and count.
 */
using System.IO;

internal interface IByteBuffer : ICounterSource
{
    byte this[int index] { get; set; }
    byte this[long index] { get; set; }
    void WriteStream(System.IO.Stream stream);
    void WriteStream(System.IO.Stream stream, long offset, long count);
    int ReadStream(System.IO.Stream stream, long offset, long count);
}
