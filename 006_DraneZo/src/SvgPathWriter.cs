/// <summary>
/// Turns a GraphicsPath2 into SVG path data by visiting its figures and segments and appending
/// commands to a shared builder. GetPath starts a new builder, so calls must not overlap; EnterDwp
/// marks a figure start so its first segment emits a move, and LeaveDwp appends a close command for
/// closed figures.
/// </summary>
internal sealed class SvgPathWriter: NodeVisitor8 {

    private System.Text.StringBuilder builder;
    private bool startFigure;

    [SkipPort(true)]
    internal string GetPath(GraphicsPath2 path) {
        builder = new System.Text.StringBuilder();
        if (path.GetFillRule () == System.Drawing.Drawing2D.FillMode.Winding) {
            builder.Append(StringDecoder2.GetString(1581227149));
        }

        path.Accept (this);
        // Every point ends in a space, so the final trailing space is trimmed.
        return builder.ToString ().TrimEnd (' ');
    }

    public override void EnterDwp (ClosedPath path) {
        startFigure = true;
    }

    public override void LeaveDwp (ClosedPath path) {
        if (path.IsClosed ()) {
            builder.Append(StringDecoder2.GetString(1580884619));
        }
    }

    public override void VisitUby (PointPath path) {
        if (path.GetPoints ().Count <= 0) {
            return;
        }

        int start = 0;
        // Only the first point of a new figure becomes a move; the rest, and all points of later
        // segments, become lines, so two points in a new figure give M and then L.
        if (startFigure) {
            MoveTo(path.GetPoints ()[start++]);
            startFigure = false;
        }

        for (int index = start; index < path.GetPoints ().Count; index++) {
            LineTo(path.GetPoints ()[index]);
        }
    }

    public override void VisitWzo (PathShape3 shape) {
        // A curve first moves or draws a line to its start point, then emits C with both control
        // points and the end point.
        if (startFigure) {
            MoveTo(shape.GetGeometry ().GetStartPoint ());
            startFigure = false;
        } else {
            LineTo(shape.GetGeometry ().GetStartPoint ());
        }

        var points = new System.Drawing.PointF[3];
        points[0] = shape.GetGeometry ().GetControlPoint1 ();
        points[1] = shape.GetGeometry ().GetControlPoint2 ();
        points[2] = shape.GetGeometry ().GetEndPoint ();
        CurveTo(points);
    }

    private void MoveTo(System.Drawing.PointF point) {
        builder.Append('M');
        AppendPoint(point);
    }

    private void LineTo(System.Drawing.PointF point) {
        builder.Append('L');
        AppendPoint(point);
    }

    private void CurveTo(System.Drawing.PointF[] points) {
        builder.Append('C');
        for (int index = 0; index < points.Length; index++) {
            AppendPoint(points[index]);
        }
    }

    private void AppendPoint(System.Drawing.PointF point) {
        builder.Append(ValueConverter5.FormatFloatClamped (point.X));
        builder.Append(',');
        builder.Append(ValueConverter5.FormatFloatClamped (point.Y));
        builder.Append(' ');
    }
}
