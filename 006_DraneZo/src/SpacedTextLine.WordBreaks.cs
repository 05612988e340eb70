internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Derives the visible text and offset arrays from the arguments. Text is decoded and appended,
    /// and each number is recorded in text space at the count of characters before it in its
    /// sequence. Break characters are then inserted at wide gaps. The text goes to the buffer, or
    /// to ownerFragment when one is set.
    /// </summary>
    protected override void RebuildText() {
        int itemIndex;
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        ContentSequence sequence;
        int argumentIndex;
        ContentItem argument;
        int length;
        string decoded;
        System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
        // A fresh map each time, so breaks from an earlier rebuild never survive.
        breakMap = new System.Collections.Generic.Dictionary<int, int>();
        for (argumentIndex = 0; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
            argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
            if (argument.IsText()) text.Append(DecodeText(argument.AsText())); else if (argument.IsSequence()) {
                sequence = argument.AsSequence();
                // length restarts for each sequence, so recorded positions count from that
                // sequence's start.
                length = 0;
                for (itemIndex = 0; itemIndex < sequence.GetCount(); itemIndex++) if (sequence[itemIndex].IsText()) {
                    decoded = DecodeText(sequence[itemIndex].AsText());
                    text.Append(decoded);
                    length += decoded.Length;
                } else if (sequence[itemIndex].IsNumber()) {
                    double offset = ToTextUnits(-sequence[itemIndex].AsNumber().GetNumber() / 1000d * textState.GetFontSize());
                    positions.Add(length);
                    values.Add(offset);
                }
            }
        }
        offsetPositions = positions.ToArray();
        offsetValues = values.ToArray();
        // Must follow the array assignments above, since it reads offsetValues and rewrites
        // offsetPositions.
        InsertWordBreaks(text);
        if ((object)ownerFragment == null) {
            GetTextBuffer().SetText(text.ToString());
            return;
        }
        UpdateFragmentText(ownerFragment, text.ToString());
    }
    /// <summary>
    /// Inserts one break character before each offset that IsWordGap accepts and records it in
    /// breakMap. Lines that are all caps, with an offset on almost every character and over 95% of
    /// offsets positive, get none.
    /// </summary>
    private void InsertWordBreaks(System.Text.StringBuilder text) {
        if (IsAllCaps(text.ToString()) && System.Math.Abs(text.Length - offsetValues.Length) <= 1 && GetPositiveOffsetRatio() > 0.95) return;
        int index, offsetIndex, inserted, position;
        // The base threshold is ToTextUnits of 130/1000 of the font size. When offsets cover over
        // 90% of characters, over two thirds are positive and the average is positive, the
        // threshold rises by 1.15 times the average: 1.3 with average 0.5 becomes 1.875.
        double threshold = ToTextUnits(130d * GetEffectiveState().GetFontSize() / 1000d);
        double sum;
        int positiveCount;
        double average;
        if (text.Length != 0) if ((double)offsetValues.Length / (double)text.Length > 0.9) {
            sum = 0d;
            positiveCount = 0;
            for (index = 0; index < offsetValues.Length; index++) {
                sum += offsetValues[index];
                if (offsetValues[index] > 0.0001) positiveCount++;
            }
            average = sum / offsetValues.Length;
            if (average > 0d && (double)positiveCount / (double)offsetValues.Length > 0.667) threshold += average * 1.15;
        }
        inserted = 0;
        System.Collections.Generic.List<int> shifted = new System.Collections.Generic.List<int>();
        for (offsetIndex = 0; offsetIndex < offsetValues.Length; offsetIndex++) {
            // inserted shifts each position past the breaks already added. Text "abcd" with gaps
            // at 2 and 3 gets a break at 2, then the second break lands at 4.
            position = offsetPositions[offsetIndex] + inserted;
            shifted.Add(position);
            if (IsWordGap(threshold, offsetIndex)) {
                breakMap.Add(position, position);
                text.Insert(position, StringTable.Get(1422275200));
                inserted++;
            }
        }
        // With no insertion, the shifted list equals the old one, so the old array is kept.
        if (inserted == 0) return;
        offsetPositions = shifted.ToArray();
    }
    /// <summary>
    /// With a positive threshold, a gap needs value &gt;= threshold. Past the first offset it also
    /// needs value plus the previous offset to reach half the threshold; threshold 2, previous
    /// -1.5, value 2 sums to 0.5 and is rejected. With threshold &lt;= 0, a gap needs a negative
    /// value at or below it.
    /// </summary>
    private bool IsWordGap(double threshold, int index) {
        double value = offsetValues[index];
        bool isGap = threshold > 0d && value > 0d && value >= threshold || threshold <= 0d && value < 0d && value <= threshold;
        if (!isGap) return false;
        if (index > 0 && threshold > 0d) return !(value + offsetValues[index - 1] < threshold / 2d);
        return true;
    }
}
