internal sealed class WeightCurveBuilder
{
	/// <summary>
	/// Normalizes knots by subtracting the first and dividing by the span, then pads with 1.0 up to
	/// style count plus degree plus one.
	/// </summary>
	public static WeightResult BuildWeightCurve(DualStack styles, DoubleList knots, DoubleList weights, int degree)
	{
		double num = knots.GetValue(0);
		int num2 = knots.GetCount();
		double num3 = knots.GetValue(num2 - 1);
		for (int i = 0; i < num2; i++)
		{
			// With knots 2, 4, 10 the results are 0, 0.25, 1, since the divisor is the span
			// from the first value to the last.
			knots.SetValue((knots.GetValue(i) - num) / (num3 - num), i);
		}
		int target = styles.StyleCount() + degree + 1;
		for (int j = num2; j < target; j++)
		{
			knots.Add(1.0);
		}
		RangeList ranges = new RangeList(StringTable.GetString2(-231279537), styles.StyleCount());
		SeriesFitter fitter = new SeriesFitter(styles, ranges);
		fitter.SetDegree(degree);
		fitter.SetKnotMode(BSplineBasis.Custom);
		fitter.SetKnots(knots);
		if (weights == null)
		{
			fitter.hok(false);
		}
		else
		{
			fitter.hok(weights);
		}
		WeightResult result = new WeightResult();
		// The fit result tolerance is 0.01.
		result.SetTolerance(0.01);
		fitter.hok(result);
		return result;
	}
}
