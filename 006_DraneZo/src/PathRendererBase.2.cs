/*
 * Abstract path renderer whose subclasses draw a point array with an fks and numeric options, and
 * supply a name.
 */
using System.Drawing;

abstract class PathRendererBase
{
    protected abstract void DrawPath(PointF[] p0, fks p1, float p2, float p3, int p4, System.Nullable<float> p5);
    protected abstract string Name();
}
