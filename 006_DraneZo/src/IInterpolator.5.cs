/// <summary>
/// Blends between a start value and an end value at a given double position.
/// </summary>
internal interface IInterpolator
{
	double Interpolate(double start, double end, double position);
}
