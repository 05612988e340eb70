/*
 * A byte buffer that can be read and written as shorts at an int or long position, under the
 * shared ShortItem indexer name.
 */
using System.Runtime.CompilerServices;

internal interface IShortBuffer : IByteBuffer2
{
    [IndexerName("ShortItem")]
    short this[int index] { get; set; }

    [IndexerName("ShortItem")]
    short this[long index] { get; set; }
}
