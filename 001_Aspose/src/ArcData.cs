/*
 * Models an elliptical arc by its bounding box (origin and size), start angle and sweep angle in
 * degrees, and turns it into cubic Bezier segments. BuildBezierSegments cuts the sweep into pieces
 * of at most 45 degrees and passes each one to BuildSegment. BuildSegment maps the true angles to
 * the ellipse's parametric angles through ToParametricAngle and places end and control points with
 * PointOnArc. Every point is computed from the current fields on each call, so the setters must
 * run before any geometry method.
 */
using System;
using System.Drawing;

internal sealed class ArcData : IDrawable2
{
    private PointF origin;

    private SizeF size;

    /// <summary>
    /// StartAngel
    /// </summary>
    private float startAngle;

    /// <summary>
    /// SweepAngle
    /// </summary>
    private float sweepAngle;

    public ArcData()
    {
    }

    /// <summary>
    /// The angle is negated before conversion. Together with the subtraction of the sine in
    /// PointOnArc, this makes a positive angle move toward larger Y.
    /// </summary>
    public PointF GetStartPoint()
    {
        return PointOnArc((float)AngleConverter.ToRadians(-GetStartAngle()));
    }

    public PointF GetEndPoint()
    {
        // The end lies at start plus sweep, with both negated the same way as in GetStartPoint.
        return PointOnArc((float)AngleConverter.ToRadians(-GetStartAngle() + -GetSweepAngle()));
    }

    /// <summary>
    /// 生成八个段的bezie路径
    /// </summary>
    public BezierSegment[] BuildBezierSegments()
    {
        //最多每45度分一段
        float step = 45;
        float sweep = -GetSweepAngle();
        if (sweep < 0)
            step = -step;
        // Example: a sweep angle of 100 gives sweep -100 and step -45, so (int)2.22 + 1 = 3
        // segments of -45, -45 and -10. An exact multiple such as 90 gives a third segment with
        // zero sweep. The cap of 8 limits coverage to 360 degrees.
        int segmentCount = (int)(sweep / step) + 1;
        segmentCount = Math.Min(segmentCount, 8);
        var segments = new BezierSegment[segmentCount];
        float start = -GetStartAngle();
        float current = start;
        //图形扫描方向不会1度1度性的扫描，只会扫描至下一个起始角度
        for (int index = 0; index < segmentCount; index++)
        {
            // Each piece takes a full step unless less remains before the end angle start + sweep,
            // and it keeps the sign of step.
            float segmentSweep = Math.Sign(step) * Math.Min(Math.Abs(step), Math.Abs(start + sweep - current));
            segments[index] = BuildSegment(current, segmentSweep);
            current = current + segmentSweep;
        }
        return segments;
    }

    /// <summary>
    ///  生成单个段的bezie路径
    /// </summary>
    /// <param name="start">起点</param>
    /// <param name="sweep">扫描角度</param>
    private BezierSegment BuildSegment(float start, float sweep)
    {
        // Both angles arrive in degrees and are converted here, so callers must not pass radians.
        start = (float)AngleConverter.ToRadians(start);
        sweep = (float)AngleConverter.ToRadians(sweep);

        float factor;
        var startParam = ToParametricAngle(start);
        var endParam = ToParametricAngle(start + sweep);
        var delta = endParam - startParam;

        float halfDelta = delta / 2;
        // Control-arm length for an elliptical arc of parametric span delta. For a circle and
        // delta = pi/4: tan(pi/8)^2 * 3 = 0.515, sqrt(4.515) - 1 = 1.125, /3 = 0.375, times
        // sin(pi/4) gives 0.265.
        factor = (float)(Math.Sin(delta) * (Math.Sqrt(4 + 3 * Math.Pow(Math.Tan(halfDelta), 2)) - 1) / 3);

        BezierSegment path = new BezierSegment();

        //起点
        PointF location;
        // The slots hold start (TopLeft), end (BottomRight), first control (TopRight) and second
        // control (BottomLeft).
        path.TopLeft(PointOnArc(start));

        //终点
        path.BottomRight(PointOnArc(start + sweep));

        //控制点
        location = path.TopLeft(); //起点
        SizeF halfSize = GetHalfSize();
        // The point on the arc is (cx + a cos t, cy - b sin t), so its tangent is (-a sin t, -b
        // cos t). The first control point is the start plus factor times this tangent, and the
        // second is the end minus it.
        location.X = location.X - factor * halfSize.Width * (float)Math.Sin(startParam);
        path.TopRight(new PointF(location.X, location.Y - factor * halfSize.Height * (float)Math.Cos(startParam)));

        location = path.BottomRight(); //终点
        halfSize = GetHalfSize();
        location.X = location.X + factor * halfSize.Width * (float)Math.Sin(endParam);
        path.BottomLeft(new PointF(location.X, location.Y + factor * halfSize.Height * (float)Math.Cos(endParam)));

        return path;
    }

    /// <summary>
    /// 角度->坐标
    /// </summary>
    internal PointF PointOnArc(float angle)
    {
        // The true angle becomes a parametric angle first, so the returned point lies on the ray
        // at the requested angle even for a non-circular ellipse.
        float parametric = ToParametricAngle(angle);
        return new PointF(GetCenter().X + GetHalfSize().Width * (float)Math.Cos(parametric), GetCenter().Y - GetHalfSize().Height * (float)Math.Sin(parametric));
    }

    /// <summary>
    /// 真实角度->椭圆参数角度
    /// </summary>
    /// <param name="angle">真实角度</param>
    /// <returns>参数角度</returns>
    private float ToParametricAngle(float angle)
    {
        // Example: half size 100 by 50 and an angle of 45 degrees give atan2(0.707/50, 0.707/100),
        // which is about 63.4 degrees. PointOnArc then yields (cx + 44.7, cy - 44.7), which lies
        // on the 45-degree ray.
        return (float)Math.Atan2(1 / GetHalfSize().Height * Math.Sin(angle),
            1 / GetHalfSize().Width * Math.Cos(angle));
    }

    public PointF GetOrigin()
    {
        return origin;
    }

    public void SetOrigin(PointF value)
    {
        origin = value;
    }

    public SizeF GetSize()
    {
        return size;
    }

    public void SetSize(SizeF value)
    {
        size = value;
    }

    /// <summary>
    /// StartAngel
    /// </summary>
    public float GetStartAngle()
    {
        return startAngle;
    }

    public void SetStartAngle(float value)
    {
        startAngle = value;
    }

    /// <summary>
    /// SweepAngel
    /// </summary>
    public float GetSweepAngle()
    {
        return sweepAngle;
    }

    public void SetSweepAngle(float value)
    {
        sweepAngle = value;
    }

    /// <summary>
    /// 半轴大小
    /// </summary>
    public SizeF GetHalfSize()
    {
        // Semi-axes: half the width and height of the bounding box.
        return new SizeF(GetSize().Width / 2, GetSize().Height / 2);
    }

    /// <summary>
    /// 中心坐标
    /// </summary>
    public PointF GetCenter()
    {
        // The origin is the box's top-left corner. Example: origin (10, 20) and size 100 by 50
        // give centre (60, 45).
        return new PointF(GetOrigin().X + GetHalfSize().Width, GetOrigin().Y + GetHalfSize().Height);
    }

    public override void WriteTo(ShapeVisitor visitor)
    {
        // Double dispatch: the visitor chooses its handling from the ArcData overload of Enter.
        visitor.Enter(this);
    }

    public override void WriteToTextWriter(System.IO.TextWriter writer)
    {
        writer.WriteLine(StringTable.xjd(-301240259));
    }
}
