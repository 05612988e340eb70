/// <summary>
/// Joins two evaluators so that a decisive result (2 or 3) from the first wins over anything the
/// second returns.
/// </summary>
internal sealed class PriorityCombiner : Codec2
{
	private Codec2 first;
	private Codec2 second;
	private PriorityCombiner(Codec2 a, Codec2 b)
	{
		first = a;
		second = b;
	}

	public static Codec2 Combine(Codec2 a, Codec2 b)
	{
		// If either side is null, the other is returned unwrapped; two nulls give null.
		if (a == null || b == null)
		{
			if (a != null)
			{
				return a;
			}
			return b;
		}
		return new PriorityCombiner(a, b);
	}

	public override short Evaluate(TreeNode a)
	{
		short result = first.Evaluate(a);
		if (result == 2)
		{
			return 2;
		}
		if (result == 3)
		{
			return 3;
		}
		// The second evaluator runs only when the first gave neither 2 nor 3.
		short other = second.Evaluate(a);
		if (other == 2)
		{
			return 2;
		}
		if (other == 3)
		{
			return 3;
		}
		// Neither side was decisive, so the result is 1.
		return 1;
	}
}
