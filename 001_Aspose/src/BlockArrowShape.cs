/*
 * Builds the outline of a horizontal block arrow with a head at each end, and works out the area
 * inside it where text goes. It also gives eight static connection vertices for the same shape.
 * The constructor sets the text rectangle to the shape's full bounds. CreateShapePath then narrows
 * it to the shaft, so GetTextBounds gives the shaft area only after the path has been built. The
 * frame's first two adjust values, divided by ShapeScale, set the shaft thickness and the head
 * length. If fewer than two are present, 50000 is used for both.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Drawing;

internal sealed class BlockArrowShape : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF textBounds = new RectangleF();

    internal BlockArrowShape(RenderContext graph, float x, float y, ShapeOptions2 cell)
        : base(graph, x, y, (ShapeObject)cell)
    {
        textBounds = new RectangleF(x, y, cell.GetRectangle().Width, cell.GetRectangle().Height);
    }

    /// <summary>
    /// Height is the shaft thickness. Width is the x at which the right head begins, so rect.Width
    /// - Width is the length of each head.
    /// </summary>
    internal override GraphicsPath CreateShapePath(RectangleF rect)
    {
        float Width = 1f;
        float Height = 1f;
        // 1 - Set the logic points
        System.Drawing.PointF[] pts = new System.Drawing.PointF[10];
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().AdjustValues.Count > 1)
            {
                // The shaft thickness is adj0/ShapeScale of the height, so an adj0 equal to half
                // of ShapeScale gives a shaft half as tall as the shape.
                Height = rect.Height * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;

                float wv = 1;
                // wv makes the head length relative to the shorter side. For a 200x100 rect, wv =
                // 2 and the head length is 200*adj1/(ShapeScale*2) = 100*adj1/ShapeScale. When
                // width <= height, wv stays 1 and the head length scales with the width.
                if (rect.Width > rect.Height)
                    wv = rect.Width / rect.Height;
                Width = rect.Width * (1 - Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / (ShapeScale * wv));
            }
            else
            {
                Height = rect.Height * (50000 / (float)ShapeScale);

                // In the default case hv is the plain width/height ratio, with no floor at 1.
                float hv = rect.Width / rect.Height;
                Width = rect.Width * (1 - 50000 / (ShapeScale * hv));
            }
        }
        else
        {
            Height = rect.Height * (50000 / (float)ShapeScale);

            float hv = rect.Width / rect.Height;
            Width = rect.Width * (1 - 50000 / (ShapeScale * hv));
        }

        GraphicsPath path = new GraphicsPath();

        // A zero-thickness shaft with zero head length gives an open figure: a line from the left
        // middle to the right middle, plus a vertical line down the right edge. The method returns
        // before textBounds is updated.
        if (Height <= 0 && Width == rect.Width)
        {
            pts[0] = new PointF(OffsetX, rect.Height / 2 + OffsetY);
            pts[1] = new PointF(rect.Width + OffsetX, 0 + OffsetY);
            pts[2] = new PointF(rect.Width + OffsetX, rect.Height / 2 + OffsetY);
            pts[3] = new PointF(rect.Width + OffsetX, rect.Height + OffsetY);
            path.AddLine(pts[0], pts[2]);
            path.AddLine(pts[1], pts[2]);
            path.AddLine(pts[2], pts[3]);
            return path;
        }

        // A zero-thickness shaft whose heads fill the whole width becomes a closed triangle
        // pointing right.
        if (Height <= 0 && Width <= 0)
        {
            pts[0] = new PointF(OffsetX, 0 + OffsetY);
            pts[1] = new PointF(rect.Width + OffsetX, rect.Height / 2 + OffsetY);
            pts[2] = new PointF(OffsetX, rect.Height + OffsetY);
            path.AddLine(pts[0], pts[1]);
            path.AddLine(pts[1], pts[2]);
            path.AddLine(pts[2], pts[0]);
            return path;
        }

        // Only type codes 1 to 4 fill the points. Any other code leaves all ten points at (0,0).
        switch (RenderContext2.ShapeTypeCode)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                // The points run clockwise from the left tip: left head top, shaft top-left, shaft
                // top-right, right head top, right tip, right head bottom, shaft bottom-right,
                // shaft bottom-left, left head bottom.
                pts[0] = new PointF(OffsetX, rect.Height / 2 + OffsetY);
                pts[1] = new PointF(rect.Width - Width + OffsetX, 0 + OffsetY);
                pts[2] = new PointF(rect.Width - Width + OffsetX, (rect.Height - Height) / 2F + OffsetY);
                pts[3] = new PointF(Width + OffsetX, (rect.Height - Height) / 2F + OffsetY);
                pts[4] = new PointF(Width + OffsetX, 0 + OffsetY);
                pts[5] = new PointF(rect.Width + OffsetX, rect.Height / 2 + OffsetY);
                pts[6] = new PointF(Width + OffsetX, rect.Height + OffsetY);
                pts[7] = new PointF(Width + OffsetX, (rect.Height - Height) / 2F + Height + OffsetY);
                pts[8] = new PointF(rect.Width - Width + OffsetX, (rect.Height - Height) / 2F + Height + OffsetY);
                pts[9] = new PointF(rect.Width - Width + OffsetX, rect.Height + OffsetY);
                break;
        }

        path.AddLine(pts[0], pts[1]);
        path.AddLine(pts[1], pts[2]);
        path.AddLine(pts[2], pts[3]);
        path.AddLine(pts[3], pts[4]);
        path.AddLine(pts[4], pts[5]);
        path.AddLine(pts[5], pts[6]);
        path.AddLine(pts[6], pts[7]);
        path.AddLine(pts[7], pts[8]);
        path.AddLine(pts[8], pts[9]);
        path.AddLine(pts[9], pts[0]);
        path.CloseFigure();
        // ratin is how far left of the head base the slanted head edge crosses the shaft's top
        // edge. For 200x100 with head 50 and shaft 50: ratin = (25/50)*50 = 25.
        float ratin = (pts[2].Y - pts[1].Y) / (pts[0].Y - pts[1].Y) * (pts[1].X - pts[0].X);

        // The text area covers the shaft plus ratin into each head. In that example the shaft
        // spans x 50 to 150, so the text area starts at x = 25 with width 2*150 - 200 + 50 = 150
        // and height 50.
        textBounds = new RectangleF(pts[2].X - ratin, pts[2].Y,
            2 * Width - rect.Width + 2f * ratin, Height);

        return path;
    }

    /// <summary>
    /// Gives the constructor's full rectangle until CreateShapePath has completed a non-degenerate
    /// outline.
    /// </summary>
    internal override RectangleF GetTextBounds(RectangleF rect)
    {
        return textBounds;
    }

    /// <summary>
    /// Points in order: right head base top, shaft top centre, left head base top, left tip, left
    /// head base bottom, shaft bottom centre, right head base bottom, right tip. The adjust values
    /// are used as fractions here, not divided by ShapeScale.
    /// </summary>
    internal static System.Drawing.PointF[] ComputeShapeVertices(System.Drawing.RectangleF rc, Geometry geo)
    {
        float x1 = rc.X;
        float y1 = rc.Y;
        float x2 = rc.X + rc.Width;
        float y2 = rc.Y + rc.Height;
        float cx = rc.X + rc.Width / 2;
        float cy = rc.Y + rc.Height / 2;
        PointF[] pts;
        float iw = rc.Width;
        float ih = rc.Height;
        float ratio = iw > ih ? iw / ih : 1;
        // Defaults: the shaft is half the height, and the head length is iw*0.5/ratio. For
        // 200x100, ratio = 2, so the head length is 50 and width = 150.
        float height = ih / 2, width = (iw) * (1 - 0.5f / ratio);
        if (geo != null && geo.ShapeAdjustValues.Count > 1)
        {
            height = ih * (float)geo.ShapeAdjustValues[0].Value;
            width = iw * (1 - (float)geo.ShapeAdjustValues[1].Value / ratio);
        }
        pts = new PointF[8];
        pts[0] = new PointF(x1 + width, y1);
        pts[1] = new PointF(cx, y1 + (ih - height) / 2);
        pts[2] = new PointF(x2 - width, y1);
        pts[3] = new PointF(x1, cy);
        pts[4] = new PointF(pts[2].X, y2);
        pts[5] = new PointF(cx, y2 - (ih - height) / 2);
        pts[6] = new PointF(pts[0].X, y2);
        pts[7] = new PointF(x2, cy);
        return pts;
    }
}
