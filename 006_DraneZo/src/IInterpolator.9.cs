/// <summary>
/// Computes a double from a start value, an end value and a parameter t.
/// </summary>
internal interface IInterpolator
{
    double Interpolate(double start, double end, double t);
}
