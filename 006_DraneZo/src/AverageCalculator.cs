/// <summary>
/// Adds two values and divides the sum by the divisor; a zero divisor gives infinity or NaN rather
/// than an exception.
/// </summary>
internal sealed class AverageCalculator : IInterpolator
{
	public double ScaleAndDivide2(double first, double second, double divisor)
	{
		return (first + second) / divisor;
	}
}
