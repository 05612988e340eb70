/*
 * Sums a path's length by walking its segments while tracking the current point and subpath start;
 * ComputeLength resets the total before each walk, so instances can be reused.
 */
using System.Drawing;
using System.Linq;

/// <summary>
/// Walks a path's segments and sums up their lengths.
/// </summary>
internal sealed class PathLengthCalculator : SvgPathWalker
{
    private PointF currentPoint;
    private PointF startPoint;
    private double length;

    internal float ComputeLength(SvgPathSegList segments)
    {
        length = 0d;
        Begin(segments.ToList<PathSeg>());
        return (float)Measurement.CreateHzmSixth(length).bbms(TagKind.Option15);
    }

    protected override void OnMoveTo(PointF point)
    {
        currentPoint = point;
        // A move adds no length but starts a subpath that the close step returns to.
        startPoint = point;
    }

    protected override void OnLineTo(PointF point)
    {
        length += GeometryHelpers.Distance(currentPoint, point);
        currentPoint = point;
    }

    protected override void __n503909506a0734acbabc1e86()
    {
        // Closing adds the distance back to the subpath start: move (0,0), line (3,4), close gives
        // 5 + 5 = 10.
        length += GeometryHelpers.Distance(currentPoint, startPoint);
        currentPoint = startPoint;
    }

    protected override void OnCurveTo(PointF control1, PointF control2, PointF end)
    {
        length += GeometryHelpers.ApproximateCurveLength(currentPoint, control1, control2, end);
        currentPoint = end;
    }
}
