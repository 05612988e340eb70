/// <summary>
/// Takes two doubles and returns one interpolated double.
/// </summary>
internal interface IInterpolator
{
    double Interpolate(double a, double b);
}
