/*
 * Computes the hyperbolic sine (e^x − e^−x)/2 of the first argument, ignoring format; HasSample
 * accepts exactly one value.
 */
using System;

internal sealed class SinhFunction : ISampleReader
{
	public SinhFunction()
	{
	}

	public double ComputeWeightedSum(double[] ast, int format)
	{
		return (Math.Pow(2.718281828459045, ast[0]) - Math.Pow(2.718281828459045, -ast[0])) / 2.0;
	}

	public bool HasSample(int valueCount)
	{
		return valueCount == 1;
	}

	public string GetFunctionName()
	{
		return StringTable.GetString2(-231279131);
	}
}
