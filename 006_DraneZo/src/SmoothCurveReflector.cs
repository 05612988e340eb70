/// <summary>
/// Positions the glyph at the given index against an earlier glyph, using coverage lookups and
/// placement tables from the feature data. A read walks back to the nearest earlier glyph that
/// ShouldApplyLookup rejects, and both glyphs must be found. It then shifts the current glyph's
/// placement by the difference of two placement results and links it to the earlier glyph. When the
/// options' kind is 6, that earlier glyph must also be classed as a mark.
/// </summary>
internal sealed class SmoothCurveReflector : ITokenReader {
    private MappingDescriptor fontFeatures;
    private RecordBase3 options;
    internal SmoothCurveReflector(MappingDescriptor fontForFeatures, RecordBase3 opts) {
        fontFeatures = fontForFeatures;
        options = opts;
    }
    public bool TryRead(LayoutItem5 pdfContent, ref int index) {
        // Kind 6 selects the stricter search in TryReadMarkToMark; every other kind uses the loop
        // below.
        if ((int)options.GetKind() == 6)
            return TryReadMarkToMark(pdfContent, ref index);
        int fontIndex = fontFeatures.GetPrimary().FindIndex(pdfContent.GetCurrentItem().GetAt(index).GetGlyphId());
        if (fontIndex == -1)
            return false;
        int i = index;
        // The scan starts at index minus one. At index 0 nothing precedes, so the read fails and
        // index is left unchanged.
        while (i != 0) {
            i--;
            if (!GlyphShaping.ShouldApplyLookup(pdfContent.GetCurrentItem().GetAt(i).GetGlyphId(), pdfContent.GetSource().GetFont().GetClassDefinition(), options)) {
                int firstFontIndex = fontFeatures.GetSecondary().FindIndex(pdfContent.GetCurrentItem().GetAt(i).GetGlyphId());
                if (firstFontIndex == -1)
                    return false;
                return ApplyAttachment(pdfContent, fontIndex, firstFontIndex, ref index, i);
            }
        }
        return false;
    }
    private bool ApplyAttachment(LayoutItem5 currentContent, int currentFontIndex, int firstFontIndex, ref int index, int firstIndex) {
        IndexedItem2 currentFontFeature = fontFeatures.GetSource().GetEntry(currentFontIndex);
        // x1 and y1 come from the current glyph's own entry. x2 and y2, below, come from the
        // earlier glyph's list at the current entry's index, and the glyph moves by their
        // difference.
        GlyphShaping.AdjustPlacement(currentFontFeature.GetContainer(), currentContent, out var x1, out var y1);
        if (fontFeatures.GetSink().IsEmpty())
            return false;
        ItemList3 firstFontFeature = fontFeatures.GetSink().GetList(firstFontIndex);
        MetricsRecord firstFeatures = firstFontFeature.GetItem(currentFontFeature.GetIndex());
        if (firstFeatures == null)
            return false;
        GlyphShaping.AdjustPlacement(firstFeatures, currentContent, out var x2, out var y2);
        LevelSettings Origin = currentContent.GetCurrentItem().GetAt(index).GetPlacement();
        // Example: x1 = 30, y1 = 0, x2 = 250 and y2 = 500 add 220 to level 4 and 500 to level 5,
        // after which levels 6 and 7 are cleared.
        Origin.SetLevel4(Origin.GetLevel4() + (x2 - x1));
        LevelSettings Origin1 = currentContent.GetCurrentItem().GetAt(index).GetPlacement();
        Origin1.SetLevel5(Origin1.GetLevel5() + (y2 - y1));
        currentContent.GetCurrentItem().GetAt(index).GetPlacement().SetLevel6(0);
        currentContent.GetCurrentItem().GetAt(index).GetPlacement().SetLevel7(0);
        GlyphShaping.SetGlyphAdjustment(currentContent.GetCurrentItem(), index, firstIndex, LinkKind.Mark);
        // Success consumes one glyph. Every failing path returns before this line, leaving index
        // where it was.
        index++;
        return true;
    }
    private bool TryReadMarkToMark(LayoutItem5 pdfContent, ref int index) {
        int fontIndex = fontFeatures.GetPrimary().FindIndex(pdfContent.GetCurrentItem().GetAt(index).GetGlyphId());
        if (fontIndex == -1)
            return false;
        int i = index;
        while (i != 0) {
            i--;
            if (!GlyphShaping.ShouldApplyLookup(pdfContent.GetCurrentItem().GetAt(i).GetGlyphId(), pdfContent.GetSource().GetFont().GetClassDefinition(), options)) {
                // Only the nearest glyph not passed over is checked. If it is not a Mark, the loop
                // breaks instead of looking further back.
                if (StrokeStyle3.FromCode(pdfContent.GetSource().GetFont().GetClassDefinition().GetStartCap().GetClass(pdfContent.GetCurrentItem().GetAt(i).GetGlyphId())) != StrokeStyle3.PositionKind.Mark)
                    break;
                int firstFontIndex = fontFeatures.GetSecondary().FindIndex(pdfContent.GetCurrentItem().GetAt(i).GetGlyphId());
                if (firstFontIndex == -1)
                    return false;
                return ApplyAttachment(pdfContent, fontIndex, firstFontIndex, ref index, i);
            }
        }
        return false;
    }
}
