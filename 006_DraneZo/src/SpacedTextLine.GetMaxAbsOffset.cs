internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Largest absolute number across all sequence arguments, in text space, and 0 when there are
    /// none. Abs is taken again because ToTextSpace negates. ShiftLines uses this to skip
    /// ApplyAllOffsets on lines whose largest offset is 25 or more.
    /// </summary>
    internal double GetMaxAbsOffset() {
        int itemIndex, argumentIndex;
        double maximum = 0d;
        for (argumentIndex = 0; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
            ContentSequence sequence;
            ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
            if (argument.IsSequence()) {
                sequence = argument.AsSequence();
                for (itemIndex = 0; itemIndex < sequence.GetCount(); itemIndex++) if (sequence[itemIndex].IsNumber()) {
                    double value = sequence[itemIndex].AsNumber().GetNumber();
                    if (System.Math.Abs(value) > maximum) maximum = System.Math.Abs(value);
                }
            }
        }
        return System.Math.Abs(ToTextSpace(maximum));
    }
}
