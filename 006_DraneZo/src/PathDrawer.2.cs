/*
 * Abstract drawer of a point path with a pen, width, height, point count and optional opacity,
 * plus a name.
 */
using System.Drawing;

internal abstract class PathDrawer
{
    protected abstract void DrawPath(PointF[] points, PenStyle pen, float width, float height, int count, float? opacity);
    protected abstract string GetName();
}
