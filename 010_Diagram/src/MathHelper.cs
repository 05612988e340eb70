/*
 * A one-sample reader that returns the cosine of the first value and ignores count.
 */
using System;

internal sealed class MathHelper : ISampleReader
{
	public double ComputeWeightedSum(double[] values, int count)
	{
		return Math.Cos(values[0]);
	}

	public bool HasSample(int count)
	{
		return count == 1;
	}

	public string GetDisplayText()
	{
		return pt.gpa(-231415763);
	}
}
