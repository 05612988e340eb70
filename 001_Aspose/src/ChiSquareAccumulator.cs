/// <summary>
/// Sums a chi-square statistic over pairs of observed value c and expected value e, adding (c − e)²
/// / e for each pair, or that amount times weight g, and turns the sum into a p-value through the
/// chi-square survival function using the degrees of freedom given at construction. Reset clears
/// the sum and count before the accumulator is reused. Matches and IsFinal return false for every
/// input.
/// </summary>
internal sealed class ChiSquareAccumulator : AccumulatorBase
{
	private readonly int degreesOfFreedom;
	private double chiSquare;
	private int count;
	internal ChiSquareAccumulator(int c) : base()
	{
		this.degreesOfFreedom = c;
	}
	public override void Reset()
	{
		this.chiSquare = 0.0;
		this.count = 0;
	}
	public override bool Matches(double c, double e)
	{
		return false;
	}
	public override bool IsFinal(double c, double e)
	{
		return false;
	}
	public override FormulaValue2 Accumulate(double c, double e)
	{
		// The count rises before the zero check, so a pair with e of zero is still counted here,
		// unlike in AccumulateWeighted.
		this.count++;
		if (e == 0.0)
		{
			return ErrorValue.agrw;
		}
		c -= e;
		// Example: c = 5 and e = 4 leave c = 1 after the subtraction and add 1 × 1 / 4 = 0.25;
		// with weight g = 3 the weighted form adds 0.75.
		this.chiSquare += c * c / e;
		return null;
	}
	public override FormulaValue2 AccumulateWeighted(double c, double e, int g)
	{
		if (e == 0.0)
		{
			return ErrorValue.agrw;
		}
		this.count += g;
		c -= e;
		this.chiSquare += c * c / e * (double)g;
		return null;
	}
	public override FormulaValue2 PValue
	{
		get
		{
			return DistributionFunctions.ChiSquareSurvival(this.chiSquare, (double)this.degreesOfFreedom);
		}
	}
	public override FormulaValue2 DefaultResult
	{
		get
		{
			return ErrorValue.agrx;
		}
	}
}
