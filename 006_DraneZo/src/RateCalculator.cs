/// <summary>
/// Scales the instrument's Dimension.dkra value by percentage/100, so 25 gives 0.25 times that
/// value, then wraps the product with MathUtil.bxhn.
/// </summary>
internal sealed class RateCalculator : CalculationBase
{
	public RateCalculator()
	{
	}

	protected override Result CalculateRate(Instrument instrument, double percentage)
	{
		double fraction = percentage / 100.0;
		double value = fraction * instrument.__n0243a573ddc67d324efd50f0().cpkp().ejli(Dimension.dkra);
		Result result = MathUtil.bxhn(value);
		return result;
	}
}
