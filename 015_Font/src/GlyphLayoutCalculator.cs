/// <summary>
/// Computes per-glyph advances and offsets for the lines held by a FontContext2. SetGlyphWidths
/// stores each glyph's metric width as LevelA, and ResolveLayout reads those values, so the widths
/// are set first. For lines with a valid name, ResolveLayout adds LevelF to LevelA and assigns
/// running positions in the line's direction. It then resolves the LevelB and LevelC offsets,
/// following links to target glyphs. PublicFlag marks glyphs already resolved, so a glyph reached
/// through several links is computed only once.
/// </summary>
internal sealed class GlyphLayoutCalculator {
    private FontContext2 context;
    internal GlyphLayoutCalculator(FontContext2 context) {
        this.context = context;
    }
    public void SetGlyphWidths() {
        GlyphInfo glyph;
        if (context.IsEmbedded()) {
            for (int i = 0; i < context.GetItems().Length; i++) {
                foreach (GlyphInfo item in context.GetItems()[i].GetItems()) {
                    glyph = item;
                    // In embedded and pending mode, glyphs of GDEF glyph class 3 (mark glyphs in
                    // OpenType) get width 0; every other glyph gets its metric width.
                    if (!context.IsPending() || context.GetFont().TtfTables.GetGdefTable().GetGlyphClassDef().GetGlyphClass(glyph.GlyphId()) != 3) {
                        glyph.GlyphData().SetLevelA((int)context.GetFont().Metrics.GetGlyphWidth(glyph.GlyphId()));
                    } else {
                        glyph.GlyphData().SetLevelA(0);
                    }
                }
            }
        } else {
            for (int i = 0; i < context.GetItems().Length; i++) {
                foreach (GlyphInfo item in context.GetItems()[i].GetItems()) {
                    item.GlyphData().SetLevelA((int)context.GetFont().Metrics.GetGlyphWidth(item.GlyphId()));
                }
            }
        }
    }
    public void ResolveLayout() {
        for (int i = 0; i < context.GetItems().Length; i++) {
            if (context.GetItems()[i].HasValidName()) {
                for (int j = 0; j < context.GetItems()[i].ItemCount(); j++) {
                    GlyphInfo glyph = context.GetItems()[i].GetItem(j);
                    MetricsHolder metrics = glyph.GlyphData();
                    metrics.SetLevelA(metrics.GetLevelA() + glyph.GlyphData().GetLevelF());
                    glyph.GlyphData().PublicFlag = false;
                }
                AssignPositions(context.GetItems()[i]);
                ResolveOffsets(context.GetItems()[i]);
            }
        }
    }
    private void AssignPositions(ItemCollection2 line) {
        // A metrics value of 0 accumulates positions from the first glyph, any other value from
        // the last. For widths 500, 300 and 200, forward order gives positions 0, 500, 800 and
        // backward order gives 500, 200, 0.
        if ((int)line.GetMetrics() == 0) {
            int position = 0;
            for (int i = 0; i < line.ItemCount(); i++) {
                line[i].GlyphData().PublicCountA = position;
                position += line[i].GlyphData().GetLevelA();
            }
        } else {
            int position = 0;
            for (int i = line.ItemCount() - 1; i >= 0; i--) {
                line[i].GlyphData().PublicCountA = position;
                position += line[i].GlyphData().GetLevelA();
            }
        }
    }
    private void ResolveOffsets(ItemCollection2 line) {
        for (int i = 0; i < line.ItemCount(); i++) {
            ResolveOffset(line, i);
        }
    }
    /// <summary>
    /// A glyph without a usable link takes LevelD as LevelB and minus LevelE as LevelC. A linked
    /// glyph first resolves its target, then adds its own values to the target's. In non-absolute
    /// mode LevelB also gains the position difference. For a target with LevelB 10 at position 500
    /// and a glyph with LevelD 5 at position 800, the result is 10 + 5 + (500 - 800) = -285.
    /// </summary>
    private void ResolveOffset(ItemCollection2 line, int index) {
        if (line[index].GlyphData().PublicFlag) {
            return;
        }
        if (line[index].link == null || line[index].link.TargetIndex == -1) {
            line[index].GlyphData().SetLevelB(line[index].GlyphData().GetLevelD());
            line[index].GlyphData().SetLevelC(-line[index].GlyphData().GetLevelE());
            line[index].GlyphData().PublicFlag = true;
            return;
        }
        int target = line[index].link.TargetIndex;
        // A target index outside the line is treated like a missing link, so the recursion never
        // reads past the line.
        if (target < 0 || target >= line.ItemCount()) {
            line[index].GlyphData().SetLevelB(line[index].GlyphData().GetLevelD());
            line[index].GlyphData().SetLevelC(-line[index].GlyphData().GetLevelE());
            line[index].GlyphData().PublicFlag = true;
            return;
        }
        ResolveOffset(line, target);
        if (line[index].link.Alignment == AlignmentMode.Absolute) {
            line[index].GlyphData().SetLevelB(line[target].GlyphData().GetLevelB() + line[index].GlyphData().GetLevelD());
            line[index].GlyphData().SetLevelC(line[target].GlyphData().GetLevelC() - line[index].GlyphData().GetLevelE());
        } else {
            line[index].GlyphData().SetLevelB(line[target].GlyphData().GetLevelB() + line[index].GlyphData().GetLevelD() + (line[target].GlyphData().PublicCountA - line[index].GlyphData().PublicCountA));
            line[index].GlyphData().SetLevelC(line[target].GlyphData().GetLevelC() - line[index].GlyphData().GetLevelE());
        }
        line[index].GlyphData().PublicFlag = true;
    }
}
