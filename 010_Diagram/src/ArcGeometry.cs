/// <summary>
/// Describes an elliptical arc by its bounding rectangle, kept as location and size, plus start and
/// sweep angles in degrees, and turns it into end points or cubic Bezier segments. Every geometric
/// query goes through GetRadii and GetCenter, which work out half the size and the rectangle's
/// middle on each call, so changing location or size moves the arc at once. Angles become radians
/// only inside the point and segment math. PointAtAngle and CreateSegment pass each angle through
/// EllipseAngle, so a point lands on the ray from the center at that angle rather than at that
/// ellipse parameter.
/// </summary>
internal sealed class ArcGeometry {
    private double startAngle;
    private double sweepAngle;
    private System.Drawing.PointF location = System.Drawing.PointF.Empty;
    private System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
    public ArcGeometry() {
    }
    public ArcGeometry(System.Drawing.RectangleF bounds, double startAngle, double sweepAngle) {
        location = bounds.Location;
        size = bounds.Size;
        this.startAngle = startAngle;
        this.sweepAngle = sweepAngle;
    }
    /// <summary>
    /// Covers the whole ellipse: start 0 and sweep 360 degrees.
    /// </summary>
    public ArcGeometry(System.Drawing.RectangleF bounds) : this(bounds, 0d, 360d) {
    }
    /// <summary>
    /// Derives both angles from two points measured from the rectangle's center with Atan2, so the
    /// points need not lie on the ellipse; only their direction counts.
    /// </summary>
    public ArcGeometry(System.Drawing.RectangleF bounds, System.Drawing.PointF startPoint, System.Drawing.PointF endPoint) {
        double sweep, start, end;
        System.Drawing.SizeF radii = new System.Drawing.SizeF(bounds.Width / 2f, bounds.Height / 2f);
        System.Drawing.PointF center = new System.Drawing.PointF(bounds.X + radii.Width, bounds.Y + radii.Height);
        start = System.Math.Atan2((double)(startPoint.Y - center.Y), (double)(startPoint.X - center.X));
        end = System.Math.Atan2((double)(endPoint.Y - center.Y), (double)(endPoint.X - center.X));
        location = bounds.Location;
        size = bounds.Size;
        startAngle = UnitConverter3.ToDegrees(start);
        sweep = end - start;
        // Identical start and end directions are taken as a full turn rather than as an empty arc.
        if (sweep == 0d) {
            sweepAngle = 360d;
            return;
        }
        // Folds a difference larger than one turn (2π) in either direction back by one turn; the
        // sign is kept, so a negative sweep runs the other way.
        if (sweep > 6.283185307179586) {
            sweep -= 6.283185307179586;
        } else if (sweep < -6.283185307179586) {
            sweep += 6.283185307179586;
        }
        sweepAngle = UnitConverter3.ToDegrees(sweep);
    }
    public System.Drawing.PointF StartPoint() {
        return PointAtAngle(UnitConverter3.ToRadians(GetStartAngle()));
    }
    public System.Drawing.PointF EndPoint() {
        return PointAtAngle(UnitConverter3.ToRadians(GetStartAngle() + GetSweepAngle()));
    }
    public BezierSegment[] ToBezierSegments() {
        // One segment for each started 45 degrees, capped at eight: a sweep of 100 gives 2 whole
        // steps plus 1 for the remaining 10, so three segments.
        int count = (int)(System.Math.Abs(GetSweepAngle()) / 45d);
        if (GetSweepAngle() % 45d != 0d) {
            count++;
        }
        count = System.Math.Min(count, 8);
        double angle;
        int index;
        double step;
        BezierSegment[] segments = new BezierSegment[count];
        angle = GetStartAngle();
        // Carries the sweep's sign, so a negative sweep steps backwards.
        double direction = System.Math.Sign(GetSweepAngle());
        for (index = 0; index < count; index++) {
            // Each step is 45 degrees or whatever remains to the end angle: start 30 and sweep 100
            // give steps 45, 45 and 10, starting at 30, 75 and 120.
            step = System.Math.Min(45d, System.Math.Abs(GetStartAngle() + GetSweepAngle() - angle));
            step *= direction;
            segments[index] = CreateSegment(angle, step);
            angle += step;
        }
        return segments;
    }
    private BezierSegment CreateSegment(double start, double sweep) {
        start = UnitConverter3.ToRadians(start);
        sweep = UnitConverter3.ToRadians(sweep);
        BezierSegment segment;
        double factor;
        double startParam = EllipseAngle(start);
        double endParam = EllipseAngle(start + sweep);
        double delta = endParam - startParam;
        double half = delta / 2d;
        // Scales the tangent handles from the parametric span delta; the control points below sit
        // on the ellipse tangent (-rx sin t, ry cos t) at each end and point into the segment.
        factor = System.Math.Sin(delta) * (System.Math.Sqrt(4d + 3d * System.Math.Pow(System.Math.Tan(half), 2d)) - 1d) / 3d;
        segment = new BezierSegment();
        segment.SetStartPoint(PointAtAngle(start));
        segment.SetEndPoint(PointAtAngle(start + sweep));
        segment.SetControl1(new System.Drawing.PointF((float)(segment.GetStartPoint().X - factor * GetRadii().Width * System.Math.Sin(startParam)), (float)(segment.GetStartPoint().Y + factor * GetRadii().Height * System.Math.Cos(startParam))));
        segment.SetControl2(new System.Drawing.PointF((float)(segment.GetEndPoint().X + factor * GetRadii().Width * System.Math.Sin(endParam)), (float)(segment.GetEndPoint().Y - factor * GetRadii().Height * System.Math.Cos(endParam))));
        return segment;
    }
    private System.Drawing.PointF PointAtAngle(double angle) {
        double param = EllipseAngle(angle);
        System.Drawing.PointF center = GetCenter();
        return new System.Drawing.PointF((float)(center.X + GetRadii().Width * System.Math.Cos(param)), (float)(GetCenter().Y + GetRadii().Height * System.Math.Sin(param)));
    }
    /// <summary>
    /// Returns the parameter t whose point (cx + rx cos t, cy + ry sin t) lies in direction angle
    /// from the center, because tan t = rx tan(angle) / ry; on a circle, t equals angle.
    /// </summary>
    private double EllipseAngle(double angle) {
        return System.Math.Atan2(1d / GetRadii().Height * System.Math.Sin(angle), 1d / GetRadii().Width * System.Math.Cos(angle));
    }
    public System.Drawing.PointF GetLocation() {
        return location;
    }
    public void SetLocation(System.Drawing.PointF value) {
        location = value;
    }
    public System.Drawing.SizeF GetSize() {
        return size;
    }
    public void SetSize(System.Drawing.SizeF value) {
        size = value;
    }
    public double GetStartAngle() {
        return startAngle;
    }
    public void SetStartAngle(double value) {
        startAngle = value;
    }
    public double GetSweepAngle() {
        return sweepAngle;
    }
    public void SetSweepAngle(double value) {
        sweepAngle = value;
    }
    public System.Drawing.SizeF GetRadii() {
        System.Drawing.SizeF current = GetSize();
        return new System.Drawing.SizeF(current.Width / 2f, GetSize().Height / 2f);
    }
    public System.Drawing.PointF GetCenter() {
        System.Drawing.PointF current = GetLocation();
        return new System.Drawing.PointF(current.X + GetRadii().Width, GetLocation().Y + GetRadii().Height);
    }
}
