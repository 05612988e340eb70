/*
 * Turns brush descriptions into PDF paint. Solid colors become RGB color operators plus cached
 * transparency states, while textures and linear gradients become tiled image patterns. SetFill is
 * the entry point; for non-solid paint it calls CreateFillPaint. CreateFillPaint rasterizes a
 * gradient into an ImageTextureBrush through GDI+ and sends it, like any texture, to
 * BuildImagePattern. BuildImagePattern either embeds JPEG bytes or writes raw RGB pixels with an
 * optional Flate-compressed soft mask, first expanding flip-tiled textures into a larger tile. The
 * static opacity-state cache is shared by all calls and tied to one resource dictionary at a time,
 * and the remaining helpers map stroke caps, joins and dash patterns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class BrushConverter3
{
    /// <summary>
    /// Counter used to number opacity state names; it is reset together with opacityStateNames
    /// whenever a resource dictionary gets a new states entry or other resources are used.
    /// </summary>
    private static int opacityStateCount;

    /// <summary>
    /// Maps an (alpha, isStroke) pair to the graphics-state name already created for it, so
    /// repeated fills with the same translucency reuse one state entry instead of adding another.
    /// </summary>
    private static Dictionary<(float, bool), string> opacityStateNames = new Dictionary<(float, bool), string>();

    /// <summary>
    /// Resources that opacityStateNames and opacityStateCount currently belong to.
    /// </summary>
    private static IDocumentNodeMap opacityStateResources;

    /// <summary>
    /// Reports whether any pixel has alpha below 255. The bitmap is locked as 32bpp ARGB, whose
    /// bytes lie in memory in B, G, R, A order, so every fourth byte from index 3 is an alpha
    /// value. The scan stops at the first one that is not 255, and the finally block unlocks the
    /// bitmap even if the copy throws.
    /// </summary>
    private static bool HasTransparency(Bitmap bitmap)
    {
        byte[] pixels;
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        try
        {
            pixels = new byte[bitmapData.Height * bitmapData.Stride];
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
            for (int i = 3; i < pixels.Length; i += 4)
            {
                if (pixels[i] != byte.MaxValue)
                {
                    return true;
                }
            }
        }
        finally
        {
            bitmap.UnlockBits(bitmapData);
        }
        return false;
    }

    /// <summary>
    /// Builds a colored tiling pattern whose cell is one image, for texture paint only; other kinds
    /// throw, so gradients must be rasterized first. One of three encodings is chosen: a JPEG that
    /// needs no flipping is embedded unchanged at its own size, a tile with transparency is written
    /// as raw pixels plus an optional soft mask, and any other tile is re-encoded as JPEG. The
    /// caller's matrix is changed in place and stored as the pattern matrix, and the pattern's own
    /// content draws the image over its whole width by height cell.
    /// </summary>
    internal static ShadingPattern BuildImagePattern(IPaint paint, INode2 content, Matrix matrix)
    {
        // These 8 by 8 defaults are overwritten on every path that reaches the pattern, since
        // non-texture paint throws before it.
        int width = 8;
        int height = 8;
        StreamData pixelData = null;
        bool hasTransparency = false;
        bool isJpeg = false;
        bool isFlipped = false;
        bool embedEncoded = true;
        bool isTexture = false;
        byte[] imageData;
        if (paint.Type == FillKind.Texture)
        {
            IRasterImage texture = paint as IRasterImage;
            isTexture = true;
            ManagedImage sourceImage = new ManagedImage(texture.GetImageData());
            try
            {
                // Transparency is checked only for non-JPEG sources because a JPEG has no alpha
                // channel, so a JPEG never takes the raw-pixel path, even when flipped.
                isJpeg = ImageFormat.Jpeg.Equals(sourceImage.GetBitmap().RawFormat);
                if (!isJpeg)
                {
                    hasTransparency = HasTransparency(sourceImage.GetBitmap());
                }
                WrapMode wrapMode = CommonHelpers.ToSystemWrapMode(texture.GetLayout());
                // Flip layouts need the mirrored copies baked into the tile, because a PDF tiling
                // pattern repeats its cell without mirroring.
                if (wrapMode == WrapMode.TileFlipX || wrapMode == WrapMode.TileFlipY || wrapMode == WrapMode.TileFlipXY)
                {
                    isFlipped = true;
                }
                if (isJpeg && !isFlipped)
                {
                    width = sourceImage.GetBitmap().Width;
                    height = sourceImage.GetBitmap().Height;
                    imageData = texture.GetImageData();
                }
                else
                {
                    // For unflipped layouts CreateFlippedImage returns sourceImage itself, so this
                    // branch then works on the original decoded image.
                    ManagedImage tileImage = CreateFlippedImage(sourceImage, texture);
                    try
                    {
                        width = tileImage.GetWidth();
                        height = tileImage.GetHeight();
                        // Transparent tiles cannot be stored as JPEG, so their pixels are kept as
                        // pixel data and embedEncoded is cleared, sending them to the image-stream
                        // path below where alpha can be attached as a separate mask.
                        if (hasTransparency)
                        {
                            pixelData = tileImage.ToPixelData(false, false);
                            imageData = pixelData.GetData();
                            embedEncoded = false;
                        }
                        else
                        {
                            MemoryStream memoryStream = new MemoryStream();
                            try
                            {
                                tileImage.GetBitmap().Save(memoryStream, ImageFormat.Jpeg);
                                imageData = memoryStream.ToArray();
                            }
                            finally
                            {
                                memoryStream?.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        tileImage?.Dispose();
                    }
                }
            }
            finally
            {
                sourceImage.Dispose();
            }
        }
        else
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581165308));
        }
        // The bounding box is [0 0 width height] and both steps equal the tile size, so copies sit
        // edge to edge; a 30 by 20 texture flipped in X gives a 60 by 20 cell.
        ShadingPattern pattern = new ShadingPattern(content.GetStyle(), PatternType.Colored, new double[4] { 0.0, 0.0, width, height }, width, height);
        PdfStream image = null;
        string imageName;
        // Encoded bytes go through the shared image collection and are registered as a new
        // indirect object numbered by the owner's next object number. Its resource name is then
        // resolved from the pattern's resources so the draw operator can refer to it.
        if (embedEncoded)
        {
            ImageExportSettings settings = new ImageExportSettings();
            settings.SetOutputStream(new MemoryStream(imageData));
            image = DraneZo.XImageCollection.CreateImage(settings, pattern.GetDomain().GetStyle());
            PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)pattern.GetDomain().GetStyle(), pattern.GetDomain().GetStyle().GetOwner().GetNextObjectNumber(), 0, (IStreamObject)image);
            imageName = ((ResourceCache3)(object)pattern.GetDomain().GetStyle()).ResolveNode(image).GetValue();
        }
        else
        {
            // Raw pixels become an image stream in DeviceRGB at 8 bits per component. A soft mask
            // is attached only when the pixel data reports IsCompressed, and its GetKey bytes are
            // passed as the mask's alpha samples.
            image = (PdfStream)(object)PdfObjectFactory.CreateTilingPattern(pattern.GetDomain().GetStyle(), width, height, PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB), 8, imageData);
            if (pixelData != null && pixelData.IsCompressed())
            {
                AddSoftMask(pixelData.GetKey(), width, height, pattern.GetDomain().GetStyle(), image);
            }
            imageName = ((IPdfPageRenderer)(object)image).Palette().GetValue();
        }
        IRasterImage rasterImage = paint as IRasterImage;
        // Matrix.Multiply prepends by default, so the paint's own region transform is applied
        // before the caller's transform; the combined matrix, converted to doubles, becomes the
        // pattern matrix.
        if (rasterImage != null && rasterImage.GetRegion() != null)
        {
            matrix.Multiply(CommonHelpers.ToMatrix(rasterImage.GetRegion()));
        }
        IMutableNodeList matrixArray = PdfObjectFactory.CreateNumberArray((DocumentContext)image, Array.ConvertAll(matrix.Elements, (float value) => (double)value));
        pattern.GetRange().AsMap().SetChild(StringDecoder2.GetString(1580336656), (IStreamObject)matrixArray);
        if (isTexture)
        {
            // Maps the unit image square onto the cell mirrored vertically. For a 10 by 20 cell
            // the unit point (0,0) lands at (0,20) and (1,1) at (10,0).
            pattern.GetDomain().GetOperators().ConcatenateMatrix(width, 0.0, 0.0, -height, 0.0, height);
        }
        else
        {
            pattern.GetDomain().GetOperators().ConcatenateMatrix(width, 0.0, 0.0, height, 0.0, 0.0);
        }
        // The draw must come after the concatenated matrix so the image is placed by that mapping.
        pattern.GetDomain().GetOperators().GetFirst().DrawXObject(imageName);
        pattern.GetDomain().CreateWithFlag(true);
        return pattern;
    }

    /// <summary>
    /// Attaches a Flate-compressed alpha stream to the image. The alpha bytes are encoded with an
    /// empty parameter dictionary, and the stream is registered as a new indirect object and
    /// referenced from the image dictionary. The mask dictionary then gets numeric entries for 8,
    /// the width and the height, plus three name entries; the width and height passed in are the
    /// tile's.
    /// </summary>
    private static void AddSoftMask(byte[] alpha, int width, int height, DocumentContext context, PdfStream image)
    {
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
        INamedValueMap decodeParameters = new DictionaryNode(context);
        PdfStream mask = new LayeredContent(context);
        byte[] encoded = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(alpha, new object[1] { decodeParameters });
        mask.Source().SetData(filter, decodeParameters, new MemoryStream(encoded));
        IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetOwner().GetNextObjectNumber(), 0, (IStreamObject)mask);
        image.AsMap().AddChild(StringDecoder2.GetString(1580228758), (IStreamObject)maskReference);
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580231550), (IStreamObject)new NumericValue4(8.0));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580231921), (IStreamObject)new PathReference(StringDecoder2.GetString(1580633118)));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580725513), (IStreamObject)new NumericValue4(width));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580722793), (IStreamObject)new NumericValue4(height));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1580250535)));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580230355), (IStreamObject)new PathReference(StringDecoder2.GetString(1580461630)));
    }

    /// <summary>
    /// Palette entries are read as old/new pairs, so an odd count drops the last entry: five colors
    /// give two remap entries, 0 to 1 and 2 to 3. A null palette leaves the attributes unchanged.
    /// </summary>
    private static void ApplyColorRemap(IRasterImage texture, ImageAttributes attributes)
    {
        if (texture.GetPalette() == null)
        {
            return;
        }
        ColorMap[] colorMaps = new ColorMap[texture.GetPalette().Length / 2];
        for (int i = 0; i < colorMaps.Length; i++)
        {
            ColorMap colorMap = new ColorMap();
            colorMap.OldColor = texture.GetPalette()[i * 2];
            colorMap.NewColor = texture.GetPalette()[i * 2 + 1];
            colorMaps[i] = colorMap;
        }
        attributes.SetRemapTable(colorMaps);
    }

    /// <summary>
    /// float.MinValue marks an unset opacity. Otherwise the identity color matrix gets the opacity
    /// at [3,3], which scales each pixel's alpha, so 0.5 halves it.
    /// </summary>
    private static void ApplyOpacity(IRasterImage texture, ImageAttributes attributes)
    {
        if (texture.GetOpacity() == float.MinValue)
        {
            return;
        }
        System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
        colorMatrix[3, 3] = texture.GetOpacity();
        attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
    }

    /// <summary>
    /// An empty bounds rectangle means the whole image is used as the brush source.
    /// </summary>
    private static RectangleF GetSourceRectangle(IRasterImage texture, Image image)
    {
        RectangleF rectangleF = (texture.GetBounds() == RectangleF.Empty) ? new RectangleF(0f, 0f, image.Width, image.Height) : texture.GetBounds();
        return rectangleF;
    }

    /// <summary>
    /// Applies the palette remap and opacity to a freshly decoded copy of the texture bytes,
    /// cropped to the source rectangle, and takes the brush's transform and wrap mode from the
    /// paint. The attributes, stream and image are disposed when this method returns, after the
    /// brush has been constructed from them.
    /// </summary>
    private static TextureBrush CreateTextureBrush(IRasterImage texture)
    {
        using ImageAttributes imageAttributes = new ImageAttributes();
        ApplyColorRemap(texture, imageAttributes);
        ApplyOpacity(texture, imageAttributes);
        using MemoryStream imageStream = new MemoryStream(texture.GetImageData());
        using Image image = Image.FromStream(imageStream);
        RectangleF rectangleF = GetSourceRectangle(texture, image);
        return new TextureBrush(image, rectangleF, imageAttributes)
        {
            Transform = CommonHelpers.ToMatrix(texture.GetRegion()),
            WrapMode = CommonHelpers.ToSystemWrapMode(texture.GetLayout())
        };
    }

    /// <summary>
    /// Expands a flip-tiled texture into one tile holding the mirrored copies, doubling the width
    /// for TileFlipX, the height for TileFlipY and both for TileFlipXY. Any other layout returns
    /// the input image itself. The first half is filled with the brush at identity transform, then
    /// the brush is rotated 180 degrees about the origin for the second half. With TileFlipXY both
    /// passes run, so the Y pass starts from the transform the X pass left and rotates it again.
    /// </summary>
    private static ManagedImage CreateFlippedImage(ManagedImage tilingPatternImage, IRasterImage texture)
    {
        bool flipX = false;
        bool flipY = false;
        Matrix matrix = new Matrix();
        switch (CommonHelpers.ToSystemWrapMode(texture.GetLayout()))
        {
            case WrapMode.TileFlipX:
                matrix.Rotate(180f);
                flipX = true;
                break;
            case WrapMode.TileFlipXY:
                matrix.Rotate(180f);
                flipX = true;
                flipY = true;
                break;
            case WrapMode.TileFlipY:
                matrix.Rotate(180f);
                flipY = true;
                break;
        }
        if (flipX || flipY)
        {
            ManagedImage image = new ManagedImage(flipX ? (tilingPatternImage.GetWidth() * 2) : tilingPatternImage.GetWidth(), flipY ? (tilingPatternImage.GetHeight() * 2) : tilingPatternImage.GetHeight());
            using GraphicsContext2 graphics = new GraphicsContext2(image);
            using TextureBrush textureBrush = CreateTextureBrush(texture);
            // Reset so the texture starts at the canvas origin instead of following the paint's
            // region transform set by CreateTextureBrush.
            textureBrush.Transform = new Matrix();
            if (flipX)
            {
                graphics.GetGraphics().FillRectangle(textureBrush, 0, 0, image.GetWidth() / 2, image.GetHeight());
                textureBrush.MultiplyTransform(matrix);
                graphics.GetGraphics().FillRectangle(textureBrush, image.GetWidth() / 2, 0, image.GetWidth(), image.GetHeight());
            }
            if (flipY)
            {
                graphics.GetGraphics().FillRectangle(textureBrush, 0, 0, image.GetWidth(), image.GetHeight() / 2);
                textureBrush.MultiplyTransform(matrix);
                graphics.GetGraphics().FillRectangle(textureBrush, 0, image.GetHeight() / 2, image.GetWidth(), image.GetHeight());
            }
            return image;
        }
        return tilingPatternImage;
    }

    /// <summary>
    /// Maps the gradient's scales to blend factors and its weights to positions; it is only called
    /// when scales are non-null.
    /// </summary>
    private static Blend CreateBlend(IBoundedElement gradient)
    {
        return new Blend
        {
            Factors = gradient.GetScales(),
            Positions = gradient.GetWeights()
        };
    }

    /// <summary>
    /// Copies each gradient point's color and position into parallel arrays, in point order, for
    /// GDI+ interpolation colors.
    /// </summary>
    private static ColorBlend CreateColorBlend(IBoundedElement gradient, bool reverse)
    {
        Color[] colors = new Color[gradient.GetPoints().Length];
        float[] positions = new float[gradient.GetPoints().Length];
        for (int i = 0; i < gradient.GetPoints().Length; i++)
        {
            colors[i] = gradient.GetPoints()[i].FillColor();
            positions[i] = gradient.GetPoints()[i].GetPosition();
        }
        return new ColorBlend
        {
            Colors = colors,
            Positions = positions
        };
    }

    private static LinearGradientBrush CreateLinearGradientBrush(IBoundedElement gradient)
    {
        Color startColor = gradient.GetPoints()[0].FillColor();
        Color endColor = gradient.GetPoints()[gradient.GetPoints().Length - 1].FillColor();
        RectangleF rectangleF = gradient.GetBounds();
        if (rectangleF.Width == 0f || rectangleF.Height == 0f)
        {
            rectangleF = new RectangleF(rectangleF.X, rectangleF.Y, (rectangleF.Width == 0f) ? 0.001f : rectangleF.Width, (rectangleF.Height == 0f) ? 0.001f : rectangleF.Height);
        }
        LinearGradientBrush linearGradientBrush = new(rectangleF, startColor, endColor, gradient.GetAngle(), false);
        linearGradientBrush.MultiplyTransform(CommonHelpers.ToMatrix(gradient.GetRegion()));
        linearGradientBrush.WrapMode = CommonHelpers.ToSystemWrapMode(gradient.GetLayout());
        if (gradient.GetScales() != null)
        {
            linearGradientBrush.Blend = CreateBlend(gradient);
        }
        if (gradient.GetPoints() != null)
        {
            linearGradientBrush.InterpolationColors = CreateColorBlend(gradient, reverse: false);
        }
        return linearGradientBrush;
    }

    /// <summary>
    /// Renders a linear gradient into a bitmap and wraps it as an ImageTextureBrush so
    /// BuildImagePattern can tile it. The bounds are snapped outward to whole pixels, with a zero
    /// height replaced by the width: bounds (0.5, 1.2, 10, 0) give x 0, y 1, right 11 and bottom
    /// 12. The brush transform is removed before filling and stored on the image, so the bitmap
    /// holds the untransformed gradient and the transform travels with the paint as its region.
    /// </summary>
    internal static IRasterImage RasterizeGradient(IPaint paint)
    {
        IBoundedElement gradient = (IBoundedElement)paint;
        RectangleF bounds = gradient.GetBounds();
        double x = Math.Floor(bounds.X);
        bounds = gradient.GetBounds();
        double y = Math.Floor(bounds.Y);
        bounds = gradient.GetBounds();
        double right = Math.Ceiling(bounds.X + bounds.Width);
        bounds = gradient.GetBounds();
        double bottom;
        if (bounds.Height != 0f)
        {
            bounds = gradient.GetBounds();
            bottom = Math.Ceiling(bounds.Y + bounds.Height);
        }
        else
        {
            bounds = gradient.GetBounds();
            bottom = Math.Ceiling(bounds.Y + bounds.Width);
        }
        DraneZo.Rectangle rect = new DraneZo.Rectangle(x, y, right, bottom, true);
        ManagedImage image = new ManagedImage((int)rect.Width, (int)rect.Height);
        using GraphicsContext2 graphics = new GraphicsContext2(image);
        using LinearGradientBrush linearGradientBrush = CreateLinearGradientBrush(gradient);
        TransformMatrix4 transform = MatrixConverter.FromMatrix(linearGradientBrush.Transform);
        linearGradientBrush.Transform = new Matrix();
        graphics.GetGraphics().FillRectangle(linearGradientBrush, 0, 0, image.GetWidth(), image.GetHeight());
        ImageFill2 imageFill = new ImageFill2(image.GetBitmap());
        // PNG keeps the rendered gradient lossless, and the wrap mode is copied so
        // BuildImagePattern still sees any flip layout.
        imageFill.SetImageFormat(ImageFormat.Png);
        imageFill.SetWrapMode(CommonHelpers.ToSystemWrapMode(gradient.GetLayout()));
        imageFill.SetTransform(transform);
        return new ImageTextureBrush(imageFill);
    }

    /// <summary>
    /// Texture paint becomes a pattern directly and a linear gradient is first rasterized into a
    /// texture; every other paint kind throws NotSupportedException.
    /// </summary>
    internal static ValueMapBase CreateFillPaint(IPaint paint, INode2 content, Matrix matrix)
    {
        ValueMapBase result = paint.Type switch
        {
            FillKind.Texture => BuildImagePattern(paint, content, matrix),
            FillKind.LinearGradient => BuildImagePattern(RasterizeGradient(paint), content, matrix),
            _ => throw new NotSupportedException(StringDecoder2.GetString(1580335273)),
        };
        return result;
    }

    /// <summary>
    /// Decides whether a brush can be drawn. Null and unlisted kinds give false, and solid, hatch
    /// and texture brushes give true. A linear gradient is accepted only if its snapped pixel
    /// rectangle has non-zero width and height.
    /// </summary>
    internal static bool IsRenderable(ScaledSource source)
    {
        if (source == null)
        {
            return false;
        }
        BrushKind kind = source.GetSource();
        if (kind == BrushKind.SolidColor || kind == BrushKind.Hatch || kind == BrushKind.Texture)
        {
            return true;
        }
        if (kind != BrushKind.LinearGradient)
        {
            return false;
        }
        IBoundedElement gradient = (IBoundedElement)(object)source;
        // This uses floor/ceil of the edges, like RasterizeGradient, so both get the same size.
        DraneZo.Rectangle rectangle = new DraneZo.Rectangle(Math.Floor(gradient.GetBounds().X), Math.Floor(gradient.GetBounds().Y), Math.Ceiling(gradient.GetBounds().X + gradient.GetBounds().Width), Math.Ceiling(gradient.GetBounds().Y + ((gradient.GetBounds().Height == 0f) ? gradient.GetBounds().Width : gradient.GetBounds().Height)), true);
        if (CommonHelpers.IsWithinEpsilon(rectangle.Width, 0.0) || CommonHelpers.IsWithinEpsilon(rectangle.Height, 0.0))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets stroke or fill paint on the content. A solid color's 0 to 255 channels are scaled to 0
    /// to 1, so red 255 gives 1.0, and any alpha below 255 also selects a graphics state carrying
    /// that alpha. Other paint kinds set the Pattern color space and a pattern from
    /// CreateFillPaint.
    /// </summary>
    internal static void SetFill(IPaint paint, bool stroke, INode2 content, Matrix matrix, ICommittable committable)
    {
        if (paint.Type == FillKind.SolidColor)
        {
            Color color = ((IColorProvider)paint).FillColor();
            if (stroke)
            {
                content.FillColor().SetStrokeRgb(color.R / 255f, color.G / 255f, color.B / 255f);
            }
            else
            {
                content.FillColor().SetFillRgb(color.R / 255f, color.G / 255f, color.B / 255f);
            }
            if (color.A < byte.MaxValue)
            {
                committable.Commit();
                IDocumentNodeMap resources = content.GetStyle();
                IStreamObject existingStates = ((INamedValueMap)resources)[StringDecoder2.GetString(1580250524)];
                INamedValueMap states;
                // Cached names are only valid for one resource dictionary, so switching to another
                // clears them and restarts numbering.
                if (!ReferenceEquals(opacityStateResources, resources))
                {
                    opacityStateNames.Clear();
                    opacityStateCount = 0;
                    opacityStateResources = resources;
                }
                // A missing states dictionary is created and stored under its key, and the cache
                // is cleared too, since none of its names can exist in a new dictionary.
                if (existingStates != null)
                {
                    states = existingStates.AsMap();
                }
                else
                {
                    states = new DictionaryNode((DocumentContext)resources);
                    ((INamedValueMap)resources).SetChild(StringDecoder2.GetString(1580250524), (IStreamObject)states);
                    opacityStateNames.Clear();
                    opacityStateCount = 0;
                }
                // The exact float alpha and the stroke flag form the key: alpha 128 gives about
                // 0.502, and a fill and a stroke with the same alpha get separate states because
                // they set different entries.
                float alpha = color.A / 255f;
                string stateName;
                if (opacityStateNames.ContainsKey((alpha, stroke)))
                {
                    stateName = opacityStateNames[(alpha, stroke)];
                }
                else
                {
                    // Numbering continues from the counter and skips any name already in the
                    // dictionary, so if suffix 1 is taken by an existing entry the new state gets
                    // suffix 2.
                    do
                    {
                        opacityStateCount++;
                        stateName = StringDecoder2.GetString(1580250540) + opacityStateCount.ToString();
                    }
                    while (states[stateName] != null);
                    // The new state is stored under its name and then given the alpha under a
                    // stroke- or fill-specific key.
                    DictionaryNode state = new DictionaryNode((DocumentContext)states);
                    opacityStateNames[(alpha, stroke)] = stateName;
                    states.SetChild(stateName, (IStreamObject)state);
                    ((INamedValueMap)PdfObjectFactory.CreatePattern(state)).AddChild(stroke ? StringDecoder2.GetString(1580205998) : StringDecoder2.GetString(1580644808), (IStreamObject)new NumericValue4(alpha));
                }
                content.GetOperators().SetGraphicsState(stateName);
            }
            return;
        }
        // Non-solid paint uses the Pattern color space; stroke and fill differ only in which
        // operators receive the space and pattern.
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern);
        ValueMapBase pattern = CreateFillPaint(paint, content, matrix);
        if (stroke)
        {
            content.FillColor().SetStrokeColorSpace(colorSpace).SetStrokePattern(pattern);
            return;
        }
        content.FillColor().SetFillColorSpace(colorSpace).SetFillPattern(pattern);
    }

    /// <summary>
    /// The start cap takes priority, and the end cap is consulted only when the start cap is
    /// neither square nor round, so start Flat with end Round gives Round. Anything else maps to
    /// Butt, since a PDF stroke has a single cap setting.
    /// </summary>
    private static LineCapKind2 GetLineCap(StrokeStyle5 style)
    {
        switch (style.StartCap())
        {
            case LineCap.Square:
                return LineCapKind2.Square;
            case LineCap.Round:
                return LineCapKind2.Round;
        }
        switch (style.EndCap())
        {
            case LineCap.Square:
                return LineCapKind2.Square;
            case LineCap.Round:
                return LineCapKind2.Round;
        }
        return LineCapKind2.Butt;
    }

    /// <summary>
    /// Bevel and Round map directly; every other join, including MiterClipped, becomes Miter.
    /// </summary>
    private static BrushInfo GetLineJoin(StrokeStyle5 style)
    {
        switch (style.LineJoin())
        {
            case LineJoin.Bevel:
                return BrushInfo.Bevel;
            case LineJoin.Round:
                return BrushInfo.Round;
        }
        return BrushInfo.Miter;
    }

    /// <summary>
    /// Only a round dash cap is kept; flat and triangle dash caps become Butt.
    /// </summary>
    private static LineCapKind2 GetDashCap(StrokeStyle5 style)
    {
        if (style.DashCap() == DashCap.Round)
        {
            return LineCapKind2.Round;
        }
        return LineCapKind2.Butt;
    }

    /// <summary>
    /// Converts a pattern in line-width units to absolute lengths, scaled by the line width but
    /// never by less than 1. Even indexes are dashes and odd ones gaps. With round caps each dash
    /// loses one unit and each gap gains one, offsetting the caps that extend a drawn dash by half
    /// the width at both ends, and negatives clamp to 0. Dot {1, 1} at width 2 with round caps
    /// becomes {0, 4}.
    /// </summary>
    private static void ScaleDashArray(float lineWidth, double[] dashArray, bool roundCaps)
    {
        double scale = Math.Max(lineWidth, 1f);
        for (int i = 0; i < dashArray.Length; i++)
        {
            if (UtilityHelpers.IsOdd(i))
            {
                double length = dashArray[i];
                if (roundCaps)
                {
                    length += 1.0;
                }
                length *= scale;
                dashArray[i] = ((length >= 0.0) ? length : 0.0);
            }
            else
            {
                double length = dashArray[i];
                if (roundCaps)
                {
                    length -= 1.0;
                }
                length *= scale;
                dashArray[i] = ((length >= 0.0) ? length : 0.0);
            }
        }
    }

    /// <summary>
    /// Solid yields an empty array, and the presets are in line-width units before scaling. Custom
    /// copies the given pattern, which is read only in that case, and other styles throw. The array
    /// is scaled in place before it is returned.
    /// </summary>
    internal static double[] GetDashArray(DashStyle dashStyle, float[] customPattern, float lineWidth, bool roundCaps)
    {
        double[] dashArray;
        switch (dashStyle)
        {
            case DashStyle.Solid:
                dashArray = Array.Empty<double>();
                break;
            case DashStyle.Dash:
                dashArray = new double[2] { 3.0, 1.0 };
                break;
            case DashStyle.Dot:
                dashArray = new double[2] { 1.0, 1.0 };
                break;
            case DashStyle.DashDot:
                dashArray = new double[4] { 3.0, 1.0, 1.0, 1.0 };
                break;
            case DashStyle.DashDotDot:
                dashArray = new double[6] { 3.0, 1.0, 1.0, 1.0, 1.0, 1.0 };
                break;
            case DashStyle.Custom:
                dashArray = new double[customPattern.Length];
                for (int i = 0; i < customPattern.Length; i++)
                {
                    dashArray[i] = customPattern[i];
                }
                break;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580495264));
        }
        ScaleDashArray(lineWidth, dashArray, roundCaps);
        return dashArray;
    }

    /// <summary>
    /// Adapts an ImageFill2 to the paint interfaces so a rasterized gradient can be passed where a
    /// texture is expected. Type always reports Texture, and opacity, region and layout read and
    /// write through to the wrapped image, converting between representations.
    /// </summary>
    public sealed class ImageTextureBrush : IRasterImage, IDocumentState, IPaint, IDisposable
    {
        internal ImageFill2 SourceImage;

        private Color[] palette;

        public ImageTextureBrush(ImageFill2 sourceImage)
        {
            SourceImage = sourceImage;
        }

        /// <summary>
        /// Converts the image's points to colors on first use and caches them; when there are no
        /// points the cached field is returned, which is null unless it was filled earlier.
        /// </summary>
        public Color[] GetPalette()
        {
            if (SourceImage.GetPoints() == null || palette != null)
            {
                return palette;
            }
            palette = new Color[SourceImage.GetPoints().Length];
            for (int i = 0; i < SourceImage.GetPoints().Length; i++)
            {
                palette[i] = ArgbColorConverter.ToColor(SourceImage.GetPoints()[i]);
            }
            return palette;
        }

        public byte[] GetImageData()
        {
            return SourceImage.EncodeImage();
        }

        public RectangleF GetBounds()
        {
            return SourceImage.GetBounds();
        }

        /// <summary>
        /// Opacity is stored as the wrapped image's scale value.
        /// </summary>
        public float GetOpacity()
        {
            return SourceImage.GetScale();
        }

        public void SetOpacity(float opacity)
        {
            SourceImage.SetScale(opacity);
        }

        public IPathBuilder4 GetRegion()
        {
            return CommonHelpers.ToMatrixTransform(SourceImage.GetTransform());
        }

        public void SetRegion(IPathBuilder4 region)
        {
            SourceImage.SetTransform(CommonHelpers.ToTransform(region));
        }

        public FillKind Type
        {
            get
            {
                return FillKind.Texture;
            }
        }

        /// <summary>
        /// Only drops the references: the wrapped ImageFill2 is not disposed here, and methods that
        /// read SourceImage throw afterwards.
        /// </summary>
        public void Dispose()
        {
            SourceImage = null;
            palette = null;
        }

        public TileMode GetLayout()
        {
            return CommonHelpers.ToPdfWrapMode(SourceImage.GetWrapMode());
        }

        public void SetLayout(TileMode layout)
        {
            SourceImage.SetWrapMode(CommonHelpers.ToSystemWrapMode(layout));
        }
    }
}
