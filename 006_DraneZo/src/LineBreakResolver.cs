/*
 * Positions a mark glyph against an earlier glyph using per-component anchors. TryRead checks the
 * glyph at start against one coverage table, walks backwards past glyphs that
 * GlyphShaping.ShouldApplyLookup says to skip, and checks the glyph it reaches against a second
 * table. AttachMark then picks a component anchor and shifts the mark's position by the anchor
 * offset. On success start advances by one; any failed lookup returns false with start unchanged.
 */
using System;

internal sealed class LineBreakResolver : ITokenReader {
    private StyleState3 styleState;
    private RecordBase3 recordBase;

    internal LineBreakResolver(StyleState3 styles, RecordBase3 record) {
        styleState = styles;
        recordBase = record;
    }

    public bool TryRead(LayoutItem5 a, ref int start) {
        int cID = styleState.GetFillStyle().GetCoverageIndex(a.GetCurrentItem().GetItem(start).GetGlyph());
        if (cID == -1)
            return false;

        int ptr = start;
        // If start is 0, or the walk reaches index 0 while still skipping, there is no earlier
        // glyph and the call fails.
        do {
            if (ptr == 0)
                return false;

            ptr--;

        } while (GlyphShaping.ShouldApplyLookup(a.GetCurrentItem().GetItem(ptr).GetGlyph(), a.GetSource().GetLookup().GetFlags(), recordBase));

        int fontGlyph = styleState.GetStrokeStyle().GetCoverageIndex(a.GetCurrentItem().GetItem(ptr).GetGlyph());
        if (fontGlyph == -1)
            return false;

        return AttachMark(a, cID, fontGlyph, ref start, ptr);
    }

    private bool AttachMark(LayoutItem5 a, int cID, int fontGlyph, ref int start, int ptr) {
        ElementList9 attachment = styleState.GetTransformInfo().GetAttachment(fontGlyph);
        int count = attachment.GetItems().Length;
        if (count == 0)
            return false;

        int caret;
        // When both glyphs share a LigatureId and the mark has a non-zero ComponentIndex, that
        // index, clamped to count, picks the anchor; otherwise the last component is used. Index 2
        // with count 3 gives caret 1, and index 5 gives caret 2.
        if (a.GetCurrentItem()[start].Component != null && a.GetCurrentItem()[ptr].Component != null
            && a.GetCurrentItem()[start].Component.LigatureId == a.GetCurrentItem()[ptr].Component.LigatureId
            && a.GetCurrentItem()[start].Component.ComponentIndex != 0u) {
            caret = (int)Math.Min(a.GetCurrentItem()[start].Component.ComponentIndex, (long)count) - 1;
        }
        else {
            caret = count - 1;
        }

        IndexedItem2 mark = styleState.GetFontInfo().GetRecord(cID);
        MetricsRecord anchor = attachment.GetItems()[caret].GetAnchor(mark.GetIndex());
        if (anchor == null)
            return false;

        int markX, markY;
        GlyphShaping.AdjustPlacement(mark.GetContainer(), a, out markX, out markY);
        int anchorX, anchorY;
        GlyphShaping.AdjustPlacement(anchor, a, out anchorX, out anchorY);
        LevelSettings xPosition = a.GetCurrentItem()[start].GetPosition();
        // The mark moves by the anchor offset minus its own: anchorX 300 and markX 120 add 180 to
        // Level4, and Y is treated the same way in Level5.
        xPosition.SetLevel4(xPosition.GetLevel4() + (anchorX - markX));
        LevelSettings yPosition = a.GetCurrentItem()[start].GetPosition();
        yPosition.SetLevel5(yPosition.GetLevel5() + (anchorY - markY));
        start = start + 1;

        return true;
    }

    /// <summary>
    /// Adds the shape style's MeasureAngle for the glyph at index to that item's Level6 value.
    /// </summary>
    private int GetAdvance(LayoutItem5 a, int index) {
        IShapeStyle shape = a.GetSource().GetShapeStyle();
        AnnotationCollection2 items = a.GetCurrentItem();
        return (int)shape.MeasureAngle(items[index].GetGlyph()) + a.GetCurrentItem()[index].GetPosition().GetLevel6();
    }

    private int GetOffset(LevelSettings a) {
        return a.GetLevel1() + a.GetLevel7();
    }
}
