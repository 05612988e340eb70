/*
 * Paints a colour gradient between a start circle and an end circle by sampling 100 intermediate
 * circles. Each circle's centre, radius and domain value are interpolated linearly. Render draws
 * GDI+ regions clipped to the context's clip path, and vector mode goes to RenderPath, which
 * builds Bézier paths for the same rings. Both reset RenderTarget and return it, so the returned
 * canvas is the same object that the next call resets. The extend flags turn on extra fills beyond
 * the sampled circles.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SeriesRenderer : SeriesRendererBase
{
    /// <summary>
    /// Circle geometry is read by index: x0, y0 and r0 of the start circle, then x1, y1 and r1 of
    /// the end circle, so at least six values are needed.
    /// </summary>
    private readonly double[] coordinates;
    /// <summary>
    /// Two flags, read at index 0 and index 1. Which fills they turn on also depends on whether the
    /// radius shrinks from the start circle to the end circle.
    /// </summary>
    private readonly bool[] extend;

    public SeriesRenderer(
      ChartArea chartArea,
      object[] items,
      object tag,
      IMargins margins,
      double[] coordinates,
      bool[] extend,
      double[] domain,
      IByteCursor cursor,
      IMatrix matrix)
      : base(chartArea, items, tag, margins, domain, cursor, matrix)
    {
        // A domain that is not exactly two values, or an empty items array, raises the same
        // ArgumentNullException as a null argument.
        if (coordinates == null)
            throw new ArgumentNullException(StringTable2.GetString(734733862));
        if (extend == null)
            throw new ArgumentNullException(StringTable2.GetString(734734272));
        if (domain == null || domain.Length != 2)
            throw new ArgumentNullException(StringTable2.GetString(734734293));
        if (items.Length == 0)
            throw new ArgumentNullException(StringTable2.GetString(734445391));
        this.coordinates = coordinates;
        this.extend = extend;
    }

    public override FillCanvas Render(
      RenderContext2 context,
      double opacity,
      bool flag,
      RenderMode? mode = null)
    {
        if (context.GetRenderMode() == RenderMode.Vector)
            return this.RenderPath(context, opacity, flag);
        this.RenderTarget.Reset();
        float x0 = (float) this.coordinates[0];
        float y0 = (float) this.coordinates[1];
        float r0 = (float) this.coordinates[2];
        float x1 = (float) this.coordinates[3];
        float y1 = (float) this.coordinates[4];
        float r1 = (float) this.coordinates[5];
        float domainStart = (float) this.Domain[0];
        float domainEnd = (float) this.Domain[1];
        TransformSource transform = SeriesRendererBase.ComputeTransform(context, this.BaseTransform, flag) as TransformSource;
        // Opacity is scaled to a byte alpha by truncation: 1.0 gives 255 and 0.5 gives 127.
        int alpha = (byte) (opacity * 255.0);
        // Each per-step increment divides the start-to-end difference by 100. For r0 = 0 and r1 =
        // 50, each step adds 0.5 to the radius, and index 100 is the end circle.
        int steps = 100;
        float colorStep = (domainEnd - domainStart) / steps;
        float xStep = (x1 - x0) / steps;
        float yStep = (y1 - y0) / steps;
        float radiusStep = (r1 - r0) / steps;
        bool shrinking = r0 > r1;
        bool fillWhole = false;
        // Whole discs are stacked only when fully opaque, because overlapping translucent fills
        // would build up alpha where they overlap. Stacking also needs the smaller circle to have
        // a zero radius or its side's extend flag set.
        if (alpha == (int) byte.MaxValue)
        {
            if (!shrinking)
            {
                if (r0 == 0.0f || this.extend[0])
                    fillWhole = true;
            }
            else if (r1 == 0.0f || this.extend[1])
                fillWhole = true;
        }
        // The area beyond the larger circle is painted only when that circle has a non-zero radius
        // and the extend flag on its side is set. Its colour is the domain value at that side.
        if ((this.extend[0] || this.extend[1]) && (shrinking ? r0 : r1) * 9f != 0.0f && (this.extend[0] & shrinking || this.extend[1] && !shrinking))
        {
            float edgeValue = shrinking ? domainStart : domainEnd;
            RgbColor edgeColor = (RgbColor) this.GetColor(edgeValue, 0.0);
            SolidBrush solidBrush = new SolidBrush(Color.FromArgb(alpha, (int) edgeColor.GetRed(), (int) edgeColor.GetGreen(), (int) edgeColor.GetBlue()));
            GraphicsPath graphicsPath = (GraphicsPath) null;
            // The end circle's ellipse is added to the clip shape below. With the path's default
            // alternate fill mode their overlap drops out of the region, so only the area outside
            // that circle is painted. In whole-disc mode the entire clip area is painted and the
            // discs cover it afterwards.
            if (!fillWhole)
            {
                graphicsPath = new GraphicsPath();
                graphicsPath.AddEllipse(x1 - r1, y1 - r1, r1 * 2f, r1 * 2f);
                graphicsPath.Transform(transform.ToNative());
            }
            GraphicsPath path;
            // Non-zero left and right clip bounds select a transformed rectangle built from
            // ClipBounds; otherwise the context's clip path is used.
            if (this.ClipBounds.GetLeft() != 0.0f && this.ClipBounds.GetRight() != 0.0f)
            {
                path = new GraphicsPath();
                path.AddRectangle(new RectangleF(this.ClipBounds.GetTop(), this.ClipBounds.GetBottom(), this.ClipBounds.GetLeft(), this.ClipBounds.GetRight()));
                path.Transform(transform.ToNative());
            }
            else
                path = this.GetClipPath(context).ToNative();
            if (!fillWhole)
                path.AddPath(graphicsPath, false);
            this.RenderTarget.Fill(new Region(path), (Brush) solidBrush);
        }
        if (fillWhole)
        {
            // Discs are painted from the end circle at index 100 back to index 1, each drawn over
            // the ones before it. Index 0, the start circle itself, is not drawn.
            for (int index = steps; index > 0; --index)
            {
                float radius = r0 + radiusStep * index;
                // A zero radius would give an empty ellipse, so that step is skipped.
                if (radius != 0.0f)
                {
                    float centerX = x0 + xStep * index;
                    float centerY = y0 + yStep * index;
                    RgbColor color = (RgbColor) this.GetColor(domainStart + colorStep * index, 0.0);
                    this.FillEllipse(context, centerX, centerY, radius, alpha, color, transform.ToNative());
                }
            }
        }
        else
        {
            float offset = 0.0f;
            // Each step fills only the ring between circle index and circle index - 1, so
            // translucent steps do not overlap. The last ring, at index 2, reaches circle 1.
            for (int index = steps; index > 1; --index)
            {
                float radius = r0 + radiusStep * index;
                if (radius != 0.0f)
                {
                    float centerX = x0 + xStep * index;
                    float centerY = y0 + yStep * index;
                    int previous = index - 1;
                    float previousRadius = r0 + radiusStep * previous - offset;
                    float previousX = x0 + xStep * previous;
                    float previousY = y0 + yStep * previous;
                    RgbColor color = (RgbColor) this.GetColor(domainStart + colorStep * index, 0.0);
                    this.FillEllipse(context, centerX, centerY, radius, previousX, previousY, previousRadius, alpha, color, transform.ToNative());
                }
            }
            // The start disc is painted in the start colour when the start-side flag is set and
            // radii grow, or when the end-side flag is set and radii shrink.
            if (this.extend[0] && !shrinking || this.extend[1] & shrinking)
            {
                // A zero start radius is replaced by one radius step so the disc has a size; with
                // r0 = 0 and r1 = 50 the disc gets radius 0.5.
                if (r0 == 0.0f)
                    r0 = radiusStep;
                RgbColor startColor = (RgbColor) this.GetColor(domainStart, 0.0);
                Color color = Color.FromArgb(alpha, (int) startColor.GetRed(), (int) startColor.GetGreen(), (int) startColor.GetBlue());
                GraphicsPath graphicsPath = new GraphicsPath();
                graphicsPath.AddEllipse(x0 - r0, y0 - r0, r0 * 2f, r0 * 2f);
                SolidBrush solidBrush = new SolidBrush(color);
                graphicsPath.Transform(transform.ToNative());
                this.RenderTarget.Fill(new Region(graphicsPath), (Brush) solidBrush);
            }
        }
        return this.RenderTarget;
    }

    /// <summary>
    /// Fills the ring between two circles. Both ellipses go into one path, whose default alternate
    /// fill mode leaves out their overlap, and the result is intersected with the clip path before
    /// filling. The path is disposed once the region has been built from it.
    /// </summary>
    private void FillEllipse(
      RenderContext2 context,
      float centerX,
      float centerY,
      float radius,
      float previousX,
      float previousY,
      float previousRadius,
      int alpha,
      RgbColor rgbColor,
      Matrix matrix)
    {
        Color color = Color.FromArgb(alpha, (int) rgbColor.GetRed(), (int) rgbColor.GetGreen(), (int) rgbColor.GetBlue());
        GraphicsPath path = new GraphicsPath();
        path.AddEllipse(centerX - radius, centerY - radius, radius * 2f, radius * 2f);
        path.AddEllipse(previousX - previousRadius, previousY - previousRadius, previousRadius * 2f, previousRadius * 2f);
        SolidBrush solidBrush = new SolidBrush(color);
        path.Transform(matrix);
        Region region = new Region(this.GetClipPath(context).ToNative());
        region.Intersect(path);
        path.Dispose();
        this.RenderTarget.Fill(region, (Brush) solidBrush);
    }

    /// <summary>
    /// Works like the ring overload but fills the whole disc, clipped to the context's clip path.
    /// </summary>
    private void FillEllipse(
      RenderContext2 context,
      float centerX,
      float centerY,
      float radius,
      int alpha,
      RgbColor rgbColor,
      Matrix matrix)
    {
        Color color = Color.FromArgb(alpha, (int) rgbColor.GetRed(), (int) rgbColor.GetGreen(), (int) rgbColor.GetBlue());
        GraphicsPath path = new GraphicsPath();
        path.AddEllipse(centerX - radius, centerY - radius, radius * 2f, radius * 2f);
        SolidBrush solidBrush = new SolidBrush(color);
        path.Transform(matrix);
        Region region = new Region(this.GetClipPath(context).ToNative());
        region.Intersect(path);
        path.Dispose();
        this.RenderTarget.Fill(region, (Brush) solidBrush);
    }

    /// <summary>
    /// Vector counterpart of the ring fill. The outer ellipse always goes into the Bézier path and
    /// the inner one only when its radius is non-zero; this fill is not intersected with a clip.
    /// </summary>
    private void FillEllipsePath(
      RenderContext2 context,
      float centerX,
      float centerY,
      float radius,
      float innerX,
      float innerY,
      float innerRadius,
      int alpha,
      RgbColor rgbColor,
      PathStyle style)
    {
        ArgbColor color = new ArgbColor(alpha, (int) rgbColor.GetRed(), (int) rgbColor.GetGreen(), (int) rgbColor.GetBlue());
        BezierPath path = new BezierPath();
        AddEllipsePath(path, centerX - radius, centerY - radius, radius * 2f, radius * 2f);
        if (innerRadius != 0.0f)
            AddEllipsePath(path, innerX - innerRadius, innerY - innerRadius, innerRadius * 2f, innerRadius * 2f);
        Command command = path.ToNative();
        SolidFill fill = new SolidFill(color);
        command.Transform(style);
        this.RenderTarget.Fill(command, (Fill) fill);
    }

    /// <summary>
    /// Approximates an ellipse with four cubic Bézier curves that start at the left midpoint and
    /// pass the top, right and bottom midpoints. 0.5522848 is the usual control-point factor for a
    /// quarter circle. For a 2 by 2 box at the origin, the first curve's controls are (0, 0.448)
    /// and (0.448, 0).
    /// </summary>
    public static void AddEllipsePath(BezierPath path, float x, float y, float width, float height)
    {
        float kappaX = width / 2f * 0.5522848f;
        float kappaY = height / 2f * 0.5522848f;
        float right = x + width;
        float bottom = y + height;
        float centerX = x + width / 2f;
        float centerY = y + height / 2f;
        path.MoveTo(x, centerY);
        path.CurveTo(x, centerY - kappaY, centerX - kappaX, y, centerX, y);
        path.CurveTo(centerX + kappaX, y, right, centerY - kappaY, right, centerY);
        path.CurveTo(right, centerY + kappaY, centerX + kappaX, bottom, centerX, bottom);
        path.CurveTo(centerX - kappaX, bottom, x, centerY + kappaY, x, centerY);
    }

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the coordinates and extend arrays with this
    /// instance.
    /// </summary>
    public override IByteCursor Clone() => (IByteCursor) this.MemberwiseClone();

    /// <summary>
    /// Vector version of Render. The transform's six matrix components become a PathStyle that is
    /// applied to each path, and there is no whole-disc mode.
    /// </summary>
    public FillCanvas RenderPath(
      RenderContext2 context,
      double opacity,
      bool flag)
    {
        this.RenderTarget.Reset();
        float x0 = (float) this.coordinates[0];
        float y0 = (float) this.coordinates[1];
        float r0 = (float) this.coordinates[2];
        float x1 = (float) this.coordinates[3];
        float y1 = (float) this.coordinates[4];
        float r1 = (float) this.coordinates[5];
        float domainStart = (float) this.Domain[0];
        float domainEnd = (float) this.Domain[1];
        IMatrix matrix = SeriesRendererBase.ComputeTransform(context, this.BaseTransform, flag);
        PathStyle style = new PathStyle(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
        int alpha = (byte) (opacity * 255.0);
        int steps = 100;
        float colorStep = (domainEnd - domainStart) / steps;
        float xStep = (x1 - x0) / steps;
        float yStep = (y1 - y0) / steps;
        float radiusStep = (r1 - r0) / steps;
        bool shrinking = r0 > r1;
        // Uses the same edge condition as Render, but here the end circle's ellipse is intersected
        // with the clip shape and filled, rather than cut out of it.
        if ((this.extend[0] || this.extend[1]) && (shrinking ? r0 : r1) * 9f != 0.0f && (this.extend[0] & shrinking || this.extend[1] && !shrinking))
        {
            float edgeValue = shrinking ? domainStart : domainEnd;
            RgbColor edgeColor = (RgbColor) this.GetColor(edgeValue, 0.0);
            SolidFill fill = new SolidFill(new ArgbColor(alpha, (int) edgeColor.GetRed(), (int) edgeColor.GetGreen(), (int) edgeColor.GetBlue()));
            BezierPath path = new BezierPath();
            AddEllipsePath(path, x1 - r1, y1 - r1, r1 * 2f, r1 * 2f);
            Command ellipse = path.ToNative();
            ellipse.Transform(style);
            if (this.ClipBounds.GetLeft() != 0.0f && this.ClipBounds.GetRight() != 0.0f)
            {
                path = new BezierPath();
                path.AddRectangle(this.ClipBounds.GetTop(), this.ClipBounds.GetBottom(), this.ClipBounds.GetLeft(), this.ClipBounds.GetRight());
                path.ToNative().Transform(style);
            }
            else
                path = this.GetClipBezierPath(context);
            ellipse.Intersect(path.ToNative());
            this.RenderTarget.Fill(ellipse, (Fill) fill);
        }
        for (int index = steps; index > 1; --index)
        {
            float radius = r0 + radiusStep * index;
            if (radius != 0.0f)
            {
                float centerX = x0 + xStep * index;
                float centerY = y0 + yStep * index;
                // Each ring runs from circle index to circle index - 2, so neighbouring rings
                // overlap by one step. At index 2 the inner circle is the start circle, and when
                // r0 is 0 that last ring is a full disc.
                int previous = index - 2;
                float previousRadius = r0 + radiusStep * previous;
                float previousX = x0 + xStep * previous;
                float previousY = y0 + yStep * previous;
                RgbColor color = (RgbColor) this.GetColor(domainStart + colorStep * index, 0.0);
                this.FillEllipsePath(context, centerX, centerY, radius, previousX, previousY, previousRadius, alpha, color, style);
            }
        }
        // Same start-disc fill as in Render, built as a Bézier path.
        if (this.extend[0] && !shrinking || this.extend[1] & shrinking)
        {
            if (r0 == 0.0f)
                r0 = radiusStep;
            RgbColor startColor = (RgbColor) this.GetColor(domainStart, 0.0);
            ArgbColor color = new ArgbColor(alpha, (int) startColor.GetRed(), (int) startColor.GetGreen(), (int) startColor.GetBlue());
            BezierPath path = new BezierPath();
            AddEllipsePath(path, x0 - r0, y0 - r0, r0 * 2f, r0 * 2f);
            Command command = path.ToNative();
            SolidFill fill = new SolidFill(color);
            command.Transform(style);
            this.RenderTarget.Fill(command, (Fill) fill);
        }
        return this.RenderTarget;
    }

    /// <summary>
    /// Fills 13 points that describe an ellipse inscribed in rect as four Bézier segments. The
    /// anchors at indices 0, 3, 6, 9 and 12 sit at the left, top, right, bottom and left midpoints,
    /// and the points between them are control points. The factor 0.2761424 is half of 0.5522848
    /// because it scales the full width and height. For a 100 by 100 rect at the origin, point 2 is
    /// (22.39, 0). points must hold at least 13 entries.
    /// </summary>
    internal static void SetRectangleAnchors(RectangleF rect, PointF[] points)
    {
        float factor = 0.2761424f;
        SizeF offset = new SizeF(rect.Width * factor, rect.Height * factor);
        PointF center = new PointF((rect.Left + rect.Right) / 2f, (rect.Top + rect.Bottom) / 2f);
        points[0].X = rect.Left;
        points[1].X = rect.Left;
        points[11].X = rect.Left;
        points[12].X = rect.Left;
        points[5].X = rect.Right;
        points[6].X = rect.Right;
        points[7].X = rect.Right;
        points[2].X = center.X - offset.Width;
        points[10].X = center.X - offset.Width;
        points[4].X = center.X + offset.Width;
        points[8].X = center.X + offset.Width;
        points[3].X = center.X;
        points[9].X = center.X;
        points[2].Y = rect.Top;
        points[3].Y = rect.Top;
        points[4].Y = rect.Top;
        points[8].Y = rect.Bottom;
        points[9].Y = rect.Bottom;
        points[10].Y = rect.Bottom;
        points[7].Y = center.Y + offset.Height;
        points[11].Y = center.Y + offset.Height;
        points[1].Y = center.Y - offset.Height;
        points[5].Y = center.Y - offset.Height;
        points[0].Y = center.Y;
        points[6].Y = center.Y;
        points[12].Y = center.Y;
    }
}
