/// <summary>
/// Chains two rules: Combine returns null when both are null, the non-null one when only one is
/// given, and otherwise a CombinedRule. Evaluate returns 2 or 3 from first without running second,
/// then checks second the same way. Every other pair of results becomes 1, so (0, 0) yields 1.
/// </summary>
internal sealed class CombinedRule : ContextMasks
{
	private ContextMasks first;

	private ContextMasks second;

	private CombinedRule(ContextMasks first, ContextMasks second)
	{
		this.first = first;
		this.second = second;
	}

	public static ContextMasks Combine(ContextMasks first, ContextMasks second)
	{
		if (first != null && second != null)
		{
			return new CombinedRule(first, second);
		}
		if (first == null)
		{
			return second;
		}
		return first;
	}

	public override short Evaluate(EvaluationContext2 context)
	{
		short num = first.Evaluate(context);
		if (num == 2)
		{
			return 2;
		}
		if (num == 3)
		{
			return 3;
		}
		short num2 = second.Evaluate(context);
		if (num2 == 2)
		{
			return 2;
		}
		if (num2 == 3)
		{
			return 3;
		}
		return 1;
	}
}
