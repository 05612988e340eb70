/// <summary>
/// Relays path commands to a print session target, first mapping every point through the optional
/// transform. It remembers the last end point so that quadratic segments can be turned into cubic
/// curves for the target's CurveTo. The transform can be changed at any time through
/// SetPointTransform, and null passes points unchanged.
/// </summary>
internal sealed class PathPointTracker : IPathSink {
    /// <summary>
    /// Holds the last transformed end point. It stays null until the first move, line or curve, so
    /// a QuadraticTo before any of them throws InvalidOperationException on .Value.
    /// </summary>
    private System.Nullable<System.Drawing.PointF> lastPoint;
    private IPrintSession target;
    private IPathBuilder4 pointTransform;

    public PathPointTracker(IPrintSession target) {
        SetTarget(target);
    }

    internal IPrintSession GetTarget() {
        return target;
    }

    private void SetTarget(IPrintSession value) {
        target = value;
    }

    internal IPathBuilder4 GetPointTransform() {
        return pointTransform;
    }

    internal void SetPointTransform(IPathBuilder4 value) {
        pointTransform = value;
    }

    public void BeginPath() {
        // Starting a path does not clear lastPoint.
        GetTarget().__n503909506a0734acbabc1e86();
    }

    public void LineTo(System.Drawing.PointF point) {
        if (GetPointTransform() != null) {
            point = GetPointTransform().TransformPoint(point);
        }

        GetTarget().LineTo(point);
        lastPoint = new System.Nullable<System.Drawing.PointF>(point);
    }

    public void MoveTo(System.Drawing.PointF point) {
        if (GetPointTransform() != null) {
            point = GetPointTransform().TransformPoint(point);
        }

        GetTarget().MoveTo(point);
        lastPoint = new System.Nullable<System.Drawing.PointF>(point);
    }

    public void QuadraticTo(System.Drawing.PointF control, System.Drawing.PointF end) {
        if (GetPointTransform() != null) {
            control = GetPointTransform().TransformPoint(control);
            end = GetPointTransform().TransformPoint(end);
        }

        // The last point, the control and the end are all already transformed, so the conversion
        // works in target coordinates.
        System.Drawing.PointF[] controls = GeometryHelper4.GetBezierControlPoints(lastPoint.Value, control, end);
        GetTarget().CurveTo(controls[0], controls[1], end);
        lastPoint = new System.Nullable<System.Drawing.PointF>(end);
    }

    public void BezierTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end) {
        if (GetPointTransform() != null) {
            control1 = GetPointTransform().TransformPoint(control1);
            control2 = GetPointTransform().TransformPoint(control2);
            end = GetPointTransform().TransformPoint(end);
        }

        GetTarget().CurveTo(control1, control2, end);
        lastPoint = new System.Nullable<System.Drawing.PointF>(end);
    }
}
