/*
 * Splits the context polyline's points into pairs and adds each pair to the state as a path with
 * the state's fill paint. Five points give two paths, and the fifth point is ignored.
 */
using System.Drawing;

sealed class PathSegmentBuilder : GuardedOperation
{
    protected override void Execute()
    {
        PointF[] points = (GetContext() as PolylineShape2).GetPoints();

        for (int count = points.Length / 2, i = 0; i < count; i++)
        {
            GraphicsPath2 path = GraphicsPath2.FromPoints(new PointF[] { points[i * 2], points[i * 2 + 1] }, false);
            path.SetFillPaint(GetState().GetFillPaint());
            GetState().AddPath(path);
        }
    }
}
