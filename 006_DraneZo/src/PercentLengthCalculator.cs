/// <summary>
/// Scales the container box's horizontal length by percent/100: 50 percent of 300 gives 150.
/// </summary>
internal sealed class PercentLengthCalculator : LengthCalculatorBase {
    protected override Length ComputeLength(LengthContext context, double percent) {
        double fraction = percent / 100d;
        return LengthFactory.Create(fraction * context.GetContainer().GetBox().GetLength(LengthAxis.Horizontal));
    }
}
