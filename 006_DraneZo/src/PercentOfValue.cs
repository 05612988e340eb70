/// <summary>
/// Returns a given percentage of a numeric value's absolute measure as a plain number.
/// </summary>
internal sealed class PercentOfValue : ComputeBase
{
    protected override ComputedValue ComputeValue(NumericValue value, double percent)
    {
        // For example, a percent of 25 applied to a measure of 80 gives 0.25 × 80 = 20.
        double fraction = percent / 100.0;
        NormalValue result = MathHelper2.CreateNumber(fraction * value.GetOperand().GetMeasure().ToDouble(MeasureKind.Absolute));
        return result;
    }
}
