internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Fills per-character segment metrics in the layout picked by inclusive and hands back the
    /// clamped range. A negative start becomes 0, and an end of int.MaxValue becomes the last
    /// visible index. When the layout already reports that range as computed, nothing is measured.
    /// </summary>
    private void ComputeSegments(int start, int end, bool inclusive, out int first, out int last) {
        // Runs before the IsComputed check, so the layout is set up with the current visible text,
        // font and size.
        GetLayout(inclusive).Initialize(GetTextBuffer().GetVisibleText(), GetEffectiveState().GetFont(), GetEffectiveState().GetFontSize());
        first = start;
        last = end;
        if (first < 0) first = 0;
        if (last == int.MaxValue) last = GetTextBuffer().GetVisibleText().Length - 1;
        if (!GetLayout(inclusive).IsComputed(first, last)) {
            int position;
            bool measured = false;
            position = 0;
            foreach (ContentContainer container in currentNode.Operator.GetArguments()) {
                ContentItem argument = (ContentItem)((ContentBlock)(object)container).GetValue();
                if (!argument.IsSequence()) {
                    continue;
                }
                System.Collections.Generic.IEnumerator<ContentItem> enumerator = argument.AsSequence().GetEnumerator();
                while (enumerator.MoveNext()) {
                    ContentItem item = enumerator.Current;
                    if (item.IsText()) {
                        TextRunOperand run = item.AsText();
                        run.SetEncoding(textState.GetFont().GetEncoding());
                        // Only the first run is measured with the caller's inclusive flag; every
                        // later run is measured with true.
                        MeasureText(run, ref position, first, last, inclusive || measured);
                        measured = true;
                    } else if (item.IsNumber()) {
                        // A number belongs to the character before it, at position - 1. After
                        // measuring "ab", position is 2 and the offset goes to segment 1 if 1 lies
                        // within first..last. A number before any text goes to segment 0 when
                        // first is 0.
                        if (position - 1 >= first || position == 0 && first == 0) if (position - 1 <= last) {
                            int segmentIndex = position != 0 ? position - 1 : 0;
                            Layout.SegmentMetrics segment = GetLayout(inclusive).GetSegment(segmentIndex);
                            segment.Offset = ToTextSpace(item.AsNumber());
                            segment.IsAdjusted = true;
                            GetLayout(inclusive).SetSegment(segmentIndex, segment);
                        }
                        // A break character exists only in the visible text, not in any run, so
                        // its segment is marked and position steps over it to keep later runs
                        // aligned.
                        if (breakMap.ContainsKey(position)) {
                            Layout.SegmentMetrics breakSegment = GetLayout(inclusive).GetSegment(position);
                            breakSegment.IsAdjusted = true;
                            GetLayout(inclusive).SetSegment(position, breakSegment);
                            position++;
                        }
                    }
                }
            }
        }
    }
}
