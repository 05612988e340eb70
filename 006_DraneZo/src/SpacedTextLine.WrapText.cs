internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Builds one sequence for buffer positions start..end, clamped to the last index. A number
    /// goes before the character at each offset position, and break characters are left out.
    /// "ab_cd" with a break and an offset at 2 gives "ab", number, "cd".
    /// </summary>
    protected override System.Collections.Generic.List<ContentItem> SliceItems(int start, int end) {
        int offsetIndex = int.MinValue;
        System.Text.StringBuilder chunk;
        int position, index;
        for (index = 0; index < offsetPositions.Length; index++) {
            // offsetIndex starts at the first offset at or after start, or at 0 when there is
            // none.
            if (offsetPositions[index] >= start && offsetIndex < 0) offsetIndex = index;
        }
        if (offsetIndex < 0) offsetIndex = 0;
        System.Collections.Generic.List<ContentItem> items = new System.Collections.Generic.List<ContentItem>();
        chunk = new System.Text.StringBuilder();
        double offset;
        int last = System.Math.Min(end, GetTextBuffer().GetText().Length - 1);
        for (position = start; position <= last; position++) {
            // The while handles several offsets at one position, and it stops at the last offset
            // so the index stays in range.
            while (offsetPositions.Length != 0 && offsetPositions[offsetIndex] == position) {
                if (chunk.Length > 0) items.Add((ContentItem)CreateTextOperand(chunk.ToString()));
                offset = ToGlyphSpace(offsetValues[offsetIndex]);
                // A NaN from ToGlyphSpace becomes 0.
                if (!double.IsNaN(offset)) items.Add((ContentItem)new KerningAdjustment(offset)); else items.Add((ContentItem)new KerningAdjustment(0d));
                chunk = new System.Text.StringBuilder();
                if (offsetIndex < offsetPositions.Length - 1) offsetIndex++; else break;
            }
            // Break characters exist only in the buffer text, so they never reach a run.
            if (!breakMap.ContainsKey(position)) chunk.Append(GetTextBuffer().GetText()[position]);
        }
        if (chunk.Length > 0) items.Add((ContentItem)CreateTextOperand(chunk.ToString()));
        ContentSequence sequence = ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray());
        return new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence});
    }
    /// <summary>
    /// Wraps the text in one run inside one sequence, the single-argument form the other methods
    /// read.
    /// </summary>
    protected override System.Collections.Generic.List<ContentItem> WrapText(string text) {
        ContentSequence sequence = ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{CreateTextOperand(text)});
        return new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence});
    }
}
