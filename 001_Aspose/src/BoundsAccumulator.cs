/*
 * Accumulates an axis-aligned bounding rectangle around points, each grown by a margin on all four
 * sides. AddPoint, AddPoints and AddPointGroups first map points through the reader's current
 * transform, while IncludePoints takes them as they are. The extremes start inverted, so the first
 * point sets all four sides. If GetBounds is called before any point is added, it returns a
 * rectangle from float.MaxValue to -float.MaxValue.
 */
using System;
using System.Drawing;

internal sealed class BoundsAccumulator
{
    private readonly ImageReader reader;
    private float left = float.MaxValue;
    private float top = float.MaxValue;
    private float right = -float.MaxValue;
    private float bottom = -float.MaxValue;

    internal BoundsAccumulator(ImageReader reader)
    {
        this.reader = reader;
    }

    /// <summary>
    /// Works on a one-element copy, so the caller's point is left unchanged.
    /// </summary>
    internal void AddPoint(PointF point, float margin)
    {
        PointF[] pts = new PointF[] { point };
        this.reader.GetState().GetTransform().TransformPoints(pts);
        point = pts[0];
        this.IncludePoint(point, margin);
    }

    /// <summary>
    /// TransformPoints rewrites the caller's array in place, so the points hold transformed
    /// coordinates after the call.
    /// </summary>
    internal void AddPoints(PointF[] points, float margin)
    {
        this.reader.GetState().GetTransform().TransformPoints(points);
        for (int i = 0; i < points.Length; i++)
        {
            this.IncludePoint(points[i], margin);
        }
    }

    internal void AddPointGroups(PointF[][] groups, float margin)
    {
        for (int i = 0; i < groups.Length; i++)
        {
            this.AddPoints(groups[i], margin);
        }
    }

    /// <summary>
    /// No transform is applied, so callers must pass points already in the target space.
    /// </summary>
    internal void IncludePoints(PointF[] points, float margin)
    {
        for (int i = 0; i < points.Length; i++)
        {
            this.IncludePoint(points[i], margin);
        }
    }

    /// <summary>
    /// Example: point (10,5) with margin 2 widens the box to at least left 8, top 3, right 12,
    /// bottom 7.
    /// </summary>
    private void IncludePoint(PointF point, float margin)
    {
        this.left = Math.Min(this.left, (float) (point.X - margin));
        this.top = Math.Min(this.top, (float) (point.Y - margin));
        this.right = Math.Max(this.right, (float) (point.X + margin));
        this.bottom = Math.Max(this.bottom, (float) (point.Y + margin));
    }

    internal RectangleF GetBounds()
    {
        return RectangleF.FromLTRB(this.left, this.top, this.right, this.bottom);
    }
}
