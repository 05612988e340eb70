/*
 * Rasterizes a pattern element into a picture for an edit session. ComputeViewport derives the
 * pattern rectangle from the element's x, y, width and height lengths according to PatternUnits().
 * Rasterize renders the element's tree into a memory stream sized to that rectangle, then wraps
 * the bytes in a picture whose transform places, transforms and scales it. The attribute accessors
 * read values under the same string-table keys that CreateAttributeMap registers. AccessorCache
 * keeps the getter delegates in static fields so they are reused once created, and RenderState
 * carries the document that the thread flag is keyed on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;

internal sealed class SvgImageRasterizer : SvgElementHandler<PatternElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override ContentType ContentKind()
    {
        return ContentType.Image;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ContentType ResultKind()
    {
        return ContentType.Image;
    }

    /// <summary>
    /// Returns null when the viewport has zero width or height, which includes any PatternUnits()
    /// value other than 1 or 2, because ComputeViewport then leaves the rectangle empty. Otherwise
    /// nested finally blocks dispose the stream, renderer, document, flag scope, tree and device in
    /// reverse order of creation.
    /// </summary>
    public override IControllerProvider Rasterize(
        IEditSession session,
        float opacity,
        CancellationToken cancellationToken)
    {
        RectangleF viewport = this.ComputeViewport(session);
        if (viewport.Width == 0.0 || viewport.Height == 0.0)
            return null;
        DocumentSource2 source = new DocumentSource2();
        // The horizontal resolution comes from the session's start point and the vertical
        // resolution from its end point. The same two points supply the x and y DPI used below to
        // size the picture.
        source.SetVerticalResolution(session.GetEndPoint());
        source.SetHorizontalResolution(session.GetStartPoint());
        MemoryStream output = new MemoryStream();
        try
        {
            PathRenderer renderer = new PathRenderer(source, output);
            try
            {
                SvgImageRasterizer.RenderState state = new SvgImageRasterizer.RenderState();
                // Document must be assigned before the flag scope is created, because
                // RenderState's getter and setter read the owner key through it.
                state.Document = IStream.Create(renderer.GetContext(), this.GetElement().OwnerDocument);
                try
                {
                    // The scope receives the flag's getter and setter together with the value
                    // true. It is disposed once the tree has been rendered, before the output
                    // bytes are read.
                    FlagScope<bool> flagScope = new FlagScope<bool>(new Func<bool>(state.GetFlag), new Action<bool>(state.SetFlag), true);
                    try
                    {
                        RenderTree tree = state.Document.GetRenderer().BuildTree((IResource) this.GetElement(), session, true, cancellationToken);
                        try
                        {
                            OutputDevice device = OutputDevice.Create(renderer, this.GetElement().OwnerDocument);
                            try
                            {
                                // Width and height are truncated to whole pixels here, so a
                                // viewport 10.7 wide gives a 10-pixel group, whereas the picture
                                // size computed below is rounded.
                                RasterGroup group = new RasterGroup(new PixelSize((int) viewport.Width, (int) viewport.Height));
                                // Taking index 0 until the tree is empty moves every top-level
                                // child into the group in its original order. The group is then
                                // added back as the tree's only child, so rendering goes through
                                // the viewport-sized group.
                                while (tree.Count() != 0)
                                {
                                    RenderableElement child = tree[0];
                                    group.Add(child);
                                    tree.Remove(child);
                                }
                                tree.Add(group);
                                tree.Render(device, cancellationToken);
                            }
                            finally
                            {
                                if (device != null)
                                    ((IDisposable) device).Dispose();
                            }
                        }
                        finally
                        {
                            if (tree != null)
                                ((IDisposable) tree).Dispose();
                        }
                    }
                    finally
                    {
                        ((IDisposable) flagScope).Dispose();
                    }
                    // ToArray copies the buffer, so the picture keeps its data after the stream is
                    // disposed in the outermost finally.
                    byte[] array = output.ToArray();
                    // Pixel size is the viewport in 96-per-inch units scaled by the session DPI
                    // and rounded, and dpiX and dpiY recover the effective DPI from that rounded
                    // size. For example, DPI 150 and width 10 give 15.625, rounded to 16 pixels,
                    // so dpiX is 16 / 10 * 96 = 153.6.
                    int pixelWidth = (int) Math.Round(session.GetStartPoint().GetValue(Currency.Dpi) / 96.0 * viewport.Width);
                    int pixelHeight = (int) Math.Round(session.GetEndPoint().GetValue(Currency.Dpi) / 96.0 * viewport.Height);
                    float dpiX = (float) pixelWidth / viewport.Width * 96f;
                    float dpiY = (float) pixelHeight / viewport.Height * 96f;
                    // Multiplying by 72 over the effective DPI converts pixels to 72-per-inch
                    // units. At DPI 192 and width 100 the picture has 200 pixels and a scale of
                    // 0.375, giving 75 units, which equals 100 * 72 / 96.
                    float scaleX = 72f / dpiX;
                    float scaleY = 72f / dpiY;
                    IPictureSource picture = session.GetBookmark().CreatePicture(array);
                    picture.SetOpacity(opacity);
                    picture.SetDocument(session.GetBookmark().GetDocument());
                    // The viewport offset is applied only when no ViewBoxValue is found under the
                    // key that ViewBox() reads.
                    if (this.FindAttribute<ViewBoxValue>(StringTable.GetString(391344745)) == null)
                        picture.GetTransform().Translate(viewport.X, viewport.Y);
                    // In mode 2 the picture is also shifted to the selection's top-left corner,
                    // which matches ComputeViewport scaling by the selection bounds in that mode.
                    if (this.PatternUnits() == 2)
                        picture.GetTransform().Translate(session.GetSelectionRange().GetBounds().X, session.GetSelectionRange().GetBounds().Y);
                    // Pattern transforms are applied in list order, after the translations and
                    // before the DPI scale, so changing this order moves where the picture lands.
                    foreach (TransformItem item in this.Transforms())
                        picture.GetTransform().Multiply(MatrixUtil.Converter.ToMatrix(item.Matrix));
                    picture.GetTransform().Scale(scaleX, scaleY);
                    // Both offsets are snapped only after every transform has been applied, so the
                    // final placement is the one adjusted.
                    picture.GetTransform().SetOffsetX(MathUtil.Snap(picture.GetTransform().GetOffsetX()));
                    picture.GetTransform().SetOffsetY(MathUtil.Snap(picture.GetTransform().GetOffsetY()));
                    // A full garbage collection runs on every call that reaches this point, before
                    // the picture is returned.
                    GC.Collect();
                    return picture;
                }
                finally
                {
                    if (state.Document != null)
                        ((IDisposable) state.Document).Dispose();
                }
            }
            finally
            {
                ((IDisposable) renderer).Dispose();
            }
        }
        finally
        {
            ((IDisposable) output).Dispose();
        }
    }

    /// <summary>
    /// Maps each attribute key to a getter for the matching property of a PatternElement. Every
    /// getter is created on first use and stored in an AccessorCache static field, so later maps
    /// reuse the same delegate instances. The keys are the same string-table ids that accessors
    /// such as XLength() and ViewBox() read.
    /// </summary>
    protected override Dictionary<string, Func<PatternElement, AnimatedProperty>> CreateAttributeMap()
    {
        Dictionary<string, Func<PatternElement, AnimatedProperty>> dictionary = new Dictionary<string, Func<PatternElement, AnimatedProperty>>();
        Func<PatternElement, AnimatedProperty> xGetter = SvgImageRasterizer.AccessorCache.XGetter;
        if (xGetter == null)
        {
            xGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetX);
            SvgImageRasterizer.AccessorCache.XGetter = xGetter;
        }
        dictionary.Add(StringTable.GetString(391542985), xGetter);
        Func<PatternElement, AnimatedProperty> yGetter = SvgImageRasterizer.AccessorCache.YGetter;
        if (yGetter == null)
        {
            // Y is the only getter built from a lambda; AccessorCache has no method for it.
            yGetter = new Func<PatternElement, AnimatedProperty>(element => element.Y);
            SvgImageRasterizer.AccessorCache.YGetter = yGetter;
        }
        dictionary.Add(StringTable.GetString(391542994), yGetter);
        Func<PatternElement, AnimatedProperty> widthGetter = SvgImageRasterizer.AccessorCache.WidthGetter;
        if (widthGetter == null)
        {
            widthGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetWidth);
            SvgImageRasterizer.AccessorCache.WidthGetter = widthGetter;
        }
        dictionary.Add(StringTable.GetString(391534576), widthGetter);
        // From here the same lazy caching is written inline: the static field is assigned only
        // while it is still null, and the stored delegate is what gets added.
        dictionary.Add(StringTable.GetString(391532576), SvgImageRasterizer.AccessorCache.HeightGetter ?? (SvgImageRasterizer.AccessorCache.HeightGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetHeight)));
        dictionary.Add(StringTable.GetString(391344745), SvgImageRasterizer.AccessorCache.ViewBoxGetter ?? (SvgImageRasterizer.AccessorCache.ViewBoxGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetViewBox)));
        dictionary.Add(StringTable.GetString(391342534), SvgImageRasterizer.AccessorCache.PreserveAspectRatioGetter ?? (SvgImageRasterizer.AccessorCache.PreserveAspectRatioGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetPreserveAspectRatio)));
        dictionary.Add(StringTable.GetString(391346877), SvgImageRasterizer.AccessorCache.PatternTransformGetter ?? (SvgImageRasterizer.AccessorCache.PatternTransformGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetPatternTransform)));
        dictionary.Add(StringTable.GetString(391346816), SvgImageRasterizer.AccessorCache.PatternUnitsGetter ?? (SvgImageRasterizer.AccessorCache.PatternUnitsGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetPatternUnits)));
        dictionary.Add(StringTable.GetString(391346839), SvgImageRasterizer.AccessorCache.PatternContentUnitsGetter ?? (SvgImageRasterizer.AccessorCache.PatternContentUnitsGetter = new Func<PatternElement, AnimatedProperty>(SvgImageRasterizer.AccessorCache.Instance.GetPatternContentUnits)));
        return dictionary;
    }

    /// <summary>
    /// Builds the pattern rectangle from the x, y, width and height lengths, and returns an empty
    /// rectangle for any PatternUnits() value other than 1 or 2. In both modes, a length whose
    /// UnitType is 2 is divided by 100 and multiplied by the selection bounds, so 50 on a selection
    /// 200 wide gives 100.
    /// </summary>
    public RectangleF ComputeViewport(IEditSession session)
    {
        RectangleF viewport = new RectangleF();
        // In mode 2 every length is scaled by the selection bounds, including lengths whose unit
        // type is not 2: their pixel value becomes the factor, so 0.25 on a selection 200 wide
        // gives 50. X and width scale by the bounds width, y and height by the bounds height.
        if (this.PatternUnits() == 2)
        {
            if (this.XLength().UnitType == 2)
            {
                float factor = this.XLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.X = factor * bounds.Width;
            }
            else
            {
                float factor = (float) LengthFactory.Create(this.XLength()).GetValue(Currency.Pixels);
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.X = factor * bounds.Width;
            }
            if (this.YLength().UnitType == 2)
            {
                float factor = this.YLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Y = factor * bounds.Height;
            }
            else
            {
                float factor = (float) LengthFactory.Create(this.YLength()).GetValue(Currency.Pixels);
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Y = factor * bounds.Height;
            }
            if (this.WidthLength().UnitType == 2)
            {
                float factor = this.WidthLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Width = factor * bounds.Width;
            }
            else
            {
                float factor = (float) LengthFactory.Create(this.WidthLength()).GetValue(Currency.Pixels);
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Width = factor * bounds.Width;
            }
            if (this.HeightLength().UnitType == 2)
            {
                float factor = this.HeightLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Height = factor * bounds.Height;
            }
            else
            {
                float factor = (float) LengthFactory.Create(this.HeightLength()).GetValue(Currency.Pixels);
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Height = factor * bounds.Height;
            }
        }
        else if (this.PatternUnits() == 1)
        {
            // In mode 1 only unit-type-2 lengths use the selection bounds; any other length is
            // taken directly as its pixel value.
            if (this.XLength().UnitType == 2)
            {
                float factor = this.XLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.X = factor * bounds.Width;
            }
            else
                viewport.X = (float) LengthFactory.Create(this.XLength()).GetValue(Currency.Pixels);
            if (this.YLength().UnitType == 2)
            {
                float factor = this.YLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Y = factor * bounds.Height;
            }
            else
                viewport.Y = (float) LengthFactory.Create(this.YLength()).GetValue(Currency.Pixels);
            if (this.WidthLength().UnitType == 2)
            {
                float factor = this.WidthLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Width = factor * bounds.Width;
            }
            else
                viewport.Width = (float) LengthFactory.Create(this.WidthLength()).GetValue(Currency.Pixels);
            if (this.HeightLength().UnitType == 2)
            {
                float factor = this.HeightLength().Value / 100f;
                RectangleF bounds = session.GetSelectionRange().GetBounds();
                viewport.Height = factor * bounds.Height;
            }
            else
                viewport.Height = (float) LengthFactory.Create(this.HeightLength()).GetValue(Currency.Pixels);
        }
        return viewport;
    }

    /// <summary>
    /// Each accessor returns the AnimVal of the attribute stored under the key that
    /// CreateAttributeMap registers for it.
    /// </summary>
    internal SvgLength XLength()
    {
        return this.GetAttribute<LengthValue>(StringTable.GetString(391542985)).AnimVal;
    }

    internal SvgLength YLength()
    {
        return this.GetAttribute<LengthValue>(StringTable.GetString(391542994)).AnimVal;
    }

    internal SvgLength WidthLength()
    {
        return this.GetAttribute<LengthValue>(StringTable.GetString(391534576)).AnimVal;
    }

    internal SvgLength HeightLength()
    {
        return this.GetAttribute<LengthValue>(StringTable.GetString(391532576)).AnimVal;
    }

    internal ViewBoxRect ViewBox()
    {
        return this.GetAttribute<ViewBoxValue>(StringTable.GetString(391344745)).AnimVal;
    }

    internal AspectRatio PreserveAspectRatio()
    {
        return this.GetAttribute<AspectRatioValue>(StringTable.GetString(391342534)).AnimVal;
    }

    internal TransformList Transforms()
    {
        return this.GetAttribute<TransformListValue>(StringTable.GetString(391346877)).AnimVal;
    }

    /// <summary>
    /// Rasterize and ComputeViewport compare this value with 1 and 2; any other value gives an
    /// empty viewport.
    /// </summary>
    internal ushort PatternUnits()
    {
        return this.GetAttribute<EnumValue>(StringTable.GetString(391346816)).AnimVal;
    }

    internal ushort PatternContentUnits()
    {
        return this.GetAttribute<EnumValue>(StringTable.GetString(391346839)).AnimVal;
    }

    /// <summary>
    /// Holds the shared getter delegates used by CreateAttributeMap. Instance is the single object
    /// whose methods back every getter except Y.
    /// </summary>
    [Serializable]
    private sealed class AccessorCache
    {
        public static Func<PatternElement, AnimatedProperty> XGetter;
        public static Func<PatternElement, AnimatedProperty> YGetter;
        public static Func<PatternElement, AnimatedProperty> WidthGetter;
        public static Func<PatternElement, AnimatedProperty> HeightGetter;
        public static Func<PatternElement, AnimatedProperty> ViewBoxGetter;
        public static Func<PatternElement, AnimatedProperty> PreserveAspectRatioGetter;
        public static Func<PatternElement, AnimatedProperty> PatternTransformGetter;
        public static Func<PatternElement, AnimatedProperty> PatternUnitsGetter;
        public static Func<PatternElement, AnimatedProperty> PatternContentUnitsGetter;
        public static readonly SvgImageRasterizer.AccessorCache Instance = new SvgImageRasterizer.AccessorCache();

        internal AnimatedProperty GetX(PatternElement element)
        {
            return element.X;
        }

        internal AnimatedProperty GetWidth(PatternElement element)
        {
            return element.Width;
        }

        internal AnimatedProperty GetHeight(PatternElement element)
        {
            return element.Height;
        }

        internal AnimatedProperty GetViewBox(PatternElement element)
        {
            return element.ViewBox;
        }

        internal AnimatedProperty GetPreserveAspectRatio(PatternElement element)
        {
            return element.PreserveAspectRatio;
        }

        internal AnimatedProperty GetPatternTransform(PatternElement element)
        {
            return element.PatternTransform;
        }

        internal AnimatedProperty GetPatternUnits(PatternElement element)
        {
            return element.PatternUnits;
        }

        internal AnimatedProperty GetPatternContentUnits(PatternElement element)
        {
            return element.PatternContentUnits;
        }
    }

    /// <summary>
    /// Carries the document created in Rasterize so the flag getter and setter can key
    /// ThreadFlags.Store by its owner. Both throw if Document is still null.
    /// </summary>
    private sealed class RenderState
    {
        public IStream Document;

        internal bool GetFlag()
        {
            return ThreadFlags.Store.Get(this.Document.GetOwner().GetKey());
        }

        internal void SetFlag(bool value)
        {
            ThreadFlags.Store.Set(this.Document.GetOwner().GetKey(), value);
        }
    }
}
