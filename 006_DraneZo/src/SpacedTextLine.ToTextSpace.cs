internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Overload that reads the value from a number item.
    /// </summary>
    private double ToTextSpace(ContentNumber number) {
        return ToTextSpace(number.AsNumber().GetNumber());
    }
    /// <summary>
    /// Glyph units to text space: negate, divide by 1000, multiply by font size, then apply
    /// ToTextUnits; -200 at size 10 gives 2 before that step.
    /// </summary>
    private double ToTextSpace(double value) {
        double scaled = -value / 1000d;
        return ToTextUnits(scaled * textState.GetFontSize());
    }
}
