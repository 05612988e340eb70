/// <summary>
/// Writes a brush as markup through a MarkupWriter, choosing the path by the kind that the brush's
/// evpl() reports. Solid brushes, and linear gradients whose cdia() is zero, are written directly
/// as elements with attributes and stops. Hatch, texture, path, tiling and radial fills, and linear
/// gradients whose cdia() is not zero, become raster images and go through RenderImageFill. That
/// method compiles the image bytes through the cache and writes viewbox, viewport, tiling,
/// transform and opacity. The raster paths use System.Drawing brushes and bitmaps: each shifts the
/// brush so its bounds start at the bitmap origin, then gives the image a transform that shifts it
/// back. Each method closes every element it opens with dmdg by a matching dmdh call.
/// </summary>
internal static class FillPainter
{
    internal static void RenderFill
    (
        MarkupWriter writer,
        ContentCacheBase cache,
        BrushBase3 brush
    )
    {
        // Each case casts through object to the concrete type, so a brush whose reported kind does
        // not match its class fails with InvalidCastException rather than reaching a writer.
        switch (brush.evpl())
        {
            case BrushType.Solid:
                WriteSolidBrush(writer, (ContextBinding)(object)brush);
                return;
            case BrushType.Texture:
                WriteImageBrush(writer, cache, (ImageAsset)(object)brush);
                return;
            case BrushType.Hatch:
                WriteHatchBrush(writer, cache, (HatchBrush3)(object)brush);
                return;
            case BrushType.LinearGradient:
                WriteLinearGradient(writer, cache, (BoundsProvider)(object)brush);
                return;
            // The PathGradient, Tiling and RadialGradient kinds are first drawn into an image by
            // the matching RenderToImage overload and then written as ordinary image brushes.
            case BrushType.PathGradient:
                WriteImageBrush(writer, cache, RenderToImage((LinearGradient2)(object)brush));
                return;
            case BrushType.Tiling:
                WriteImageBrush(writer, cache, RenderToImage((PatternTile)(object)brush));
                return;
            case BrushType.RadialGradient:
                WriteImageBrush(writer, cache, RenderToImage((RadialGradientFill)(object)brush));
                return;
            default:
                break;
        }
        // Any kind not listed above, including values outside the named cases, ends here with
        // NotSupportedException.
        throw new System.NotSupportedException(StringTable5.Lookup(-844913430));
    }

    /// <summary>
    /// Writes one image-fill element from raw image bytes; every caller in this class passes a null
    /// context and builds the viewport itself.
    /// </summary>
    internal static void RenderImageFill
    (
        MarkupWriter writer,
        ContentCacheBase cache,
        byte[] imageBytes,
        CompileContext context,
        System.Drawing.RectangleF viewport,
        System.Drawing.Drawing2D.WrapMode wrapMode,
        TransformMatrix2 transform,
        float opacity
    )
    {
        // The compiled resource supplies both the reference written at the next step (gsvo) and
        // the image data (gsvp) whose sizes set the viewbox.
        CompiledResource resource = cache.GetCompiledResource(imageBytes, context);
        writer.dmdg(StringTable5.Lookup(-845082097));
        writer.dmdp(StringTable5.Lookup(-845082082), resource.gsvo());
        ImageData2 imageData = resource.gsvp();
        System.Drawing.RectangleF viewbox = new System.Drawing.RectangleF(
                                         0,
                                         0,
                                         (float)StrokeStyleNames.PointsToPixels(imageData.dvjo()),
                                         (float)StrokeStyleNames.PointsToPixels(imageData.dvjp()));
        writer.bxys(StringTable5.Lookup(-845082068), viewbox);
        // Both callers here pass a null context, so whether the viewport is mapped through ffsx
        // depends on what fftc returns for it.
        if (!CompileContext.fftc(context))
        {
            viewport = context.ffsx(viewport);
        }
        // A zero or negative viewport width or height falls back to the image's dvjo/dvjp size as
        // read, without the PointsToPixels conversion used for the viewbox; for example the hatch
        // path's RectangleF.Empty becomes (0, 0, dvjo, dvjp).
        System.Drawing.RectangleF targetViewport = new System.Drawing.RectangleF(
                                         viewport.X,
                                         viewport.Y,
                                         viewport.Width > 0 ? viewport.Width : (float)imageData.dvjo(),
                                         viewport.Height > 0 ? viewport.Height : (float)imageData.dvjp());
        writer.bxys(StringTable5.Lookup(-845082050), targetViewport);
        // These two attributes are written with the same looked-up value.
        writer.dmdp(StringTable5.Lookup(-845081905), StringTable5.Lookup(-845081892));
        writer.dmdp(StringTable5.Lookup(-845081875), StringTable5.Lookup(-845081892));
        if (transform != null)
        {
            writer.bxys(StringTable5.Lookup(-845081863), transform);
        }
        writer.dmdp(
            StringTable5.Lookup(-845081975),
            StrokeStyleNames.GetWrapModeName(wrapMode));
        // float.MinValue marks an unset opacity; values of 1 or more are also left out, so 0.5 is
        // written while 1 and MinValue are not.
        if (opacity != float.MinValue && opacity < 1f)
        {
            writer.bxys(StringTable5.Lookup(-844220802), opacity);
        }
        // Closes the element opened at the start of this method, after all of its attributes have
        // been written.
        writer.dmdh();
    }

