/*
 * Paints a named XObject: the name comes from the constructor or from the single operand, and it
 * is written back as a name operand or as text. On execution, the name is looked up in the current
 * content's XObject resources, and the stream is wrapped once per context in a registry. A form is
 * drawn by a nested renderer inside a saved, transformed and clipped canvas state. An image is
 * decoded by RenderImage, possibly cached by name, and drawn either as a stencil mask or as a
 * normal image. A depth counter on the renderer bounds nesting, and a downscaler retries decoding
 * after memory errors. RenderImage picks a decode mode from the mask kind and color space, then
 * DecodeImage sizes the target and FillPixels fills it with a JPEG2000 shortcut or with scaled or
 * direct row copying.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class XObjectImageOperator : OperatorBase
{
    /// <summary>
    /// The XObject name this operator paints; it is read by the lookup in ExecuteCore, by
    /// WriteOperands and by AppendTo.
    /// </summary>
    private string imageName;

    /// <summary>
    /// The base receives a fixed operator-name resource, and the alias becomes the initial image
    /// name, which SetOperators may later replace.
    /// </summary>
    public XObjectImageOperator(string xObjectAlias) : base(StringResources.StringResource73)
    {
        SetImageName(xObjectAlias);
    }

    public string GetImageName()
    {
        return imageName;
    }

    private void SetImageName(string value)
    {
        imageName = value;
    }

    /// <summary>
    /// Exactly one operand is accepted. With zero or two operands, for example, the name keeps its
    /// previous value and the operator is marked disabled instead.
    /// </summary>
    public override void SetOperators(IList<PdfValue> operands)
    {
        if (operands.Count == 1)
        {
            SetImageName(operands[0].GetString());
        }
        else
        {
            enabled = false;
        }
    }

    /// <summary>
    /// Only the stored name is emitted as an operand; nothing else about the XObject is serialized
    /// here.
    /// </summary>
    protected override void WriteOperands(IByteWriter writer)
    {
        WriteName(writer, GetImageName());
    }

    /// <summary>
    /// Flow: raise the depth counter, resolve the resource, honor its condition, wrap and memoize
    /// it, open an optional group, then draw either a form or an image. Each opened state is closed
    /// in its own finally, innermost first.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // The renderer's page-index value serves here as a nesting counter. It is raised now and
        // lowered in the outermost finally, so it returns to its old value even after an early
        // return or an exception.
        var numOfCalls = renderer.GetPageIndex();
        renderer.SetPageIndex(numOfCalls + 1);
        try
        {
            var recursionLimit = 100;
            // With the limit at 100, the call that raises the counter to 101 returns without
            // drawing. This stops forms that reach themselves again through nested Do operators.
            if (renderer.GetPageIndex() > recursionLimit)
            {
                return;
            }

            var xObjectName = GetImageName();
            // The bitmap cache belongs to the document context. Take may yield a bitmap decoded
            // earlier under this name; when it yields null, the rendering-options cache or a fresh
            // decode supplies the image below.
            var bitmapCache = BitmapCache2.GetOrCreate(renderer.GetContent().Context());
            Bitmap cachedBitmap = bitmapCache.Take(xObjectName);
            var xObjects = renderer.GetContent().GetXObjects();
            // A missing XObject dictionary or an unknown name raises an exception rather than
            // skipping the draw.
            if (xObjects == null || !xObjects.ContainsKey(xObjectName))
            {
                throw new ArgumentException(StringDecoder2.GetString(1581182324));
            }

            PdfStream resource = xObjects[xObjectName].GetAbma();
            // When the stream names a condition that evaluates to false, nothing is drawn; the
            // outer finally still lowers the counter.
            if (IsHiddenByCondition(resource, renderer))
            {
                return;
            }

            ResourceRegistry registry = renderer.GetContent().Context().GetResourceRegistry();
            IBoundsProvider xObject;
            // Wrappers are memoized per stream in the context registry, so later Do operators on
            // the same stream reuse the same form or image object instead of parsing it again.
            if (!registry.GetXObjects().TryGetValue(resource, out xObject))
            {
                xObject = PdfObjectFactory.CreateFieldByType(resource, renderer.GetContent());
                registry.GetXObjects().Add(resource, xObject);
            }

            // transparency group of the xobject
            IPaintEventArgs group = null;
            if (((INamedValueMap)resource).ContainsKey(StringDecoder2.GetString(1581210437)))
            {
                // The group dictionary's attributes are turned into a descriptor, with three
                // values from the attribute collection, that BeginGroup receives below.
                IKeyedCollection groupAttributes = PdfObjectFactory.CreateShading(
                    ((INamedValueMap)resource).GetChild(StringDecoder2.GetString(1581210437)).AsMap());
                group = ObjectFactory6.CreateCell(renderer.GetCanvas(), groupAttributes.IsReadOnly(),
                    groupAttributes.IsEmpty(), groupAttributes.GetMetadata());
            }

            try
            {
                // BeginGroup is paired with EndGroup in the finally at the end, so both the form
                // path and the image path are bracketed by it, including on exceptions.
                if (group != null)
                {
                    renderer.GetCanvas().BeginGroup(group);
                }

                // selected xobject is form
                if (xObject is ISheetContainer)
                {
                    var form = (ISheetContainer)xObject;
                    // SaveState is paired with RestoreState in the inner finally, so the form's
                    // matrix, clip and alpha changes do not leak into the calling content.
                    renderer.GetCanvas().SaveState();
                    // Inside a group, the form content starts at full alpha with normal blending;
                    // the caller's values stay in the saved state and return with RestoreState.
                    if (group != null)
                    {
                        renderer.GetCanvas().GetGraphicsState().SetAlpha(1f);
                        renderer.GetCanvas().GetGraphicsState().SetBlendMode(BlendMode2.Normal);
                    }

                    try
                    {
                        IMutableNodeList m = form.GetMatrix();
                        // The form's six Matrix entries are applied as one transform. For example,
                        // [1 0 0 1 10 20] keeps the scale and shifts by 10 and 20.
                        renderer.GetCanvas().Transform(m[0].GetSm().ToSingle(), m[1].GetSm().ToSingle(),
                            m[2].GetSm().ToSingle(), m[3].GetSm().ToSingle(), m[4].GetSm().ToSingle(),
                            m[5].GetSm().ToSingle());
                        renderer.GetCanvas().SetCurrentObject(resource.CachedStream().GetKey());
                        var bBox = form.GetBBox();
                        // BBox holds two corners, while the clip takes an origin and a size. For
                        // example, [10 10 50 60] becomes origin (10,10) with width 40 and height
                        // 50.
                        renderer.GetCanvas().ClipRectangle(
                            bBox[0].GetSm().ToSingle(),
                            bBox[1].GetSm().ToSingle(),
                            bBox[2].GetSm().ToSingle() - bBox[0].GetSm().ToSingle(),
                            bBox[3].GetSm().ToSingle() - bBox[1].GetSm().ToSingle());
                        // The box is intersected with the current clip; EndClip in the finally
                        // closes it even if rendering throws.
                        renderer.GetCanvas().IntersectClip();
                        renderer.GetCanvas().StartPath();

                        // draw the form content with a nested renderer
                        IPageRenderer3 formRenderer = new DefaultRenderSettings();
                        // PushContent makes the form's own resources current while it renders, and
                        // PopContent in the finally restores the previous content on every exit.
                        renderer.PushContent(form.GetBorder());
                        try
                        {
                            formRenderer.SetNested(true);
                            // Returning here skips the image branch. The finally blocks still pop
                            // content, end the clip, restore state, end the group and lower the
                            // depth counter.
                            formRenderer.Render(renderer.GetPage(), (IStreamObject)form, form.GetBorder(), renderer);
                            return;
                        }
                        finally
                        {
                            renderer.PopContent();
                        }
                    }
                    finally
                    {
                        renderer.GetCanvas().EndClip();
                        renderer.GetCanvas().RestoreState();
                    }
                }

                // selected xobject is image
                if (xObject is IPdfPageRenderer)
                {
                    var image = (IPdfPageRenderer)xObject;
                    // When the draw state disallows drawing, the image is skipped with no decode
                    // at all.
                    if (renderer.GetDrawState().IsAllowed())
                    {
                        ImageDownscaler downscaler = ImageDownscaler.FromContext(renderer.GetContent().Context());
                        // BeginScope and EndScope bracket the whole retry loop, so the scope
                        // closes even when a memory error is rethrown.
                        downscaler.BeginScope();
                        try
                        {
                            ImageDownscaler.GcResult gcResult;
                            // Each pass starts as Done. The loop repeats only after a memory error
                            // for which CollectGarbage returned something other than Done or
                            // Exhausted; Exhausted rethrows.
                            do
                            {
                                gcResult = ImageDownscaler.GcResult.Done;
                                try
                                {
                                    // The color-space cache is cleared before every attempt and
                                    // once more after the loop.
                                    renderer.GetColorSpace().ClearCache();
                                    bool fromRenderingCache = false;
                                    bool needsDecoding = false;
                                    // On a name-cache miss, the rendering options' cache keyed by
                                    // the stream key is tried next. Decoding happens only when
                                    // both miss, and a hit there later prevents disposal.
                                    if (cachedBitmap == null)
                                    {
                                        fromRenderingCache = renderer.GetRenderingOptions() != null &&
                                                             renderer.GetRenderingOptions().GetBitmapCache() != null &&
                                                             renderer.GetRenderingOptions().GetBitmapCache()
                                                                 .TryGetValue(resource.CachedStream().GetKey(), out cachedBitmap);
                                        needsDecoding = !fromRenderingCache;
                                    }

                                    Bitmap bitmap;
                                    double scale = 0d;
                                    if (needsDecoding)
                                    {
                                        var options = renderer.GetCanvas().GetOptions();
                                        if (options.HasOption(OptionKey.DocumentProvider))
                                        {
                                            ((PdfDocumentProvider)options.GetOption(OptionKey.DocumentProvider)).GetDocument();
                                        }

                                        // Masking is always allowed here. The soft-mask flag comes
                                        // from the graphics state, the draw state's inversion is
                                        // passed as the separation flag, and an embedded renderer
                                        // skips the pixel fill.
                                        bitmap = RenderImage(renderer.GetCanvas().GetRenderFlags(),
                                            renderer.GetColorSpace(),
                                            renderer.GetCanvas().GetGraphicsState().GetFillColor(),
                                            renderer.GetCanvas().GetGraphicsState().GetFillAlpha(),
                                            image,
                                            true,
                                            renderer.GetCanvas().GetGraphicsState().GetSoftMask() != null,
                                            renderer.GetDrawState().IsInverted(),
                                            renderer.IsEmbedded(),
                                            out scale);
                                        // A null bitmap means the image has zero width or height.
                                        // Returning skips the draw, while the finally still ends
                                        // the downscaler scope.
                                        if (bitmap == null)
                                        {
                                            return;
                                        }

                                        // A resolution of zero or below falls back to 96 per axis.
                                        // For example, a bitmap reporting 0 by 72 ends up at 96 by
                                        // 72.
                                        float hResolution = 96f;
                                        float vResolution = 96f;
                                        if (bitmap.HorizontalResolution > 0f)
                                        {
                                            hResolution = bitmap.HorizontalResolution;
                                        }

                                        if (bitmap.VerticalResolution > 0f)
                                        {
                                            vResolution = bitmap.VerticalResolution;
                                        }

                                        bitmap.SetResolution(hResolution, vResolution);
                                        // The decoded bitmap is stored under the XObject name only
                                        // when BitsPerComponent is null or false; otherwise each
                                        // Do decodes again.
                                        if (image.BitsPerComponent() == null || !image.BitsPerComponent().ToBoolean())
                                        {
                                            bitmapCache.Store(xObjectName, bitmap);
                                        }
                                    }
                                    else
                                    {
                                        bitmap = cachedBitmap;
                                    }

                                    // The drawable's mask flag is true only for an
                                    // IDoubleArrayProvider mask, the same kind RenderImage treats
                                    // as matte.
                                    IImageSource2 drawable = ObjectFactory6.CreateImage(renderer.GetCanvas().GetRenderFlags(),
                                        bitmap, image.ColorSpace(),
                                        image.GetMask() != null && image.GetMask() is IDoubleArrayProvider);
                                    // A cached bitmap leaves scale at 0, because only RenderImage
                                    // sets it. The sum below therefore counts only fresh decodes.
                                    drawable.SetScale(scale);

                                    bool drawn = false;
                                    // Stencil painting happens only when the Fwk flag is true and
                                    // the fill color is an ImageResource or a PathEvaluator; every
                                    // other case falls through to DrawImage.
                                    if (image.BitsPerComponent() != null && image.BitsPerComponent().GetFwk().ToBoolean())
                                    {
                                        var fillColor = renderer.GetCanvas().GetGraphicsState().GetFillColor();
                                        if (fillColor is ImageResource || fillColor is PathEvaluator)
                                        {
                                            // stencil mask painted with the current fill
                                            renderer.GetCanvas().DrawImageMask(drawable, fillColor);
                                            drawn = true;
                                        }
                                    }

                                    if (!drawn)
                                    {
                                        renderer.GetCanvas().DrawImage(drawable);
                                    }

                                    renderer.GetResourceCache().ImageScaleSum += drawable.GetScale();
                                    // Disposal is skipped when the canvas keeps images, when the
                                    // bitmap came from the rendering cache, or when it is the
                                    // bitmap last stored by name. Each of these is still
                                    // referenced elsewhere.
                                    if (!renderer.GetCanvas().RetainsImages() && !fromRenderingCache &&
                                        bitmapCache.LastStored != drawable.ToBitmap())
                                    {
                                        drawable.Dispose();
                                    }
                                }
                                catch (RenderInterruptedException)
                                {
                                }
                                catch (Exception e)
                                {
                                    // Only memory errors are retried. Any other exception
                                    // propagates, while RenderInterruptedException is swallowed
                                    // and ends the loop because gcResult is still Done.
                                    if (ImageDownscaler.IsMemoryError(e))
                                    {
                                        // free memory and try again with a smaller image
                                        gcResult = downscaler.CollectGarbage();
                                        if (gcResult == ImageDownscaler.GcResult.Exhausted)
                                        {
                                            throw;
                                        }
                                    }
                                    else
                                    {
                                        throw;
                                    }
                                }
                            } while (gcResult != ImageDownscaler.GcResult.Done);
                        }
                        finally
                        {
                            downscaler.EndScope();
                        }

                        renderer.GetColorSpace().ClearCache();
                    }
                }
            }
            finally
            {
                if (group != null)
                {
                    renderer.GetCanvas().EndGroup(group);
                }
            }
        }
        finally
        {
            // This mirrors the increment at the top, so every exit path, including the depth-limit
            // return, restores the counter.
            var args = renderer;
            numOfCalls = args.GetPageIndex();
            args.SetPageIndex(numOfCalls - 1);
        }
    }

    /// <summary>
    /// Returns true only when the key is present, the entry resolves to a map through its owner or
    /// itself, the draw state exists and that state evaluates the map to false. If any of these is
    /// missing, the XObject is drawn.
    /// </summary>
    private bool IsHiddenByCondition(INamedValueMap resource, PageRenderer2 renderer)
    {
        if (resource != null && resource.ContainsKey(StringDecoder2.GetString(1581209693)))
        {
            IStreamObject entry = resource.GetChild(StringDecoder2.GetString(1581209693));
            INamedValueMap condition = null;
            if (entry != null)
            {
                condition = NodeTraversal2.GetOwnerOrSelf(entry) as INamedValueMap;
            }

            if (condition != null)
            {
                ConditionEvaluator evaluator = renderer.GetDrawState();
                if (evaluator != null && !evaluator.Evaluate(condition))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same as the full overload with the resolution fixed at 96.
    /// </summary>
    public static Bitmap RenderImage(RenderFlags2 flags, IPathFactory pathFactory, IByteCursor fillColor, float alpha,
        IPdfPageRenderer image, bool allowMasking, bool hasSoftMask, bool separationFlag, bool skipPixelFill,
        out double scale)
    {
        return RenderImage(flags, pathFactory, fillColor, alpha, image, 96, allowMasking, hasSoftMask, separationFlag,
            skipPixelFill, out scale);
    }

    /// <summary>
    /// Resolves at most one mask source, chooses a decode mode, tries a direct JPEG bitmap and
    /// otherwise decodes through DecodeImage. scale stays 1 unless DecodeImage sets it.
    /// </summary>
    public static Bitmap RenderImage(RenderFlags2 flags, IPathFactory pathFactory, IByteCursor fillColor, float alpha,
        IPdfPageRenderer image, int resolution, bool allowMasking, bool hasSoftMask, bool separationFlag,
        bool skipPixelFill, out double scale)
    {
        var softMask = image.GetMask() as SoftMaskImage;
        var matteMask = image.GetMask() as IDoubleArrayProvider;
        var indexMask = image.GetMask() as IIndexMap;
        IElementVisitor2 maskSource = null;
        IVectorSource seriesSource = null;
        IIndexSource indexSource = null;
        ImageCompressionMode mode;
        scale = 1d;
        try
        {
            ColorValue5 color;
            // Fill colors of these two types carry no plain color, so black stands in as the color
            // value for masks and backgrounds.
            if (fillColor is PathEvaluator || fillColor is ImageResource)
            {
                color = new ColorValue5((byte)0, (byte)0, (byte)0);
            }
            else
            {
                color = (ColorValue5)fillColor;
            }

            // Mask kinds are checked in order: soft mask, matte, then index. Only the first match
            // is built.
            if (image.GetMask() != null)
            {
                double maskRatio;
                if (softMask != null)
                {
                    // The soft mask is decoded in its own mode at full alpha with no nested masks,
                    // and its fill ratio is discarded.
                    Bitmap maskBitmap = DecodeImage(softMask.GetSource(), ImageCompressionMode.SoftMask, resolution,
                        null, null, null, color, 1f, false, false, skipPixelFill, out maskRatio, null);
                    maskSource = ObjectFactory6.CreateWrapper(flags, maskBitmap);
                }
                else if (matteMask != null)
                {
                    Bitmap maskBitmap = DecodeImage(matteMask.GetMatrix(), ImageCompressionMode.SoftMaskMatte,
                        resolution, null, null, null, color, 1f, false, false, skipPixelFill, out maskRatio, image);
                    seriesSource = ObjectFactory6.CreateSeriesWrapper(flags, maskBitmap, matteMask.GetValues());
                }
                else if (indexMask != null)
                {
                    indexSource = ObjectFactory6.CreateArrayView(flags, indexMask.GetIndices());
                }
            }

            int bitsPerComponent = image.GetBitDepth().ToInt32();
            int maskType = 0;
            // The mask type is read only when the key exists and the value is non-null; otherwise
            // it stays 0.
            if (image.HasKey(StringDecoder2.GetString(1581160553)) && image.SoftMaskType() != null)
            {
                maskType = image.SoftMaskType().ToInt32();
            }

            // Alpha below 1 counts as masked even with no mask object. For example, alpha 0.5
            // alone selects a masked mode and disables the JPEG shortcut.
            bool masked = maskSource != null || seriesSource != null || indexSource != null || alpha < 1f;
            // Masked modes are used only when masking is allowed and some reason applies. The
            // branch follows the mask kind, with device gray grouped with the soft mask; otherwise
            // the plain color-space mode is used.
            if (allowMasking && (maskType != 0 || masked || image.IsDeviceGray() ||
                                 separationFlag && image.ColorSpace() is SeparationColorSpace2))
            {
                if (maskSource != null || image.IsDeviceGray())
                {
                    mode = PdfObjectFactory.ResolveColorKind(image.ColorSpace(), bitsPerComponent);
                }
                else if (seriesSource != null)
                {
                    mode = PdfObjectFactory.ResolveSeriesColorKind(image.ColorSpace(), bitsPerComponent);
                }
                else if (indexSource != null)
                {
                    mode = PdfObjectFactory.ResolveIndexedColorKind(image.ColorSpace(), bitsPerComponent);
                }
                else
                {
                    mode = PdfObjectFactory.ResolveMaskedColorKind(image.ColorSpace(), bitsPerComponent);
                }
            }
            else
            {
                mode = PdfObjectFactory.GetColorSpaceKind(image.ColorSpace(), bitsPerComponent);
            }

            // The path factory's cache is cleared before any pixels are produced.
            pathFactory.ClearCache();
            Bitmap result = null;
            // Unmasked RGB JPEG data first tries the image's own ToBitmap. An ArgumentException or
            // OverflowException falls back to DecodeRawGray only in Gray mode; a null result then
            // goes through DecodeImage.
            if (image.IsRgbJpeg() && !masked)
            {
                bool failed = false;
                try
                {
                    result = image.ToBitmap();
                }
                catch (ArgumentException)
                {
                    failed = true;
                }
                catch (OverflowException)
                {
                    failed = true;
                }

                if (failed && mode == ImageCompressionMode.Gray)
                {
                    result = DecodeRawGray(image);
                }
            }

            if (result == null)
            {
                result = DecodeImage(image, mode, resolution, maskSource, seriesSource, indexSource, color, alpha,
                    hasSoftMask, separationFlag, skipPixelFill, out scale, null);
            }

            return result;
        }
        finally
        {
            // The soft and matte mask wrappers are disposed whether decoding succeeded or threw;
            // the bitmap returned does not depend on them staying open.
            if (maskSource != null)
            {
                maskSource.Dispose();
            }

            if (seriesSource != null)
            {
                seriesSource.Dispose();
            }
        }
    }

    /// <summary>
    /// With a mask, each target dimension is the larger of the image's value and the mask's value,
    /// so the target can cover both. Without one, the matte image can enlarge it the same way.
    /// </summary>
    private static Bitmap DecodeImage(IPdfPageRenderer image, ImageCompressionMode mode, int resolution,
        IElementVisitor2 maskSource, IVectorSource seriesSource, IIndexSource indexSource, ColorValue5 color,
        float alpha, bool hasSoftMask, bool separationFlag, bool skipPixelFill, out double ratio,
        IPdfPageRenderer matteImage)
    {
        ImageDownscaler downscaler = ImageDownscaler.FromContext(((NodeBase3)image).GetResolvedSettings());
        int width, height;
        if (seriesSource != null)
        {
            width = Math.Max(image.GetPageCount().ToInt32(), seriesSource.GetSource().GetHeight());
            height = Math.Max(image.DecodeParamsAlt().ToInt32(), seriesSource.GetSource().GetWidth());
        }
        else if (maskSource != null)
        {
            width = Math.Max(image.GetPageCount().ToInt32(), maskSource.Owner().GetHeight());
            height = Math.Max(image.DecodeParamsAlt().ToInt32(), maskSource.Owner().GetWidth());
        }
        else
        {
            width = image.GetPageCount().ToInt32();
            height = image.DecodeParamsAlt().ToInt32();
            if (matteImage != null)
            {
                width = Math.Max(matteImage.GetPageCount().ToInt32(), width);
                height = Math.Max(matteImage.DecodeParamsAlt().ToInt32(), height);
            }
        }

        // Zero for both sizes, or a zero image width or height, yields null with ratio 0. For
        // example, a 100 by 0 image returns null even if its mask has a size.
        if (width == 0 && height == 0 || image.GetPageCount().ToInt32() == 0 ||
            image.DecodeParamsAlt().ToInt32() == 0)
        {
            ratio = 0d;
            return null;
        }

        // very large images make the downscaler more eager to free memory
        bool isHuge = width > 10000 || height > 10000;
        // The counter is raised only around ComputeScale, for example for a 12000 by 800 image,
        // and lowered right after it.
        if (isHuge)
        {
            downscaler.GcCount++;
        }

        int scaledWidth, scaledHeight;
        float factor;
        // ComputeScale yields the scaled target size used for everything below; 3 is passed as it
        // stands.
        downscaler.ComputeScale(width, height, 3, out scaledWidth, out scaledHeight, out factor);
        if (isHuge)
        {
            downscaler.GcCount--;
        }

        double maskWidthRatio = 1d;
        double maskHeightRatio = 1d;
        // The ratios are source pixels per target pixel. For example, 4000 source columns scaled
        // to 2000 gives 2.0, so every second column is read. A ratio of 1 on both axes means
        // FillPixels copies directly.
        double xRatio = image.GetPageCount().ToDouble() / scaledWidth;
        double yRatio = image.DecodeParamsAlt().ToDouble() / scaledHeight;
        if (maskSource != null)
        {
            // The mask ratios relate the mask bitmap to the scaled target. For example, a 500-wide
            // mask under a 1000-wide target gives 0.5.
            maskWidthRatio = (double)maskSource.Owner().GetBitmap().Width / (double)scaledWidth;
            maskHeightRatio = (double)maskSource.Owner().GetBitmap().Height / (double)scaledHeight;
        }
        else if (seriesSource != null)
        {
            maskWidthRatio = (double)seriesSource.GetSource().GetBitmap().Width / (double)scaledWidth;
            maskHeightRatio = (double)seriesSource.GetSource().GetBitmap().Height / (double)scaledHeight;
        }

        Color? background = null;
        // Only device-gray images get a background color, taken from the resolved fill color; all
        // others pass null.
        if (image.IsDeviceGray())
        {
            background = Color.FromArgb(color.GetRed(), color.GetGreen(), color.GetBlue());
        }

        IBitmapSource target = PdfObjectFactory.CreateColorPrimitive((ImageResourceBase)image, mode, scaledWidth,
            scaledHeight, resolution, maskSource, seriesSource, indexSource, hasSoftMask, maskWidthRatio,
            maskHeightRatio, background, alpha);
        // With skipPixelFill, the target is created but left unfilled, and ratio is reported as 1.
        if (!skipPixelFill)
        {
            // The vertical ratio is passed as the row ratio and the horizontal ratio as the column
            // ratio.
            FillPixels(image, separationFlag, yRatio, xRatio, target, out ratio);
        }
        else
        {
            ratio = 1d;
        }

        return target.GetBitmap();
    }

    /// <summary>
    /// First tries a JPEG2000 decode that replaces the target bitmap and counts non-white pixels.
    /// If that path is not taken or fails, rows are decoded through a PixelWriter, either resampled
    /// or copied directly.
    /// </summary>
    private static void FillPixels(IPdfPageRenderer image, bool separationFlag, double rowRatio, double columnRatio,
        IBitmapSource target, out double ratio)
    {
        ratio = 0d;
        bool filled = false;
        // The shortcut needs the keyed entry present, no mask, at most 8 bits per component, a
        // color space other than CmykToRgbConverter, and no Decode array.
        if (image.HasKey(StringDecoder2.GetString(1581160553)) && image.GetMask() == null &&
            image.GetBitDepth().ToInt32() <= 8 && !(image.ColorSpace() is CmykToRgbConverter) &&
            image.GetDecode() == null)
        {
            try
            {
                using (var wrapper = new PdfImageWrapper(((ImageResourceBase)image).Source().GetRawStream(),
                           DraneZo.ImageFilterType.Jpeg2000))
                {
                    // The JPEG2000 image is saved as BMP into memory and loaded back as a GDI+
                    // bitmap, which becomes the target's bitmap.
                    var bmpStream = new MemoryStream();
                    {
                        ((SelneNo.Image)wrapper.GetJpeg2000Image()).Save(bmpStream,
                            new SelneNo.ImageOptions.BmpOptions());
                        bmpStream.Position = 0;
                        target.SetBitmap(Image.FromStream(bmpStream) as Bitmap);
                    }

                    // Pixels whose three bytes are not all 255 count as non-white. The ratio is
                    // that count over width times height; for example, 25 of 100 gives 0.25.
                    if (target.GetBitmap() != null)
                    {
                        int width = target.GetBitmap().Width;
                        int height = target.GetBitmap().Height;
                        long total = width * height;
                        long nonWhite = 0L;
                        var rect = new Rectangle(0, 0, width, height);
                        BitmapData data = target.GetBitmap().LockBits(rect, ImageLockMode.ReadWrite,
                            target.GetBitmap().PixelFormat);
                        try
                        {
                            byte[] buffer = new byte[data.Height * data.Stride];
                            Marshal.Copy(data.Scan0, buffer, 0, buffer.Length);
                            for (int row = 0; row < height; row++)
                            {
                                int index = row * data.Stride;
                                for (int x = 0; x <= data.Stride - 3; x += 3)
                                {
                                    if ((buffer[index++] & buffer[index++] & buffer[index++]) != 255)
                                    {
                                        nonWhite++;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            target.GetBitmap().UnlockBits(data);
                        }

                        target.SetNonWhiteCount(nonWhite);
                        ratio = (double)nonWhite / (double)total;
                        filled = true;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the shortcut falls back to row decoding below rather than
                // propagating.
                filled = false;
            }
        }

        if (!filled)
        {
            PixelWriter reader = ImageDataReader.Create((ImageResourceBase)image);
            try
            {
                // Scaling is needed when either ratio differs from 1. For example, a row ratio of
                // 1 with a column ratio of 0.5 still takes the scaled path.
                bool scaled = rowRatio != 1d || !(columnRatio == 1d);
                // The flag is set only on MaskedPixelSource targets, and only for a Separation
                // color space with the separation flag on.
                bool flagged = separationFlag && image.ColorSpace() is SeparationColorSpace2;
                var masked = target as MaskedPixelSource;
                if (masked != null)
                {
                    masked.SetFlagged(flagged);
                }

                if (scaled)
                {
                    FillPixelsScaled(image, rowRatio, columnRatio, target, reader, out ratio);
                    return;
                }

                FillPixelsDirect(image, target, reader, out ratio);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Nearest-neighbor resampling: target row r reads source row floor(r times rowRatio). For
    /// example, ratio 2 reads rows 0, 2, 4 and so on, while ratio 0.5 maps rows 0, 0, 1, 1.
    /// </summary>
    private static void FillPixelsScaled(IPdfPageRenderer image, double rowRatio, double columnRatio,
        IBitmapSource target, PixelWriter reader, out double ratio)
    {
        reader.FinishDecoding();
        int bytesPerPixel = ((ImageResourceBase)image).ComputeMaxValue();
        int sourceWidth = image.GetPageCount().ToInt32();
        int targetWidth = target.GetHeight();
        int rowCount = target.GetWidth();
        target.Acquire();
        byte[] sourceRow = new byte[sourceWidth * bytesPerPixel];
        byte[] targetRow = new byte[targetWidth * bytesPerPixel];
        byte[] previousRow = null;
        // The previous-row buffer exists only when rowRatio is below 1. Only then can a source row
        // repeat; at 1 or above, the source index rises on every row, so the repeat branch is
        // never reached.
        if (rowRatio < 1d)
        {
            previousRow = new byte[targetWidth * bytesPerPixel];
        }

        try
        {
            int lastSourceRow = -1;
            for (int row = 0; row < rowCount; row++)
            {
                Span<byte> pixels;
                Span<byte> alpha;
                target.SplitPixels(row, out pixels, out alpha);
                int sourceRowIndex = (int)(row * rowRatio);
                if (sourceRowIndex > lastSourceRow)
                {
                    // Source rows that are skipped are still consumed so the reader stays aligned.
                    // For example, with row 3 last read and row 6 needed, rows 4 and 5 are skipped
                    // and then row 6 is read.
                    while (lastSourceRow < sourceRowIndex - 1)
                    {
                        lastSourceRow++;
                        reader.SkipDecodedRows();
                    }

                    lastSourceRow = sourceRowIndex;
                    reader.ProcessInputRow(sourceRow);
                    ResampleRow(sourceRow, targetRow, sourceWidth, targetWidth, bytesPerPixel, columnRatio);
                    if (previousRow != null)
                    {
                        // After the swap, previousRow holds the row just resampled, ready for
                        // repeats, and the old buffer becomes scratch for the next read.
                        byte[] swap = previousRow;
                        previousRow = targetRow;
                        targetRow = swap;
                    }

                    target.CopyPixels(previousRow != null ? previousRow : targetRow, pixels, alpha);
                    reader.DrainRows();
                }
                else
                {
                    // repeat the last resampled row
                    target.CopyPixels(previousRow, pixels, alpha);
                }

                target.WritePixels(pixels);
            }
        }
        finally
        {
            // The ratio is the stride over height times width. It is computed in the finally, so
            // the target is released even if decoding throws.
            long total = target.GetHeight() * target.GetWidth();
            ratio = (double)target.GetStride() / (double)total;
            target.Release();
        }
    }

    /// <summary>
    /// Target pixel i copies source pixel floor(i times ratio), clamped to the last source pixel.
    /// For example, with ratio 2.5, target pixel 3 reads source pixel 7; bytesPerPixel bytes are
    /// copied each time.
    /// </summary>
    private static void ResampleRow(byte[] source, byte[] target, int sourceCount, int targetCount,
        int bytesPerPixel, double ratio)
    {
        for (int index = 0; index < targetCount; index++)
        {
            int sourceIndex = (int)(index * ratio);
            if (sourceIndex >= sourceCount)
            {
                sourceIndex = sourceCount - 1;
            }

            int sourceOffset = sourceIndex * bytesPerPixel;
            int targetOffset = index * bytesPerPixel;
            for (int b = 0; b < bytesPerPixel; b++)
            {
                target[targetOffset + b] = source[sourceOffset + b];
            }
        }
    }

    /// <summary>
    /// Without scaling, each target row consumes exactly one source row, and the same row buffer is
    /// reused for all of them.
    /// </summary>
    private static void FillPixelsDirect(IPdfPageRenderer image, IBitmapSource target, PixelWriter reader,
        out double ratio)
    {
        reader.FinishDecoding();
        target.Acquire();
        try
        {
            int rowCount = target.GetWidth();
            int rowLength = target.GetHeight();
            int bytesPerPixel = ((ImageResourceBase)image).ComputeMaxValue();
            byte[] row = new byte[rowLength * bytesPerPixel];
            for (int index = 0; index < rowCount; index++)
            {
                Span<byte> pixels;
                Span<byte> alpha;
                target.SplitPixels(index, out pixels, out alpha);
                reader.ProcessInputRow(row);
                target.CopyPixels(row, pixels, alpha);
                reader.DrainRows();
                target.WritePixels(pixels);
            }
        }
        finally
        {
            long total = target.GetHeight() * target.GetWidth();
            ratio = (double)target.GetStride() / (double)total;
            target.Release();
        }
    }

    /// <summary>
    /// Used only when the raw stream is a MemoryStream; otherwise it returns null. Each source byte
    /// becomes one opaque gray pixel in a 32-bit ARGB bitmap.
    /// </summary>
    private static Bitmap DecodeRawGray(IPdfPageRenderer image)
    {
        Bitmap bitmap = null;
        var stream = image.GetAbma().Source().GetRawStream() as MemoryStream;
        if (stream != null)
        {
            int width = image.GetPageCount().ToInt32();
            int height = image.DecodeParamsAlt().ToInt32();
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            byte[] data = stream.ToArray();
            // The product is taken as long to avoid int overflow, and it fits back into int
            // because it is at most data.Length. For example, a 10 by 10 image with 60 bytes fills
            // only the first 60 pixels.
            int pixelCount = (int)Math.Min((long)width * height, (long)data.Length);
            bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            ColorPalette palette = bitmap.Palette;
            if (palette.Entries.Length != 0)
            {
                for (int i = 0; i < 256; i++)
                {
                    palette.Entries[i] = Color.FromArgb(255, i, i, i);
                }

                bitmap.Palette = palette;
            }

            var rect = new Rectangle(0, 0, width, height);
            BitmapData bits = bitmap.LockBits(rect, ImageLockMode.WriteOnly, bitmap.PixelFormat);
            IntPtr scan0 = bits.Scan0;
            int size = bits.Stride * bitmap.Height;
            byte[] buffer = new byte[size];
            int offset = 0;
            // Each pixel writes the same byte to the blue, green and red channels, then 255 for
            // alpha, advancing four bytes per pixel.
            for (int i = 0; i < pixelCount; i++)
            {
                byte value = data[i];
                buffer[offset++] = value;
                buffer[offset++] = value;
                buffer[offset++] = value;
                buffer[offset++] = 255;
            }

            // The whole buffer, including pixels never written, is copied into the locked bits
            // before unlocking.
            Marshal.Copy(buffer, 0, scan0, size);
            bitmap.UnlockBits(bits);
        }

        return bitmap;
    }

    /// <summary>
    /// Wraps this operator and its index into the Do operator object.
    /// </summary>
    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.Do(index, this);
    }

    public override void AppendTo(StringBuilder sb)
    {
        // The text is the name, a space, then the operator's own name; for example, a name Im1
        // gives "Im1 " followed by GetName().
        sb.Append(GetImageName()).Append(' ');
        sb.Append(GetName());
    }
}
