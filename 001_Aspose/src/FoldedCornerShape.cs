/*
 * Draws a rectangle with one corner cut off diagonally and a small triangular flap over the cut,
 * like a folded page corner. The fold size is a fraction of the width. That fraction comes from
 * the frame's first adjustment entry, or defaults to 0.17, and buci.xau picks which corner is cut.
 * The body and flap are filled with brushes built from the left handle, the flap with a gradient,
 * and both are outlined with a pen from the right handle. All of this runs inside a saved,
 * anti-aliased graphics state that is restored at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FoldedCornerShape : ShapeBase
{
    internal FoldedCornerShape(RenderContext c, float y, float x, ShapeRenderer2 s)
        : base(c, y, x, (ShapeObject)s)
    {
    }

    internal override void DrawFoldedCorner()
    {
        float l = this.bucl, t = this.bucm;
        System.Drawing.PointF P0, P1, P2, P3, P4, Q0;
        float w, h, p;
        System.Drawing.PointF[] BPoints, BPoints2;
        float offset;
        LinePen currentPattern;
        System.Drawing.Drawing2D.GraphicsPath B;
        System.Drawing.RectangleF bounds = this.buci.GetRectangle();

        w = bounds.Width;
        bounds = this.buci.GetRectangle();
        h = bounds.Height;
        p = 0.0f;
        // With an adjustment present, p is one minus its row divided by bucj; for a row of 75 and
        // a bucj of 100, p is 0.25, so a 200-wide shape gets a 50-unit fold.
        if (this.buci.GetFrame().buyr.Count > 0)
        {
            p = 1.0f - System.Convert.ToSingle(
                ((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()
                ) / this.bucj;
        }
        else
        {
            // Without an adjustment the fold is 17 percent of the width, for example 17 units on a
            // 100-wide shape.
            p = 0.17F;
        }

        currentPattern = BrushFactory2.CreateLinePen(this.buci.GetRightHandle());
        // The offset comes from the width alone and is used on both axes, so the cut is a
        // 45-degree line with legs of offset length, whatever the height.
        offset = p * w;
        // The state saved here is restored after drawing, so the anti-aliasing switched on below
        // does not carry over to later shapes.
        System.Drawing.Drawing2D.GraphicsState gs
            = this.buce.Save();
        this.buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

        BPoints = new System.Drawing.PointF[5];
        BPoints2 = new System.Drawing.PointF[3];

        // With y growing downward, case 1 cuts the bottom-right corner, 2 the top-right, 3 the
        // top-left and 4 the bottom-left; the body is five points and the flap is the two ends of
        // the cut plus Q0.
        switch (this.buci.xau)
        {
            case 1:
                P0 = new System.Drawing.PointF(l, t);
                P1 = new System.Drawing.PointF(l + w, t);
                P2 = new System.Drawing.PointF(l + w, t + h - offset);
                P3 = new System.Drawing.PointF(l + w - offset, t + h);
                P4 = new System.Drawing.PointF(l, t + h);
                // Q0 sits 0.8 offset in from the cut corner on both axes, just inside the cut;
                // with l=0, t=0, w=100, h=50 and offset 17, the flap is (100,33), (83,50) and
                // (86.4,36.4).
                Q0 = new System.Drawing.PointF(l + w - 0.8f * offset,
                    t + h - 0.8f * offset);
                BPoints[0] = P0;
                BPoints[1] = P1;
                BPoints[2] = P2;
                BPoints[3] = P3;
                BPoints[4] = P4;
                BPoints2[0] = P2;
                BPoints2[1] = P3;
                BPoints2[2] = Q0;
                break;
            case 2:
                P0 = new System.Drawing.PointF(l, t);
                P1 = new System.Drawing.PointF(l + w - offset, t);
                P2 = new System.Drawing.PointF(l + w, t + offset);
                P3 = new System.Drawing.PointF(l + w, t + h);
                P4 = new System.Drawing.PointF(l, t + h);
                Q0 = new System.Drawing.PointF(l + w - 0.8f * offset,
                    t + 0.8f * offset);
                BPoints[0] = P0;
                BPoints[1] = P1;
                BPoints[2] = P2;
                BPoints[3] = P3;
                BPoints[4] = P4;
                BPoints2[0] = P1;
                BPoints2[1] = P2;
                BPoints2[2] = Q0;
                break;
            case 3:
                P0 = new System.Drawing.PointF(l + offset, t);
                P1 = new System.Drawing.PointF(l + w, t);
                P2 = new System.Drawing.PointF(l + w, t + h);
                P3 = new System.Drawing.PointF(l, t + h);
                P4 = new System.Drawing.PointF(l, t + offset);
                Q0 = new System.Drawing.PointF(l + 0.8f * offset,
                    t + 0.8f * offset);
                BPoints[0] = P0;
                BPoints[1] = P1;
                BPoints[2] = P2;
                BPoints[3] = P3;
                BPoints[4] = P4;
                BPoints2[0] = P0;
                BPoints2[1] = P4;
                BPoints2[2] = Q0;
                break;
            case 4:
                P0 = new System.Drawing.PointF(l, t);
                P1 = new System.Drawing.PointF(l + w, t);
                P2 = new System.Drawing.PointF(l + w, t + h);
                P3 = new System.Drawing.PointF(l + offset, t + h);
                P4 = new System.Drawing.PointF(l, t + h - offset);
                Q0 = new System.Drawing.PointF(l + 0.8f * offset,
                    t + h - 0.8f * offset);
                BPoints[0] = P0;
                BPoints[1] = P1;
                BPoints[2] = P2;
                BPoints[3] = P3;
                BPoints[4] = P4;
                BPoints2[0] = P3;
                BPoints2[1] = P4;
                BPoints2[2] = Q0;
                break;
        }

        // Both fills are skipped when the left handle's aqmb() is true.
        if (!this.buci.GetLeftHandle().aqmb())
        {
            B = new System.Drawing.Drawing2D.GraphicsPath();
            B.AddPolygon(BPoints);

            var brush = BrushFactory2.GetFillBrush(this.buci.GetLeftHandle(), B);
            this.buce.FillPolygon(brush, BPoints);

            // The body is filled first so the flap's gradient is painted over it.
            var B2 = new System.Drawing.Drawing2D.GraphicsPath();
            B2.AddPolygon(BPoints2);

            var brush1 = BrushFactory2.GetGradientFillBrush(this.buci.GetLeftHandle(), B2, 0.8f, 0f);
            this.buce.FillPolygon(brush1, BPoints2);
            brush.Dispose();
            brush1.Dispose();
            B.Dispose();
            B2.Dispose();
        }

        // Both outlines use the same pen and are skipped when the right handle's bera() is true.
        if (!this.buci.GetRightHandle().bera())
        {
            this.buce.DrawPolygon(currentPattern, BPoints);
            this.buce.DrawPolygon(currentPattern, BPoints2);
        }

        // base.lef() runs before the saved state is restored, so it runs under the anti-aliasing
        // setting made above.
        base.lef();
        this.buce.RestoreState(gs);
    }
}
