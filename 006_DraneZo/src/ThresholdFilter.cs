/// <summary>
/// Matches only when both the primary and the secondary dimension, measured with the same TagKind,
/// reach the threshold read from the value at construction.
/// </summary>
internal sealed class ThresholdFilter : global::CssElementBase
{
    private readonly float threshold;

    public ThresholdFilter(string name, global::CssValue3 value) : base(name, value)
    {
        threshold = ((global::CssPrimitiveValue)value).GetFloatValue(28);
    }

    public override bool Evaluate(global::ValueContext context)
    {
        return context.GetPrimaryDimension().Measure(global::TagKind.Option24) >= threshold
            && context.GetSecondaryDimension().Measure(global::TagKind.Option24) >= threshold;
    }
}
