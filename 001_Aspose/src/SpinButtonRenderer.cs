/*
 * Draws a spin-button shape as a front face with a curved bottom edge, plus two L-shaped bands
 * stepped up and to the right behind it. The shapes are first filled, then outlined, and then the
 * base outline is drawn. The margins that set the band step are computed in Render and reused by
 * the text rectangle, so Render must run before DrawText.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SpinButtonRenderer : ShapeBase
{
    #region Fields

    /// <summary>
    /// Set in Render from the shape width; it stays 0 until Render has run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float marginX;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float marginY;

    #endregion

    #region Methods

    internal SpinButtonRenderer(RenderContext context, float x, float y, ShapeRenderer2 shape)
        : base(context, x, y, shape) { }

    
    internal override void Render()
    {
        SpinButtonRenderer first = this;
    float widthRatio = 0.074f;
        // For a 100 x 50 shape, marginX is 7.4 and marginY is 4.6.
        first.marginX = widthRatio * buci.GetRectangle().Width;
        SpinButtonRenderer second = this;
        float heightRatio = 0.092f;
        second.marginY = heightRatio * buci.GetRectangle().Height;
        // The state is saved before switching to anti-aliasing and restored at the end, so the
        // smoothing change does not carry over to later drawing.
        var state = buce.Save();
        buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        float left = bucl;
        // The face starts two vertical margins below the top and is two horizontal margins
        // narrower, which leaves room above and to the right for the bands. Its height is the full
        // height minus two margins, so it ends at the shape's bottom.
        float top = bucm + 2f * marginY;
        float width = buci.GetRectangle().Width - 2f * marginX;
        RectangleF body = new RectangleF(left, top, width, buci.GetRectangle().Height - 2f * marginY);
        LinePen pen = BrushFactory2.CreateLinePen(buci.GetRightHandle());
        GraphicsPath bounds = new GraphicsPath();
        bounds.AddRectangle(buci.GetRectangle());
        System.Drawing.Brush brush = BrushFactory2.GetFillBrush(buci.GetLeftHandle(), bounds);
        // The fill pass is skipped when aqmb() is true, and the outline pass when bera() is true.
        // Both passes rebuild identical geometry, so a change to one must be mirrored in the
        // other.
        if (!buci.GetLeftHandle().aqmb())
        {
            GraphicsPath frontPath = new GraphicsPath();
            PointF[] frontPoints = new PointF[4]{
                new PointF(body.X, body.Y),
                new PointF(body.X + body.Width, body.Y),
                new PointF(body.X + body.Width, body.Y + 0.8f * body.Height),
                new PointF(body.X, body.Y + 0.93f * body.Height)
            };
            // The right edge stops at 80% of the face height and the left at 93%. The Bezier from
            // right to left uses centred control points at 80% and 113% of the height, so the
            // bottom edge bows downward.
            PointF lowerControl = new PointF(body.X + body.Width / 2f, body.Y + body.Height * 1.13f);
            PointF upperControl = new PointF(body.X + body.Width / 2f, body.Y + 0.8f * body.Height);
            frontPath.AddLine(frontPoints[0], frontPoints[1]);
            frontPath.AddLine(frontPoints[1], frontPoints[2]);
            frontPath.AddBezier(frontPoints[2], upperControl, lowerControl, frontPoints[3]);
            frontPath.AddLine(frontPoints[3], frontPoints[0]);
            frontPath.CloseFigure();
            buce.FillPath(brush, frontPath);
            frontPath.Dispose();
            var middlePath = new System.Drawing.Drawing2D.GraphicsPath();
            // Middle band: an L strip one margin out that runs along the top of the face and down
            // its right side to 66% of the height. It is sized from GetWidth and GetHeight rather
            // than from the rectangle.
            PointF[] middlePoints = new PointF[6]
        {
            new PointF(bucl + marginX, bucm + 2f * marginY),
            new PointF(bucl + marginX, bucm + marginY),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + marginY),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + marginY + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - 2f * marginX, bucm + marginY + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - 2f * marginX, bucm + 2f * marginY)
        };
            middlePath.AddPolygon(middlePoints);
            buce.FillPath(brush, middlePath);
            middlePath.Dispose();
            var backPath = new System.Drawing.Drawing2D.GraphicsPath();
            // Back band: the same L shape another margin out, reaching the top and right edges of
            // the shape.
            PointF[] backPoints = new PointF[6]
        {
            new PointF(bucl + 2f * marginX, bucm + marginY),
            new PointF(bucl + 2f * marginX, bucm),
            new PointF(bucl + buci.GetWidth(), bucm),
            new PointF(bucl + buci.GetWidth(), bucm + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + marginY)
        };
            backPath.AddPolygon(backPoints);
            buce.FillPath(brush, backPath);
            backPath.Dispose();
        }

        if (!buci.GetRightHandle().bera())
        {
            GraphicsPath frontPath = new GraphicsPath();
            PointF[] frontPoints = new PointF[4]{
                new PointF(body.X, body.Y),
                new PointF(body.X + body.Width, body.Y),
                new PointF(body.X + body.Width, body.Y + 0.8f * body.Height),
                new PointF(body.X, body.Y + 0.93f * body.Height)
            };
            PointF lowerControl = new PointF(body.X + body.Width / 2f, body.Y + body.Height * 1.13f);
            PointF upperControl = new PointF(body.X + body.Width / 2f, body.Y + 0.8f * body.Height);
            frontPath.AddLine(frontPoints[0], frontPoints[1]);
            frontPath.AddLine(frontPoints[1], frontPoints[2]);
            frontPath.AddBezier(frontPoints[2], upperControl, lowerControl, frontPoints[3]);
            frontPath.AddLine(frontPoints[3], frontPoints[0]);
            frontPath.CloseFigure();
            buce.DrawPath(pen, frontPath);
            frontPath.Dispose();
            var middlePath = new System.Drawing.Drawing2D.GraphicsPath();
            PointF[] middlePoints = new PointF[6]
        {
            new PointF(bucl + marginX, bucm + 2f * marginY),
            new PointF(bucl + marginX, bucm + marginY),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + marginY),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + marginY + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - 2f * marginX, bucm + marginY + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - 2f * marginX, bucm + 2f * marginY)
        };
            middlePath.AddPolygon(middlePoints);
            buce.DrawPath(pen, middlePath);
            middlePath.Dispose();
            var backPath = new System.Drawing.Drawing2D.GraphicsPath();
            PointF[] backPoints = new PointF[6]
        {
            new PointF(bucl + 2f * marginX, bucm + marginY),
            new PointF(bucl + 2f * marginX, bucm),
            new PointF(bucl + buci.GetWidth(), bucm),
            new PointF(bucl + buci.GetWidth(), bucm + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + 0.66f * buci.GetHeight()),
            new PointF(bucl + buci.GetWidth() - marginX, bucm + marginY)
        };
            backPath.AddPolygon(backPoints);
            buce.DrawPath(pen, backPath);
            backPath.Dispose();
        }

        bounds.Dispose();
        base.DrawOutline();
        buce.RestoreState(state);
    }
    
    internal override void DrawText(RectangleF c)
    {
        c = GetTextRectangle(c);
        base.DrawText(c);
    }

    
    /// <summary>
    /// Keeps text on the face: the area is moved down two margins, made two margins narrower, and
    /// limited to 90% of the height minus two margins. With c at 100 x 50 and margins of 7.4 and
    /// 4.6, this gives a width of 85.2 and a height of 35.8, starting 9.2 lower.
    /// </summary>
    private RectangleF GetTextRectangle(RectangleF c)
    {
        float x = c.X;
        float y = c.Y + 2f * marginY;
        return new RectangleF(x, y, c.Width - 2f * marginX, c.Height * 0.9f - 2f * marginY);
    }
    #endregion
}
