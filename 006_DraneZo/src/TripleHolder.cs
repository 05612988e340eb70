/// <summary>
/// Holds three Value2 references that are set once by the constructor through private setters. Only
/// the getters are reachable from outside the class.
/// </summary>
internal sealed class TripleHolder
{
	private Value2 first;

	private Value2 second;

	private Value2 third;

	public TripleHolder(Value2 first, Value2 second, Value2 third)
	{
		SetFirst(first);
		SetSecond(second);
		SetThird(third);
	}

	internal Value2 GetFirst()
	{
		return first;
	}

	private void SetFirst(Value2 value)
	{
		first = value;
	}

	internal Value2 GetSecond()
	{
		return second;
	}

	private void SetSecond(Value2 value)
	{
		second = value;
	}

	internal Value2 GetThird()
	{
		return third;
	}

	private void SetThird(Value2 value)
	{
		third = value;
	}
}
