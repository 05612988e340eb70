internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Sets every number in every sequence argument to zero and returns the total removed,
    /// converted by ToTextSpace. The exception is a number at a single word-break space, which
    /// keeps part of its value. Once offsetsApplied is set, every later call returns 0 and changes
    /// nothing until the flag is cleared again, as InsertSpacing does.
    /// </summary>
    internal double ApplyAllOffsets() {
        if (offsetsApplied) return 0d;
        offsetsApplied = true;
        int itemIndex;
        double removed = 0d;
        {
            ContentSequence sequence;
            int argumentIndex = 0;
            for (; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
                int offsetIndex;
                double value;
                int position;
                double kept;
                ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
                if (argument.IsSequence()) {
                    sequence = argument.AsSequence();
                    offsetIndex = 0;
                    // offsetIndex advances once per number, so the n-th number of the sequence is
                    // paired with offsetPositions[n].
                    for (itemIndex = 0; itemIndex < sequence.GetCount(); itemIndex++) if (sequence[itemIndex].IsNumber()) {
                        value = sequence[itemIndex].AsNumber().GetNumber();
                        removed += value;
                        sequence[itemIndex].AsNumber().SetNumber(0d);
                        if (offsetPositions.Length > offsetIndex) {
                            position = offsetPositions[offsetIndex];
                            // At a break whose visible character is a space, kept is 131 with the
                            // sign of value, or value itself when that is smaller. So value 500
                            // keeps 131 and adds 369 to removed, while value -60 keeps -60 and
                            // adds 0.
                            if (breakMap.ContainsKey(position) && GetTextBuffer().GetVisibleText()[position] == ' ') {
                                if (position > 0 && GetTextBuffer().GetVisibleText()[position - 1] == ' ') {
                                    // A second space in a row is zeroed fully.
                                    offsetIndex++;
                                    continue;
                                }
                                kept = System.Math.Sign(value) * 131d;
                                if (System.Math.Abs(kept) > System.Math.Abs(value)) kept = value;
                                sequence[itemIndex].AsNumber().SetNumber(kept);
                                removed -= kept;
                            }
                        }
                        offsetIndex++;
                    }
                }
            }
        }
        // RebuildText re-derives the text, offsetPositions, offsetValues and breakMap from the
        // changed numbers, so they match the new content.
        RebuildText();
        return ToTextSpace(removed);
    }
}
