/*
 * Builds a subset of a non-CID-keyed CFF font that holds only the glyphs an EmbeddedFont uses,
 * then writes it out. CID-keyed fonts take the ReadFontData path instead. BuildSubset gathers and
 * sorts the used glyph ids. It copies their segments into a new index after segment 0 and records
 * old-to-new ids, which RemapLowerTable and RemapWords then apply to the font's byte table and
 * word table. Initialize passes those results, with values read from the source font, to
 * WriteFontData. The three fields are filled only by BuildSubset, so they hold values only after
 * it has run.
 */
using System;
using Aspose.Font.Cff;

internal sealed class CffSubsetter : CffFontHandler
{
    private ByteMappingTables mappingTables;

    private WordTable wordTable;

    private CffIndexBuilder indexBuilder;

    public override void Initialize()
    {
        EmbeddedFont embeddedFont = font as EmbeddedFont;
        // CID-keyed fonts skip subsetting entirely, so the mapping fields stay unset on this path.
        if ((embeddedFont.FontHandle() as CffFont).IsCidKeyedFont)
        {
            ReadFontData();
            return;
        }
        BuildSubset();
        CffFont cffFont = embeddedFont.FontHandle() as CffFont;
        // BuildSubset must already have run, because the remapped tables and the built index
        // passed here come from the fields it fills.
        WriteFontData(cffFont, cffFont.mjj(), cffFont.mji().eyp().mhm(), embeddedFont.OverrideName(), true, cffFont.mji().eys(), cffFont.mji().eyt(), mappingTables, wordTable, indexBuilder.BuildIndex());
        embeddedFont.mka();
    }

    private void BuildSubset()
    {
        EmbeddedFont embeddedFont = font as EmbeddedFont;
        CffFont cffFont = embeddedFont.FontHandle() as CffFont;
        uint[] array = new uint[embeddedFont.GlyphIds().Count];
        for (uint num = 0u; num < embeddedFont.GlyphIds().Count; num++)
        {
            Aspose.Font.Glyphs.GlyphId glyphId = embeddedFont.GlyphIds()[(int)num];
            if (glyphId is Aspose.Font.Glyphs.GlyphUInt32Id)
            {
                array[num] = (glyphId as Aspose.Font.Glyphs.GlyphUInt32Id).Value;
                continue;
            }
            // String ids are resolved through mjq, and a result of -1 falls back to the NotDef id,
            // which the copy loop below then skips like any id 0.
            int num2 = embeddedFont.mjq((glyphId as Aspose.Font.Glyphs.GlyphStringId).Value);
            array[num] = ((num2 != -1) ? (uint)num2 : Aspose.Font.Glyphs.GlyphUInt32Id.NotDefId.Value);
        }
        // Sorting makes the new ids follow the old order. For used ids {7, 0, 3}, the index gets
        // segments 0, 3 and 7, and the map becomes 3→1 and 7→2.
        Array.Sort(array);
        SegmentBuffer segments = cffFont.mjj().hhj();
        System.Collections.Generic.Dictionary<uint, uint> dictionary = new System.Collections.Generic.Dictionary<uint, uint>();
        indexBuilder = new CffIndexBuilder(cffFont, cffFont.mji().eyp().mhm().lzf());
        // Segment 0 is always copied first so that it keeps new id 0. This is why id 0 is skipped
        // in the loop and new ids start at 1.
        indexBuilder.AppendBytes(ExtractSegment(segments, 0));
        uint num3 = 1u;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] != 0)
            {
                // The highest valid id is the segment count minus one. With 5 segments, id 5
                // throws GlyphOutOfRangeException.
                if (array[i] > segments.GetSegmentCount() - 1)
                {
                    throw new GlyphOutOfRangeException(string.Format(StringDecoder.GetString(1905224355), array[i], segments.GetSegmentCount() - 1));
                }
                indexBuilder.AppendBytes(ExtractSegment(segments, (int)array[i]));
                dictionary.Add(array[i], num3);
                num3++;
            }
        }
        RemapLowerTable(cffFont, dictionary);
        RemapWords(cffFont, dictionary);
    }

    /// <summary>
    /// Each source LowerTable slot whose value is a kept glyph receives that glyph's new id. Slots
    /// that point at dropped glyphs or at id 0 keep whatever value the fresh table starts with.
    /// </summary>
    private void RemapLowerTable(CffFont cffFont, System.Collections.Generic.Dictionary<uint, uint> glyphMap)
    {
        mappingTables = new ByteMappingTables();
        ByteMappingTables source = cffFont.mjj().hho();
        for (int i = 0; i < source.LowerTable.Length; i++)
        {
            if (glyphMap.ContainsKey(source.LowerTable[i]))
            {
                mappingTables.LowerTable[i] = (ushort)glyphMap[source.LowerTable[i]];
            }
        }
    }

    private void RemapWords(CffFont cffFont, System.Collections.Generic.Dictionary<uint, uint> glyphMap)
    {
        wordTable = new WordTable();
        // The table gets one slot for each kept glyph plus slot 0, and slot 0 is copied straight
        // from the source.
        wordTable.SetPrimaryWords(new ushort[glyphMap.Count + 1]);
        WordTable source = cffFont.mjj().hhn();
        int num = cffFont.mjj().hhj().GetSegmentCount();
        wordTable.GetPrimaryWords()[0] = source.GetPrimaryWords()[0];
        // Walks every source segment id from 1 upward and moves its word to the new id. With the
        // map 7→2, source word 7 lands in slot 2.
        for (uint num2 = 1u; num2 < num; num2++)
        {
            if (glyphMap.ContainsKey(num2))
            {
                wordTable.GetPrimaryWords()[(int)glyphMap[num2]] = source.GetPrimaryWords()[(int)num2];
            }
        }
    }

    /// <summary>
    /// Copies one segment's byte range out of the shared buffer into a new array, so the new index
    /// does not share it.
    /// </summary>
    private byte[] ExtractSegment(SegmentBuffer segments, int segmentIndex)
    {
        segments.GetSegmentRange(segmentIndex, out var offset, out var length);
        byte[] array = new byte[length];
        Array.Copy(segments.GetData(), offset, array, 0, length);
        return array;
    }
}
