/*
 * Stores a polyline's points and a color, marks itself hidden when constructed, and passes itself
 * to a Context4 visitor in Accept.
 */
using System.Collections.Generic;

internal sealed class PolylineShape : ParseResult
{
    private readonly RgbaColor color;
    private readonly IList<FloatPoint2> points;
    public PolylineShape(float[] points, RgbaColor type) :
        base()
    {
        this.points = new List<FloatPoint2>();
        // Floats are paired as x, y. With an odd length the last value is dropped, so 5 floats
        // give 2 points.
        for (int i = 0, n = (points.Length / 2); i < n; i++)
        {
            this.points.Add(new FloatPoint2(points[i * 2], points[i * 2 + 1]));
        }

        color = type;
        SetHidden(true);
    }
    public PolylineShape(FloatPoint2[] points, RgbaColor type) :
        base()
    {
        // The array is copied into a new list, so later changes to the caller's array are not seen
        // here.
        this.points = new List<FloatPoint2>(points);

        color = type;
        SetHidden(true);
    }

    /// <summary>
    /// Returns the stored list itself, so callers can change the shape's points through it.
    /// </summary>
    public IList<FloatPoint2> GetPoints()
    {
        return points;
    }

    public RgbaColor GetOwner()
    {
        return color;
    }
    public override void Accept(Context4 content)
    {
        content.Visit(this);
    }
}
