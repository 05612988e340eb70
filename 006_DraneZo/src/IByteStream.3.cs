/*
 * A byte store indexable by int or long that can be loaded from a stream, whole or by offset and
 * length, and copied back out to one.
 */
using System.IO;

internal interface IByteStream : ILengthProvider
{
    byte this[int index]
    {
        get;
        set;
    }

    byte this[long index]
    {
        get;
        set;
    }

    void Load(Stream stream);
    void Load(Stream stream, long offset, long length);
    int Copy(Stream stream, long offset, long length);
}
