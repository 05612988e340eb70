/*
 * Stores an id, flags and offset, several long values for positions, sizes and limits, and integer
 * width, height, depth and level. It has no logic of its own.
 */
using System;

internal sealed class IPlaybackRecord
{
    public int Id;
    public long Offset;
    public int Flags;
    public long Start;
    public long End;
    public long Size;
    public long Capacity;
    public long Limit;
    public long Position;

    public int Width;
    public int Height;
    public int Depth;
    public int Level;
}
