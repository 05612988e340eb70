/// <summary>
/// Sums the weights paired with numeric values, together with the share of weight whose value
/// equals lowerBound, or lies in lowerBound..upperBound inclusive when an upper bound was given.
/// Replace and ReplaceAt evaluate each value-weight pair, add the weight to totalWeight and, on a
/// match, also to matchedWeight. Take returns matchedWeight only when the total is exactly 1.0.
/// Resize clears both sums before a new pass.
/// </summary>
internal sealed class RangeWeightAccumulator : IContentMutator
{
	private readonly double lowerBound;
	private readonly double upperBound;
	private readonly FormulaValue2[] arguments;
	private readonly bool hasUpperBound;
	private double totalWeight;
	private double matchedWeight;
	internal RangeWeightAccumulator(double lower, FormulaValue2[] args)
	{
		hasUpperBound = false;
		lowerBound = lower;
		upperBound = 0.0;
		arguments = args;
	}
	internal RangeWeightAccumulator(double lower, double upper, FormulaValue2[] args)
	{
		hasUpperBound = true;
		lowerBound = lower;
		upperBound = upper;
		arguments = args;
	}
	public void Resize(int rows, int columns)
	{
		totalWeight = 0.0;
		matchedWeight = 0.0;
	}
	public void Apply(Cursor2 cursor, EvalContext3 context)
	{
	}
	public void Apply(ValueKind6 kind, EvalContext3 context)
	{
	}
	[System.Runtime.CompilerServices.SpecialName]
	public FormulaValue2 Take()
	{
		// The comparison is exact, so the weights must add up to exactly 1.0.
		if (totalWeight != 1.0)
		{
			return ErrorValue.agsa;
		}
		return new NumberValue(matchedWeight);
	}
	public bool Insert(FormulaValue2 value)
	{
		return Remove(value);
	}
	/// <summary>
	/// Insert defers to this method; the answer depends only on arguments, not on value.
	/// </summary>
	public bool Remove(FormulaValue2 value)
	{
		FormulaValue2 first = arguments[0];
		if (first.nqn())
		{
			return false;
		}
		FormulaValue2 second = arguments[1];
		if (first.nqm() && second.nqm())
		{
			return ((NumberValue)second).aium();
		}
		if (second.nqn())
		{
			return false;
		}
		if (first.zja())
		{
			return second.zja();
		}
		return false;
	}
	/// <summary>
	/// Reads its pair from arguments, not from value. Errors reported by nqn pass through, and
	/// non-numeric values and numbers flagged aium are skipped. A weight outside 0..1, or a running
	/// total above 1, yields ErrorValue.agsa.
	/// </summary>
	public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
	{
		FormulaValue2 item = arguments[0].nql(context);
		if (item.nqn())
		{
			return item;
		}
		FormulaValue2 weightValue = arguments[1].nql(context);
		if (weightValue.nqn())
		{
			return weightValue;
		}
		if (!item.nqm() || !weightValue.nqm())
		{
			return null;
		}
		NumberValue number = (NumberValue)weightValue;
		if (number.aium())
		{
			return null;
		}
		double weight = number.aiuj();
		if (weight < 0.0 || weight > 1.0)
		{
			return ErrorValue.agsa;
		}
		totalWeight += weight;
		if (totalWeight > 1.0)
		{
			return ErrorValue.agsa;
		}
		double itemValue = ((NumberValue)item).aiuj();
		if (hasUpperBound)
		{
			if (itemValue >= lowerBound && itemValue <= upperBound)
			{
				matchedWeight += weight;
			}
		}
		else if (itemValue == lowerBound)
		{
			matchedWeight += weight;
		}
		return null;
	}
	public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int count)
	{
		ArrayViewBase view = (ArrayViewBase)value;
		FormulaValue2 item = view.nqe(0).nql(context);
		if (item.nqn())
		{
			return item;
		}
		FormulaValue2 weightValue = view.nqe(1).nql(context);
		if (weightValue.nqn())
		{
			return weightValue;
		}
		if (!item.nqm() || !weightValue.nqm())
		{
			return null;
		}
		NumberValue number = (NumberValue)weightValue;
		if (number.aium())
		{
			return null;
		}
		double weight = number.aiuj();
		if (weight < 0.0 || weight > 1.0)
		{
			return ErrorValue.agsa;
		}
		// The weight counts once per repetition: weight 0.25 with count 3 adds 0.75, while 0.4
		// with count 3 pushes the total past 1 and returns an error.
		weight *= (double)count;
		totalWeight += weight;
		if (totalWeight > 1.0)
		{
			return ErrorValue.agsa;
		}
		double itemValue = ((NumberValue)item).aiuj();
		if (hasUpperBound)
		{
			if (itemValue >= lowerBound && itemValue <= upperBound)
			{
				matchedWeight += weight;
			}
		}
		else if (itemValue == lowerBound)
		{
			matchedWeight += weight;
		}
		return null;
	}
}
