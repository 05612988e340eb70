/*
 * Draws an arc-shaped marker for the PageMargins3 held in the operation's context. The margins
 * give an origin and a padding, which set the bounding square. Two points offset from the origin
 * give the start angle and the sweep. The resulting path gets the state's fill paint and is handed
 * back to the state.
 */
using System;
using System.Drawing;

internal sealed class AngleMarkerPainter : GuardedOperation
{
    protected override void Execute()
    {
        PageMargins3 margins = this.GetContext() as PageMargins3;
        PointF origin = margins.GetOrigin();
        float left = (float)(origin.X - margins.GetPadding());
        // The square is centred on the origin and has a side of 2 × padding, so padding acts as
        // the arc's radius.
        RectangleF rect = new RectangleF(left, (float)(origin.Y - margins.GetPadding()), (float)(2.0 * margins.GetPadding()), (float)(2.0 * margins.GetPadding()));
        float startX = (float)(origin.X + margins.GetLeft());
        float startY = (float)(origin.Y + margins.GetTop());
        PointF startPoint = new PointF(startX, startY);
        float endX = (float)(origin.X + margins.GetRight());
        PointF endPoint = new PointF(endX, (float)(origin.Y + margins.GetBottom()));

        double startDy = startPoint.Y - margins.GetOrigin().Y;
        double startDx = startPoint.X - margins.GetOrigin().X;
        double startAngle = Math.Atan2(startDy, startDx);
        double endDy = endPoint.Y - margins.GetOrigin().Y;
        double endDx = endPoint.X - margins.GetOrigin().X;
        double delta = Math.Atan2(endDy, endDx) - startAngle;
        double sweep;
        // When the two angles are equal, the marker covers a full 360-degree circle instead of a
        // zero-length arc.
        if (Math.Abs(delta) < double.Epsilon)
        {
            sweep = 360.0;
        }
        else
        {
            if (delta > Math.PI)
            {
                delta -= Math.PI * 2.0;
            }
            else if (delta < -Math.PI)
            {
                delta += Math.PI * 2.0;
            }
            sweep = AngleConverter.ToDegrees(delta);
            if (sweep < 0.0)
            {
                // A negative sweep is made positive, so an end point 90 degrees clockwise from the
                // start gives 360 − 90 = 270.
                sweep = 360.0 + sweep;
            }
        }
        startAngle = AngleConverter.ToDegrees(startAngle);
        // Sweeps below one degree are raised to one, so the outline always has a visible extent.
        if (sweep < 1.0)
        {
            sweep = 1.0;
        }
        GraphicsPath2 path = ShapeGeometry.CreateRectangleOutline(rect, (float)startAngle, (float)sweep);
        path.SetFillPaint(this.GetState().bcrf());
        this.GetState().__n58e73a33f98dd035696287e7(path);
    }
}