    /// <summary>
    /// Writes a solid fill: the color comes from binding.GetSource() and the opacity follows the
    /// same MinValue and below-1 rule as RenderImageFill.
    /// </summary>
    private static void WriteSolidBrush
    (
        MarkupWriter writer,
        ContextBinding binding
    )
    {
        writer.dmdg(StringTable5.Lookup(-845081958));
        writer.bxys(StringTable5.Lookup(-844739952), binding.GetSource());
        if (binding.evpm() != float.MinValue && binding.evpm() < 1f)
        {
            writer.bxys(StringTable5.Lookup(-844220802), binding.evpm());
        }
        writer.dmdh();
    }

    private static void WriteLinearGradient
    (
        MarkupWriter writer,
        ContentCacheBase cache,
        BoundsProvider gradient
    )
    {
        // A non-zero cdia() cannot be expressed by the direct element below, so the gradient is
        // drawn into an image instead.
        if (!gradient.cdia().Equals(0d))
        {
            // With cdic or cdie empty and cdhs empty as well, there is nothing to size the image
            // from, and nothing at all is written for this fill.
            if ((gradient.cdic().IsEmpty || gradient.cdie().IsEmpty) && gradient.cdhs().IsEmpty)
            {
                return;
            }

            ImageAsset image = RenderToImage(gradient);
            WriteImageBrush(writer, cache, image);
            return;
        }

        writer.dmdg(StringTable5.Lookup(-845081932));
        writer.dmdp(StringTable5.Lookup(-845081782), StringTable5.Lookup(-845081892));
        // Explicit start and end points win; otherwise the gradient runs along the top edge of
        // cdhs, so a rectangle (10, 20, 100, 50) gives a start of (10, 20) and an end of (110,
        // 20).
        if (!gradient.cdic().IsEmpty && !gradient.cdie().IsEmpty)
        {
            writer.bxys(StringTable5.Lookup(-845081768), gradient.cdic().X, gradient.cdic().Y);
            writer.bxys(StringTable5.Lookup(-845081737), gradient.cdie().X, gradient.cdie().Y);
        }
        else
        {
            writer.bxys(StringTable5.Lookup(-845081768), gradient.cdhs().X, gradient.cdhs().Y);
            writer.bxys(StringTable5.Lookup(-845081737), gradient.cdhs().Right, gradient.cdhs().Top);
        }

        // TileFlipX and Clamp each get their own value; every other mode, including Tile,
        // TileFlipY and TileFlipXY, shares the third.
        if (gradient.asnt() == System.Drawing.Drawing2D.WrapMode.TileFlipX)
        {
            writer.dmdp(StringTable5.Lookup(-845081736), StringTable5.Lookup(-845081835));
        }
        else if (gradient.asnt() == System.Drawing.Drawing2D.WrapMode.Clamp)
        {
            writer.dmdp(StringTable5.Lookup(-845081736), StringTable5.Lookup(-844392111));
        }
        else
        {
            writer.dmdp(StringTable5.Lookup(-845081736), StringTable5.Lookup(-845081817));
        }

        if (gradient.asnr() != null)
        {
            writer.bxys(StringTable5.Lookup(-845081863), gradient.asnr());
        }

        // A nested element holds the stops. Without a cczd list, the two colors cdhu and cdhw
        // become stops at 0 and 1. With a list, each FontSpec gives its color through GetStyle and
        // its offset through GetSize.
        writer.dmdg(StringTable5.Lookup(-845081814));
        if (gradient.cczd() == null)
        {
            WriteGradientStop(writer, gradient.cdhu(), 0f);
            WriteGradientStop(writer, gradient.cdhw(), 1f);
        }
        else
        {
            foreach (FontSpec stop in gradient.cczd())
            {
                WriteGradientStop(writer, stop.GetStyle(), stop.GetSize());
            }
        }

        // The first dmdh closes the stops element and the second closes the gradient element, so
        // their order must match the two dmdg calls.
        writer.dmdh();
        writer.dmdh();
    }

