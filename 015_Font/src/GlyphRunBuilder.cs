/*
 * Builds a glyph run for a text segment by shaping the text with GlyphShaper, and decides whether
 * a GSUB feature may apply to a glyph. The title and content mode given at construction are passed
 * into every run it creates, along with the builder itself.
 */
using System.Collections.Generic;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;

internal sealed class GlyphRunBuilder : IRunFactory
{
    private readonly FontContext2 context;

    private ContentMode contentMode;

    private string title;

    public GlyphRunBuilder(FontContext2 context, string title, ContentMode contentMode)
    {
        this.context = context;
        this.title = title;
        this.contentMode = contentMode;
    }

    public ItemCollection2 CreateRun(string text, FontDescriptor2 segment)
    {
        int i;
        GlyphShaper.ShapingResult shaped = new GlyphShaper().Shape(text, context.GetFont());
        List<GlyphInfo> glyphs = new List<GlyphInfo>();
        GlyphInfo glyph;
        for (i = 0; i < shaped.GetGlyphCodes().Length; i++)
        {
            // Each shaped code is mapped to a glyph id through the font encoding, and linkIndex
            // records its position in the shaped output.
            glyph = new GlyphInfo(context.GetFont().Encoding.DecodeToGid(shaped.GetGlyphCodes()[i]), (ulong) shaped.GetCacheKeys()[i]);
            glyph.linkIndex = i;
            glyphs.Add(glyph);
        }
        // The shaped segment keeps the source start but takes the glyph count as its length, which
        // can differ from the character count.
        FontDescriptor2 shapedSegment = new FontDescriptor2(segment.Start, shaped.GetGlyphCodes().Length, segment.Direction);
        return new ItemCollection2(glyphs, segment, shaped.GetGlyphCodes(), shapedSegment, title, contentMode, this);
    }

    /// <summary>
    /// Only a GSUB lookup with one particular feature tag can be refused, and only when the glyph's
    /// cache key has the bit with value 4 set.
    /// </summary>
    public bool IsLookupApplicable(int index, string featureTag, CMapTable tableKind)
    {
        if (tableKind != CMapTable.GSUB)
        {
            return true;
        }
        if (!(featureTag == StringDecoder.GetString(1905188910)))
        {
            return true;
        }
        if ((~context.GetCurrentItem()[index].CacheKey() & 4UL) != 0UL)
        {
            return true;
        }
        return false;
    }
}
