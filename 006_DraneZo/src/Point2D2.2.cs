/// <summary>
/// A 2D point of two doubles, set in the constructor and never changed by this class.
/// </summary>
internal sealed class Point2D2 : CoordinateBase
{
    private double x;
    private double y;

    public Point2D2(double x, double y) { this.x = x; this.y = y; }

    public double X() { Point2D2 self = this; double result = self.x; return result; }
    public double Y() { Point2D2 self = this; double result = self.y; return result; }
}