    /// <summary>
    /// Writes a single stop element carrying one color and its offset along the gradient.
    /// </summary>
    private static void WriteGradientStop
    (
        MarkupWriter writer,
        ColorValue6 color,
        float offset
    )
    {
        writer.dmdg(
            StringTable5.Lookup(-845081646));
        writer.bxys(StringTable5.Lookup(-844739952), color);
        writer.bxys(StringTable5.Lookup(-845081617), offset);
        writer.dmdh();
    }

    /// <summary>
    /// The hatch pattern comes as image bytes from PatternCache. The empty viewport lets
    /// RenderImageFill size the fill from the image itself, the fill always tiles, and there is no
    /// transform.
    /// </summary>
    private static void WriteHatchBrush
    (
        MarkupWriter writer,
        ContentCacheBase cache,
        HatchBrush3 brush
    )
    {
        byte[] patternBytes = PatternCache.GetPattern(brush);
        RenderImageFill(writer, cache, patternBytes, null, System.Drawing.RectangleF.Empty,
             System.Drawing.Drawing2D.WrapMode.Tile, null, brush.evpm());
    }

    /// <summary>
    /// Turns an image asset into bytes through a RasterCanvas and BytesHasher.epvv, then reads
    /// those bytes back with ImageCodec to get dvjj/dvjk as a viewport anchored at the origin. Wrap
    /// mode, transform (asnr().ceyp()) and opacity come from the asset.
    /// </summary>
    private static void WriteImageBrush
    (
        MarkupWriter writer,
        ContentCacheBase cache,
        ImageAsset image
    )
    {
        RasterCanvas canvas = new RasterCanvas(image.elsn());
        byte[] imageBytes = BytesHasher.epvv(canvas);
        ImageData2 imageData = ImageCodec.ReadInfo(imageBytes);
        System.Drawing.RectangleF viewport = new System.Drawing.RectangleF(
                                         0,
                                         0,
                                         (float)imageData.dvjj(),
                                         (float)imageData.dvjk());
        RenderImageFill(writer, cache, imageBytes, null, viewport, image.asnt(), image.asnr().ceyp(),
             image.evpm());
    }

    /// <summary>
    /// Builds a GDI+ path gradient from the fill's center, radius, focus, stops and transform and
    /// draws it within dhvp(); the using block disposes the brush once the image exists.
    /// </summary>
    private static ImageAsset RenderToImage
    (
        RadialGradientFill gradient
    )
    {
        using (System.Drawing.Drawing2D.PathGradientBrush brush = CreatePathGradientBrush(gradient.dhvj(), gradient.dhvl(),
            gradient.dhvn(), gradient.dhvd(), gradient.dhvf(), gradient.cczd(), gradient.asnr()))
        {
            return RenderPathGradient(brush, gradient.dhvp(), gradient.asnr(), gradient.dhvr());
        }
    }

