internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Finds the first number whose magnitude is at least 4000 glyph units. index is its item
    /// position inside its own sequence, counting text items too. With no such number, index is
    /// int.MaxValue and the result is false.
    /// </summary>
    internal override bool FindLargeOffset(out int index) {
        for (int argumentIndex = 0; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
            ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
            if (argument.IsSequence()) {
                ContentSequence sequence = argument.AsSequence();
                for (int itemIndex = 0; itemIndex < sequence.GetCount(); itemIndex++) if (sequence[itemIndex].IsNumber() && System.Math.Abs(sequence[itemIndex].AsNumber().GetNumber()) >= 4000d) {
                    index = itemIndex;
                    return true;
                }
            }
        }
        index = int.MaxValue;
        return false;
    }
}
