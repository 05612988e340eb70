/// <summary>
/// Maps three double inputs to one double result.
/// </summary>
internal interface IInterpolator
{
    double Interpolate(double p0, double p1, double p2);
}
