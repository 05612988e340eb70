internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Reduces the line's numbers in order until their removed sum reaches limit, converted to
    /// glyph units, and returns that sum in text space. Unlike ApplyAllOffsets, it only checks
    /// offsetsApplied and never sets it.
    /// </summary>
    internal double ApplyOffset(double limit) {
        if (offsetsApplied) return 0d;
        double total;
        int itemIndex;
        double adjusted, value;
        ContentSequence sequence;
        int argumentIndex, offsetIndex, position;
        // ToGlyphSpace negates, so a positive limit gives a negative glyphLimit and only negative
        // numbers can bring total down to it. With glyphLimit >= 0 no number changes, because
        // total starts at 0.
        double glyphLimit = ToGlyphSpace(limit);
        total = 0d;
        for (argumentIndex = 0; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
            ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
            if (argument.IsSequence()) {
                sequence = argument.AsSequence();
                offsetIndex = 0;
                for (itemIndex = 0; itemIndex < sequence.GetCount(); itemIndex++) if (sequence[itemIndex].IsNumber()) {
                    adjusted = 0d;
                    if (!(total <= glyphLimit)) {
                        value = sequence[itemIndex].AsNumber().GetNumber();
                        // Trace with glyphLimit -300 and numbers -200, -250, -100. The first is
                        // zeroed and total becomes -200. The second overshoots, so it keeps -250 +
                        // -200 + 300 = -150 and total lands exactly on -300. The third is then
                        // left alone by the check above.
                        if (total + value <= glyphLimit) {
                            adjusted = value + total - glyphLimit;
                            total += value - adjusted;
                            sequence[itemIndex].AsNumber().SetNumber(System.Math.Round(adjusted, 1));
                        } else {
                            total += value;
                            sequence[itemIndex].AsNumber().SetNumber(0d);
                            if (offsetPositions.Length > offsetIndex) {
                                position = offsetPositions[offsetIndex];
                                if (breakMap.ContainsKey(position) && GetTextBuffer().GetVisibleText()[position] == ' ') {
                                    // Consecutive spaces skip the break rule.
                                    if (position > 0 && GetTextBuffer().GetVisibleText()[position - 1] == ' ') {
                                        offsetIndex++;
                                        continue;
                                    }
                                    // Same break rule as in ApplyAllOffsets: up to 131 of value
                                    // stays in the number and is taken back out of total.
                                    adjusted = System.Math.Sign(value) * 131d;
                                    if (System.Math.Abs(adjusted) > System.Math.Abs(value)) adjusted = value;
                                    sequence[itemIndex].AsNumber().SetNumber(adjusted);
                                    total -= adjusted;
                                }
                            }
                            offsetIndex++;
                        }
                    }
                }
            }
        }
        // The numbers changed, so text and offset arrays are rebuilt before the result is
        // converted.
        RebuildText();
        return ToTextSpace(total);
    }
}
