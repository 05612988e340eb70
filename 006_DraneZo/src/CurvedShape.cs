using System.Drawing;

internal sealed class CurvedShape : rrg
{
    private double spacing;
    private double thickness;
    private double tilt;
    private double opacity;

    public CurvedShape(PointF point1, PointF point2, PointF point3, double spacing,
        double thickness, double tilt, double opacity) : base(4, 18, point1, point2, point3)
    {
        // Values go through the setters rather than straight into the fields, so construction and
        // later changes store them the same way: exactly as given, with no range check or
        // clamping.
        SetSpacing(spacing);
        SetThickness(thickness);
        SetTilt(tilt);
        SetOpacity(opacity);
    }

    public double GetSpacing() { return spacing; }
    /// <summary>
    /// Each setter keeps its value unchanged, so negative, zero or NaN inputs are stored as passed.
    /// </summary>
    public void SetSpacing(double value) { spacing = value; }

    public double GetThickness() { return thickness; }
    public void SetThickness(double value) { thickness = value; }

    public double GetTilt() { return tilt; }
    public void SetTilt(double value) { tilt = value; }

    public double GetOpacity() { return opacity; }
    public void SetOpacity(double value) { opacity = value; }

}
