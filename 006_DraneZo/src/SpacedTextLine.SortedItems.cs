internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Reorders the runs of the first sequence by x position. The first pass places each run at the
    /// previous run's x plus that run's width plus the number before it, in text space. The second
    /// pass emits runs left to right, putting before each run except the leftmost a number equal to
    /// the gap from the previous run's end. The line then moves to the smallest x when that differs
    /// by more than 0.1.
    /// </summary>
    internal override void RebuildSortedItems() {
        double x = positionX;
        double minX = x;
        ContentItem item;
        double epsilon = 0d;
        int index;
        System.Collections.Generic.List<ContentItem> items = new System.Collections.Generic.List<ContentItem>();
        ContentSequence sequence = currentNode.Operator.GetArguments()[0].GetValue() as ContentSequence;
        System.Collections.Generic.SortedDictionary<double, TextRunOperand> byPosition = new System.Collections.Generic.SortedDictionary<double, TextRunOperand>();
        double spacing;
        TextRunOperand run;
        double key;
        System.Collections.Generic.Dictionary<TextRunOperand, double> widths = new System.Collections.Generic.Dictionary<TextRunOperand, double>();
        double previousWidth = 0d;
        spacing = 0d;
        for (index = 0; index < sequence.GetCount(); index++) {
            item = sequence[index];
            double width;
            if (item.IsText()) {
                run = item.AsText();
                run.SetEncoding(textState.GetFont().GetEncoding());
                width = MeasureText(run, 0, run.GetLength() - 1, false);
                x += previousWidth + spacing;
                // SortedDictionary rejects equal keys, so a clashing x is raised by 0.001 and the
                // next run takes the bump back off.
                if (byPosition.ContainsKey(x)) {
                    epsilon = 0.001;
                    x += epsilon;
                } else if (epsilon != 0d) {
                    x -= epsilon;
                    epsilon = 0d;
                }
                byPosition.Add(x, (TextRunOperand)(object)item);
                widths.Add((TextRunOperand)(object)item, width);
                if (x < minX) minX = x;
                previousWidth = width;
                // spacing resets after each run, so of several numbers in a row only the last is
                // used.
                spacing = 0d;
            } else if (item.IsNumber()) spacing = ToTextSpace(item.AsNumber().GetNumber());
        }
        x = minX;
        double lastWidth = 0d;
        TextRunOperand current;
        double gap;
        System.Collections.Generic.List<ContentItem> arguments;
        foreach (System.Collections.Generic.KeyValuePair<double, TextRunOperand> entry in byPosition) {
            key = entry.Key;
            current = entry.Value;
            if (System.Math.Abs(key - minX) > 0.001) {
                // A run at 0 of width 20 followed by a run at 25 gives gap 5, converted by
                // ToGlyphSpace and rounded to three decimals.
                gap = key - x - lastWidth;
                items.Add((ContentItem)ContentBuilder.CreateNumber(System.Math.Round(ToGlyphSpace(gap), 3)));
            }
            items.Add((ContentItem)current);
            lastWidth = widths[current];
            x = key;
        }
        sequence = ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray());
        arguments = new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence});
        currentNode.Operator.ClearArguments();
        currentNode.Operator.GetArguments().AddRange(arguments);
        if (System.Math.Abs(positionX - minX) > 0.1) {
            positionX = minX;
            SetPosition((float)positionX, (float)positionY, PositionMode.Default);
        }
        // Text and offsets are derived again from the reordered sequence.
        RebuildText();
    }
}
