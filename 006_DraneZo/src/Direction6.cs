/*
 * Holds a unit-length direction vector, set either from the difference between two points or from
 * a raw delta.
 */
using System;

internal sealed class Direction6
{
    private double directionX;
    private double directionY;
    public double DirectionX()
    {
        return directionX;
    }

    public double DirectionY()
    {
        return directionY;
    }

    public void Set(double x1, double y1, double x2, double y2)
    {
        // Points from the first point toward the second; for example (0,0) to (3,4) gives a delta
        // of (3,4), magnitude 5, direction (0.6, 0.8).
        Normalize(x2 - x1, y2 - y1, out directionX, out directionY);
    }
    public void Set(double dx, double dy)
    {
        Normalize(dx, dy, out directionX, out directionY);
    }
    private static void Normalize(double dx, double dy, out double x, out double y)
    {
        // A zero-length delta makes both components NaN, because 0/0 is NaN in double arithmetic.
        double magnitude = Math.Sqrt(dx * dx + dy * dy);
        x = dx / magnitude;
        y = dy / magnitude;
    }
}
