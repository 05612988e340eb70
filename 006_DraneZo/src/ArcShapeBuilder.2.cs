/*
 * Turns the arc from goeh() into an annotation. It builds the circle's bounding square from the
 * center and radius, and gets start and end points by adding two offset pairs to the center. It
 * measures both angles with Atan2, then passes the bounds, start angle and sweep to aabe.gpvo and
 * hands the builder to goei().
 */
using System.Drawing;

internal sealed class ArcShapeBuilder : BaseTask
{
    protected override void BuildArc()
    {
        kod arc = goeh() as kod;
        PointF center = arc.cxss();
        float left = (float)(center.X - arc.cxtc());
        PointF centerForTop = arc.cxss();
        // The bounds are a square of side 2 × radius centered on the center; for center (10,20)
        // and radius 5 this gives x 5, y 15, width 10, height 10.
        RectangleF bounds = new RectangleF(left, (float)(centerForTop.Y - arc.cxtc()), (float)(2d * arc.cxtc()),
            (float)(2d * arc.cxtc()));
        PointF centerForStartX = arc.cxss();
        float startX = (float)(centerForStartX.X + arc.cxsu());
        PointF centerForStartY = arc.cxss();
        PointF start = new PointF(startX, (float)(centerForStartY.Y + arc.cxsw()));
        PointF centerForEndX = arc.cxss();
        float endX = (float)(centerForEndX.X + arc.cxsy());
        PointF centerForEndY = arc.cxss();
        PointF end = new PointF(endX, (float)(centerForEndY.Y + arc.cxta()));
        float startDy = start.Y - arc.cxss().Y;
        float startDx = start.X - arc.cxss().X;
        // Atan2 returns radians in the range -π to π, measured from the positive x axis.
        double startAngle = System.Math.Atan2(startDy, startDx);
        float endDy = end.Y - arc.cxss().Y;
        float endDx = end.X - arc.cxss().X;
        double endAngle = System.Math.Atan2(endDy, endDx);
        double delta = endAngle - startAngle;
        double sweep;
        // Equal start and end angles mean a full circle, so the sweep becomes 360.
        if (System.Math.Abs(delta) < double.Epsilon)
        {
            sweep = 360d;
        }
        else
        {
            // Wraps the difference into the range -π to π so the shorter way round is taken; a
            // start of 170° and an end of -170° give -340°, which becomes +20°.
            if (delta > System.Math.PI)
            {
                delta -= 2d * System.Math.PI;
            }
            else if (delta < -System.Math.PI)
            {
                delta += 2d * System.Math.PI;
            }

            sweep = nv.affw(delta);
            if (sweep < 0.0)
            {
                // A negative sweep is moved up by 360.
                sweep = 360d + sweep;
            }
        }

        startAngle = nv.affw(startAngle);
        // The sweep passed on is never below 1.
        if (sweep < 1.0)
        {
            sweep = 1.0;
        }

        AnnotationBuilder builder = aabe.gpvo(bounds, (float)startAngle, (float)sweep);
        builder.__n883bf8b590f78ff40c7ddea6(goei().axir());
        goei().__n7822265c45c6b70f7ecb8d29(builder);
    }
}
