/*
 * Assigns codes to characters and glyphs for font embedding. One sorted map caches
 * character-to-code assignments, another caches glyph-index-to-code assignments, and a list
 * records the text behind each new code. GetCode and Register add entries on demand, giving each
 * new code the glyph map's current count. The constructor may instead pre-fill character codes
 * from the font's range or glyph table. Load hands the font and both maps to a document loader to
 * write the output, except in one case where it copies the font entry directly.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class GlyphMap : ICodeTable
{
    private readonly TextLayout2 font;

    private readonly List<KeyValuePair<int, string>> unicodeEntries =
        new List<KeyValuePair<int, string>>();

    private readonly SortedIntMap charCodes = new SortedIntMap();
    private readonly SortedIntMap glyphCodes = new SortedIntMap();
    private bool usePlatformUnicode;

    public GlyphMap(
        TextLayout2 sourceFont,
        bool isDefaultEmbedding,
        bool usePlatformUnicode)
    {
        this.font = sourceFont;
        this.usePlatformUnicode = usePlatformUnicode;

        if (sourceFont.IsSerif() || isDefaultEmbedding)
            this.FillFromFont();
        else
            this.GetCode('\uFFFF');
    }

    public int GetCode(char character)
    {
        // A character seen before returns its cached code at once.
        var existingUnicodeCachedValue = this.charCodes[character];
        if (existingUnicodeCachedValue != null)
        {
            return (int) existingUnicodeCachedValue;
        }

        var ch = this.font.GetOrigin().GetGlyph(character);
        // A glyph whose GetRight is zero gives -1 unless the character lies in U+0300–U+036F or
        // U+0900–U+0954, or is U+FFFF.
        if (ch.GetRight() == 0)
        {
            if (character < '\u0300' || character > '\u036F' && character < '\u0900' ||
                character > '\u0954' && character != 65535)
                return -1;
        }

        // Characters that share a glyph index reuse that glyph's code, and only the character
        // cache gains an entry.
        var existingCidCachedValue = this.glyphCodes[ch.GetGlyphIndex()];
        if (existingCidCachedValue != null)
        {
            var cid1 = (int) existingCidCachedValue;
            this.charCodes.Add(character, cid1);
            return cid1;
        }

        // New codes are dense: the next code equals the number of glyphs already assigned, so the
        // third distinct glyph gets 2.
        var cid = this.glyphCodes.GetCount();
        this.glyphCodes.Add(ch.GetGlyphIndex(), cid);
        this.charCodes.Add(character, cid);
        this.unicodeEntries.Add(new KeyValuePair<int, string>(cid, character.ToString()));
        return cid;
    }

    public void Load(
        Stream outputStream,
        bool os2Table)
    {
        this.Load(outputStream, os2Table, false);
    }

    public void Load(
        Stream outputStream,
        bool os2Table,
        bool forceEmbeddedAsCID)
    {
        var loader = new DocumentLoader7();
        // For fonts flagged by IsSerif with platform Unicode enabled, the font entry is copied as
        // is, and neither code map is used.
        if (this.font.IsSerif() && this.usePlatformUnicode)
        {
            loader.CopyEntryTo(this.font, outputStream);
            return;
        }

        loader.WriteStreams(
            this.font,
            this.charCodes,
            this.glyphCodes,
            outputStream,
            os2Table,
            forceEmbeddedAsCID);
    }

    internal IEnumerable<KeyValuePair<int, object>> CharToGlyphMap()
    {
        return this.charCodes;
    }

    public IEnumerable<KeyValuePair<int, string>> GetUnicodeEntries()
    {
        return this.unicodeEntries;
    }

    public IDictionary<int, IShapeDrawer> GetMap()
    {
        return new DocumentLoader7().GetPageStyles(this.font, this.glyphCodes, this.font.GetLeft());
    }

    public bool HasEntries()
    {
        return this.font.IsFixedPitch();
    }

    public IEnumerable<KeyValuePair<int, object>> GetGlyphCodes()
    {
        return this.glyphCodes;
    }

    public int Register(int cid, string text)
    {
        if (cid == -1)
            return -1;

        // The cid argument is a key into the glyph map; a known key returns its stored code and
        // adds no text entry.
        var cachedValue = this.glyphCodes[cid];

        int result;
        if (cachedValue != null)
        {
            result = (int) cachedValue;
        }
        else
        {
            // Fonts flagged by IsSerif keep the key itself as the code; other fonts get the
            // current count, so with five glyphs already mapped the new one gets 5.
            result = this.GetFont().IsSerif()
                ? cid
                : this.glyphCodes.GetCount();
            this.glyphCodes.Add(cid, result);
            this.unicodeEntries.Add(new KeyValuePair<int, string>(result, text));
        }

        return result;
    }

    internal TextLayout2 GetFont()
    {
        return this.font;
    }

    private void FillFromFont()
    {
        // With a range table, every character in each inclusive start–end range is mapped to its
        // glyph index.
        var charRanges = this.font.Session().GetTable() as RangeTable2;
        if (charRanges != null)
        {
            var rangeCount = charRanges.GetRangeCount();
            for (var rangeIndex = 0; rangeIndex < rangeCount; rangeIndex++)
            {
                var start = charRanges.GetRangeStarts()[rangeIndex];
                var end = charRanges.GetRangeEnds()[rangeIndex];
                for (var charCode = start; charCode <= end; charCode++)
                {
                    var character = (char) charCode;
                    var glyph = this.font.GetOrigin().GetGlyph(character);
                    this.charCodes.Add(character, glyph.GetGlyphIndex());
                }
            }

            return;
        }

        var glyphTable = this.font.Session().GetTable() as GlyphIndexTable3;
        if (glyphTable == null)
        {
            return;
        }

        // Otherwise each character from U+0000 to U+FFFE is mapped through GetAdvance; the loop
        // stops before UInt16.MaxValue, so U+FFFF is not filled here.
        for (var character = '\x0';
             character < UInt16.MaxValue;
             ++character)
        {
            var charcode = glyphTable.GetAdvance(character);
            this.charCodes.Add(character, charcode);
        }
    }
}
