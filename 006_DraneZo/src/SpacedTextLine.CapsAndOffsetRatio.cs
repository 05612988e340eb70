internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// True only when all of these hold: the text length is within one of the offset count, and
    /// every character is uppercase or punctuation. For texts of two or more characters, every
    /// offset must also reach half of ToTextUnits of 130/1000 of the font size. Empty text with at
    /// most one offset returns true.
    /// </summary>
    internal override bool IsAllCaps(string text) {
        if (System.Math.Abs(text.Length - offsetValues.Length) >= 2) return false;
        int index;
        char character;
        if (!string.IsNullOrEmpty(text) && text.Length > 1) {
            double threshold = ToTextUnits(130d * GetEffectiveState().GetFontSize() / 1000d) / 2d;
            foreach (double value in offsetValues) if (value < threshold) return false;
        }
        for (index = 0; index < text.Length; index++) {
            character = text[index];
            if (!char.IsUpper(character) && !char.IsPunctuation(character)) return false;
        }
        return true;
    }
    /// <summary>
    /// Share of offsets above 0.04, e.g. 19 of 20 gives 0.95; with no offsets it returns 1.
    /// </summary>
    private double GetPositiveOffsetRatio() {
        if (offsetValues.Length == 0) return 1d;
        int count = 0;
        foreach (double value in offsetValues) if (value > 0.04) count++;
        return (double)count / (double)offsetValues.Length;
    }
}
