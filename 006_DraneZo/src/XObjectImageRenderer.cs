/*
 * Draws a named page resource either as a nested surface or as a raster image, and writes that
 * single name back out as the operator's only operand. Execute finds the name in the current
 * state's resource map and resolves an ImageSource for it, keeping that source in a per-resource
 * store. It can also bracket the drawing with a group state, then branches on the source type. For
 * image sources it calls RenderBitmap, which picks a background colour, builds any stencil, soft
 * or index mask and chooses a ResampleMode. CreateBitmap then sizes the target through a
 * ProcessingLock and fills it with ReadIndexed or FillPixels and their scaled or unscaled helpers.
 * Decoded bitmaps may be stored in a per-document ImageCache under the resource name, and each
 * fill helper reports a coverage ratio that the caller hands to the raster.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// A handler created with OperatorCodes.fapl that keeps one resource name. SetOperands and the
/// constructor set that name, and it is then used both to draw the resource and to write the
/// operator back out.
/// </summary>
internal sealed class XObjectImageRenderer : ContentOperatorHandler
{
    /// <summary>
    /// Значение имени ресурса.
    /// </summary>
    private string xObjectName;

    /// <summary>
    /// Инициализация экземпляра. Имя ресурса в виде строки.
    /// </summary>
    public XObjectImageRenderer(string name)
        : base(OperatorCodes.fapl)
    {
        // The constructor uses the same setter as SetOperands, so a name passed here and a name
        // parsed from operands are stored the same way.
        SetXObjectName(name);
    }

    /// <summary>
    /// Получает имя ресурса.
    /// </summary>
    public string GetXObjectName()
    {
        return xObjectName;
    }

    /// <summary>
    /// Устанавливает имя ресурса.
    /// </summary>
    private void SetXObjectName(string name)
    {
        xObjectName = name;
    }

    /// <summary>
    /// Разбирает обработанные параметры.
    /// </summary>
    public override void SetOperands(params Operand[] operands)
    {
        // Exactly one operand is accepted. With any other count the previous name is kept, and the
        // inherited evgx flag is cleared instead of an exception being thrown.
        if (operands.Length == 1)
        {
            // The operand is turned into a string by ambr, and that string becomes the resource
            // name.
            SetXObjectName(operands[0].ambr());
            return;
        }
        evgx = false;
    }

    /// <summary>
    /// Записывает операнд с именем ресурса.
    /// </summary>
    protected override void __n38fefffc55fecffc978f3022(IByteWriter writer)
    {
        // Writes the stored name as the only operand, so a name set by SetOperands goes back out
        // unchanged.
        evha(writer, new Operand(GetXObjectName()));
    }

    /// <summary>
    /// Нарисовать объект.
    /// </summary>
    protected override void Execute(RenderContext context)
    {
        // The nesting counter read by afdb and written by afdc is raised before the try block.
        // This lets the outer finally lower it again on every exit, including the early returns
        // and any exception.
        int depth = context.afdb();
        context.afdc(depth + 1);
        try
        {
            // Nested surfaces are drawn through a page renderer that can reach this method again,
            // so the counter limits the recursion. From a starting value of 0, the first call sees
            // 1 and the 101st call sees 101, which returns without drawing. At most 100 nested
            // levels are drawn.
            if (context.afdb() > 100)
            {
                return;
            }
            string name = GetXObjectName();
            // The cache and the cached bitmap are fetched before the name is checked. cachedBitmap
            // may be null, and it is only used later in the image branch.
            ImageCache cache = ImageCache.ewch(context.afdh().__nd973607fa88b253478477485());
            Bitmap cachedBitmap = cache.ewcj(name);
            // A missing resource map, or a map without this name, raises ArgumentException with a
            // message from the string table. This happens before any drawing state is changed.
            if (context.afdh().__n843f73517b180b5967719fa3() == null ||
                !context.afdh().__n843f73517b180b5967719fa3().__nf31c312e63ec78682b1ea4ff(name))
            {
                throw new ArgumentException(StringTable2.GetString2(2121717099));
            }
            IAttributeMap2 xobject = context.afdh().__n843f73517b180b5967719fa3()[name].__n379f7bc7d25a7f89617abfba();
            ResourceDictionary resources = context.afdh().__nd973607fa88b253478477485().GetRange();
            ImageSource source;
            // The resolved ImageSource is kept in the bzba store, keyed by the resource
            // dictionary. Later draws of the same dictionary reuse it instead of calling
            // ColorSpaceFactory.fsfu again.
            if (!resources.bzba().__nd52b0a4cbdcb3850f70dd57c(xobject, out source))
            {
                source = ColorSpaceFactory.fsfu(xobject, context.afdh());
                resources.bzba().__n66ed76db9c46a6c896fcb259(xobject, source);
            }
            IFlowState group = null;
            // A group state is built only when the resource dictionary holds the key from the
            // string table. The attributes under that key are handed to RenderFactory.fgbc
            // together with the drawing context.
            if (((IPropertyDictionary)xobject).__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121734606)))
            {
                IAttributeCollection attributes = ColorSpaceFactory.fscd(
                        ((IPropertyDictionary)xobject).__ncc376a9b93b85e6abc25356c(StringTable2.GetString2(2121734606)).__n020f29d52625312ee9e31dc3());
                group = RenderFactory.fgbc(
                        context.afde(),
                        attributes.__n8324d6fbb9cdab236704b141(),
                        attributes.HasItems(),
                        attributes.GetEnumerator2());
            }
            // DrawPath here and FillPath in the finally below always come as a pair around the
            // drawing when a group exists. This holds even when a branch returns early or throws.
            try
            {
                if (group != null)
                {
                    context.afde().DrawPath(group);
                }
                // Surface branch. BeginPath is matched by ClosePath in the inner finally, and the
                // children are drawn with their own resources pushed onto the context.
                if (source is ISurface)
                {
                    ISurface surface = (ISurface)source;
                    context.afde().BeginPath();
                    if (group != null)
                    {
                        // Inside a group, the transform state is set to 1f and BlendMode.Normal
                        // before the nested content is drawn.
                        context.afde().Transform().__n7fc31f70fb511c48141b42c4(1f);
                        context.afde().Transform().__n5a79f59af269948f146acf53(BlendMode.Normal);
                    }
                    try
                    {
                        // The first six children are used, in order, as the six matrix values. A
                        // surface with fewer than six children makes the indexer fail before
                        // anything is drawn.
                        INodeList matrix = surface.GetChildren();
                        context.afde().SetMatrix(
                                matrix[0].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                matrix[1].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                matrix[2].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                matrix[3].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                matrix[4].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                matrix[5].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a());
                        context.afde().Restore(xobject.GetSchema().__nc13250ae31a87b93a4f6d81c());
                        // The rectangle comes from the four values of GetTransform: origin at
                        // entries 0 and 1, width entry 2 minus entry 0, height entry 3 minus entry
                        // 1. For example, [10, 20, 110, 70] gives a rectangle at (10, 20) of size
                        // 100 by 50.
                        context.afde().AddRect(
                                surface.GetTransform()[0].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                surface.GetTransform()[1].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                surface.GetTransform()[2].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a() -
                                surface.GetTransform()[0].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a(),
                                surface.GetTransform()[3].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a() -
                                surface.GetTransform()[1].__n217d6512ddd1091500d538ba().__nd731631c353852c96c60704a());
                        context.afde().Rotate();
                        context.afde().BeginLayer();
                        IPageRenderer renderer = new DefaultPageRenderer();
                        // afdk pushes the surface's resources and afdl in the finally pops them.
                        // Names inside the nested content are therefore resolved against the
                        // surface's own resources only while it is being drawn.
                        context.afdk(surface.GetResources());
                        try
                        {
                            renderer.SetClipped(true);
                            // The nested content is drawn with clipping on. The return skips the
                            // image branch, but the finally blocks still run Reset and ClosePath
                            // and pop the resources.
                            renderer.RenderWithTarget(context.afdd(), (IDomNode)surface, surface.GetResources(), context);
                            return;
                        }
                        finally
                        {
                            context.afdl();
                        }
                    }
                    finally
                    {
                        context.afde().Reset();
                        context.afde().ClosePath();
                    }
                }
                // A source that is neither ISurface nor IPageImageSource raises
                // NotImplementedException. An image source is drawn only while afcy().gjbq() is
                // true; otherwise control falls through to the final return with nothing drawn.
                if (source is IPageImageSource)
                {
                    IPageImageSource image = (IPageImageSource)source;
                    if (context.afcy().gjbq())
                    {
                        // The ProcessingLock is taken per document. ddky and ddkz in the finally
                        // surround the whole retry loop, so the lock is released whether the loop
                        // finishes, returns or throws.
                        ProcessingLock processingLock = ProcessingLock.ddkw(context.afdh().__nd973607fa88b253478477485());
                        processingLock.ddky();
                        try
                        {
                            ProcessingLock.LoopState state;
                            // Each attempt starts with the state set to Done, so the loop runs
                            // once unless an exception accepted by ProcessingLock.ddlb makes ddlc
                            // return another state. Failed rethrows, and any other non-Done state
                            // repeats the whole decode and draw.
                            do
                            {
                                state = ProcessingLock.LoopState.Done;
                                try
                                {
                                    context.afdg().__n1c662b567d6a5f2a1b382101();
                                    Bitmap bitmap;
                                    double coverage;
                                    // A cached bitmap skips decoding and carries a coverage of 0
                                    // into the raster. A freshly decoded one carries the coverage
                                    // computed while its pixels were filled.
                                    if (cachedBitmap != null)
                                    {
                                        bitmap = cachedBitmap;
                                        coverage = 0d;
                                    }
                                    else
                                    {
                                        // When the cursor holds an Image resource, dypq is called
                                        // on that ImageHandle before a new bitmap is decoded.
                                        if (context.afde().Cursor().__n4e0463af37849fef05e5cccd(ResourceKind2.Image))
                                        {
                                            ((ImageHandle)context.afde().Cursor().__n50d2f90387c41ceadbad0112(ResourceKind2.Image)).dypq();
                                        }
                                        // Masks are always applied on this path. The soft-mask
                                        // flag depends on whether the transform holds a value, the
                                        // alpha-channel flag comes from afcy().gjbr(), and the
                                        // pixel-skip flag comes from afdv().
                                        bitmap = RenderBitmap(
                                                context.afde().Pattern(),
                                                context.afdh().__nd973607fa88b253478477485(),
                                                context.afdg(),
                                                context.afde().Transform().__n94e6884386832a57277bb157(),
                                                context.afde().Transform().__necf549a6db35584c98e54435(),
                                                image,
                                                true,
                                                context.afde().Transform().__nd8c0ad20709e496465ff5948() != null,
                                                context.afcy().gjbr(),
                                                context.afdv(),
                                                out coverage,
                                                context.afde());
                                        // A null bitmap, which CreateBitmap returns for zero-sized
                                        // images, ends the draw. The lock and the group, path and
                                        // counter finally blocks still run.
                                        if (bitmap == null)
                                        {
                                            return;
                                        }
                                        // Resolutions of zero or less are replaced by 96 dpi, and
                                        // positive values are kept. For example, a bitmap
                                        // reporting 0 by 150 is set to 96 by 150.
                                        float horizontalResolution = 96f;
                                        float verticalResolution = 96f;
                                        if (bitmap.HorizontalResolution > 0f)
                                        {
                                            horizontalResolution = bitmap.HorizontalResolution;
                                        }
                                        if (bitmap.VerticalResolution > 0f)
                                        {
                                            verticalResolution = bitmap.VerticalResolution;
                                        }
                                        bitmap.SetResolution(horizontalResolution, verticalResolution);
                                        // The bitmap is stored in the cache only when the image's
                                        // __n3c73cca549e80de83a8b6d9a value is null or its flag is
                                        // false. Otherwise it is decoded again on every draw.
                                        if (image.__n3c73cca549e80de83a8b6d9a() == null ||
                                            !image.__n3c73cca549e80de83a8b6d9a().__n4c1912e5b7ede2c4b735fc37())
                                        {
                                            cache.ewci(name, bitmap);
                                        }
                                    }
                                    // The raster gets the bitmap, the image's colour space object,
                                    // and a flag that is true only when the mask source is an
                                    // IValueProvider, the same kind of source RenderBitmap turns
                                    // into a soft mask.
                                    IRasterSource raster = RenderFactory.fgbe(
                                            context.afde().Pattern(),
                                            bitmap,
                                            image.__nb86060211b13baf5eac9701f(),
                                            image.__n35d0d25ba2d34dde77d17870() != null && image.__n35d0d25ba2d34dde77d17870() is IValueProvider);
                                    raster.__nee18756f242b18b081063c4c(coverage);
                                    bool drawn = false;
                                    // When the image's nested flag is set and the transform colour
                                    // is NullColor or TransparentColor, the raster is drawn with
                                    // that colour through the __naba40de4d9463f248ebbc187 method.
                                    // In every other case it goes through SetFont.
                                    if (image.__n3c73cca549e80de83a8b6d9a() != null &&
                                        image.__n3c73cca549e80de83a8b6d9a().__n8466c22eedb157277e3ae353().__n4c1912e5b7ede2c4b735fc37())
                                    {
                                        if (context.afde().Transform().__n94e6884386832a57277bb157() is NullColor ||
                                            context.afde().Transform().__n94e6884386832a57277bb157() is TransparentColor)
                                        {
                                            context.afde().__naba40de4d9463f248ebbc187(raster, context.afde().Transform().__n94e6884386832a57277bb157());
                                            drawn = true;
                                        }
                                    }
                                    if (!drawn)
                                    {
                                        context.afde().SetFont(raster);
                                    }
                                    // The value returned by the raster is added to the counter
                                    // cxyp on afcz().
                                    context.afcz().cxyp += raster.__n03362924df5ee4ead5700dac();
                                    // The raster is disposed unless the drawing state's flag is
                                    // set or the raster's bitmap is the very object held in the
                                    // cache's ewcf field. This is a reference comparison made
                                    // through the object casts.
                                    if (!context.afde().__n8620509ab482e273bafec9b8() &&
                                        (object)cache.ewcf != (object)raster.__neae2947588a5eaf3fce4dc5e())
                                    {
                                        raster.Dispose();
                                    }
                                }
                                catch (ImageDecodeException)
                                {
                                }
                                catch (Exception exception)
                                {
                                    // An ImageDecodeException is caught and ignored above, which
                                    // ends the loop with the state still Done and the image not
                                    // drawn. Any other exception is rethrown unless
                                    // ProcessingLock.ddlb accepts it.
                                    if (ProcessingLock.ddlb(exception))
                                    {
                                        state = processingLock.ddlc();
                                        if (state == ProcessingLock.LoopState.Failed)
                                        {
                                            throw;
                                        }
                                    }
                                    else
                                    {
                                        throw;
                                    }
                                }
                            }
                            while (state != ProcessingLock.LoopState.Done);
                        }
                        finally
                        {
                            processingLock.ddkz();
                        }
                        // The same afdg call made at the start of each attempt is made once more
                        // after the loop has finished and the lock has been released.
                        context.afdg().__n1c662b567d6a5f2a1b382101();
                        return;
                    }
                }
                else
                {
                    throw new NotImplementedException();
                }
                return;
            }
            finally
            {
                if (group != null)
                {
                    context.afde().FillPath(group);
                }
            }
        }
        finally
        {
            depth = context.afdb();
            context.afdc(depth - 1);
        }
    }

    /// <summary>
    /// Загрузить изображение с разрешением по умолчанию.
    /// </summary>
    public static Bitmap RenderBitmap(
            DrawingSurface surface,
            IEditorState state,
            RenderLock renderLock,
            IByteValue background,
            float alpha,
            IPageImageSource image,
            bool applyMasks,
            bool hasSoftMask,
            bool useAlphaChannel,
            bool skipPixels,
            out double coverage,
            IContentWriter3 writer)
    {
        // Same as the full overload with the resolution fixed at 96.
        Bitmap bitmap = RenderBitmap(surface, state, renderLock, background, alpha, image, 96, applyMasks, hasSoftMask, useAlphaChannel, skipPixels, out coverage, writer);
        return bitmap;
    }

    /// <summary>
    /// Загрузить изображение из потока.
    /// </summary>
    public static Bitmap RenderBitmap(
            DrawingSurface surface,
            IEditorState state,
            RenderLock renderLock,
            IByteValue background,
            float alpha,
            IPageImageSource image,
            int resolution,
            bool applyMasks,
            bool hasSoftMask,
            bool useAlphaChannel,
            bool skipPixels,
            out double coverage,
            IContentWriter3 writer)
    {
        // The mask source is tried as three interfaces with as-casts. The order of the checks
        // below decides which one is used when an object implements several of them.
        IDocumentLoader loader = image.__n35d0d25ba2d34dde77d17870() as IDocumentLoader;
        IValueProvider provider = image.__n35d0d25ba2d34dde77d17870() as IValueProvider;
        IIntArrayProvider indices = image.__n35d0d25ba2d34dde77d17870() as IIntArrayProvider;
        IReaderSource stencilMask = null;
        IMatrixSource2 softMask = null;
        IReaderWriter indexMask = null;
        // Coverage starts at 1. It keeps that value when the bitmap comes from the image's own
        // __neb4601b36c6d874aac000c98 method, and CreateBitmap overwrites it otherwise.
        coverage = 1d;
        Bitmap result;
        try
        {
            RgbColor color;
            // Transparent and null backgrounds both become black. Any other background must be an
            // RgbColor, or the cast throws InvalidCastException.
            if (background is TransparentColor)
            {
                color = new RgbColor((byte)0, (byte)0, (byte)0);
            }
            else if (background is NullColor)
            {
                color = new RgbColor((byte)0, (byte)0, (byte)0);
            }
            else
            {
                color = (RgbColor)background;
            }
            if (image.__n35d0d25ba2d34dde77d17870() != null)
            {
                double maskCoverage;
                if (loader != null)
                {
                    // A stencil mask is decoded with ResampleMode.Stencil, full alpha and no masks
                    // of its own. Its coverage is discarded.
                    Bitmap mask = CreateBitmap(loader.GetLoader(), ResampleMode.Stencil, resolution, null, null, null, color, 1f, false, false, skipPixels, out maskCoverage, null);
                    stencilMask = RenderFactory.fgbf(surface, mask);
                }
                else if (provider != null)
                {
                    // The soft-mask source is decoded with the image passed as maskImage.
                    // CreateBitmap then sizes the mask to at least the image's width and height.
                    Bitmap mask = CreateBitmap(provider.GetSource(), ResampleMode.SoftMask, resolution, null, null, null, color, 1f, false, false, skipPixels, out maskCoverage, image);
                    softMask = RenderFactory.fgbg(surface, mask, provider.GetValues());
                }
                else if (indices != null)
                {
                    // An index mask is built directly from the integer indices, without decoding a
                    // bitmap.
                    indexMask = RenderFactory.fgbh(surface, indices.GetIndices());
                }
            }
            int bitsPerComponent = image.__nb3fb8c73d911539f7a7041c3().__na3af4b25afd9c21d4072bfd9();
            int softMaskValue = 0;
            // softMaskValue stays 0 unless the image reports the string-table key and
            // __nb222a10a907aaaac9377ee90 returns a value.
            if (image.__ncb96b0c51307fa5c54b39cd1(StringTable2.GetString2(2121717840)) && image.__nb222a10a907aaaac9377ee90() != null)
            {
                softMaskValue = image.__nb222a10a907aaaac9377ee90().__na3af4b25afd9c21d4072bfd9();
            }
            // An alpha below 1 counts as a mask even when no mask source exists. For example,
            // alpha 0.5 with no mask sets hasMask, which leads to the masked mode choice and
            // blocks the direct decode at the image's own method.
            bool hasMask = stencilMask != null || softMask != null || indexMask != null || alpha < 1f;
            ResampleMode mode;
            // The mode is chosen in priority order: a stencil mask or the image's
            // __nd474cf683e3db89432063f65 flag gives fsci, then a soft mask gives fscj, then an
            // index mask gives fsck, and otherwise fscl. fsch is used when masks are off or none
            // of the conditions hold.
            if (applyMasks &&
                (softMaskValue != 0 || hasMask || image.__nd474cf683e3db89432063f65() ||
                 useAlphaChannel && image.__nb86060211b13baf5eac9701f() is ColorIndexedImage))
            {
                if (stencilMask != null || image.__nd474cf683e3db89432063f65())
                {
                    mode = ColorSpaceFactory.fsci(image.__nb86060211b13baf5eac9701f(), bitsPerComponent);
                }
                else if (softMask != null)
                {
                    mode = ColorSpaceFactory.fscj(image.__nb86060211b13baf5eac9701f(), bitsPerComponent);
                }
                else if (indexMask != null)
                {
                    mode = ColorSpaceFactory.fsck(image.__nb86060211b13baf5eac9701f(), bitsPerComponent);
                }
                else
                {
                    mode = ColorSpaceFactory.fscl(image.__nb86060211b13baf5eac9701f(), bitsPerComponent);
                }
            }
            else
            {
                mode = ColorSpaceFactory.fsch(image.__nb86060211b13baf5eac9701f(), bitsPerComponent);
            }
            renderLock.__n1c662b567d6a5f2a1b382101();
            Bitmap bitmap = null;
            // The image's own bitmap is used only when its flag allows it and there is no mask. An
            // ArgumentException or OverflowException marks a failure, and only Grayscale mode then
            // tries CreateGrayscaleBitmap.
            if (image.__na550a28945f89ff68287c733() && !hasMask)
            {
                bool failed = false;
                try
                {
                    bitmap = image.__neb4601b36c6d874aac000c98();
                }
                catch (ArgumentException)
                {
                    failed = true;
                }
                catch (OverflowException)
                {
                    failed = true;
                }
                if (failed && mode == ResampleMode.Grayscale)
                {
                    bitmap = CreateGrayscaleBitmap(image);
                }
            }
            // This generic decode runs whenever the steps above leave the bitmap null, including a
            // failure outside Grayscale mode and a grayscale fallback that returns null.
            if (bitmap == null)
            {
                bitmap = CreateBitmap(image, mode, resolution, stencilMask, softMask, indexMask, color, alpha, hasSoftMask, useAlphaChannel, skipPixels, out coverage, null);
            }
            result = bitmap;
        }
        finally
        {
            // The stencil and soft masks are disposed after the bitmap is built, whether or not
            // decoding succeeded.
            if (stencilMask != null)
            {
                stencilMask.Dispose();
            }
            if (softMask != null)
            {
                softMask.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Создать битовую карту. Длина и ширина в пикселях.
    /// </summary>
    private static Bitmap CreateBitmap(
            IPageImageSource image,
            ResampleMode mode,
            int resolution,
            IReaderSource stencilMask,
            IMatrixSource2 softMask,
            IReaderWriter indexMask,
            RgbColor color,
            float alpha,
            bool hasSoftMask,
            bool useAlphaChannel,
            bool skipPixels,
            out double coverage,
            IPageImageSource maskImage)
    {
        int width;
        int height;
        // The image must be a PageObject to find its document's lock, and later an ImageBase for
        // fscg. Another type throws InvalidCastException.
        ProcessingLock processingLock = ProcessingLock.ddkw(((PageObject)image).__nd973607fa88b253478477485());
        // With a mask, each side is the larger of the image's and the mask's size, so both fit in
        // the target. For example, a 100 by 50 image with a 200 by 100 soft mask gives 200 by 100.
        if (softMask != null)
        {
            width = Math.Max(image.__n95e6add060078b93c7aa7bb8().__na3af4b25afd9c21d4072bfd9(), softMask.GetMatrix().__n95e6add060078b93c7aa7bb8());
            height = Math.Max(image.__n6ac0b89e15a7808ee3e144ad().__na3af4b25afd9c21d4072bfd9(), softMask.GetMatrix().__n6ac0b89e15a7808ee3e144ad());
        }
        else if (stencilMask != null)
        {
            width = Math.Max(image.__n95e6add060078b93c7aa7bb8().__na3af4b25afd9c21d4072bfd9(), stencilMask.GetReader().__n95e6add060078b93c7aa7bb8());
            height = Math.Max(image.__n6ac0b89e15a7808ee3e144ad().__na3af4b25afd9c21d4072bfd9(), stencilMask.GetReader().__n6ac0b89e15a7808ee3e144ad());
        }
        else
        {
            width = image.__n95e6add060078b93c7aa7bb8().__na3af4b25afd9c21d4072bfd9();
            height = image.__n6ac0b89e15a7808ee3e144ad().__na3af4b25afd9c21d4072bfd9();
            if (maskImage != null)
            {
                width = Math.Max(maskImage.__n95e6add060078b93c7aa7bb8().__na3af4b25afd9c21d4072bfd9(), width);
                height = Math.Max(maskImage.__n6ac0b89e15a7808ee3e144ad().__na3af4b25afd9c21d4072bfd9(), height);
            }
        }

        // A zero image width or height returns null with coverage 0, even when a mask supplies a
        // non-zero size.
        if (width == 0 && height == 0 ||
            (image.__n95e6add060078b93c7aa7bb8().__na3af4b25afd9c21d4072bfd9() == 0 ||
             image.__n6ac0b89e15a7808ee3e144ad().__na3af4b25afd9c21d4072bfd9() == 0))
        {
            coverage = 0d;
            return null;
        }

        // Images wider or taller than 10000 pixels raise ddki on the lock only for the ddle call.
        // ddle turns the size and the value 3 into the target width, height and scale.
        bool isLarge = width > 10000 || height > 10000;
        if (isLarge)
        {
            processingLock.ddki++;
        }

        int targetWidth;
        int targetHeight;
        float scale;
        processingLock.ddle(width, height, 3, out targetWidth, out targetHeight, out scale);

        if (isLarge)
        {
            processingLock.ddki--;
        }

        double scaleX = 1d;
        double scaleY = 1d;
        // A step is the source size divided by the target size. For example, 4000 source columns
        // over a 1000-pixel target give a step of 4, so target column 3 samples source column 12,
        // while a step of exactly 1 selects the unscaled readers.
        double columnStep = image.__n95e6add060078b93c7aa7bb8().__nb51c56a87f10d9c1ca4e9c7a() / targetWidth;
        double rowStep = image.__n6ac0b89e15a7808ee3e144ad().__nb51c56a87f10d9c1ca4e9c7a() / targetHeight;
        if (stencilMask != null)
        {
            // Mask scale factors relate the mask bitmap's size to the target and stay at 1 when
            // there is no stencil or soft mask.
            scaleX = (double)stencilMask.GetReader().__neae2947588a5eaf3fce4dc5e().Width / (double)targetWidth;
            scaleY = (double)stencilMask.GetReader().__neae2947588a5eaf3fce4dc5e().Height / (double)targetHeight;
        }
        else if (softMask != null)
        {
            scaleX = (double)softMask.GetMatrix().__neae2947588a5eaf3fce4dc5e().Width / (double)targetWidth;
            scaleY = (double)softMask.GetMatrix().__neae2947588a5eaf3fce4dc5e().Height / (double)targetHeight;
        }

        PixelWriter writer = ColorSpaceFactory.fscg(
                (ImageBase)image,
                mode,
                targetWidth,
                targetHeight,
                resolution,
                stencilMask,
                softMask,
                indexMask,
                hasSoftMask,
                scaleX,
                scaleY);
        // When the image's __nd474cf683e3db89432063f65 flag is set, an indexed writer is given the
        // background colour as its colour through ccaz.
        if (image.__nd474cf683e3db89432063f65() && writer is IndexedBitmap)
        {
            ((IndexedBitmap)writer).ccaz(Color.FromArgb((int)color.blym(), (int)color.blyn(), (int)color.blyo()));
        }

        if (writer is AlphaRenderer)
        {
            ((AlphaRenderer)writer).__na06e0b86cecea422c221be3a(alpha);
        }

        // When pixels are skipped, the writer's bitmap is returned unfilled and the coverage is
        // reported as 1.
        if (!skipPixels)
        {
            IndexedBitmap indexed = writer as IndexedBitmap;
            // The indexed readers are used only for an IndexedBitmap writer with a one-component
            // colour space and no alpha channel. Every other case goes through FillPixels.
            if (indexed != null &&
                image.__nb86060211b13baf5eac9701f().__n5ae9b3e17615226a612c2405() == 1 &&
                !useAlphaChannel)
            {
                ReadIndexed(image, rowStep, columnStep, indexed, out coverage);
            }
            else
            {
                FillPixels(image, useAlphaChannel, rowStep, columnStep, writer, out coverage);
            }
        }
        else
        {
            coverage = 1d;
        }

        // The result is the bitmap owned by the writer, whichever fill path ran.
        return writer.__neae2947588a5eaf3fce4dc5e();
    }

    /// <summary>
    /// Заполнить однокомпонентное изображение из входного потока.
    /// </summary>
    private static void ReadIndexed(IPageImageSource image, double rowStep, double columnStep, IndexedBitmap target, out double coverage)
    {
        // The reader is disposed by the using block. Steps of exactly 1 in both directions choose
        // the 8-pixel bit path, and anything else chooses sampling.
        using (IImageReader reader = PixelReaderFactory.dbma((ImageBase)image))
        {
            if (rowStep != 1d || columnStep != 1d)
            {
                ReadIndexedScaled(target, reader, rowStep, columnStep, out coverage);
                return;
            }
            ReadIndexedBits(target, reader, out coverage);
        }
    }

    /// <summary>
    /// Заполнить однокомпонентное изображение с масштабированием.
    /// </summary>
    private static void ReadIndexedScaled(IndexedBitmap target, IImageReader reader, double rowStep, double columnStep, out double coverage)
    {
        reader.Advance();
        // The pixel buffer holds one ushort for each component of the reader's source. sourceRow
        // -1 means no source row has been consumed yet.
        ushort[] pixel = new ushort[reader.GetSource().__n5ae9b3e17615226a612c2405()];
        int sourceRow = -1;
        ushort[] rowCache = null;
        bool repeatRow = false;
        target.LockBitmaps();
        // A row step below 1 means target rows repeat source rows, so the current row's pixels are
        // kept. With a step of 0.5, target rows 0 and 1 both map to source row 0, and row 1 is
        // copied from the cache.
        if (rowStep < 1d)
        {
            rowCache = new ushort[target.__n95e6add060078b93c7aa7bb8() * pixel.Length];
        }

        try
        {
            int height = target.GetHeight();
            int width = target.__n95e6add060078b93c7aa7bb8();
            for (int row = 0; row < height; row++)
            {
                byte[] rowBytes;
                byte[] alphaBytes;
                target.__n74e6ccac5e33bc9ba3e90950(row, out rowBytes, out alphaBytes);
                // The source row is the target row times the step, truncated. When it is ahead of
                // the current one, the counter moves once and Rewind is called for each further
                // row passed. When it is not ahead, the row is treated as a repeat.
                int targetSourceRow = (int)(row * rowStep);
                if (sourceRow < targetSourceRow)
                {
                    sourceRow++;
                    while (sourceRow < targetSourceRow)
                    {
                        sourceRow++;
                        reader.Rewind();
                    }
                }
                else
                {
                    repeatRow = true;
                }

                int sourceColumn = -1;
                try
                {
                    for (int column = 0; column < width; column++)
                    {
                        // Source pixels are read until the counter reaches the mapped column, so
                        // with a step of 2, target column 3 reads source columns 5 and 6 and keeps
                        // 6. With a step below 1, neighbouring columns map to the same source
                        // column and the previous pixel is reused without a read.
                        int targetSourceColumn = (int)(column * columnStep);
                        if (!repeatRow)
                        {
                            while (sourceColumn < targetSourceColumn)
                            {
                                sourceColumn++;
                                reader.ReadPixels(pixel);
                            }

                            if (rowCache != null)
                            {
                                for (int component = 0; component < pixel.Length; component++)
                                {
                                    rowCache[column * pixel.Length + component] = pixel[component];
                                }
                            }
                        }
                        else if (rowCache != null)
                        {
                            for (int component = 0; component < pixel.Length; component++)
                            {
                                pixel[component] = rowCache[column * pixel.Length + component];
                            }
                        }

                        // ccba writes the current pixel's components into this row's colour and
                        // alpha buffers.
                        target.ccba(column, pixel, rowBytes, alphaBytes);
                    }
                }
                finally
                {
                    // The row is finished in a finally, so SkipRow and WriteRow run for each row
                    // even when reading fails partway through.
                    reader.SkipRow();
                    target.WriteRow(rowBytes);
                }

                repeatRow = false;
            }
        }
        finally
        {
            // Coverage is the writer's GetOffset count divided by its width times its height. For
            // example, 2500 counted on a 100 by 100 target gives 0.25.
            long pixelCount = target.__n95e6add060078b93c7aa7bb8() * target.GetHeight();
            coverage = (double)target.GetOffset() / (double)pixelCount;
            target.UnlockBitmaps();
        }
    }

    /// <summary>
    /// Заполнить однокомпонентное изображение без масштабирования, по восемь пикселей.
    /// </summary>
    private static void ReadIndexedBits(IndexedBitmap target, IImageReader reader, out double coverage)
    {
        reader.Advance();
        target.LockBitmaps();
        try
        {
            int height = target.GetHeight();
            int width = target.__n95e6add060078b93c7aa7bb8();
            for (int row = 0; row < height; row++)
            {
                byte[] rowBytes;
                byte[] alphaBytes;
                target.__n74e6ccac5e33bc9ba3e90950(row, out rowBytes, out alphaBytes);
                try
                {
                    // Each call returns a byte of up to eight pixels with a first position and a
                    // count, and flue writes them at the current column. For example, a width of
                    // 20 takes three calls, at columns 0, 8 and 16.
                    for (int column = 0; column < width; column += 8)
                    {
                        int first;
                        int count;
                        byte bits = reader.__n2c0adbd852b4de80052b4788(out first, out count);
                        target.flue(bits, first, count, column, rowBytes, alphaBytes);
                    }
                }
                finally
                {
                    reader.SkipRow();
                    target.WriteRow(rowBytes);
                }
            }
        }
        finally
        {
            // Computed the same way as in the scaled path: GetOffset over the pixel area, set in
            // the finally before the bitmaps are unlocked.
            long pixelCount = target.__n95e6add060078b93c7aa7bb8() * target.GetHeight();
            coverage = (double)target.GetOffset() / (double)pixelCount;
            target.UnlockBitmaps();
        }
    }

    /// <summary>
    /// Заполнить изображение из входного потока.
    /// </summary>
    private static void FillPixels(IPageImageSource image, bool useAlphaChannel, double rowStep, double columnStep, PixelWriter writer, out double coverage)
    {
        // Coverage starts at 0 and done stays false unless the whole-image decode below completes
        // with a bitmap.
        coverage = 0d;
        bool done = false;
        // JPEG 2000 data is decoded whole through SelneNo, but only when there is no mask,
        // no RasterMarker colour space and no value from __n3af7bc872e85902244bbb936. Any
        // exception on this path falls back to the generic pixel reader below.
        if (image.__ncb96b0c51307fa5c54b39cd1(StringTable2.GetString2(2121717840)) &&
            image.__n35d0d25ba2d34dde77d17870() == null &&
            !(image.__nb86060211b13baf5eac9701f() is RasterMarker) &&
            image.__n3af7bc872e85902244bbb936() == null)
        {
            try
            {
                Jpeg2000Encoder encoder = new Jpeg2000Encoder(
                        ((ImageBase)image).__ne6bc042ffe329aa5c8fc2351().__n27ebba56b5cf951dc08231c9(),
                        DraneZo.ImageFilterType.Jpeg2000);
                try
                {
                    writer.SetBitmap(((SelneNo.RasterImage)encoder.dypk()).ToBitmap());
                    if (writer.__neae2947588a5eaf3fce4dc5e() != null)
                    {
                        int width = writer.__neae2947588a5eaf3fce4dc5e().Width;
                        int height = writer.__neae2947588a5eaf3fce4dc5e().Height;
                        long pixelCount = width * height;
                        long inkedPixels = 0L;
                        Rectangle bounds = new Rectangle(0, 0, width, height);
                        BitmapData data = writer.__neae2947588a5eaf3fce4dc5e().LockBits(
                                bounds,
                                ImageLockMode.ReadWrite,
                                writer.__neae2947588a5eaf3fce4dc5e().PixelFormat);
                        try
                        {
                            // The locked bitmap is copied into a managed array so its bytes can be
                            // examined without unsafe code.
                            byte[] bytes = new byte[data.Height * data.Stride];
                            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                            for (int row = 0; row < height; row++)
                            {
                                int offset = row * data.Stride;
                                // Each row is walked three bytes at a time across its stride. A
                                // group counts as inked unless all three bytes are 255: for
                                // example, (255, 255, 254) ANDs to 254 and is counted.
                                for (int column = 0; column <= data.Stride - 3; column += 3)
                                {
                                    if ((bytes[offset++] & bytes[offset++] & bytes[offset++]) != 255)
                                    {
                                        inkedPixels++;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            writer.__neae2947588a5eaf3fce4dc5e().UnlockBits(data);
                        }

                        // The count is stored on the writer, so its GetOffset value agrees with
                        // the coverage computed here.
                        writer.SetOffset(inkedPixels);
                        coverage = (double)inkedPixels / (double)pixelCount;
                        done = true;
                    }
                }
                finally
                {
                    ((IDisposable)encoder).Dispose();
                }
            }
            catch (Exception)
            {
                done = false;
            }
        }

        if (!done)
        {
            IImageReader reader = PixelReaderFactory.dbma((ImageBase)image);
            try
            {
                // Scaling is checked before alpha because FillScaled handles the alpha channel
                // itself. Alpha here requires both the flag and a ColorIndexedImage colour space.
                bool isScaled = rowStep != 1d || columnStep != 1d;
                bool hasAlpha = useAlphaChannel && image.__nb86060211b13baf5eac9701f() is ColorIndexedImage;
                if (isScaled)
                {
                    FillScaled(image, hasAlpha, rowStep, columnStep, writer, reader, out coverage);
                    return;
                }
                if (hasAlpha)
                {
                    FillWithAlpha(image, writer, reader, out coverage);
                    return;
                }
                FillDirect(image, writer, reader, out coverage);
            }
            finally
            {
                // The reader is disposed in the finally whichever fill helper ran or threw.
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Заполнить изображение с масштабированием.
    /// </summary>
    private static void FillScaled(IPageImageSource image, bool hasAlpha, double rowStep, double columnStep, PixelWriter writer, IImageReader reader, out double coverage)
    {
        reader.Advance();
        // The buffer size comes from the image's bzrg value. The row mapping and caching follow
        // the same rules as ReadIndexedScaled.
        ushort[] pixel = new ushort[((ImageBase)image).bzrg()];
        int sourceRow = -1;
        ushort[] rowCache = null;
        bool repeatRow = false;
        writer.LockBitmaps();
        if (rowStep < 1d)
        {
            rowCache = new ushort[writer.__n95e6add060078b93c7aa7bb8() * pixel.Length];
        }

        try
        {
            int height = writer.GetHeight();
            int width = writer.__n95e6add060078b93c7aa7bb8();
            for (int row = 0; row < height; row++)
            {
                byte[] rowBytes;
                byte[] alphaBytes;
                writer.__n74e6ccac5e33bc9ba3e90950(row, out rowBytes, out alphaBytes);
                // Source rows are mapped by truncating the target row times the step. A mapped row
                // that is not ahead of the last one read reuses the cached pixels when a cache
                // exists.
                int targetSourceRow = (int)(row * rowStep);
                if (sourceRow < targetSourceRow)
                {
                    sourceRow++;
                    while (sourceRow < targetSourceRow)
                    {
                        sourceRow++;
                        reader.Rewind();
                    }
                }
                else
                {
                    repeatRow = true;
                }

                int sourceColumn = -1;
                for (int column = 0; column < width; column++)
                {
                    int targetSourceColumn = (int)(column * columnStep);
                    if (!repeatRow)
                    {
                        while (sourceColumn < targetSourceColumn)
                        {
                            sourceColumn++;
                            reader.ReadPixels(pixel);
                        }

                        if (rowCache != null)
                        {
                            for (int component = 0; component < pixel.Length; component++)
                            {
                                rowCache[column * pixel.Length + component] = pixel[component];
                            }
                        }
                    }
                    else if (rowCache != null)
                    {
                        for (int component = 0; component < pixel.Length; component++)
                        {
                            pixel[component] = rowCache[column * pixel.Length + component];
                        }
                    }

                    // With an alpha channel, the first component divided by 255 becomes the
                    // writer's alpha and is then replaced by 255 before decoding. For example, 128
                    // gives an alpha of about 0.502.
                    if (hasAlpha)
                    {
                        ((AlphaRenderer)writer).__na06e0b86cecea422c221be3a(pixel[0] / 255f);
                        pixel[0] = 255;
                        writer.DecodeRow(column, pixel, rowBytes, alphaBytes);
                    }
                    else
                    {
                        writer.DecodeRow(column, pixel, rowBytes, alphaBytes);
                    }
                }

                // Unlike the indexed readers, these calls are not in a finally, so a failure
                // inside a row leaves that row unwritten.
                reader.SkipRow();
                writer.WriteRow(rowBytes);
                repeatRow = false;
            }
        }
        finally
        {
            // Coverage is the writer's GetOffset count divided by the target area.
            long pixelCount = writer.__n95e6add060078b93c7aa7bb8() * writer.GetHeight();
            coverage = (double)writer.GetOffset() / (double)pixelCount;
            writer.UnlockBitmaps();
        }
    }

    /// <summary>
    /// Заполнить изображение с альфа-каналом без масштабирования.
    /// </summary>
    private static void FillWithAlpha(IPageImageSource image, PixelWriter writer, IImageReader reader, out double coverage)
    {
        reader.Advance();
        ushort[] pixel = new ushort[((ImageBase)image).bzrg()];
        writer.LockBitmaps();
        try
        {
            int height = writer.GetHeight();
            int width = writer.__n95e6add060078b93c7aa7bb8();
            for (int row = 0; row < height; row++)
            {
                byte[] rowBytes;
                byte[] alphaBytes;
                writer.__n74e6ccac5e33bc9ba3e90950(row, out rowBytes, out alphaBytes);
                try
                {
                    for (int column = 0; column < width; column++)
                    {
                        // One source pixel is read per target pixel. Its first component sets the
                        // writer's alpha for that pixel before being overwritten with 255.
                        reader.ReadPixels(pixel);
                        ((AlphaRenderer)writer).__na06e0b86cecea422c221be3a(pixel[0] / 255f);
                        pixel[0] = 255;
                        writer.DecodeRow(column, pixel, rowBytes, alphaBytes);
                    }
                }
                finally
                {
                    // The row is completed in a finally, so SkipRow and WriteRow still run when a
                    // read throws.
                    reader.SkipRow();
                    writer.WriteRow(rowBytes);
                }
            }
        }
        finally
        {
            // Coverage is the ratio of the writer's counted pixels to the width times height.
            long pixelCount = writer.__n95e6add060078b93c7aa7bb8() * writer.GetHeight();
            coverage = (double)writer.GetOffset() / (double)pixelCount;
            writer.UnlockBitmaps();
        }
    }

    /// <summary>
    /// Заполнить изображение без масштабирования.
    /// </summary>
    private static void FillDirect(IPageImageSource image, PixelWriter writer, IImageReader reader, out double coverage)
    {
        reader.Advance();
        ushort[] pixel = new ushort[((ImageBase)image).bzrg()];
        writer.LockBitmaps();
        try
        {
            int height = writer.GetHeight();
            int width = writer.__n95e6add060078b93c7aa7bb8();
            for (int row = 0; row < height; row++)
            {
                byte[] rowBytes;
                byte[] alphaBytes;
                writer.__n74e6ccac5e33bc9ba3e90950(row, out rowBytes, out alphaBytes);
                for (int column = 0; column < width; column++)
                {
                    // One read per target pixel, with no mapping, because this path is only chosen
                    // when both steps are exactly 1.
                    reader.ReadPixels(pixel);
                    writer.DecodeRow(column, pixel, rowBytes, alphaBytes);
                }

                reader.SkipRow();
                writer.WriteRow(rowBytes);
            }
        }
        finally
        {
            // Coverage is the ratio of GetOffset to the target area, computed before the bitmaps
            // are unlocked.
            long pixelCount = writer.__n95e6add060078b93c7aa7bb8() * writer.GetHeight();
            coverage = (double)writer.GetOffset() / (double)pixelCount;
            writer.UnlockBitmaps();
        }
    }

    /// <summary>
    /// Создать изображение в оттенках серого из байтов потока.
    /// </summary>
    private static Bitmap CreateGrayscaleBitmap(IPageImageSource image)
    {
        Bitmap bitmap = null;
        // Only a MemoryStream is handled. Any other stream type leaves the bitmap null, and
        // RenderBitmap then falls back to CreateBitmap.
        MemoryStream stream =
                image.__n379f7bc7d25a7f89617abfba().__ne6bc042ffe329aa5c8fc2351().__n27ebba56b5cf951dc08231c9() as MemoryStream;

        if (stream != null)
        {
            int width = image.__n95e6add060078b93c7aa7bb8().__na3af4b25afd9c21d4072bfd9();
            int height = image.__n6ac0b89e15a7808ee3e144ad().__na3af4b25afd9c21d4072bfd9();
            byte[] source = stream.ToArray();
            // The data must hold at least one byte per pixel, checked in long arithmetic. For
            // example, a 10 by 10 image needs 100 bytes, and a non-positive size also returns
            // null.
            if (width <= 0 || height <= 0 || (long)width * height > source.Length)
            {
                return null;
            }

            int pixelCount = width * height;
            bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            ColorPalette palette = bitmap.Palette;
            // The palette is filled only when the pixel format provides entries.
            if (palette.Entries.Length != 0)
            {
                for (int index = 0; index < 256; index++)
                {
                    palette.Entries[index] = Color.FromArgb(255, index, index, index);
                }

                bitmap.Palette = palette;
            }

            Rectangle bounds = new Rectangle(0, 0, width, height);
            BitmapData data = bitmap.LockBits(bounds, ImageLockMode.WriteOnly, bitmap.PixelFormat);
            IntPtr scan0 = data.Scan0;
            int byteCount = data.Stride * bitmap.Height;
            byte[] pixels = new byte[byteCount];
            int offset = 0;

            // Each source byte becomes one opaque grey pixel, written as blue, green, red and
            // alpha in that order. For example, 0x80 gives grey 128 with alpha 255.
            for (int i = 0; i < pixelCount; i++)
            {
                byte value = source[i];
                pixels[offset++] = value;
                pixels[offset++] = value;
                pixels[offset++] = value;
                pixels[offset++] = 255;
            }

            // The filled buffer is copied over the locked region, and the bitmap is unlocked
            // before it is returned.
            Marshal.Copy(pixels, 0, scan0, byteCount);
            bitmap.UnlockBits(data);
        }

        return bitmap;
    }

    /// <summary>
    /// Создаёт оператор для содержимого страницы.
    /// </summary>
    public override DraneZo.Operator CreateOperator(int index)
    {
        return new DraneZo.Operators.Do(index, this);
    }

    /// <summary>
    /// Добавляет в поток текст атрибутов рисуемого объекта.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
        // The text is the resource name, a space, and then the base class text returned by
        // __nfc9bc529b3d32bb19f26af2d.
        builder.Append(GetXObjectName()).Append(' ');
        builder.Append(__nfc9bc529b3d32bb19f26af2d());
    }
}
