/*
 * Byte buffer with a count from ICountable, indexable by int or by long so positions past
 * int.MaxValue (2,147,483,647) can be addressed, with writing of all or part to a Stream and
 * reading a range from one.
 */
using System.IO;

internal interface IByteBuffer : ICountable
{
    byte this[int index] { get; set; }

    byte this[long index] { get; set; }

    void WriteTo(Stream stream);

    void WriteTo(Stream stream, long offset, long count);

    int ReadRange(Stream stream, long offset, long count);
}
