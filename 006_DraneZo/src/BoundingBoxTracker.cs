/*
 * Grows one axis-aligned box while visiting text elements, bitmap points and curve points, and
 * reports it through GetBounds. Each override folds its extents into Include before continuing the
 * base traversal, so the box covers everything this instance has visited so far.
 */
using System;
using System.Drawing;

internal sealed class BoundingBoxTracker : ElementVisitor
{
	private float minX;

	private float maxX;

	private float minY;

	private float maxY;

	private bool hasBounds;

	/// <summary>
	/// Before anything is included, all four fields are zero, so the result is an empty rectangle
	/// at the origin.
	/// </summary>
	public RectangleF GetBounds()
	{
		return new RectangleF(minX, minY, maxX - minX, maxY - minY);
	}

	public override void Arrange(TextElement element)
	{
		PointF value = element.cigh();
		float x = value.X;
		value = element.cigh();
		float y = value.Y;
		value = element.cigh();
		float left = value.X + element.__nd3f96eb039d48d283482cd0e().Width;
		value = element.cigh();
		// The span runs from the point returned by cigh() to that point plus Width and Height. For
		// example, point (10,20) with size 5×5 adds 10..15 by 20..25.
		Include(x, y, left, value.Y + element.__nd3f96eb039d48d283482cd0e().Height);
		base.Arrange(element);
	}

	public override void IncludePoints(BitmapElement element)
	{
		foreach (PointF item in element.crsv())
		{
			Include(item.X, item.Y, item.X, item.Y);
		}
		base.IncludePoints(element);
	}

	public override void IncludeCorners(QuadShape shape)
	{
		PointF pointF = shape.GetShape().GetStart();
		Include(pointF.X, pointF.Y, pointF.X, pointF.Y);
		pointF = shape.GetShape().GetEnd();
		Include(pointF.X, pointF.Y, pointF.X, pointF.Y);
		pointF = shape.GetShape().GetControl1();
		Include(pointF.X, pointF.Y, pointF.X, pointF.Y);
		pointF = shape.GetShape().GetControl2();
		Include(pointF.X, pointF.Y, pointF.X, pointF.Y);
		base.IncludeCorners(shape);
	}

	/// <summary>
	/// The first call sets the box outright, since the zero defaults would otherwise stretch it to
	/// the origin; later calls only widen it. For example, box 10..15×20..25 followed by point
	/// (0,30) gives 0..15×20..30.
	/// </summary>
	private void Include(float left, float top, float right, float bottom)
	{
		if (!hasBounds)
		{
			minX = left;
			maxX = right;
			minY = top;
			maxY = bottom;
			hasBounds = true;
			return;
		}
		minX = Math.Min(minX, left);
		maxX = Math.Max(maxX, right);
		minY = Math.Min(minY, top);
		maxY = Math.Max(maxY, bottom);
	}
}
