/*
 * Builds the glyph and cmap data of a TrueType font from a source font that carries a CFF table,
 * overriding steps of TtfSubsetter. WriteCMap takes one of three paths: it throws, it falls back
 * to one glyph from FontMetricsHelper with UsedFallback set, or it adds source glyph 0 and then
 * the glyphs from Mapping and returns the glyph count. CopyMaxp copies only a version 1.0 maxp
 * table.
 */
using Aspose.Font.Cff;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;
using System;

/// <summary>
/// Writes a TrueType font from a CFF-based source font.
/// </summary>
internal sealed class CffToTtfConverter : TtfSubsetter
{
    private bool hasPostTable;
    /// <summary>
    /// Index that font.mtx returned for source glyph 0; WriteCMap passes it, together with code
    /// 0xFFFF, to the cmap table's mwy.
    /// </summary>
    private UInt16 notdefGlyphIndex;

    protected override ushort WriteCMap(TtfFont font)
    {
        TtfFont sourceFont = SourceFont as TtfFont;

        //Check if glyphs exist in source font
        TtfFontConverter.ResetGlyphTables(font);
        // With no tables, no CFF table or zero glyphs, the source is rejected only if it lists the
        // table that ContainsTable looks for. Otherwise one glyph is added and 1 is returned as
        // the count.
        if (sourceFont.TtfTables == null || sourceFont.TtfTables.CffTable == null || sourceFont.NumGlyphs == 0)
        {
            if (ContainsTable(sourceFont))
            {
                throw new FontConversionException(string.Format(StringDecoder.GetString(1905193372), StringDecoder.GetString(1905193498), StringDecoder.GetString(1905136764)));
            }
            else
            {
                FontMetricsHelper.AddGlyphToFont(font);

                UsedFallback = true;
                return 1;
            }
        }

        var cffFont = sourceFont.CffFont as CffFont;

        bool hasGlyphs = false;

        // A missing CFF font object, a null mjj() or hhj() result, or hpp() returning 0 all lead
        // to the same one-glyph fallback.
        if (cffFont == null)
        {
            hasGlyphs = true;
        }
        else if (cffFont.mjj() == null || cffFont.mjj().hhj() == null ||
                cffFont.mjj().hhj().hpp() == 0)
        {
            hasGlyphs = true;
        }

        if (hasGlyphs)
        {
            FontMetricsHelper.AddGlyphToFont(font);

            UsedFallback = true;
            return 1;
        }


        int glyphCount = 0;

        Glyph notdefGlyph = GetGlyph(new GlyphUInt32Id(0), font);
        notdefGlyphIndex = font.mtx((Glyph)notdefGlyph);

        font.TtfTables.CMapTable.mwy(0xFFFF, notdefGlyphIndex);
        //increment glyphs count
        glyphCount++;

        if (sourceFont.TtfTables.PostTable != null)
        {
            hasPostTable = true;
        }

        glyphCount += font.mtz(Mapping);

        return (ushort)(glyphCount);
    }

    protected override void CopyMaxp(TtfMaxpTable maxpTable, TtfFont otfFont)
    {
        if (maxpTable.TableVersion.MajorNumber == 1
            && maxpTable.TableVersion.MinorNumber == 0)
        {
            CopyTable(maxpTable, otfFont.TtfTables.MaxpTable);
        }
    }

    private static bool ContainsTable(TtfFont font)
    {
        foreach (StringTtfTable tableHeader in font.TtfTables.nlv())
        {
            if (tableHeader.GetText() == StringDecoder.GetString(1905193498))
            {
                return true;
            }
        }

        return false;
    }
}
