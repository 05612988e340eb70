/*
 * Stores a unit direction: both Set overloads normalize, and the four-argument overload uses the
 * vector from the first point to the second.
 */
using System;

internal sealed class Vector2D
{
    private double
    x;

    private double
    y;

    public double
    GetX()
    {
        Vector2D that = this;

        return that.x;
    }

    public double
    GetY()
    {
        Vector2D that = this;

        return that.y;
    }

    public void
    Set(
        double x1,
        double y1,
        double x2,
        double y2)
    {
        Normalize(x2 - x1, y2 - y1, out x, out y);
    }

    public void
    Set(
        double dx,
        double dy)
    {
        Normalize(dx, dy, out x, out y);
    }

    private static void
    Normalize(
        double a,
        double b,
        out double
            c,
        out double
            d)
    {
        // Dividing by the length turns (3, 4) into (0.6, 0.8); a zero vector gives NaN for both
        // components.
        double
            e = Math.Sqrt((a * a) + (b * b));
        c = a / e;
        d = b / e;
    }
}
