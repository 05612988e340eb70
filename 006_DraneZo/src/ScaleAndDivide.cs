/// <summary>
/// Returns a times b divided by c in double arithmetic; a c of zero gives infinity or NaN, not an
/// exception.
/// </summary>
internal sealed class ScaleAndDivide : IInterpolator
{
    public double ScaleAndDivide2(double a, double b, double c)
    {
        double result = a * b / c;
        return result;
    }
}
