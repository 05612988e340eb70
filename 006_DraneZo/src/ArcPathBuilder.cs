/*
 * Models an elliptical arc from a bounding box (stored top-left location and full size), a start
 * angle and a sweep, both in degrees, and turns it into end points and cubic Bézier segments.
 * Angles are rays from the ellipse's middle: GetEllipseAngle maps each ray to a parametric angle,
 * and GetPointAt evaluates that angle on the ellipse. ToBezierSegmentsBySpan steps through the
 * sweep, and CreateSegment fits one cubic to each step. Every result is recomputed from the
 * current fields, so the setters can change the arc between calls.
 */
using System;
using System.Drawing;

internal sealed class ArcPathBuilder
{
	private PointF location = PointF.Empty;

	private SizeF size = SizeF.Empty;

	private double startAngle;

	private double sweepAngle;

	public ArcPathBuilder()
	{
	}

	public ArcPathBuilder(RectangleF bounds, double startAngle, double sweepAngle)
	{
		location = bounds.Location;
		size = bounds.Size;
		this.startAngle = startAngle;
		this.sweepAngle = sweepAngle;
	}

	public PointF StartPoint()
	{
		return GetPointAt(AngleConverter.ToRadians(GetStartAngle()));
	}

	public PointF EndPoint()
	{
		return GetPointAt(AngleConverter.ToRadians(GetStartAngle() + GetSweepAngle()));
	}

	public CubicBezier[] ToBezierSegments()
	{
		return ToBezierSegmentsBySpan(45f);
	}

	public CubicBezier[] ToBezierSegmentsBySpan(float span)
	{
		// Rounds the sweep up to whole spans. A 100-degree sweep at span 45 gives 2, and the
		// nonzero remainder raises it to 3; a zero sweep gives an empty array.
		int count = (int)(Math.Abs(GetSweepAngle()) / span);
		if (GetSweepAngle() % (double)span != 0.0)
		{
			count++;
		}
		// Caps the count at one full turn, so a 400-degree sweep at span 45 drops from 9 segments
		// to 8, covering 360 degrees.
		count = Math.Min(count, (int)(360f / span));
		CubicBezier[] segments = new CubicBezier[count];
		double angle = GetStartAngle();
		double direction = Math.Sign(GetSweepAngle());
		for (int i = 0; i < count; i++)
		{
			// Each step is the span or what remains up to the end angle, signed by the sweep's
			// direction, so 100 degrees gives steps of 45, 45 and 10.
			double step = Math.Min(span, Math.Abs(GetStartAngle() + GetSweepAngle() - angle));
			step *= direction;
			segments[i] = CreateSegment(angle, step);
			angle += step;
		}
		return segments;
	}

	private CubicBezier CreateSegment(double start, double sweep)
	{
		start = AngleConverter.ToRadians(start);
		sweep = AngleConverter.ToRadians(sweep);
		double fromAngle = GetEllipseAngle(start);
		double toAngle = GetEllipseAngle(start + sweep);
		double delta = toAngle - fromAngle;
		double halfDelta = delta / 2.0;
		// Handle length for a parametric span of delta. Each control point sits along the ellipse
		// tangent (-a·sin t, b·cos t) at its end, with a and b the half radii, scaled by this
		// factor.
		double factor = Math.Sin(delta) * (Math.Sqrt(4.0 + 3.0 * Math.Pow(Math.Tan(halfDelta), 2.0)) - 1.0) / 3.0;
		CubicBezier result = default(CubicBezier);
		result.SetStartPoint(GetPointAt(start));
		result.SetEndPoint(GetPointAt(start + sweep));
		PointF point = result.GetStartPoint();
		double startX = point.X;
		double startFactor = factor;
		SizeF halfRadii = GetHalfRadii();
		float control1X = (float)(startX - startFactor * (double)halfRadii.Width * Math.Sin(fromAngle));
		point = result.GetStartPoint();
		double startY = point.Y;
		double startFactorY = factor;
		halfRadii = GetHalfRadii();
		result.SetControlPoint1(new PointF(control1X, (float)(startY + startFactorY * (double)halfRadii.Height * Math.Cos(fromAngle))));
		point = result.GetEndPoint();
		double endX = point.X;
		double endFactor = factor;
		halfRadii = GetHalfRadii();
		float control2X = (float)(endX + endFactor * (double)halfRadii.Width * Math.Sin(toAngle));
		point = result.GetEndPoint();
		double endY = point.Y;
		double endFactorY = factor;
		halfRadii = GetHalfRadii();
		result.SetControlPoint2(new PointF(control2X, (float)(endY - endFactorY * (double)halfRadii.Height * Math.Cos(toAngle))));
		return result;
	}

	private PointF GetPointAt(double angle)
	{
		double ellipseAngle = GetEllipseAngle(angle);
		PointF corner = GetCornerPoint();
		SizeF halfRadii = GetHalfRadii();
		float x = (float)((double)corner.X + (double)halfRadii.Width * Math.Cos(ellipseAngle));
		corner = GetCornerPoint();
		double y = corner.Y;
		halfRadii = GetHalfRadii();
		return new PointF(x, (float)(y + (double)halfRadii.Height * Math.Sin(ellipseAngle)));
	}

	/// <summary>
	/// atan2(sin/b, cos/a) gives tan t = (a/b)·tan θ, so the point GetPointAt finds lies on the ray
	/// at the given angle; on a circle the direction is unchanged.
	/// </summary>
	private double GetEllipseAngle(double angle)
	{
		double one = 1.0;
		SizeF halfRadii = GetHalfRadii();
		double sine = one / (double)halfRadii.Height * Math.Sin(angle);
		double unit = 1.0;
		halfRadii = GetHalfRadii();
		double cosine = unit / (double)halfRadii.Width * Math.Cos(angle);
		return Math.Atan2(sine, cosine);
	}

	public PointF GetCenter()
	{
		return location;
	}

	public void SetCenter(PointF value)
	{
		location = value;
	}

	public SizeF GetRadii()
	{
		return size;
	}

	public void SetRadii(SizeF value)
	{
		size = value;
	}

	public double GetStartAngle()
	{
		return startAngle;
	}

	public void SetStartAngle(double value)
	{
		startAngle = value;
	}

	public double GetSweepAngle()
	{
		return sweepAngle;
	}

	public void SetSweepAngle(double value)
	{
		sweepAngle = value;
	}

	public SizeF GetHalfRadii()
	{
		SizeF radii = GetRadii();
		float width = radii.Width / 2f;
		return new SizeF(width, radii.Height / 2f);
	}

	/// <summary>
	/// Adds the half radii to the stored location, which makes this the ellipse's middle;
	/// GetPointAt offsets from here.
	/// </summary>
	public PointF GetCornerPoint()
	{
		PointF point = GetCenter();
		return new PointF((float)((double)point.X + (double)GetHalfRadii().Width), (float)((double)point.Y + (double)GetHalfRadii().Height));
	}
}
