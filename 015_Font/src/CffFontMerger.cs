/*
 * Copies charstrings from child CFF fonts into a parent CFF font, appending each to the parent's
 * charstring segment buffer and registering its glyph name, SID and char code. MergeCharsetGlyphs
 * works in two passes: the first appends every requested charstring and records each new glyph's
 * code, name and SID plus the largest SID, then hoq and hos are updated once, and a second pass
 * maps each new glyph to its char code in ascending index order. CopyCharString does the same for
 * a single glyph, while CopyDefaultCharString only appends charstring 0. Char codes must be 0..255
 * and child glyph indexes 1..count-1.
 */
using System.Collections.Generic;
using Aspose.Font.Cff;
using Aspose.Font.CffDataProviders;
using Aspose.Font.Exceptions;

internal static class CffFontMerger
{
    /// <summary>
    /// Adds glyphs of other fonts to the font
    /// </summary>
    /// <param name="compositeChars">collection with keys - char codes, values - glyphs to copy</param>
    /// <param name="parentFont">font to add the glyphs to</param>
    public static void MergeCharsetGlyphs(SortedDictionary<uint, CffGlyphEntry> compositeChars, CffFont parentFont)
    {
        uint parentFontIndex;
        CffFont childFont;
        int codePartGlyphFontIndex;

        var compositeTransInfo = new SortedDictionary<uint, SidEntry>();
        ushort maxSidvar = 0;

        // Set before any GetStringId call in the loop so that the name lookups for every copied
        // glyph run under the SearchForDuplicates strategy.
        parentFont.CommonFontsSettings.UpdateStringsStrategy = CffUpdateStringIndexStrategy.SearchForDuplicates;

        foreach (var childFontGlyphFontKey in compositeChars.Keys)
        {
            parentFontIndex = childFontGlyphFontKey;
            childFont = compositeChars[parentFontIndex].cvy;
            codePartGlyphFontIndex = compositeChars[parentFontIndex].cvz;
            // Keys are char codes and must lie in 0..255; the first larger key throws.
            if (parentFontIndex > 255)
            {
                throw ExceptionFactory.CreateException(typeof(FontAgrumentException),
                    MessageFormatter.erw(NameRecords.NameRecord1502.eru(), NameRecords.NameRecord1502.erv(), new object[] { parentFontIndex }));
            }

            // Charstring index 0 is rejected, and the upper check rejects an index equal to the
            // segment count.
            if (codePartGlyphFontIndex == 0 || codePartGlyphFontIndex >= childFont.mjj().hhj().GetSegmentCount())
            {
                throw ExceptionFactory.CreateException(typeof(FontAgrumentException),
                    MessageFormatter.erw(NameRecords.NameRecord1503.eru(), NameRecords.NameRecord1503.erv(), new object[] { 1, childFont.mjj().hhj().GetSegmentCount() - 1 }));
            }

            var childCharString = childFont.mjj().hhj().GetSegmentBytes(codePartGlyphFontIndex);
            parentFont.mjj().hhj().AppendSegment(childCharString);
            // The appended charstring is last, so its index is the new count minus one: a parent
            // holding 10 charstrings gets index 10.
            var newG1FontIndex = (uint)(parentFont.mjj().hhj().GetSegmentCount() - 1);
            // Writes the new index back into the caller's CffGlyphEntry, so the dictionary passed
            // in is changed as a side effect.
            compositeChars[parentFontIndex].cwa = newG1FontIndex;
            // The child's hom() value at the glyph index is turned into a glyph name, which is
            // then looked up in the parent's strings to get the SID used there.
            var rsBName = (childFont.Encoding as CffEncoding).GetSidName(childFont.mjj().hhn().hom()[codePartGlyphFontIndex]);
            var rsB = (ushort)CffFontUtil.GetStringId(parentFont, rsBName);
            if (maxSidvar < rsB)
            {
                maxSidvar = rsB;
            }

            // Sorted by new glyph index; each append raises the count, so keys never repeat. A
            // throw partway through leaves the earlier charstrings appended without the updates
            // after the loop.
            compositeTransInfo.Add(newG1FontIndex, new SidEntry(parentFontIndex, rsBName, rsB));
        }

        // Called once after all appends, with the final charstring count and the largest SID seen,
        // rather than once per glyph.
        parentFont.mjj().hhn().hoq(parentFont.mjj().hhj().GetSegmentCount());
        parentFont.mjj().hhn().hos(maxSidvar);

        foreach (var newGlyphFontIndex in compositeTransInfo.Keys)
        {
            var compositeInfo = compositeTransInfo[newGlyphFontIndex];
            (parentFont.Encoding as CffEncoding).MapGlyphToCharCode(newGlyphFontIndex, compositeInfo.originalKey
               , compositeInfo.sidName, compositeInfo.sid);
        }
    }

