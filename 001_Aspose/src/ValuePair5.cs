/// <summary>
/// Mutable pair of two fcy values with a getter and a setter for each.
/// </summary>
internal sealed class ValuePair5
{
	private fcy first;

	private fcy second;

	internal ValuePair5(fcy first, fcy second)
	{
		this.first = first;
		this.second = second;
	}

	internal fcy GetFirst()
	{
		return first;
	}

	internal void SetFirst(fcy value)
	{
		first = value;
	}

	internal fcy GetSecond()
	{
		return second;
	}

	internal void SetSecond(fcy value)
	{
		second = value;
	}
}
