/*
 * Turns a curved segment into a circular arc. It finds the circle through the segment's first
 * control point, second control point and end point, and builds a square that bounds that circle.
 * It measures the start, middle and end angles in degrees and chooses a start angle and sweep so
 * the arc passes through the middle point. A path shape picked by the segment's stroke is handed
 * to the current state.
 */
using System;
using System.Drawing;

internal sealed class ArcElement2 : GuardedOperation
{
	protected override void Execute()
	{
		// The context is expected to be a BezierSegment2; the as-cast yields null for any other
		// type.
		BezierSegment2 segment = GetContext() as BezierSegment2;
		PointF pointF = segment.GetControlPoint1();
		PointF pointF2 = segment.GetControlPoint2();
		PointF pointF3 = segment.GetEndPoint();
		PointF pointF4 = Geometry.CircleCenter(pointF, pointF2, pointF3);
		// A NaN coordinate means no center was found, so nothing is built or handed to the state.
		if (float.IsNaN(pointF4.X) || float.IsNaN(pointF4.Y))
		{
			return;
		}
		// The radius is measured from the first point, and the rectangle is the circle's square
		// bounding box.
		double num = Geometry.Distance(pointF, pointF4);
		RectangleF rect = new RectangleF((float)(pointF4.X - num), (float)(pointF4.Y - num), (float)(2.0 * num), (float)(2.0 * num));
		double num2 = Math.Atan2(pointF.Y - pointF4.Y, pointF.X - pointF4.X);
		double num3 = Math.Atan2(pointF3.Y - pointF4.Y, pointF3.X - pointF4.X);
		double num4 = Math.Atan2(pointF2.Y - pointF4.Y, pointF2.X - pointF4.X);
		// Atan2 gives radians in (-π, π]; after conversion, negatives are shifted up by 360 so
		// every angle is in [0, 360), e.g. -90 becomes 270.
		num2 = AngleConverter.ToDegrees(num2);
		if (num2 < 0.0)
		{
			num2 = 360.0 + num2;
		}
		num3 = AngleConverter.ToDegrees(num3);
		if (num3 < 0.0)
		{
			num3 = 360.0 + num3;
		}
		num4 = AngleConverter.ToDegrees(num4);
		if (num4 < 0.0)
		{
			num4 = 360.0 + num4;
		}
		// Sweeping upward from start must meet the middle point. For start 10, mid 300, end 200,
		// the middle lies outside 10→200, so the ends swap: start 200, sweep 170.
		bool flag = false;
		if (num4 < num2)
		{
			flag = true;
		}
		else if (num4 > num3 && num2 < num3)
		{
			flag = true;
		}
		if (flag)
		{
			double num5 = num2;
			num2 = num3;
			num3 = num5;
		}
		double num6 = num3 - num2;
		// A negative difference wraps past 360. For start 300, mid 350, end 30 nothing swaps, and
		// -270 becomes a 90° sweep through 350.
		if (num6 < 0.0)
		{
			num6 = 360.0 + num6;
		}
		// If the stroke is neither Open nor Closed, path stays null and null is passed to both
		// state calls.
		GraphicsPath2 path = null;
		if (segment.GetStroke() == Canvas2.Open)
		{
			path = ShapeGeometry.CreateRectangleDualEdge(rect, (float)num2, (float)num6);
		}
		else if (segment.GetStroke() == Canvas2.Closed)
		{
			path = ShapeGeometry.CreateRectangleShape(rect, (float)num2, (float)num6);
		}
		GetState().bcrt(path);
		GetState().__n58e73a33f98dd035696287e7(path);
	}
}
