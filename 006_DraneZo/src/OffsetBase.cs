/*
 * Base for records decoded at a stream position. Read seeks there and reads a kind word, a flag
 * word, an index list and an optional checksum. It then passes the indices to the subclass's
 * ReadBody and marks the record loaded.
 */
using System.Collections.Generic;

internal abstract class OffsetBase
{
    protected uint offset;
    protected ushort kind;
    protected StatusFlags header;
    protected ushort checksum;
    public bool isLoaded;

    internal abstract void ReadBody(List<ushort> values, BinaryInput input);

    protected List<IndexedItem2> entries = new List<IndexedItem2>();

    protected OffsetBase()
    {
    }

    public uint GetOffset()
    {
        return offset;
    }

    public ushort GetKind()
    {
        return kind;
    }

    public StatusFlags GetHeader()
    {
        return header;
    }

    public ushort GetChecksum()
    {
        return checksum;
    }

    public List<IndexedItem2> GetEntries()
    {
        return entries;
    }

    internal void Read(long position, BinaryInput input)
    {
        // The position is cut to 32 bits and kept as this record's offset before seeking.
        offset = (uint)position;
        input.Seek(offset);
        kind = input.ReadUInt16();
        header = new StatusFlags(input.ReadUInt16());
        List<ushort> values = RecordBase2.ReadIndices(input);
        // A checksum is read only when the header reports read-only; otherwise the field is set to
        // ushort.MaxValue.
        checksum = header.IsReadOnly() ? input.ReadUInt16() : ushort.MaxValue;
        ReadBody(values, input);
        // Set after ReadBody returns, so if ReadBody throws, the record stays unloaded.
        isLoaded = true;
    }

    /// <summary>
    /// Rejects an item whose id is 0 before reading anything. The item must also be a RecordBase2,
    /// or the cast fails.
    /// </summary>
    internal static T ReadExpected<T>(T item, BinaryInput input) where T : IndexedItem2
    {
        if (item.GetId() == 0u)
        {
            throw new BuildException(StringTable5.Lookup(-844788833));
        }
        ((RecordBase2)(object)item).ReadContent(input);
        return item;
    }
}
