/*
 * Builds a closed 24-vertex polygon: four arrowheads point at the midpoints of the rectangle's
 * edges, joined by a central cross of shafts. It also records a sub-rectangle along the horizontal
 * shaft. Three frame adjustment values set the shaft width, the arrowhead half-width and the
 * arrowhead depth. ApplyBounds hands SetShapeRegionPath the rectangle last stored by BuildPath, or
 * the constructor's rectangle if no path has been built.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShapeGeometry : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF bounds;
    internal StarShapeGeometry(RenderContext context, float left, float top, ShapeOptions2 options)
        : base(context, left, top, options)
    {
        this.bounds = new RectangleF(left, top, options.GetRectangle().Width, options.GetRectangle().Height);
    }
    internal override GraphicsPath BuildPath(RectangleF rect)
    {
        float x = rect.X;
        float y = rect.Y;
        float height;
        float width = rect.Width;
        height = rect.Height;
        float slope;
        float hour, minute, hour2, minuted;
        float temp = 0;

        float temp2 = 0;
        float temp3;
        float temp4 = 0;
        minuted = System.Math.Min(width, height);
        // Each adjustment is scaled by the shorter side and divided by ShapeScale; with no frame
        // or two or fewer values, 22500 is used for all three. For example, with a shorter side of
        // 100 and every ratio 0.2, the shaft is 20 wide and each arrowhead is 40 wide at its base
        // and 20 deep.
        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().AdjustValues.Count > 2)
        {
            temp = minuted * (Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale);
            temp2 = minuted * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
            temp4 = minuted * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[2]) / ShapeScale;
        }
        else
        {
            temp = minuted * (22500f / ShapeScale);
            temp2 = minuted * (22500f / ShapeScale);
            temp4 = minuted * (22500f / ShapeScale);
        }
        // hour2 insets the top and bottom arrowhead bases from the left edge, hour is the
        // arrowhead depth and minute is half the shaft width. minuted, reused here, is the step
        // from a shaft edge out to an arrowhead base corner, and temp3 puts the top shaft's right
        // edge at width / 2 + minute.
        hour2 = width / 2 - temp2;
        hour = temp4;
        minute = temp / 2;
        minuted = temp2 - temp / 2;

        temp3 = width / 2 - minute;
        PointF[] pts = new PointF[24];
        pts[0] = new PointF(x + hour2, y + hour);
        pts[1] = new PointF(x + width / 2, y);
        pts[2] = new PointF(x + width - hour2, y + hour);
        pts[3] = new PointF(x + width - temp3, y + hour);
        pts[4] = new PointF(x + width - temp3, y + height / 2 - minute);
        pts[5] = new PointF(x + width - hour, y + height / 2 - minute);
        pts[6] = new PointF(x + width - hour, y + height / 2 - minute - minuted);
        pts[7] = new PointF(x + width, y + height / 2);
        pts[8] = new PointF(x + width - hour, y + height / 2 + minute + minuted);
        pts[9] = new PointF(x + width - hour, y + height / 2 + minute);
        pts[10] = new PointF(x + width - temp3, y + height / 2 + minute);
        pts[11] = new PointF(x + width - temp3, y + height - hour);
        pts[12] = new PointF(x + width - hour2, y + height - hour);
        pts[13] = new PointF(x + width / 2, y + height);
        pts[14] = new PointF(x + hour2, y + height - hour);
        pts[15] = new PointF(x + hour2 + minuted, y + height - hour);
        pts[16] = new PointF(x + hour2 + minuted, y + height / 2 + minute);
        pts[17] = new PointF(x + hour, y + height / 2 + minute);
        pts[18] = new PointF(x + hour, y + height / 2 + minute + minuted);
        pts[19] = new PointF(x, y + height / 2);
        pts[20] = new PointF(x + hour, y + height / 2 - minute - minuted);
        pts[21] = new PointF(x + hour, y + height / 2 - minute);
        pts[22] = new PointF(x + hour2 + minuted, y + height / 2 - minute);
        pts[23] = new PointF(x + hour2 + minuted, y + hour);

        float b;
        // slope and intercept bb describe the line from the left tip pts[19] to pts[20]. b is
        // where that edge meets the shaft's top line y = pts[21].Y, and a is the distance from
        // there to the arrowhead base. The stored rectangle therefore spans the horizontal shaft
        // widened by a at each end, with height equal to the shaft width. A zero depth or
        // half-width makes a denominator zero, giving non-finite floats rather than an exception.
        slope = (pts[19].Y - pts[20].Y) / (pts[19].X - pts[20].X);
        float bb = (pts[19].X * pts[20].Y - pts[20].X * pts[19].Y) / (pts[19].X - pts[20].X);
        temp2 = pts[21].Y;
        b = (temp2 - bb) / slope;
        float a = pts[21].X - b;
        this.bounds = new RectangleF(b, temp2, pts[5].X - pts[21].X + a * 2, temp);

        GraphicsPath path = new GraphicsPath();
        path.AddPolygon(pts);
        return path;
    }
    internal override void ApplyBounds()
    {
        base.SetShapeRegionPath(bounds);
    }
}
