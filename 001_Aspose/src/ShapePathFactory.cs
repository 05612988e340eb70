/*
 * Produces the GraphicsPath of a rounded rectangle whose outline can break out into a triangular
 * pointer aimed at a tip point, and shrinks the text rectangle to keep text clear of the rounded
 * corners. CreatePath hands the shape and bounds to the static BuildBubblePath, which takes the
 * tip offset from the first two geometry adjustments or from a fixed default pair. Prepare insets
 * the stored text rectangle through InsetBounds, mirrors the canvas horizontally for flip modes 2
 * and 4, then passes the rectangle to the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapePathFactory : ShapeBase
{
    /// <summary>
    /// The text rectangle starts at the constructor's x and y with the options rectangle's size.
    /// Prepare insets this field in place, so each call shrinks it again.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private RectangleF textBounds;
    internal ShapePathFactory(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
        this.textBounds = new RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }
    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        return ShapePathFactory.BuildBubblePath(this.Shape, bounds);
    }
    internal static GraphicsPath BuildBubblePath(ShapeObject shape, RectangleF bounds)
    {
        GeometryDefinition geometry = shape.GetFrame();
        GraphicsPath path = new GraphicsPath();
        float tipX = 0f;
        float tipY = 0f;
        float adjustX = 0f;
        float adjustY = 0f;
        PointF[] points = new PointF[7];
        // Every corner arc is drawn in a square of 0.3 times the shorter side, for example 30 for
        // 200 x 100 bounds.
        float cornerSize = 2f * Math.Min(bounds.Width, bounds.Height) * 0.15f;
        float sizeLimit = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        if (geometry != null)
        {
            if (geometry.Adjustments.Count > 1)
            {
                adjustX = Convert.ToSingle(geometry.Adjustments[0]);
                adjustY = Convert.ToSingle(geometry.Adjustments[1]);
                // Tip offsets are measured from the top-left of the bounds and are never below
                // half the size, because the absolute value is used. For example, width 200 with
                // an adjustment of a quarter of sizeLimit gives tipX = 100 + 50 = 150. The signs
                // survive only in adjustX and adjustY, which later pick the quadrant.
                tipX = bounds.Width / 2f + bounds.Width * Math.Abs(Convert.ToSingle(geometry.Adjustments[0]) / sizeLimit);
                tipY = bounds.Height / 2f + bounds.Height * Math.Abs(Convert.ToSingle(geometry.Adjustments[1]) / sizeLimit);
            }
            else
            {
                // Fewer than two adjustments fall back to the same fixed pair used when there is
                // no geometry.
                adjustX = -20473f;
                adjustY = 61957f;
                tipX = bounds.Width / 2f + bounds.Width * Math.Abs(-20473f / sizeLimit);
                tipY = bounds.Height / 2f + bounds.Height * Math.Abs(61957f / sizeLimit);
            }
            // A tip inside the bounds gives a plain rounded rectangle with no pointer. Only the
            // branch with geometry can take this exit; the null-geometry branch never checks for
            // it.
            if (tipX <= bounds.Width && tipY <= bounds.Height)
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                // Arcs starting at 180, 270, 0 and 90 degrees form the top-left, top-right,
                // bottom-right and bottom-left corners, so the outline runs clockwise on screen.
                // Each pointer branch below inserts its two lines between the arcs that bound the
                // edge it leaves from.
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
                path.CloseFigure();
                return path;
            }
        }
        else
        {
            adjustX = -20473f;
            adjustY = 61957f;
            tipX = bounds.Width / 2f + bounds.Width * Math.Abs(-20473f / sizeLimit);
            tipY = bounds.Height / 2f + bounds.Height * Math.Abs(61957f / sizeLimit);
        }
        // This is the angle in degrees between the diagonal and the vertical, and it sets the
        // sector borders. For 200 x 100 bounds, atan(2) is about 63.4, so the first sector spans 0
        // to 26.6 degrees.
        float diagonalAngle = (float)(Math.Atan((double)(bounds.Width / bounds.Height)) * 180.0 / 3.1415926535897931);
        float tipAngle;
        // The adjustment signs pick the quadrant. Both positive keep atan(tipY/tipX); a negative x
        // gives 180 minus it; both negative add 180. Any other mix, including adjustY of zero,
        // gives 360 minus it.
        if (adjustX >= 0f && adjustY > 0f)
        {
            tipAngle = (float)(Math.Atan((double)(tipY / tipX)) * 180.0 / 3.1415926535897931);
        }
        else if (adjustX < 0f && adjustY > 0f)
        {
            tipAngle = 180f - (float)(Math.Atan((double)(tipY / tipX)) * 180.0 / 3.1415926535897931);
        }
        else if (adjustX < 0f && adjustY < 0f)
        {
            tipAngle = 180f + (float)(Math.Atan((double)(tipY / tipX)) * 180.0 / 3.1415926535897931);
        }
        else
        {
            tipAngle = 360f - (float)(Math.Atan((double)(tipY / tipX)) * 180.0 / 3.1415926535897931);
        }
        // Right-edge pointer: its base points sit at 58% and 83% of the height, between the
        // top-right and bottom-right arcs.
        if (tipAngle >= 0f && tipAngle <= 90f - diagonalAngle)
        {
            RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
            points[0] = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.58f);
            points[1] = new PointF(bounds.X + tipX, bounds.Y + tipY);
            points[2] = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.83f);
            path.AddArc(corner, 180f, 90f);
            corner.X = bounds.Right - cornerSize;
            path.AddArc(corner, 270f, 90f);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            corner.Y = bounds.Bottom - cornerSize;
            path.AddArc(corner, 0f, 90f);
            corner.X = bounds.Left;
            path.AddArc(corner, 90f, 90f);
        }
        else if (tipAngle >= 90f - diagonalAngle && tipAngle <= 90f)
        {
            // Bottom-edge pointer on the right side: its base points sit at 83% and then 58% of
            // the width, after the bottom-right arc, matching the leftward direction of that edge.
            RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
            points[0] = new PointF(bounds.X + bounds.Width * 0.83f, bounds.Y + bounds.Height);
            points[1] = new PointF(bounds.X + tipX, bounds.Y + tipY);
            points[2] = new PointF(bounds.X + bounds.Width * 0.58f, bounds.Y + bounds.Height);
            path.AddArc(corner, 180f, 90f);
            corner.X = bounds.Right - cornerSize;
            path.AddArc(corner, 270f, 90f);
            corner.Y = bounds.Bottom - cornerSize;
            path.AddArc(corner, 0f, 90f);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            corner.X = bounds.Left;
            path.AddArc(corner, 90f, 90f);
        }
        else if (tipAngle > 90f && tipAngle <= 90f + diagonalAngle)
        {
            // Both branches put the tip at bounds.X + Width - tipX, which lies left of the box
            // once tipX exceeds the width. For example, width 200 and tipX 260 put it 60 left of
            // bounds.X. The base points sit at 42% and 17% of the bottom edge.
            if (tipX > bounds.Width)
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                float tipOffsetX = -tipX + bounds.Width;
                points[0] = new PointF(0.42f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                points[1] = new PointF(bounds.X + tipOffsetX, tipY + bounds.Y);
                points[2] = new PointF(0.17f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
            }
            else
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                points[0] = new PointF(0.42f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                points[1] = new PointF(bounds.X + bounds.Width - tipX, tipY + bounds.Y);
                points[2] = new PointF(0.17f * bounds.Width + bounds.X, bounds.Height + bounds.Y);
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
            }
        }
        else if (tipAngle >= 90f + diagonalAngle && tipAngle <= 180f)
        {
            // Lower left-edge pointer: the lines follow the bottom-left arc, so CloseFigure joins
            // the second base point back to the start of the top-left arc.
            RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
            float tipOffsetX = -tipX + bounds.Width;
            points[0] = new PointF(bounds.X, bounds.Height * 0.83f + bounds.Y);
            points[1] = new PointF(bounds.X + tipOffsetX, tipY + bounds.Y);
            points[2] = new PointF(bounds.X, bounds.Height * 0.58f + bounds.Y);
            path.AddArc(corner, 180f, 90f);
            corner.X = bounds.Right - cornerSize;
            path.AddArc(corner, 270f, 90f);
            corner.Y = bounds.Bottom - cornerSize;
            path.AddArc(corner, 0f, 90f);
            corner.X = bounds.Left;
            path.AddArc(corner, 90f, 90f);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
        }
        else if (tipAngle > 180f && tipAngle <= 180f + (90f - diagonalAngle))
        {
            // Upper left-edge pointer: the tip is mirrored on both axes to (Width - tipX, Height -
            // tipY), and both branches compute the same point.
            if (tipY > bounds.Height)
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                float tipOffsetX = -tipX + bounds.Width;
                float tipOffsetY = -tipY + bounds.Height;
                points[0] = new PointF(bounds.X, bounds.Height * 0.42f + bounds.Y);
                points[1] = new PointF(bounds.X + tipOffsetX, bounds.Y + tipOffsetY);
                points[2] = new PointF(bounds.X, bounds.Height * 0.17f + bounds.Y);
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
            }
            else
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                float tipOffsetX = -tipX + bounds.Width;
                points[0] = new PointF(bounds.X, bounds.Height * 0.42f + bounds.Y);
                points[1] = new PointF(bounds.X + tipOffsetX, bounds.Height - tipY + bounds.Y);
                points[2] = new PointF(bounds.X, bounds.Height * 0.17f + bounds.Y);
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
            }
        }
        else if (tipAngle >= 180f + (90f - diagonalAngle) && tipAngle <= 270f)
        {
            // Top-edge pointer on the left side: its base points sit at 17% and 42% of the width,
            // inserted right after the top-left arc, which is the first piece of the outline.
            if (tipX > bounds.Width)
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                float tipOffsetX = -tipX + bounds.Width;
                float tipOffsetY = -tipY + bounds.Height;
                points[0] = new PointF(0.17f * bounds.Width + bounds.X, bounds.Y);
                points[1] = new PointF(bounds.X + tipOffsetX, bounds.Y + tipOffsetY);
                points[2] = new PointF(0.42f * bounds.Width + bounds.X, bounds.Y);
                path.AddArc(corner, 180f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
            }
            else
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                float tipOffsetY = -tipY + bounds.Height;
                points[0] = new PointF(bounds.Width * 0.17f + bounds.X, bounds.Y);
                points[1] = new PointF(bounds.X + bounds.Width - tipX, bounds.Y + tipOffsetY);
                points[2] = new PointF(0.42f * bounds.Width + bounds.X, bounds.Y);
                path.AddArc(corner, 180f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
            }
        }
        else if (tipAngle > 270f && tipAngle <= 270f + diagonalAngle)
        {
            // Top-edge pointer on the right side: the tip keeps its x and only y is mirrored to
            // Height - tipY.
            RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
            float tipOffsetY = -tipY + bounds.Height;
            points[0] = new PointF(0.58f * bounds.Width + bounds.X, bounds.Y);
            points[1] = new PointF(bounds.X + tipX, bounds.Y + tipOffsetY);
            points[2] = new PointF(0.83f * bounds.Width + bounds.X, bounds.Y);
            path.AddArc(corner, 180f, 90f);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            corner.X = bounds.Right - cornerSize;
            path.AddArc(corner, 270f, 90f);
            corner.Y = bounds.Bottom - cornerSize;
            path.AddArc(corner, 0f, 90f);
            corner.X = bounds.Left;
            path.AddArc(corner, 90f, 90f);
        }
        else if (tipAngle >= 270f + diagonalAngle && tipAngle <= 360f)
        {
            // Upper right-edge pointer: its base points sit at 17% and 42% of the height, between
            // the top-right and bottom-right arcs, with the tip at (tipX, Height - tipY).
            if (tipY > bounds.Height)
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                float tipOffsetY = -tipY + bounds.Height;
                points[0] = new PointF(bounds.Width + bounds.X, bounds.Height * 0.17f + bounds.Y);
                points[1] = new PointF(bounds.X + tipX, bounds.Y + tipOffsetY);
                points[2] = new PointF(bounds.Width + bounds.X, 0.42f * bounds.Height + bounds.Y);
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
            }
            else
            {
                RectangleF corner = new RectangleF(bounds.Location, new SizeF(cornerSize, cornerSize));
                points[0] = new PointF(bounds.Width + bounds.X, bounds.Height * 0.17f + bounds.Y);
                points[1] = new PointF(bounds.X + tipX, bounds.Y + bounds.Height - tipY);
                points[2] = new PointF(bounds.Width + bounds.X, 0.42f * bounds.Height + bounds.Y);
                path.AddArc(corner, 180f, 90f);
                corner.X = bounds.Right - cornerSize;
                path.AddArc(corner, 270f, 90f);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                corner.Y = bounds.Bottom - cornerSize;
                path.AddArc(corner, 0f, 90f);
                corner.X = bounds.Left;
                path.AddArc(corner, 90f, 90f);
            }
        }
        // CloseFigure draws the closing segment from the last point back to the start of the
        // top-left arc. For the two left-edge sectors, that segment starts at the pointer's second
        // base point.
        path.CloseFigure();
        return path;
    }
    internal override void Prepare()
    {
        ShapePathFactory.InsetBounds(ref this.textBounds);
        int flipMode = this.Shape.FlipMode;
        if (flipMode == 2 || flipMode == 4)
        {
            float centerX = this.textBounds.X + this.textBounds.Width / 2f;
            // Matrix(-1,0,0,1,2cx,0) maps x to 2cx - x, a horizontal mirror about the text centre.
            // The symmetric inset leaves that centre where it was.
            using (Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, centerX * 2f, 0f))
            {
                this.Canvas.MultiplyTransform(matrix);
            }
        }
        base.SetTextBounds(this.textBounds);
    }
    public static void InsetBounds(ref RectangleF bounds)
    {
        float cornerSize = 2f * Math.Min(bounds.Width, bounds.Height) * 0.15f;
        // For a corner square of size c, the radius is c/2 and sqrt(c*c/8) equals the radius
        // divided by sqrt 2. So lower is the x of the corner arc's 45-degree point, and Math.Min
        // picks it because the square root is never negative.
        float lower = bounds.X + cornerSize / 2f - (float)Math.Sqrt((double)(cornerSize * cornerSize / 8f));
        float upper = bounds.X + cornerSize / 2f + (float)Math.Sqrt((double)(cornerSize * cornerSize / 8f));
        float left = Math.Min(lower, upper);
        float top = left + bounds.Y - bounds.X;
        // The same inset is applied on every side. For 200 x 100 bounds, c = 30 and inset = 15 -
        // 10.61 = 4.39, which gives a 191.2 x 91.2 rectangle shifted 4.39 right and down.
        float inset = left - bounds.X;
        bounds.X = left;
        bounds.Y = top;
        bounds.Width = bounds.Width - 2f * inset;
        bounds.Height = bounds.Height - 2f * inset;
    }
}
