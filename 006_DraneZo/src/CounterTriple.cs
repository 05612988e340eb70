/// <summary>
/// Holds three independent integer counters that callers add to with the Add methods and read with
/// the Get methods, and that can be reset to zero one at a time or all together with ClearAll.
/// </summary>
internal sealed class CounterTriple
{
	private int first;

	private int second;

	private int third;

	public int GetFirstCount()
	{
		return first;
	}

	public int GetSecondCount()
	{
		return second;
	}

	public int GetThirdCount()
	{
		return third;
	}

	public void ClearAll()
	{
		first = (second = (third = 0));
	}

	public void AddFirst(int amount)
	{
		first += amount;
	}

	public void AddSecond(int amount)
	{
		second += amount;
	}

	public void AddThird(int amount)
	{
		third += amount;
	}

	public void ResetFirst()
	{
		first = 0;
	}

	public void ResetSecond()
	{
		second = 0;
	}

	public void ResetThird()
	{
		third = 0;
	}
}
