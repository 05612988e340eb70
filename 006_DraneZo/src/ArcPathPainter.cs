/*
 * Draws an arc context as an ellipse path rotated about the arc's center. The distances from the
 * center to the start and to the end points become the horizontal and vertical radii. The ellipse
 * is added to the current handler. Its rotation follows the angle at the center from the ellipse's
 * left middle point to the start point.
 */
using System.Drawing;
using Aspose.Doc.Drawing;
using Aspose.Doc.lang;

internal sealed class ArcPathPainter : GuardedOperation
{
	protected override void Execute()
	{
		ArcSegment arc = GetContext() as ArcSegment;
		System.Drawing.PointF center = arc.GetCenter();
		System.Drawing.PointF start = arc.GetStartPoint();
		System.Drawing.PointF end = arc.GetEndPoint();
		double radiusX = GeometryHelper2.Distance(center, start);
		double radiusY = GeometryHelper2.Distance(center, end);
		bool isReversed = false;
		RectangleF rect = new RectangleF((float)((double)center.X - radiusX), (float)((double)center.Y - radiusY), (float)(2.0 * radiusX), (float)(2.0 * radiusY));
		PathElement path = ArcBuilder.CreateEllipse(rect);
		GetCurrentHandler().AddElement(path);
		double startAngle = System.Math.Atan2(start.Y - center.Y, start.X - center.X);
		double endAngle = System.Math.Atan2(end.Y - center.Y, end.X - center.X);
		startAngle = AngleHelper.RadiansToDegrees(startAngle);
		if (startAngle < 0.0)
		{
			startAngle = 360.0 + startAngle;
		}
		endAngle = AngleHelper.RadiansToDegrees(endAngle);
		if (endAngle < 0.0)
		{
			endAngle = 360.0 + endAngle;
		}
		int shiftedStart = (int)(startAngle - 90.0);
		if (shiftedStart < 0)
		{
			shiftedStart += 360;
		}
		// The arc counts as reversed when the start angle minus 90 degrees, wrapped into 0..359
		// and truncated, equals the truncated end angle. For example, a start at 90° and an end at
		// 0° give 0 == 0, which negates the rotation.
		isReversed = (shiftedStart == (int)endAngle);
		double rotation = (float)GeometryHelper2.AngleBetween(new System.Drawing.PointF(rect.Location.X, rect.Location.Y + rect.Height / 2f), center, start);
		if (isReversed)
		{
			rotation *= -1.0;
		}
		path.SetTransform(new TransformMatrix2());
		path.GetTransform().Rotate((float)rotation, center);
		GetCurrentHandler().Render(path);
	}
}
