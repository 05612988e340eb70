/*
 * Reports the absolute value of its first input, and accepts only a sample count of one.
 */
using System;

internal sealed class AbsoluteValueFunction : ISampleReader
{
	public AbsoluteValueFunction()
	{
	}

    public double ComputeWeightedSum(double[] vals, int count)
	{
		return Math.Abs(vals[0]);
	}

    public bool HasSample(int count)
	{
		return count == 1;
	}

    public string GetLabel()
	{
		return StringTable.GetString2(-231418806);
	}
}
