/// <summary>
/// Holds a fill mode and a stroke mode. IsDegenerate is false only when the first equals
/// ComparableValue.bclm and the second does not.
/// </summary>
internal struct ModePair
{
	private readonly ComparableValue first;

	private readonly ComparableValue second;

	public ModePair(ComparableValue fillMode, ComparableValue strokeMode)
	{
		first = fillMode;
		second = strokeMode;
	}

	internal ComparableValue GetFirst()
	{
		return first;
	}

	internal ComparableValue GetSecond()
	{
		return second;
	}

	internal bool IsDegenerate()
	{
		if (GetFirst() == ComparableValue.bclm)
		{
			return GetSecond() == ComparableValue.bclm;
		}
		return true;
	}
}
