/*
 * Keeps three string keys from a split definition. Evaluate parses each key as a double with the
 * given locale parser and hands the three numbers to the interpolator's ComputeDistance.
 */
using System;

internal sealed class ThreeKeyEvaluator : Evaluator
{
	private IInterpolator interpolator;

	private string firstKey;

	private string secondKey;

	private string thirdKey;

	public ThreeKeyEvaluator(string[] parts, IInterpolator valueInterpolator)
	{
		// Index 0 is skipped, so at least four parts are needed; with five parts, only parts 1 to
		// 3 are used.
		if (parts.Length < 4)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580867567), StringDecoder2.GetString(1580867376));
		}
		firstKey = parts[1];
		secondKey = parts[2];
		thirdKey = parts[3];
		interpolator = valueInterpolator;
	}

	public double Evaluate(ILocaleNumberParser parser)
	{
		double num = NumberParser3.ParseDouble(FirstKey(), parser);
		double num2 = NumberParser3.ParseDouble(SecondKey(), parser);
		double num3 = NumberParser3.ParseDouble(ThirdKey(), parser);
		return interpolator.ComputeDistance(num, num2, num3);
	}

	public string FirstKey()
	{
		return firstKey;
	}

	public string SecondKey()
	{
		return secondKey;
	}

	public string ThirdKey()
	{
		return thirdKey;
	}
}
