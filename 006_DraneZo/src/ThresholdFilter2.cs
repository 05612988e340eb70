/// <summary>
/// Size condition that matches only when the computed value equals the threshold exactly.
/// </summary>
internal sealed class ThresholdFilter2 : CssElementBase
{
    private readonly float threshold;

    public ThresholdFilter2(string a, CssValue3 b)
        : base(a, b)
    {
        threshold = ((NumericUnitValue)b).GetFloatValue(28);
    }

    public override bool Evaluate(ValueContext a)
    {
        // This compares references, so a computed value that differs from the specified one never
        // matches.
        if (a.GetComputedValue() == a.GetSpecifiedValue())
        {
            return a.GetComputedValue().ConvertTo(TagKind.Option24) == threshold;
        }

        return false;
    }
}
