internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Checks only the first argument, and returns false when it is not a sequence or word spacing
    /// is set. Otherwise true when any number but the last exceeds limit plus character spacing
    /// times 1000; limit 200 with spacing 0.1 gives 300.
    /// </summary>
    internal override bool HasOverflow(double limit) {
        double threshold = limit;
        ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[0].GetValue();
        if (!((object)argument is ContentSequence)) return false;
        if (System.Math.Abs(GetEffectiveState().GetWordSpacing()) > 0.001) return false;
        threshold += GetEffectiveState().GetCharacterSpacing() * 1000f;
        for (int index = 0; index < ((ContentSequence)(object)argument).GetCount() - 1; index++) {
            ContentItem item = ((ContentSequence)(object)argument)[index];
            if (item.IsNumber() && item.AsNumber().GetNumber() > threshold) return true;
        }
        return false;
    }
}
