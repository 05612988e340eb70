/*
 * Turns GDI+ gradient and image brushes into DrawingElement trees with coordinates in points,
 * converted from pixels at the current DPI. A linear gradient becomes a row of four-sided bands,
 * each painted with a two-color brush. Those bands are repeated along the axes to cover the target
 * area unless wrapping is Clamp. A path gradient is reordered so it runs outward from the center,
 * then drawn as concentric stroked copies of the fill's outline. An image brush becomes a
 * RenderRequest that carries a PNG or metafile stream, either tiled or rasterized.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class GradientConverter
{
	/// <summary>
	/// Both converters read the DPI again on every call; ToPoints maps pixels to points and
	/// ToPixels maps points back to pixels.
	/// </summary>
	static double ToPoints(double value) { return UnitConverter2.PixelsToPointsAtDpi(value, DpiHelper.GetDpi()); }
    static double ToPixels(double value) { return UnitConverter2.PointsToPixelsAtDpi(value, DpiHelper.GetDpi()); }

    internal static ArrayList BuildGradientStops(Color color1, Color color2, RectangleF rect, GradientStyleType style, int variant) { return GradientFillFactory.BuildGradientBrushes(color1, color2, rect, style, variant); }

    /// <summary>
    /// Bands are built only from brush.InterpolationColors; without a color blend the band group
    /// stays empty, but the tiling step still runs over it.
    /// </summary>
    internal static DrawingElement CreateLinearGradientPaint(LinearGradientBrush brush, RectangleF area)
    {
        DrawingElement result = new DrawingElement();
        RectangleF rect = new RectangleF(brush.Rectangle.Left, brush.Rectangle.Top, brush.Rectangle.Width, brush.Rectangle.Height);
        ColorBlend blend = brush.InterpolationColors;
        Matrix transform = brush.Transform;
        int back, positionIndex, colorIndex, pointIndex, stopIndex, repeat;

        if (blend != null)
        {
            Color[] colors = blend.Colors;
            float[] positions = blend.Positions;

            // remove duplicate colors + positions
            if (positions.Length > 1)
            {
                ArrayList uniquePositions = new ArrayList();
                ArrayList uniqueColors = new ArrayList();

                // Duplicates are removed while scanning from the end, so the last entry of each
                // run of equal neighbouring positions is kept. Example: positions 0, 0.5, 0.5, 1
                // with colors A, B, C, D keep D, C and A, which gives 0, 0.5, 1 with A, C, D after
                // reversing.
                uniquePositions.Add(positions[positions.Length - 1]);
                uniqueColors.Add(colors[positions.Length - 1]);

                float lastPosition = positions[positions.Length - 1];
                for (back = positions.Length - 2; back >= 0; back--)
                {
                    float currentValue = positions[back];
                    if (currentValue != lastPosition)
                    {
                        uniquePositions.Add(positions[back]);
                        uniqueColors.Add(colors[back]);
                        lastPosition = currentValue;
                    }
                }

                uniquePositions.Reverse();
                uniqueColors.Reverse();

                positions = new float[uniquePositions.Count];
                for (positionIndex = 0; positionIndex < positions.Length; ++positionIndex)
                {
                    positions[positionIndex] = (float)uniquePositions[positionIndex];
                }

                colors = new Color[uniqueColors.Count];
                for (colorIndex = 0; colorIndex < colors.Length; ++colorIndex)
                {
                    colors[colorIndex] = (Color)uniqueColors[colorIndex];
                }
            }

            // The two end stops get one point each and every interior stop gets two, hence 2n - 2
            // points. An interior stop is placed at x + 1 and then at x. With three stops, the
            // first band ends at x + 1 and the second begins at x, so neighbouring bands overlap
            // by one unit.
            PointF[] topPoints = new PointF[2 * positions.Length - 2];
            PointF[] bottomPoints = new PointF[2 * positions.Length - 2];
            int current = 0;

            for (int stop = 0; stop < positions.Length; stop++)
            {
                if (stop > 0 && stop < positions.Length - 1)
                {
                    topPoints[current] = new PointF(rect.Left + positions[stop] * rect.Width + 1, rect.Top);
                    bottomPoints[current] = new PointF(rect.Left + positions[stop] * rect.Width + 1, rect.Bottom);
                    current++;

                    topPoints[current] = new PointF(topPoints[current - 1].X - 1, topPoints[current - 1].Y);
                    bottomPoints[current] = new PointF(bottomPoints[current - 1].X - 1, bottomPoints[current - 1].Y);
                    current++;
                }
                else
                {
                    topPoints[current] = new PointF(rect.Left + positions[stop] * rect.Width, rect.Top);
                    bottomPoints[current] = new PointF(rect.Left + positions[stop] * rect.Width, rect.Bottom);
                    current++;
                }
            }

            // The brush transform moves the band corners themselves, so a rotated gradient becomes
            // rotated polygons.
            transform.TransformPoints(topPoints);
            transform.TransformPoints(bottomPoints);

            SnapToZero(topPoints);
            SnapToZero(bottomPoints);

            for (pointIndex = 0; pointIndex < topPoints.Length; ++pointIndex)
            {
                topPoints[pointIndex] = new PointF((float)Math.Round(ToPoints(topPoints[pointIndex].X), 2), (float)Math.Round(ToPoints(topPoints[pointIndex].Y), 2));
                bottomPoints[pointIndex] = new PointF((float)Math.Round(ToPoints(bottomPoints[pointIndex].X), 2), (float)Math.Round(ToPoints(bottomPoints[pointIndex].Y), 2));
            }

            current = 0;

            // Band i uses points current and current + 1, which are the end stop's point and the
            // following interior stop's x + 1 point; current advances by two because each interior
            // stop wrote two points. Color runs along the top edge.
            for (stopIndex = 0; stopIndex < colors.Length - 1; stopIndex++)
            {
                TwoPointGradientBrush segmentBrush = new TwoPointGradientBrush(topPoints[current], topPoints[current + 1], colors[stopIndex], colors[stopIndex + 1], 1);
                FilledShape segment = FilledShape.FromPolygon(new PointF[] { topPoints[current], topPoints[current + 1], bottomPoints[current + 1], bottomPoints[current] }, true);
                segment.SetPaint((Brush)segmentBrush);

                result.AddChild(segment);

                current += 2;
            }
        }

        // An empty area or Clamp wrap mode returns the untiled bands; otherwise the bands are
        // shared as a child of every tile.
        if (area.IsEmpty || brush.WrapMode == WrapMode.Clamp)
        {
            return result;
        }

        DrawingElement tiled = new DrawingElement();
        tiled.AddChild(result);

        GraphicsPath tilePath = new GraphicsPath();
        tilePath.AddRectangle(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height));

        // The tile is the transformed bounding box of the brush rectangle, converted to points so
        // it can be compared with area.
        RectangleF tileBounds = tilePath.GetBounds(transform);
        tilePath.Dispose();
        tileBounds = new RectangleF((float)ToPoints(tileBounds.X), (float)ToPoints(tileBounds.Y), (float)ToPoints(tileBounds.Width), (float)ToPoints(tileBounds.Height));

        repeat = 0;
        // A copy is added while the next tile edge, allowing a one-unit margin, still lies inside
        // area. Example: tile X 100, width 50 and area X 0 give 99 > 0 and 49 > 0, so copies are
        // shifted by -50 and -100; the next check, -1, stops the loop. Tiles repeat only along the
        // axes, not diagonally.
        while ((tileBounds.X - 1 - repeat * tileBounds.Width) > area.X)
        {
            repeat++;
            DrawingElement leftTile = new DrawingElement();
            leftTile.SetTransform(new Matrix(1, 0, 0, 1, -repeat * tileBounds.Width, 0));
            leftTile.AddChild(result);
            tiled.AddChild(leftTile);
        }

        repeat = 0;
        while ((tileBounds.Right + 1 + repeat * tileBounds.Width) < area.Right)
        {
            repeat++;
            DrawingElement rightTile = new DrawingElement();
            rightTile.SetTransform(new Matrix(1, 0, 0, 1, repeat * tileBounds.Width, 0));
            rightTile.AddChild(result);
            tiled.AddChild(rightTile);
        }

        repeat = 0;
        while ((tileBounds.Y - 1 - repeat * tileBounds.Height) > area.Y)
        {
            repeat++;
            DrawingElement upperTile = new DrawingElement();
            upperTile.SetTransform(new Matrix(1, 0, 0, 1, 0, -repeat * tileBounds.Height));
            upperTile.AddChild(result);
            tiled.AddChild(upperTile);
        }

        repeat = 0;
        while ((tileBounds.Bottom + 1 + repeat * tileBounds.Height) < area.Bottom)
        {
            repeat++;
            DrawingElement lowerTile = new DrawingElement();
            lowerTile.SetTransform(new Matrix(1, 0, 0, 1, 0, repeat * tileBounds.Height));
            lowerTile.AddChild(result);
            tiled.AddChild(lowerTile);
        }

        return tiled;
    }

    /// <summary>
    /// Coordinates within 0.0001 of zero are set to exactly zero.
    /// </summary>
    private static void SnapToZero(PointF[] points)
    {
        for (int index = 0; index < points.Length; index++)
        {
            PointF point = points[index];

            bool changed = false;

            if (Math.Abs(point.X) < 0.0001)
            {
                point.X = 0;
                changed = true;
            }
            if (Math.Abs(point.Y) < 0.0001)
            {
                point.Y = 0;
                changed = true;
            }
            if (changed)
            {
                // PointF is a struct, so the changed copy has to be written back into the array.
                points[index] = new PointF(point.X, point.Y);
            }
        }
    }

    internal static DrawingElement CreateGradientPaint(PathGradientFill fill) { return BuildPathGradient(fill); }

    /// <summary>
    /// With no area, or with a missing or identity transform, the image is emitted at the brush
    /// bounds converted to points. Otherwise the transformed brush is painted into a bitmap that
    /// covers area.
    /// </summary>
    internal static DrawingElement RenderImagePaint(ImageBrush brush, RectangleF area)
    {
        DrawingElement result = new DrawingElement();
        if (area.IsEmpty || brush.GetTransform() == null || brush.GetTransform().IsIdentity)
        {
            Image image = brush.GetImage();
            RectangleF bounds = brush.GetBounds();
            Stream stream = null;

            // Stretched mode tiles the image across the bounds. A metafile source is tiled into a
            // new metafile first, and falls back to PNG tiling if that throws.
            if (brush.GetWrapMode() == GradientWrapMode.Stretched)
            {
                if (image is Metafile)
                {
                    try
                    {
                        stream = TileToMetafile(image, new RectangleF(0, 0, bounds.Width, bounds.Height));
                    }
                    catch
                    {
                        stream = null;
                    }
                }

                if (stream == null)
                    stream = TileToPng(image, new RectangleF(0, 0, bounds.Width, bounds.Height));
            }
            else
            {
                stream = BitmapRenderer.ToStream(image);
            }

            RenderRequest request = RenderRequest.Create(new PointF((float)ToPoints(bounds.X), (float)ToPoints(bounds.Y)), new SizeF((float)ToPoints(bounds.Width), (float)ToPoints(bounds.Height)), stream);
            stream.Dispose();
            result.AddChild(request);
        }
        else
        {
            // Here area is in points, so its size is converted to pixels and rounded up for the
            // bitmap, while the request keeps area's own coordinates.
            using (Bitmap bitmap = new Bitmap((int)Math.Ceiling(ToPixels(area.Width)), (int)Math.Ceiling(ToPixels(area.Height))))
            {
                MemoryStream stream = new MemoryStream();
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.FillRectangle(brush.CreateBrush(), new RectangleF(0, 0, bitmap.Width, bitmap.Height));
                }
                bitmap.Save(stream, ImageFormat.Png);
                RenderRequest request = RenderRequest.Create(new PointF(area.X, area.Y), new SizeF(area.Width, area.Height), stream);
                stream.Dispose();
                result.AddChild(request);
            }
        }

        return result;
    }

    private static Stream TileToMetafile(Image image, RectangleF area)
    {
        // Counts are rounded up so the last row and column cover any remainder; for example, a
        // 250-wide area with a 100-wide image needs 3 columns, and the clip cuts off the overhang.
        int columns = (int)Math.Ceiling(area.Width / image.Width);
        int rows = (int)Math.Ceiling(area.Height / image.Height);
        MemoryStream stream = new MemoryStream();
        MetafileRecorder recorder = new MetafileRecorder();

        try
        {
            recorder.Start();
            recorder.Start(area, EmfType.EmfPlusDual, stream, true);
            recorder.Graphics.SetClip(area);
            // Filling with Color.Empty, which has zero alpha, makes the recording span the whole
            // area before any tiles are drawn.
            using (SolidBrush brush = new SolidBrush(Color.Empty))
            {
                recorder.Graphics.FillRectangle(brush, area);
            }

            int left = (int)area.X;

            for (int column = 0; column < columns; column++)
            {
                int top = (int)area.Y;

                for (int row = 0; row < rows; row++)
                {
                    recorder.Graphics.DrawImage(image, new Rectangle(left, top, image.Width, image.Height));

                    top = top + image.Height;
                }

                left = left + image.Width;
            }
        }
        finally
        {
            // The recorder is released even when drawing throws, and only after that is the stream
            // passed to ApplyMetafileSize.
            recorder.Dispose();
        }

        float dpi = (float)CellsHelper.DPI;
        DisplayGraphics.ApplyMetafileSize(stream, (int)area.Width, (int)area.Height, dpi, dpi);

        return stream;
    }

    private static Stream TileToPng(Image image, RectangleF area)
    {
        int columns = (int)Math.Ceiling(area.Width / image.Width);
        int rows = (int)Math.Ceiling(area.Height / image.Height);
        MemoryStream stream = new MemoryStream();
        // The bitmap truncates area to whole pixels, and tiles that reach past its edges are cut
        // off.
        Bitmap bitmap = new Bitmap((int)area.Width, (int)area.Height);

        // The source DPI is copied to the PNG unless CellsHelper says to ignore the image's
        // resolution.
        if (!CellsHelper.IgnoresResolution(image))
        {
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
        }

        Graphics graphics = Graphics.FromImage(bitmap);

        int left = (int)area.X;

        for (int column = 0; column < columns; column++)
        {
            int top = (int)area.Y;

            for (int row = 0; row < rows; row++)
            {
                graphics.DrawImage(image, new Rectangle(left, top, image.Width, image.Height));

                top = top + image.Height;
            }

            left = left + image.Width;
        }

        graphics.Dispose();

        bitmap.Save(stream, ImageFormat.Png);
        bitmap.Dispose();

        return stream;
    }

    /// <summary>
    /// Draws nothing when there are no interpolation colors. Otherwise the rings are centered on
    /// the bounds in points, with the radius set to half of the larger side.
    /// </summary>
    private static DrawingElement BuildPathGradient(PathGradientFill fill)
    {
        DrawingElement result = new DrawingElement();
        ColorBlend blend = fill.GetInterpolationColors();
        if (blend != null)
        {
            int count, source;
            RectangleF bounds = fill.GetBounds();
            RectangleF pointBounds = new RectangleF((float)ToPoints(bounds.X), (float)ToPoints(bounds.Y), (float)ToPoints(bounds.Width), (float)ToPoints(bounds.Height));
            count = blend.Colors.Length;
            Color[] colors = new Color[count];
            float[] positions = new float[count];
            bool reversed = true;
            // The blend is walked backwards and each position is inverted. Example: positions 0,
            // 0.3, 1 with colors A, B, C become 0, 0.7, 1 with C, B, A, so the former position-1
            // color is drawn nearest the center.
            for (int index = 0; index < count; index++)
            {
                source = index;
                if (reversed) source = count - 1 - index;

                colors[index] = blend.Colors[source];
                float position = blend.Positions[source];
                positions[index] = reversed ? 1 - position : position;
            }
            PointF center = new PointF(pointBounds.X + pointBounds.Width / 2, pointBounds.Y + pointBounds.Height / 2);
            float radius;
            if (pointBounds.Width < pointBounds.Height)
                radius = pointBounds.Height / 2;
            else
                radius = pointBounds.Width / 2;
            result.AddChild(BuildRadialBlendPaint(center, radius, positions, colors, fill));
        }

        return result;
    }

    /// <summary>
    /// Draws outlines of the fill's shape, each scaled about center. radius accumulates across all
    /// color pairs and is never reset, so each pair continues outward from where the previous pair
    /// ended.
    /// </summary>
    internal static DrawingElement BuildRadialBlendPaint(PointF center, float outerRadius, float[] positions, Color[] colors, PathGradientFill fill)
    {
        int index;
        double step, radius, span, offset;
        float scale;
        DrawingElement result = new DrawingElement();
        try
        {
            radius = 0;
            double maxSteps = 30;
            double penFactor = 1.5;
            for (index = 1; index < colors.Length; index++)
            {
                Color startColor = colors[index - 1];
                Color endColor = colors[index];
                int startRed = startColor.R;
                int startGreen = startColor.G;
                int startBlue = startColor.B;
                int endRed = endColor.R;
                int endGreen = endColor.G;
                int endBlue = endColor.B;

                // Spans of 30 points or more step by one point, and shorter spans are split into
                // 30 steps. Example: positions 0.2 to 0.6 with outerRadius 30 give span 12 and
                // step 0.4, which is about 31 rings. A zero or negative span draws nothing.
                span = (positions[index] - positions[index - 1]) * outerRadius;
                step = 1;
                if (span < maxSteps)
                {
                    step = span / maxSteps;
                }

                offset = 0;
                // The half-step tolerance keeps the final step, at offset equal to span, despite
                // floating-point drift.
                while (offset < span + step / 2)
                {
                    // Channels are interpolated linearly and then clamped, and alpha is dropped,
                    // so every ring is opaque.
                    int red = (int)(startRed + (endRed - startRed) * (offset / span));
                    int green = (int)(startGreen + (endGreen - startGreen) * (offset / span));
                    int blue = (int)(startBlue + (endBlue - startBlue) * (offset / span));
                    Color color = ClampColor(red, green, blue);
                    // No ring is drawn until the first step has moved radius above zero.
                    if (radius > 0)
                    {
                        scale = (float)(radius / outerRadius);
                        // The width is divided by scale because the ring transform also scales the
                        // stroke; each ring ends up 1.5 steps wide, so neighbouring rings overlap.
                        float penWidth = (float)Math.Abs(step * penFactor / scale);
                        StrokePen pen = new StrokePen(color, penWidth);
                        DrawingElement ring = new DrawingElement();
                        // Scaling by s about center maps x to s·x + cx·(1 - s). For example, s 0.5
                        // with cx 100 keeps 100 at 100 and moves 60 to 80.
                        ring.SetTransform(new Matrix(scale, 0, 0, scale, center.X * (1 - scale), center.Y * (1 - scale)));
                        FilledShape shape = fill.ToShape();
                        shape.SetPaint(pen);
                        ring.AddChild(shape);
                        result.AddChild(ring);
                    }
                    offset += step;
                    radius += step;
                }
            }
        }
        catch (Exception ex)
        {
            // On failure the error is reported and the rings built so far are returned.
            ExceptionFormatter.ReportException(ex);
        }
        return result;
    }

    /// <summary>
    /// Uses the same ring scheme with plain circles, whose box grows outward by one step per
    /// iteration. The pen width stays fixed at 1.5 steps because nothing is scaled.
    /// </summary>
    internal static DrawingElement BuildRadialBlendPaintPlain(PointF center, float outerRadius, float[] positions, Color[] colors)
    {
        DrawingElement result = new DrawingElement();
        try
        {
            double radius;
            int index;
            radius = 0;
            double left, top, span, step, offset;
            left = center.X - radius;
            top = center.Y - radius;
            double maxSteps = 30;
            double penFactor = 1.5;
            for (index = 1; index < colors.Length; index++)
            {
                Color startColor = colors[index - 1];
                Color endColor = colors[index];
                int startRed, startGreen, startBlue, endRed, endGreen, endBlue;
                float penWidth;
                int red, green, blue;
                StrokePen pen;
                startRed = startColor.R;
                startGreen = startColor.G;
                startBlue = startColor.B;
                endRed = endColor.R;
                endGreen = endColor.G;
                endBlue = endColor.B;
                span = (positions[index] - positions[index - 1]) * outerRadius;
                step = 1;
                if (span < maxSteps)
                {
                    step = span / maxSteps;
                }
                penWidth = (float)Math.Abs(step * penFactor);
                offset = 0;
                while (offset < span + step / 2)
                {
                    red = (int)(startRed + (endRed - startRed) * (offset / span));
                    green = (int)(startGreen + (endGreen - startGreen) * (offset / span));
                    blue = (int)(startBlue + (endBlue - startBlue) * (offset / span));
                    pen = new StrokePen(ClampColor(red, green, blue), penWidth);
                    if (radius > 0)
                    {
                        FilledShape circle = FilledShape.FromEllipse(new RectangleF((float)left, (float)top, (float)(2 * radius), (float)(2 * radius)));
                        circle.SetPaint(pen);
                        result.AddChild(circle);
                    }
                    offset += step;
                    left -= step;
                    top -= step;
                    radius += step;
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionFormatter.ReportException(ex);
        }
        return result;
    }

    /// <summary>
    /// Clamps each channel to the range 0 to 255 and returns an opaque color.
    /// </summary>
    private static Color ClampColor(int red, int green, int blue)
    {
        if (red < 0) red = 0;
        if (red > 255) red = 255;
        if (green < 0) green = 0;
        if (green > 255) green = 255;
        if (blue < 0) blue = 0;
        if (blue > 255) blue = 255;
        return Color.FromArgb(red, green, blue);
    }
}
