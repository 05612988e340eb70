/// <summary>
/// Recomputes OS/2 table fields of a TrueType font from its Unicode cmap, its metrics and other
/// tables. UpdateOs2Table finds the cmap and the OS/2 table, and FillOs2Metrics writes the first
/// and last character indexes, the average width, the cap height and break character when they are
/// zero, and the maximum context. The private contour helpers check each outline point for
/// convexity, reverse runs of points in place, and merge rewritten glyphs back into the glyf table.
/// </summary>
internal sealed class Os2MetricsUpdater : FontProcessorBase
{
    private Aspose.Font.Ttf.TtfFont font;
    public Os2MetricsUpdater(Aspose.Font.Ttf.TtfFont ttfFont) { font = ttfFont; }
    /// <summary>
    /// Returns silently without changes when the font has no Unicode cmap or no OS/2 table.
    /// </summary>
    public void UpdateOs2Table()
    {
        Aspose.Font.TtfCMapFormats.TtfCMapFormatBaseTable cmap = font.TtfTables.CMapTable.FindUnicodeTable();
        Aspose.Font.TtfTables.TtfOs2Table os2 = font.TtfTables.Os2Table;
        if (cmap == null || os2 == null)
        {
            return;
        }
        FillOs2Metrics(os2, cmap, font.TtfTables.MaxpTable);
    }
    public void FillOs2Metrics(Aspose.Font.TtfTables.TtfOs2Table os2, Aspose.Font.TtfCMapFormats.TtfCMapFormatBaseTable cmap, Aspose.Font.TtfTables.TtfMaxpTable maxp)
    {
        // The table is marked modified before anything else, even if no value ends up different.
        os2.SetModified(true);
        System.Collections.Generic.List<uint> codes = cmap.GetAllCodes();
        // The start values are the extremes, so the first code replaces both. With an empty code
        // list, first stays 0xFFFF and last stays 0, and both are written as they are.
        char firstChar = (char)65535;
        char lastChar = (char)0;
        // Each uint code is capped at 0xFFFF before it is compared as a char.
        foreach (uint rawCode in codes)
        {
            // Example: code 0x1F600 becomes 0xFFFF, so any supplementary code pushes the last
            // index to 0xFFFF.
            char code = rawCode > 65535u ? (char)65535 : (char)rawCode;
            if (firstChar > code)
            {
                firstChar = code;
            }
            if (lastChar < code)
            {
                lastChar = code;
            }
        }
        os2.SetUsFirstCharIndex(firstChar);
        os2.SetUsLastCharIndex(lastChar);
        // The average comes from the advance widths of all glyphs, not from a chosen set of
        // characters.
        UpdateAverageWidth(os2, maxp);
        Aspose.Font.Glyphs.GlyphId glyphId;
        // Cap height is filled only when it is zero, from the bounding-box YMax of the glyph
        // mapped to code 72 ('H'), truncated to short; a missing glyph leaves it at zero.
        if (os2.SCapHeight == 0)
        {
            glyphId = new Aspose.Font.Glyphs.GlyphUInt32Id(cmap.GetGlyphIndex(72u));
            if (!ComparisonHelpers.IsNotDefGlyph(glyphId))
            {
                os2.SetCapHeightRaw((short)font.Metrics.GetGlyphBBox(glyphId).YMax);
            }
        }
        // The break character is set to space only when code 32 maps to a real glyph; otherwise it
        // stays 0.
        if (os2.USBreakChar == 0)
        {
            glyphId = new Aspose.Font.Glyphs.GlyphUInt32Id(cmap.GetGlyphIndex(32u));
            if (!ComparisonHelpers.IsNotDefGlyph(glyphId))
            {
                os2.SetUsBreakChar(32);
            }
        }
        // Overwritten every time: 2 when a kern table exists, otherwise 0.
        int maxContext = font.TtfTables.GetKernTable() == null ? 0 : 2;
        os2.SetUsMaxContext((ushort)maxContext);
    }
    /// <summary>
    /// Averages the widths of the given characters through the font encoding, skipping characters
    /// that map to notdef. The short cast truncates, e.g. widths 500 and 501 give 500.5, stored as
    /// 500. Nothing is written if no character maps.
    /// </summary>
    private void UpdateAverageWidthFromChars(char[] chars, Aspose.Font.TtfTables.TtfOs2Table os2, Aspose.Font.TtfTables.TtfMaxpTable maxp)
    {
        if (maxp == null)
        {
            return;
        }
        double total = 0d;
        int count = 0;
        foreach (char character in chars)
        {
            Aspose.Font.Glyphs.GlyphId glyphId = font.Encoding.DecodeToGid(character);
            if (!ComparisonHelpers.IsNotDefGlyph(glyphId))
            {
                total += font.Metrics.GetGlyphWidth(glyphId);
                count++;
            }
        }
        if (count != 0)
        {
            total /= count;
            os2.SetXAvgCharWidth((short)total);
        }
    }
    /// <summary>
    /// Needs both maxp and hmtx. Glyphs with zero advance are left out of the average, and integer
    /// division truncates: widths 500, 0 and 601 give 1101/2 = 550.
    /// </summary>
    private void UpdateAverageWidth(Aspose.Font.TtfTables.TtfOs2Table os2, Aspose.Font.TtfTables.TtfMaxpTable maxp)
    {
        if (maxp == null)
        {
            return;
        }
        if (font.TtfTables.HmtxTable == null)
        {
            return;
        }
        int total = 0;
        int count = 0;
        for (int index = 0; index < font.NumGlyphs; index++)
        {
            int width = FontMetricsHelper.GetAdvanceWidth(font, index);
            if (width != 0)
            {
                total += width;
                count++;
            }
        }
        if (count != 0)
        {
            int average = total / count;
            os2.SetXAvgCharWidth((short)average);
        }
    }
    /// <summary>
    /// Glyph 0 is always kept unchanged. Every other glyph goes into changed or unchanged by the
    /// result of FixGlyphOutline, and the glyf table is rewritten only when at least one glyph
    /// changed.
    /// </summary>
    private void FixContourDirections(Aspose.Font.TtfTables.TtfGlyfTable glyfTable)
    {
        System.Collections.Generic.SortedDictionary<int, Aspose.Font.Glyphs.Glyph> unchanged = new System.Collections.Generic.SortedDictionary<int, Aspose.Font.Glyphs.Glyph>();
        System.Collections.Generic.SortedDictionary<int, Aspose.Font.Glyphs.Glyph> changed = new System.Collections.Generic.SortedDictionary<int, Aspose.Font.Glyphs.Glyph>();
        Aspose.Font.Glyphs.Glyph glyph = glyfTable.GetGlyph(0u);
        if (glyph != null)
        {
            unchanged.Add(0, glyph);
        }
        for (int index = 1; index < font.NumGlyphs; index++)
        {
            glyph = glyfTable.GetGlyph((uint)index);
            if (glyph != null)
            {
                if (!FixGlyphOutline(glyph))
                {
                    unchanged.Add(index, glyph);
                }
                else
                {
                    changed.Add(index, glyph);
                }
            }
        }
        if (changed.Count != 0)
        {
            glyfTable.MergeGlyphs(unchanged, changed);
        }
    }
    /// <summary>
    /// Only OutlineData outlines with no hints are touched. Returns true if any point triggered a
    /// reversal.
    /// </summary>
    private bool FixGlyphOutline(Aspose.Font.Glyphs.Glyph glyph)
    {
        bool changed = false;
        OutlineData outline = glyph.GetOutline() as OutlineData;
        if (outline == null)
        {
            return changed;
        }
        if (outline.Hints.Length != 0)
        {
            return changed;
        }
        for (int index = 0; index < outline.PointCount; index++)
        {
            // Each point builds a ContourEdge; at a point that is not convex, the points from
            // rangeStart+1 to rangeEnd are reversed, which keeps the range's first point in place.
            ContourEdge edge = new ContourEdge(outline, index);
            if (!edge.IsConvexAt())
            {
                ReversePoints(outline, edge.rangeStart + 1, edge.rangeEnd);
                glyph.SetOutline(outline);
                changed = true;
            }
        }
        return changed;
    }
    /// <summary>
    /// Swaps X and Y pairs from both ends toward the middle, with both bounds inclusive; start
    /// &gt;= end does nothing. Example: for points 1..4, 1 swaps with 4 and 2 with 3.
    /// </summary>
    private void ReversePoints(OutlineData outline, int start, int end)
    {
        int left = start;
        int right = end;
        while (left < right)
        {
            double x = outline.XCoords[left];
            double y = outline.YCoords[left];
            outline.XCoords[left] = outline.XCoords[right];
            outline.YCoords[left] = outline.YCoords[right];
            outline.XCoords[right] = x;
            outline.YCoords[right] = y;
            left++;
            right--;
        }
    }
}
