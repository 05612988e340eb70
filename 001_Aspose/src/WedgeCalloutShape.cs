/*
 * Draws a wedge callout: a rectangle whose outline gains a triangular pointer toward a tip point
 * set by two adjust values. CreatePath asks BuildCalloutPaths for an outline and a text area,
 * keeps the text area's bounds, and returns the outline; DrawOutline later draws text inside those
 * bounds, mirrored horizontally for some flip values. The signs of the adjust values choose the
 * tip's quadrant, and comparing the tip angle with the rectangle's diagonal chooses the edge that
 * carries the wedge. BuildCalloutPoints separately returns the edge midpoints and the tip for a
 * Geometry.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using Aspose.Cells.Drawing;

internal sealed class WedgeCalloutShape : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF textBounds;

    internal WedgeCalloutShape(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, options)
    {
        // Starts as the shape's position plus the options' rectangle size. CreatePath overwrites
        // it, so DrawOutline uses this value only if CreatePath has not run.
        this.textBounds = new System.Drawing.RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(RectangleF bounds)
    {
        System.Drawing.Drawing2D.GraphicsPath[] paths = BuildCalloutPaths(this.buci, bounds);
        if (paths.Length > 1)
        {
            // textBounds takes the bounds of the second path, the text area.
            this.textBounds = RectangleHelper.GetPathBounds(paths[1]);
        }
        return paths[0];
    }

    internal static System.Drawing.Drawing2D.GraphicsPath[] BuildCalloutPaths(ShapeObject shape, System.Drawing.RectangleF bounds)
    {
        System.Drawing.Drawing2D.GraphicsPath[] paths = new System.Drawing.Drawing2D.GraphicsPath[2];
        paths[0] = new System.Drawing.Drawing2D.GraphicsPath();
        System.Drawing.Drawing2D.GraphicsPath outline = paths[0];
        paths[1] = new System.Drawing.Drawing2D.GraphicsPath();
        System.Drawing.Drawing2D.GraphicsPath textArea = paths[1];
        float tipX = 0f;
        float tipY = 0f;
        float adjustX = 0f;
        float adjustY = 0f;
        System.Drawing.PointF[] points = new PointF[7];
        // scale divides both adjust values when the tip is placed below; it comes from
        // GetChartSizeLimit with the shape's isVisible flag.
        float scale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        // Frame adjust values win when both are present; the list is read at indexes 0 and 1.
        if (shape.GetFrame() != null)
        {
            if (shape.GetFrame().buyr.Count > 1)
            {
                adjustX = System.Convert.ToSingle(shape.GetFrame().buyr[0]);
                adjustY = System.Convert.ToSingle(shape.GetFrame().buyr[1]);
            }
            else
            {
                // Fixed defaults are used when there is no frame or fewer than two adjust values.
                adjustX = -20473f;
                adjustY = 61957f;
            }
        }
        else
        {
            adjustX = -20473f;
            adjustY = 61957f;
        }
        // The tip is measured from the top-left corner as half the size plus the size times the
        // absolute adjust ratio, so before sign handling it always lies at or right of and below
        // the centre. Example: width 100 and a ratio of 0.2 give tipX = 50 + 20 = 70.
        tipX = ((float)bounds.Width / 2f) + ((float)bounds.Width * Math.Abs((adjustX / scale)));
        tipY = ((float)bounds.Height / 2f) + ((float)bounds.Height * Math.Abs((adjustY / scale)));
        // While both absolute ratios are at most 0.5 the tip stays inside the rectangle, and both
        // paths become plain copies of bounds with no wedge.
        if (tipX <= (float)bounds.Width && tipY <= (float)bounds.Height)
        {
            outline.AddRectangle(bounds);
            textArea.AddRectangle(bounds);
            return paths;
        }
        // Angle of the diagonal from the vertical, in degrees: atan(width/height). A square gives
        // 45, and a wide rectangle gives more.
        float diagonalAngle = (float)(Math.Atan((double)(bounds.Width / bounds.Height)) * 180d / Math.PI);
        float tipAngle = 0;
        // atan(tipY/tipX) lies between 0 and 90 because both values are positive, and the adjust
        // signs place it in a quadrant. Both positive keep it; x at most zero with y positive
        // gives 180 minus it; x negative with y at most zero gives 180 plus it; every other case
        // gives 360 minus it.
        if (adjustX > 0 && adjustY > 0)
        {
            tipAngle = (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        else if (adjustX <= 0 && adjustY > 0)
        {
            tipAngle = 180 - (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        else if (adjustX < 0 && adjustY <= 0)
        {
            tipAngle = 180 + (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        else
        {
            tipAngle = 360 - (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        // Eight sectors split each quadrant at the diagonal, and a boundary shared by two sectors
        // goes to the first. Each sector fills points with the tip first, then one wedge base
        // point, the corners in order, and the other base point. Example: a square (45) with
        // tipY/tipX = 0.5 and both adjusts positive gives about 26.6 degrees, which puts the wedge
        // on the right edge between 58% and 83% of the height.
        if ((tipAngle >= 0) && (tipAngle <= 90 - diagonalAngle))
        {
            points[0] = new System.Drawing.PointF(bounds.X + tipX, bounds.Y + tipY);
            points[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.83f);
            points[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
            points[3] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height);
            points[4] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[5] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
            points[6] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.58f);
            // In every sector the text area spans two opposite corners, so it always equals
            // bounds.
            textArea.AddRectangle(new System.Drawing.RectangleF(points[4].X, points[4].Y, points[2].X - points[4].X, points[2].Y - points[4].Y));
        }
        else if ((tipAngle >= 90 - diagonalAngle) && (tipAngle <= 90))
        {
            // Steep below: the wedge moves to the bottom edge, between 58% and 83% of the width.
            points[0] = new System.Drawing.PointF(bounds.X + tipX, bounds.Y + tipY);
            points[1] = new System.Drawing.PointF(bounds.X + bounds.Width * 0.58f, bounds.Y + bounds.Height);
            points[2] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height);
            points[3] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
            points[5] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
            points[6] = new System.Drawing.PointF(bounds.X + bounds.Width * 0.83f, bounds.Y + bounds.Height);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[3].X, points[3].Y, points[5].X - points[3].X, points[5].Y - points[3].Y));
        }
        else if ((tipAngle > 90) && (tipAngle <= (90 + diagonalAngle)))
        {
            // In the left-hand quadrants tip x is mirrored to Width - tipX; here the wedge is on
            // the bottom edge at 17% to 42% of the width.
            points[0] = new System.Drawing.PointF(bounds.Width - tipX + bounds.X, tipY + bounds.Y);
            points[1] = new System.Drawing.PointF(0.17f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Y);
            points[5] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
            points[6] = new System.Drawing.PointF(0.42f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[3].X, points[3].Y, points[5].X - points[3].X, points[5].Y - points[3].Y));
        }
        else if ((tipAngle >= 90 + diagonalAngle) && (tipAngle <= 180))
        {
            // overflowX is how far tipX passes the width, so X - overflowX equals the mirrored X +
            // Width - tipX. The wedge is on the left edge at 58% to 83% of the height.
            float overflowX = (tipX - bounds.Width);
            points[0] = new System.Drawing.PointF(bounds.X - overflowX, tipY + bounds.Y);
            points[1] = new System.Drawing.PointF(bounds.X, bounds.Height * 0.58f + bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
            points[5] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
            points[6] = new System.Drawing.PointF(bounds.X, bounds.Height * 0.83f + bounds.Y);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[2].X, points[2].Y, points[4].X - points[2].X, points[4].Y - points[2].Y));
        }
        else if ((tipAngle > 180) && (tipAngle <= (180 + (90 - diagonalAngle))))
        {
            // Up and to the left, shallow: the tip is mirrored on both axes, and the wedge is on
            // the left edge at 17% to 42% of the height.
            float overflowX = (tipX - bounds.Width);
            points[0] = new System.Drawing.PointF(bounds.X - overflowX, bounds.Height - tipY + bounds.Y);
            points[1] = new System.Drawing.PointF(bounds.X, bounds.Height * 0.17f + bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
            points[5] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
            points[6] = new System.Drawing.PointF(bounds.X, bounds.Height * 0.42f + bounds.Y);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[2].X, points[2].Y, points[4].X - points[2].X, points[4].Y - points[2].Y));
        }
        else if ((tipAngle >= 180 + (90 - diagonalAngle)) && (tipAngle <= 270))
        {
            // Y - overflowY equals Y + Height - tipY, which puts the tip above the top. The wedge
            // is on the top edge at 17% to 42% of the width.
            float overflowY = (tipY - bounds.Height);
            points[0] = new System.Drawing.PointF(bounds.X + bounds.Width - tipX, bounds.Y - overflowY);
            points[1] = new System.Drawing.PointF(0.42f * bounds.Width + bounds.X, bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
            points[5] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[6] = new System.Drawing.PointF(bounds.Width * 0.17f + bounds.X, bounds.Y);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[5].X, points[5].Y, points[3].X - points[5].X, points[3].Y - points[5].Y));
        }
        else if ((tipAngle > 270) && (tipAngle <= (270 + diagonalAngle)))
        {
            float overflowY = (tipY - bounds.Height);
            // Up and to the right, steep: tip x is not mirrored, and the wedge is on the top edge
            // at 58% to 83% of the width.
            points[0] = new System.Drawing.PointF(bounds.X + tipX, bounds.Y - overflowY);
            points[1] = new System.Drawing.PointF(0.83f * bounds.Width + bounds.X, bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
            points[5] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[6] = new System.Drawing.PointF(0.58f * bounds.Width + bounds.X, bounds.Y);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[5].X, points[5].Y, points[3].X - points[5].X, points[3].Y - points[5].Y));
        }
        else if ((tipAngle >= 270 + diagonalAngle) && (tipAngle <= 360))
        {
            // Up and to the right, shallow: the wedge is on the right edge at 17% to 42% of the
            // height.
            points[0] = new System.Drawing.PointF(bounds.X + tipX, bounds.Y + bounds.Height - tipY);
            points[1] = new System.Drawing.PointF(bounds.Width + bounds.X, 0.42f * bounds.Height + bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
            points[4] = new System.Drawing.PointF(bounds.X, bounds.Y);
            points[5] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Y);
            points[6] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height * 0.17f + bounds.Y);
            textArea.AddRectangle(new System.Drawing.RectangleF(points[4].X, points[4].Y, points[2].X - points[4].X, points[2].Y - points[4].Y));
        }
        // The seven points form one closed polygon, which takes the place of the plain rectangle
        // from the early-return case.
        outline.AddPolygon(points);
        outline.CloseFigure();
        return paths;
    }

    internal override void DrawOutline()
    {
        // For xau values 2 and 4 the transform gets a horizontal mirror about the text centre, so
        // x becomes 2·centerX − x; with centerX at 50, a point at 30 lands at 70. The mirror is
        // multiplied into buce and is not undone here.
        int flip = this.buci.xau;
        if (flip == 2 || flip == 4)
        {
            float centerX = this.textBounds.X + this.textBounds.Width / 2f;
            System.Drawing.Drawing2D.Matrix mirror = new System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, 1f, centerX * 2f, 0f);
            this.buce.MultiplyTransform(mirror);
        }
        base.DrawText(this.textBounds);
    }

    internal static System.Drawing.PointF[] BuildCalloutPoints(System.Drawing.RectangleF bounds, Geometry geometry)
    {
        float width = bounds.Width;
        float height = bounds.Height;
        float left = bounds.X;
        float top = bounds.Y;
        float right = bounds.X + width;
        float bottom = bounds.Y + height;
        float centerX = left + width / 2f;
        float centerY = top + height / 2f;
        // These defaults apply unless the Geometry has at least two adjust values. Unlike
        // BuildCalloutPaths, the values are signed fractions of the size added to the centre, with
        // no scale. Example: width 100 and height 40 at the origin give a tip at (29.527, 44.783).
        float tipOffsetX = width * -0.20473f;
        float tipOffsetY = height * 0.61957f;
        // When at least two adjust values exist, the first two are read.
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
        {
            tipOffsetX = width * (float)geometry.ShapeAdjustValues[0].Value;
            tipOffsetY = height * (float)geometry.ShapeAdjustValues[1].Value;
        }
        // The order is the top, left, bottom and right edge midpoints, then the tip.
        return new System.Drawing.PointF[5]
        {
            new System.Drawing.PointF(centerX, top),
            new System.Drawing.PointF(left, centerY),
            new System.Drawing.PointF(centerX, bottom),
            new System.Drawing.PointF(right, centerY),
            new System.Drawing.PointF(centerX + tipOffsetX, centerY + tipOffsetY)
        };
    }
}
