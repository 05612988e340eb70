/// <summary>
/// Scales a value taken from the quantity by percent/100, so 25 gives 0.25, and wraps it as a
/// result.
/// </summary>
internal sealed class PercentageCalculator : ValueCalculatorBase
{
protected override ResultValue ComputePercentage(Quantity quantity, double percent)
{
    double fraction = percent / 100.0;
    MeasureResult result = ValueFactory.aqgo(fraction * quantity.__n484e8bae6a5dc6e650f0e7b9().eonb().dbnh(DisplayUnits.gayh));
    return result;
}
}
