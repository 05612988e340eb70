/*
 * Adds a circular arc through the three points of the CurveSegment context to the current handler.
 * GeometryHelper2.boif gives the circle center and boid gives the radius. Each point's Atan2 angle
 * is passed through AngleHelper.gbep and raised by 360 when it is negative. Start and end are then
 * swapped by a rule that compares them with the middle angle. The built element receives the
 * handler's clha() value before it is handed to the handler.
 */
using System;
using System.Drawing;

internal sealed class ArcDrawOperation : GuardedOperation
{
	protected override void Execute()
	{
		CurveSegment segment = GetContext() as CurveSegment;
		PointF start = segment.GetFirstPoint();
		PointF middle = segment.GetSecondPoint();
		PointF end = segment.GetThirdPoint();
		PointF center = GeometryHelper2.boif(start, middle, end);
		// A NaN or infinite center leaves no circle to draw, so the operation returns without
		// adding anything.
		if (float.IsNaN(center.X) || float.IsNaN(center.Y) || float.IsInfinity(center.X) || float.IsInfinity(center.Y))
		{
			return;
		}
		double radius = GeometryHelper2.boid(start, center);
		// The square that bounds the circle has its top-left corner at center minus radius and a
		// side of 2 × radius; the arc builder takes this rectangle.
		RectangleF rect = new RectangleF((float)(center.X - radius), (float)(center.Y - radius), (float)(2.0 * radius), (float)(2.0 * radius));
		double startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);
		double endAngle = Math.Atan2(end.Y - center.Y, end.X - center.X);
		double middleAngle = Math.Atan2(middle.Y - center.Y, middle.X - center.X);
		startAngle = AngleHelper.gbep(startAngle);
		if (startAngle < 0.0)
		{
			startAngle = 360.0 + startAngle;
		}
		endAngle = AngleHelper.gbep(endAngle);
		if (endAngle < 0.0)
		{
			endAngle = 360.0 + endAngle;
		}
		middleAngle = AngleHelper.gbep(middleAngle);
		if (middleAngle < 0.0)
		{
			middleAngle = 360.0 + middleAngle;
		}
		// A swap happens when the middle angle is below start, or when it is above end while start
		// is below end. Example: start 10, middle 200, end 90 becomes start 90, end 10, giving a
		// sweep of 10 − 90 + 360 = 280. Start 10, middle 50, end 90 is kept as it is, with a sweep
		// of 80.
		bool swap = false;
		if (middleAngle < startAngle)
		{
			swap = true;
		}
		else if (middleAngle > endAngle && startAngle < endAngle)
		{
			swap = true;
		}
		if (swap)
		{
			double temp = startAngle;
			startAngle = endAngle;
			endAngle = temp;
		}
		// A negative difference gets 360 added, so the sweep is non-negative whenever both angles
		// lie below 360.
		double sweep = endAngle - startAngle;
		if (sweep < 0.0)
		{
			sweep = 360.0 + sweep;
		}
		PathElement element = ArcBuilder.gvuc(rect, (float)startAngle, (float)sweep);
		element.__nce801cbca4026f92ad836163(GetCurrentHandler().clha());
		GetCurrentHandler().__nc062bf116f2502370ed6eb7f(element);
	}
}
