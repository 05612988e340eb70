using System.Collections.Generic;
using System.Linq;
using System.Drawing;

/// <summary>
/// Holds a sequence of sample points read from a point reader.
/// </summary>
internal sealed class PointSequence : GeometryBase2
{
    /// <summary>
    /// The stored points.
    /// </summary>
    private SamplePoint[] points;

    public PointSequence(SamplePoint[] points)
        : base(4, 8)
    {
        // The array is kept by reference, not copied, so changes made through it later show up
        // here and in Points().
        this.points = points;
    }

    /// <summary>
    /// Returns the stored points.
    /// </summary>
    public SamplePoint[] Points()
    {
        return points;
    }

    /// <summary>
    /// Reads points and their types until the reader is exhausted.
    /// </summary>
    /// <param name="reader">Source of the points.</param>
    public static PointSequence FromReader(PointReader reader)
    {
        List<SamplePoint> t = new List<SamplePoint>();

        // Each entry is read as a point followed by its type; a reader already at its end yields
        // an empty sequence.
        while (!reader.IsAtEnd())
        {
            PointF p = reader.ReadPoint().ToPointF();
            int type = reader.ReadType().ToInt32();
            t.Add(new SamplePoint(p, type));
        }
        return new PointSequence(t.ToArray());
    }
}
