/*
 * Holds a rectangle as two corner points that may come in any order, with a getter and setter for
 * each coordinate. The corner getters and the bounds method pass their result through sgu before
 * returning it.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class CornerRectangle : GeometryBase
{
	[SpecialName]
	public override GeometryKind GetShapeTypeCode()
	{
		return GeometryKind.Rectangle;
	}

	public float X1()
	{
		return x1;
	}

	public void X1(float value)
	{
		x1 = value;
	}

	public float Y1()
	{
		return y1;
	}

	public void Y1(float value)
	{
		y1 = value;
	}

	public float X2()
	{
		return x2;
	}

	public void X2(float value)
	{
		x2 = value;
	}

	public float Y2()
	{
		return y2;
	}

	public void Y2(float value)
	{
		y2 = value;
	}

	public System.Drawing.PointF GetFirstPoint()
	{
		return sgu(new PointF(x1, y1));
	}

	public System.Drawing.PointF GetSecondPoint()
	{
		return sgu(new PointF(x2, y2));
	}

	public override RectangleF __nf2c2aceab2d812cd7cda6eed()
	{
		// Min and Max make the bounds independent of corner order: corners (5, 8) and (1, 2) give
		// left 1, top 2, width 4 and height 6.
		float left = (float)System.Math.Min(x1, x2);
		float top = (float)System.Math.Min(y1, y2);
		float right = (float)System.Math.Max(x1, x2);
		float bottom = (float)System.Math.Max(y1, y2);
		RectangleF bounds = new RectangleF(left, top, right - left, bottom - top);
		return sgu(bounds);
	}

	public CornerRectangle()
	{
	}

	private float x1;

	private float y1;

	private float x2;

	private float y2;
}
