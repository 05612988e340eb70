/*
 * A byte buffer that can be read and written as ints at an int or long position, under the shared
 * IntItem indexer name.
 */
using System.Runtime.CompilerServices;

internal interface IIntBuffer : IByteBuffer2
{
    [IndexerName("IntItem")]
    int this[int index] { get; set; }

    [IndexerName("IntItem")]
    int this[long index] { get; set; }
}
