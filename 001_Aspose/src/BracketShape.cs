/*
 * Builds a bracket outline for a rectangle, picking one of two layouts from a shared static
 * setting, and shrinks the drawn bounds to the middle of the rectangle.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

sealed class BracketShape: ShapeBase
{
    internal BracketShape(RenderContext c, float e, float g, ShapeRenderer2 i): base(c, e, g, i)
    {
    }
    internal override GraphicsPath BuildPath(RectangleF c)
    {
        float e;
        float g;
        float i;
        float o;
        e            = c.X;
        g            = c.Y;
        i            = c.Width;
        o            = c.Height;
        GraphicsPath v;
        v            = new GraphicsPath();
        // Values 1 and 2 give curved ends on both sides, 3 and 4 a flat top-left run; any other
        // value leaves the path empty. For width 100, case 1 places arcs over x 0–30 and 85–115
        // with the top line from 15 to 85.
        switch (RenderContext2.xau)
        {
        case 1:
        case 2:
            v.AddArc(e, g, 0.3f * i, o, 90f, 180f);
            v.AddLine(e + 0.15f * i, g, e + 0.85f * i, g);
            v.AddArc(e + 0.85f * i, g, 0.3f * i, o, 270, -180);
            v.AddLine(e + 0.85f * i, g + o, e + 0.15f * i, g + o);
            break;
        case 3:
        case 4:
            v.AddLine(e, g, e + 0.15f * i, g);
            v.AddArc(e + c.Width * 0.7f, g, 0.3f * i, o, 270f, 180f);
            v.AddLine(e + 0.85f * i, g + o, e, g + o);
            v.AddArc(e - 0.15f * i, g, 0.3f * i, o, 90, -180);
            break;
        }
        return v;
    }
    internal override void DrawBounds(RectangleF c)
    {
        c            = GetInnerBounds(c);
        base.DrawBounds(c);
    }
    private RectangleF GetInnerBounds(RectangleF c)
    {
        // Keeps the middle two thirds: width 60 at X becomes X+10 with width 40.
        float e      = c.X + c.Width / 6f;
        float g      = c.Y;
        return new RectangleF(e, g, c.Width * 2f / 3f, c.Height);
    }
}
