/*
 * Builds an arc path element from the shape in the operation's context. The bounds are a square
 * around the point from egxs, with egyc used as the radius. The start and end points are offsets
 * from that centre, given by egxu/egxw and egxy/egya, and a start angle and sweep are derived from
 * them. The finished path takes a value from the current handler's clha and is then passed to that
 * same handler.
 */
using System.Drawing;

internal sealed class ArcShapeBuilder : GuardedOperation
{
    protected override void Execute()
    {
        qmu shape = (qmu)this.GetContext();

        System.Drawing.PointF leftCenter = shape.egxs();
        float left = (float)(leftCenter.X - shape.egyc());

        System.Drawing.PointF topCenter = shape.egxs();
        float top = (float)(topCenter.Y - shape.egyc());

        // Width and height are both twice egyc, so the bounds are always a square centred on egxs.
        float width = (float)(2.0 * shape.egyc());
        float height = (float)(2.0 * shape.egyc());

        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(left, top, width, height);

        System.Drawing.PointF startOrigin = shape.egxs();
        float startX = (float)(startOrigin.X + shape.egxu());

        System.Drawing.PointF startCenter = shape.egxs();
        float startY = (float)(startCenter.Y + shape.egxw());

        System.Drawing.PointF startPoint = new System.Drawing.PointF(startX, startY);

        System.Drawing.PointF endOrigin = shape.egxs();
        float endX = (float)(endOrigin.X + shape.egxy());

        System.Drawing.PointF endCenter = shape.egxs();
        float endY = (float)(endCenter.Y + shape.egya());

        System.Drawing.PointF endPoint = new System.Drawing.PointF(endX, endY);

        // Both points are measured from the same egxs centre, so each Atan2 angle depends only on
        // the offsets and lies between −π and π radians.
        double startDy = startPoint.Y - startCenter.Y;
        double startDx = startPoint.X - startCenter.X;
        double startAngle = System.Math.Atan2(startDy, startDx);

        double endDy = endPoint.Y - endCenter.Y;
        double endDx = endPoint.X - endCenter.X;
        double endAngle = System.Math.Atan2(endDy, endDx);

        double delta = endAngle - startAngle;
        double sweep;
        // Equal start and end angles are treated as a full 360 circle, not an empty arc.
        if (System.Math.Abs(delta) < double.Epsilon)
        {
            sweep = 360.0;
        }
        else
        {
            // Bringing delta into −π..π picks the shorter way round; for example, a start of −3π/4
            // and an end of 3π/4 give 3π/2, which is reduced to −π/2.
            if (delta > System.Math.PI) {
                delta -= 2.0 * System.Math.PI;
            } else if (delta < -1.0 * System.Math.PI) {
                delta += 2.0 * System.Math.PI;
            }

            sweep = AngleHelper.gbep(delta);
            // A negative converted sweep is wrapped by adding 360, so the sweep passed on is never
            // negative.
            if (sweep < 0.0) {
                sweep = 360.0 + sweep;
            }
        }

        startAngle = AngleHelper.gbep(startAngle);

        // Sweeps below 1, including tiny positive ones, are raised to 1 before ArcBuilder is
        // called.
        if (sweep < 1.0) {
            sweep = 1.0;
        }

        PathElement path = ArcBuilder.gvuc(bounds, (float)startAngle, (float)sweep);
        path.__nce801cbca4026f92ad836163(this.GetCurrentHandler().clha());
        this.GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
    }
}
