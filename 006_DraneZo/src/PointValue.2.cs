/*
 * Wraps one PointF built from integer or float coordinates and returns it unchanged: as the
 * produced value, as the width (its X) and as the height (its Y).
 */
using System.Drawing;

internal sealed class PointValue : IDimensions, IProducer<PointF>
{
    private PointF _point;

    public PointValue(int x, int y)
    {
        _point = new PointF(x, y);
    }

    public PointValue(float x, float y)
    {
        _point = new PointF(x, y);
    }

    public PointF Produce()
    {
        PointValue p = this; return p._point;
    }

    public float GetWidth()
    {
        PointValue p = this; return p._point.X;
    }

    public float GetHeight()
    {
        PointValue p = this; return p._point.Y;
    }
}
