/*
 * Tracks the current pen point while forwarding move, line and cubic-curve commands to a print
 * session, so relative "By" commands resolve against the last point reached. Each method returns
 * the same cursor for chaining, and the CssValue overloads cast to float and delegate.
 */
using System.Drawing;

internal sealed class PathCursor {
    private IPrintSession session;

    /// <summary>
    /// Last point reached; it is (0,0) until the first command, so an early relative call offsets
    /// from the origin.
    /// </summary>
    private PointF current;
    private PathCursor(IPrintSession target) {
        session = target;
    }
public static PathCursor Create(IPrintSession target) {
        return new PathCursor(target);
    }
public PathCursor MoveTo(CssValue x, CssValue y) {
        return MoveTo((float)x, (float)y);
    }
public PathCursor MoveTo(float x, float y) {
        current = new PointF(x, y);
        session.MoveTo(current);
        return this;
    }
/// <summary>
/// Example: current (10,5) with delta (2,-1) moves to (12,4).
/// </summary>
public PathCursor MoveBy(PointF delta) {
        return MoveTo(current.X + delta.X, current.Y + delta.Y);
    }
public PathCursor LineTo(CssValue x, CssValue y) {
        return LineTo((float)x, (float)y);
    }
public PathCursor LineTo(float x, float y) {
        current = new PointF(x, y);
        session.LineTo(current);
        return this;
    }
public PathCursor LineBy(float dx, float dy) {
        return LineTo(current.X + dx, current.Y + dy);
    }
public PathCursor CurveTo(CubicBezier2 curve) {
        return CurveTo(curve.Start.X, curve.Start.Y, curve.FirstControl.X, curve.FirstControl.Y, curve.SecondControl.X, curve.SecondControl.Y, curve.End.X, curve.End.Y);
    }
public PathCursor CurveTo(CssValue x0, CssValue y0, CssValue x1, CssValue y1, CssValue x2, CssValue y2, CssValue x3, CssValue y3) {
        return CurveTo((float)x0, (float)y0, (float)x1, (float)y1, (float)x2, (float)y2, (float)x3, (float)y3);
    }
public PathCursor CurveTo(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3) {
        // If the curve starts away from the current point, the session first gets a MoveTo to that
        // start; the stored point is updated only to the end point.
        if (current != new PointF(x0, y0)) {
            session.MoveTo(new PointF(x0, y0));
        }
        session.CurveTo(new PointF(x1, y1), new PointF(x2, y2), new PointF(x3, y3));
        current = new PointF(x3, y3);
        return this;
    }
public PathCursor CurveBy(CssValue dx0, CssValue dy0, CssValue dx1, CssValue dy1, CssValue dx2, CssValue dy2, CssValue dx3, CssValue dy3) {
        return CurveBy((float)dx0, (float)dy0, (float)dx1, (float)dy1, (float)dx2, (float)dy2, (float)dx3, (float)dy3);
    }
/// <summary>
/// The curve starts at the current point, so no extra MoveTo is sent; all three remaining points
/// are offsets from it.
/// </summary>
public PathCursor CurveBy(float dx1, float dy1, float dx2, float dy2, float dx3, float dy3) {
        return CurveTo(current.X, current.Y, current.X + dx1, current.Y + dy1, current.X + dx2, current.Y + dy2, current.X + dx3, current.Y + dy3);
    }
/// <summary>
/// The start point is offset too, so any non-zero dx0 or dy0 triggers the MoveTo in CurveTo.
/// </summary>
public PathCursor CurveBy(float dx0, float dy0, float dx1, float dy1, float dx2, float dy2, float dx3, float dy3) {
        return CurveTo(current.X + dx0, current.Y + dy0, current.X + dx1, current.Y + dy1, current.X + dx2, current.Y + dy2, current.X + dx3, current.Y + dy3);
    }
}
