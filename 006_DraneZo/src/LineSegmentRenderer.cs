/*
 * Binds a segment between two stored ValuePair6 positions into a ClosedPath.
 */
using System.Drawing;

internal sealed class LineSegmentRenderer : IRenderBinder
{
    internal ValuePair6 GetStartPoint()
    {
        return startPoint;
    }

    internal void SetStartPoint(ValuePair6 value)
    {
        startPoint = value;
    }

    internal ValuePair6 GetEndPoint()
    {
        return endPoint;
    }

    internal void SetEndPoint(ValuePair6 value)
    {
        endPoint = value;
    }

    /// <summary>
    /// Both points are resolved through the paint state, and the shape starts at the current
    /// origin. Moving the origin to the end point lets the next binder continue from there.
    /// </summary>
    public void Bind(IPaintState state, ClosedPath path)
    {
        PointF pointF = state.GetPosition(startPoint);
        PointF pointF2 = state.GetPosition(endPoint);
        PathShape3 shape = new PathShape3(state.GetOrigin(), pointF, pointF2);
        path.AddChild(shape);
        state.SetOrigin(pointF2);
    }

    private ValuePair6 startPoint;

    private ValuePair6 endPoint;
}
