/*
 * Countable byte buffer indexable by int or long that writes all of itself, or an offset range, to
 * a Stream and reads a range from one.
 */
#pragma warning disable

using System;
using System.IO;

internal interface IStreamBuffer : ICountable64
{
    byte this[int Index] {
        get;
        set;
    }
    byte this[long index] {
        get;
        set;
    }
    void WriteTo(Stream Stream);
    void WriteTo(Stream Stream, long Offset, long Count);
    int ReadFrom(Stream Stream, long Position, long Length);
}
