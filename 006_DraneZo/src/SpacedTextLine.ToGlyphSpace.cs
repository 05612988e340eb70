internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Text space to glyph units: negate, multiply by 1000, divide by font size, then apply
    /// FromTextUnits; 2 at size 10 gives -200 before that step.
    /// </summary>
    private double ToGlyphSpace(double value) {
        double scaled = -value * 1000d;
        return FromTextUnits(scaled / textState.GetFontSize());
    }
}
