/*
 * Draws an isosceles triangle whose orientation follows buci.xau, offset by bucl and bucm. It
 * narrows the area passed to Arrange to a text box inside the triangle. Both methods compute the
 * same three corners from the bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TriangleShape6 : ShapeBase
{
    internal TriangleShape6(RenderContext context, float left, float top, ShapeRenderer2 renderer)
        : base(context, left, top, (ShapeObject)renderer)
    {
    }

    /// <summary>
    /// Values 1 and 4 put the apex at top centre with the base along the bottom. Values 2 and 3 put
    /// the flat edge on top and the apex at bottom centre. For any other value all three points
    /// stay at (0, 0).
    /// </summary>
    internal override GraphicsPath CreateTrianglePath(RectangleF c)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        PointF[] array = new PointF[3];
        float x = c.Width / 2f;
        switch (buci.xau)
        {
            case 1:
            case 4:
                array[0] = new PointF(x + bucl, bucm);
                array[1] = new PointF(c.Width + bucl, c.Height + bucm);
                array[2] = new PointF(bucl, c.Height + bucm);
                break;
            case 2:
            case 3:
                array[0] = new PointF(bucl, bucm);
                array[1] = new PointF(c.Width + bucl, bucm);
                array[2] = new PointF(x + bucl, c.Height + bucm);
                break;
        }
        // The three edges are added in corner order and closed into one figure.
        graphicsPath.AddLine(array[0], array[1]);
        graphicsPath.AddLine(array[1], array[2]);
        graphicsPath.AddLine(array[2], array[0]);
        graphicsPath.CloseFigure();
        return graphicsPath;
    }

    /// <summary>
    /// The base arranges within the text box, not the full bounds.
    /// </summary>
    internal override void Arrange(RectangleF c)
    {
        c = GetTextBounds(c);
        base.Arrange(c);
    }

    private RectangleF GetTextBounds(RectangleF c)
    {
        PointF[] array = new PointF[3];
        float num = c.Width / 2f;
        int num2 = buci.xau;
        switch (num2)
        {
            case 1:
            case 4:
                array[0] = new PointF(num + bucl, bucm);
                array[1] = new PointF(c.Width + bucl, c.Height + bucm);
                array[2] = new PointF(bucl, c.Height + bucm);
                break;
            case 2:
            case 3:
                array[0] = new PointF(bucl, bucm);
                array[1] = new PointF(c.Width + bucl, bucm);
                array[2] = new PointF(num + bucl, c.Height + bucm);
                break;
        }
        // The box starts at the midpoint of corners 0 and 2, and its height is half the bounds'
        // height. For width 100, height 60 and zero offsets, apex-up gives (25, 30, 50, 30) and
        // apex-down gives (25, 30, 25, 30); the offsets cancel out of the width.
        float x2 = (array[2].X + array[0].X) / 2f;
        float y = (array[2].Y + array[0].Y) / 2f;
        float width = (array[1].X + array[0].X) / 2f - x2;
        float height = c.Height / 2f;
        return new RectangleF(x2, y, width, height);
    }
}
