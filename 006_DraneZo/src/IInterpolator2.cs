/// <summary>
/// Maps two double inputs to one double result.
/// </summary>
internal interface IInterpolator2
{
	double Interpolate(double x, double y);
}
