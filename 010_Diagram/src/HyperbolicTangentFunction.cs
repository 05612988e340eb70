using System;

/// <summary>
/// Computes tanh of the first input as (e^2x - 1)/(e^2x + 1); for example x = 0 gives 0.
/// </summary>
internal sealed class HyperbolicTangentFunction : ISampleReader
{
	public HyperbolicTangentFunction()
	{
	}

	public double ComputeWeightedSum(double[] input, int count)
	{
		// For large x the power overflows to infinity, so the limit 1 is returned.
		double exp = Math.Pow(2.718281828459045, 2d * input[0]);
		return double.IsPositiveInfinity(exp) ? 1d : (exp - 1d) / (exp + 1d);
	}

	public bool HasSample(int count)
	{
		// Accepts exactly one input.
		return count == 1;
	}

	public string GetLabel()
	{
		return StringTable.GetString2(-231281173);
	}
}
