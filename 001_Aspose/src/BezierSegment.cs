/*
 * Holds four corner points of a segment as a mutable struct. Because it is a value type, setting a
 * property on a copy, such as one read from a list, leaves the original unchanged.
 */
using System.Drawing;

internal struct BezierSegment
{
    PointF topLeft;

    public PointF TopLeft
    {
        get { return this.topLeft; }
        set { this.topLeft = value; }
    }

    PointF topRight;

    public PointF TopRight
    {
        get { return this.topRight; }
        set { this.topRight = value; }
    }

    PointF bottomLeft;

    public PointF BottomLeft
    {
        get { return this.bottomLeft; }
        set { this.bottomLeft = value; }
    }

    PointF bottomRight;

    public PointF BottomRight
    {
        get { return this.bottomRight; }
        set { this.bottomRight = value; }
    }
}
