/*
 * Collects line segments into horizontal, vertical and other chains and keeps a padded rectangle
 * covering all of them. Add sorts each segment and grows the bounds. AddRange re-adds another
 * layer's segments the same way. Draw paints the three chains and then a translucent box around
 * the bounds, shifted by an offset.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

#pragma warning disable CS1591

internal sealed class SelectionLayer : DrawableElement2
{
    private System.Drawing.RectangleF bounds;
    private readonly SegmentChain verticalHandles;
    private readonly SegmentChain horizontalHandles;
    private readonly SegmentChain cornerHandles;
    internal System.Drawing.Color HighlightColor = System.Drawing.Color.OrangeRed;
    internal SelectionLayer()
    {
        bounds = System.Drawing.RectangleF.Empty;
        verticalHandles = new SegmentChain(this);
        horizontalHandles = new SegmentChain(this);
        cornerHandles = new SegmentChain(this);
    }
    public override void Draw(System.Drawing.Graphics a, System.Drawing.PointF b)
    {
        GetVerticalHandles().Draw(a, b);
        GetHorizontalHandles().Draw(a, b);
        GetCornerHandles().Draw(a, b);
        // Alpha 64 out of 255 makes the box faint. The pen is 4 pixels wide.
        using (System.Drawing.Pen c = new System.Drawing.Pen(System.Drawing.Color.FromArgb(64, HighlightColor), 4f))
        {
            System.Drawing.RectangleF d = GetBounds();
            // The offset is subtracted so the box lines up with chains drawn using the same
            // offset.
            d.X -= b.X;
            d.Y -= b.Y;
            GeometryUtils.DrawBox(a, c, d);
        }
    }

    internal void AddRange(SelectionLayer a)
    {
        // Segments go through Add rather than being copied chain to chain, so they are re-sorted
        // and the bounds grow.
        AddRange(a.GetHorizontalHandles());
        AddRange(a.GetVerticalHandles());
        AddRange(a.GetCornerHandles());
    }

    internal void AddRange(SegmentChain a)
    {
        for (int b = 0; b < a.SegmentCount(); b++)
        {
            Add(a[b]);
        }
    }

    internal bool Overlaps(LineSegment6 a)
    {
        // Bounds with zero width and zero height (nothing added yet) accept every segment.
        // Otherwise the segment has to intersect the bounds.
        if (GetBounds().Width != 0f || GetBounds().Height != 0f)
        {
            return a.IntersectsBounds(GetBounds());
        }
        return true;
    }

    internal void Add(LineSegment6 a)
    {
        if (a.IsHorizontalSegment())
        {
            GetHorizontalHandles().Add(a);
        }
        else if (a.IsVerticalSegment())
        {
            GetVerticalHandles().Add(a);
        }
        else
        {
            GetCornerHandles().Add(a);
        }
        UpdateBounds(a);
    }

    internal void UpdateBounds(LineSegment6 a)
    {
        System.Drawing.PointF c;
        System.Drawing.RectangleF b;
        // For a horizontal segment from (10,20) to (30,20) with width 2, the box is X 8, Y 18,
        // width 30-10+2=22, height 2.
        if (a.IsHorizontalSegment())
        {
            c = a.GetLeftEnd();
            float e = c.X - a.GetWidth();
            c = a.GetTopEnd();
            float g = c.Y - a.GetWidth();
            c = a.GetRightEnd();
            float i = c.X;
            c = a.GetLeftEnd();
            b = new System.Drawing.RectangleF(e, g, i - c.X + a.GetWidth(), a.GetWidth());
        }
        else if (a.IsVerticalSegment())
        {
            c = a.GetLeftEnd();
            float k = c.X - a.GetWidth();
            c = a.GetTopEnd();
            float l = c.Y - a.GetWidth();
            float m = a.GetWidth();
            c = a.GetBottomEnd();
            float n = c.Y;
            c = a.GetTopEnd();
            b = new System.Drawing.RectangleF(k, l, m, n - c.Y + a.GetWidth());
        }
        else
        {
            // Other segments are padded by the width on all four sides, using FromLTRB.
            c = a.GetLeftEnd();
            float p = c.X - a.GetWidth();
            c = a.GetTopEnd();
            float q = c.Y - a.GetWidth();
            c = a.GetRightEnd();
            float r = c.X + a.GetWidth();
            c = a.GetBottomEnd();
            b = System.Drawing.RectangleF.FromLTRB(p, q, r, c.Y + a.GetWidth());
        }
        // A zero-sized box is replaced outright rather than merged, so the first segment's box
        // doesn't stretch to the origin.
        bounds = bounds.Width == 0f && bounds.Height == 0f ? b : System.Drawing.RectangleF.Union(bounds, b);
    }

    internal void LinkHandles()
    {
        // Horizontal runs first, so the vertical pass sees the horizontal chain already processed.
        horizontalHandles.Straighten(true, verticalHandles);
        verticalHandles.Straighten(false, horizontalHandles);
    }

    internal void ToggleHandles()
    {
        horizontalHandles.MergeAdjacent(true);
        verticalHandles.MergeAdjacent(false);
    }

    internal SegmentChain GetVerticalHandles()
    {
        return verticalHandles;
    }

    internal SegmentChain GetHorizontalHandles()
    {
        return horizontalHandles;
    }

    internal SegmentChain GetCornerHandles()
    {
        return cornerHandles;
    }

    internal System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }
}
