/*
 * Holds a format-14 character-map subtable, which maps a code point paired with a variation
 * selector to a glyph. It can read the subtable, build it from a sorted mapping list, write it,
 * and look up pairs. The arrays selectors, defaultOffsets and mappingOffsets are indexed by
 * selector record and stay aligned with defaultTables and mappingTables; an offset of zero means
 * that table is absent. Offsets are measured from the subtable's first byte, both when seeking in
 * ReadFrom and when writing. FindValue's binary search depends on selectors being in ascending
 * order.
 */
using System;
using System.Collections;
internal sealed class OffsetIndexTable : CmapSubtable
{
    private int[] selectors;
    private UnicodeRangeTable[] defaultTables;
    private VariationMappingTable[] mappingTables;
    private int[] defaultOffsets;
    private int[] mappingOffsets;
    internal OffsetIndexTable(int platformId, int encodingId) : base(platformId, encodingId)
    {

    }

    internal override void ReadFrom(LittleEndianReader reader)
    {
        int count, selectorIndex, defaultIndex, mappingIndex;
        int start = (int)reader.GetStream().Position;
        if (reader.ReadUInt16Le() != 14)
        {
            throw new InvalidOperationException(StringTable.Get(-301288041));
        }

        // Skips the length field; the record count follows it.
        reader.ReadInt32Le();
        count = reader.ReadInt32Le();
        long remaining = reader.GetStream().Length - reader.GetStream().Position;
        // Each selector record takes 11 bytes: a 3-byte selector and two 4-byte offsets. The
        // product is computed as a long so that a huge count cannot overflow before the
        // comparison.
        if (count < 0 || (long)count * 11 > remaining)
        {
            throw new InvalidOperationException(StringTable.Get(-301288041));
        }

        selectors = new int[count];
        defaultOffsets = new int[count];
        mappingOffsets = new int[count];
        for (selectorIndex = 0; selectorIndex < count; selectorIndex++)
        {
            selectors[selectorIndex] = reader.ReadInt24();
            defaultOffsets[selectorIndex] = reader.ReadInt32Le();
            mappingOffsets[selectorIndex] = reader.ReadInt32Le();
        }

        defaultTables = new UnicodeRangeTable[count];
        // Each table is read by seeking to start + offset, so the stream is left wherever the last
        // table ended.
        for (defaultIndex = 0; defaultIndex < count; defaultIndex++)
        {
            if (defaultOffsets[defaultIndex] != 0)
            {
                reader.GetStream().Position = start + defaultOffsets[defaultIndex];
                defaultTables[defaultIndex] = new UnicodeRangeTable(reader);
            }
        }

        mappingTables = new VariationMappingTable[count];
        for (mappingIndex = 0; mappingIndex < count; mappingIndex++)
        {
            if (mappingOffsets[mappingIndex] != 0)
            {
                reader.GetStream().Position = start + mappingOffsets[mappingIndex];
                mappingTables[mappingIndex] = new VariationMappingTable(reader);
            }
        }
    }

