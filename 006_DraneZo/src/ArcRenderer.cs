/*
 * Builds a shape whose bounds are centered on the path's fkjc point, with half-width and
 * half-height equal to the distances from that point to the fkje and fkjg points. The shape is
 * passed to bcrt and then rotated about the center. The rotation is the angle at the center
 * between the left-middle point of the bounds and the start point. It is negated when the end
 * angle is a quarter turn before the start angle. The rotated shape is then handed to the state
 * again.
 */
using System;
using System.Drawing;

internal sealed class ArcRenderer : GuardedOperation {
    protected override void Execute() {
        PathGeometry path = GetContext() as PathGeometry;
        PointF center = path.fkjc();
        PointF start = path.fkje();
        PointF end = path.fkjg();
        double radiusX = Geometry.Distance(center, start);
        double radiusY = Geometry.Distance(center, end);
        // Each radius is a distance, so the bounds are symmetric around the center: center
        // (10,10), start (13,14) and end (10,7) give radii 5 and 3 and bounds (5,7,10,6).
        RectangleF bounds = new RectangleF((float)(center.X - radiusX), (float)(center.Y - radiusY), (float)(2.0 * radiusX), (float)(2.0 * radiusY));
        GraphicsPath2 shape = ShapeGeometry.CreateRectangle(bounds);
        GetState().bcrt(shape);
        double startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);
        double endAngle = Math.Atan2(end.Y - center.Y, end.X - center.X);
        startAngle = AngleConverter.ToDegrees(startAngle);
        // Atan2 converted to degrees lies in (-180,180], so adding 360 to negative values maps
        // both angles into [0,360); for example -90 becomes 270.
        if (startAngle < 0.0) {
            startAngle = 360.0 + startAngle;
        }
        endAngle = AngleConverter.ToDegrees(endAngle);
        if (endAngle < 0.0) {
            endAngle = 360.0 + endAngle;
        }
        // The int cast truncates toward zero before wrapping, so a start of 45.7 gives -44 and
        // then 316; the match with the truncated end angle compares only whole degrees.
        int quarterBefore = (int)(startAngle - 90.0);
        if (quarterBefore < 0) {
            quarterBefore += 360;
        }
        bool reversed = quarterBefore == (int)endAngle;
        // The reference point is the left edge of the bounds at the center's height, so the angle
        // is measured from the leftward horizontal through the center to the start point.
        double rotation = (float)Geometry.AngleAt(new PointF(bounds.Location.X, bounds.Location.Y + bounds.Height / 2f), center, start);
        if (reversed) {
            rotation *= -1.0;
        }
        // The matrix is replaced with a new one before ffsm, so the rotation starts from that
        // fresh matrix rather than from whatever transform the shape carried before.
        shape.SetMatrix(new TransformMatrix4());
        shape.GetTree().ffsm((float)rotation, center);
        GetState().__n58e73a33f98dd035696287e7(shape);
    }
}
