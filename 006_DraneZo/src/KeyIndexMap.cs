/*
 * Builds a key-to-index table from big-endian data in one of two layouts, chosen by which
 * registered handler the base router calls. The sequential layout gives consecutive keys their own
 * indices, and the range layout gives every key in a range one shared index. Lookups then run on
 * the base class's Entries.
 */
using System.Collections.Generic;

internal sealed class KeyIndexMap : MessageRouter2
{
    internal KeyIndexMap(long offset, long length) : base(offset, length, StringDecoder2.GetString(1580478541))
    {
        SetFirstHandler(new MessageRouter2.FirstCallback(ReadSequentialEntries));
        SetSecondHandler(new MessageRouter2.SecondCallback(reader =>
        {
            // Each range record is three 16-bit fields: first key, last key and index.
            int rangeCount = reader.ReadUInt16();
            for (int rangeIndex = 0; rangeIndex < rangeCount; rangeIndex++)
            {
                uint firstKey = reader.ReadUInt16();
                uint lastKey = reader.ReadUInt16();
                uint index = reader.ReadUInt16();
                // Inclusive of lastKey: the record 10, 12, 5 maps keys 10, 11 and 12 to index 5.
                // If firstKey exceeds lastKey, no keys are added.
                for (uint key = firstKey; key < lastKey + 1u; key++)
                {
                    AddEntry(new SymbolKey(key), (int)index);
                }
            }
        }));
    }

    public int Count()
    {
        return MessageKind;
    }

    protected override string GetTypeName()
    {
        return StringDecoder2.GetString(1580478541);
    }

    public bool HasKey(GlyphInfo key)
    {
        return Entries.ContainsKey(key);
    }

    public bool HasValue(ushort value)
    {
        return Entries.ContainsValue(value);
    }

    public int GetIndex(GlyphInfo key)
    {
        // A missing key yields 0, so callers cannot tell it apart from a key stored at index 0
        // unless they check HasKey first.
        int index = FindEntry(key);
        if (index != -1)
        {
            return index;
        }

        return 0;
    }

    public IEnumerable<GlyphInfo> GetKeys()
    {
        return Entries.Keys;
    }

    public IEnumerable<int> GetValues()
    {
        return Entries.Values;
    }

    private void ReadSequentialEntries(BigEndianReader reader)
    {
        // Reads a start key and a count, then one index per key. With start 20, count 3 and
        // indices 7, 9, 4, the map gets keys 20→7, 21→9 and 22→4.
        ushort firstKey = reader.ReadUInt16();
        for (int count = reader.ReadUInt16(), offset = 0; offset < count; offset++)
        {
            ushort key = (ushort)(firstKey + offset);
            int index = reader.ReadUInt16();
            AddEntry(new SymbolKey(key), index);
        }
    }
}