    internal override void BuildFrom(SortedList mappings)
    {
        int index;
        SortedIntMap bySelector = new SortedIntMap();
        int i, offset, count;
        SortedIntMap glyphs;
        CharInfo key;
        SortedIntMap selectorGlyphs;
        // Groups glyphs by the variation selector's code point; SortedIntMap keeps the selectors
        // sorted, which FindSelectorIndex needs.
        for (i = 0; i < mappings.Count; i++)
        {
            key = (CharInfo)mappings.GetKey(i);
            int glyph = (int)mappings.GetByIndex(i);
            glyphs = (SortedIntMap)bySelector[key.VariationSelector.CodePoint];
            if (glyphs == null)
            {
                glyphs = new SortedIntMap();
                bySelector[key.VariationSelector.CodePoint] = glyphs;
            }

            glyphs[key.CodePoint] = glyph;
        }

        // Offsets start after the 10-byte header (format, length, count) and the 11-byte records.
        // Example: two selectors with 3 and 1 mappings place their tables at 10 + 22 = 32 and 32 +
        // 4 + 15 = 51.
        offset = 10;
        count = bySelector.GetCount();
        offset += count * 11;
        selectors = new int[count];
        defaultOffsets = new int[count];
        mappingOffsets = new int[count];
        defaultTables = new UnicodeRangeTable[count];
        mappingTables = new VariationMappingTable[count];
        for (index = 0; index < bySelector.GetCount(); index++)
        {
            int selector = bySelector.GetKeyAt(index);
            selectorGlyphs = (SortedIntMap)bySelector.GetValueAt(index);
            selectors[index] = selector;
            // Built tables never use default ranges; every mapping goes into the explicit table.
            defaultOffsets[index] = 0;
            mappingOffsets[index] = offset;
            mappingTables[index] = new VariationMappingTable();
            mappingTables[index].Fill(selectorGlyphs);
            offset += 4 + selectorGlyphs.GetCount() * 5;
        }
    }

    internal override void WriteTo(BigEndianWriter writer)
    {
        int index, defaultIndex, mappingIndex, count;
        int start = (int)writer.GetStream().Position;
        writer.Write((ushort)14);
        int end;
        int lengthPosition = (int)writer.GetStream().Position;
        // Placeholder for the length, patched once everything has been written.
        writer.Write(0);
        count = selectors.Length;
        writer.Write(count);
        for (index = 0; index < count; index++)
        {
            writer.WriteInt24(selectors[index]);
            writer.Write(defaultOffsets[index]);
            writer.Write(mappingOffsets[index]);
        }

        // A default table is written only when its offset is nonzero, so after BuildFrom this loop
        // writes nothing.
        for (defaultIndex = 0; defaultIndex < count; defaultIndex++)
        {
            if (defaultOffsets[defaultIndex] != 0)
            {
                writer.GetStream().Position = start + defaultOffsets[defaultIndex];
                defaultTables[defaultIndex].ProcessUnsupported(writer);
            }
        }

        for (mappingIndex = 0; mappingIndex < count; mappingIndex++)
        {
            if (mappingOffsets[mappingIndex] != 0)
            {
                writer.GetStream().Position = start + mappingOffsets[mappingIndex];
                mappingTables[mappingIndex].WriteTo(writer);
            }
        }

        // Writes end − start into the length slot, then returns the stream to the end so later
        // writes continue after this subtable.
        end = (int)writer.GetStream().Position;
        writer.GetStream().Position = lengthPosition;
        writer.Write(end - start);
        writer.GetStream().Position = end;
    }

    /// <summary>
    /// Returns -1 when the selector is unknown or has no explicit table, and -2 when the code point
    /// is in the selector's default ranges, which are checked first. Otherwise it returns whatever
    /// FindGlyph returns.
    /// </summary>
    internal int FindValue(int codePoint, int selector)
    {
        int index = FindSelectorIndex(selector);
        if (index < 0)
        {
            return -1;
        }

        UnicodeRangeTable defaultTable = defaultTables[index];
        if (defaultTable != null && defaultTable.Contains(codePoint))
        {
            return -2;
        }

        VariationMappingTable mappingTable = mappingTables[index];
        if (mappingTable != null)
        {
            return mappingTable.FindGlyph(codePoint);
        }

        return -1;
    }

    private int FindSelectorIndex(int selector)
    {
        int low = 0;
        int high = selectors.Length - 1;
        while (low <= high)
        {
            // Computes the midpoint as low + (high − low)/2 so the sum cannot overflow; returns -1
            // when the selector is not found.
            int middle = low + (high - low) / 2;
            if (selectors[middle] == selector)
            {
                return middle;
            }

            if (selectors[middle] < selector)
            {
                low = middle + 1;
            }
            else
            {
                high = middle - 1;
            }
        }

        return -1;
    }
}
