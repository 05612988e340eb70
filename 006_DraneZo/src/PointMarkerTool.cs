/*
 * Draws a circle as a marker: the context is read as a jbn, and a square of side 2 × cgoe() is
 * centred on cgoc(). For centre (10, 10) and cgoe() of 3, the bounds are (7, 7, 6, 6).
 * ArcBuilder.gvud turns the bounds into a path, and the current handler receives it through clho
 * and then a second call, in that order.
 */
using System.Drawing;

internal sealed class PointMarkerTool : GuardedOperation
{
    protected override void Execute()
    {
        jbn marker = GetContext() as jbn;
        PointF center = marker.cgoc();
        RectangleF bounds = new RectangleF((float)(center.X - marker.cgoe()), (float)(center.Y - marker.cgoe()), (float)(2d * marker.cgoe()), (float)(2d * marker.cgoe()));
        PathElement path = ArcBuilder.gvud(bounds);
        GetCurrentHandler().clho(path);
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
    }
}
