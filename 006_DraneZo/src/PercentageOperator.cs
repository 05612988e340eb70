/*
 * Resolves a percentage against the context's font size in points; for example, 150 percent of a
 * 12-point font gives a normal value of 18.
 */
#pragma warning disable 1591
internal sealed class PercentageOperator : ComputeBase
{
    protected override ComputedValue ComputePercentage(NumericValue value, double percentage) { var ratio = percentage / 100.0d; return MathHelper2.CreateNormal(ratio * value.GetContext().GetFontSize().ToUnits(MeasureKind.Points)); }
}
