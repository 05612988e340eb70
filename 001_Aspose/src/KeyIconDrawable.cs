/*
 * Paints one vector shape into the current rectangle: a closed outline of straight segments and
 * two arcs, filled with the fill brush, plus a small inner region filled with a darkened copy of
 * that fill. Outlines are stroked only when the pen check allows it. The graphics state is saved
 * first and restored at the end, so the anti-aliasing switch does not reach later drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class KeyIconDrawable : ShapeBase
{
    internal KeyIconDrawable(RenderContext paint, float w, float h, ShapeOptions2 shape) : base(paint, w, h, shape) { }

    internal override void lee()
    {
        // All proportions derive from height and width: for a 100 by 50 rectangle, u = 42, v =
        // 8.4, s = 25.2 and gap = 6.
        float x = bucg, y = buch,
            w = RenderContext2.GetRectangle().Width, h = RenderContext2.GetRectangle().Height,
            mid = x + w / 2f,
            u = 0.84f * h,
            v = 0.2f * u,
            s = 0.6f * u,
            gap = 0.06f * w;

        PointF p01 = new PointF(x, y + u / 2f),
            p02 = new PointF(x + s, y),
            p03 = new PointF(x + s, y + v),
            p04 = new PointF(mid, y + v),
            p05 = new PointF(mid + gap / 2f, y + 1.25f * v),
            p06 = new PointF(mid + gap / 2f, y + 2f * v),
            p07 = new PointF(x + w - s, y + 2f * v),
            p08 = new PointF(x + w - s, y + h - u),
            p09 = new PointF(x + w, y + h - u / 2f),
            p10 = new PointF(x + w - s, y + h),
            p11 = new PointF(x + w - s, y + h - v),
            p12 = new PointF(mid, y + h - v),
            p13 = new PointF(mid - gap / 2f, y + h - 1.5f * v),
            p14 = new PointF(mid - gap / 2f, y + u - v),
            p15 = new PointF(x + s, y + u - v),
            p16 = new PointF(x + s, y + u);

        // rectf05_06 is centred on mid and starts at y + v, so the first arc, swept from its top
        // centre, begins at p04 and ends at p05 without a jump.
        RectangleF rectf05_06 = new RectangleF(mid - gap / 2f, y + v, gap, v / 2f),
            rectf06_07 = new RectangleF(mid - gap / 2f, y + v + v / 2f, gap, v / 2f),
            rectf13_14 = new RectangleF(mid - gap / 2f, y + h - 1.5f * v, gap, v / 2f);

        GraphicsState gs = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        GraphicsPath gph = new GraphicsPath();
        gph.AddLines(new PointF[] { p01, p02, p03, p04 });
        gph.AddArc(rectf05_06, -90f, 90f);
        gph.AddLines(new PointF[] { p05, p06, p07, p08, p09, p10, p11, p12 });
        gph.AddArc(rectf13_14, 90f, 90f);
        gph.AddLines(new PointF[] { p13, p14, p15, p16 });
        gph.CloseFigure();

        Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), gph);
        GraphicsCanvas.FillPath(brush, gph);

        GraphicsPath gp = new GraphicsPath();
        gp.AddArc(rectf05_06, 0f, 90f);
        gp.AddArc(rectf06_07, -90f, -180f);
        gp.AddLine(mid, p06.Y, p06.X, p06.Y);
        gp.CloseFigure();

        RectangleF gphB = RectangleHelper.GetPathBounds(gph), gpB = RectangleHelper.GetPathBounds(gp);
        // The first bitmap reaches from the origin to the outline's far corner so its pixel
        // coordinates match canvas coordinates; the second is only as large as the inner region.
        using (Bitmap bitGp = new Bitmap((int)(gphB.Right + 0.5), (int)(gphB.Bottom + 0.5)))
        using (Bitmap bit = new Bitmap((int)(gpB.Width + 0.5), (int)(gpB.Height + 0.5)))
        {
            using (Graphics g = Graphics.FromImage(bitGp))
            {
                IBrushFactory siy = brush as IBrushFactory;
                g.FillRectangle((siy == null ? brush : siy.CreateBrush()), gphB);
            }

            int c = (int)(gpB.X + 0.5), d = (int)(gpB.Y + 0.5);
            // Copies the inner region's pixels at 85 percent of each colour channel with alpha
            // kept, e.g. red 200 becomes 170.
            for (int i = c; i < c + bit.Width; i++) for (int j = d; j < d + bit.Height; j++)
                {
                    Color color = bitGp.GetPixel(i, j);
                    bit.SetPixel(i - c, j - d, Color.FromArgb(color.A, (int)(color.R * 0.85), (int)(color.G * 0.85), (int)(color.B * 0.85)));
                }
            // The fill brush is disposed only after its pixels were sampled; the variable then
            // holds the texture brush.
            brush.Dispose();
            brush = new TextureBrush(bit);
            GraphicsCanvas.FillPath(brush, gp);
            brush.Dispose();
        }

        if (!RenderContext2.GetRightHandle().bera())
        {
            LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
            GraphicsCanvas.DrawPath(pen, gph);
            GraphicsCanvas.DrawPath(pen, gp);

            // Adds a vertical stroke at p14.X from a quarter v above p06 down to p14.
            GraphicsCanvas.DrawLine(pen, p14.X, p06.Y - v / 4f, p14.X, p14.Y);
        }
        gph.Dispose();
        gp.Dispose();
        GraphicsCanvas.RestoreState(gs);
    }
}
