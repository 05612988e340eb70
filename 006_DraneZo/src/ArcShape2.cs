/*
 * Draws a circular arc through a segment's three control points. It gets a center from
 * GeometryHelper2 and uses the distance from the start point to that center as the radius of a
 * square bounding box. The three points become angles in degrees, and ArcBuilder gets the start
 * angle and sweep for an open or closed arc. The resulting figure is added to the current handler
 * and stroked.
 */
using System;
using System.Drawing;

internal sealed class ArcShape2 : GuardedOperation
{
	protected override void Execute()
	{
		CurveSegment5 segment = GetContext() as CurveSegment5;
		PointF startPoint = segment.GetControl1();
		PointF middlePoint = segment.GetControl2();
		PointF endPoint = segment.GetEndPoint();
		PointF centerPoint = GeometryHelper2.GetEllipseCenter(startPoint, middlePoint, endPoint);
		// A NaN coordinate means no usable center was found, so the segment draws nothing.
		if (float.IsNaN(centerPoint.X) || float.IsNaN(centerPoint.Y))
		{
			return;
		}

		double centerToStartDist = GeometryHelper2.GetDist(startPoint, centerPoint);
		RectangleF ellipseRect = new RectangleF(
			(float)(centerPoint.X - centerToStartDist),
			(float)(centerPoint.Y - centerToStartDist),
			(float)(2 * centerToStartDist),
			(float)(2 * centerToStartDist)
		);

		double angle1 = Math.Atan2(startPoint.Y - centerPoint.Y, startPoint.X - centerPoint.X);
		double angle2 = Math.Atan2(endPoint.Y - centerPoint.Y, endPoint.X - centerPoint.X);
		double angle3 = Math.Atan2(middlePoint.Y - centerPoint.Y, middlePoint.X - centerPoint.X);

		// Atan2 returns -180 to 180 degrees, and adding 360 to negatives puts each angle in 0 to
		// 360.
		angle1 = AngleHelper.ToDegrees(angle1);
		if (angle1 < 0)
			angle1 += 360;
		angle2 = AngleHelper.ToDegrees(angle2);
		if (angle2 < 0)
			angle2 += 360;
		angle3 = AngleHelper.ToDegrees(angle3);
		if (angle3 < 0)
			angle3 += 360;

		// Swapping makes the sweep from angle1 to angle2 pass the middle point; for example, start
		// 180, middle 90, end 0 becomes a sweep from 0 to 180.
		bool isSwapped = false;
		if (angle3 < angle1)
			isSwapped = true;
		else if (angle3 > angle2 && angle1 < angle2)
			isSwapped = true;

		if (isSwapped)
		{
			double angle = angle1;
			angle1 = angle2;
			angle2 = angle;
		}

		// The sweep is wrapped into 0 to 360, so start 300 and end 60 give 120.
		double angleExtent = angle2 - angle1;
		if (angleExtent < 0)
			angleExtent += 360;

		PathElement path = null;
		if (segment.GetStyle() == StyleData.Open)
			path = ArcBuilder.BuildOpenArc(ellipseRect, (float)angle1, (float)angleExtent);
		else if (segment.GetStyle() == StyleData.Closed)
			path = ArcBuilder.BuildClosedArc(ellipseRect, (float)angle1, (float)angleExtent);

		GetCurrentHandler().AddFigure(path);
		GetCurrentHandler().StrokeCurrentPath(path);
	}
}
