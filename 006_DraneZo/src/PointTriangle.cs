/*
 * Stores a triangle as three mutable PointF corners on top of ShapeBase. Both constructors fill
 * the corners through the setters.
 */
using System.Drawing;

internal class PointTriangle : ShapeBase
{
	private PointF firstPoint;

	private PointF secondPoint;

	private PointF thirdPoint;

	public PointTriangle(PointF first, PointF second, PointF third)
		: base(4, 17)
	{
		SetFirstPoint(first);
		SetSecondPoint(second);
		SetThirdPoint(third);
	}

	/// <summary>
	/// Lets subclasses pass their own kind and type to the base instead of the fixed values the
	/// public constructor uses.
	/// </summary>
	protected PointTriangle(int kind, int type, PointF first, PointF second, PointF third)
		: base(kind, type)
	{
		SetFirstPoint(first);
		SetSecondPoint(second);
		SetThirdPoint(third);
	}

	public PointF GetFirstPoint()
	{
		return firstPoint;
	}

	public void SetFirstPoint(PointF point)
	{
		firstPoint = point;
	}

	public PointF GetSecondPoint()
	{
		return secondPoint;
	}

	public void SetSecondPoint(PointF point)
	{
		secondPoint = point;
	}

	public PointF GetThirdPoint()
	{
		return thirdPoint;
	}

	public void SetThirdPoint(PointF point)
	{
		thirdPoint = point;
	}
}
