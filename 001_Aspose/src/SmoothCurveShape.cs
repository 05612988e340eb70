/*
 * Places drawing elements along a polyline. CollectShapes adds new elements, each with a fresh
 * matrix, to shapes, transforms and the parent. LayoutPath then fills one matrix per interior
 * point so that element sits on the point, turned, scaled and shifted by the offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Rendering;

internal sealed class SmoothCurveShape : LabelLayoutBase
{
	public SmoothCurveShape()
	{
	}

	/// <summary>
	/// Needs at least three points and one matrix per interior point. With followPath, each element
	/// turns by half the change in direction at its point: for (0,0), (1,0), (1,1) the angles are 0
	/// and 90, giving a 45-degree turn. Without it, every element uses angle.
	/// </summary>
	protected override void LayoutPath(PointF[] points, float offsetX, float offsetY, List<Matrix> transforms, float width, float height, float angle, bool followPath, float scale)
	{
		int pointCount = points.Length;
		int index;
		int count = transforms.Count;
		int segmentCount = pointCount - 2;
		if (pointCount < 3)
		{
			throw new ArgumentException(aze.xjd(-300941885));
		}
		if (count < segmentCount)
		{
			throw new ArgumentException(string.Format(aze.xjd(-300942068), segmentCount));
		}
		float rotation = angle;
		for (index = 1; index <= segmentCount; index++)
		{
			Matrix matrix = transforms[index - 1];
			float delta;
			PointF previous = points[index - 1];
			PointF current = points[index];
			PointF next = points[index + 1];
			if (followPath)
			{
				delta = next.X - current.X;
				delta = (float)(Math.Atan2((double)(next.Y - current.Y), (double)delta) * 180.0 / 3.141592653589793);
				delta -= (float)(Math.Atan2((double)(current.Y - previous.Y), (double)(current.X - previous.X)) * 180.0 / 3.141592653589793);
				rotation = 0.5f * delta;
			}
			matrix.Translate(current.X, current.Y);
			matrix.Rotate(rotation);
			matrix.Scale(scale, scale);
			matrix.Translate(offsetX, offsetY);
		}
	}

	/// <summary>
	/// Adds points.Length - 3 elements, so three or fewer points add none.
	/// </summary>
	protected override void CollectShapes(DrawingElement parent, PointF[] points, ref List<DrawingElement> shapes, ref List<Matrix> transforms)
	{
		int count = points.Length - 3;
		if (count > 0)
		{
			for (int j = 0; j < count; j++)
			{
				DrawingElement element = new DrawingElement();
				element.SetTransform(new Matrix());
				shapes.Add(element);
				transforms.Add(element.GetTransform());
				parent.ahqk(element);
			}
		}
	}

	protected override string GetKeyName()
	{
		return aze.xjd(-300944733);
	}
}
