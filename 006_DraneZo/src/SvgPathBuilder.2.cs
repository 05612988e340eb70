/*
 * Builds path data text from drawing calls. While lastPoint is unset, a command writes its
 * absolute form and its points as given. Once a point is recorded, commands switch to their second
 * form and points are written as offsets from lastPoint. ClosePath and Clear unset lastPoint, so
 * the next figure starts absolute again, and ToPathString returns the text gathered so far.
 */
using System.Drawing;
using System.Text;

internal sealed class SvgPathBuilder : IPathWriter2
{
    private PointF? lastPoint;

    private readonly StringBuilder builder = new StringBuilder();

    public SvgPathBuilder()
    {
    }

    public void ClosePath()
    {
        this.builder.Append('Z');
        // Clearing the point after 'Z' makes the next StartFigure emit 'M' and absolute
        // coordinates.
        this.lastPoint = default(PointF?);
    }

    public void StartFigure(PointF point)
    {
        // Example: on a fresh builder, StartFigure at (10,20) writes "M10,20 "; a second
        // StartFigure at (15,20) without ClosePath writes "m5,0 ".
        this.builder.Append(!this.lastPoint.HasValue ? 'M' : 'm');
        this.AppendPoint(point);
        this.lastPoint = point;
    }

    public void MoveTo(PointF point)
    {
        this.builder.Append(!this.lastPoint.HasValue ? StringTable.Get(-293089357) : StringTable.Get(-293242149));
        this.AppendPoint(point);
        this.lastPoint = point;
    }

    public void AddRectangle(RectangleF rect)
    {
        // The corners go top-left, top-right, bottom-right, bottom-left; if the builder already
        // has a current point, even the first corner is written relative to it.
        this.StartFigure(new PointF(rect.Left, rect.Top));
        this.MoveTo(new PointF(rect.Right, rect.Top));
        this.MoveTo(new PointF(rect.Right, rect.Bottom));
        this.MoveTo(new PointF(rect.Left, rect.Bottom));
        this.ClosePath();
    }

    public void QuadraticTo(PointF control, PointF end)
    {
        this.builder.Append(!this.lastPoint.HasValue ? StringTable.Get(-293089325) : StringTable.Get(-293091158));
        this.AppendPoint(control);
        // Both points are offset from the same previous point, because lastPoint is updated only
        // after both have been written.
        this.AppendPoint(end);
        this.lastPoint = end;
    }

    public void CubicTo(PointF control1, PointF control2, PointF end)
    {
        this.builder.Append(!this.lastPoint.HasValue ? StringTable.Get(-293089397) : StringTable.Get(-293242157));
        this.AppendPoint(control1);
        this.AppendPoint(control2);
        this.AppendPoint(end);
        this.lastPoint = end;
    }

    public void Clear()
    {
        // Length is set to zero before Capacity, because StringBuilder rejects a capacity smaller
        // than the current length.
        this.builder.Length = 0;
        this.builder.Capacity = 0;
        this.lastPoint = default(PointF?);
    }

    public string ToPathString()
    {
        return this.builder.ToString();
    }

    private void AppendPoint(PointF point)
    {
        point = this.ToRelative(point);
        // Each coordinate is formatted with the culture from InvariantCultureHolder, a ','
        // separates X from Y, and a trailing space ends every point.
        this.builder.Append(point.X.ToString(InvariantCultureHolder.Culture));
        this.builder.Append(',');
        this.builder.Append(point.Y.ToString(InvariantCultureHolder.Culture));
        this.builder.Append(' ');
    }

    private PointF ToRelative(PointF point)
    {
        // With no current point, the coordinates pass through unchanged.
        if (!this.lastPoint.HasValue)
        {
            return point;
        }
        return new PointF(point.X - this.lastPoint.Value.X, point.Y - this.lastPoint.Value.Y);
    }
}
