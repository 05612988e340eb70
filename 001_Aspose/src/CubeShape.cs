/*
 * Draws a cube as three filled and outlined faces (top, front and right side), then draws text in
 * the front face, mirrored in some cases. The depth is a share of the smaller side: the first
 * adjust value divided by ShapeScale, or a quarter by default. The canvas state is saved and
 * restored once around the faces and again around the text, so neither the smoothing nor the
 * mirror transform outlasts the call. The static ComputeCubeVertices gives six edge midpoints on
 * the same layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Drawing;

internal sealed class CubeShape : ShapeBase
{
    internal CubeShape(RenderContext graph, float x, float y, ShapeOptions2 cell) : base(graph, x, y, (ShapeObject)cell)
    { }

    internal override void DrawCube()
	{
        // Set the logic points 
        PointF[] pts;

        // top holds the horizontal offset and left the vertical one. They are passed in that order
        // to the RectangleF and to DrawRectangle.
        float top = OffsetX;
        float left = OffsetY;
        float width = RenderContext2.GetRectangle().Width;
        float height = RenderContext2.GetRectangle().Height;
        RectangleF rect = new RectangleF(top, left, width, height);

        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

        float tail = 0f;
        // The depth scales with the smaller side. A 200x80 cube with the default share gets tail =
        // 20.
        float tr = Math.Min(width, height);
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().AdjustValues.Count > 0)
            {
                tail = tr * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
            }
            else
            {
                tail = tr * 0.25f;
            }
        }
        else
        {
            tail = tr * 0.25f;
        }
        pts = new PointF[7];
        Brush fbun;
        Brush fwht;
        Brush fbk;

        Matrix mtx = null;
        RectangleF rectf;
        rectf = new RectangleF();
        GraphicsPath path1 = new GraphicsPath();
        GraphicsPath path2 = new GraphicsPath();
        GraphicsPath path3 = new GraphicsPath();
        // Points: front top-left, back top-left, back top-right, front top-right, back
        // bottom-right, front bottom-right, front bottom-left. The front face sits lower-left and
        // the back is shifted right and up by tail.
        pts[0] = new PointF(OffsetX, tail + OffsetY);
        pts[1] = new PointF(tail + OffsetX, OffsetY);
        pts[2] = new PointF(rect.Width + OffsetX, OffsetY);
        pts[3] = new PointF(rect.Width - tail + OffsetX, tail + OffsetY);
        pts[4] = new PointF(rect.Width + OffsetX, rect.Height - tail + OffsetY);
        pts[5] = new PointF(rect.Width - tail + OffsetX, rect.Height + OffsetY);
        pts[6] = new PointF(OffsetX, rect.Height + OffsetY);

        // path1 is the top face, path2 the front face and path3 the right side face. They share
        // edges pts[0]-pts[3] and pts[3]-pts[5].
        path1.AddLine(pts[0], pts[1]);
        path1.AddLine(pts[1], pts[2]);
        path1.AddLine(pts[2], pts[3]);
        path1.AddLine(pts[3], pts[0]);
        path1.CloseFigure();

        path2.AddLine(pts[0], pts[3]);
        path2.AddLine(pts[3], pts[5]);
        path2.AddLine(pts[5], pts[6]);
        path2.AddLine(pts[6], pts[0]);
        path2.CloseFigure();

        path3.AddLine(pts[3], pts[2]);
        path3.AddLine(pts[2], pts[4]);
        path3.AddLine(pts[4], pts[5]);
        path3.AddLine(pts[5], pts[3]);
        path3.CloseFigure();

        // rectf is the front face. It is used as the text area and as the centre for the mirror.
        rectf = new RectangleF(pts[0].X, pts[0].Y, rect.Width - tail, rect.Height - tail);
        GraphicsPath path = new GraphicsPath();
        path.AddRectangle(rect);
        // All brushes cover the whole bounding rectangle. The top and side faces get gradient
        // brushes with different parameters and the front gets the plain fill, so the three faces
        // shade differently.
        fbun = ShapeGeometry.CreateGradientBrush(RenderContext2.GetLeftHandle(), path, 1f, 20f);
        fwht = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path);
        fbk = ShapeGeometry.CreateGradientBrush(RenderContext2.GetLeftHandle(), path, 0.8f, 0f);
        if (!RenderContext2.GetLeftHandle().IsNone())
        {
            // With zero depth the three faces collapse, so one plain rectangle is filled instead.
            if (tail == 0)
            {
                GraphicsCanvas.FillRectangle(fwht, rect);
            }
            else
            {
                GraphicsCanvas.FillPath(fbun, path1);
                GraphicsCanvas.FillPath(fwht, path2);
                GraphicsCanvas.FillPath(fbk, path3);
            }
        }
        LinePen fline = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        if (!RenderContext2.GetRightHandle().IsHidden())
        {
            // With zero depth an integer-truncated rectangle outline is drawn as well as the three
            // paths, which then lie on top of it.
            if (tail == 0)
            {
                GraphicsCanvas.DrawRectangle(fline, (int)top, (int)left, (int)width, (int)height);
            }
            GraphicsCanvas.DrawPath(fline, path1);
            GraphicsCanvas.DrawPath(fline, path2);
            GraphicsCanvas.DrawPath(fline, path3);
        }
        GraphicsCanvas.RestoreState(state);
        state = GraphicsCanvas.Save();
        // The text is mirrored when exactly one of IsPrinted and IsLocked2 holds.
        if ((!RenderContext2.IsPrinted() && RenderContext2.IsLocked2())
            || (RenderContext2.IsPrinted() && !RenderContext2.IsLocked2()))
        {
            float xoff = rectf.X + rectf.Width / 2;
            // This reflects x about the front face's vertical centre line: x maps to 2*xoff - x.
            // With xoff = 50, x = 30 maps to 70.
            mtx = new Matrix(-1, 0, 0, 1, xoff * 2, 0);
            GraphicsCanvas.MultiplyTransform(mtx);
        }
		base.DrawTextInBounds(rectf);
        GraphicsCanvas.RestoreState(state);
        path1.Dispose();
        path2.Dispose();
        path3.Dispose();
        path.Dispose();
        // Only the two gradient brushes are null-checked before disposal. The fill brush and the
        // pen are disposed without a check.
        if (fbun != null) fbun.Dispose();
        fwht.Dispose();
        if (fbk != null) fbk.Dispose();
        fline.Dispose();
        if (mtx != null) mtx.Dispose();
    }

    /// <summary>
    /// Returns connection points on the cube. The depth defaults to 0.24 of the smaller side, and
    /// all six slots are filled.
    /// </summary>
    internal static System.Drawing.PointF[] ComputeCubeVertices(System.Drawing.RectangleF rc, Geometry geo)
    {
        float x1 = rc.X;
        float y1 = rc.Y;
        float x2 = rc.X + rc.Width;
        float y2 = rc.Y + rc.Height;
        PointF[] pts;
        float gr,width,height;
        width = rc.Width; 
        height = rc.Height;
        // gr is the depth.
        gr = Math.Min(width, height) * 0.24f;
           
        if (geo != null && geo.ShapeAdjustValues.Count > 0)
        {
            gr = (float)(Math.Min(width, height) * geo.ShapeAdjustValues[0].Value);
        }
        pts = new PointF[6];
        // Points: midpoint of the back top edge, front top edge, front left edge, front bottom
        // edge, front right edge and back right edge. For example, the back top edge runs from
        // x1+gr to x2, so its middle is x2 - (width-gr)/2.
        pts[0] = new PointF(x2 - (width - gr) / 2, y1);
        pts[1] = new PointF(x1 + (width - gr) / 2, y1 + gr);
        pts[2] = new PointF(x1, y2 - (height - gr) / 2);
        pts[3] = new PointF(x1 + (width - gr) / 2, y2);
        pts[4] = new PointF(x2 - gr, pts[2].Y);
        pts[5] = new PointF(x2, y1 + (height - gr) / 2);
        return pts;
    }
}