    /// <summary>
    /// Draws a path-gradient brush into a bitmap covering bounds and returns it as a PNG image
    /// asset whose transform puts it back at the bounds' position.
    /// </summary>
    private static ImageAsset RenderPathGradient
    (
        System.Drawing.Drawing2D.PathGradientBrush brush,
        System.Drawing.RectangleF bounds,
        TransformMatrix2 transform,
        bool prependTranslation
    )
    {
        // Empty bounds fall back to the brush's own rectangle, which for the circle built by
        // CreatePathGradientBrush is its bounding square.
        if (bounds.IsEmpty)
        {
            bounds = brush.Rectangle;
        }

        // Sizes round up, so bounds of 10.2 by 5.5 give an 11 by 6 bitmap.
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(
            (int)System.Math.Ceiling(bounds.Width),
            (int)System.Math.Ceiling(bounds.Height));
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // Both branches move the bounds' top-left corner to the bitmap origin. With
                // prependTranslation the shift applies before the brush's existing transform,
                // since TranslateTransform prepends by default; otherwise it applies after it.
                if (prependTranslation)
                {
                    brush.TranslateTransform(-bounds.X, -bounds.Y);
                }
                else
                {
                    brush.TranslateTransform(
                        -bounds.X,
                        -bounds.Y,
                        System.Drawing.Drawing2D.MatrixOrder.Append);
                }

                // A path gradient paints only inside its path. The whole bitmap is first filled
                // with the color at blend position 0, the edge color, so the corners outside the
                // ellipse match the gradient's rim.
                using (System.Drawing.SolidBrush background = new System.Drawing.SolidBrush(brush.InterpolationColors.Colors[0]))
                {
                    graphics.FillRectangle(background, 0, 0, bitmap.Width, bitmap.Height);
                }
                graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                // The image's transform translates by the bounds' X and Y, undoing the shift given
                // to the brush.
                ImageAsset image = new ImageAsset(bitmap);
                image.elst(System.Drawing.Imaging.ImageFormat.Png);
                image.asnu(System.Drawing.Drawing2D.WrapMode.Clamp);
                image.asns(
                    new TransformMatrix2(1f, 0, 0, 1f, bounds.X, bounds.Y));
                return image;
            }
        }
    }

    /// <summary>
    /// Returns a new PathGradientBrush that the caller must dispose; the temporary path is disposed
    /// as soon as the brush has copied it.
    /// </summary>
    internal static System.Drawing.Drawing2D.PathGradientBrush CreatePathGradientBrush
    (
        float centerX,
        float centerY,
        float radius,
        float focusX,
        float focusY,
        FontSpec[] stops,
        TransformMatrix2 transform
    )
    {
        // A radius of zero or less gives no brush at all and returns null.
        if (radius <= 0f)
        {
            return null;
        }

        System.Drawing.Drawing2D.PathGradientBrush brush;
        using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
        {
            // The circle is added as an ellipse inside its bounding square, for example center
            // (50, 50) with radius 10 gives the square (40, 40, 20, 20).
            path.AddEllipse(centerX - radius, centerY - radius, radius * 2, radius * 2);
            brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
        }
        // The focus, not the circle's center, becomes the point where blend position 1 is drawn.
        brush.CenterPoint = new System.Drawing.PointF(focusX, focusY);
        brush.InterpolationColors = CreateColorBlend(stops);
        // All six elements are read from transform, so it must not be null here.
        brush.Transform =
            new System.Drawing.Drawing2D.Matrix(transform.ceyr(), transform.ceys(), transform.ceyt(), transform.ceyu(), transform.ceyv(),
                                                transform.ceyw());
        return brush;
    }

    /// <summary>
    /// Builds a GDI+ ColorBlend from the stops. It needs at least one stop, since stops[0] is read
    /// without a check. Colors are taken in reverse stop order while positions are read in forward
    /// order.
    /// </summary>
    private static System.Drawing.Drawing2D.ColorBlend CreateColorBlend
    (
        FontSpec[] stops
    )
    {
        System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend();
        int count = stops.Length;
        bool addStart = false;
        bool addEnd = false;
        System.Collections.Generic.List<ColorValue6> colors = new System.Collections.Generic.List<ColorValue6>();
        foreach (FontSpec stop in stops)
        {
            colors.Add(stop.GetStyle());
        }

        colors.Reverse();
        // A first stop past 0 or a last stop before 1 each add one slot, so that the blend spans
        // the full 0 to 1 range.
        if (stops[0].GetSize() > 0)
        {
            ++count;
            addStart = true;
        }

        float lastPosition = stops[stops.Length - 1].GetSize();
        if (lastPosition < 1)
        {
            ++count;
            addEnd = true;
        }

        blend.Positions = new float[count];
        blend.Colors = new System.Drawing.Color[count];
        int stopIndex = 0;
        float position = 0;
        System.Drawing.Color color = System.Drawing.Color.Black;
        // The loop advances index inside its body when it adds the extra start or end slots. Stops
        // at 0.2 (red) and 0.8 (blue) give count 4, positions [0, 0.2, 0.8, 1] and colors [blue,
        // blue, red, red].
        for (int index = 0; index < count; index++)
        {
            position = stops[stopIndex].GetSize();
            color = colors[stopIndex].gpef();
            ++stopIndex;
            if (addStart && index == 0)
            {
                blend.Positions[index] = 0;
                blend.Colors[index++] = color;
            }

            blend.Positions[index] = position;
            blend.Colors[index] = color;
            if (addEnd && index == count - 2)
            {
                blend.Positions[index + 1] = 1;
                blend.Colors[index = index + 1] = color;
            }
        }

        // GDI+ requires a ColorBlend's last position to be exactly 1, so any other final value is
        // overwritten.
        if (blend.Positions[blend.Positions.Length - 1] != 1)
        {
            blend.Positions[blend.Positions.Length - 1] = 1;
        }

        return blend;
    }

    /// <summary>
    /// Draws a tile's content into a bitmap enlarged by 1/0.75, so a tile 75 units wide becomes 100
    /// pixels. The image transform scales by 0.75 again so the image covers the tile's bounds.
    /// </summary>
    private static ImageAsset RenderToImage
    (
        PatternTile tile
    )
    {
        System.Drawing.RectangleF widthBounds = tile.bqhr();
        // The casts truncate, so 75.5 / 0.75 = 100.67 gives a width of 100.
        int width = (int)(widthBounds.Width / 0.75f);
        System.Drawing.RectangleF heightBounds = tile.bqhr();
        int height = (int)(heightBounds.Height / 0.75f);
        System.Drawing.RectangleF tileBounds = tile.bqhr();
        GroupElement2 content = tile.bqhp();
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(
            width,
            height,
            System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        PageRenderer5 renderer;
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
        {
            renderer = new PageRenderer5(null);
            renderer.Render(content, graphics, bitmap);
            ImageAsset image = new ImageAsset(bitmap);
            image.elst(System.Drawing.Imaging.ImageFormat.Png);
            // The tile's bqht transform is set first, and the scale plus offset is prepended to
            // it; a negative Left or Top contributes an offset of 0.
            image.asns(tile.bqht());
            image.asnr().ceyc(
                new TransformMatrix2(
                    0.75f,
                    0,
                    0,
                    0.75f,
                    tileBounds.Left > 0 ? tileBounds.Left : 0,
                    tileBounds.Top > 0 ? tileBounds.Top : 0),
                System.Drawing.Drawing2D.MatrixOrder.Prepend);
            return image;
        }
    }

    /// <summary>
    /// The brush from BrushFactory must be a PathGradientBrush. Its transform is saved, then
    /// replaced by a translation that moves the positive Left/Top of the calculated bounds to the
    /// canvas origin for drawing.
    /// </summary>
    private static ImageAsset RenderToImage
    (
        LinearGradient2 gradient
    )
    {
        BoundsCalculator4 calculator = new BoundsCalculator4();
        System.Drawing.RectangleF bounds = calculator.gpga(gradient.aork());
        using (RasterCanvas canvas = new RasterCanvas((int)bounds.Width, (int)bounds.Height))
        {
            System.Drawing.Drawing2D.PathGradientBrush brush;
            using (brush = (System.Drawing.Drawing2D.PathGradientBrush)BrushFactory.CreateBrush(gradient, true))
            {
                TransformMatrix2 transform = MatrixConverter.barr(brush.Transform);
                brush.Transform = new System.Drawing.Drawing2D.Matrix(
                    1,
                    0,
                    0,
                    1,
                    bounds.Left > 0 ? -bounds.Left : 0,
                    bounds.Top > 0 ? -bounds.Top : 0);
                using (GraphicsScope scope = new GraphicsScope(canvas))
                {
                    scope.GetGraphics().FillRectangle(brush, 0, 0, canvas.fvpf(), canvas.fvpg());
                }

                byte[] imageBytes;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    // The canvas is encoded as PNG through a MemoryStream, and those bytes, not
                    // the canvas, back the returned image.
                    canvas.fvps(stream, ImageKind.Png);
                    imageBytes = stream.ToArray();
                }

                ImageAsset image = new ImageAsset(imageBytes);
                // The saved brush transform becomes the image transform, with the offset removed
                // for drawing prepended back onto it.
                image.asns(transform);
                image.asnr().ceyc(
                    new TransformMatrix2(1, 0, 0, 1, bounds.Left > 0 ? bounds.Left : 0, bounds.Top > 0 ? bounds.Top : 0),
                    System.Drawing.Drawing2D.MatrixOrder.Prepend);
                image.asnu(gradient.asnt());
                return image;
            }
        }
    }

    /// <summary>
    /// Draws a linear gradient into a canvas and returns it as an image. It temporarily replaces
    /// the provider's bounds through cdht and restores them, together with the original transform,
    /// before returning.
    /// </summary>
    private static ImageAsset RenderToImage
    (
        BoundsProvider gradient
    )
    {
        BoundsProvider provider = gradient;
        System.Drawing.RectangleF originalBounds = provider.cdhs();
        TransformMatrix2 originalTransform = provider.asnr();
        // X and Y are floored and width and height are ceiled on their own, so (2.5, 3.7, 10.2,
        // 4.1) becomes (2, 3, 11, 5).
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(
            (float)System.Math.Floor(originalBounds.X),
            (float)System.Math.Floor(originalBounds.Y),
            (float)System.Math.Ceiling(originalBounds.Width),
            (float)System.Math.Ceiling(originalBounds.Height));
        float scaleX = 1;
        float scaleY = 1;
        System.Drawing.Drawing2D.LinearGradientBrush measureBrush;
        using (measureBrush = (System.Drawing.Drawing2D.LinearGradientBrush)BrushFactory.CreateBrush(provider, true))
        {
            // Measures how far the brush transform stretches the top edge. If it grows, for
            // example from 100 to 150, the canvas widens to 150 and scaleX becomes 100/150, so the
            // image is later scaled by 1.5 along X.
            System.Drawing.PointF[] points = new System.Drawing.PointF[2];
            points[0] = new System.Drawing.PointF(bounds.Left, bounds.Top);
            points[1] = new System.Drawing.PointF(bounds.Right, bounds.Top);
            double originalLength = Distance(points[0], points[1]);
            measureBrush.Transform.TransformPoints(points);
            double transformedLength = Distance(points[0], points[1]);
            if (originalLength < transformedLength)
            {
                bounds = new System.Drawing.RectangleF(
                    (float)System.Math.Floor(originalBounds.X),
                    (float)System.Math.Floor(originalBounds.Y),
                    (float)System.Math.Ceiling(transformedLength),
                    (float)System.Math.Ceiling(originalBounds.Height));

                scaleX = originalBounds.Width / bounds.Width;
            }
        }

        // The rebuilt brush below is created from the provider using these adjusted bounds.
        provider.cdht(bounds);
        RasterCanvas canvas = new RasterCanvas((int)bounds.Width, (int)bounds.Height);
        using (GraphicsScope scope = new GraphicsScope(canvas))
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush;
            using (brush = (System.Drawing.Drawing2D.LinearGradientBrush)BrushFactory.CreateBrush(provider, true))
            {
                System.IO.MemoryStream stream;
                using (stream = new System.IO.MemoryStream())
                {
                    // The brush's transform is kept for the image and reset to identity, so the
                    // gradient is drawn untransformed in canvas coordinates.
                    TransformMatrix2 transform = MatrixConverter.barr(brush.Transform);
                    brush.Transform = new System.Drawing.Drawing2D.Matrix();
                    scope.GetGraphics().FillRectangle(
                        brush,
                        0,
                        0,
                        canvas.fvpf(),
                        canvas.fvpg());

                    ImageAsset image = new ImageAsset((System.Drawing.Image)canvas.fvpl());
                    image.elst(System.Drawing.Imaging.ImageFormat.Png);
                    // The appended steps are applied in order: move to the rounded bounds, scale
                    // by 1/scaleX and 1/scaleY (scaleY stays 1), then move back by the original
                    // origin.
                    transform.ceyb(bounds.X, bounds.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                    transform.ceya(1 / scaleX, 1 / scaleY,
                              System.Drawing.Drawing2D.MatrixOrder.Append);

                    transform.ceyb(-originalBounds.X, -originalBounds.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                    image.asns(transform);
                    provider.asns(originalTransform);
                    provider.cdht(originalBounds);
                    return image;
                }
            }
        }
    }

    /// <summary>
    /// Returns the Euclidean distance between two points, for example 5 between (0, 0) and (3, 4).
    /// </summary>
    private static double Distance
    (
        System.Drawing.PointF first,
        System.Drawing.PointF second
    )
    {
        double deltaX = first.X - second.X;
        double deltaY = first.Y - second.Y;
        double distance = System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        return distance;
    }
}
/// <summary>
/// A FillHandlerBase that creates a new DefaultPaintState on each CreateState call and reports a
/// bit depth of 8.
/// </summary>
internal sealed class CustomFillDescriptor : FillHandlerBase
{
    protected override RecordBase CreateState()
    {
        return new DefaultPaintState();
    }

    protected override ushort GetBitDepth()
    {
        return 8;
    }
}
