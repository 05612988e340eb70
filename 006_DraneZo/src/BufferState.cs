/*
 * Groups a byte array with an offset, a count and a timestamp.
 */
using System;

internal sealed class BufferState
{
    public byte[] Data;
    public int Offset;
    public int Count;
    public DateTime Timestamp;
}
