/*
 * Holds one record's offset, length, flags, checksum and cursor entries; each value is set in the
 * constructor, and nothing in the class changes it afterwards.
 */
using GalnoRas.Metadata.Common;

internal sealed class TagRecord
{
    public TagRecord(uint offset, int length, ushort flags, ulong checksum, ReadOnlyList<CursorPosition> entries)
    {
        Offset = offset;
        Length = length;
        Flags = flags;
        Checksum = checksum;
        Entries = entries;
    }

    public uint Offset { get; private set; }

    public int Length { get; private set; }

    public ushort Flags { get; private set; }

    public ulong Checksum { get; private set; }

    public IReadOnlyList<CursorPosition> Entries { get; private set; }
}
