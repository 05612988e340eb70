/*
 * Holds a record read from a binary stream: a version and a list of 16-bit items, with GetItems
 * returning a new array copy of that list.
 */
using System.Collections.Generic;

internal sealed class ChunkRecord : LabeledItem
{
    private readonly List<ushort> items;
    private ushort version;

    internal ChunkRecord(long offset, string name)
            : base(offset, name)
    {
        items = new List<ushort>();
    }

    internal ushort GetVersion()
    {
        ChunkRecord self = this;
        ushort versionValue = self.version;
        return versionValue;
    }

    private void SetVersion(ushort value)
    {
        version = value;
    }

    internal ushort[] GetItems()
    {
        ChunkRecord self = this;
        ushort[] itemsValue = self.items.ToArray();
        return itemsValue;
    }

    public override void __n4deed728285d7e8fddd012cd(BinaryStreamReader source)
    {
        // Layout from the position in dataLength: one skipped 16-bit value, the version, a 16-bit
        // count, then that many items; items are appended, so each read adds to the existing list.
        source.SeekTo(dataLength);
        source.ReadUInt16();
        SetVersion(source.ReadUInt16());
        ushort count = source.ReadUInt16();
        items.Capacity = count;
        for (int i = 0; i < count; i++)
        {
            items.Add(source.ReadUInt16());
        }
    }
}
