/*
 * Replays the path walker's callbacks on an IPathTarget, passing each point's X and Y coordinates
 * as separate floats.
 */
using System.Drawing;

internal sealed class PathSinkAdapter : SvgPathWalker
{
    private IPathTarget target;

    internal PathSinkAdapter(IPathTarget pathTarget)
    {
        target = pathTarget;
    }

    protected override void OnMoveTo(PointF point)
    {
        target.__n53e72500c2cf58edc777c758(point.X, point.Y);
    }

    protected override void OnLineTo(PointF point)
    {
        target.__n8db9818cae257bd1245af5ad(point.X, point.Y);
    }

    protected override void OnCurveTo(PointF control1, PointF control2, PointF end)
    {
        // The six values are passed in the order first control point, second control point, then
        // end point.
        target.__ne6c68d248cdfce8a721bd380(control1.X, control1.Y, control2.X, control2.Y, end.X, end.Y);
    }

    protected override void __n503909506a0734acbabc1e86()
    {
        target.__n503909506a0734acbabc1e86();
    }
}
