/// <summary>
/// Holds four mutable FloatPoint2 values, each with a getter and a setter. The field initializers
/// create default points, but the only constructor replaces all four with the arguments exactly as
/// passed.
/// </summary>
internal sealed class FourSlotState
{
	private FloatPoint2 first = new FloatPoint2();
	private FloatPoint2 second = new FloatPoint2();
	private FloatPoint2 third = new FloatPoint2();
	private FloatPoint2 fourth = new FloatPoint2();
	public FourSlotState(FloatPoint2 first, FloatPoint2 second, FloatPoint2 third, FloatPoint2 fourth)
	{
		this.first = first;
		this.second = second;
		this.third = third;
		this.fourth = fourth;
	}
	public void SetSecond(FloatPoint2 value)
	{
		second = value;
	}
	public FloatPoint2 GetSecond()
	{
		return second;
	}
	public void SetThird(FloatPoint2 value)
	{
		third = value;
	}
	public FloatPoint2 GetThird()
	{
		return third;
	}
	public void SetFourth(FloatPoint2 value)
	{
		fourth = value;
	}
	public FloatPoint2 GetFourth()
	{
		return fourth;
	}
	public FloatPoint2 GetFirst()
	{
		return first;
	}
	public void SetFirst(FloatPoint2 value)
	{
		first = value;
	}
}
