/*
 * Draws a rounded-rectangle callout whose pointer runs out to a tip set by two shape adjustments,
 * and places its text on the body of that shape. BuildCalloutPath and DrawCalloutText each read
 * the adjustments the same way and scale them by ShapeScale into offsets from the shape's top-left
 * corner. Each then turns the tip position into a direction in degrees. That direction is compared
 * against sectors bounded by the angle of the box's diagonal, which picks the edge that carries
 * the pointer and whether the body must shift right or down so the tip can sit at the left or top
 * of the bounds. The two methods share nothing beyond what the render context returns, so a change
 * to the sector logic in one needs the same change in the other.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class CalloutShape4 : ShapeBase
{
    internal CalloutShape4(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, renderer)
    {
    }

    /// <summary>
    /// Builds the outline as one figure: four quarter-arcs run clockwise from the top-left corner
    /// (start angles 180, 270, 0 and 90 degrees), and the pointer's two lines go between the arcs
    /// of the edge they leave from. GraphicsPath joins each new segment to the end of the last with
    /// a straight line, which draws the straight edges between corners.
    /// </summary>
    internal override GraphicsPath BuildCalloutPath(RectangleF bounds)
    {
        var point = new PointF[7];
        var graphicsPath = new GraphicsPath();
        // Each corner arc uses a square with side 0.3 times the shorter side; for bounds of 100×50
        // that is 15, a corner radius of 7.5.
        float cornerSize = 2.0f * System.Math.Min(bounds.Width, bounds.Height) * 0.15f;

        // Starting values for the two adjustments; each is replaced only by an adjustment whose
        // GetColumn() is 327 or 328 respectively.
        float xadjust = 1111.0f;
        float yadjust = 26041.0f;
        float offsetX = 0.0f;
        float offsetY = 0.0f;
        ArrayList adjustments = this.RenderContext2.GetFrame().Adjustments;
        if (adjustments.Count > 0)
        {
            // If several adjustments share an id, the last one in the list wins.
            foreach (IndexPair2 adjustment in adjustments)
            {
                if (adjustment.GetColumn() == 327)
                {
                    xadjust = System.Convert.ToSingle(adjustment.GetRow());
                }

                if (adjustment.GetColumn() == 328)
                {
                    yadjust = System.Convert.ToSingle(adjustment.GetRow());
                }
            }

            // Offsets are measured from the top-left of bounds and made positive; the sign of each
            // raw adjustment stays in xadjust and yadjust and picks the shifted-body branches
            // below.
            offsetX = System.Math.Abs(bounds.Width * (xadjust / ShapeScale));
            offsetY = System.Math.Abs(bounds.Height * (yadjust / ShapeScale));
            // Both adjustments positive with the tip inside the bounds leaves nothing to point at,
            // so the path is a plain rounded rectangle and returns early.
            if (xadjust > 0.0f && yadjust > 0.0f && offsetX <= bounds.Width && offsetY <= bounds.Height)
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize;
                graphicsPath.AddArc(rect, 0.0f, 90f);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
                graphicsPath.CloseFigure();
                return graphicsPath;
            }
        }
        else
        {
            // With no adjustments at all the defaults are used and the early-return test above is
            // skipped, so the path always gets a pointer in this case.
            xadjust = 1111.0f;
            yadjust = 26041.0f;
            offsetX = bounds.Width * System.Math.Abs(xadjust / ShapeScale);
            offsetY = bounds.Height * System.Math.Abs(yadjust / ShapeScale);
        }

        // Angle in degrees between the vertical and the diagonal of bounds; for 100×50 it is
        // atan(2), about 63.43, which puts the sector limits below at 26.57, 153.43, 206.57 and
        // 333.43.
        float diagonalAngle = (float) (System.Math.Atan(bounds.Width / bounds.Height) * 180.0 / 3.1415926535897931);
        float angle = 0.0f;
        // Each branch turns the tip into a direction between 0 and 360 degrees for the sector
        // tests, using the sign of each adjustment and where the offset lies relative to the
        // centre or edges of bounds.
        if (xadjust > 0.0f && yadjust > 0.0f)
        {
            // Tip left of the centre line and below the bottom edge: 90 degrees plus the tilt from
            // straight down, measured from the centre.
            if (offsetX < bounds.Width / 2.0f && offsetY > bounds.Height)
            {
                angle = 90.0f + (float) (System.Math.Atan((bounds.Width / 2.0f - offsetX) / (offsetY - bounds.Height / 2.0f)) * 180.0 / 3.1415926535897931);
            }
            else if (offsetX > bounds.Width && offsetY < bounds.Height / 2.0f)
            {
                // Tip right of the right edge and above the centre line. For 100×50 with offsets
                // 150 and 20 this gives 360 minus atan(45/100), about 335.8. That falls in the
                // last sector (at least 333.43) and puts the pointer on the right edge.
                angle = 360.0f - (float) (System.Math.Atan((bounds.Height / 2.0f + offsetY) / (offsetX - bounds.Width / 2.0f)) * 180.0 / 3.1415926535897931);
            }
            else
            {
                // In every other positive case the angle is taken from the top-left corner of
                // bounds to the tip, not from the centre.
                angle = (float) (System.Math.Atan(offsetY / offsetX) * 180.0 / 3.1415926535897931);
            }
        }
        else if (xadjust < 0.0f && yadjust > 0.0f)
        {
            // A negative xadjust puts the tip offsetX to the left of bounds, so its horizontal
            // distance from the centre is width/2 plus offsetX.
            if (offsetY > bounds.Height / 2.0f)
            {
                angle = 90.0f + (float) (System.Math.Atan((bounds.Width / 2.0f + offsetX) / (offsetY - bounds.Height / 2.0f)) * 180.0 / 3.1415926535897931);
            }
            else
            {
                angle = 180.0f + (float) (System.Math.Atan((bounds.Height / 2.0f - offsetY) / (offsetX + bounds.Width / 2.0f)) * 180.0 / 3.1415926535897931);
            }
        }
        else if (xadjust < 0.0f && yadjust < 0.0f)
        {
            // Tip above and to the left: both distances from the centre grow by the offsets,
            // giving an angle between 180 and 270 degrees.
            angle = 180.0f + (float) (System.Math.Atan((bounds.Height / 2.0f + offsetY) / (offsetX + bounds.Width / 2.0f)) * 180.0 / 3.1415926535897931);
        }
        else if (offsetX > bounds.Width / 2.0f)
        {
            // The remaining sign combinations, zeros included, are handled as a tip above the
            // shape. Right of centre gives 270 to 360 degrees; otherwise it gives 180 to 270
            // degrees.
            angle = 360.0f - (float) (System.Math.Atan((bounds.Height / 2.0f + offsetY) / (offsetX - bounds.Width / 2.0f)) * 180.0 / 3.1415926535897931);
        }
        else
        {
            angle = 180.0f + (float) (System.Math.Atan((bounds.Height / 2.0f + offsetY) / (bounds.Width / 2.0f - offsetX)) * 180.0 / 3.1415926535897931);
        }

        // Right edge: the pointer leaves between the top-right and bottom-right arcs, from 58% to
        // 83% of the height, with the tip at the offset.
        if (angle >= 0.0f && angle <= 90.0f - diagonalAngle)
        {
            SizeF size = new SizeF(cornerSize, cornerSize);
            RectangleF rect = new RectangleF(bounds.Location, size);
            point[0] = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.58f);
            point[1] = new PointF(bounds.X + offsetX, bounds.Y + offsetY);
            point[2] = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.83f);
            graphicsPath.AddArc(rect, 180f, 90f);
            rect.X = bounds.Right - cornerSize;
            graphicsPath.AddArc(rect, 270f, 90f);
            graphicsPath.AddLine(point[0], point[1]);
            graphicsPath.AddLine(point[1], point[2]);
            rect.Y = bounds.Bottom - cornerSize;
            graphicsPath.AddArc(rect, 0f, 90f);
            rect.X = bounds.Left;
            graphicsPath.AddArc(rect, 90f, 90f);
        }
        else if (angle > 90.0f - diagonalAngle && angle < 90.0f)
        {
            SizeF size = new SizeF(cornerSize, cornerSize);
            RectangleF rect = new RectangleF(bounds.Location, size);
            point[0] = new PointF(bounds.X + bounds.Width * 0.83f, bounds.Y + bounds.Height);
            point[1] = new PointF(bounds.X + offsetX, bounds.Y + offsetY);
            point[2] = new PointF(bounds.X + bounds.Width * 0.58f, bounds.Y + bounds.Height);
            graphicsPath.AddArc(rect, 180f, 90f);
            rect.X = bounds.Right - cornerSize;
            graphicsPath.AddArc(rect, 270f, 90f);
            rect.Y = bounds.Bottom - cornerSize;
            graphicsPath.AddArc(rect, 0f, 90f);
            graphicsPath.AddLine(point[0], point[1]);
            graphicsPath.AddLine(point[1], point[2]);
            rect.X = bounds.Left;
            graphicsPath.AddArc(rect, 90f, 90f);
        }
        else if (angle >= 90.0f && angle <= 90.0f + diagonalAngle)
        {
            // Left part of the bottom edge. With a negative xadjust the tip is drawn at bounds.X
            // and every corner moves right by offsetX, so the body ends offsetX past bounds.Right.
            if (xadjust < 0.0f)
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftX = offsetX;
                point[0] = new PointF(shiftX + 0.42f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                point[1] = new PointF(bounds.X, offsetY + bounds.Y);
                point[2] = new PointF(shiftX + 0.17f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                rect.X = rect.X + shiftX;
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize + shiftX;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize;
                graphicsPath.AddArc(rect, 0f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.X = bounds.Left + shiftX;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
            else
            {
                // A positive xadjust keeps the body in place and puts the tip at the offsets
                // themselves.
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                point[0] = new PointF(0.42f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                point[1] = new PointF(bounds.X + offsetX, offsetY + bounds.Y);
                point[2] = new PointF(0.17f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize;
                graphicsPath.AddArc(rect, 0f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
        }
        else if (angle > 90.0f + diagonalAngle && angle < 180.0f)
        {
            // Left edge: the lines come after the bottom-left arc, so closing the figure finishes
            // that edge. Here the body is always shifted right by offsetX and the tip sits on the
            // left line of bounds.
            SizeF size = new SizeF(cornerSize, cornerSize);
            RectangleF rect = new RectangleF(bounds.Location, size);
            float shiftX = offsetX;
            point[0] = new PointF(shiftX + bounds.X, bounds.Height * 0.83f + bounds.Y);
            point[1] = new PointF(bounds.X, offsetY + bounds.Y);
            point[2] = new PointF(shiftX + bounds.X, bounds.Height * 0.58f + bounds.Y);
            rect.X = rect.X + shiftX;
            graphicsPath.AddArc(rect, 180f, 90f);
            rect.X = bounds.Right - cornerSize + shiftX;
            graphicsPath.AddArc(rect, 270f, 90f);
            rect.Y = bounds.Bottom - cornerSize;
            graphicsPath.AddArc(rect, 0f, 90f);
            rect.X = bounds.Left + shiftX;
            graphicsPath.AddArc(rect, 90f, 90f);
            graphicsPath.AddLine(point[0], point[1]);
            graphicsPath.AddLine(point[1], point[2]);
        }
        else if (angle >= 180.0f && angle <= 180.0f + (90.0f - diagonalAngle))
        {
            // Upper left edge, from 42% to 17% of the height. A negative yadjust also moves the
            // body down by offsetY and puts the tip at the top-left corner of bounds.
            if (yadjust < 0.0f)
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftX = offsetX;
                float shiftY = offsetY;
                point[0] = new PointF(shiftX + bounds.X, bounds.Height * 0.42f + shiftY + bounds.Y);
                point[1] = new PointF(bounds.X, bounds.Y);
                point[2] = new PointF(shiftX + bounds.X, bounds.Height * 0.17f + shiftY + bounds.Y);
                rect.X = rect.X + shiftX;
                rect.Y = rect.Y + shiftY;
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize + shiftX;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize + shiftY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left + shiftX;
                graphicsPath.AddArc(rect, 90f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
            }
            else
            {
                // Otherwise only the horizontal shift applies, and the tip keeps its vertical
                // offset.
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftX = offsetX;
                point[0] = new PointF(shiftX + bounds.X, bounds.Height * 0.42f + bounds.Y);
                point[1] = new PointF(bounds.X, offsetY + bounds.Y);
                point[2] = new PointF(shiftX + bounds.X, bounds.Height * 0.17f + bounds.Y);
                rect.X = rect.X + shiftX;
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize + shiftX;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left + shiftX;
                graphicsPath.AddArc(rect, 90f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
            }
        }
        else if (angle >= 180.0f + (90.0f - diagonalAngle) && angle < 270.0f)
        {
            // Left part of the top edge: the lines follow the top-left arc at 17% and 42% of the
            // width. A negative xadjust shifts the body right and down and puts the tip at the
            // top-left corner of bounds.
            if (xadjust < 0.0f)
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftX = offsetX;
                float shiftY = offsetY;
                point[0] = new PointF(shiftX + 0.17f * bounds.Width + bounds.X, shiftY + bounds.Y);
                point[1] = new PointF(bounds.X, bounds.Y);
                point[2] = new PointF(shiftX + 0.42f * bounds.Width + bounds.X, shiftY + bounds.Y);
                rect.X = rect.X + shiftX;
                rect.Y = rect.Y + shiftY;
                graphicsPath.AddArc(rect, 180f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.X = bounds.Right - cornerSize + shiftX;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize + shiftY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left + shiftX;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
            else
            {
                // Only the downward shift applies here; the tip stays offsetX along the top line
                // of bounds.
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftY = offsetY;
                point[0] = new PointF(bounds.Width * 0.17f + bounds.X, shiftY + bounds.Y);
                point[1] = new PointF(bounds.X + offsetX, bounds.Y);
                point[2] = new PointF(0.42f * bounds.Width + bounds.X, shiftY + bounds.Y);
                rect.Y = rect.Y + shiftY;
                graphicsPath.AddArc(rect, 180f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize + shiftY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
        }
        else if (angle >= 270.0f && angle <= 270.0f + diagonalAngle)
        {
            // Right part of the top edge, from 58% to 83% of the width, with the body moved down
            // by offsetY and the tip on the top line of bounds.
            if (offsetX > bounds.Width)
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftY = offsetY;
                point[0] = new PointF(0.58f * bounds.Width + bounds.X, shiftY + bounds.Y);
                point[1] = new PointF(bounds.X + offsetX, bounds.Y);
                point[2] = new PointF(0.83f * bounds.Width + bounds.X, shiftY + bounds.Y);
                rect.Y = rect.Y + shiftY;
                graphicsPath.AddArc(rect, 180f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize + shiftY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
            else
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftY = offsetY;
                point[0] = new PointF(0.58f * bounds.Width + bounds.X, shiftY + bounds.Y);
                point[1] = new PointF(bounds.X + offsetX, bounds.Y);
                point[2] = new PointF(0.83f * bounds.Width + bounds.X, shiftY + bounds.Y);
                rect.Y = rect.Y + shiftY;
                graphicsPath.AddArc(rect, 180f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = bounds.Bottom - cornerSize + shiftY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
        }
        else if (angle >= 270.0f + diagonalAngle && angle <= 360.0f)
        {
            // Upper right edge, from 17% to 42% of the height. A negative yadjust moves the body
            // down by offsetY and puts the tip on the top line of bounds.
            if (yadjust < 0.0f)
            {
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                float shiftY = offsetY;
                point[0] = new PointF(bounds.Width + bounds.X, shiftY + bounds.Height * 0.17f + bounds.Y);
                point[1] = new PointF(bounds.X + offsetX, bounds.Y);
                point[2] = new PointF(bounds.Width + bounds.X, 0.42f * bounds.Height + shiftY + bounds.Y);
                rect.Y = rect.Y + shiftY;
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.Y = bounds.Bottom - cornerSize + shiftY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
            else
            {
                // The body stays in place and the tip is at both offsets.
                SizeF size = new SizeF(cornerSize, cornerSize);
                RectangleF rect = new RectangleF(bounds.Location, size);
                point[0] = new PointF(bounds.Width + bounds.X, bounds.Height * 0.17f + bounds.Y);
                point[1] = new PointF(bounds.X + offsetX, bounds.Y + offsetY);
                point[2] = new PointF(bounds.Width + bounds.X, 0.42f * bounds.Height + bounds.Y);
                graphicsPath.AddArc(rect, 180f, 90f);
                rect.X = bounds.Right - cornerSize;
                graphicsPath.AddArc(rect, 270f, 90f);
                graphicsPath.AddLine(point[0], point[1]);
                graphicsPath.AddLine(point[1], point[2]);
                rect.Y = bounds.Bottom - cornerSize;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = bounds.Left;
                graphicsPath.AddArc(rect, 90f, 90f);
            }
        }

        // Closing the figure draws the last straight edge back to the start of the first arc.
        graphicsPath.CloseFigure();
        return graphicsPath;
    }

    /// <summary>
    /// Works out the same tip direction as BuildCalloutPath, but from the render context's width
    /// and height. It sets the text area to the shape rectangle moved by the same shifts the path
    /// gives the body, so the text lands on the body and not under the pointer.
    /// </summary>
    internal override void DrawCalloutText()
    {
        this.GraphicsCanvas.Restore();
        ArrayList adjustments = this.RenderContext2.GetFrame().Adjustments;
        float offsetX = 0.0f;
        float offsetY = 0.0f;
        float xadjust = 1111.0f;
        float yadjust = 26041.0f;
        // Unlike the path, there is no early return when the tip lies inside the shape; those
        // cases go on to the angle sectors below.
        if (adjustments.Count > 0)
        {
            foreach (IndexPair2 adjustment in adjustments)
            {
                if (adjustment.GetColumn() == 327)
                {
                    xadjust = System.Convert.ToSingle(adjustment.GetRow());
                }

                if (adjustment.GetColumn() == 328)
                {
                    yadjust = System.Convert.ToSingle(adjustment.GetRow());
                }
            }

            // Like the path, this scales by ShapeScale. The offset is the width times xadjust
            // divided by ShapeScale.
            offsetX = System.Math.Abs(this.RenderContext2.GetWidth() * (xadjust / ShapeScale));
            offsetY = System.Math.Abs(this.RenderContext2.GetHeight() * (yadjust / ShapeScale));
        }
        else
        {
            xadjust = 1111.0f;
            yadjust = 26041.0f;
            offsetX = this.RenderContext2.GetWidth() * System.Math.Abs(xadjust / ShapeScale);
            offsetY = this.RenderContext2.GetHeight() * System.Math.Abs(yadjust / ShapeScale);
        }

        // Same sector limit as in BuildCalloutPath, and the branches below repeat its angle
        // formulas, so the two must change together.
        float diagonalAngle = (float) (System.Math.Atan(this.RenderContext2.GetWidth() / this.RenderContext2.GetHeight()) * 180.0 / 3.1415926535897931);
        float angle = 0.0f;
        if (xadjust > 0.0f && yadjust > 0.0f)
        {
            if (offsetX < this.RenderContext2.GetWidth() / 2.0f && offsetY > this.RenderContext2.GetHeight())
            {
                angle = 90.0f + (float) (System.Math.Atan((this.RenderContext2.GetWidth() / 2.0f - offsetX) / (offsetY - this.RenderContext2.GetHeight() / 2.0f)) * 180.0 / 3.1415926535897931);
            }
            else if (offsetX > this.RenderContext2.GetWidth() && offsetY < this.RenderContext2.GetHeight() / 2.0f)
            {
                angle = 360.0f - (float) (System.Math.Atan((this.RenderContext2.GetHeight() / 2.0f + offsetY) / (offsetX - this.RenderContext2.GetWidth() / 2.0f)) * 180.0 / 3.1415926535897931);
            }
            else
            {
                angle = (float) (System.Math.Atan(offsetY / offsetX) * 180.0 / 3.1415926535897931);
            }
        }
        else if (xadjust < 0.0f && yadjust > 0.0f)
        {
            if (offsetY > this.RenderContext2.GetHeight() / 2.0f)
            {
                angle = 90.0f + (float) (System.Math.Atan((this.RenderContext2.GetWidth() / 2.0f + offsetX) / (offsetY - this.RenderContext2.GetHeight() / 2.0f)) * 180.0 / 3.1415926535897931);
            }
            else
            {
                angle = 180.0f + (float) (System.Math.Atan((this.RenderContext2.GetHeight() / 2.0f - offsetY) / (offsetX + this.RenderContext2.GetWidth() / 2.0f)) * 180.0 / 3.1415926535897931);
            }
        }
        else if (xadjust < 0.0f && yadjust < 0.0f)
        {
            angle = 180.0f + (float) (System.Math.Atan((this.RenderContext2.GetHeight() / 2.0f + offsetY) / (offsetX + this.RenderContext2.GetWidth() / 2.0f)) * 180.0 / 3.1415926535897931);
        }
        else if (offsetX > this.RenderContext2.GetWidth() / 2.0f)
        {
            angle = 360.0f - (float) (System.Math.Atan((this.RenderContext2.GetHeight() / 2.0f + offsetY) / (offsetX - this.RenderContext2.GetWidth() / 2.0f)) * 180.0 / 3.1415926535897931);
        }
        else
        {
            angle = 180.0f + (float) (System.Math.Atan((this.RenderContext2.GetHeight() / 2.0f + offsetY) / (this.RenderContext2.GetWidth() / 2.0f - offsetX)) * 180.0 / 3.1415926535897931);
        }

        // Stays an empty rectangle when no sector test below matches, for instance when an angle
        // is NaN.
        RectangleF textArea = new RectangleF();
        // Pointer on the right edge or the right part of the bottom edge: the body is not moved,
        // so the shape rectangle is used as is.
        if (angle >= 0.0f && angle <= 90.0f - diagonalAngle)
        {
            textArea = this.RenderContext2.GetRectangle();
        }
        else if (angle >= 90.0f - diagonalAngle && angle < 90.0f)
        {
            textArea = this.RenderContext2.GetRectangle();
        }
        else if (angle >= 90.0f && angle <= 90.0f + diagonalAngle)
        {
            // Matches the path: a negative xadjust moves the text area right by offsetX, while the
            // width and height stay those of the shape rectangle.
            if (xadjust < 0.0f)
            {
                float shiftX = offsetX;
                float left = this.RenderContext2.GetLeft() + shiftX;
                float top = this.RenderContext2.GetTop();
                RectangleF shapeRect = this.RenderContext2.GetRectangle();
                float width = shapeRect.Width;
                shapeRect = this.RenderContext2.GetRectangle();
                textArea = new RectangleF(left, top, width, shapeRect.Height);
            }
            else
            {
                textArea = this.RenderContext2.GetRectangle();
            }
        }
        else if (angle >= 90.0f + diagonalAngle && angle < 180.0f)
        {
            // Left-edge sector: always shifted right, as the path is.
            float shiftX = offsetX;
            float left = this.RenderContext2.GetLeft() + shiftX;
            float top = this.RenderContext2.GetTop();
            RectangleF shapeRect = this.RenderContext2.GetRectangle();
            float width = shapeRect.Width;
            shapeRect = this.RenderContext2.GetRectangle();
            textArea = new RectangleF(left, top, width, shapeRect.Height);
        }
        else if (angle >= 180.0f && angle <= 180.0f + (90.0f - diagonalAngle))
        {
            // A negative yadjust adds the downward shift as well, matching a body moved by both
            // offsets.
            if (yadjust < 0.0f)
            {
                float shiftX = offsetX;
                float shiftY = offsetY;
                float left = this.RenderContext2.GetLeft() + shiftX;
                float top = this.RenderContext2.GetTop() + shiftY;
                RectangleF shapeRect = this.RenderContext2.GetRectangle();
                float width = shapeRect.Width;
                shapeRect = this.RenderContext2.GetRectangle();
                textArea = new RectangleF(left, top, width, shapeRect.Height);
            }
            else
            {
                float shiftX = offsetX;
                float left = this.RenderContext2.GetLeft() + shiftX;
                float top = this.RenderContext2.GetTop();
                RectangleF shapeRect = this.RenderContext2.GetRectangle();
                float width = shapeRect.Width;
                shapeRect = this.RenderContext2.GetRectangle();
                textArea = new RectangleF(left, top, width, shapeRect.Height);
            }
        }
        else if (angle >= 180.0f + (90.0f - diagonalAngle) && angle < 270.0f)
        {
            // Top-left sector: shifted right and down for a negative xadjust, only down otherwise.
            if (xadjust < 0.0f)
            {
                float shiftX = offsetX;
                float shiftY = offsetY;
                float left = this.RenderContext2.GetLeft() + shiftX;
                float top = this.RenderContext2.GetTop() + shiftY;
                RectangleF shapeRect = this.RenderContext2.GetRectangle();
                float width = shapeRect.Width;
                shapeRect = this.RenderContext2.GetRectangle();
                textArea = new RectangleF(left, top, width, shapeRect.Height);
            }
            else
            {
                float shiftY = offsetY;
                float left = this.RenderContext2.GetLeft();
                float top = this.RenderContext2.GetTop() + shiftY;
                RectangleF shapeRect = this.RenderContext2.GetRectangle();
                float width = shapeRect.Width;
                shapeRect = this.RenderContext2.GetRectangle();
                textArea = new RectangleF(left, top, width, shapeRect.Height);
            }
        }
        else if (angle >= 270.0f && angle <= 270.0f + diagonalAngle)
        {
            // Top-right sector: only the downward shift.
            float shiftY = offsetY;
            float left = this.RenderContext2.GetLeft();
            float top = this.RenderContext2.GetTop() + shiftY;
            RectangleF shapeRect = this.RenderContext2.GetRectangle();
            float width = shapeRect.Width;
            shapeRect = this.RenderContext2.GetRectangle();
            textArea = new RectangleF(left, top, width, shapeRect.Height);
        }
        else if (angle >= 270.0f + diagonalAngle && angle <= 360.0f)
        {
            // Upper-right sector: moved down for a negative yadjust, unshifted otherwise.
            if (yadjust < 0.0f)
            {
                float shiftY = offsetY;
                float left = this.RenderContext2.GetLeft();
                float top = this.RenderContext2.GetTop() + shiftY;
                RectangleF shapeRect = this.RenderContext2.GetRectangle();
                float width = shapeRect.Width;
                shapeRect = this.RenderContext2.GetRectangle();
                textArea = new RectangleF(left, top, width, shapeRect.Height);
            }
            else
            {
                textArea = this.RenderContext2.GetRectangle();
            }
        }

        // RectangleF is a struct, so the inset steps below change textRect and leave textArea as
        // it is.
        RectangleF textRect = textArea;
        // When the handle from GetRightHandle is not hidden, every side moves in by half its
        // weight; a weight of 2 turns a 100×50 area into 98×48.
        if (!this.RenderContext2.GetRightHandle().IsHidden())
        {
            textRect.Inflate(-(this.RenderContext2.GetRightHandle().GetWeight() / 2f), -(this.RenderContext2.GetRightHandle().GetWeight() / 2f));
        }
        // Indent derived from the font size through BrushFactory2.QuarterValue; it is applied to
        // one side only, and only when that side's inset mode is 0.
        float indent = BrushFactory2.QuarterValue(this.RenderContext2.GetFont().Size);
        // Left and Top alignments move the left edge in, Bottom and Right narrow the area from the
        // right, and other alignments keep both sides.
        if (this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
        {
            if (this.RenderContext2.GetTextBody().GetLeftInsetMode() == 0)
            {
                textRect.X += indent;
            }
        }
        else if (this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
        {
            if (this.RenderContext2.GetTextBody().GetRightInsetMode() == 0)
            {
                textRect.Width -= indent;
            }
        }
        // Text equal to this string-table entry is not drawn.
        if (this.RenderContext2.GetText().Equals(StringTable.Get(-301373166)))
        {
            return;
        }

        // Draws the text inside the inset rectangle with the context's orientation, font, colour
        // and both alignments.
        BrushFactory2.DrawOrientedText(this.GraphicsCanvas, this.RenderContext2, textRect, this.RenderContext2.GetText(), this.RenderContext2.GetOrientation(), this.RenderContext2.GetFont(), this.RenderContext2.GetFontColor(), this.RenderContext2.GetHorizontalAlignment(), this.RenderContext2.GetVerticalAlignment());
    }
}
