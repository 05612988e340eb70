/// <summary>
/// Maps three double inputs to one double result.
/// </summary>
internal interface IInterpolator
{
	double Interpolate(double x, double y, double z);
}
