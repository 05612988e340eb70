/*
 * Maps characters to glyph numbers for one FontData2 and passes those maps to FontParser to save
 * the font or build a glyph table. The constructor fills charMap in one of two ways. When crzi()
 * or loadAll is set, it fills charMap up front from whichever cmap kind crze().bbfc() returns.
 * Otherwise GetGlyphIndex fills it lazily, giving each new hbjs() value the next dense number in
 * glyphMap. Save and BuildGlyphTable read both lists as they stand, so they see only characters
 * already loaded or looked up.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

internal sealed class CharacterMap4
{
    private readonly FontData2 fontData;

    /// <summary>
    /// Key is the character code; the value is a dense number from GetGlyphIndex, or the raw hbjs()
    /// or GetCharWidth value when LoadFullCharMap filled it.
    /// </summary>
    private readonly SortedList<int, int> charMap = new SortedList<int, int>();

    /// <summary>
    /// Key is hbjs(), value is the dense number; Count is the next number GetGlyphIndex hands out.
    /// </summary>
    private readonly SortedList<int, int> glyphMap = new SortedList<int, int>();

    private bool saveWhole = false;

    public CharacterMap4(FontData2 fontData, bool loadAll, bool saveWhole)
    {
        this.fontData = fontData;
        this.saveWhole = saveWhole;
        if (fontData.crzi() || loadAll)
        {
            this.LoadFullCharMap();
        }
        else
        {
            // Looking up U+FFFF first gives its glyph number 0 when its hbjt() is nonzero;
            // otherwise the call returns -1 and stores nothing.
            this.GetGlyphIndex('\uFFFF');
        }
    }

    public void AddGlyph(int glyph)
    {
        // SortedList.Add throws ArgumentException for a key already present, and the new entry
        // raises Count, which shifts later numbers from GetGlyphIndex.
        this.glyphMap.Add(glyph, glyph);
    }

    public int GetGlyphIndex(char c)
    {
        int num;
        int result;
        if (charMap.TryGetValue(c, out num))
        {
            result = num;
        }
        else
        {
            GlyphInfo glyph = fontData.crxl().beyk(c);
            // A zero hbjt() gives -1 without caching, except for characters in U+0300–U+036F and
            // U+0900–U+097F, which are kept anyway.
            if (glyph.hbjt() == 0 && ((c < 0x300 || c > 0x36F) && (c < 0x900 || c > 0x97F)))
            {
                return -1;
            }
            if (glyphMap.TryGetValue(glyph.hbjs(), out num))
            {
                result = (num);
                charMap.Add(c, result);
            }
            else
            {
                // For example, the first two distinct glyphs get 0 and 1, and a later character
                // with the same hbjs() as the first reuses 0 through the branch above.
                result = (glyphMap.Count);
                glyphMap.Add(glyph.hbjs(), result);
                charMap.Add(c, result);
            }
        }
        return result;
    }

    public void Save(Stream stream, bool flag)
    {
        Save(stream, flag, false);
    }

    public void Save(Stream stream, bool flag, bool option)
    {
        FontParser parser = new FontParser();
        // aqrd gets the whole font only when crzi() and saveWhole are both true; every other case
        // passes both maps to aqqb.
        if (this.fontData.crzi())
        {
            if (this.saveWhole)
            {
                parser.aqrd(this.fontData, stream);
                return;
            }
        }
        parser.aqqb(this.fontData, this.charMap, this.glyphMap, stream, flag, option);
    }

    public Dictionary<int, OutlineBuilder2> BuildGlyphTable()
    {
        FontParser parser = new FontParser();
        return parser.aqqc(this.fontData, this.glyphMap, this.fontData.crxp());
    }

    public SortedList<int, int> GetCharMap()
    {
        // Returns the live list, so changes the caller makes alter what Save writes.
        return this.charMap;
    }

    public FontData2 GetFontSource()
    {
        return this.fontData;
    }

    private void LoadFullCharMap()
    {
        // The three cmap kinds are tried in turn; if bbfc() matches none of them, charMap stays
        // empty.
        CmapLookup cmap = fontData.crze().bbfc() as CmapLookup;
        if (cmap != null)
        {
            int subtableCount = cmap.fycg();
            for (int i = 0; i < subtableCount; i++)
            {
                int start = cmap.fyci()[i];
                int end = cmap.fych()[i];
                // The end code is inclusive.
                for (int j = start; j <= end; j++)
                {
                    char ch = (char)j;
                    GlyphInfo glyph = fontData.crxl().beyk(ch);
                    charMap.Add(ch, glyph.hbjs());
                }
            }
        }
        else
        {
            var cmap2 = fontData.crze().bbfc() as CompactCmap;
            if (cmap2 != null)
            {
                // The < test stops at U+FFFE; with <= the char would wrap from 65535 to 0 and
                // never end.
                for (char ch = '\0'; ch < 65535; ch++)
                {
                    int g = cmap2.GetCharWidth(ch);
                    charMap.Add(ch, g);
                }
            }
            else
            {
                var cmap3 = fontData.crze().bbfc() as CharacterMap2;
                if (cmap3 != null)
                {
                    var info = cmap3.GetRanges();
                    int subtableCount = info.Length;
                    for (int i = 0; i < subtableCount; i++)
                    {
                        var glyphRange = info[i];
                        for (uint j = glyphRange.StartCode; j <= glyphRange.EndCode; j++)
                        {
                            char ch = (char)j;
                            GlyphInfo glyph = fontData.crxl().beyk(ch);
                            charMap.Add(ch, glyph.hbjs());
                        }
                    }
                }
            }
        }
    }
}
