/*
 * Base for turning a font into a TrueType font. ConvertToTtf builds a TTF from SourceFont and then
 * fills in its vertical metrics. Subclasses can override ApplyMetrics or GetFontMetrics to change
 * where the metrics come from, and can use GetGlyph and ResetGlyphTables as helpers.
 */
using System;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

internal abstract class TtfFontConverter : ConverterBase
{
    protected global::Aspose.Font.Font SourceFont;

    public TtfFontConverter(global::Aspose.Font.Font font)
    {
        SourceFont = font;
    }

    public virtual TtfFont ConvertToTtf()
    {
        TtfFont ttfFont = CreateBaseTtf();
        ApplyMetrics(ttfFont);
        return ttfFont;
    }

    protected TtfFont CreateBaseTtf()
    {
        // The result is cast to TtfFont, so mlb must return one for TTF or the cast throws
        // InvalidCastException. A MaxFunctionDefs under 255 leads to a call to ncw with 255, and
        // larger values are left alone.
        TtfFont ttfFont = (TtfFont)global::Aspose.Font.Font.mlb(FontType.TTF, SourceFont, new FlagPair(true));
        bool needsMoreFunctionDefs = ttfFont.TtfTables.MaxpTable.MaxFunctionDefs < 255;
        if (needsMoreFunctionDefs)
        {
            ttfFont.TtfTables.MaxpTable.ncw(255);
        }
        ttfFont.FontName = SourceFont.FontName;
        // Both the family name record and the unique font ID record take the source font name.
        ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.FontFamily, ttfFont.FontName);
        ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.UniqueFontId, ttfFont.FontName);
        return ttfFont;
    }

    protected virtual void ApplyMetrics(TtfFont font)
    {
        double ascender;
        double descender;
        // Ascender and TypoAscender in the result get the same value, and so do the two
        // descenders.
        this.GetFontMetrics(SourceFont, out ascender, out descender);
        font.Metrics.UnitsPerEM = SourceFont.Metrics.UnitsPerEM;
        font.Metrics.Ascender = ascender;
        font.Metrics.Descender = descender;
        font.Metrics.TypoAscender = ascender;
        font.Metrics.TypoDescender = descender;
        // The casts to ushort drop any fraction. The descender goes through Math.Abs first because
        // it may be negative, so -200 is passed as 200.
        font.TtfTables.Os2Table.nge((ushort)ascender);
        font.TtfTables.Os2Table.ngf((ushort)Math.Abs(descender));
    }

    /// <summary>
    /// Falls back field by field. The ascender is Ascender if above zero, else TypoAscender if
    /// above zero, else 0. The descender is Descender if nonzero, else TypoDescender if nonzero,
    /// else 0. So a source with Ascender 0 and TypoAscender 800 yields 800.
    /// </summary>
    protected virtual void GetFontMetrics(IFont font, out double ascender, out double descender)
    {
        ascender = 0.0;
        descender = 0.0;
        bool hasAscender = font.Metrics.Ascender > 0.0;
        if (hasAscender)
        {
            ascender = font.Metrics.Ascender;
        }
        else
        {
            bool hasTypoAscender = font.Metrics.TypoAscender > 0.0;
            if (hasTypoAscender)
            {
                ascender = font.Metrics.TypoAscender;
            }
        }
        bool hasDescender = Math.Abs(font.Metrics.Descender) > 0.0;
        if (hasDescender)
        {
            descender = font.Metrics.Descender;
        }
        else
        {
            bool hasTypoDescender = Math.Abs(font.Metrics.TypoDescender) > 0.0;
            if (hasTypoDescender)
            {
                descender = font.Metrics.TypoDescender;
            }
        }
    }

    protected Glyph GetGlyph(GlyphId glyphId, TtfFont font)
    {
        Glyph glyphById = SourceFont.GlyphAccessor.GetGlyphById(glyphId);
        bool isMissing = glyphById == null;
        Glyph result;
        if (isMissing)
        {
            result = null;
        }
        else
        {
            // A glyph whose box is all zeros is passed the target font's FontBBox through mod. The
            // same glyph object from the source accessor is returned either way.
            bool isEmptyBox = glyphById.GlyphBBox.XMin == 0.0 && glyphById.GlyphBBox.XMax == 0.0 && glyphById.GlyphBBox.YMin == 0.0 && glyphById.GlyphBBox.YMax == 0.0;
            if (isEmptyBox)
            {
                glyphById.mod(font.Metrics.FontBBox);
            }
            result = glyphById;
        }
        return result;
    }

    protected static void ResetGlyphTables(TtfFont font)
    {
        // Calls mzd on the glyf table and mwz with 65535 on the cmap table; the method is static,
        // so it works on whatever TtfFont is passed in.
        font.TtfTables.GlyfTable.mzd();
        font.TtfTables.CMapTable.mwz(65535u);
    }
}
