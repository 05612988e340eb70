/*
 * Builds a reduced TrueType font from SourceFont. Subset clones the source and creates Mapping
 * from the requested codes, or from null when none are given. It then rebuilds glyph data and cmap
 * subtables from that mapping, copies selected tables, and records the glyph count and a head
 * flag. Mapping and UsedFallback are set during Subset, and WriteCMap and CopyCMapEntries read
 * Mapping, so they must run after the mapping is created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Font;
using Aspose.Font.Ttf;
using Aspose.Font.TtfCMapFormats;
using Aspose.Font.TtfTables;

internal partial class TtfSubsetter : TtfFontConverter
{
    protected bool UsedFallback;
    protected CMapGlyphIndex Mapping;

    public override TtfFont ConvertToTtf()
    {
        return Subset((ICollection<uint>)null);
    }

    public TtfFont Subset(ICollection<uint> codes)
    {
        TtfFont source = SourceFont as TtfFont;
        TtfFont result = (TtfFont)Font.mlb(FontType.TTF, SourceFont, (FontLoadOptions)new FlagPair(true));
        // MaxFunctionDefs is raised to at least 255 here, and raised again after CopyMaxp, which
        // can bring back the source's lower value.
        if (result.TtfTables.MaxpTable.MaxFunctionDefs < 255) {
            result.TtfTables.MaxpTable.SetMaxFunctionDefs(255);
        }
        ApplyMetrics(result);
        if (codes != null) {
            Mapping = CreateMapping(source, codes);
        } else {
            Mapping = CreateMapping(source);
        }
        // The returned count is kept for SetGlyphCount at the end. WriteCMap also resets the glyph
        // tables before CopyCMapEntries writes cmap entries.
        ushort glyphCount = WriteCMap(result);
        CopyCMapEntries(result);
        result.TtfTables.HeadTable.nan(source.TtfTables.HeadTable.LowestRecPPEM);
        CopyMaxp(source.TtfTables.MaxpTable, result);
        if (result.TtfTables.MaxpTable.MaxFunctionDefs < 255) {
            result.TtfTables.MaxpTable.SetMaxFunctionDefs(255);
        }
        CopyTable(source.TtfTables.HheaTable, result.TtfTables.HheaTable);
        CopyTable(source.TtfTables.NameTable, result.TtfTables.NameTable);
        CopyTable(source.TtfTables.PostTable, result.TtfTables.PostTable);
        CopyTable(source.TtfTables.Os2Table, result.TtfTables.Os2Table);
        gqk(source, result);
        SetGlyphCount(result, glyphCount);
        SetOptimizedFlag(result);
        return result;
    }

    private CMapGlyphIndex CreateMapping(TtfFont font)
    {
        return CreateMapping(font, (ICollection<uint>)null);
    }

    private CMapGlyphIndex CreateMapping(TtfFont font, ICollection<uint> codes)
    {
        return new CMapGlyphIndex(font, codes);
    }

    protected void CopyCMapEntries(TtfFont font)
    {
        TtfCMapTable cmap = font.TtfTables.CMapTable;
        // For a symbol font, each code is applied to the existing preferred subtables. Otherwise,
        // every subtable is removed and one format 4 subtable is built for the mapping's platform
        // and encoding.
        if (Mapping.GetIsSymbolFont()) {
            foreach (uint code in Mapping.GetAllCodes()) {
                uint glyph = Mapping.GetGlyphIndex(code);
                cmap.ApplyRangeToPreferredSubtables(code, glyph);
            }
        } else {
            // The array is obtained before any removal, so removing subtables does not disturb
            // this loop.
            TtfCMapTable.TtfCMapSubtableDescription[] subtables = cmap.GetAllSubtables();
            for (int i = 0; i < subtables.Length; i++) {
                TtfCMapTable.TtfCMapSubtableDescription subtable = subtables[i];
                cmap.RemoveSubtable(subtable.PlatformId, subtable.PlatformSpecificId);
            }

            cmap.AddSubtable(Mapping.GetPlatformId(), Mapping.GetEncodingId(), 4);
            {
                // Index 0 picks the subtable added just above for this platform and encoding pair.
                TtfCMapFormatBaseTable table = cmap.GetPlatformTables(Mapping.GetPlatformId(), Mapping.GetEncodingId())[0];
                foreach (uint code in Mapping.GetAllCodes()) {
                    uint glyph = Mapping.GetGlyphIndex(code);
                    table.AddCodeMapping(code, glyph);
                }

            }
        }
    }

    protected virtual ushort WriteCMap(TtfFont font)
    {
        TtfFontConverter.ResetGlyphTables(font);
        // With an empty mapping, one glyph is added and UsedFallback is set. Returning 1 makes
        // maxp and hhea record that single glyph.
        if (Mapping.GetGlyphCount() == 0) {
            FontMetricsHelper.AddGlyphToFont(font);
            UsedFallback = true;
            return 1;
        }
        return font.mtz(Mapping);
    }

    protected override void ApplyMetrics(TtfFont font)
    {
        TtfFont source = SourceFont as TtfFont;
        // Metrics are written only when the source has tables but no OS/2 table. The descender's
        // absolute value is truncated by the ushort cast, so -212.7 becomes 212.
        if (source.TtfTables == null) {
            return;
        }
        if (source.TtfTables.Os2Table == null) {
            double ascender;
            double descender;
            GetFontMetrics(SourceFont, out ascender, out descender);
            font.TtfTables.Os2Table.nge((ushort)ascender);
            font.TtfTables.Os2Table.ngf((ushort)Math.Abs(descender));
        }
    }

    protected override void GetFontMetrics(IFont font, out double ascender, out double descender)
    {
        TtfFont ttfFont = font as TtfFont;
        FontMetricsHelper.GetAscenderDescender(ttfFont, out ascender, out descender);
    }

    protected void CopyTable(TtfTableBase source, TtfTableBase target)
    {
        // A null on either side makes the copy a no-op.
        if (source == null || target == null) {
            return;
        }
        target.CopyFrom(source);
    }

    protected virtual void CopyMaxp(TtfMaxpTable maxp, TtfFont font)
    {
        // The source maxp is skipped only when its version is major 0 with minor 20480 (0x5000).
        // Any other version, such as major 1, is copied over the result's maxp.
        if (maxp.TableVersion.MajorNumber != 0 || maxp.TableVersion.MinorNumber != 20480) {
            CopyTable(maxp, font.TtfTables.MaxpTable);
        }
    }

    /// <summary>
    /// Unlike CopyTable, this has no null check. It returns the same target instance it filled.
    /// </summary>
    protected T MergeTable<T>(T source, T target) where T : TtfTableBase
    {
        target.CopyFrom(source);
        return target;
    }

    protected void SetGlyphCount(TtfFont font, ushort count)
    {
        // The same count goes to both maxp and hhea so the two tables agree.
        font.TtfTables.MaxpTable.SetNumGlyphs(count);
        font.TtfTables.HheaTable.nbd(count);
    }

    protected virtual void SetOptimizedFlag(TtfFont font)
    {
        TtfHeadTable head = font.TtfTables.HeadTable;
        // OR with 4096 (0x1000) sets bit 12 and keeps the other bits; for example, flags 0x000B
        // become 0x100B.
        head.naf((ushort)(head.Flags | 4096));
    }
}
