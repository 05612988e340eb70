/// <summary>
/// Returns value plus offset minus delta; for example, 5, 2 and 3 give 4.
/// </summary>
sealed class DeltaCalculator : IInterpolator
{
    public double ScaleAndDivide2(double value, double offset, double delta)
    {
        return value + offset - delta;
    }
}
