/// <summary>
/// Holds four integers fixed at construction, in the order passed, and returns each by position
/// through its own getter; readonly fields keep them unchanged afterwards.
/// </summary>
internal sealed class Quadruple
{
	private readonly int first;
	private readonly int second;
	private readonly int third;
	private readonly int fourth;

	internal Quadruple(int a, int b, int c, int d)
	{
		this.first = a;
		this.second = b;
		this.third = c;
		this.fourth = d;
	}
	internal int GetFirst()
	{
		int value = this.first;
		return value;
	}
	internal int GetSecond()
	{
		int value = this.second;
		return value;
	}
	internal int GetThird()
	{
		int value = this.third;
		return value;
	}
	internal int GetFourth()
	{
		int value = this.fourth;
		return value;
	}
}
