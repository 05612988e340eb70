/*
 * Converts brush and pen settings into paint resources in a PDF document. Solid colours become RGB
 * colour settings. Linear and radial gradients become shading patterns built from exponential or
 * stitching functions. Tiling brushes become pattern forms rendered from their own content. Hatch
 * and texture brushes become tiling forms that paint one image, and CreateBrushForm first
 * rasterizes a linear gradient into a texture. ApplyFillBrush is the central dispatcher, and
 * ApplyStrokeStyle calls it for a pen's source brush; both record opacity in a named graphics
 * state before selecting the Pattern colour space and the pattern. Helpers share
 * GetOrCreateDictionary to find or add dictionaries under looked-up keys, and every new indirect
 * object takes the next id from the document style.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Every member is static and works only on its arguments and the document objects reachable from
/// them, so the class keeps no state between calls.
/// </summary>
internal sealed class BrushConverter
{
    /// <summary>
    /// Runs only for strokes or when FontChecks.HasContent is true for the brush. It closes the
    /// path builder, then passes the brush options' six elements to CurveTo if FontChecks.IsPending
    /// holds. If FontChecks.HasGlyphs holds, it passes the settings' option elements, lets the
    /// settings visit the paint context, commits and resets the builder state, and then passes the
    /// inverse of those same elements.
    /// </summary>
    internal static void ApplyBrushTransform(IOptionsHolder brush, ContentStream2 content, PaintContext context, bool stroke)
    {
        IPathBuilder2 builder = content.GetPathBuilder();
        if (stroke || FontChecks.HasContent(brush))
        {
            // Close returns the builder that all later calls in this method use, replacing the one
            // fetched from the content.
            builder = builder.Close();
            if (FontChecks.IsPending(brush))
            {
                float[] elements = brush.GetOptions().GetElements();
                builder.CurveTo(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            }
            if (FontChecks.HasGlyphs(brush))
            {
                // Stays null when the settings have no options, and that also skips the inverse
                // step below.
                float[] elements = null;
                if (brush.GetSettings().GetOptions() != null)
                {
                    elements = brush.GetSettings().GetOptions().GetElements();
                    builder = builder.CurveTo(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
                }
                brush.GetSettings().Accept(context);
                builder.GetState().Commit();
                builder.GetState().Reset();
                // The inverse is built only from elements that were actually applied above, so the
                // two CurveTo calls come as a matched pair around the settings' Accept.
                if (brush.GetSettings().GetOptions() != null && elements != null)
                {
                    // Builds a GDI+ Matrix from the same six values so Invert can compute the
                    // inverse. For example, elements 2,0,0,2,10,0 become 0.5,0,0,0.5,-5,0.
                    Matrix wrapMatrix = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
                    wrapMatrix.Invert();
                    elements = wrapMatrix.Elements;
                    builder.CurveTo(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
                }
            }
        }
    }

    /// <summary>
    /// Locks the whole bitmap as 32-bit ARGB, copies every row into a managed array and scans every
    /// fourth byte from index 3, which is the alpha byte in that format's B,G,R,A memory order. It
    /// returns true at the first alpha below 255. The finally block unlocks the bitmap on both the
    /// early return and the fall-through.
    /// </summary>
    public static bool HasTransparentPixels(System.Drawing.Bitmap image)
    {
        Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
        System.Drawing.Imaging.BitmapData bitmapData = image.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        try
        {
            // Height times Stride covers every row. At 32 bits per pixel each row is a whole
            // number of 4-byte pixels, so the step of 4 stays on alpha bytes. A 3x2 image gives 24
            // bytes and checks indexes 3, 7, 11, 15, 19 and 23.
            byte[] rgbData = new byte[bitmapData.Height * bitmapData.Stride];
            System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, rgbData, 0, rgbData.Length);
            for (int i = 3; i < rgbData.Length; i += 4)
            {
                if (rgbData[i] != Byte.MaxValue)
                    return true;
            }
        }
        finally { image.UnlockBits(bitmapData); }

        // Reached only after every pixel's alpha has been read as 255.
        return false;
    }

    /// <summary>
    /// Builds a tiling form that paints one image. For hatch brushes this is an 8x8 pattern,
    /// encoded as RGB with an optional soft mask. For textures it is the bitmap itself or a copy
    /// expanded by doImageWrapModeAction. The form's box is the image size and its steps are mWidth
    /// and mHeight. Its matrix is the caller's matrix times any brush transform, and its content
    /// paints the image under a CurveTo built from the image size. Any other brush type throws
    /// InvalidOperationException.
    /// </summary>
    internal static FormXObject BuildBrushForm(BrushBase3 brush, PathElement path, ContentStream2 content, TransformMatrix2 matrix)
    {
        // These sizes apply to hatch brushes; texture brushes overwrite them with their bitmap's
        // size.
        int width = 8;
        int height = 8;
        EncodedResult encoded = null;
        byte[] data = null;
        // True only for textures with WrapMode.Clamp. It widens the tile step below so the image
        // is not repeated across the path.
        bool clamp = false;
        bool isTexture = false;
        bool flipped = false;
        // Textures go through the ImageSource3 and XImageCollection. Hatch data sets this to false
        // and is written through CreateImage instead.
        bool useImageSource = true;
        ImageSource3 source = new ImageSource3();

        BrushType type = brush.GetTarget();
        if (type == BrushType.Hatch)
        {
            data = PatternCache.GetPattern(brush as HatchBrush3);
            using (RasterCanvas canvas = new RasterCanvas(data))
            {
                // The encoded result is kept beyond this block because its alpha channel, if any,
                // becomes a soft mask later.
                encoded = canvas.Encode(false, false);
                data = encoded.GetData();
                useImageSource = false;
            }
        }
        else if (type == BrushType.Texture)
        {
            ImageAsset texture = brush as ImageAsset;
            clamp = texture.GetWrapMode() == WrapMode.Clamp;
            isTexture = true;
            RasterCanvas image = new RasterCanvas(texture.GetImageData());
            // Compares the decoded bitmap's RawFormat with ImageFormat.Jpeg to tell JPEG sources
            // apart.
            bool isJpeg = ImageFormat.Jpeg.Equals(image.GetBitmap().RawFormat);

            WrapMode wrap = texture.GetWrapMode();
            if (wrap == WrapMode.TileFlipX || wrap == WrapMode.TileFlipY || wrap == WrapMode.TileFlipXY)
                flipped = true;

            // An unflipped JPEG is used directly at its own size. Flipped wrap modes and non-JPEG
            // sources go through doImageWrapModeAction, which returns the same canvas when no flip
            // is needed.
            if (isJpeg && !flipped)
            {
                width = image.GetBitmap().Width;
                height = image.GetBitmap().Height;
                source.Image(image.GetBitmap());
            }
            else
            {
                RasterCanvas newImage = doImageWrapModeAction(image, texture);
                width = newImage.GetWidth();
                height = newImage.GetHeight();
                source.Image(newImage.GetBitmap());
            }
        }
        else
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844174059));
        }

        // This cast is null for hatch brushes, so the brush transform and its scale factors affect
        // only textures.
        ImageAsset asset = brush as ImageAsset;
        double mWidth = width, mHeight = height;
        double scaleX = 1d, scaleY = 1d;
        if (asset != null && asset.GetTransform() != null)
        {
            // Multiply is called on the caller's matrix object rather than on a clone, unlike
            // setPatternMatrix, which clones before multiplying.
            matrix.Multiply(asset.GetTransform());
            if (clamp)
            {
                // scaleX is the length of the transform's (A,B) pair and scaleY the length of
                // (C,D). A transform 2,0,0,3 gives 2 and 3, and a 90-degree rotation 0,1,-1,0
                // gives 1 and 1.
                scaleX = Math.Sqrt(Math.Pow(asset.GetTransform().GetA(), 2d) + Math.Pow(asset.GetTransform().GetB(), 2d));
                scaleY = Math.Sqrt(Math.Pow(asset.GetTransform().GetC(), 2d) + Math.Pow(asset.GetTransform().GetD(), 2d));
            }
        }

        // A clamped texture needs a tile step that covers the whole path. With a transform, a path
        // larger than the scaled image sets the step to the bounds divided by the scale. Example:
        // a 10x10 image, scale 2 and bounds 50x15 give mWidth 25, while mHeight stays 10 because
        // 15 is not above 20. After the margin below these become 30 and 15.
        if (clamp)
        {
            BoundsCalculator3 calculator = new BoundsCalculator3();
            path.Accept(calculator);
            RectangleF bounds = calculator.GetPath().GetBounds();
            if (asset != null && asset.GetTransform() != null)
            {
                if (bounds.Width > width * scaleX)
                    mWidth = bounds.Width / scaleX;
                if (bounds.Height > height * scaleY)
                    mHeight = bounds.Height / scaleY;
            }
            // The 5-unit margin is added even when there is no transform, so a clamped tile always
            // steps past the image edge.
            mWidth += 5d;
            mHeight += 5d;
        }

        // The form's box is 0,0,width,height and its steps are mWidth and mHeight. For non-clamped
        // brushes the step equals the image size, so tiles abut.
        FormXObject result = new FormXObject(content.GetDocument(), ModeKind.Tiling, new double[] { 0d, 0d, width, height }, mWidth, mHeight);
        Appearance image2;
        string alias;
        if (useImageSource)
        {
            // Texture path: the image object is built, added as an indirect object with the next
            // id, and registered through the document cast to ResourceChangeRecord, which yields
            // the resource name used for painting.
            image2 = DraneZo.XImageCollection.BuildImageObject(source, result.GetContent().GetDocument());
            PdfObjectFactory.AddObject(result.GetContent().GetDocument(), result.GetContent().GetDocument().GetStyle().GetNextId(), 0, image2);
            alias = ((ResourceChangeRecord)result.GetContent().GetDocument()).Register(image2).GetName();
        }
        else
        {
            // Hatch path: an RGB image with 8 bits per component is created from the encoded
            // bytes, and its name comes from the image object itself.
            image2 = (Appearance)PdfObjectFactory.CreateImage(result.GetContent().GetDocument(), width, height, PdfObjectFactory.GetColorSpace(ColorSpaceKind4.DeviceRGB), 8, data);
            // A soft mask is attached only when encoding reported an alpha channel.
            if (encoded != null && encoded.HasAlpha())
            {
                AttachSoftMask(encoded.GetAlpha(), width, height, result.GetContent().GetDocument(), image2);
            }
            alias = ((PdfImage)image2).GetName().GetName();
        }

        // The final matrix, the caller's matrix times the brush transform when there is one, is
        // stored as a six-number array under a looked-up key of the form's XObject dictionary.
        IItemList3 matrixArray = PdfObjectFactory.CreateArray(image2, new double[] { matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF() });
        result.GetXObject().GetDictionary().Add(StringTable5.Lookup(-844916127), matrixArray);

        // Textures pass -height as the fourth value and height as the last. Read in the matrix's A
        // to F order, that maps 0..1 onto height..0, a vertical mirror. Hatch images get
        // width,0,0,height,0,0 instead.
        if (isTexture)
        {
            result.GetContent().GetPathBuilder().CurveTo(width, 0d, 0d, -height, 0d, height);
        }
        else
        {
            result.GetContent().GetPathBuilder().CurveTo(width, 0d, 0d, height, 0d, 0d);
        }

        // The image is painted by the alias chosen above, and the content is marked dirty so it is
        // written out.
        result.GetContent().GetPathBuilder().GetXObjectOperator().Paint(alias);
        result.GetContent().SetDirty(true);
        return result;
    }

    /// <summary>
    /// Flate-encodes the raw alpha bytes into a new stream object, adds it as an indirect object
    /// and links it from the image's dictionary under a looked-up key. It then sets six entries on
    /// the mask under looked-up keys: 8 bits per component, width, height and three looked-up
    /// names.
    /// </summary>
    private static void AttachSoftMask(byte[] alpha, int width, int height, INodeContainer document, Appearance image)
    {
        ICodec2 codec = ArrayFactory.Create(FilterKind.FlateDecode);
        INamedNodeCollection parameters = new PdfDictionary(document);
        Appearance mask = new ItemWrapper(document);
        // The same parameters dictionary goes to the encoder and to SetContent, so the stream's
        // decode parameters match how it was encoded.
        byte[] encodedAlpha = CipherFactory.Create(FilterKind.FlateDecode).Encode(alpha, new object[] { parameters });
        mask.GetContentData().SetContent(codec, parameters, new MemoryStream(encodedAlpha));
        IFlowNode reference = PdfObjectFactory.AddObject(document, document.GetStyle().GetNextId(), 0, mask);
        image.GetDictionary().Set(StringTable5.Lookup(-845036517), reference);
        ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-845034253), new PdfNumber(8d));
        ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685079)));
        ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-844737428), new PdfNumber(width));
        ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-844739764), new PdfNumber(height));
        ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
        ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
    }

    /// <summary>
    /// For the three flip wrap modes, draws the texture into a canvas doubled along each flipped
    /// axis. The first half is filled with the untransformed brush and the second with the brush
    /// turned by 180 degrees. For example, a 16x10 image gives 32x10 with TileFlipX and 32x20 with
    /// TileFlipXY. Any other wrap mode returns the input canvas, so the caller can use the result
    /// the same way in both cases.
    /// </summary>
    private static RasterCanvas doImageWrapModeAction(RasterCanvas image, ImageAsset brush)
    {
        RasterCanvas result = null;

        // A 180-degree rotation negates both axes around the brush origin. It is multiplied into
        // the texture brush only before the second fill on each flipped axis.
        Matrix rotator = new Matrix();

        bool bFlipX = false;
        bool bFlipY = false;

        switch (brush.GetWrapMode())
        {
            case WrapMode.TileFlipX:
                rotator.Rotate(180);
                bFlipX = true;
                break;

            case WrapMode.TileFlipXY:
                rotator.Rotate(180);
                bFlipY = true;
                bFlipX = true;
                break;

            case WrapMode.TileFlipY:
                rotator.Rotate(180);
                bFlipY = true;
                break;
        }

        if (bFlipX || bFlipY)
        {
            // Only the flipped axes double; an unflipped axis keeps the image's own size.
            result = new RasterCanvas(bFlipX ? image.GetWidth() * 2 : image.GetWidth(),
                bFlipY ? image.GetHeight() * 2 : image.GetHeight());

            using (GraphicsScope graphics = new GraphicsScope(result))
            {
                using (TextureBrush tBrush = (TextureBrush)BrushFactory.CreateBrush(brush, true))
                {
                    // Resets the brush to the identity transform, so the first fill starts with
                    // the image at the canvas origin.
                    tBrush.Transform = new Matrix();
                    // place another at the mirrow side
                    if (bFlipX)
                    {
                        graphics.GetGraphics().FillRectangle(tBrush, 0, 0, result.GetWidth() / 2, result.GetHeight());

                        tBrush.MultiplyTransform(rotator);
                        graphics.GetGraphics().FillRectangle(tBrush, result.GetWidth() / 2, 0, result.GetWidth(), result.GetHeight());
                    }

                    if (bFlipY)
                    {
                        graphics.GetGraphics().FillRectangle(tBrush, 0, 0, result.GetWidth(), result.GetHeight() / 2);

                        tBrush.MultiplyTransform(rotator);
                        graphics.GetGraphics().FillRectangle(tBrush, 0, result.GetHeight() / 2, result.GetWidth(), result.GetHeight());
                    }

                    // Returning inside the using blocks disposes the graphics scope and the brush
                    // but not the result canvas, which the caller keeps.
                    return result;
                }
            }
        }
        return image;
    }

    /// <summary>
    /// Renders a linear-gradient brush into a bitmap the size of its rectangle, rounded to whole
    /// units, and wraps it as a PNG ImageAsset. The asset carries the gradient's wrap mode and its
    /// original transform. The GDI+ brush's transform is cleared before filling, so the gradient is
    /// drawn untransformed, and BuildBrushForm later multiplies the saved transform into the
    /// pattern matrix.
    /// </summary>
    internal static ImageAsset RasterizeLinearGradient(BrushBase3 brush)
    {
        BoundsProvider gradient = (BoundsProvider)brush;
        RectangleF rect = gradient.GetRectangle();
        double left = Math.Floor(rect.X);
        double top = Math.Floor(rect.Y);
        // A zero width or height takes the other side's length. A rectangle of 0 by 12.3 becomes a
        // 13x13 bitmap, and one at X 0.5 with width 10.2 gives left 0 and width 11.
        double width = Math.Ceiling(PdfUtilities.AreDoublesEqual(rect.Width, 0d) ? rect.Height : rect.Width);
        double height = Math.Ceiling(PdfUtilities.AreDoublesEqual(rect.Height, 0d) ? rect.Width : rect.Height);

        // The bitmap size comes from this rectangle's Width and Height, truncated to int.
        DraneZo.Rectangle bounds = new DraneZo.Rectangle(left, top, left + width, top + height, true);
        RasterCanvas bitmap = new RasterCanvas((int)bounds.Width, (int)bounds.Height);
        using (GraphicsScope g = new GraphicsScope(bitmap))
        {
            using (LinearGradientBrush lgb = (LinearGradientBrush)BrushFactory.CreateBrush(brush, true))
            {
                // The brush transform is captured before it is cleared, so the asset can carry it.
                TransformMatrix2 brushTransform = MatrixConverter.FromMatrix(lgb.Transform);
                lgb.Transform = new Matrix();

                g.GetGraphics().FillRectangle(lgb, 0, 0, bitmap.GetWidth(), bitmap.GetHeight());
                ImageAsset tb = new ImageAsset(bitmap.GetBitmap());
                tb.SetFormat(ImageFormat.Png);
                tb.SetWrapMode(gradient.GetWrapMode());
                tb.SetTransform(brushTransform);
                return tb;
            }
        }
    }

    /// <summary>
    /// Hatch and texture brushes go straight to BuildBrushForm. A linear gradient is rasterized
    /// into a texture asset first. Every other type, path gradients included, throws
    /// NotSupportedException.
    /// </summary>
    internal static RangedValueSeries CreateBrushForm(BrushBase3 brush, PathElement path, ContentStream2 content, TransformMatrix2 matrix)
    {
        BrushType type = brush.GetTarget();
        if (type == BrushType.Hatch || type == BrushType.Texture)
        {
            return BuildBrushForm(brush, path, content, matrix);
        }
        if (type == BrushType.LinearGradient)
        {
            return BuildBrushForm(RasterizeLinearGradient(brush), path, content, matrix);
        }
        throw new NotSupportedException(StringTable5.Lookup(-844913430));
    }

    /// <summary>
    /// Null brushes, path gradients and unlisted types report false. A linear gradient reports
    /// false when its rounded rectangle, built the same way as in RasterizeLinearGradient, has zero
    /// width or height. A rectangle with one zero side takes the other side's length, so it can
    /// still count as renderable.
    /// </summary>
    internal static bool IsRenderableBrush(BrushBase3 brush)
    {
        if (brush == null)
            return false;

        switch (brush.GetTarget())
        {
            case BrushType.Solid:
            case BrushType.Hatch:
            case BrushType.Texture:
            case BrushType.RadialGradient:
            case BrushType.Tiling:
                return true;
            case BrushType.LinearGradient:
                {
                    BoundsProvider gradient = (BoundsProvider)brush;
                    DraneZo.Rectangle rect = new DraneZo.Rectangle(Math.Floor(gradient.GetRectangle().X),
                      Math.Floor(gradient.GetRectangle().Y),
                      Math.Floor(gradient.GetRectangle().X) + Math.Ceiling(PdfUtilities.AreDoublesEqual(gradient.GetRectangle().Width, 0d) ? gradient.GetRectangle().Height : gradient.GetRectangle().Width),
                      Math.Floor(gradient.GetRectangle().Y) + Math.Ceiling(PdfUtilities.AreDoublesEqual(gradient.GetRectangle().Height, 0d) ? gradient.GetRectangle().Width : gradient.GetRectangle().Height), true);
                    if (PdfUtilities.AreDoublesEqual(rect.Width, 0d) || PdfUtilities.AreDoublesEqual(rect.Height, 0d))
                        return false;
                    return true;
                }
            case BrushType.PathGradient:
            default:
                return false;
        }
    }

    /// <summary>
    /// Makes sure the document's graphics-state dictionary exists, even for a null or empty name. A
    /// non-empty name gets a state holding that name under a looked-up key, added only the first
    /// time the name is seen, so a repeated name reuses the existing entry. The name is then passed
    /// to the path builder's SetName.
    /// </summary>
    internal static void RegisterGraphicsState(string name, ContentStream2 content)
    {
        INamedNodeCollection states = GetOrCreateDictionary(content.GetDocument(), StringTable5.Lookup(-845082634));
        if (!string.IsNullOrEmpty(name))
        {
            if (!states.Contains(name))
            {
                PdfDictionary state = new PdfDictionary(content.GetDocument());
                state.Add(StringTable5.Lookup(-845047510), new PdfName(name));
                states.Add(name, state);
            }
            content.GetPathBuilder().SetName(name);
        }
    }

    /// <summary>
    /// Turns group into a transparency-group form with the given bounds and adds it as an indirect
    /// object under a name generated against a looked-up dictionary of the document. The target's
    /// path builder is closed and the state registered before the group is painted into target, and
    /// Restore is called only after the paint. The entries of resources, if any, are then copied
    /// into the group's own looked-up resource dictionary.
    /// </summary>
    internal static void WriteSoftMaskGroup(ContentStream2 group, ContentStream2 target, RectangleF bounds, string stateName, bool isolated, INamedNodeCollection resources)
    {
        IDictionaryMap doc = target.GetDocument();
        target.GetPathBuilder().Close();
        RegisterGraphicsState(stateName, target);
        group.SetDirty(true);

        INamedNodeCollection groupDictionary = group.GetStream().GetDictionary();
        // The group's document object itself is stored as this entry's value.
        groupDictionary.Add(StringTable5.Lookup(-845047438), group.GetDocument());
        setTransparencyGroup(groupDictionary, StringTable5.Lookup(-844685064), isolated);
        setBBox(groupDictionary, bounds);

        IFlowNode groupReference = PdfObjectFactory.AddObject(doc, doc.GetStyle().GetNextId(), 0, groupDictionary);
        INamedNodeCollection xObjects = GetOrCreateDictionary(doc, StringTable5.Lookup(-845082739));
        // CreateUniqueName is given xObjects, so the generated name is checked against the entries
        // already there.
        INamedValue name = PdfObjectFactory.CreateUniqueName(xObjects, StringTable5.Lookup(-844174040));
        xObjects.Add(name, groupReference);

        target.GetXObjectOperator().Paint(name.GetText());
        target.GetPathBuilder().Restore();

        if (resources != null)
        {
            INamedNodeCollection groupResources = GetOrCreateDictionary(group.GetDocument(), StringTable5.Lookup(-844735422));
            foreach (KeyValuePair<string, PdfObject> entry in resources)
            {
                groupResources.Add(entry.Key, entry.Value);
            }
        }
    }

    /// <summary>
    /// Prepares the group the same way as WriteSoftMaskGroup, but does not paint it. A reference to
    /// it goes into a mask dictionary with a looked-up subtype, that mask is stored in a new
    /// graphics state, and the state's generated name is returned for the caller to apply. target
    /// supplies only the document: nothing is closed, restored or painted in it.
    /// </summary>
    internal static string CreateSoftMaskGroup(ContentStream2 group, ContentStream2 target, RectangleF bounds, bool isolated, INamedNodeCollection resources)
    {
        IDictionaryMap doc = target.GetDocument();
        group.SetDirty(true);

        INamedNodeCollection groupDictionary = group.GetStream().GetDictionary();
        groupDictionary.Add(StringTable5.Lookup(-845047438), group.GetDocument());
        setTransparencyGroup(groupDictionary, StringTable5.Lookup(-844685064), isolated);
        setBBox(groupDictionary, bounds);

        IFlowNode groupReference = PdfObjectFactory.AddObject(doc, doc.GetStyle().GetNextId(), 0, groupDictionary);
        INamedNodeCollection states = GetOrCreateDictionary(doc, StringTable5.Lookup(-845082634));
        INamedValue name = PdfObjectFactory.CreateName(states);
        // The mask dictionary links to the group through the indirect reference, not the
        // dictionary itself.
        INamedNodeCollection mask = CreateMaskDictionary(doc, StringTable5.Lookup(-844174020), groupReference);
        PdfDictionary state = new PdfDictionary(doc);
        state.Add(StringTable5.Lookup(-845036517), mask);
        states.Add(name, state);

        if (resources != null)
        {
            INamedNodeCollection groupResources = GetOrCreateDictionary(group.GetDocument(), StringTable5.Lookup(-844735422));
            foreach (KeyValuePair<string, PdfObject> entry in resources)
            {
                groupResources.Add(entry.Key, entry.Value);
            }
        }
        return name.GetText();
    }

    /// <summary>
    /// Builds a two-entry dictionary: the subtype as a name and the group reference, each under a
    /// looked-up key.
    /// </summary>
    private static INamedNodeCollection CreateMaskDictionary(INodeContainer doc, string subtype, IFlowNode group)
    {
        PdfDictionary mask = new PdfDictionary(doc);
        mask.Add(StringTable5.Lookup(-844883875), new PdfName(subtype));
        mask.Add(StringTable5.Lookup(-844882027), group);
        return mask;
    }

    /// <summary>
    /// Returns the dictionary stored under key. When the entry is missing or not a dictionary, it
    /// creates an empty one owned by parent and adds it under key.
    /// </summary>
    private static INamedNodeCollection GetOrCreateDictionary(INamedNodeCollection parent, string key)
    {
        INamedNodeCollection dictionary = parent[key] as INamedNodeCollection;
        if (dictionary == null)
        {
            dictionary = new PdfDictionary(parent);
            parent.Add(key, dictionary);
        }
        return dictionary;
    }

    /// <summary>
    /// Dispatches on brush type. A solid colour writes RGB components scaled to 0..1 and sets an
    /// opacity only when alpha is below 255. Gradients, tiling brushes and all remaining types
    /// first set an opacity from GetScale, then select the Pattern colour space with the matching
    /// pattern, on the stroke side when stroke is true.
    /// </summary>
    internal static void ApplyFillBrush(BrushBase3 brush, bool stroke, ContentStream2 resources, TransformMatrix2 matrix, PathElement path)
    {
        switch (brush.GetTarget())
        {
            case BrushType.Solid:
                {
                    ColorValue6 color = ((ContextBinding)brush).GetSource();
                    if (stroke)
                        resources.GetColorWriter().SetStrokeRgb(color.GetRed() / 255f, color.GetGreen() / 255f, color.GetBlue() / 255f);
                    else
                        resources.GetColorWriter().SetFillRgb(color.GetRed() / 255f, color.GetGreen() / 255f, color.GetBlue() / 255f);
                    if (color.GetAlpha() < 255)
                    {
                        // Alpha 128 gives an opacity of about 0.502; a fully opaque colour writes
                        // no graphics state at all.
                        SetOpacity(color.GetAlpha() / 255f, stroke, resources);
                    }
                    break;
                }
            case BrushType.LinearGradient:
            case BrushType.RadialGradient:
                // GetScale acts as the brush opacity, so a value of exactly 1 writes nothing.
                SetOpacity(brush.GetScale(), stroke, resources);
                setGradientBrush(path, brush as FillResult, stroke, resources, matrix);
                break;
            case BrushType.Tiling:
                SetOpacity(brush.GetScale(), stroke, resources);
                setTilingBrush(brush as PatternTile, stroke, matrix, resources);
                break;
            case BrushType.Hatch:
            case BrushType.Texture:
            case BrushType.PathGradient:
            default:
                {
                    SetOpacity(brush.GetScale(), stroke, resources);
                    IBufferOperations cspace = PdfObjectFactory.GetColorSpace(ColorSpaceKind4.Pattern);
                    // CreateBrushForm throws NotSupportedException for path gradients and for any
                    // type it does not handle, so the colour space is never set for them.
                    RangedValueSeries pattern = CreateBrushForm(brush, path, resources, matrix);
                    if (stroke)
                        resources.GetColorWriter().SetStrokeColorSpace(cspace).SetStrokePattern(pattern);
                    else
                        resources.GetColorWriter().SetFillColorSpace(cspace).SetFillPattern(pattern);
                    break;
                }
        }
    }

    /// <summary>
    /// Exactly 1 writes nothing, and values above 1 are skipped the same way. Values below 1 create
    /// a new state with a generated name holding the alpha under the stroke or fill key, then
    /// select it on the path builder. Every call makes a fresh state, even for an alpha seen
    /// before.
    /// </summary>
    private static void SetOpacity(float alpha, bool stroke, ContentStream2 resources)
    {
        if (alpha == 1f)
            return;

        if (alpha < 1f)
        {
            INamedNodeCollection states = GetOrCreateDictionary(resources.GetDocument(), StringTable5.Lookup(-845082634));
            INamedValue name = PdfObjectFactory.CreateName(states);
            // Since the name was just generated from states, this call creates the empty state
            // dictionary.
            INamedNodeCollection state = GetOrCreateDictionary(states, name.GetText());
            if (stroke)
                state.Set(StringTable5.Lookup(-845047517), new PdfNumber(alpha));
            else
                state.Set(StringTable5.Lookup(-844688473), new PdfNumber(alpha));
            resources.GetPathBuilder().SetName(name.GetText());
        }
    }

    /// <summary>
    /// Creates a tiling form whose box is the tile rectangle and whose steps are its size, and sets
    /// its matrix from the canvas and brush transforms. It renders the tile's content into the
    /// pattern's stream with ContentWriter4 and selects the pattern on the stroke or fill side. A
    /// tile at 10,20 of size 5x8 gives box 10,20,15,28 and steps 5 and 8.
    /// </summary>
    private static void setTilingBrush(PatternTile b, bool stroke, TransformMatrix2 canvasMatrix, ContentStream2 resources)
    {
        RectangleF rect = b.GetTileRect();
        float right = rect.X + rect.Width;
        float bottom = rect.Y + rect.Height;

        IDictionaryMap doc = resources.GetDocument();

        FormXObject pattern = new FormXObject(doc, ModeKind.Tiling, new double[] { rect.X, rect.Y, right, bottom }, rect.Width, rect.Height);
        setPatternMatrix(canvasMatrix, b.GetTransform(), resources.GetDocument(), pattern.GetPattern().GetDictionary());

        ContentWriter4 ctx = new ContentWriter4(pattern.GetPattern().GetContentStream());
        ctx.Render(b.GetContent());
        // Marks the written content dirty so the pattern stream is saved with what was rendered.
        ctx.currentContext.SetDirty(true);

        IBufferOperations cspace = PdfObjectFactory.GetColorSpace(ColorSpaceKind4.Pattern);
        if (stroke)
            resources.GetColorWriter().SetStrokeColorSpace(cspace).SetStrokePattern(pattern);
        else
            resources.GetColorWriter().SetFillColorSpace(cspace).SetFillPattern(pattern);
    }

    /// <summary>
    /// createGradientBrush runs first, because it may select a soft-mask graphics state before the
    /// pattern colour is set. BoundsProvider brushes are wrapped in ShadingPattern2; any other
    /// gradient is wrapped in ShadingOperator.
    /// </summary>
    private static void setGradientBrush(PathElement path, FillResult brush, bool stroke, ContentStream2 resources, TransformMatrix2 matrix)
    {
        IDictionaryMap doc = resources.GetDocument();
        INamedValue patternName = createGradientBrush(path, brush, resources, matrix);
        IBufferOperations cspace = PdfObjectFactory.GetColorSpace(ColorSpaceKind4.Pattern);

        IAnnotationCollection2 shadingPattern;
        if (brush is BoundsProvider)
            shadingPattern = new ShadingPattern2(doc, patternName);
        else
            shadingPattern = new ShadingOperator(doc, patternName);

        if (stroke)
            resources.GetColorWriter().SetStrokeColorSpace(cspace).SetStrokePattern(shadingPattern);
        else
            resources.GetColorWriter().SetFillColorSpace(cspace).SetFillPattern(shadingPattern);
    }

    /// <summary>
    /// Normalizes the stops into a list padded to span 0..1 and builds the colour function from
    /// them. When any stop is not fully opaque, it builds a grayscale soft mask over the path's
    /// bounds from that same list and selects its state. It then creates the RGB shading and writes
    /// the pattern matrix as matrix times the brush transform.
    /// </summary>
    private static INamedValue createGradientBrush(PathElement path, FillResult gb, ContentStream2 resources, TransformMatrix2 matrix)
    {
        IDictionaryMap doc = resources.GetDocument();
        List<FontSpec> stops = new List<FontSpec>(gb.GetStops().Length);
        bool hasAlpha;
        FunctionKind2 functionKind;

        // The stops list is filled here and reused by the soft mask, so the mask's pieces line up
        // with the colour function's pieces.
        PdfDictionary function = createGradientFunction(gb.GetStops(), doc, stops, out hasAlpha, out functionKind);
        if (hasAlpha)
        {
            string stateName = createGradientSoftMask(GetBrushBounds(path), stops, gb, doc);
            resources.GetPathBuilder().SetName(stateName);
        }

        INamedValue patternName;
        INamedNodeCollection shading = createShading(doc, function, functionKind, gb, out patternName, false);
        setPatternMatrix(matrix, gb.GetTransform(), doc, shading);
        return patternName;
    }

    /// <summary>
    /// Builds a second function from only the stops' alpha values, a grayscale shading for it, and
    /// a one-use stream that applies the brush transform and fills with that shading. That stream
    /// becomes a transparency group bounded by the path. A new graphics-state object refers to it,
    /// and that state is added under a generated name, which is returned. Stops with alpha 255 and
    /// 0 give a mask running from 1 to 0.
    /// </summary>
    private static string createGradientSoftMask(RectangleF bounds, List<FontSpec> stops, FillResult gb, IDictionaryMap doc)
    {
        XObjectFlattener maskState = new XObjectFlattener(doc);
        ResourceChangeRecord maskResources = new ResourceChangeRecord(doc);
        bool hasAlpha;
        FunctionKind2 functionKind;
        PdfDictionary function = createStitchingFunction(doc, stops, out hasAlpha, true, out functionKind);

        INamedValue shadingName;
        // The shading is registered in maskResources, which the group stream is created with, so
        // its name resolves inside the group.
        createShading(maskResources, function, functionKind, gb, out shadingName, true);

        ChangeTracker group = new ChangeTracker(PdfObjectFactory.CreateStream(doc, FilterKind.None, new byte[0], false), maskResources);
        List<IOperatorSink> operators = new List<IOperatorSink>();
        operators.Add(new PdfTransformFunction(gb.GetTransform().GetA(), gb.GetTransform().GetB(), gb.GetTransform().GetC(), gb.GetTransform().GetD(), gb.GetTransform().GetE(), gb.GetTransform().GetF()));
        operators.Add(new PatternFillOperator(shadingName.GetText()));
        group.SetOperators(operators);

        INamedNodeCollection groupDictionary = group.GetStream().GetDictionary();
        groupDictionary.Add(StringTable5.Lookup(-845047438), group.GetDocument());
        setTransparencyGroup(groupDictionary, StringTable5.Lookup(-844685079), false);
        setBBox(groupDictionary, bounds);

        IFlowNode groupReference = PdfObjectFactory.ToReference(PdfObjectFactory.AddObject(doc, doc.GetStyle().GetNextId(), 0, groupDictionary));
        maskState.Add(StringTable5.Lookup(-845036517), groupReference);

        // This is the same looked-up state dictionary the other helpers use, reached here through
        // GetExtGStates and created under that key when absent.
        INamedNodeCollection states = doc.GetExtGStates();
        if (states == null)
        {
            states = new PdfDictionary(doc);
            doc.GetDictionary().Add(StringTable5.Lookup(-845082634), states);
        }

        INamedValue stateName = PdfObjectFactory.CreateName(states);
        IFlowNode stateReference = PdfObjectFactory.AddObject(doc, doc.GetStyle().GetNextId(), 0, maskState);
        states.Add(stateName, stateReference);
        return stateName.GetText();
    }

    /// <summary>
    /// Adds function as an indirect object and wraps it for functionKind. It uses DeviceGray for
    /// masks and DeviceRGB otherwise. BoundsProvider brushes get axial coordinates x0,y0,x1,y1 from
    /// their start and end points; all others are treated as RadialGradientFill with
    /// x0,y0,r0,x1,y1,r1.
    /// </summary>
    private static INamedNodeCollection createShading(IDictionaryMap doc, INamedNodeCollection function, FunctionKind2 functionKind, FillResult gb, out INamedValue shadingName, bool grayscale)
    {
        double[] coords;
        ShadingKind kind;
        IFlowNode functionReference = PdfObjectFactory.AddObject(doc, doc.GetStyle().GetNextId(), 0, function);

        IBufferOperations colorSpace;
        if (grayscale)
            colorSpace = PdfObjectFactory.GetColorSpace(ColorSpaceKind4.DeviceGray);
        else
            colorSpace = PdfObjectFactory.GetColorSpace(ColorSpaceKind4.DeviceRGB);

        IVector functionObject = PdfObjectFactory.CreateFunction(functionKind, functionReference);

        BoundsProvider linear = gb as BoundsProvider;
        if (linear != null)
        {
            kind = ShadingKind.Axial;
            coords = new double[4];
            coords[0] = linear.GetStartPoint().X;
            coords[1] = linear.GetStartPoint().Y;
            coords[2] = linear.GetEndPoint().X;
            coords[3] = linear.GetEndPoint().Y;
        }
        else
        {
            kind = ShadingKind.Radial;
            RadialGradientFill radial = gb as RadialGradientFill;
            coords = new double[6];
            coords[0] = radial.GetStartX();
            coords[1] = radial.GetStartY();
            coords[2] = radial.GetStartRadius();
            coords[3] = radial.GetEndX();
            coords[4] = radial.GetEndY();
            coords[5] = radial.GetEndRadius();
        }

        return PdfObjectFactory.CreateShading(kind, doc, colorSpace, null, functionObject, coords, out shadingName, true, true, !grayscale);
    }

    /// <summary>
    /// Does nothing when matrix is null. Otherwise it writes matrix, or a clone of it multiplied by
    /// brushMatrix, as six numbers under a looked-up key of dict.
    /// </summary>
    private static void setPatternMatrix(TransformMatrix2 matrix, TransformMatrix2 brushMatrix, INodeContainer doc, INamedNodeCollection dict)
    {
        if (matrix == null)
            return;

        TransformMatrix2 result = matrix;
        if (brushMatrix != null)
        {
            // Cloning keeps the caller's matrix unchanged when the brush transform is folded in.
            result = matrix.Clone();
            result.Multiply(brushMatrix);
        }

        PdfArray2 values = new PdfArray2(doc);
        values.Append(new PdfNumber(result.GetA()));
        values.Append(new PdfNumber(result.GetB()));
        values.Append(new PdfNumber(result.GetC()));
        values.Append(new PdfNumber(result.GetD()));
        values.Append(new PdfNumber(result.GetE()));
        values.Append(new PdfNumber(result.GetF()));
        dict.Add(StringTable5.Lookup(-844916127), values);
    }

    /// <summary>
    /// Pads the stops so they span 0..1. A first stop not at 0 has its colour repeated at 0, and a
    /// last stop not at 1 has its colour repeated at 1. Stops at 0.3 and 0.7 become 0, 0.3, 0.7 and
    /// 1, with the end colours duplicated. At least one stop is needed.
    /// </summary>
    private static PdfDictionary createGradientFunction(FontSpec[] colorStops, INodeContainer doc, List<FontSpec> stops, out bool hasAlpha, out FunctionKind2 functionKind)
    {
        if (colorStops[0].GetSize() != 0f)
        {
            ColorValue6 first = colorStops[0].GetStyle();
            stops.Add(new FontSpec(new ColorValue6(first.GetAlpha(), first), 0f));
        }

        stops.AddRange(colorStops);

        if (colorStops[colorStops.Length - 1].GetSize() != 1f)
        {
            ColorValue6 last = colorStops[colorStops.Length - 1].GetStyle();
            stops.Add(new FontSpec(new ColorValue6(last.GetAlpha(), last), 1f));
        }

        return createStitchingFunction(doc, stops, out hasAlpha, false, out functionKind);
    }

    /// <summary>
    /// Builds one exponential function per adjacent pair of stops, going from the earlier stop's
    /// colour to the later one. With two stops that single function is returned as Exponential.
    /// With more, each piece becomes an indirect object inside a stitching function with an encode
    /// pair 0,1 per piece and the inner stop positions as bounds. Stops at 0, 0.4 and 1 give two
    /// pieces, encode 0 1 0 1 and one bound 0.4. alphaOnly emits a one-component alpha colour
    /// instead of RGB.
    /// </summary>
    private static PdfDictionary createStitchingFunction(INodeContainer doc, List<FontSpec> stops, out bool hasAlpha, bool alphaOnly, out FunctionKind2 functionKind)
    {
        PdfDictionary function = new PdfDictionary(doc);
        setDomain(function);

        // count is the number of pieces, one less than the number of stops.
        int count = stops.Count - 1;
        PdfArray2 functionsBounds = null;
        PdfArray2 functions = new PdfArray2(doc, count);

        if (count > 1)
        {
            // Function type 3, stitching, and its encode, bounds and functions entries are written
            // only when there are at least two pieces.
            function.Add(StringTable5.Lookup(-845037518), new PdfNumber(3d));
            PdfArray2 encode = new PdfArray2(doc, count * 2);
            function.Add(StringTable5.Lookup(-845033673), encode);
            for (int i = 0; i < count; i++)
            {
                encode.Append(new PdfNumber(0d));
                encode.Append(new PdfNumber(1d));
            }
            functionsBounds = new PdfArray2(doc, count - 2);
            function.Add(StringTable5.Lookup(-845033526), functionsBounds);
            function.Add(StringTable5.Lookup(-845033670), functions);
        }

        // Every piece shares these two objects: exponent 1 makes the interpolation linear, and 2
        // is the exponential function type.
        PdfNumber exponent = new PdfNumber(1d);
        PdfNumber functionType = new PdfNumber(2d);

        FontSpec previousStop = stops[0];
        PdfArray2 previousColor = new PdfArray2(doc);
        if (alphaOnly)
        {
            previousColor.Append(new PdfNumber(previousStop.GetStyle().GetAlpha() / 255f));
        }
        else
        {
            previousColor.Append(new PdfNumber(previousStop.GetStyle().GetRed() / 255f));
            previousColor.Append(new PdfNumber(previousStop.GetStyle().GetGreen() / 255f));
            previousColor.Append(new PdfNumber(previousStop.GetStyle().GetBlue() / 255f));
        }

        hasAlpha = false;
        // The first stop is checked here because the loop starts at index 1.
        if (previousStop.GetStyle().GetAlpha() != 255)
            hasAlpha = true;

        for (int pos = 1; pos < stops.Count; pos++)
        {
            FontSpec stop = stops[pos];
            if (stop.GetStyle().GetAlpha() != 255)
                hasAlpha = true;

            // Only inner stops become bounds: the domain's ends already close the first and last
            // pieces, and functionsBounds is null for a single piece.
            if (functionsBounds != null && pos != stops.Count - 1)
                functionsBounds.Append(new PdfNumber(stop.GetSize()));

            PdfDictionary function1 = new PdfDictionary(doc);
            function1.Add(StringTable5.Lookup(-844883899), exponent);
            function1.Add(StringTable5.Lookup(-845037518), functionType);
            setDomain(function1);
            // The previous piece's end-colour array is reused as this piece's start, so
            // neighbouring pieces meet at the same colour.
            function1.Add(StringTable5.Lookup(-845037357), previousColor);

            PdfArray2 pdfColor = new PdfArray2(doc);
            if (alphaOnly)
            {
                pdfColor.Append(new PdfNumber(stop.GetStyle().GetAlpha() / 255f));
            }
            else
            {
                pdfColor.Append(new PdfNumber(stop.GetStyle().GetRed() / 255f));
                pdfColor.Append(new PdfNumber(stop.GetStyle().GetGreen() / 255f));
                pdfColor.Append(new PdfNumber(stop.GetStyle().GetBlue() / 255f));
            }
            function1.Add(StringTable5.Lookup(-844778655), pdfColor);

            // With one piece, hasAlpha has already seen both stops when this returns early.
            if (count == 1)
            {
                functionKind = FunctionKind2.Exponential;
                return function1;
            }

            IFlowNode reference = PdfObjectFactory.AddObject(doc, doc.GetStyle().GetNextId(), 0, function1);
            functions.Append(reference);

            previousStop = stop;
            previousColor = pdfColor;
        }

        functionKind = FunctionKind2.Stitching;
        return function;
    }

    /// <summary>
    /// Adds the domain 0..1 under a looked-up key, matching the 0..1 span the stops are padded to.
    /// </summary>
    private static void setDomain(INamedNodeCollection dict)
    {
        PdfArray2 domainValue = new PdfArray2(dict, 2);
        domainValue.Append(new PdfNumber(0d));
        domainValue.Append(new PdfNumber(1d));
        dict.Add(StringTable5.Lookup(-845037540), domainValue);
    }

    /// <summary>
    /// Writes three fixed entries on the form dictionary, the number 1 and two looked-up names. It
    /// also adds a nested dictionary holding the colour-space name, the isolated flag and two more
    /// looked-up names, stored under a looked-up key. Callers choose colorSpace: one looked-up name
    /// for the soft-mask groups, another for the gradient mask.
    /// </summary>
    private static void setTransparencyGroup(INamedNodeCollection dict, string colorSpace, bool isolated)
    {
        dict.Add(StringTable5.Lookup(-845028303), new PdfNumber(1d));
        dict.Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844233589)));
        dict.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));

        PdfDictionary group = new PdfDictionary(dict);
        group.Add(StringTable5.Lookup(-845108191), new PdfName(colorSpace));
        group.Add(StringTable5.Lookup(-844737606), new PdfBoolean(isolated));
        group.Add(StringTable5.Lookup(-844883875), new PdfName(StringTable5.Lookup(-844210507)));
        group.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844180493)));
        dict.Add(StringTable5.Lookup(-844180493), group);
    }

    /// <summary>
    /// Runs the path through BoundsCalculator3 the same way as the clamp branch of BuildBrushForm
    /// and returns its bounds.
    /// </summary>
    public static RectangleF GetBrushBounds(PathElement path)
    {
        BoundsCalculator3 calculator = new BoundsCalculator3();
        path.Accept(calculator);
        return calculator.GetPath().GetBounds();
    }

    /// <summary>
    /// Writes X, Y, X+Width and Y+Height; bounds at 5,5 of size 10x20 give 5,5,15,25.
    /// </summary>
    private static void setBBox(INamedNodeCollection dict, RectangleF boundingBox)
    {
        PdfArray2 domainvalue = new PdfArray2(dict, 4);

        domainvalue.Append(new PdfNumber(boundingBox.X));
        domainvalue.Append(new PdfNumber(boundingBox.Y));
        domainvalue.Append(new PdfNumber(boundingBox.X + boundingBox.Width));
        domainvalue.Append(new PdfNumber(boundingBox.Y + boundingBox.Height));
        dict.Add(StringTable5.Lookup(-845037437), domainvalue);
    }

    /// <summary>
    /// The start cap wins when it is square or round, then the end cap, otherwise butt. A round
    /// start with a square end gives round. Flat, triangle, anchor and custom caps all become butt.
    /// </summary>
    private static LineCap3 ConvertCapsToPdf(PenSettings psa)
    {
        switch (psa.GetStartCap())
        {
            case LineCap.Square:
                return LineCap3.Square;
            case LineCap.Round:
                return LineCap3.Round;
        }
        switch (psa.GetEndCap())
        {
            case LineCap.Square:
                return LineCap3.Square;
            case LineCap.Round:
                return LineCap3.Round;
        }
        return LineCap3.Butt;
    }

    /// <summary>
    /// Miter and MiterClipped both map to a miter join; only bevel and round differ.
    /// </summary>
    private static LineJoinStyle ConvertJoinsToPdf(PenSettings psa)
    {
        switch (psa.GetLineJoin())
        {
            case LineJoin.Bevel:
                return LineJoinStyle.Bevel;
            case LineJoin.Round:
                return LineJoinStyle.Round;
        }
        return LineJoinStyle.Miter;
    }

    /// <summary>
    /// Flat and triangle dash caps both become butt; only round carries over.
    /// </summary>
    private static LineCap3 ConvertDashCapsToPdf(PenSettings psa)
    {
        if (psa.GetDashCap() == DashCap.Round)
        {
            return LineCap3.Round;
        }
        return LineCap3.Butt;
    }

    /// <summary>
    /// Scales the dash pattern from pen-width units to absolute lengths, with a minimum scale of 1.
    /// Even entries are dashes and odd ones gaps. When measureInPixels is set, each dash shrinks by 1
    /// and each gap grows by 1 before scaling, and negative results become 0. Width 2 with
    /// measureInPixels turns 3 1 into 4 4; width 0.5 without it keeps 3 1.
    /// </summary>
    static private void boostPens(PenSettings psa, double[] dash, bool measureInPixels)
    {
        double scale = Math.Max(psa.GetWidth(), 1f);

        for (int i = 0; i < dash.Length; ++i)
        {
            if (StreamCopier.IsEven(i))
            {
                double value = dash[i];
                if (measureInPixels)
                    value -= 1.0;
                value *= scale;
                // A custom dash of 0.5 with measureInPixels drops to -0.5 before scaling and is
                // clamped to 0, so the dash disappears.
                dash[i] = value < 0 ? 0d : value;
            }
            else
            {
                double value = dash[i];
                if (measureInPixels)
                    value += 1.0;
                value *= scale;
                dash[i] = value < 0 ? 0d : value;
            }
        }
    }

    /// <summary>
    /// Predefined styles use fixed patterns in pen-width units, Custom uses the pen's own pattern,
    /// and Solid gives an empty array. Any other style throws InvalidOperationException.
    /// </summary>
    private static double[] CreateDashes(PenSettings psa, bool measureInPixels)
    {
        float[] dashPattern;
        switch (psa.GetDashStyle())
        {
            case DashStyle.Solid:
                dashPattern = new float[0];
                break;
            case DashStyle.Dash:
                dashPattern = new float[] { 3.0f, 1.0f };
                break;
            case DashStyle.Dot:
                dashPattern = new float[] { 1.0f, 1.0f };
                break;
            case DashStyle.DashDot:
                dashPattern = new float[] { 3.0f, 1.0f, 1.0f, 1.0f };
                break;
            case DashStyle.DashDotDot:
                dashPattern = new float[] { 3.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
                break;
            case DashStyle.Custom:
                dashPattern = psa.GetDashPattern();
                break;
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-844772493));
        }

        // The values are copied into a new double array, which boostPens then scales in place.
        double[] da = new double[dashPattern.Length];
        for (int i = 0; i < dashPattern.Length; ++i)
        {
            da[i] = dashPattern[i];
        }
        // Compound pens keep their pattern unscaled.
        if (!psa.GetCompoundEnabled())
            boostPens(psa, da, measureInPixels);
        return da;
    }

    /// <summary>
    /// Applies the pen's source brush on the stroke side. It then passes the width to LineTo, the
    /// cap to AddShape and the join to SetLineJoin, and the miter limit to MoveTo only for
    /// MiterClipped joins. For dashed pens it adds the dash cap and the scaled pattern with the
    /// pen's start offset.
    /// </summary>
    internal static void ApplyStrokeStyle(PenSettings psa, ContentStream2 resources, TransformMatrix2 matrix, PathElement path)
    {
        ApplyFillBrush(psa.GetSource(), true, resources, matrix, path);

        LineCap3 capsStyle = ConvertCapsToPdf(psa);
        resources.GetPathBuilder().LineTo(psa.GetWidth())
          .AddShape(capsStyle)
          .SetLineJoin(ConvertJoinsToPdf(psa));

        if (psa.GetLineJoin() == LineJoin.MiterClipped)
            resources.GetPathBuilder().MoveTo(psa.GetMiterLimit());

        // PDF uses one cap for both line ends and dashes, so the dash cap is applied only when the
        // line cap is butt. Dashes are shortened whenever the effective cap is not butt.
        if (psa.GetDashStyle() != DashStyle.Solid)
        {
            // The dash cap stays butt when the line cap is not butt, because the line cap is the
            // one already applied.
            LineCap3 dashCap = LineCap3.Butt;
            if (capsStyle == LineCap3.Butt)
            {
                dashCap = ConvertDashCapsToPdf(psa);
                resources.GetPathBuilder().AddShape(dashCap);
            }
            // Any non-butt cap in effect sets measureInPixels, so round or square ends, which
            // reach past each dash, get shorter dashes and longer gaps. DashDot at width 3 with
            // round caps becomes 6 6 0 6.
            double[] dashes = CreateDashes(psa, capsStyle != LineCap3.Butt || dashCap != LineCap3.Butt);
            resources.GetPathBuilder().AddPoints(dashes, psa.GetStartOffset());
        }
    }
}
