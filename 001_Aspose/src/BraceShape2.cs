/*
 * Draws a brace shape with GDI+. DrawOutline derives two vertical sizes from the shape's bounds
 * and optional frame values, builds the brace from quarter arcs and straight lines, then fills it
 * and strokes it. Graphics state is saved before antialiasing is turned on and restored at the
 * end, so the smoothing setting does not outlast the call. The value of xau picks one of two
 * mirrored orientations, and the left and right handles decide whether the fill and the outline
 * are drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BraceShape2 : ShapeBase
{
    internal BraceShape2(RenderContext owner, float plotSize, float angle, ShapeOptions2 region)
        : base(owner, plotSize, angle, (ShapeObject)region)
    {
    }

    internal override void DrawOutline()
    {
        float w, h;
        float x = bucg;
        float y = buch;
        System.Drawing.RectangleF rectangle = buci.GetRectangle();
        w = rectangle.Width;
        rectangle = buci.GetRectangle();
        h = rectangle.Height;
        // size is the shorter side of the bounds and scales rx, the vertical radius of the end and
        // tip arcs; ry is the distance from the top down to the brace's middle tip.
        float size = Math.Min(w, h);

        var gh = buce.Save();

        buce.ApplySmoothing(SmoothingMode.AntiAlias, true);

        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        float rx = 0f, ry = 0f;
        if (buci.GetFrame() != null)
        {
            if (buci.GetFrame().buyr.Count > 1)
            {
                // With at least two frame values, rx is size times the first value over bucj, then
                // divided by 1.2, and ry is the height times the second value over bucj.
                rx = size * Convert.ToSingle(buci.GetFrame().buyr[0]) / (bucj * 1.2f);
                if (rx == 0)
                {
                    // Keeps rx from being zero at this point, which would give the end arcs no
                    // height.
                    rx = 0.1f;
                }
                ry = h * Convert.ToSingle(buci.GetFrame().buyr[1]) / bucj;
                // When the first value is below bucj and rx exceeds ry, the two are swapped so the
                // arc radius is no larger than the offset of the tip.
                if (Convert.ToSingle(buci.GetFrame().buyr[0]) < bucj && rx > ry)
                {
                    var tempt = rx;
                    rx = ry;
                    ry = tempt;
                }
            }
            else
            {
                // This default applies when there are fewer than two frame values: with w=30 and
                // h=120, size=30 gives rx=2.5 and ry=60, which puts the tip halfway down.
                rx = size / 12f;
                ry = 3 * h / 6f;
            }
        }
        else
        {
            rx = size / 12f;
            ry = 3 * h / 6f;
        }
        // Taking absolute values keeps the arc heights (2*rx) and the tip offset non-negative,
        // even for negative frame values.
        rx = Math.Abs(rx);
        ry = Math.Abs(ry);

        // Any value other than 1 to 4 draws nothing, but lef still runs and the graphics state is
        // still restored.
        switch (buci.xau)
        {
            case 1:
            case 2:
                // In this orientation the ends sit at x and the middle arcs reach out to x+w at
                // height y+ry, while the vertical runs lie on x+w/2.
                if (!buci.GetLeftHandle().aqmb())
                {
                    GraphicsPath path = new GraphicsPath();
                    path.AddArc(x - w / 2, y, w, 2 * rx, 270, 90);
                    path.AddLine(x + w / 2, y + rx, x + w / 2, y + ry - rx);
                    path.AddArc(x + w / 2, y + ry - 2 * rx, w, 2 * rx, 180, -90);
                    path.AddArc(x + w / 2, y + ry, w, 2 * rx, 270, -90);
                    path.AddLine(x + w / 2, y + ry + rx, x + w / 2, y + h - rx);
                    path.AddArc(x - w / 2, y + h - 2 * rx, w, 2 * rx, 0, 90);


                    // CloseFigure joins the bottom end back to the top so the region can be
                    // filled; the outline below is stroked piece by piece and has no such closing
                    // segment.
                    path.CloseFigure();

                    System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), path);
                    buce.FillPath(brush, path);
                }
                if (!buci.GetRightHandle().bera())
                {
                    buce.DrawArc(pen, x - w / 2, y, w, 2 * rx, 270, 90);
                    buce.DrawArc(pen, x + w / 2, y + ry - 2 * rx, w, 2 * rx, 180, -90);
                    buce.DrawArc(pen, x + w / 2, y + ry, w, 2 * rx, 270, -90);
                    buce.DrawArc(pen, x - w / 2, y + h - 2 * rx, w, 2 * rx, 0, 90);

                    buce.DrawLine(pen, x + w / 2, y + rx, x + w / 2, y + ry - rx);
                    buce.DrawLine(pen, x + w / 2, y + ry + rx, x + w / 2, y + h - rx);
                }
                break;
            // This is the mirror image of the case above: the ends sit at x+w and the tip at x,
            // with the same vertical runs on x+w/2.
            case 3:
            case 4:
                if (!buci.GetLeftHandle().aqmb())
                {
                    GraphicsPath path1 = new GraphicsPath();
                    path1.AddArc(x + w / 2, y, w, 2 * rx, 270, -90);
                    path1.AddLine(x + w / 2, y + rx, x + w / 2, y + ry - rx);
                    path1.AddArc(x - w / 2, y + ry - 2 * rx, w, 2 * rx, 0, 90);
                    path1.AddArc(x - w / 2, y + ry, w, 2 * rx, 270, 90);
                    path1.AddLine(x + w / 2, y + ry + rx, x + w / 2, y + h - rx);
                    path1.AddArc(x + w / 2, y + h - 2 * rx, w, 2 * rx, 180, -90);


                    path1.CloseFigure();

                    System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), path1);
                    buce.FillPath(brush, path1);
                }
                if (!buci.GetRightHandle().bera())
                {
                    buce.DrawArc(pen, x + w / 2, y, w, 2 * rx, 270, -90);
                    buce.DrawArc(pen, x - w / 2, y + ry - 2 * rx, w, 2 * rx, 0, 90);
                    buce.DrawArc(pen, x - w / 2, y + ry, w, 2 * rx, 270, 90);
                    buce.DrawArc(pen, x + w / 2, y + h - 2 * rx, w, 2 * rx, 180, -90);

                    buce.DrawLine(pen, x + w / 2, y + rx, x + w / 2, y + ry - rx);
                    buce.DrawLine(pen, x + w / 2, y + ry + rx, x + w / 2, y + h - rx);
                }
                break;
        }
        base.lef();
        // Restores the state saved before antialiasing was applied.
        buce.RestoreState(gh);
    }

}
