/*
 * Read-only fields tie a byte array to an offset, a length and a 16-bit flag value; the
 * constructor stores them as given.
 */
using System;

internal sealed class ByteSegment
{
    public readonly byte[] Data;
    public readonly int Offset;
    public readonly int Length;
    public readonly short Flags;

    public ByteSegment(byte[] data, int offset, int length, short flags)
	{
		Data = data;
		Offset = offset;
		Length = length;
		Flags = flags;
	}
}
