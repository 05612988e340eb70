/// <summary>
/// Combines two filters so that a 2 or 3 from the first filter decides the result before the second
/// is asked.
/// </summary>
internal sealed class UnionPreferredNamespace : Filter2
{
	private Filter2 firstChild;
	private Filter2 secondChild;

	private UnionPreferredNamespace(Filter2 first, Filter2 second)
		: base()
	{
		this.firstChild = first;
		this.secondChild = second;
	}

	/// <summary>
	/// Wraps only when both filters exist; otherwise the non-null one, or null, is returned as it
	/// is.
	/// </summary>
	public static Filter2 Combine(Filter2 first, Filter2 second)
	{
		if (first != null && second != null)
		{
			return new UnionPreferredNamespace(first, second);
		}
		return first ?? second;
	}

	public override short Evaluate(Node3 test)
	{
		short result = firstChild.Evaluate(test);
		if (result == 2)
		{
			return 2;
		}
		if (result == 3)
		{
			return 3;
		}

		// Reached only when the first filter gave neither 2 nor 3; any other pair of results gives
		// 1.
		short result2 = secondChild.Evaluate(test);
		if (result2 == 2)
		{
			return 2;
		}
		if (result2 == 3)
		{
			return 3;
		}
		return 1;
	}
}
