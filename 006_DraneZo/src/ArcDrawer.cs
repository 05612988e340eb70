/*
 * Draws a filled elliptical sector from the context curve. A center and two axis points give the
 * radii, and two offset pairs give the sector's start and end directions, with all angles
 * normalized to degrees in [0, 360). The sector is built axis-aligned in a box around the center,
 * then rotated about the center by the axis tilt and handed to the shared state.
 */
using System;

internal sealed class ArcDrawer : GuardedOperation {
    protected override void Execute() {
        BezierCurve curve = GetContext() as BezierCurve;
        var center = curve.fkjc();
        var startPoint = curve.fkje();
        var endPoint = curve.fkjg();
        double radiusX = Geometry.Distance(center, startPoint);
        double radiusY = Geometry.Distance(center, endPoint);
        // The box is centered on center: radiusX comes from the first axis point and radiusY from
        // the second.
        var ellipseRect = new System.Drawing.RectangleF((float)(center.X - radiusX), (float)(center.Y - radiusY), (float)(2.0 * radiusX), (float)(2.0 * radiusY));
        var sectorStart = new System.Drawing.PointF((float)(center.X + curve.GetStart()), (float)(center.Y + curve.GetEnd()));
        var sectorEnd = new System.Drawing.PointF((float)(center.X + curve.GetOffset()), (float)(center.Y + curve.GetWeight()));
        double startAngle = Math.Atan2((double)(sectorStart.Y - center.Y), (double)(sectorStart.X - center.X));
        double endAngle = Math.Atan2((double)(sectorEnd.Y - center.Y), (double)(sectorEnd.X - center.X));
        startAngle = AngleConverter.ToDegrees(startAngle);
        if (startAngle < 0.0) {
            startAngle = 360.0 + startAngle;
        }
        endAngle = AngleConverter.ToDegrees(endAngle);
        if (endAngle < 0.0) { endAngle = 360.0 + endAngle; }
        double axisStartAngle = Math.Atan2((double)(startPoint.Y - center.Y), (double)(startPoint.X - center.X));
        double axisEndAngle = Math.Atan2((double)(endPoint.Y - center.Y), (double)(endPoint.X - center.X));
        axisStartAngle = AngleConverter.ToDegrees(axisStartAngle);
        if (axisStartAngle < 0.0) { axisStartAngle = 360.0 + axisStartAngle; }
        axisEndAngle = AngleConverter.ToDegrees(axisEndAngle);
        if (axisEndAngle < 0.0) { axisEndAngle = 360.0 + axisEndAngle; }
        // This checks, in whole degrees, whether the second axis lies 90 degrees before the first.
        // For example, axisStart 0 gives -90, wrapped to 270, and if axisEnd truncates to 270 the
        // start and end angles swap.
        int perpendicularAngle = (int)(axisStartAngle - 90.0);
        if (perpendicularAngle < 0) {
            perpendicularAngle += 360;
        }
        if (perpendicularAngle == (int)axisEndAngle) {
            double swap = startAngle;
            startAngle = endAngle;
            endAngle = swap;
        }
        // The sweep is wrapped to be non-negative: start 300 and end 30 give -270, which becomes
        // 90.
        double sweepAngle = endAngle - startAngle;
        if (sweepAngle < 0.0) {
            sweepAngle = 360.0 + sweepAngle;
        }

        // rotationCenter works out to (center.X - radiusX, center.Y), the left middle of the box,
        // so the angle at center to startPoint measures the axis tilt; it is subtracted here
        // because the path is rotated by it afterwards.
        var rectCenter = ellipseRect.Location;
        float cxRect = rectCenter.X;
        rectCenter = ellipseRect.Location;
        float centerY = rectCenter.Y + ellipseRect.Height / 2f;
        var rotationCenter = new System.Drawing.PointF(cxRect, centerY);
        float rotation = (float)Geometry.AngleAt(rotationCenter, center, startPoint);
        startAngle -= rotation;
        GraphicsPath2 inner = ShapeGeometry.CreateRectangleOutline(ellipseRect, (float)startAngle, (float)sweepAngle);
        inner.SetFillPaint(GetState().bcrf());
        inner.SetMatrix(new TransformMatrix4());
        inner.GetTree().ffsm(rotation, center);
        GetState().__n58e73a33f98dd035696287e7(inner);
    }
}
