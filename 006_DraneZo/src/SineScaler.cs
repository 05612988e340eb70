using static System.Math;

internal sealed class SineScaler : IInterpolator
{
    /// <summary>
    ///  Calculates y coordinate of end of vector given a,b,c.
    /// </summary>
    public double ComputeDistance(double a, double b, double c)
    {
        double result = a * Sin(Atan2(c, b));
        return result;
    }
}
