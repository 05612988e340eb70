/*
 * Computes the axis-aligned rectangle that encloses one or more boxes after each box's transform
 * is applied. Every box contributes four corners to a flat point array, and the box's transform is
 * run over its four slots. ComputeBounds then takes the minimum and maximum coordinates.
 */
using System.Collections.Generic;
using System.Drawing;


internal sealed class ShapeBoundsCalculator : ElementBase3
{
    public RectangleF GetBounds(IList<Component3> boxes)
    {
        if (boxes.Count == 0)
        {
            return new RectangleF(0, 0, 0, 0);
        }

        return ComputeBounds(CollectCorners(boxes));
    }

    public RectangleF GetBounds(ElementGeometry b)
    {
        var points = new PointF[4];

        AddCorners(points, 0, b);

        return ComputeBounds(points);
    }

    private static void AddCorners(PointF[] points, int index, ElementGeometry box)
    {
        // Corners go in at (x,y), (x+w,y), (x+w,y+h) and (x,y+h), and the transform then processes
        // just those four slots starting at index.
        points[index] = new PointF((float)box.GetX(), (float)box.GetY());
        points[index + 1] = new PointF((float)(box.GetX() + box.GetWidth()), (float)box.GetY());
        points[index + 2] = new PointF((float)(box.GetX() + box.GetWidth()), (float)(box.GetY() + box.GetHeight()));
        points[index + 3] = new PointF((float)box.GetX(), (float)(box.GetY() + box.GetHeight()));

        box.GetTransform().TransformPoints(points, index, 4);
    }

    private static PointF[] CollectCorners(IList<Component3> boxes)
    {
        var points = new PointF[boxes.Count * 4];

        for (int i = 0; i < boxes.Count; i++)
        {
            var box = boxes[i];

            // Box i owns slots i*4 through i*4+3, matching the array sized at four points per box.
            int index = i * 4;

            AddCorners(points, index, box.GetGeometry());
        }

        return points;
    }

    private static RectangleF ComputeBounds(PointF[] points)
    {
        if (points.Length == 0)
        {
            return new RectangleF();
        }

        float minX = points[0].X;
        float maxX = points[0].X;
        float minY = points[0].Y;
        float maxY = points[0].Y;

        for (int i = 0; i < points.Length; i++)
        {
            var point = points[i];

            // The else-if is enough because the running minimum never exceeds the maximum. Corners
            // (0,0), (10,0), (10,5) and (0,5) yield a rectangle at 0,0 of size 10 by 5.
            if (point.X < minX)
            {
                minX = point.X;
            }
            else if (point.X > maxX)
            {
                maxX = point.X;
            }

            if (point.Y < minY)
            {
                minY = point.Y;
            }
            else if (point.Y > maxY)
            {
                maxY = point.Y;
            }
        }

        return new RectangleF(minX, minY, maxX - minX, maxY - minY);
    }
}
