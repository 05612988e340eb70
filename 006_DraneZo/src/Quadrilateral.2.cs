using System.Drawing;

/// <summary>
/// Holds four corner points and a rotation. Setters store values as given, with no check that the
/// corners are ordered or form a convex shape, and no normalisation of the rotation.
/// </summary>
internal sealed class Quadrilateral
{
    private PointF topLeft;

    private PointF topRight;

    private PointF bottomLeft;

    private PointF bottomRight;

    private float rotation;

    internal PointF GetTopLeft()
    {
        return topLeft;
    }

    internal void SetTopLeft(PointF value)
    {
        topLeft = value;
    }

    internal PointF GetTopRight()
    {
        return topRight;
    }

    internal void SetTopRight(PointF value)
    {
        topRight = value;
    }

    internal PointF GetBottomLeft()
    {
        return bottomLeft;
    }

    internal void SetBottomLeft(PointF value)
    {
        bottomLeft = value;
    }

    internal PointF GetBottomRight()
    {
        return bottomRight;
    }

    internal void SetBottomRight(PointF value)
    {
        bottomRight = value;
    }

    internal float GetRotation()
    {
        return rotation;
    }

    internal void SetRotation(float value)
    {
        rotation = value;
    }
}
