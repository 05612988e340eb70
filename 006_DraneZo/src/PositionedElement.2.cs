/*
 * Pairs a graphic element with a page number and a bounding rectangle, orders instances by page
 * number and measures how far apart their bounds are. The distance is zero when either rectangle
 * contains the other or they intersect. Otherwise it is the smallest Euclidean distance between
 * any point in one rectangle's ToPoints result and any point in the other's.
 */
using System;
using DraneZo;

internal sealed class PositionedElement : IDistanceMetric<PositionedElement>, IComparable<PositionedElement>
{
    private readonly int pageNumber;
    private readonly DraneZo.Vector.GraphicElement element;
    private readonly Rectangle bounds;
    /// <summary>
    /// Bounds-only instance: the page number stays 0 and the element stays null.
    /// </summary>
    public PositionedElement(Rectangle rect)
    {
        bounds = rect;
    }

    public PositionedElement(int pageNumber, DraneZo.Vector.GraphicElement elem)
    {
        this.pageNumber = pageNumber;
        element = elem;
        // Takes the bounds from the element, so elem must not be null.
        bounds = GetElement().Rectangle;
    }

    public PositionedElement(int pageNumber, DraneZo.Vector.GraphicElement elem, Rectangle bbox)
    {
        this.pageNumber = pageNumber;
        element = elem;
        bounds = bbox;
    }

    public int GetOrder()
    {
        return pageNumber;
    }

    public DraneZo.Vector.GraphicElement GetElement()
    {
        return element;
    }

    public Rectangle GetBounds()
    {
        return bounds;
    }

    public double GetDistance(PositionedElement a, PositionedElement b)
    {
        return a.GetDistanceTo(b);
    }

    public override string ToString()
    {
        return GetOrder().ToString();
    }

    public double GetDistanceTo(PositionedElement other)
    {
        if (GetBounds().ContainsRotated(other.GetBounds(), 0) || other.GetBounds().ContainsRotated(GetBounds(), 0) || GetBounds().IsIntersect(other.GetBounds()))
        {
            return 0;
        }

        // If ToPoints yields the corners, unit squares at (0,0) and (3,0) are 2 apart, measured
        // from (1,0) to (3,0).
        Point[] pts = GetBounds().ToPoints();
        Point[] points = other.GetBounds().ToPoints();
        return GetMinDistance(pts, points);
    }

    private double GetPointDistance(Point p1, Point p2)
    {
        double x = Math.Pow(p2.X - p1.X, 2.0);
        return Math.Sqrt(x + Math.Pow(p2.Y - p1.Y, 2.0));
    }

    private double GetMinDistance(Point[] first, Point[] second)
    {
        // Stays double.MaxValue if either point array is empty.
        double num = double.MaxValue;
        foreach (Point pt1 in first)
        {
            foreach (Point pt2 in second)
            {
                double num2 = GetPointDistance(pt1, pt2);
                if (num2 < num)
                {
                    num = num2;
                }
            }
        }

        return num;
    }

    public int CompareTo(PositionedElement other)
    {
        if (this == other)
        {
            return 0;
        }

        // A null other sorts before this instance.
        if (other == null)
        {
            return 1;
        }

        return GetOrder().CompareTo(other.GetOrder());
    }
}
