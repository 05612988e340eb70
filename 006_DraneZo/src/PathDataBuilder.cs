/// <summary>
/// Builds path text one command at a time. The first command after construction, Clear or BeginPath
/// writes its points as given. Each later command writes its points relative to the previous
/// command's end point. GetPathData returns the text accumulated so far.
/// </summary>
internal sealed class PathDataBuilder : IPathSink {
    private System.Nullable<System.Drawing.PointF> lastPoint;
    private readonly System.Text.StringBuilder pathData = new System.Text.StringBuilder();
    public PathDataBuilder() {
    }
    public void BeginPath() {
        // Appending 'Z' and forgetting the last point makes the next command absolute again,
        // because every point-writing step checks lastPoint.
        pathData.Append('Z');
        lastPoint = null;
    }
    public void MoveTo(System.Drawing.PointF point) {
        // Example: on a fresh builder, MoveTo(10,20) writes "M10,20 ", and a following
        // MoveTo(15,25) writes "m5,5 ".
        pathData.Append((!lastPoint.HasValue) ? 'M' : 'm');
        AppendPoint(point);
        lastPoint = point;
    }
    public void LineTo(System.Drawing.PointF point) {
        pathData.Append((!lastPoint.HasValue) ? StringDecoder2.GetString(1580565978) : StringDecoder2.GetString(1580665441));
        AppendPoint(point);
        lastPoint = point;
    }
    public void AddRectangle(System.Drawing.RectangleF rect) {
        MoveTo(new System.Drawing.PointF(rect.Left, rect.Top));
        LineTo(new System.Drawing.PointF(rect.Right, rect.Top));
        LineTo(new System.Drawing.PointF(rect.Right, rect.Bottom));
        LineTo(new System.Drawing.PointF(rect.Left, rect.Bottom));
        // Closes the rectangle, so the next command starts absolute rather than relative to the
        // bottom-left corner.
        BeginPath();
    }
    public void QuadraticTo(System.Drawing.PointF p1, System.Drawing.PointF p2) {
        pathData.Append((!lastPoint.HasValue) ? StringDecoder2.GetString(1580566010) : StringDecoder2.GetString(1580565555));
        // All points are taken relative to the point before the call, because lastPoint moves to
        // the end point only after they are written.
        AppendPoint(p1);
        AppendPoint(p2);
        lastPoint = p2;
    }
    public void BezierTo(System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3) {
        pathData.Append((!lastPoint.HasValue) ? StringDecoder2.GetString(1580565778) : StringDecoder2.GetString(1580665465));
        AppendPoint(p1);
        AppendPoint(p2);
        AppendPoint(p3);
        lastPoint = p3;
    }
    public void Clear() {
        pathData.Length = 0;
        // Length must be zeroed first, because setting Capacity below the current Length throws.
        pathData.Capacity = 0;
        lastPoint = null;
    }
    public string GetPathData() {
        return pathData.ToString();
    }
    private void AppendPoint(System.Drawing.PointF point) {
        point = ToRelative(point);
        pathData.Append(point.X.ToString(Resources2.Culture));
        pathData.Append(',');
        pathData.Append(point.Y.ToString(Resources2.Culture));
        pathData.Append(' ');
    }
    private System.Drawing.PointF ToRelative(System.Drawing.PointF point) {
        if (!lastPoint.HasValue)
            return point;
        return new System.Drawing.PointF(point.X - lastPoint.Value.X, point.Y - lastPoint.Value.Y);
    }
}
