/// <summary>
/// Interpolates between two doubles at a given fraction.
/// </summary>
internal interface IInterpolator
{
	double Interpolate(double start, double end, double fraction);
}
