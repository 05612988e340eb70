/// <summary>
/// Takes a start and an end double and returns one double.
/// </summary>
internal interface IInterpolator2
{
    double Interpolate(double start, double end);
}