    /// <summary>
    /// Copies the first charstring from child cff to parent
    /// </summary>
    /// <param name="childFont">child font</param>
    /// <param name="parentFont">parent font</param>
    /// <returns>new index parent font</returns>
    public static uint CopyDefaultCharString(CffFont childFont, CffFont parentFont)
    {
        // Charstring 0, which the other copy methods reject, is copied here without range checks
        // and without any name, SID or encoding update.
        byte[] correctedBytes = childFont.mjj().hhj().GetSegmentBytes(0);
        parentFont.mjj().hhj().AppendSegment(correctedBytes);
        return (uint)(parentFont.mjj().hhj().GetSegmentCount() - 1);
    }

    /// <summary>
    /// Adds charstring to cff
    /// </summary>
    /// <param name="childCffFont">child font</param>
    /// <param name="fontCharIndexVar">glyph index in child font</param>
    /// <param name="codeIndexVar">code for storing in parent font</param>
    /// <param name="parentCffFont">parent font</param>
    /// <returns>new index parent font</returns>
    public static uint CopyCharString(CffFont childCffFont, int fontCharIndexVar, uint codeIndexVar, CffFont parentCffFont)
    {
        // Same limits as MergeCharsetGlyphs: code 0..255 and child glyph index 1..count-1.
        if (codeIndexVar > 255)
        {
            throw ExceptionFactory.CreateException(typeof(FontAgrumentException),
                MessageFormatter.erw(NameRecords.NameRecord1502.eru(), NameRecords.NameRecord1502.erv(), new object[] { codeIndexVar }));
        }

        if (fontCharIndexVar == 0 || fontCharIndexVar >= childCffFont.mjj().hhj().GetSegmentCount())
        {
            throw ExceptionFactory.CreateException(typeof(FontAgrumentException),
                MessageFormatter.erw(NameRecords.NameRecord1503.eru(), NameRecords.NameRecord1503.erv(), new object[] { 1, childCffFont.mjj().hhj().GetSegmentCount() - 1 }));
        }

        byte[] charstringBytes = childCffFont.mjj().hhj().GetSegmentBytes(fontCharIndexVar);
        parentCffFont.mjj().hhj().AppendSegment(charstringBytes);
        var newCharIndex = (uint)(parentCffFont.mjj().hhj().GetSegmentCount() - 1);
        // Set after the append but before GetStringId, the call it has to precede.
        parentCffFont.CommonFontsSettings.UpdateStringsStrategy = CffUpdateStringIndexStrategy.SearchForDuplicates;
        string name = (childCffFont.Encoding as CffEncoding).GetSidName(childCffFont.mjj().hhn().hom()[fontCharIndexVar]);
        var sid = (ushort)CffFontUtil.GetStringId(parentCffFont, name);

        // Same updates as the merge path, but with this glyph's own SID in place of a maximum.
        parentCffFont.mjj().hhn().hoq(parentCffFont.mjj().hhj().GetSegmentCount());
        parentCffFont.mjj().hhn().hos(sid);
        (parentCffFont.Encoding as CffEncoding).MapGlyphToCharCode(newCharIndex, codeIndexVar, name, sid);
        return newCharIndex;
    }

    /// <summary>
    /// Holds the char code, glyph name and SID of one new glyph between the two passes of
    /// MergeCharsetGlyphs.
    /// </summary>
    private sealed class SidEntry
    {
        public uint originalKey;
        public string sidName;
        public ushort sid;

        public SidEntry(uint originalKey, string sidName, ushort sid)
        {
            this.originalKey = originalKey;
            this.sidName = sidName;
            this.sid = sid;
        }
    }
}
