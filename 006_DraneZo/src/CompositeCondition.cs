/// <summary>
/// Combine returns the other argument when one is null (so null when both are), otherwise a pair.
/// Evaluate runs the first condition and returns its result if that is 2 or 3. Otherwise it does
/// the same with the second condition. It returns 1 when neither gives 2 or 3.
/// </summary>
internal sealed class CompositeCondition : Condition
{
	private Condition first;
	private Condition second;

	private CompositeCondition(Condition left, Condition right)
	{
		this.first = left;
		this.second = right;
	}

	public static Condition Combine(Condition left, Condition right)
	{
		if (left != null && right != null)
		{
			return new CompositeCondition(left, right);
		}
		if (left != null)
		{
			return left;
		}
		return right;
	}

	public override short Evaluate(EvaluationContext context)
	{
		short firstResult = this.first.Evaluate(context);
		if (firstResult == 2)
		{
			return 2;
		}
		if (firstResult == 3)
		{
			return 3;
		}
		short secondResult = this.second.Evaluate(context);
		if (secondResult == 2)
		{
			return 2;
		}
		if (secondResult == 3)
		{
			return 3;
		}
		return 1;
	}
}
