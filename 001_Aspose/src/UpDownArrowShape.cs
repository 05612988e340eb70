/*
 * Builds the outline of a full-width box joined to an arrow, pointing down when xau is 1 or 4 and
 * up when it is 2 or 3. Sizes come from four adjustment values on the frame divided by bucj, or
 * from defaults when the frame has fewer than four. BuildOutline also records the box area in
 * bounds for UpdateBounds. The static ComputeArrowPoints builds a separate four-point outline from
 * a rectangle and an optional Geometry.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class UpDownArrowShape : ShapeBase
{
    /// <summary>
    /// Starts as the full shape rectangle and is replaced by the box area whenever BuildOutline
    /// runs, so UpdateBounds reports whichever was set last.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF bounds;

    internal UpDownArrowShape(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, (ShapeObject)options)
    {
        bounds = new RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    internal override GraphicsPath BuildOutline(RectangleF rect)
    {
        // The outline is placed from bucl and bucm and the stored size, not from the rect
        // argument.
        float left = bucl;
        float top = bucm;
        float width = buci.GetRectangle().Width;
        float height = buci.GetRectangle().Height;
        float minSide = Math.Min(width, height);
        float shaftWidth;
        float headHalfWidth;
        float headLength;
        float stemLength;

        // Shaft width, head half-width and head length scale with the shorter side, and the stem
        // length with the height; all four ratios are divided by bucj.
        if (buci.GetFrame() != null && buci.GetFrame().buyr.Count > 3)
        {
            shaftWidth = minSide * (Convert.ToSingle(buci.GetFrame().buyr[0]) / bucj);
            headHalfWidth = minSide * Convert.ToSingle(buci.GetFrame().buyr[1]) / bucj;
            headLength = minSide * Convert.ToSingle(buci.GetFrame().buyr[2]) / bucj;
            stemLength = height * Convert.ToSingle(buci.GetFrame().buyr[3]) / bucj;
        }
        else
        {
            shaftWidth = minSide * (25000f / bucj);
            headHalfWidth = minSide * (25000f / bucj);
            headLength = minSide * (25000f / bucj);
            stemLength = height * (66019f / bucj);
        }

        // For width 40 with shaft width and head half-width both 10, headInset is 20 - 10 = 10 and
        // shaftInset is 20 - 5 = 15, so the head is wider than the shaft.
        float headStart = height - headLength;
        float headInset = width / 2f - headHalfWidth;
        float shaftInset = width / 2f - shaftWidth / 2f;

        PointF[] points = new PointF[11];
        GraphicsPath outline = new GraphicsPath();
        switch (buci.xau)
        {
            // Box across the top from top to top + stemLength, then the shaft runs down to
            // headStart and the tip sits at the bottom center.
            case 1:
            case 4:
                points[0] = new PointF(left, top);
                points[1] = new PointF(left, top + stemLength);
                points[2] = new PointF(left + shaftInset, top + stemLength);
                points[3] = new PointF(left + shaftInset, top + headStart);
                points[4] = new PointF(left + headInset, top + headStart);
                points[5] = new PointF(left + width / 2f, top + height);
                points[6] = new PointF(left + width - headInset, top + headStart);
                points[7] = new PointF(left + width - shaftInset, top + headStart);
                points[8] = new PointF(left + width - shaftInset, top + stemLength);
                points[9] = new PointF(left + width, top + stemLength);
                points[10] = new PointF(left + width, top);
                break;
            // Mirror image: the box lies across the bottom and the tip sits at the top center.
            case 2:
            case 3:
                points[0] = new PointF(left, top + height - stemLength);
                points[1] = new PointF(left + shaftInset, top + height - stemLength);
                points[2] = new PointF(left + shaftInset, top + headLength);
                points[3] = new PointF(left + headInset, top + headLength);
                points[4] = new PointF(left + width / 2f, top);
                points[5] = new PointF(left + width - headInset, top + headLength);
                points[6] = new PointF(left + width - shaftInset, top + headLength);
                points[7] = new PointF(left + width - shaftInset, top + height - stemLength);
                points[8] = new PointF(left + width, top + height - stemLength);
                points[9] = new PointF(left + width, top + height);
                points[10] = new PointF(left, top + height);
                break;
        }

        // Bounds cover only the box part, starting at points[0]; any other xau value leaves every
        // point at (0, 0), so bounds start there.
        bounds = new RectangleF(points[0].X, points[0].Y, width, stemLength);
        outline.AddPolygon(points);
        return outline;
    }

    internal override void UpdateBounds()
    {
        base.lyf(bounds);
    }

    internal static PointF[] ComputeArrowPoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        float left = rect.X;
        float top = rect.Y;
        float right = rect.X + rect.Width;
        float bottom = rect.Y + rect.Height;
        float centerX = left + rect.Width / 2f;
        float height = rect.Height;
        // Head length defaults to 0.64616 of the height; a geometry with more than three adjust
        // values uses the fourth value directly as the fraction, without dividing by bucj.
        float headLength = height * 0.64616f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 3)
        {
            headLength = height * (float)geometry.ShapeAdjustValues[3].Value;
        }

        PointF[] points = new PointF[4];
        points[0] = new PointF(centerX, top);
        // With height 100 and the default, the side points sit 32.308 below the top, half the head
        // length.
        points[1] = new PointF(left, top + headLength / 2f);
        points[2] = new PointF(centerX, bottom);
        points[3] = new PointF(right, points[1].Y);
        return points;
    }
}
