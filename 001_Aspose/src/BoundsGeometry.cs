/*
 * Holds an ordered list of 2D points that can be built from a flat coordinate array or a point
 * array, handed to a ShapeVisitor, or written out as text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class BoundsGeometry : IDrawable2
{
    private readonly List<PointF> points = new List<PointF>();

    public BoundsGeometry()
    {
    }

    public BoundsGeometry(float[] coordinates)
    {
        // Coordinates are read as x,y pairs, and an odd final value is dropped: 5 floats give 2
        // points.
        int count = coordinates.Length / 2;
        for (int i = 0; i < count; i++)
        {
            this.points.Add(new PointF(coordinates[i * 2], coordinates[i * 2 + 1]));
        }
    }

    public BoundsGeometry(PointF[] source)
    {
        foreach (PointF item in source)
        {
            this.points.Add(item);
        }
    }

    /// <summary>
    /// Returns the internal list itself, so a caller that modifies it changes this geometry.
    /// </summary>
    public List<PointF> GetPoints()
    {
        return this.points;
    }

    public override void WriteTo(ShapeVisitor visitor)
    {
        visitor.psc(this);
    }

    public override void WriteToTextWriter(TextWriter writer)
    {
        writer.WriteLine("\nPolygon has a set of points and contains ");
        foreach (PointF item in this.points)
        {
            writer.Write(item.ToString() + " ");
        }
        writer.WriteLine("\n");
    }
}
