/*
 * Turns GDI+ style brushes and pens into PDF content-stream operators, resources and indirect
 * objects. ApplyPen sends the pen's brush through ApplyBrush with stroke set, then writes width,
 * cap, join and dash settings. ApplyBrush branches on brush kind: solid colors become RGB
 * operators, gradients become axial or radial shadings (with a soft-mask state when a stop is
 * translucent), tiling brushes render their own content into a pattern, and other kinds become
 * image-based tiling patterns from CreatePattern. Resource sub-dictionaries are found or created
 * on the content's style through GetOrCreateDictionary, and each new indirect object takes the
 * next number from the style's shared object table, so every call adds to shared document state.
 * PaintTransparencyGroup and CreateSoftMaskState wrap an already-built group stream either as
 * painted content or as a named mask state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Static helpers only; the class keeps no state of its own, and everything it builds is written
/// into the style, builder and object-table objects passed in.
/// </summary>
internal sealed class BrushConverter
{
    /// <summary>
    /// Does nothing unless force is set or ValidityChecks.HasNoContent passes. The holder's tree
    /// matrix is concatenated only when HasInvalidBounds passes. The content's own tree matrix
    /// wraps the Accept call: it is concatenated before rendering and its inverse after, so later
    /// output sees the transform from before the child matrix.
    /// </summary>
    internal static void RenderGroup(IDocumentHolder2 holder, INode2 content, PathRenderer renderer, bool force)
    {
        ITransformBuilder builder = content.GetBuilder();
        if (force || ValidityChecks.HasNoContent(holder))
        {
            // SaveState comes before any matrix change, so the concatenations below sit inside
            // that saved state.
            builder = builder.SaveState();
            if (ValidityChecks.HasInvalidBounds(holder))
            {
                // The six elements go into ConcatMatrix in order as a, b, c, d, e, f.
                float[] elements = holder.GetTree().GetElements();
                builder.ConcatMatrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            }
            if (ValidityChecks.HasChildren(holder))
            {
                // Holds the child matrix so its inverse can be built after rendering; it stays
                // null when the content has no tree.
                float[] childElements = null;
                if (holder.GetContent().GetTree() != null)
                {
                    childElements = holder.GetContent().GetTree().GetElements();
                    builder = builder.ConcatMatrix(childElements[0], childElements[1], childElements[2], childElements[3], childElements[4], childElements[5]);
                }
                holder.GetContent().Accept(renderer);
                builder.CreateC().ResetMatrix();
                builder.CreateC().TranslateMatrix();
                // Both checks are needed: a tree that was null before Accept leaves childElements
                // null, and nothing was concatenated to undo.
                if (holder.GetContent().GetTree() != null && childElements != null)
                {
                    // Example: a child matrix 2,0,0,2,10,0 inverts to 0.5,0,0,0.5,-5,0, so
                    // concatenating it after Accept cancels the earlier concat.
                    var inverse = new Matrix(childElements[0], childElements[1], childElements[2], childElements[3], childElements[4], childElements[5]);
                    inverse.Invert();
                    childElements = inverse.Elements;
                    builder.ConcatMatrix(childElements[0], childElements[1], childElements[2], childElements[3], childElements[4], childElements[5]);
                }
            }
        }
    }

    /// <summary>
    /// Locks the whole bitmap as 32bpp ARGB, copies the bytes out and scans each pixel's alpha
    /// byte. It returns true at the first alpha below 255 and false only when every pixel is fully
    /// opaque.
    /// </summary>
    public static bool HasTransparency(Bitmap bitmap)
    {
        var area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        BitmapData data = bitmap.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        try
        {
            // Height times Stride covers every locked row. At 32 bits per pixel each row holds
            // width times 4 bytes.
            byte[] pixels = new byte[data.Height * data.Stride];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            // In memory each Format32bppArgb pixel is stored as B, G, R, A, so alpha sits at index
            // 3 and then every fourth byte; a 2x1 bitmap checks bytes 3 and 7.
            for (int i = 3; i < pixels.Length; i += 4)
            {
                if (pixels[i] != 255)
                {
                    return true;
                }
            }
            return false;
        }
        finally
        {
            // Runs on the early return too, so the bitmap is never left locked.
            bitmap.UnlockBits(data);
        }
    }

    /// <summary>
    /// Builds a tiling pattern whose single tile is one image of width by height. Hatch brushes
    /// become raw RGB pixel data with an optional soft mask. Textures become an encoded image
    /// source: an unflipped JPEG is passed through unchanged, and any other texture goes through
    /// ExpandFlippedImage first. Clamped textures get steps large enough that the tile does not
    /// repeat across the path bounds. Any other brush kind throws.
    /// </summary>
    internal static ShadingPattern CreateImagePattern(ScaledSource brush, GraphicsPath2 path, INode2 content, TransformMatrix4 matrix)
    {
        // The hatch branch never changes these, so a hatch tile is always 8 by 8.
        int width = 8;
        int height = 8;
        StreamData pixelData = null;
        byte[] data = null;
        bool clamp = false;
        bool isTexture = false;
        bool flipped = false;
        // Chooses how the tile image is embedded later: an encoded image source for textures, or
        // raw pixel bytes for hatches.
        bool useImageSource = true;
        var settings = new ImageExportSettings();
        BrushKind kind = brush.GetSource();
        if (kind == BrushKind.Hatch)
        {
            data = GlyphBitmapCache.GetBitmap(brush as HatchFill);
            using (var hatchImage = new ManagedImage(data))
            {
                pixelData = hatchImage.ToPixelData(false, false);
                data = pixelData.GetData();
                useImageSource = false;
            }
        }
        else if (kind == BrushKind.Texture)
        {
            var texture = brush as ImageFill2;
            clamp = texture.GetWrapMode() == WrapMode.Clamp;
            isTexture = true;
            var image = new ManagedImage(texture.DecodeImage());
            // ImageFormat.Equals compares format GUIDs, so this tests how the decoded image was
            // stored, not its pixel format.
            bool isJpeg = ImageFormat.Jpeg.Equals(image.GetBitmap().RawFormat);
            WrapMode wrapMode = texture.GetWrapMode();
            if (wrapMode == WrapMode.TileFlipX || wrapMode == WrapMode.TileFlipY || wrapMode == WrapMode.TileFlipXY)
            {
                flipped = true;
            }
            // Only a JPEG keeps its own bitmap. A flipped JPEG is redrawn by ExpandFlippedImage,
            // and its size may double.
            if (isJpeg && !flipped)
            {
                width = image.GetBitmap().Width;
                height = image.GetBitmap().Height;
                settings.SetSourceImage(image.GetBitmap());
            }
            else
            {
                ManagedImage source = ExpandFlippedImage(image, texture);
                width = source.GetWidth();
                height = source.GetHeight();
                settings.SetSourceImage(source.GetBitmap());
            }
        }
        else
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581165308));
        }

        // For a hatch brush this cast yields null, so the transform, the clamp scale and the clamp
        // step growth below are all skipped.
        var imageFill = brush as ImageFill2;
        double xStep = width;
        double yStep = height;
        double scaleX = 1d;
        double scaleY = 1d;
        if (imageFill != null && imageFill.GetTransform() != null)
        {
            // This works on the caller's matrix with no Clone, unlike SetPatternMatrix. Its A to F
            // values are the ones written as the pattern matrix further down.
            matrix.Multiply(imageFill.GetTransform());
            if (clamp)
            {
                TransformMatrix4 transform = imageFill.GetTransform();
                // Each scale is the length of one matrix column. Example: A=3 and B=4 give scaleX
                // = sqrt(9+16) = 5.
                scaleX = Math.Sqrt(Math.Pow(transform.GetA(), 2d) + Math.Pow(transform.GetB(), 2d));
                scaleY = Math.Sqrt(Math.Pow(transform.GetC(), 2d) + Math.Pow(transform.GetD(), 2d));
            }
        }
        if (clamp)
        {
            var recorder = new PathRecorder3();
            path.Accept(recorder);
            RectangleF pathBounds = recorder.GetPath().GetBounds();
            if (imageFill != null && imageFill.GetTransform() != null)
            {
                // A step wider than the scaled tile keeps the next copy outside the path. Example:
                // width 10, scaleX 2 and path width 50 make 50 > 20, so xStep becomes 25 in tile
                // units.
                if (pathBounds.Width > width * scaleX)
                {
                    xStep = pathBounds.Width / scaleX;
                }
                if (pathBounds.Height > height * scaleY)
                {
                    yStep = pathBounds.Height / scaleY;
                }
            }
            // Every clamped texture gets this margin, with or without a transform: an 8-wide tile
            // with no transform steps by 13.
            xStep += 5d;
            yStep += 5d;
        }

        // The tile bounding box is 0,0,width,height in pattern space, and the steps come from the
        // clamp logic above (or equal the tile size).
        var pattern = new ShadingPattern(content.GetStyle(), PatternType.Tiling, new double[] { 0d, 0d, width, height }, xStep, yStep);
        PdfStream imageStream;
        string imageName;
        if (useImageSource)
        {
            // The image is encoded from settings, registered as an indirect object under the next
            // object number, and its resource name is looked up in the pattern's resource cache.
            imageStream = DraneZo.XImageCollection.CreateImageStream(settings, pattern.GetDomain().GetStyle());
            PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)pattern.GetDomain().GetStyle(), pattern.GetDomain().GetStyle().GetObjectTable().GetNextObjectNumber(), 0, imageStream);
            imageName = ((ResourceCache3)pattern.GetDomain().GetStyle()).ResolveNode(imageStream).GetName();
        }
        else
        {
            // Hatch pixels are written as an 8-bit-per-component DeviceRGB image built straight
            // from the pixel bytes.
            imageStream = (PdfStream)PdfObjectFactory.CreateTilingPattern(pattern.GetDomain().GetStyle(), width, height, PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB), 8, data);
            if (pixelData != null && pixelData.IsCompressed())
            {
                // The bytes from GetKey become the alpha samples of a soft mask with the same
                // width and height as the image.
                AddSoftMask(pixelData.GetKey(), width, height, pattern.GetDomain().GetStyle(), imageStream);
            }
            imageName = ((IPdfPageRenderer)imageStream).Palette().GetName();
        }
        // Uses matrix as it stands at this point, including any fill transform multiplied in
        // above.
        IMutableNodeList matrixArray = PdfObjectFactory.CreateNumberArray((DocumentContext)imageStream, new double[] { matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF() });
        pattern.GetRange().GetDictionary().SetChild(StringDecoder2.GetString(1580336656), (IStreamObject)matrixArray);
        if (isTexture)
        {
            // Textures are drawn upside down into the unit square. Example with an 8x8 tile: unit
            // point (0,0) maps to (0,8) and (0,1) maps to (0,0), so the first image row lands at
            // the top.
            pattern.GetDomain().GetBuilder().ConcatMatrix(width, 0d, 0d, -height, 0d, height);
        }
        else
        {
            pattern.GetDomain().GetBuilder().ConcatMatrix(width, 0d, 0d, height, 0d, 0d);
        }
        // Paints the named image. CreateWithFlag then closes the pattern's content stream, so it
        // must come last.
        pattern.GetDomain().GetBuilder().CreateF().WithName(imageName);
        pattern.GetDomain().CreateWithFlag(true);
        return pattern;
    }

    /// <summary>
    /// Flate-encodes the alpha bytes into a new stream, registers it as an indirect object, and
    /// links it from the image's dictionary. Then it fills the mask's own entries: a bit depth of
    /// 8, the image width and height, and three name values.
    /// </summary>
    private static void AddSoftMask(byte[] alpha, int width, int height, DocumentContext context, PdfStream image)
    {
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
        INamedValueMap parameters = new DictionaryNode(context);
        PdfStream mask = new LayeredContent(context);
        byte[] encoded = ObjectFactory8.Create(ObjectKind3.Flate).Encode(alpha, new object[] { parameters });
        mask.Source().SetData(filter, parameters, new MemoryStream(encoded));
        // The mask is registered and linked before its entries are added. Because the same mask
        // object is used throughout, the entries added afterwards still end up on it.
        IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().GetNextObjectNumber(), 0, mask);
        image.GetDictionary().AddChild(StringDecoder2.GetString(1580228758), (IStreamObject)maskReference);
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580231550), new NumericValue4(8d));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633118)));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580725513), new NumericValue4(width));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580722793), new NumericValue4(height));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
        ((INamedValueMap)mask).AddChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
    }

    /// <summary>
    /// For the three flip wrap modes, this draws the texture onto a canvas doubled along each
    /// flipped axis. The first half is painted with an identity brush transform, and the second
    /// half after multiplying in a 180 degree rotation. Example: a 10x6 TileFlipX texture gives
    /// 20x6, and TileFlipXY gives 20x12. Every other wrap mode returns the input image unchanged.
    /// </summary>
    private static ManagedImage ExpandFlippedImage(ManagedImage image, ImageFill2 texture)
    {
        bool flipX = false;
        bool flipY = false;
        var rotation = new Matrix();
        switch (texture.GetWrapMode())
        {
            case WrapMode.TileFlipX:
                rotation.Rotate(180f);
                flipX = true;
                break;
            case WrapMode.TileFlipXY:
                rotation.Rotate(180f);
                flipX = true;
                flipY = true;
                break;
            case WrapMode.TileFlipY:
                rotation.Rotate(180f);
                flipY = true;
                break;
        }
        // Non-short-circuit OR. Both flags are plain bools, so the result is the same as with ||.
        if (flipX | flipY)
        {
            var expanded = new ManagedImage(flipX ? image.GetWidth() * 2 : image.GetWidth(), flipY ? image.GetHeight() * 2 : image.GetHeight());
            using (var context = new GraphicsContext2(expanded))
            using (var textureBrush = (TextureBrush)BrushFactory.CreateGdiBrush(texture, true))
            {
                // Clears any transform the factory put on the brush, so placement depends only on
                // the rotations applied below.
                textureBrush.Transform = new Matrix();
                if (flipX)
                {
                    context.GetGraphics().FillRectangle(textureBrush, 0, 0, expanded.GetWidth() / 2, expanded.GetHeight());
                    textureBrush.MultiplyTransform(rotation);
                    context.GetGraphics().FillRectangle(textureBrush, expanded.GetWidth() / 2, 0, expanded.GetWidth(), expanded.GetHeight());
                }
                // With TileFlipXY both blocks run, so this block starts from the rotation already
                // applied in the flipX block and multiplies a second one onto it.
                if (flipY)
                {
                    context.GetGraphics().FillRectangle(textureBrush, 0, 0, expanded.GetWidth(), expanded.GetHeight() / 2);
                    textureBrush.MultiplyTransform(rotation);
                    context.GetGraphics().FillRectangle(textureBrush, 0, expanded.GetHeight() / 2, expanded.GetWidth(), expanded.GetHeight());
                }
                // The using blocks dispose only the graphics context and the brush; the returned
                // image stays alive for the caller.
                return expanded;
            }
        }
        return image;
    }

    /// <summary>
    /// Rasterizes a linear gradient into a bitmap whose size is the gradient rectangle snapped to
    /// whole pixels. The gradient brush's own transform is moved from the GDI brush onto the
    /// resulting image fill, so CreateImagePattern applies it as the fill transform. The fill is
    /// tagged PNG and given the gradient's wrap mode.
    /// </summary>
    internal static ImageFill2 RasterizeLinearGradient(ScaledSource brush)
    {
        var gradient = (LinearGradientSource)brush;
        RectangleF area = gradient.GetRectangle();
        double left = Math.Floor(area.X);
        double bottom = Math.Floor(area.Y);
        // A zero-width rectangle borrows its height, and a zero-height one borrows its width.
        // Example: rectangle 0.5,0.2,0,10.3 gives left 0, bottom 0, and width and height both
        // ceil(10.3) = 11.
        double width = Math.Ceiling(CommonHelpers.IsWithinEpsilon(area.Width, 0d) ? area.Height : area.Width);
        double height = Math.Ceiling(!CommonHelpers.IsWithinEpsilon(area.Height, 0d) ? area.Height : area.Width);
        var bounds = new DraneZo.Rectangle(left, bottom, left + width, bottom + height, true);
        var image = new ManagedImage((int)bounds.Width, (int)bounds.Height);
        using (var context = new GraphicsContext2(image))
        using (var gradientBrush = (LinearGradientBrush)BrushFactory.CreateGdiBrush(gradient, true))
        {
            TransformMatrix4 transform = MatrixConverter.FromMatrix(gradientBrush.Transform);
            // The brush is drawn with an identity transform so the bitmap holds the untransformed
            // gradient; the saved transform is reapplied through SetTransform.
            gradientBrush.Transform = new Matrix();
            context.GetGraphics().FillRectangle(gradientBrush, 0, 0, image.GetWidth(), image.GetHeight());
            var result = new ImageFill2((Image)image.GetBitmap());
            // With PNG as the format, CreateImagePattern's JPEG test fails and the bitmap goes
            // through ExpandFlippedImage.
            result.SetImageFormat(ImageFormat.Png);
            result.SetWrapMode(gradient.GetWrapMode());
            result.SetTransform(transform);
            return result;
        }
    }

    /// <summary>
    /// Hatch and texture brushes go straight to CreateImagePattern. Linear gradients are rasterized
    /// into an image fill first. Every other kind throws NotSupportedException.
    /// </summary>
    internal static ValueMapBase CreatePattern(ScaledSource brush, GraphicsPath2 path, INode2 content, TransformMatrix4 matrix)
    {
        BrushKind kind = brush.GetSource();
        if (kind == BrushKind.Hatch || kind == BrushKind.Texture)
        {
            return CreateImagePattern(brush, path, content, matrix);
        }
        if (kind == BrushKind.LinearGradient)
        {
            return CreateImagePattern(RasterizeLinearGradient(brush), path, content, matrix);
        }
        throw new NotSupportedException(StringDecoder2.GetString(1580335273));
    }

    /// <summary>
    /// Null gives false. Solid, hatch, texture, radial gradient and tiling brushes are accepted as
    /// they are. A linear gradient is accepted only when its snapped bounds are non-empty, and any
    /// other kind is rejected.
    /// </summary>
    internal static bool IsSupported(ScaledSource brush)
    {
        if (brush == null)
        {
            return false;
        }
        switch (brush.GetSource())
        {
            case BrushKind.Solid:
            case BrushKind.Hatch:
            case BrushKind.Texture:
            case BrushKind.RadialGradient:
            case BrushKind.Tiling:
                return true;
            case BrushKind.LinearGradient:
                var gradient = (LinearGradientSource)brush;
                RectangleF area = gradient.GetRectangle();
                // Repeats RasterizeLinearGradient's sizing, so an accepted linear gradient yields
                // a bitmap of at least one pixel each way. When both width and height are zero,
                // both sizes stay 0 and the brush is rejected.
                var bounds = new DraneZo.Rectangle(
                    Math.Floor(area.X),
                    Math.Floor(area.Y),
                    Math.Floor(area.X) + Math.Ceiling(CommonHelpers.IsWithinEpsilon(area.Width, 0d) ? area.Height : area.Width),
                    Math.Floor(area.Y) + Math.Ceiling(CommonHelpers.IsWithinEpsilon(area.Height, 0d) ? area.Width : area.Height),
                    true);
                if (CommonHelpers.IsWithinEpsilon(bounds.Width, 0d) || CommonHelpers.IsWithinEpsilon(bounds.Height, 0d))
                {
                    return false;
                }
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Makes sure a state entry named stateName exists in a resources sub-dictionary of the
    /// content's style, then makes it the builder's current named resource. An entry that already
    /// exists is reused, not replaced. The sub-dictionary itself is created even when stateName is
    /// null or empty, but nothing else happens in that case.
    /// </summary>
    internal static void ApplyGraphicsState(string stateName, INode2 content)
    {
        INamedValueMap states = GetOrCreateDictionary(content.GetStyle(), StringDecoder2.GetString(1580250524));
        if (!string.IsNullOrEmpty(stateName))
        {
            if (!states.ContainsKey(stateName))
            {
                var state = new DictionaryNode((DocumentContext)content.GetStyle());
                // A new entry holds one name value equal to stateName.
                state.SetChild(StringDecoder2.GetString(1580205985), new PathReference(stateName));
                states.SetChild(stateName, state);
            }
            content.GetBuilder().SetNamedResource(stateName);
        }
    }

    /// <summary>
    /// Finishes group as a group stream with resources, group attributes and a bounding box. It
    /// registers the stream as an indirect object, adds it under a new unique name to a
    /// sub-dictionary of target's style, and paints it by name. The painting sits between SaveState
    /// and RestoreState, with the named graphics state applied, so the state does not leak into
    /// later target output.
    /// </summary>
    internal static void PaintTransparencyGroup(INode2 group, INode2 target, RectangleF bounds, string stateName, bool isolated, INamedValueMap resources)
    {
        IDocumentNodeMap targetStyle = target.GetStyle();
        target.GetBuilder().SaveState();
        ApplyGraphicsState(stateName, target);
        // The group's content must be closed before its stream dictionary is read and filled in
        // below.
        group.CreateWithFlag(true);
        INamedValueMap groupDictionary = group.GetStream().GetDictionary();
        groupDictionary.SetChild(StringDecoder2.GetString(1580206073), (IStreamObject)group.GetStyle());
        SetGroupAttributes(groupDictionary, StringDecoder2.GetString(1580633129), isolated);
        SetBoundingBox(groupDictionary, bounds);
        IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)targetStyle, targetStyle.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)groupDictionary);
        INamedValueMap objects = GetOrCreateDictionary(targetStyle, StringDecoder2.GetString(1580250535));
        // CreateUniqueName derives a name from the given prefix that is not yet a key in objects,
        // so repeated groups get separate entries.
        INamedValue name = PdfObjectFactory.CreateUniqueName(objects, StringDecoder2.GetString(1581165187));
        objects.SetChild(name, (IStreamObject)reference);
        target.CreateF().WithName(name.GetKey());
        target.GetBuilder().RestoreState();
        // These resources are copied into the group's style after it has been registered and
        // painted; each entry is set under its own key.
        if (resources != null)
        {
            INamedValueMap groupResources = GetOrCreateDictionary(group.GetStyle(), StringDecoder2.GetString(1580727635));
            foreach (KeyValuePair<string, IStreamObject> entry in resources)
            {
                groupResources.SetChild(entry.Key, entry.Value);
            }
        }
    }

    /// <summary>
    /// Builds and registers the group the same way as PaintTransparencyGroup but does not paint it.
    /// Instead it wraps the group reference in a soft-mask dictionary inside a new named graphics
    /// state and returns that name. The caller activates it, for example through
    /// ApplyGraphicsState.
    /// </summary>
    internal static string CreateSoftMaskState(INode2 group, INode2 target, RectangleF bounds, bool isolated, INamedValueMap resources)
    {
        IDocumentNodeMap targetStyle = target.GetStyle();
        group.CreateWithFlag(true);
        INamedValueMap groupDictionary = group.GetStream().GetDictionary();
        groupDictionary.SetChild(StringDecoder2.GetString(1580206073), (IStreamObject)group.GetStyle());
        SetGroupAttributes(groupDictionary, StringDecoder2.GetString(1580633129), isolated);
        SetBoundingBox(groupDictionary, bounds);
        IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)targetStyle, targetStyle.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)groupDictionary);
        INamedValueMap states = GetOrCreateDictionary(targetStyle, StringDecoder2.GetString(1580250524));
        // CreateNextName picks a key not yet in states, so each call adds a fresh state and never
        // reuses an older mask.
        INamedValue stateName = PdfObjectFactory.CreateNextName(states);
        INamedValueMap mask = CreateSoftMaskDictionary(targetStyle, StringDecoder2.GetString(1581165207), reference);
        var state = new DictionaryNode((DocumentContext)targetStyle);
        state.SetChild(StringDecoder2.GetString(1580228758), (IStreamObject)mask);
        states.SetChild(stateName, state);
        if (resources != null)
        {
            INamedValueMap groupResources = GetOrCreateDictionary(group.GetStyle(), StringDecoder2.GetString(1580727635));
            foreach (KeyValuePair<string, IStreamObject> entry in resources)
            {
                groupResources.SetChild(entry.Key, entry.Value);
            }
        }
        return stateName.GetKey();
    }

    /// <summary>
    /// The mask dictionary holds exactly two entries: subtype as a name value and the reference to
    /// the group.
    /// </summary>
    private static INamedValueMap CreateSoftMaskDictionary(DocumentContext context, string subtype, IChannelState group)
    {
        var mask = new DictionaryNode(context);
        mask.SetChild(StringDecoder2.GetString(1580566002), new PathReference(subtype));
        mask.SetChild(StringDecoder2.GetString(1580565818), (IStreamObject)group);
        return mask;
    }

    /// <summary>
    /// Returns the dictionary stored under key, or attaches and returns a new empty one. A value
    /// under key that is not an INamedValueMap is replaced, because the as cast yields null.
    /// Repeated calls return the same object, so names added by one caller are seen by the next.
    /// </summary>
    private static INamedValueMap GetOrCreateDictionary(INamedValueMap parent, string key)
    {
        INamedValueMap dictionary = parent[key] as INamedValueMap;
        if (dictionary == null)
        {
            dictionary = new DictionaryNode((DocumentContext)parent);
            parent.SetChild(key, (IStreamObject)dictionary);
        }
        return dictionary;
    }

    /// <summary>
    /// Solid brushes write RGB fill or stroke colors and add an opacity state only when alpha is
    /// below 255. Gradients, tiling brushes and every other kind take their opacity from GetScale
    /// and then select the pattern color space with a shading, tiling or image pattern. The stroke
    /// flag picks the stroke or fill form of each operator.
    /// </summary>
    internal static void ApplyBrush(ScaledSource brush, bool stroke, INode2 content, TransformMatrix4 matrix, GraphicsPath2 path)
    {
        switch (brush.GetSource())
        {
            case BrushKind.Solid:
                ColorValue9 color = ((SolidFillBrush)brush).GetSource3();
                if (stroke)
                {
                    // Channels are scaled from 0..255 to 0..1. Example: color 255,128,0 is written
                    // as 1, 0.502, 0.
                    content.CreateD().Scale2(color.GetRed() / 255f, color.GetGreen() / 255f, color.GetBlue() / 255f);
                }
                else
                {
                    content.CreateD().Scale(color.GetRed() / 255f, color.GetGreen() / 255f, color.GetBlue() / 255f);
                }
                if (color.GetAlpha() < 255)
                {
                    // Example: alpha 128 becomes an opacity of about 0.502.
                    ApplyOpacity(color.GetAlpha() / 255f, stroke, content);
                }
                break;
            case BrushKind.LinearGradient:
            case BrushKind.RadialGradient:
                ApplyOpacity(brush.GetScale(), stroke, content);
                ApplyGradientBrush(path, brush as LayoutBase2, stroke, content, matrix);
                break;
            case BrushKind.Tiling:
                ApplyOpacity(brush.GetScale(), stroke, content);
                ApplyTilingBrush(brush as TilingBrush, stroke, matrix, content);
                break;
            default:
                ApplyOpacity(brush.GetScale(), stroke, content);
                IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern);
                // Only kinds not caught by the cases above reach this call, so CreatePattern may
                // throw for kinds it does not handle.
                ValueMapBase pattern = CreatePattern(brush, path, content, matrix);
                if (stroke)
                {
                    content.CreateD().Transform(colorSpace).Apply(pattern);
                }
                else
                {
                    content.CreateD().Concat(colorSpace).ApplyInverse(pattern);
                }
                break;
        }
    }

    /// <summary>
    /// An opacity of exactly 1 writes nothing, and values above 1 also fall through with no output.
    /// Below 1, each call adds a new uniquely named state holding either the stroke or the fill
    /// alpha, so equal opacities in separate calls still produce separate states.
    /// </summary>
    private static void ApplyOpacity(float opacity, bool stroke, INode2 content)
    {
        if (opacity == 1f)
        {
            return;
        }
        if (opacity < 1f)
        {
            INamedValueMap states = GetOrCreateDictionary(content.GetStyle(), StringDecoder2.GetString(1580250524));
            INamedValue stateName = PdfObjectFactory.CreateNextName(states);
            // The name is fresh, so this always creates a new empty dictionary under it.
            INamedValueMap state = GetOrCreateDictionary(states, stateName.GetKey());
            if (stroke)
            {
                state.AddChild(StringDecoder2.GetString(1580205998), new NumericValue4(opacity));
            }
            else
            {
                state.AddChild(StringDecoder2.GetString(1580644808), new NumericValue4(opacity));
            }
            content.GetBuilder().SetNamedResource(stateName.GetKey());
        }
    }

    /// <summary>
    /// The tile step equals the rectangle's width and height. For example, bounds at (10,10) sized
    /// 20 x 20 step by 20.
    /// </summary>
    private static void ApplyTilingBrush(TilingBrush brush, bool stroke, TransformMatrix4 matrix, INode2 content)
    {
        RectangleF bounds = brush.GetBounds();
        float right = bounds.X + bounds.Width;
        float top = bounds.Y + bounds.Height;
        // The pattern's bounding box runs from the rectangle's corner to its far corner. Example:
        // bounds at 10,10 sized 20 by 20 give 10,10,30,30.
        var pattern = new ShadingPattern(content.GetStyle(), PatternType.Tiling, new double[] { bounds.X, bounds.Y, right, top }, bounds.Width, bounds.Height);
        // The brush's GetPalette value is passed as the extra transform, so it is multiplied onto
        // a clone of matrix. Nothing is written when matrix is null.
        SetPatternMatrix(matrix, brush.GetPalette(), content.GetStyle(), pattern.GetEvaluator().GetDictionary());
        var renderer = new PdfHtmlRenderer(pattern.GetEvaluator().GetContentStream());
        // Draws the brush's image into the pattern's own content stream through a new renderer;
        // CreateWithFlag then closes that stream.
        renderer.AcceptRenderable((Node5)brush.GetImage());
        renderer.Builder.CreateWithFlag(true);
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern);
        if (stroke)
        {
            content.CreateD().Transform(colorSpace).Apply(pattern);
            return;
        }
        content.CreateD().Concat(colorSpace).ApplyInverse(pattern);
    }

    /// <summary>
    /// Builds the shading, plus a soft mask when any stop is translucent. It wraps the shading name
    /// in ArrayProcessor for a linear gradient or PatternFunction for any other gradient, then
    /// selects the pattern color space and applies the wrapper as the stroke or fill color.
    /// </summary>
    private static void ApplyGradientBrush(GraphicsPath2 path, LayoutBase2 gradient, bool stroke, INode2 content, TransformMatrix4 matrix)
    {
        IDocumentNodeMap style = content.GetStyle();
        INamedValue shadingName = CreateGradientShading(path, gradient, content, matrix);
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern);
        IDataSource2 pattern;
        if (gradient is LinearGradientSource)
        {
            pattern = new ArrayProcessor(style, shadingName);
        }
        else
        {
            pattern = new PatternFunction(style, shadingName);
        }
        if (stroke)
        {
            content.CreateD().Transform(colorSpace).Apply(pattern);
            return;
        }
        content.CreateD().Concat(colorSpace).ApplyInverse(pattern);
    }

    /// <summary>
    /// Pads the gradient stops, builds the color function, and sets a soft-mask state on the
    /// builder first if any stop has alpha below 255. It then creates the shading and writes its
    /// matrix from matrix times the gradient's transform.
    /// </summary>
    private static INamedValue CreateGradientShading(GraphicsPath2 path, LayoutBase2 gradient, INode2 content, TransformMatrix4 matrix)
    {
        IDocumentNodeMap style = content.GetStyle();
        // Filled by CreateGradientFunction with the padded stops, then reused unchanged to build
        // the alpha-only mask function.
        var stops = new List<LineStyle3>(gradient.GetRuns().Length);
        DictionaryNode function = CreateGradientFunction(gradient.GetRuns(), style, stops, out bool hasAlpha, out FunctionSplitKind functionKind);
        if (hasAlpha)
        {
            // The mask's bounding box is the path's bounds, so the mask covers everything the path
            // can paint.
            string maskState = CreateGradientSoftMask(GetPathBounds(path), stops, gradient, style);
            content.GetBuilder().SetNamedResource(maskState);
        }
        INamedValueMap shading = CreateShadingDictionary(style, function, functionKind, gradient, out INamedValue shadingName, false);
        SetPatternMatrix(matrix, gradient.GetTransform(), style, shading);
        return shadingName;
    }

    /// <summary>
    /// Builds a grayscale shading from each stop's alpha into its own resource cache and draws it
    /// in a small content stream: the gradient transform is concatenated, then the shading is
    /// filled. That stream becomes a group with the path bounds as its box, referenced from a new
    /// mask state. The state is registered in the style's state dictionary, created if absent,
    /// under a fresh name, which is returned.
    /// </summary>
    private static string CreateGradientSoftMask(RectangleF bounds, List<LineStyle3> stops, LayoutBase2 gradient, IDocumentNodeMap style)
    {
        var maskState = new RecordCache((DocumentContext)style);
        var maskResources = new ResourceCache3((DocumentContext)style);
        // alphaOnly is true, so each stop contributes alpha/255 as a single gray value; for
        // example, alpha 64 gives about 0.251. The hasAlpha result is not needed here.
        DictionaryNode alphaFunction = CreateStopFunction(style, stops, out _, true, out FunctionSplitKind functionKind);
        CreateShadingDictionary(maskResources, alphaFunction, functionKind, gradient, out INamedValue shadingName, true);
        var builder = new ContentStreamBuilder(PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext)style, ObjectKind3.None, new byte[0], false), maskResources);
        TransformMatrix4 transform = gradient.GetTransform();
        var commands = new List<IContentWriter2>();
        commands.Add(new ConcatMatrixCommand(transform.GetA(), transform.GetB(), transform.GetC(), transform.GetD(), transform.GetE(), transform.GetF()));
        commands.Add(new ShadingFillOperation(shadingName.GetKey()));
        builder.CreateFromList(commands);
        INamedValueMap form = builder.GetStream().GetDictionary();
        form.SetChild(StringDecoder2.GetString(1580206073), (IStreamObject)builder.GetStyle());
        // Passes a different color-space name from the one used by PaintTransparencyGroup and
        // CreateSoftMaskState, and the isolated flag is false.
        SetGroupAttributes(form, StringDecoder2.GetString(1580633118), false);
        SetBoundingBox(form, bounds);
        IChannelState formReference = PdfObjectFactory.CreateAnnotationReference(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)style, style.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)form));
        maskState.SetChild(StringDecoder2.GetString(1580228758), (IStreamObject)formReference);
        // The state dictionary is found through GetLinkTarget here rather than
        // GetOrCreateDictionary, but when missing it is created under the same key the other state
        // helpers use.
        INamedValueMap states = style.GetLinkTarget();
        if (states == null)
        {
            states = new DictionaryNode((DocumentContext)style);
            style.GetDictionary().SetChild(StringDecoder2.GetString(1580250524), (IStreamObject)states);
        }
        INamedValue stateName = PdfObjectFactory.CreateNextName(states);
        IChannelState stateReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)style, style.GetObjectTable().GetNextObjectNumber(), 0, maskState);
        states.SetChild(stateName, (IStreamObject)stateReference);
        return stateName.GetKey();
    }

    /// <summary>
    /// Registers function as an indirect object and builds either an axial shading (a linear
    /// gradient's start and end points, four numbers) or a radial one (center, focal point, radius
    /// and spread, six numbers in that order). Mask shadings use DeviceGray and pass false as the
    /// last flag; color shadings use DeviceRGB and pass true.
    /// </summary>
    private static INamedValueMap CreateShadingDictionary(IDocumentNodeMap style, INamedValueMap function, FunctionSplitKind functionKind, LayoutBase2 gradient, out INamedValue shadingName, bool grayscale)
    {
        IChannelState functionReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)style, style.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)function);
        IImageProcessor colorSpace;
        if (grayscale)
        {
            colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceGray);
        }
        else
        {
            colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
        }
        IDoubleSeries functionObject = PdfObjectFactory.CreateFunctionFromType(functionKind, functionReference);
        ShadingType2 shadingType;
        double[] coordinates;
        var linear = gradient as LinearGradientSource;
        if (linear != null)
        {
            shadingType = ShadingType2.Axial;
            coordinates = new double[]
            {
                linear.GetStartPoint().X,
                linear.GetStartPoint().Y,
                linear.GetEndPoint().X,
                linear.GetEndPoint().Y
            };
        }
        else
        {
            shadingType = ShadingType2.Radial;
            // Any gradient that is not a LinearGradientSource is treated as a RadialGradientPaint.
            var radial = gradient as RadialGradientPaint;
            coordinates = new double[]
            {
                radial.GetCenterX(),
                radial.GetCenterY(),
                radial.GetFocalX(),
                radial.GetFocalY(),
                radial.GetRadius(),
                radial.GetSpread()
            };
        }
        return PdfObjectFactory.CreateShading(shadingType, style, colorSpace, (IDataSource2)null, functionObject, coordinates, out shadingName, true, true, !grayscale);
    }

    /// <summary>
    /// A null matrix writes nothing. A non-null extra is multiplied onto a clone, so the caller's
    /// matrix is left as it was. The six values A to F of the result are stored as one array under
    /// a fixed key.
    /// </summary>
    private static void SetPatternMatrix(TransformMatrix4 matrix, TransformMatrix4 extra, DocumentContext context, INamedValueMap dictionary)
    {
        if (matrix == null)
        {
            return;
        }
        TransformMatrix4 combined = matrix;
        if (extra != null)
        {
            combined = matrix.Clone();
            combined.Multiply(extra);
        }
        var values = new JsonArrayNode(context);
        values.Add(new NumericValue4(combined.GetA()));
        values.Add(new NumericValue4(combined.GetB()));
        values.Add(new NumericValue4(combined.GetC()));
        values.Add(new NumericValue4(combined.GetD()));
        values.Add(new NumericValue4(combined.GetE()));
        values.Add(new NumericValue4(combined.GetF()));
        dictionary.SetChild(StringDecoder2.GetString(1580336656), values);
    }

    /// <summary>
    /// Copies runs into stops and adds a copy of the first color at position 0, and of the last
    /// color at position 1, when the run's GetLineWidth value is not already 0 or 1. Example: runs
    /// at 0.2 and 0.7 give stops at 0, 0.2, 0.7 and 1. An empty runs array throws
    /// IndexOutOfRangeException at runs[0].
    /// </summary>
    private static DictionaryNode CreateGradientFunction(LineStyle3[] runs, DocumentContext context, List<LineStyle3> stops, out bool hasAlpha, out FunctionSplitKind functionKind)
    {
        if (runs[0].GetLineWidth() != 0f)
        {
            ColorValue9 first = runs[0].GetLineCap();
            // The new color copies the source color with the same alpha, so padding does not
            // change whether hasAlpha is set.
            stops.Add(new LineStyle3(new ColorValue9(first.GetAlpha(), first), 0f));
        }
        stops.AddRange(runs);
        if (runs[runs.Length - 1].GetLineWidth() != 1f)
        {
            ColorValue9 last = runs[runs.Length - 1].GetLineCap();
            stops.Add(new LineStyle3(new ColorValue9(last.GetAlpha(), last), 1f));
        }
        return CreateStopFunction(context, stops, out hasAlpha, false, out functionKind);
    }

    /// <summary>
    /// Builds one two-color segment per pair of adjacent stops. Exactly two stops give that single
    /// segment, reported as Exponential. More stops give a stitching dictionary with a 0,1 encode
    /// pair per segment, interior stop positions as bounds, and indirect references to the
    /// segments, reported as Stitching. Example: four stops at 0, 0.2, 0.7 and 1 give three
    /// segments, encode 0 1 0 1 0 1 and bounds 0.2 0.7.
    /// </summary>
    private static DictionaryNode CreateStopFunction(DocumentContext context, List<LineStyle3> stops, out bool hasAlpha, bool alphaOnly, out FunctionSplitKind functionKind)
    {
        var stitching = new DictionaryNode(context);
        SetUnitDomain(stitching);
        // CreateGradientFunction's padding leaves at least two stops for any non-empty run array:
        // a single run cannot sit at both 0 and 1, so at least one end is added.
        int segmentCount = stops.Count - 1;
        JsonArrayNode bounds = null;
        var functions = new JsonArrayNode(context, segmentCount);
        if (segmentCount > 1)
        {
            stitching.SetChild(StringDecoder2.GetString(1580231865), new NumericValue4(3d));
            var encode = new JsonArrayNode(context, segmentCount * 2);
            stitching.SetChild(StringDecoder2.GetString(1580234146), encode);
            for (int i = 0; i < segmentCount; i++)
            {
                encode.Add(new NumericValue4(0d));
                encode.Add(new NumericValue4(1d));
            }
            bounds = new JsonArrayNode(context, segmentCount - 2);
            stitching.SetChild(StringDecoder2.GetString(1580233793), bounds);
            stitching.SetChild(StringDecoder2.GetString(1580234161), functions);
        }
        // These two value objects are shared by every segment dictionary.
        var exponent = new NumericValue4(1d);
        var functionType = new NumericValue4(2d);
        LineStyle3 first = stops[0];
        var previousColor = new JsonArrayNode(context);
        if (alphaOnly)
        {
            previousColor.Add(new NumericValue4(first.GetLineCap().GetAlpha() / 255f));
        }
        else
        {
            previousColor.Add(new NumericValue4(first.GetLineCap().GetRed() / 255f));
            previousColor.Add(new NumericValue4(first.GetLineCap().GetGreen() / 255f));
            previousColor.Add(new NumericValue4(first.GetLineCap().GetBlue() / 255f));
        }
        // Every stop up to the return is checked. With two stops the check on stop 1 runs before
        // the early return, so both are covered.
        hasAlpha = false;
        if (first.GetLineCap().GetAlpha() != 255)
        {
            hasAlpha = true;
        }
        for (int index = 1; index < stops.Count; index++)
        {
            LineStyle3 current = stops[index];
            if (current.GetLineCap().GetAlpha() != 255)
            {
                hasAlpha = true;
            }
            // Only interior stops become bounds; the first and last positions are the ends of the
            // domain.
            if (bounds != null && index != stops.Count - 1)
            {
                bounds.Add(new NumericValue4(current.GetLineWidth()));
            }
            var segment = new DictionaryNode(context);
            segment.SetChild(StringDecoder2.GetString(1580565994), exponent);
            segment.SetChild(StringDecoder2.GetString(1580231865), functionType);
            SetUnitDomain(segment);
            segment.SetChild(StringDecoder2.GetString(1580232542), previousColor);
            var currentColor = new JsonArrayNode(context);
            if (alphaOnly)
            {
                currentColor.Add(new NumericValue4(current.GetLineCap().GetAlpha() / 255f));
            }
            else
            {
                currentColor.Add(new NumericValue4(current.GetLineCap().GetRed() / 255f));
                currentColor.Add(new NumericValue4(current.GetLineCap().GetGreen() / 255f));
                currentColor.Add(new NumericValue4(current.GetLineCap().GetBlue() / 255f));
            }
            segment.SetChild(StringDecoder2.GetString(1580474102), currentColor);
            // With a single segment the stitching dictionary is dropped and the segment itself is
            // returned without being registered as an indirect object.
            if (segmentCount == 1)
            {
                functionKind = FunctionSplitKind.Exponential;
                return segment;
            }
            IChannelState segmentReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().GetNextObjectNumber(), 0, segment);
            functions.Add((IStreamObject)segmentReference);
            // The next segment's start color is this same array object, so adjacent segments share
            // one color node.
            previousColor = currentColor;
        }
        functionKind = FunctionSplitKind.Stitching;
        return stitching;
    }

    /// <summary>
    /// Writes the domain 0,1 under a fixed key; dictionary must also be usable as a DocumentContext
    /// for the cast.
    /// </summary>
    private static void SetUnitDomain(INamedValueMap dictionary)
    {
        var domain = new JsonArrayNode((DocumentContext)dictionary, 2);
        domain.Add(new NumericValue4(0d));
        domain.Add(new NumericValue4(1d));
        dictionary.SetChild(StringDecoder2.GetString(1580231831), domain);
    }

    /// <summary>
    /// Writes a numeric 1 and two name entries onto dictionary, plus a nested group dictionary
    /// holding colorSpace, the isolated flag and two fixed names. Only colorSpace and isolated
    /// change between callers.
    /// </summary>
    private static void SetGroupAttributes(INamedValueMap dictionary, string colorSpace, bool isolated)
    {
        dictionary.SetChild(StringDecoder2.GetString(1580220600), new NumericValue4(1d));
        dictionary.SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1581228805)));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
        var group = new DictionaryNode((DocumentContext)dictionary);
        group.SetChild(StringDecoder2.GetString(1580271814), new PathReference(colorSpace));
        group.SetChild(StringDecoder2.GetString(1580727643), new PdfBoolean(isolated));
        group.SetChild(StringDecoder2.GetString(1580566002), new PathReference(StringDecoder2.GetString(1581237539)));
        group.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1581210437)));
        dictionary.SetChild(StringDecoder2.GetString(1581210437), group);
    }

    /// <summary>
    /// Replays the path into a recorder and returns the bounds of the recorded path;
    /// CreateImagePattern does the same steps inline for clamped textures.
    /// </summary>
    public static RectangleF GetPathBounds(GraphicsPath2 path)
    {
        var recorder = new PathRecorder3();
        path.Accept(recorder);
        return recorder.GetPath().GetBounds();
    }

    /// <summary>
    /// Turns x, y, width and height into corner form. Example: 10,20,30,40 becomes 10,20,40,60.
    /// </summary>
    private static void SetBoundingBox(INamedValueMap dictionary, RectangleF bounds)
    {
        var box = new JsonArrayNode((DocumentContext)dictionary, 4);
        box.Add(new NumericValue4(bounds.X));
        box.Add(new NumericValue4(bounds.Y));
        box.Add(new NumericValue4(bounds.X + bounds.Width));
        box.Add(new NumericValue4(bounds.Y + bounds.Height));
        dictionary.SetChild(StringDecoder2.GetString(1580232462), box);
    }

    /// <summary>
    /// The start cap takes priority; the end cap is looked at only when the start cap is neither
    /// Square nor Round. Example: Flat start and Round end give Round. Any other cap, such as
    /// Triangle or an anchor cap, gives Butt.
    /// </summary>
    private static LineCapKind2 GetLineCap(StrokeStyle5 pen)
    {
        LineCap cap = pen.StartCap();
        if (cap == LineCap.Square)
        {
            return LineCapKind2.ProjectingSquare;
        }
        if (cap == LineCap.Round)
        {
            return LineCapKind2.Round;
        }
        cap = pen.EndCap();
        if (cap == LineCap.Square)
        {
            return LineCapKind2.ProjectingSquare;
        }
        if (cap == LineCap.Round)
        {
            return LineCapKind2.Round;
        }
        return LineCapKind2.Butt;
    }

    /// <summary>
    /// Bevel and Round map directly; Miter, MiterClipped and any other join map to Miter.
    /// </summary>
    private static BrushInfo GetLineJoin(StrokeStyle5 pen)
    {
        LineJoin join = pen.LineJoin();
        if (join == LineJoin.Bevel)
        {
            return BrushInfo.Bevel;
        }
        if (join == LineJoin.Round)
        {
            return BrushInfo.Round;
        }
        return BrushInfo.Miter;
    }

    /// <summary>
    /// Only DashCap.Round maps to Round; Flat and Triangle both give Butt.
    /// </summary>
    private static LineCapKind2 GetDashCap(StrokeStyle5 pen)
    {
        if (pen.DashCap() == DashCap.Round)
        {
            return LineCapKind2.Round;
        }
        return LineCapKind2.Butt;
    }

    /// <summary>
    /// Converts a pattern given in pen widths into absolute lengths, scaling by the pen width with
    /// a floor of 1. With round caps, each dash (even index) is first shortened by one and each gap
    /// (odd index) lengthened by one, matching the half width a round cap adds at each end of a
    /// dash. Negative results are clamped to 0. Example: Dot 1,1 at width 4 with round caps gives
    /// 0,8.
    /// </summary>
    private static void ScaleDashPattern(StrokeStyle5 pen, double[] pattern, bool roundCaps)
    {
        double scale = Math.Max(pen.Width(), 1f);
        for (int i = 0; i < pattern.Length; i++)
        {
            double value = pattern[i];
            if (UtilityHelpers.IsOdd(i))
            {
                if (roundCaps)
                {
                    value++;
                }
            }
            else
            {
                if (roundCaps)
                {
                    value--;
                }
            }
            value *= scale;
            pattern[i] = value >= 0d ? value : 0d;
        }
    }

    /// <summary>
    /// Maps each GDI+ dash style to lengths in pen widths; Solid gives an empty array, and Custom
    /// copies the pen's own float values into doubles. Scaling by ScaleDashPattern happens only
    /// when pen.Enabled() is false; otherwise the values are returned unscaled. An unknown style
    /// throws.
    /// </summary>
    private static double[] GetDashPattern(StrokeStyle5 pen, bool roundCaps)
    {
        double[] pattern;
        switch (pen.DashStyle())
        {
            case DashStyle.Solid:
                pattern = Array.Empty<double>();
                break;
            case DashStyle.Dash:
                pattern = new double[] { 3d, 1d };
                break;
            case DashStyle.Dot:
                pattern = new double[] { 1d, 1d };
                break;
            case DashStyle.DashDot:
                pattern = new double[] { 3d, 1d, 1d, 1d };
                break;
            case DashStyle.DashDotDot:
                pattern = new double[] { 3d, 1d, 1d, 1d, 1d, 1d };
                break;
            case DashStyle.Custom:
                pattern = new double[pen.DashPattern().Length];
                for (int i = 0; i < pen.DashPattern().Length; i++)
                {
                    pattern[i] = pen.DashPattern()[i];
                }
                break;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580495264));
        }
        if (!pen.Enabled())
        {
            ScaleDashPattern(pen, pattern, roundCaps);
        }
        return pattern;
    }

    /// <summary>
    /// Sets the stroke color first through ApplyBrush with stroke true, then passes pen.Width() to
    /// SetMiterLimitOp, the mapped cap to SetGraphicsState and the mapped join to
    /// SetRenderingIntent. MiterClipped joins also pass pen.MiterLimit() to SetFlatness.
    /// </summary>
    internal static void ApplyPen(StrokeStyle5 pen, INode2 content, TransformMatrix4 matrix, GraphicsPath2 path)
    {
        ApplyBrush(pen.Brush(), true, content, matrix, path);
        LineCapKind2 lineCap = GetLineCap(pen);
        content.GetBuilder().SetMiterLimitOp(pen.Width()).SetGraphicsState(lineCap).SetRenderingIntent(GetLineJoin(pen));
        if (pen.LineJoin() == LineJoin.MiterClipped)
        {
            content.GetBuilder().SetFlatness(pen.MiterLimit());
        }
        // Solid pens write no dash pattern and keep the line cap.
        if (pen.DashStyle() != DashStyle.Solid)
        {
            LineCapKind2 dashCap = LineCapKind2.Butt;
            // The dash cap replaces the line cap only when the line cap is Butt. A Square or Round
            // line cap keeps dashCap at Butt.
            if (lineCap == LineCapKind2.Butt)
            {
                dashCap = GetDashCap(pen);
                content.GetBuilder().SetGraphicsState(dashCap);
            }
            // Square line caps also count here, because only both caps being Butt avoids the
            // adjustment. Example: Flat line caps with DashCap.Round give a Round dash cap and an
            // adjusted pattern.
            double[] dashes = GetDashPattern(pen, lineCap != LineCapKind2.Butt || dashCap != LineCapKind2.Butt);
            content.GetBuilder().SetDashPattern(dashes, pen.DashOffset());
        }
    }
}
