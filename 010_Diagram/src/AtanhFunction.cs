/*
 * Computes the inverse hyperbolic tangent of its one argument as (ln(1+x) − ln(1−x)) / 2, and
 * accepts exactly one argument.
 */
using System;

internal sealed class AtanhFunction : ISampleReader
{
	public AtanhFunction()
	{
	}

	public double ComputeWeightedSum(double[] values, int count)
	{
		return (Math.Log(1.0 + values[0]) - Math.Log(1.0 - values[0])) / 2.0;
	}

	public bool HasSample(int count)
	{
		return count == 1;
	}

	public string FunctionName()
	{
		return "anl";
	}
}
