/// <summary>
/// Keeps a running sum of c² − e² over the pairs it is given; Reset clears the sum and GetResult
/// returns it as a NumberValue. The weighted form multiplies each difference by g, but for an equal
/// pair it adds nothing and returns BoolValue.FalseInstance. Example: (3, 2) then weighted (2, 1,
/// 2) gives 5 + 6 = 11.
/// </summary>
internal sealed class SumOfSquaresAccumulator2 : AccumulatorBase
{
	private double sum;

	public SumOfSquaresAccumulator2()
	{
	}

	public override void Reset()
	{
		this.sum = 0.0;
	}

	public override bool AreEqual(double c, double e)
	{
		return c == e;
	}

	public override bool AreEqualChecked(double c, double e)
	{
		return c == e;
	}

	public override FormulaValue2 Accumulate(double c, double e)
	{
		this.sum += c * c - e * e;
		return null;
	}

	public override FormulaValue2 AccumulateWeighted(double c, double e, int g)
	{
		if (c == e)
		{
			return BoolValue.FalseInstance;
		}
		this.sum += (c * c - e * e) * g;
		return null;
	}

	public override FormulaValue2 GetResult()
	{
		return new NumberValue(this.sum);
	}

	public override FormulaValue2 GetIdentity()
	{
		return ErrorValue.agrw;
	}
}
