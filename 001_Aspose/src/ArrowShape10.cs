/*
 * Builds the GraphicsPath outline of a horizontal shape with a tip at each end, sized to the
 * rectangle r. CreatePath first derives two extents from the frame's adjustment list (buyr).
 * headLength is a horizontal distance measured in from each side, and shaftHeight is the height of
 * a band centred vertically. Two degenerate combinations return early with simplified lines;
 * otherwise ten points are built and joined into one closed figure. Every x is offset by bucl and
 * every y by bucm.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowShape10 : ShapeBase
{
    internal ArrowShape10(RenderContext c, float d, float e, ShapeRenderer2 v)
        : base(c, d, e, v)
    {
    }

    internal override GraphicsPath CreatePath(RectangleF r)
    {
        float shaftHeight = 1f;
        float headLength = 1f;
        PointF[] points = new PointF[10];
        GraphicsPath graphicsPath = new GraphicsPath();
        // The number of adjustments picks the source. None, or more than two, uses fixed fractions
        // of ScaleLimit. A single entry sets headLength when its column is 327 and shaftHeight
        // otherwise, and the other extent keeps its fixed fraction. Two entries set both.
        switch (buci.GetFrame().buyr.Count)
        {
            case 1:
                if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327)
                {
                    headLength = r.Width - Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit * r.Width;
                    shaftHeight = r.Height - 2f * (r.Height * (5047f / ScaleLimit));
                }
                else
                {
                    headLength = r.Width * (16136f / ScaleLimit);
                    shaftHeight = r.Height - 2f * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit * r.Height);
                }

                break;
            case 2:
                // With Width 200 and a first row equal to a quarter of ScaleLimit, headLength =
                // 200 - 50 = 150. With Height 80 and a second row also a quarter of ScaleLimit,
                // shaftHeight = 80 - 2·20 = 40, so the band spans y 20 to 60 before bucm is added.
                headLength = r.Width - Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit * r.Width;
                shaftHeight = r.Height - 2f * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / ScaleLimit * r.Height);
                break;
            default:
                shaftHeight = r.Height - 2f * (r.Height * (5047f / ScaleLimit));
                headLength = r.Width * (16136f / ScaleLimit);
                break;
        }

        // A vanished shaft with headLength equal to the full width yields three open lines meeting
        // at the right-hand middle point, and CloseFigure is not called.
        if (shaftHeight <= 0f && headLength == r.Width)
        {
            points[0] = new PointF(bucl, r.Height / 2f + bucm);
            points[1] = new PointF(r.Width + bucl, bucm);
            points[2] = new PointF(r.Width + bucl, r.Height / 2f + bucm);
            points[3] = new PointF(r.Width + bucl, r.Height + bucm);
            graphicsPath.AddLine(points[0], points[2]);
            graphicsPath.AddLine(points[1], points[2]);
            graphicsPath.AddLine(points[2], points[3]);
            return graphicsPath;
        }

        // A vanished shaft with no head length gives a right-pointing triangle, drawn as three
        // lines without CloseFigure.
        if (shaftHeight <= 0f && headLength <= 0f)
        {
            points[0] = new PointF(bucl, bucm);
            points[1] = new PointF(r.Width + bucl, r.Height / 2f + bucm);
            points[2] = new PointF(bucl, r.Height + bucm);
            graphicsPath.AddLine(points[0], points[1]);
            graphicsPath.AddLine(points[1], points[2]);
            graphicsPath.AddLine(points[2], points[0]);
            return graphicsPath;
        }

        // Only xau values 1 to 4 fill the points; for any other value the array keeps its default
        // (0,0) entries.
        switch (buci.xau)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                // Points 0 and 5 are the tips at mid-height. Points 1 to 4 trace the upper edge
                // and 6 to 9 the lower edge, mirrored about the centre line, with the band edges
                // at (Height - shaftHeight)/2 and that value plus shaftHeight.
                points[0] = new PointF(bucl, r.Height / 2f + bucm);
                points[1] = new PointF(r.Width - headLength + bucl, bucm);
                points[2] = new PointF(r.Width - headLength + bucl, (r.Height - shaftHeight) / 2f + bucm);
                points[3] = new PointF(headLength + bucl, (r.Height - shaftHeight) / 2f + bucm);
                points[4] = new PointF(headLength + bucl, bucm);
                points[5] = new PointF(r.Width + bucl, r.Height / 2f + bucm);
                points[6] = new PointF(headLength + bucl, r.Height + bucm);
                points[7] = new PointF(headLength + bucl, (r.Height - shaftHeight) / 2f + shaftHeight + bucm);
                points[8] = new PointF(r.Width - headLength + bucl, (r.Height - shaftHeight) / 2f + shaftHeight + bucm);
                points[9] = new PointF(r.Width - headLength + bucl, r.Height + bucm);
                break;
        }

        // The ten segments follow index order and end back at point 0, so reordering the array
        // would change the outline.
        graphicsPath.AddLine(points[0], points[1]);
        graphicsPath.AddLine(points[1], points[2]);
        graphicsPath.AddLine(points[2], points[3]);
        graphicsPath.AddLine(points[3], points[4]);
        graphicsPath.AddLine(points[4], points[5]);
        graphicsPath.AddLine(points[5], points[6]);
        graphicsPath.AddLine(points[6], points[7]);
        graphicsPath.AddLine(points[7], points[8]);
        graphicsPath.AddLine(points[8], points[9]);
        graphicsPath.AddLine(points[9], points[0]);
        graphicsPath.CloseFigure();
        return graphicsPath;
    }
}
