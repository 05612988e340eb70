/// <summary>
/// Wraps another renderer and shifts geometry by the top-left corner of the label's bounds before
/// passing it on: path points are replaced in the path's own list, and text gets an offset
/// location.
/// </summary>
internal sealed class OffsetTransform : PdfHtmlRenderer {
    private readonly LabelShape2 label;

    public OffsetTransform(PdfHtmlRenderer inner, LabelShape2 shape) : base(inner) {
        label = shape;
    }

    public override void VisitUby(PointPath path) {
        System.Collections.Generic.List<System.Drawing.PointF> points = path.GetPoints();
        points[0] = Offset(points[0]);
        points[1] = Offset(points[1]);
        // The first two points are always shifted; points 2 and 3 are shifted only when the path
        // holds more than two points.
        if (path.GetPoints().Count > 2) {
            points[2] = Offset(points[2]);
            points[3] = Offset(points[3]);
        }

        base.VisitUby(path);
    }

    public override void VisitZkg(TextBlock2 text) {
        System.Drawing.RectangleF bounds = label.GetBounds();
        System.Drawing.PointF location = text.GetLocation();
        // The bounds are read on each call, so a label moved between visits shifts later text by
        // its new position.
        text.SetLocation(new System.Drawing.PointF(bounds.X + location.X, bounds.Y + location.Y));
        base.VisitZkg(text);
    }

    /// <summary>
    /// Adds the bounds' X and Y to the point, e.g. (5,5) with bounds at (10,20) becomes (15,25).
    /// </summary>
    private System.Drawing.PointF Offset(System.Drawing.PointF point) {
        System.Drawing.RectangleF bounds = label.GetBounds();
        return new System.Drawing.PointF(point.X + bounds.X, point.Y + bounds.Y);
    }
}
