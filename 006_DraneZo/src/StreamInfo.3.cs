/*
 * Public mutable stream details: version, length, checksum, offsets, flags, and start and end
 * positions.
 */
using System.Collections.Generic;

internal sealed class StreamInfo
{
    public int Version;

    public long Length;

    public int Checksum;

    public List<int> Offsets;

    public int[] Flags;

    public long Start;

    public long End;
}
