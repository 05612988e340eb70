/*
 * Describes a stream segment by id, 64-bit offset and length, and flags.
 */
using System;

internal class StreamSegment
{
    public int Id;
    public long Offset;
    public int Flags;
    public long Length;
}
