/*
 * Byte buffer indexed by int or long, with whole or ranged copy to a stream and ranged reading
 * from a stream.
 */
using System.IO;
using DraneZo.Operators;

internal interface IBinaryBuffer : IMeasured
{
    byte this[int index] { get; set; }

    byte this[long index] { get; set; }

    void WriteTo(Stream stream);

    void WriteTo(Stream stream, long offset, long count);
    int ReadFrom(Stream stream, long offset, long count);
}
