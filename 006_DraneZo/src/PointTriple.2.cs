/*
 * Holds three PointF values in a value type, read and written only through paired get and set
 * methods. Each copy of the struct carries its own copy of all three points.
 */
using System.Drawing;

internal struct PointTriple
{
	private PointF first;
	private PointF second;
	private PointF third;

	public PointF GetFirst()
	{
		PointF result = first;
		return result;
	}

	public void SetFirst(PointF value)
	{
		first = value;
	}

	public PointF GetSecond()
	{
		PointF result = second;
		return result;
	}

	public void SetSecond(PointF value)
	{
		second = value;
	}

	public PointF GetThird()
	{
		PointF result = third;
		return result;
	}

	public void SetThird(PointF value)
	{
		third = value;
	}
}
