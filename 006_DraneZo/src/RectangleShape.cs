/// <summary>
/// Builds a normalized rectangle from two corner points in any order by swapping coordinates so
/// width and height are never negative. Example: points (10, 5) and (2, 8) give x 2, y 5, width 8,
/// height 3. The base is built with 4 and 11.
/// </summary>
internal sealed class RectangleShape : Pair6
{
    public RectangleShape(System.Drawing.PointF first, System.Drawing.PointF second)
        : base(4, 11)
    {
        double left = first.X;
        double top = first.Y;
        double right = second.X;
        double bottom = second.Y;
        if (left > right)
        {
            double swap = left;
            left = right;
            right = swap;
        }

        if (top > bottom)
        {
            double swap = top;
            top = bottom;
            bottom = swap;
        }

        bounds = new System.Drawing.RectangleF(
            (float)left,
            (float)top,
            (float)(right - left),
            (float)(bottom - top));
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    private System.Drawing.RectangleF bounds;
}
