/// <summary>
/// Reads a threshold number from the given value and passes a style only when both of its reference
/// measures reach that threshold.
/// </summary>
internal sealed class ThresholdFilter : afn
{
    private readonly float threshold;

    public ThresholdFilter(string name, CssValue value) : base(name, value)
    {
        threshold = ((Term)value).GetFloat(28);
    }

    public override bool MeetsThreshold(ITextStyle style)
    {
        double second = style.GetSecondRef().ejhm(hkt.cdpl);
        // The negated comparison also fails on NaN. The second reference is checked first, and a
        // failure there skips the first.
        if (!(second >= threshold))
        {
            return false;
        }
        return style.GetFirstRef().ejhm(hkt.cdpl) >= threshold;
    }
}
