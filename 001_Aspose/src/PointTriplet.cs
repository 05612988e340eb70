/*
 * Holds three PointF values with a getter and a setter for each. The parameterless constructor
 * leaves all three at (0, 0), and the other sets them in order.
 */
using System.Drawing;

internal sealed class PointTriplet : SegmentItem
{
	public PointTriplet()
	{
	}

	public PointTriplet(PointF first, PointF second, PointF third)
	{
		this.FirstPoint(first);
		this.SecondPoint(second);
		this.ThirdPoint(third);
	}

	internal PointF FirstPoint()
	{
		return this.first;
	}

	internal void FirstPoint(PointF value)
	{
		this.first = value;
	}

	internal PointF SecondPoint()
	{
		return this.second;
	}

	internal void SecondPoint(PointF value)
	{
		this.second = value;
	}

	internal PointF ThirdPoint()
	{
		return this.third;
	}

	internal void ThirdPoint(PointF value)
	{
		this.third = value;
	}

	private PointF first;

	private PointF second;

	private PointF third;
}
