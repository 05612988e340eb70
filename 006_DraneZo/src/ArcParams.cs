/*
 * Holds an arc's geometry as plain get/set pairs with no checks: start, center and end points,
 * radius, start and sweep angles, and stroke width. FromLayout fills a new instance from a
 * NumericHelper by reading three points and then four numbers.
 */
using System.Drawing;

internal sealed class ArcParams : ShapeBase
{
    private PointF startPoint;
    private PointF centerPoint;
    private PointF endPoint;
    private double radius;
    private double startAngle;
    private double sweepAngle;
    private double strokeWidth;

    public PointF GetStartPoint() => startPoint;
    public void SetStartPoint(PointF value) => startPoint = value;
    public PointF GetCenterPoint() => centerPoint;
    public void SetCenterPoint(PointF value) => centerPoint = value;
    public PointF GetEndPoint() => endPoint;
    public void SetEndPoint(PointF value) => endPoint = value;
    public double GetRadius() => radius;
    public void SetRadius(double value) => radius = value;
    public double GetStartAngle() => startAngle;
    public void SetStartAngle(double value) => startAngle = value;
    public double GetSweepAngle() => sweepAngle;
    public void SetSweepAngle(double value) => sweepAngle = value;
    public double GetStrokeWidth() => strokeWidth;
    public void SetStrokeWidth(double value) => strokeWidth = value;

    /// <summary>
    /// The same two call chains repeat, so the call order alone decides which value goes into which
    /// field: the first three point reads go to start, center and end, and the four number reads go
    /// to radius, start angle, sweep and stroke width.
    /// </summary>
    public static ArcParams FromLayout(NumericHelper source)
    {
        ArcParams result = new ArcParams();
        result.SetStartPoint(source.eide().dxys());
        result.SetCenterPoint(source.eide().dxys());
        result.SetEndPoint(source.eide().dxys());
        result.SetRadius(source.eidf().evbo());
        result.SetStartAngle(source.eidf().evbo());
        result.SetSweepAngle(source.eidf().evbo());
        result.SetStrokeWidth(source.eidf().evbo());
        return result;
    }
}
