/*
 * A mutable 2D point with an optional NodeList3 tag, which can be moved by an offset or through an
 * AffineMatrix6. Copy and Clone both build a new point from the coordinates only, so the tag is
 * not carried over.
 */
using System;

internal sealed class Point2D : ICloneableVector, ICloneable
{
    private double _x;
    private double _y;
    private NodeList3 _tag;

    internal Point2D(double x, double y)
    {
        _x = x;

        _y = y;
    }

    public double GetX()
    {
        return _x;
    }

    internal void SetX(double x)
    {
        _x = x;
    }

    public double GetY()
    {
        return _y;
    }

    internal void SetY(double y)
    {
        _y = y;
    }

    internal NodeList3 GetTag()
    {
        return _tag;
    }

    internal void SetTag(NodeList3 tag)
    {
        _tag = tag;
    }

    public ICloneableVector Copy()
    {
        return new Point2D(_x, _y);
    }

    public void Translate(double dx, double dy)
    {
        _x += dx;

        _y += dy;
    }

    public void Transform(AffineMatrix6 matrix)
    {
        // The fields are passed as out arguments, so the matrix writes the transformed coordinates
        // straight back into this point.
        matrix.Transform(_x, _y, out _x, out _y);
    }

    public object Clone()
    {
        return new Point2D(_x, _y);
    }
}
