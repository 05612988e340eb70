/// <summary>
/// Holds two doubles set once in the constructor and read back through getters.
/// </summary>
sealed class DoublePair : CoordinateBase
{
	private double first;
	private double second;
	public DoublePair(double first, double second)
	{
		this.first = first;
		this.second = second;
	}
	public double GetFirst()
	{
		return first;
	}
	public double GetSecond()
	{
		return second;
	}
}
