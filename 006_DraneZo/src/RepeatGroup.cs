/*
 * Reads a big-endian table at its stored position: an offset, a count, and then count minus one
 * unsigned 16-bit entries.
 */
using System.Collections.Generic;

internal sealed class RepeatGroup : TableBase
{
    private int offset;

    private ushort count;

    private readonly List<ushort> entries = new List<ushort>();

    internal RepeatGroup(long position, long length) : base(position, length)
    {
    }

    internal int GetCount()
    {
        return count;
    }

    internal ushort[] GetEntries()
    {
        return entries.ToArray();
    }

    internal int GetOffset()
    {
        return offset;
    }

    public override void ReadFrom(BigEndianReader2 reader)
    {
        reader.Seek(Position);
        offset = reader.ReadUInt16();
        count = reader.ReadUInt16();
        // The ushort count becomes an int here, so a count of 0 gives -1 and reads nothing, and a
        // count of 3 reads two entries.
        for (int i = 0; i < count - 1; i++)
        {
            entries.Add(reader.ReadUInt16());
        }
    }
}
