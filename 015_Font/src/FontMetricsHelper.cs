/*
 * Reads and edits TrueType font data held in a TtfFont: horizontal metrics from the hmtx, hhea and
 * maxp tables, embedding flags from OS/2, names from the name table, and the Unicode coverage a
 * font claims. Metric and name lookups fall back through a fixed order of tables and return 0, an
 * empty string or an empty array when none has data. Unicode coverage flows in two directions:
 * GetUnicodeRanges turns OS/2 bits, cmap codes or post glyph names into UnicodeRange values, and
 * BuildCoverageBits turns ranges back into four 32-bit words by matching them against the rows of
 * FontFileExtensions.eji. Weight and width names are matched against fixed strings from
 * StringDecoder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.RenderingPath;
using Aspose.Font.Ttf;
using Aspose.Font.TtfCMapFormats;
using Aspose.Font.TtfTables;

internal static class FontMetricsHelper
{
    /// <summary>
    /// Lookup used by CreateGlyphEntry: for i of 1 or more, entry i is the largest k with 2^k ≤ i,
    /// so entries 1, 2, 4, 8, 16 and 32 each start a new value, and entry 0 is 0. Only indexes 0 to
    /// 63 exist.
    /// </summary>
    private static readonly ushort[] FFloorLog2Table = new ushort[64]
    {
        0, 0, 1, 1, 2, 2, 2, 2, 3, 3,
        3, 3, 3, 3, 3, 3, 4, 4, 4, 4,
        4, 4, 4, 4, 4, 4, 4, 4, 4, 4,
        4, 4, 5, 5, 5, 5, 5, 5, 5, 5,
        5, 5, 5, 5, 5, 5, 5, 5, 5, 5,
        5, 5, 5, 5, 5, 5, 5, 5, 5, 5,
        5, 5, 5, 5
    };

    /// <summary>
    /// Created on first use by GetRangeComparer and then reused; RangeComparer has no state, so one
    /// instance serves every sort.
    /// </summary>
    private static RangeComparer _rangeComparer;

    /// <summary>
    /// Picks the advance width in this order: a font with a single long metric uses it for every
    /// glyph; a glyph inside HMetrics uses its own; a glyph past HMetrics but below maxp's glyph
    /// count uses AdditionalAdvanceWidth; anything else uses hhea's AdvanceWidthMax, or 0 without
    /// hhea. Example: with 3 long metrics and 10 glyphs, glyph 7 gets AdditionalAdvanceWidth and
    /// glyph 12 gets AdvanceWidthMax.
    /// </summary>
    internal static int GetAdvanceWidth(TtfFont ttfFont, int glyphIndex)
    {
        int result = 0;

        if (ttfFont.TtfTables.HmtxTable == null)
            return result;

        if (ttfFont.TtfTables.HmtxTable.HMetrics.Count == 1)
            result = ttfFont.TtfTables.HmtxTable.HMetrics[0].AdvanceWidth;
        else if (glyphIndex <= ttfFont.TtfTables.HmtxTable.HMetrics.Count - 1)
            result = ttfFont.TtfTables.HmtxTable.HMetrics[glyphIndex].AdvanceWidth;
        else if (glyphIndex < ttfFont.TtfTables.MaxpTable.NumGlyphs)
            result = ttfFont.TtfTables.HmtxTable.AdditionalAdvanceWidth;
        else if (ttfFont.TtfTables.HheaTable != null)
            result = ttfFont.TtfTables.HheaTable.AdvanceWidthMax;

        return result;
    }

    /// <summary>
    /// Returns 0 when hmtx or hhea is missing, and also for an index at or beyond
    /// ttfFont.NumGlyphs.
    /// </summary>
    internal static short GetLeftSideBearing(TtfFont ttfFont, int glyphIndex)
    {
        short result = 0;

        if (ttfFont.TtfTables.HmtxTable == null || ttfFont.TtfTables.HheaTable == null)
            return result;

        // Glyphs below hhea's long-metric count carry their bearing in HMetrics; later ones are
        // stored in the separate LeftSidebearings array, counted from 0 after the long metrics.
        // Example: with 10 long metrics, glyph 12 reads LeftSidebearings[2].
        int longMetricsCount = ttfFont.TtfTables.HheaTable.NumOfLongHorMetrics;
        if (glyphIndex < longMetricsCount)
            result = ttfFont.TtfTables.HmtxTable.HMetrics[glyphIndex].LeftSideBearing;
        else if (glyphIndex < ttfFont.NumGlyphs)
            result = ttfFont.TtfTables.HmtxTable.LeftSidebearings[glyphIndex - longMetricsCount];

        return result;
    }

    /// <summary>
    /// Changes only glyphs that have their own entry in HMetrics and returns false for any other
    /// index or when hmtx is missing, so glyphs that GetAdvanceWidth serves from
    /// AdditionalAdvanceWidth can't be changed here.
    /// </summary>
    public static bool SetAdvanceWidth(TtfFont ttfFont, int glyphIndex, double width)
    {
        if (ttfFont.TtfTables.HmtxTable == null)
            return false;

        if (glyphIndex <= ttfFont.TtfTables.HmtxTable.HMetrics.Count - 1)
        {
            // The cast to ushort drops the fraction, so 512.9 becomes 512, and values outside 0 to
            // 65535 don't give a meaningful width.
            var glyphWidth = (ushort)width;
            TtfHmtxTable.LongHorMetric lhm = ttfFont.TtfTables.HmtxTable.HMetrics[glyphIndex];
            // The entry is rebuilt rather than edited, carrying over the existing left side
            // bearing so only the width changes.
            var longHorMetric = new TtfHmtxTable.LongHorMetric(glyphWidth, lhm.LeftSideBearing);

            // The rebuilt entry goes to nbu at the same index, and njh(true) is called on the hmtx
            // table afterwards, in that order.
            ttfFont.TtfTables.HmtxTable.HMetrics.nbu(glyphIndex, longHorMetric);
            ttfFont.TtfTables.HmtxTable.njh(true);

            return true;
        }

        return false;
    }

    public static LicenseFlags GetLicenseFlags(TtfFont ttfFont)
    {
        TtfOs2Table os2Table = ttfFont.TtfTables.Os2Table;
        // Without an OS/2 table the flags come from LicenseFlags' parameterless constructor
        // instead of from fsType.
        if (os2Table != null)
            return new LicenseFlags(os2Table.FSType);

        return new LicenseFlags();
    }

    /// <summary>
    /// Treats a font with no OS/2 table as freely embeddable. Otherwise only an fsType of exactly 0
    /// (installable) or 8 (editable) counts; any other value, including 8 combined with further
    /// bits, returns false.
    /// </summary>
    public static bool IsFreelyEmbeddable(TtfFont font)
    {
        TtfOs2Table os2Table = font.TtfTables.Os2Table;
        if (os2Table == null)
            return true;

        var type = os2Table.FSType;
        return (type == 0 || type == 8);
    }

    /// <summary>
    /// Packs a tag name into a 32-bit sfnt tag, first character in the high byte. A null string
    /// throws when ToCharArray is called on it.
    /// </summary>
    public static int ToTag(string tagName)
    {
        return ToTag(tagName.ToCharArray());
    }

    private static int ToTag(char[] tagName)
    {
        // Each character is cast to byte, so only its low 8 bits are kept. Example: "cmap" packs
        // to 0x636D6170.
        if (tagName.Length == 4)
            return (byte)tagName[0] << 24 | (byte)tagName[1] << 16 | (byte)tagName[2] << 8 | (byte)tagName[3];

        // Names shorter than four characters are padded with spaces on the right, so "cvt" becomes
        // 0x63767420. A name longer than four characters makes Array.Copy throw, because the
        // target holds only four.
        var tag = new[] {' ', ' ', ' ', ' '};
        int len = tagName.Length;

        Array.Copy(tagName, tag, len);
        for (int i = len; i < 4; ++i)
            tag[i] = ' ';

        return (byte)tag[0] << 24 | (byte) tag[1] << 16 | (byte) tag[2] << 8 | (byte) tag[3];
    }

    /// <summary>
    /// Brackets the write between builder.dru(null) and builder.drv(null): the font is built from
    /// ttfFont by a FontFileBuilder holding afmMetrics, then its luv method writes it through a new
    /// StreamWriter over the caller's stream. If building throws, drv is not reached.
    /// </summary>
    public static void SaveTo(TtfFont ttfFont, Stream stream, Aspose.Font.Font.atc afmMetrics, FontWriteContext builder)
    {
        builder.dru(null);
        new FontFileBuilder(afmMetrics).BuildFont(ttfFont).luv(new StreamWriter(stream));
        builder.drv(null);
    }

    /// <summary>
    /// Returns a box glyph sized to the em square of the font.
    /// </summary>
    public static Glyph CreateBoxGlyph(TtfFont ttfFont)
    {
        // The right edge comes from glyph.WidthVectorX after moa(600), while the height is the
        // head table's UnitsPerEM. The first contour runs up, right and down around the outer box;
        // the second runs the other way, inset by c on every side, so under nonzero filling the
        // inside stays empty and the glyph draws as a frame. Example: with 1000 units per em the
        // inner box spans y = 5 to 995.
        Glyph glyph = new Glyph();
        glyph.moa(600);
        glyph.Path.Segments.Add(new MoveTo(0, 0));
        glyph.Path.Segments.Add(new LineTo(0, ttfFont.TtfTables.HeadTable.UnitsPerEM));
        glyph.Path.Segments.Add(new LineTo(glyph.WidthVectorX, ttfFont.TtfTables.HeadTable.UnitsPerEM));
        glyph.Path.Segments.Add(new LineTo(glyph.WidthVectorX, 0));
        glyph.Path.Segments.Add(new ClosePath(0, 0));

        const int c = 5;

        glyph.Path.Segments.Add(new MoveTo(c, c));
        glyph.Path.Segments.Add(new LineTo(glyph.WidthVectorX - c, c));
        glyph.Path.Segments.Add(new LineTo(glyph.WidthVectorX - c, ttfFont.TtfTables.HeadTable.UnitsPerEM - c));
        glyph.Path.Segments.Add(new LineTo(c, ttfFont.TtfTables.HeadTable.UnitsPerEM - c));
        glyph.Path.Segments.Add(new ClosePath(c, c));

        return glyph;
    }

    /// <summary>
    /// Same two-contour frame as the font-based overload, but sized from the arguments, with the
    /// inner box inset by 5 units. Example: width 600 and height 800 give an inner box from (5, 5)
    /// to (595, 795).
    /// </summary>
    public static Glyph CreateBoxGlyph(ushort width, ushort height)
    {
        Glyph glyph = new Glyph();
        glyph.moa(width);
        glyph.Path.Segments.Add(new MoveTo(0, 0));
        glyph.Path.Segments.Add(new LineTo(0, height));
        glyph.Path.Segments.Add(new LineTo(width, height));
        glyph.Path.Segments.Add(new LineTo(width, 0));
        glyph.Path.Segments.Add(new ClosePath(0, 0));

        const int c = 5;

        glyph.Path.Segments.Add(new MoveTo(c, c));
        glyph.Path.Segments.Add(new LineTo(width - c, c));
        glyph.Path.Segments.Add(new LineTo(width - c, height - c));
        glyph.Path.Segments.Add(new LineTo(c, height - c));
        glyph.Path.Segments.Add(new ClosePath(c, c));

        return glyph;
    }

    /// <summary>
    /// Adds a fresh box glyph through mtx and then calls ApplyRangeToPreferredSubtables on the cmap
    /// with 0xFFFF and the index mtx returned. The ushort index is widened to uint for the caller.
    /// </summary>
    public static uint AddGlyphToFont(TtfFont ttfFont)
    {
        Glyph glyph = CreateBoxGlyph(ttfFont);
        ushort index = ttfFont.mtx(glyph);
        ttfFont.TtfTables.CMapTable.ApplyRangeToPreferredSubtables(0xFFFF, index);

        return index;
    }

    /// <summary>
    /// Same as AddGlyphToFont but with a glyph supplied by the caller; the mtx call and the 0xFFFF
    /// cmap call follow the same order.
    /// </summary>
    public static uint AddGlyph(TtfFont ttfFont, Glyph glyph)
    {
        ushort index = ttfFont.mtx(glyph);
        ttfFont.TtfTables.CMapTable.ApplyRangeToPreferredSubtables(0xFFFF, index);

        return index;
    }

    /// <summary>
    /// A GlyphUInt32Id is taken as the index itself, cast to int, so values above int.MaxValue come
    /// out negative. Any other id gives -1 when there is no post table; otherwise it is cast to
    /// GlyphStringId and looked up by name, and an id of a third type throws InvalidCastException
    /// at that cast.
    /// </summary>
    public static int GetGlyphIndex(TtfFont font, GlyphId glyphId)
    {
        if (glyphId is GlyphUInt32Id)
            return (int)((GlyphUInt32Id)glyphId).Value;

        TtfPostTable postTable = font.TtfTables.PostTable;

        if (postTable == null)
            return -1;

        return (int)postTable.GetGlyphIndex(((GlyphStringId)glyphId).Value);
    }

    /// <summary>
    /// Replace the invalid characters for tag name with underscore character.
    /// </summary>
    /// <param name="tagName"></param>
    /// <returns></returns>
    public static string SanitizeName(string tagName)
    {
        // A character is invalid when it lies outside '!' to '~' or appears in
        // FontFileExtensions.ejh. Example: "My Font" becomes "My_Font". The length never changes,
        // and a null name yields an empty string.
        var sb = new StringBuilder(tagName);

        int len = sb.Length;
        for (int i = 0; i < len; ++i)
        {
            if (IsInvalidChar(sb[i]))
                sb[i] = '_';
        }

        return sb.ToString();
    }

    /// <summary>
    /// Derives a record from bit, which must be 0 to 63 because it indexes FFloorLog2Table. iBase
    /// is the floor of log2(bit), rangeMin is 16 times the largest power of two not above bit, and
    /// rangeMaxSizeLess1 is 16 times what is left over. Example: bit 20 gives iBase 4, rangeMin 16
    /// × 16 = 256 and rangeMaxSizeLess1 (20 − 16) × 16 = 64.
    /// </summary>
    public static MetricsRecord CreateGlyphEntry(int bit, uint idx)
    {
        ushort iBase = FFloorLog2Table[bit];

        var rangeMin = (ushort)((1 << iBase) * 16);
        var rangeMaxSizeLess1 = (ushort)((bit - (1 << iBase)) * 16);

        return new MetricsRecord(idx, (ushort)bit, rangeMin, iBase, rangeMaxSizeLess1);
    }

    /// <summary>
    /// Returns the first cmap subtable found in this order: the one FindUnicodeTable reports, then
    /// the first (3, 0) subtable, then the first (1, 0) subtable, then the first subtable for any
    /// platform and encoding pair listed by GetAllSubtables. unicode is true only in the first
    /// case, and platformID and encodingID then stay 0 whatever the table's own IDs are. The
    /// fallbacks set platformID, and only the last one sets encodingID. When nothing matches, null
    /// comes back with unicode false.
    /// </summary>
    public static TtfCMapFormatBaseTable FindBestCMap(TtfCMapTable ttfCMapTable, out bool unicode,
        out ushort platformID, out ushort encodingID)
    {
        unicode = true;
        platformID = 0;
        encodingID = 0;
        TtfCMapFormatBaseTable ret;

        ret = ttfCMapTable.FindUnicodeTable();
        if (ret == null)
        {
            unicode = false;
            TtfCMapFormatBaseTable[] tables;

            tables = ttfCMapTable.GetPlatformTables(3, 0);

            if (tables.Length > 0)
            {
                ret = tables[0];
                platformID = 3;
            }
            else
            {
                tables = ttfCMapTable.GetPlatformTables(1, 0);

                if (tables.Length > 0)
                {
                    ret = tables[0];
                    platformID = 1;
                }
                else
                {
                    foreach (TtfCMapTable.TtfCMapSubtableDescription subTableDesc in ttfCMapTable.GetAllSubtables())
                    {
                        tables = ttfCMapTable.GetPlatformTables(subTableDesc.PlatformId,
                            subTableDesc.PlatformSpecificId);
                        if (tables.Length > 0)
                        {
                            ret = tables[0];
                            platformID = subTableDesc.PlatformId;
                            encodingID = subTableDesc.PlatformSpecificId;
                            break;
                        }
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Ascender is the first positive value of Metrics.Ascender and Metrics.TypoAscender, and
    /// descender the first non-zero value of Metrics.Descender and Metrics.TypoDescender, each
    /// defaulting to 0. Descender accepts either sign because only its magnitude is tested.
    /// </summary>
    public static void GetAscenderDescender(TtfFont font, out double ascender, out double descender)
    {
        ascender = 0;
        descender = 0;

        if (font.Metrics.Ascender > 0)
            ascender = font.Metrics.Ascender;
        else if (font.Metrics.TypoAscender > 0)
            ascender = font.Metrics.TypoAscender;

        if (Math.Abs(font.Metrics.Descender) > 0)
            descender = font.Metrics.Descender;
        else if (Math.Abs(font.Metrics.TypoDescender) > 0)
            descender = font.Metrics.TypoDescender;

        // A CFF font overrides both results unconditionally, even when its own metrics are 0.
        if (font.CffFont != null)
        {
            ascender = font.CffFont.Metrics.Ascender;
            descender = font.CffFont.Metrics.Descender;
        }
    }

    /// <summary>
    /// Uses FontName when it is non-empty; otherwise the name table is searched in the order of
    /// nameIds below, and an empty string comes back when there is no name table or none of the IDs
    /// yields a name.
    /// </summary>
    public static string GetFullName(TtfFont font)
    {
        if (!string.IsNullOrEmpty(font.FontName))
            return font.FontName;

        TtfNameTable nameTable = font.TtfTables.NameTable;
        if (nameTable == null)
            return string.Empty;

        var nameIds = new[]
        {
            TtfNameTable.NameId.FullName,
            TtfNameTable.NameId.FontFamily,
            TtfNameTable.NameId.UniqueFontId,
            TtfNameTable.NameId.PostScriptName,
            TtfNameTable.NameId.PostScriptCID,
            TtfNameTable.NameId.WwsFamilyName
        };
        return GetLocalizedNameByNameIds(nameTable, nameIds);
    }

    /// <summary>
    /// Same pattern as GetFullName with FontFamily first and a shorter list of IDs, so a family
    /// name never falls back to the full or PostScript name.
    /// </summary>
    public static string GetFamilyName(TtfFont font)
    {
        if (!string.IsNullOrEmpty(font.FontFamily))
            return font.FontFamily;

        TtfNameTable nameTable = font.TtfTables.NameTable;
        if (nameTable == null)
            return string.Empty;

        var nameIds = new[]
        {
            TtfNameTable.NameId.FontFamily,
            TtfNameTable.NameId.PreferredFamily,
            TtfNameTable.NameId.WwsFamilyName
        };
        return GetLocalizedNameByNameIds(nameTable, nameIds);
    }

    /// <summary>
    /// Returns a font weight in a string representation. 
    /// </summary>
    /// <param name="ttfFont"></param>
    /// <returns></returns>
    public static string GetWeightName(TtfFont ttfFont)
    {
        // The OS/2 weight class wins when the table is present and the class is non-zero, returned
        // as its number, for example "700". Otherwise the Style string is parsed, and with no
        // style the string that ParseWeight tests in its length-7 case is parsed. An unrecognised
        // style gives "0" because ParseWeight returns 0.
        TtfOs2Table os2Table = ttfFont.TtfTables.Os2Table;
        if (os2Table != null)
        {
            if (os2Table.USWeightClass != 0)
                return os2Table.USWeightClass.ToString();
        }

        if (ttfFont.FontStyle != FontStyle.None)
            return ParseWeight(ttfFont.Style).ToString();

        return ParseWeight(StringDecoder.GetString(1905213855)).ToString();
    }

    /// <summary>
    /// Converts a font weight in string representation to ushort.
    /// </summary>
    /// <param name="weight">A font weight in string representation.</param>
    /// <returns>Returns ushort.</returns>
    public static ushort ParseWeight(string weight)
    {
        // Matching is exact and case-sensitive. The length, and for lengths 4 to 6 also the first
        // letter, picks at most one candidate before the full comparison, so many inputs are
        // rejected without a string compare. Null or unmatched input returns 0; matched values are
        // the hundreds from 100 to 900.
        if (weight != null)
        {
            switch (weight.Length)
            {
                case 4:
                    switch (weight[0])
                    {
                        case 'B':
                            if (weight == StringDecoder.GetString(1905213804))
                                return 700;

                            break;

                        case 'T':
                            if (weight == StringDecoder.GetString(1905195649))
                                return 100;

                            break;
                    } //switch(weight[0]) for length 4

                    break;

                case 5:
                    switch (weight[0])
                    {
                        case 'B':
                            if (weight == StringDecoder.GetString(1905213792))
                                return 900;

                            break;

                        case 'L':
                            if (weight == StringDecoder.GetString(1905213830))
                                return 300;

                            break;
                    } // switch(weight[0]) for length 5

                    break;

                case 6:
                    switch (weight[0])
                    {
                        case 'M':
                            if (weight == StringDecoder.GetString(1905213842))
                                return 500;

                            break;

                        // This candidate is the same string that WidthToName returns for 5 and for
                        // out-of-range values.
                        case 'N':
                            if (weight == StringDecoder.GetString(1905195682))
                                return 400;

                            break;
                    } //switch weight[0] for length 6

                    break;

                case 11:
                    if (weight == StringDecoder.GetString(1905195660))
                        return 200;

                    break;

                case 7:
                    if (weight == StringDecoder.GetString(1905213855))
                        return 400;

                    break;

                case 9:
                    if (weight == StringDecoder.GetString(1905195695))
                        return 600;

                    break;

                case 10:
                    if (weight == StringDecoder.GetString(1905195711))
                        return 800;

                    break;
            } //switch (weight.Length)
        } //if (weight != null)

        return 0;
    }

    /// <summary>
    /// Maps width classes 1 to 9 to names, and 0 or anything above 9 gets the same name as 5.
    /// ParseWidth tests each name returned for 1 to 4 and 6 to 9 and maps it back to the same
    /// number, while the name for 5 reaches ParseWidth's default of 5, so a round trip keeps every
    /// value from 1 to 9.
    /// </summary>
    public static string WidthToName(ushort aspRatio)
    {
        switch (aspRatio)
        {
            case 1:
                return StringDecoder.GetString(1905195724);
            case 2:
                return StringDecoder.GetString(1905195750);
            case 3:
                return StringDecoder.GetString(1905195768);
            case 4:
                return StringDecoder.GetString(1905195784);
            case 5:
                return StringDecoder.GetString(1905195682);
            case 6:
                return StringDecoder.GetString(1905195805);
            case 7:
                return StringDecoder.GetString(1905195825);
            case 8:
                return StringDecoder.GetString(1905195840);
            case 9:
                return StringDecoder.GetString(1905195861);
        }

        return StringDecoder.GetString(1905195682);
    }

    /// <summary>
    /// Inverse of WidthToName, chosen by length and, for lengths 14 and 15, by first letter, with
    /// exact case-sensitive matching. Two strings of lengths 3 and 6 that WidthToName never returns
    /// also give 5, and null or unknown input defaults to 5 as well.
    /// </summary>
    public static ushort ParseWidth(string aspRatio)
    {
        if (aspRatio != null)
        {
            switch (aspRatio.Length)
            {
                case 3:
                    if (aspRatio == StringDecoder.GetString(1905194059))
                        return 5;

                    break;

                case 6:
                    if (aspRatio == StringDecoder.GetString(1905194065))
                        return 5;

                    break;

                case 8:
                    if (aspRatio == StringDecoder.GetString(1905195825))
                        return 7;

                    break;

                case 9:
                    if (aspRatio == StringDecoder.GetString(1905195768))
                        return 3;

                    break;

                case 13:
                    if (aspRatio == StringDecoder.GetString(1905195805))
                        return 6;

                    break;

                case 14:
                    switch (aspRatio[0])
                    {
                        case 'E':
                            if (aspRatio == StringDecoder.GetString(1905195840))
                                return 8;

                            break;

                        case 'S':
                            if (aspRatio == StringDecoder.GetString(1905195784))
                                return 4;

                            break;

                        case 'U':
                            if (aspRatio == StringDecoder.GetString(1905195861))
                                return 9;

                            break;
                    } //switch(aspRatio[0]) for length 14

                    break;

                case 15:
                    switch (aspRatio[0])
                    {
                        case 'E':
                            if (aspRatio == StringDecoder.GetString(1905195750))
                                return 2;

                            break;

                        case 'U':
                            if (aspRatio == StringDecoder.GetString(1905195724))
                                return 1;

                            break;
                    } //switch(aspRatio[0]) for length 15

                    break;
            } //switch(aspRatio.Length)
        } //if (aspRatio != null)

        return 5; // Normal
    }

    /// <summary>
    /// Tries three sources in order and returns the first non-empty result: OS/2 Unicode range
    /// bits, then the extent of a Unicode cmap, then code points derived from post glyph names. The
    /// post result is returned even when empty, and a font with none of the three tables gets an
    /// empty array.
    /// </summary>
    public static UnicodeRange[] GetUnicodeRanges(TtfFont font)
    {
        TtfOs2Table os2 = font.TtfTables.Os2Table;


        UnicodeRange[] subRange;

        if (os2 != null)
        {
            subRange = GetOs2Ranges(os2);
            if (subRange.Length > 0)
                return subRange;
        }

        TtfCMapTable cmap = font.TtfTables.CMapTable;
        if (cmap != null)
        {
            subRange = GetCMapRanges(cmap);
            if (subRange.Length > 0)
                return subRange;
        }

        TtfPostTable post = font.TtfTables.PostTable;
        if (post != null)
            return GetPostRanges(font, post);

        return new UnicodeRange[0];
    }

    /// <summary>
    /// Each bound is cast to short before being passed to nai, nak, naj and nal in turn, so the
    /// stored values are whole 16-bit numbers.
    /// </summary>
    public static void SetBoundingBox(TtfHeadTable head, FontBBox bbox)
    {
        head.nai((short)bbox.XMin);
        head.nak((short)bbox.XMax);
        head.naj((short)bbox.YMin);
        head.nal((short)bbox.YMax);
    }

    /// <summary>
    /// Walks the OS/2 bits in global order: rangeMax = word × 32 + byte × 8 + bit, while bitIndex
    /// is the same position inside its own 32-bit word. A run of consecutive set bits is expanded
    /// with UnicodeRangesFromTo when the first clear bit after it is reached. Example: bits 0, 1
    /// and 2 set and bit 3 clear give rangeMin 0, and at rangeMax 3 rows 0 to 2 are added.
    /// </summary>
    private static UnicodeRange[] GetOs2Ranges(TtfOs2Table os2)
    {
        var subTypes = new List<UnicodeRange>();

        // The ulUnicodeRange values in table 'OS/2' are 32-bit flags that specify blocks of Unicode characters.
        int rangeMin = -1;

        for (int ulUnicodeRangeIdx = 0; ulUnicodeRangeIdx < os2.ULUnicodeRange.Length; ulUnicodeRangeIdx++)
        {
            for (int ulUnicodeSubRangeIdx = 0; ulUnicodeSubRangeIdx < 4; ulUnicodeSubRangeIdx++)
            {
                for (ushort bitIdx = 0; bitIdx < 8; bitIdx++)
                {
                    int rangeMax = bitIdx + 8*(ulUnicodeRangeIdx*4 + ulUnicodeSubRangeIdx);
                    // The break leaves only the bit loop; the outer loops keep running, but every
                    // later position is also past the limit, so bits from 127 on are never read.
                    if (rangeMax + 1 > 127) // Only interested in values between 0 and 127.
                        break;

                    var bitIndex = (ushort) (bitIdx + 8*ulUnicodeSubRangeIdx);

                    if (ComparisonHelpers.IsBitSet(os2.ULUnicodeRange[ulUnicodeRangeIdx], bitIndex))
                    {
                        if (rangeMin == -1)
                            rangeMin = rangeMax;
                    }
                    else
                    {
                        if (rangeMin != -1)
                        {
                            subTypes.AddRange(UnicodeRangesFromTo(rangeMin, rangeMax - 1));
                            rangeMin = -1;
                        }
                    }
                } //for (ushort bitIdx...
            } //for (int ulUnicodeSubRangeIdx...
        } //for (int ulUnicodeRangeIdx...

        return subTypes.ToArray();
    }

    /// <summary>
    /// Collapses every code of the Unicode cmap subtable into one range from the lowest to the
    /// highest code, tagged ContentMode.BasicLatin, so gaps inside are not kept. Example: codes
    /// 0x20, 0x41 and 0x263A give 0x20 to 0x263A. No Unicode subtable or no codes give an empty
    /// array.
    /// </summary>
    private static UnicodeRange[] GetCMapRanges(TtfCMapTable cmap)
    {
        TtfCMapFormatBaseTable table = cmap.FindUnicodeTable();
        if (table == null)
            return new UnicodeRange[0];

        List<uint> codes = table.GetAllCodes();
        if (codes.Count == 0)
            return new UnicodeRange[0];

        int firstChar = int.MaxValue;
        int lastChar = 0;
        foreach (uint code in codes)
        {
            if (firstChar > code)
                firstChar = (int) code;
            if (lastChar < code)
                lastChar = (int) code;
        }

        return new[] {new UnicodeRange(firstChar, lastChar, ContentMode.BasicLatin)};
    }

    /// <summary>
    /// Needs at least two glyphs and PostScript names, since the scan starts at glyph 1 and skips
    /// glyph 0. Each name goes through geu, and a result of 0 counts as no code point and is
    /// ignored. The lowest and highest results form a single range; when none is non-zero the
    /// result is empty.
    /// </summary>
    private static UnicodeRange[] GetPostRanges(TtfFont font, TtfPostTable post)
    {
        if (font.NumGlyphs < 2 || post.HasNoPostScriptNames)
            return new UnicodeRange[0];

        uint uIndex;
        uint firstChar = uint.MaxValue;
        uint lastChar = 0;

        for (uIndex = 1; uIndex < font.NumGlyphs; uIndex++)
        {
            string glyphName = post.GetGlyphName(uIndex);
            uint tmp = CodePointClassifier.GetInstance().geu(glyphName);
            if (tmp != 0)
            {
                if (firstChar > tmp)
                    firstChar = tmp;
                if (lastChar < tmp)
                    lastChar = tmp;
            }
        }

        if (lastChar != 0)
            return new[] {new UnicodeRange((int) firstChar, (int) lastChar, ContentMode.BasicLatin)};

        return new UnicodeRange[0];
    }

    /// <summary>
    /// Concatenates the rows of FontFileExtensions.eji from iFrom to iTo inclusive; GetOs2Ranges
    /// passes OS/2 bit numbers as these row indexes, and a row may hold several ranges.
    /// </summary>
    private static UnicodeRange[] UnicodeRangesFromTo(int iFrom, int iTo)
    {
        var list = new List<UnicodeRange>();

        for (int i = iFrom; i < iTo + 1; ++i)
        {
            list.AddRange(FontFileExtensions.eji[i]);
        }

        return list.ToArray();
    }

    /// <summary>
    /// Turns ranges into coverage words: bit n of the 128 is set when eji row n lies between the
    /// row holding a range's start code and the row holding its end. The array passed in is sorted
    /// in place by start code, and each range's search begins at the row where the previous range
    /// started, which relies on that sort. Example: a range starting in row 0 and ending in row 1
    /// sets bits 0 and 1 of word 0.
    /// </summary>
    public static uint[] BuildCoverageBits(UnicodeRange[] subTypes)
    {
        var subTypeFlags = new uint[4];

        // sort according to start code
        Array.Sort(subTypes, GetRangeComparer());

        int subTypeRangeCount = FontFileExtensions.eji.Length - 1;

        int i;
        ushort t1 = 0;
        ushort t2 = 0;

        int n;

        int iStartN = 0;

        foreach (UnicodeRange curSubType in subTypes)
        {
            for (n = iStartN; n < subTypeRangeCount + 1; ++n)
            {
                UnicodeRange[] curSubRange = FontFileExtensions.eji[n];
                for (i = 0; i < curSubRange.Length; ++i)
                {
                    // See if the row contains the start code
                    if (IsCodepointInRange(curSubType.cvb, curSubRange[i]))
                        t1 = (ushort) n;

                    // Finding the end code closes the range; t1 then holds the last row, up to
                    // this one, that contained the start code.
                    if (IsCodepointInRange(curSubType.cvc, curSubRange[i]))
                    {
                        t2 = (ushort) n;

                        // OR bits for desired ranges
                        for (int j = t1; j < t2 + 1; j++)
                        {
                            // Bit j lands in word j / 32, and j itself is passed to WithBitSet as
                            // the bit position.
                            subTypeFlags[j/32] = ComparisonHelpers.WithBitSet(subTypeFlags[j/32], j);
                        }

                        iStartN = t1;

                        // Re-initialize for next iteration
                        t1 = t2 = 0;

                        // Setting n to the last row lets the loop increment push it past the end,
                        // so after this break the row loop ends too and the next range starts.
                        n = subTypeRangeCount; // drop out of outer loop
                        break;
                    }
                }
            }
        }

        return subTypeFlags;
    }

    /// <summary>
    /// Concurrent first calls could each create a comparer, but since it holds no state the cached
    /// one sorts the same.
    /// </summary>
    private static IComparer<UnicodeRange> GetRangeComparer()
    {
        return _rangeComparer ?? (_rangeComparer = new RangeComparer());
    }

    /// <summary>
    /// Both ends of the range count as inside.
    /// </summary>
    private static bool IsCodepointInRange(int codepoint, UnicodeRange range)
    {
        return codepoint >= range.cvb && codepoint <= range.cvc;
    }

    /// <summary>
    /// Returns the English string of the first name found in the name table
    /// </summary>
    /// <param name="nameTable">A sfnt name table</param>
    /// <param name="nameIds">Name identifiers</param>
    /// <returns>A localized string</returns>
    private static string GetLocalizedNameByNameIds(TtfNameTable nameTable, TtfNameTable.NameId[] nameIds)
    {
        // Returns the English string of the first ID whose lookup gives a name, even if that
        // string is empty; an exception from the lookup or from GetEnglishString is swallowed and
        // the next ID is tried.
        foreach (TtfNameTable.NameId curNameId in nameIds)
        {
            try
            {
                MultiLanguageString name = nameTable.GetMultiLanguageNameById(curNameId);

                if (name != (string)null)
                {
                    return name.GetEnglishString();
                }
            }
            catch (Exception)
            {
            }
        }

        return string.Empty;
    }

    private static bool IsInvalidChar(char c)
    {
        // Only '!' through '~' pass the range test, so space, control and every non-ASCII
        // character count as invalid, as do the characters listed in FontFileExtensions.ejh.
        return c < '!' || c > '~' || Array.IndexOf(FontFileExtensions.ejh, c) != -1;
    }

    /// <summary>
    /// Orders ranges by start code only; ranges with equal starts have no guaranteed order, since
    /// Array.Sort is not stable.
    /// </summary>
    private sealed class RangeComparer : IComparer<UnicodeRange>
    {
        public int Compare(UnicodeRange a, UnicodeRange b)
        {
            return a.cvb.CompareTo(b.cvb);
        }
    }
}
