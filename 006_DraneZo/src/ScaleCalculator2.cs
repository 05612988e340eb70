/// <summary>
/// Computes a*b/c; for example 2, 3 and 4 give 1.5.
/// </summary>
internal sealed class ScaleCalculator2 : IInterpolator
{
    public double ComputeDistance(double a, double b, double c)
    {
        return a * b / c;
    }
}
