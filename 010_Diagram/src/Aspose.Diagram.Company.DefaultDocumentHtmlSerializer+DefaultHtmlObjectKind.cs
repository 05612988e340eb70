/*
 * Sample reader that rounds the first value, reports a sample only at index 1 and supplies fixed
 * default text.
 */
using System;

internal sealed class DefaultFormulaRule : ISampleReader
{
	public DefaultFormulaRule()
	{
	}

	public double ComputeWeightedSum(double[] values, int count)
	{
		// Only values[0] is used. Values not strictly between MinValue and MaxValue, including
		// infinities and NaN, come back unrounded. Math.Round sends halves to even, so 2.5 gives
		// 2.
		if (values[0] < double.MaxValue && values[0] > double.MinValue)
		{
			return Math.Round(values[0]);
		}
		return values[0];
	}

	public bool HasSample(int index)
	{
		return index == 1;
	}

	public string GetDefaultText()
	{
		return StringTable.GetString2(-231289110);
	}
}
