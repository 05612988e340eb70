/*
 * Scales a value by the cosine of an angle given in degrees.
 */
using System;

internal sealed class CosineFunction : IRoundingFunction
{
	public double ScaleCosine(double a, double b)
	{
		b = AngleConverter2.ToRadians(b);
		return a * Math.Cos(b);
	}
}
