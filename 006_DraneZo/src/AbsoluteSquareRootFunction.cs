/*
 * Scales a value to the square root of its magnitude, so -9 and 9 both give 3.
 */
using System;

internal sealed class AbsoluteSquareRootFunction : IUnitScaler
{
	public double Scale(double value)
	{
		return Math.Sqrt(Math.Abs(value));
	}
}
