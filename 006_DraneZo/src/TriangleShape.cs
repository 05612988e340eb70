/*
 * Holds three named points and, when visited, resolves them through the builder into a four-point
 * shape that starts at the builder's current point, then passes the third resolved point back to
 * the builder.
 */
using System.Drawing;

internal sealed class TriangleShape : IRenderVisitor
{
    private NamedValue2 pointA;

    private NamedValue2 pointB;

    private NamedValue2 pointC;

    public void Visit(IPathBuilder builder, PathBuilder7 target)
    {
        // The points are resolved in A, B, C order before the shape is added, and the current
        // point is read only when the shape is built.
        PointF tdPt = builder.GetPointFor(GetPointA());
        PointF tdPt2 = builder.GetPointFor(GetPointB());
        PointF tdPt3 = builder.GetPointFor(GetPointC());
        target.__n0e5adb02bc38ca699b6bf8d1(new QuadShape(builder.GetCurrentPoint(), tdPt, tdPt2, tdPt3));
        builder.__n700b0e67a83eeff91b45a94f(tdPt3);
    }

    internal NamedValue2 GetPointA()
    {
        return pointA;
    }

    internal void SetPointA(NamedValue2 value)
    {
        pointA = value;
    }

    internal NamedValue2 GetPointB()
    {
        return pointB;
    }

    internal void SetPointB(NamedValue2 value)
    {
        pointB = value;
    }

    internal NamedValue2 GetPointC()
    {
        return pointC;
    }

    internal void SetPointC(NamedValue2 value)
    {
        pointC = value;
    }
}
