/*
 * Models an elliptical arc inscribed in a bounding rectangle, given by a start angle and a signed
 * sweep in degrees, and turns it into cubic Bézier segments. The radii are half the rectangle's
 * size, and the center is the location plus the radii. Every point is found by converting a degree
 * angle to radians and then to the ellipse's parametric angle, so it lies where the ray from the
 * center at that angle meets the ellipse. GetSegments splits the sweep into steps no wider than a
 * limit, and CreateSegment fits one cubic to each step.
 */
using System;
using System.Drawing;

internal sealed class ArcGeometry2
{
    /// <summary>
    /// Top-left corner and size of the bounding rectangle; the parameterless constructor leaves
    /// both empty.
    /// </summary>
    private PointF _location = PointF.Empty;
    private SizeF _size = SizeF.Empty;
    /// <summary>
    /// Both angles are in degrees; a negative sweep runs the arc the other way.
    /// </summary>
    private double _startAngle;
    private double _sweepAngle;
    public ArcGeometry2()
    {
    }

    public ArcGeometry2(RectangleF bounds, double startAngle, double sweepAngle)
    {
        _location = bounds.Location;
        _size = bounds.Size;
        _startAngle = startAngle;
        _sweepAngle = sweepAngle;
    }

    public PointF GetStartPoint()
    {
        return GetPointAtAngle(AngleHelper.ToRadians(GetStartAngle()));
    }

    public PointF GetEndPoint()
    {
        return GetPointAtAngle(AngleHelper.ToRadians(GetStartAngle() + GetSweepAngle()));
    }

    public CubicCurve[] GetSegments()
    {
        return GetSegments(45);
    }

    public CubicCurve[] GetSegments(float maxSegmentAngle)
    {
        // The step count is the sweep divided by the limit, rounded up: a sweep of 100 with limit
        // 45 gives 2, plus 1 for the remainder of 10, so 3.
        int count = (int) (Math.Abs(GetSweepAngle()) / maxSegmentAngle);
        if (GetSweepAngle() % maxSegmentAngle != 0)
        {
            count++;
        }

        // Caps the count at one full turn (8 steps at 45), so any sweep beyond 360 degrees yields
        // segments covering only 360.
        count = Math.Min(count, (int) (360f / maxSegmentAngle));
        CubicCurve[] segments = new CubicCurve[count];
        double angle = GetStartAngle();
        var direction = Math.Sign(GetSweepAngle());
        for (int i = 0; i < count; i++)
        {
            // Each step is the limit or whatever remains to the end angle, signed by the sweep
            // direction: start 0 with sweep 100 gives steps 45, 45 and 10, and a zero sweep gives
            // an empty array.
            var step = Math.Min(maxSegmentAngle, Math.Abs(GetStartAngle() + GetSweepAngle() - angle));
            step *= direction;
            segments[i] = CreateSegment(angle, step);
            angle += step;
        }

        return segments;
    }

    private CubicCurve CreateSegment(double startAngle, double sweepAngle)
    {
        startAngle = AngleHelper.ToRadians(startAngle);
        sweepAngle = AngleHelper.ToRadians(sweepAngle);
        double alpha;
        // Works in parametric angles so the control points follow the ellipse's tangent rather
        // than a circle's.
        double eta1 = ToEllipseAngle(startAngle);
        double eta2 = ToEllipseAngle(startAngle + sweepAngle);
        var delta = eta2 - eta1;
        var halfDelta = delta / 2;
        // Alpha scales the tangent length for a segment spanning delta; for a 90 degree segment of
        // a circle, tan(45°)=1 gives (√7−1)/3 ≈ 0.549.
        alpha = Math.Sin(delta) * (Math.Sqrt(4 + 3 * Math.Pow(Math.Tan(halfDelta), 2)) - 1) / 3;
        CubicCurve curve = default(CubicCurve);
        curve.SetStart(GetPointAtAngle(startAngle));
        curve.SetEnd(GetPointAtAngle(startAngle + sweepAngle));
        PointF start = curve.GetStart();
        // The first control point moves forward from the start along the derivative (−rx·sin η1,
        // ry·cos η1); the second moves back from the end along the derivative at η2.
        var control1X = (float) (start.X - alpha * GetRadii().Width * Math.Sin(eta1));
        var control1Y = (float) (curve.GetStart().Y + alpha * GetRadii().Height * Math.Cos(eta1));
        curve.SetControl1(new PointF(control1X, control1Y));
        PointF end = curve.GetEnd();
        var control2X = (float) (end.X + alpha * GetRadii().Width * Math.Sin(eta2));
        var control2Y = (float) (curve.GetEnd().Y - alpha * GetRadii().Height * Math.Cos(eta2));
        curve.SetControl2(new PointF(control2X, control2Y));
        return curve;
    }

    private PointF GetPointAtAngle(double angle)
    {
        double eta = ToEllipseAngle(angle);
        var x = (float) (GetCenter().X + GetRadii().Width * Math.Cos(eta));
        var y = (float) (GetCenter().Y + GetRadii().Height * Math.Sin(eta));
        return new PointF(x, y);
    }

    private double ToEllipseAngle(double angle)
    {
        // Scales sine and cosine by the inverse radii before atan2, so the result lies in (−π, π]
        // and points at where the ray meets the ellipse.
        return Math.Atan2((1d / GetRadii().Height) * Math.Sin(angle), (1d / GetRadii().Width) * Math.Cos(angle));
    }

    public PointF GetLocation()
    {
        return _location;
    }

    public void SetLocation(PointF location)
    {
        _location = location;
    }

    public SizeF GetSize()
    {
        return _size;
    }

    public void SetSize(SizeF size)
    {
        _size = size;
    }

    public double GetStartAngle()
    {
        return _startAngle;
    }

    public void SetStartAngle(double startAngle)
    {
        _startAngle = startAngle;
    }

    public double GetSweepAngle()
    {
        return _sweepAngle;
    }

    public void SetSweepAngle(double sweepAngle)
    {
        _sweepAngle = sweepAngle;
    }

    public SizeF GetRadii()
    {
        SizeF size = GetSize();
        var radiusX = size.Width / 2;
        SizeF sizeAgain = GetSize();
        return new SizeF(radiusX, sizeAgain.Height / 2);
    }

    public PointF GetCenter()
    {
        PointF location = GetLocation();
        var left = location.X;
        SizeF radii = GetRadii();
        var centerX = left + radii.Width;
        PointF locationAgain = GetLocation();
        return new PointF(centerX, locationAgain.Y + GetRadii().Height);
    }
}
