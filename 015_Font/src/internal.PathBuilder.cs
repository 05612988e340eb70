/// <summary>
/// Appends path segments for charstring drawing operators to the renderer's text state. The current
/// point lives in the state's blend-mode Interval, with low as x and high as y. Each operation
/// updates that point in untransformed coordinates, then transforms the result by the state matrix
/// before adding the segment to the settings' segment list. AddClosePath looks back through that
/// list for the most recent Point2D.
/// </summary>
internal sealed class PathBuilder
{
    /// <summary>
    /// Adds dx and dy to the current point, e.g. (10,20) with dx 5 and dy -3 gives (15,17) before
    /// the transform. The result is stored as a Point2D, the type AddClosePath searches for.
    /// </summary>
    public static Point2D AddRelativeMoveTo(CharStringContext context, double dx, double dy)
    {
        TextRenderState state = context.GetRenderer().GetTextState();
        state.SetBlendMode(new Interval(state.GetBlendMode().GetLow() + dx, state.GetBlendMode().GetHigh() + dy));
        double x, y;
        state.GetMatrix().Transform(state.GetBlendMode().GetLow(), state.GetBlendMode().GetHigh(), out x, out y);
        Point2D point = new Point2D(x, y);
        state.GetSettings().GetSegments().Add(point);
        return point;
    }
    /// <summary>
    /// Sets the current point absolutely and stores a LineSegment, so AddClosePath does not take
    /// this point as a start point.
    /// </summary>
    public static LineSegment AddMoveTo(CharStringContext context, double px, double py)
    {
        TextRenderState state = context.GetRenderer().GetTextState();
        state.SetBlendMode(new Interval(px, py));
        double x, y;
        state.GetMatrix().Transform(state.GetBlendMode().GetLow(), state.GetBlendMode().GetHigh(), out x, out y);
        LineSegment segment = new LineSegment(x, y);
        state.GetSettings().GetSegments().Add(segment);
        return segment;
    }
    public static LineSegment AddRelativeLineTo(CharStringContext context, double dx, double dy)
    {
        TextRenderState state = context.GetRenderer().GetTextState();
        state.SetBlendMode(new Interval(state.GetBlendMode().GetLow() + dx, state.GetBlendMode().GetHigh() + dy));
        double x, y;
        state.GetMatrix().Transform(state.GetBlendMode().GetLow(), state.GetBlendMode().GetHigh(), out x, out y);
        LineSegment segment = new LineSegment(x, y);
        state.GetSettings().GetSegments().Add(segment);
        return segment;
    }
    /// <summary>
    /// Each control point is relative to the one before it: from (0,0) with deltas (10,0), (10,10)
    /// and (0,10) the points are (10,0), (20,10) and (20,20). The last one becomes the new current
    /// point, and all three are transformed.
    /// </summary>
    public static AffineTransform AddCurveTo(CharStringContext context, double dx1, double dy1, double dx2, double dy2, double dx3, double dy3)
    {
        TextRenderState state = context.GetRenderer().GetTextState();
        double x1 = state.GetBlendMode().GetLow() + dx1;
        double y1 = state.GetBlendMode().GetHigh() + dy1;
        double x2 = x1 + dx2;
        double y2 = y1 + dy2;
        double x3 = x2 + dx3;
        double y3 = y2 + dy3;
        state.SetBlendMode(new Interval(x3, y3));
        double tx1, ty1, tx2, ty2, tx3, ty3;
        state.GetMatrix().Transform(x1, y1, out tx1, out ty1);
        state.GetMatrix().Transform(x2, y2, out tx2, out ty2);
        state.GetMatrix().Transform(x3, y3, out tx3, out ty3);
        AffineTransform curve = new AffineTransform(tx1, ty1, tx2, ty2, tx3, ty3);
        state.GetSettings().GetSegments().Add(curve);
        return curve;
    }
    /// <summary>
    /// Appends a PathOperation at the already transformed coordinates of the latest Point2D and
    /// leaves the current point unchanged. If no Point2D exists, nothing is added and null is
    /// returned.
    /// </summary>
    internal static PathOperation AddClosePath(CharStringContext context)
    {
        TextRenderState state = context.GetRenderer().GetTextState();
        PathOperation operation = null;
        for (int index = state.GetSettings().GetSegments().Count - 1; index >= 0; index--)
        {
            if (state.GetSettings().GetSegments()[index] is Point2D)
            {
                Point2D point = (Point2D)state.GetSettings().GetSegments()[index];
                operation = new PathOperation(point.X(), point.Y());
                state.GetSettings().GetSegments().Add(operation);
                break;
            }
        }
        return operation;
    }
}
