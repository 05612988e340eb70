/*
 * Converts colors from many color-space kinds into RGB byte colors, and turns pattern and shading
 * definitions into paint objects. TransformColor picks a VectorConverter routine based on the
 * source's root kind. ResolveColor wraps the resulting three RGB bytes in a ColorValue5, or, when
 * the target reports the Pattern kind, builds a tiling or shading paint instead.
 * ResolveCachedColor does the same for plain colors and tiling patterns but keeps each result in
 * ColorCache until ClearCache runs. Each shading builder gathers a bounding box, its functions, a
 * background color, an optional matrix and its geometry, and hands over EvaluateFunctionBased or
 * EvaluateGradient as the callback that turns function outputs back into RGB through
 * TransformColor.
 */
using System;
using System.Collections.Generic;

internal sealed class ColorResolver2 : IPathFactory
{
    #region Fields
    /// <summary>
    /// Memo written and read only by ResolveCachedColor, keyed by the source object itself, so hits
    /// depend on IDataSource2 equality. Entries stay until ClearCache is called.
    /// </summary>
    public DefaultValueDictionary<IDataSource2, IByteCursor> ColorCache = new DefaultValueDictionary<IDataSource2, IByteCursor>();
    #endregion
    #region Methods
    /// <summary>
    /// The result is a new converted color for every kind except DeviceRGB, where the input object
    /// is returned as is. Callers in this class cast the result to RgbColor3, so a DeviceRGB source
    /// must itself be an RgbColor3 for that cast to succeed.
    /// </summary>
    public IDataSource2 TransformColor(IDataSource2 type, IImageProcessor target)
    {
        RgbColor3 destcolor = new RgbColor3();
        // The source's root kind selects the case; the target is only cast to the converter type
        // that case needs.
        ColorSpaceKind srct = type.GetRoot();

        switch (srct)
        {
            case ColorSpaceKind.DeviceGray:
                destcolor = VectorConverter.VectorFromPoint((GrayColor)type);
                break;
            case ColorSpaceKind.DeviceRGB:
                return type;
            case ColorSpaceKind.DeviceCMYK:
                // Unlike the calibrated cases below, the CMYK case does not compare the target's
                // kind before casting it to CmykToRgbConverter.
                destcolor = VectorConverter.ReadVector((CmykColorSpace)type, (CmykToRgbConverter)target, false);
                break;
            case ColorSpaceKind.CalGray:
                // For these parameterized spaces the target supplies the conversion parameters, so
                // its GetFilter kind must match the source kind; a mismatch throws
                // ArgumentException before any conversion is tried.
                if (target.GetFilter() == ColorSpaceKind.CalGray)
                {
                    destcolor = VectorConverter.VectorFromVertex((CalGrayColorSpace)type, (CalGrayConverter)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118556));
                break;
            case ColorSpaceKind.CalRGB:
                if (target.GetFilter() == ColorSpaceKind.CalRGB)
                {
                    destcolor = VectorConverter.VectorFromBounds((RgbColorSpace)type, (CalRgbColorSpace)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118585));
                break;
            case ColorSpaceKind.Lab:
                if (target.GetFilter() == ColorSpaceKind.Lab)
                {
                    destcolor = VectorConverter.VectorFromPosition((LabPosition)type, (LabColorConverter)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118491));
                break;
            case ColorSpaceKind.ICCBased:
                if (target.GetFilter() == ColorSpaceKind.ICCBased)
                {
                    destcolor = VectorConverter.VectorFromEntity((ColorArrayValue)type, (IccProfileColorSpace)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118520));
                break;
            case ColorSpaceKind.Indexed:
                if (target.GetFilter() == ColorSpaceKind.Indexed)
                {
                    destcolor = VectorConverter.VectorFromSample((IndexedColorSpace)type, (SampledFunction)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118676));
                break;
            case ColorSpaceKind.Pattern:
                // Pattern sources have no single color to convert; they are turned into paints by
                // the Pattern branch of ResolveColor and ResolveCachedColor.
                throw new NotSupportedException(StringDecoder2.GetString(1581161601));
            case ColorSpaceKind.Separation:
                if (target.GetFilter() == ColorSpaceKind.Separation)
                {
                    destcolor = VectorConverter.VectorFromSampler((SeparationColorSpace)type, (SeparationColorSpace2)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118705));
                break;
            case ColorSpaceKind.DeviceN:
                if (target.GetFilter() == ColorSpaceKind.DeviceN)
                {
                    destcolor = VectorConverter.VectorFromHandle((DeviceNColorSpace)type, (DeviceNColorSpace2)target);
                }
                else
                    throw new ArgumentException(StringDecoder2.GetString(1581118639));
                break;
            // Unknown is rejected with NotImplementedException, while a value outside the listed
            // kinds reaches the default case and throws ArgumentOutOfRangeException.
            case ColorSpaceKind.Unknown:
                throw new NotImplementedException();
            default:
                throw new ArgumentOutOfRangeException();
        }
        return destcolor;
    }

    public void ClearCache()
    {
        ColorCache.Clear();
    }

    /// <summary>
    /// A cache hit returns the stored object itself, so repeated calls share one instance. For a
    /// tiling pattern, the renderer passed on the first call shapes the cached paint, and later
    /// calls get that same paint whatever renderer they pass. BoundObjectBase sources throw
    /// NotImplementedException here instead of going to the shading builders.
    /// </summary>
    public IByteCursor ResolveCachedColor(IDataSource2 type, IImageProcessor target, PageRenderer2 renderer = null)
    {
        if (ColorCache.ContainsKey(type))
        {
            return ColorCache[type];
        }

        // Any target kind other than Pattern means a plain color: it is converted to RGB and
        // wrapped.
        if (target.GetFilter() != ColorSpaceKind.Pattern)
        {
            var rgb = ((RgbColor3)TransformColor(type, target)).ToBytes();
            // ToBytes must yield exactly one byte per channel; any other length throws rather than
            // building a partial color.
            if (rgb.Length != 3)
            {
                throw new InvalidOperationException();
            }

            IByteCursor returnValue = new ColorValue5(rgb[0], rgb[1], rgb[2]);
            // The key is known to be absent because ContainsKey was checked above, so Add does not
            // hit a duplicate key on a single thread.
            this.ColorCache.Add(type, returnValue);
            return returnValue;
        }

        if (type is ShadingPattern)
        {
            IByteCursor returnValue = FromColoredTilling((ShadingPattern)type, renderer);
            ColorCache.Add(type, returnValue);
            return returnValue;
        }
        else if (type is BoundObjectBase)
        {
            throw new NotImplementedException();
        }
        else
            throw new ArgumentException(StringDecoder2.GetString(1581119304));
    }

    /// <summary>
    /// Same as the four-argument overload with RenderFlags2.None.
    /// </summary>
    public IByteCursor ResolveColor(IDataSource2 type, IImageProcessor target, PageRenderer2 renderer = null)
    {
        return ResolveColor(RenderFlags2.None, type, target, renderer);
    }

    /// <summary>
    /// Nothing is cached, so each call builds a new color or paint. A Pattern target sends
    /// ShadingPattern sources to the tiling renderer and BoundObjectBase sources to a builder
    /// chosen by shading kind; any other source throws ArgumentException.
    /// </summary>
    public IByteCursor ResolveColor(RenderFlags2 flags, IDataSource2 type, IImageProcessor target, PageRenderer2 renderer = null)
    {
        if (target.GetFilter() != ColorSpaceKind.Pattern)
        {
            var rgb = ((RgbColor3)TransformColor(type, target)).ToBytes();
            if (rgb.Length != 3)
            {
                throw new InvalidOperationException();
            }

            return new ColorValue5(rgb[0], rgb[1], rgb[2]);
        }

        if (type is ShadingPattern)
        {
            return FromColoredTilling((ShadingPattern)type, renderer);
        }

        if (type is BoundObjectBase)
        {
            var shading = (BoundObjectBase)type;
            // LatticeFormGouraud and CoonsPatch throw NotImplementedException. A kind not listed
            // here falls out of the switch and throws ArgumentOutOfRangeException below.
            switch (shading.GetContainerKind())
            {
                case ShadingType2.FunctionBased:
                    return FromFunctionBasedShading(shading, renderer);
                case ShadingType2.Axial:
                    return FromAxialShading(shading, renderer);
                case ShadingType2.Radial:
                    return FromRadialShading(shading, renderer);
                case ShadingType2.FreeFormGouraud:
                    return FromFreeFormGourandShaded(shading, renderer);
                case ShadingType2.LatticeFormGouraud:
                    throw new NotImplementedException();
                case ShadingType2.CoonsPatch:
                    throw new NotImplementedException();
                case ShadingType2.TensorProductPatch:
                    return FromTensorProductMesh(shading, renderer);
            }
            throw new ArgumentOutOfRangeException();
        }

        throw new ArgumentException(StringDecoder2.GetString(1581119304));
    }

    /// <summary>
    /// The bounds rectangle keeps the box's left and top and uses absolute differences for its
    /// size. For example, left 100 and right 20 give a width of 80 while left stays 100. A missing
    /// box gives an all-zero rectangle.
    /// </summary>
    private IByteCursor FromFunctionBasedShading(BoundObjectBase pattern, PageRenderer2 renderer)
    {
        var shading = (RangeSelector)pattern.GetWrapper().ResolveElement();
        var bbox = shading.GetBBox();
        IBox4 bounds;
        if (bbox != null)
        {
            var left = (float)bbox.GetLeft();
            var top = (float)bbox.GetTop();
            var width = (float)Math.Abs(bbox.GetRight() - bbox.GetLeft());
            var height = (float)Math.Abs(bbox.GetBottom() - bbox.GetTop());
            bounds = ObjectFactory6.CreateColor(left, top, width, height, RenderFlags2.None);
        }
        else
        {
            bounds = ObjectFactory6.CreateColor(0f, 0f, 0f, 0f, RenderFlags2.None);
        }

        // This paint's callback receives both x and y, unlike the one-parameter gradient callbacks
        // used by the other builders.
        var handler = new EvaluationHandler(EvaluateFunctionBased);
        var inputs = shading.GetInputs();
        // The functions are copied into a plain object array because the paint factories and
        // callbacks take object[].
        var functions = new object[inputs.Length];
        for (int i = 0; i < functions.Length; i++)
        {
            functions[i] = inputs[i];
        }

        double[] domain = shading.GetBounds();
        var data = shading.GetData();
        // The shading matrix is built from the first six data entries, so the data array needs at
        // least six numbers or indexing throws.
        IMatrix matrix = ObjectFactory6.CreateStyleFromBounds(data[0].GetSm().FloatValue(), data[1].GetSm().FloatValue(),
            data[2].GetSm().FloatValue(), data[3].GetSm().FloatValue(), data[4].GetSm().FloatValue(), data[5].GetSm().FloatValue(),
            RenderFlags2.None);

        // When the shading has no color space of its own, GetDecodeParms on its target supplies
        // one. The resulting background is resolved through ResolveColor with the same renderer,
        // which recurses if that space is itself a pattern.
        IDataSource2 colorSpace = shading.GetInfo();
        if (colorSpace == null)
        {
            colorSpace = shading.GetPages().GetDecodeParms();
        }
        IByteCursor background = ResolveColor(colorSpace, shading.GetPages(), renderer);

        return ObjectFactory6.CreateCommand(handler, functions, shading.GetPages(), bounds, matrix, domain, background, RenderFlags2.None);
    }

    /// <summary>
    /// The axial builder reads four coordinates and two extend flags. The wrapper's matrix is
    /// optional, and null is passed when it is absent.
    /// </summary>
    private IByteCursor FromAxialShading(BoundObjectBase pattern, PageRenderer2 renderer)
    {
        var wrapper = pattern.GetWrapper();
        var shading = (DomainRangeSpec)wrapper.ResolveElement();
        var bbox = shading.GetBBox();
        IBox4 bounds;
        if (bbox != null)
        {
            var left = (float)bbox.GetLeft();
            var top = (float)bbox.GetTop();
            var width = (float)Math.Abs(bbox.GetRight() - bbox.GetLeft());
            var height = (float)Math.Abs(bbox.GetBottom() - bbox.GetTop());
            bounds = ObjectFactory6.CreateColor(left, top, width, height, RenderFlags2.None);
        }
        else
        {
            bounds = ObjectFactory6.CreateColor(0f, 0f, 0f, 0f, RenderFlags2.None);
        }

        var handler = new EvaluationHandler(EvaluateGradient);
        var operands = shading.GetOperands();
        var functions = new object[operands.Length];
        for (int i = 0; i < functions.Length; i++)
        {
            functions[i] = operands[i];
        }

        double[] domain = shading.GetDomain();
        IDataSource2 colorSpace = shading.GetInfo();
        if (colorSpace == null)
        {
            colorSpace = shading.GetPages().GetDecodeParms();
        }
        IByteCursor background = ResolveColor(colorSpace, shading.GetPages(), renderer);

        var values = shading.GetValues();
        // At least four values are required; fewer throws on indexing.
        var coords = new double[] { values[0].GetSm().DoubleValue(), values[1].GetSm().DoubleValue(),
            values[2].GetSm().DoubleValue(), values[3].GetSm().DoubleValue() };
        var options = shading.GetOptions();
        // Each extend flag is resolved from the first two option entries, in order.
        var extend = new bool[] { options[0].GetFwk().Resolve(), options[1].GetFwk().Resolve() };

        IMatrix matrix = null;
        if (wrapper.GetMatrix() != null)
        {
            var values6 = wrapper.GetMatrix();
            // The six matrix numbers are taken in array order, so the wrapper's matrix must hold
            // at least six entries.
            matrix = new TransformMatrix5(values6[0].GetSm().FloatValue(), values6[1].GetSm().FloatValue(), values6[2].GetSm().FloatValue(),
                values6[3].GetSm().FloatValue(), values6[4].GetSm().FloatValue(), values6[5].GetSm().FloatValue());
        }

        return new RadialShading(handler, functions, shading.GetPages(), bounds, coords, extend, domain, background, matrix);
    }

    /// <summary>
    /// With more than one function, each function is evaluated at (x, y) and supplies its first
    /// output as one component. For example, three functions yielding 0.2, 0.5 and 0.9 give the
    /// components [0.2, 0.5, 0.9]. With exactly one function, its whole output array becomes the
    /// components. An empty functions array throws on functions[0].
    /// </summary>
    private IByteCursor EvaluateFunctionBased(double x, double y, object[] functions, object target)
    {
        var processor = (IImageProcessor)target;
        double[] components;
        if (functions.Length > 1)
        {
            components = new double[functions.Length];
            for (int i = 0; i < functions.Length; i++)
            {
                components[i] = ((IDoubleSeries)functions[i]).Evaluate(new double[] { x, y })[0];
            }
        }
        else
        {
            components = ((IDoubleSeries)functions[0]).Evaluate(new double[] { x, y });
        }

        // The components become a color in the target processor's space, which TransformColor then
        // maps to RGB. This is the same path plain colors take in ResolveColor.
        IDataSource2 color = PdfObjectFactory.CreateColorWithCache(components, processor, false);
        var rgb = ((RgbColor3)TransformColor(color, processor)).ToBytes();
        if (rgb.Length != 3)
        {
            throw new InvalidOperationException();
        }

        return new ColorValue5(rgb[0], rgb[1], rgb[2]);
    }

    /// <summary>
    /// Works like EvaluateFunctionBased, but each function receives only the single parameter t.
    /// The second argument is never passed on, so callers may supply any value for it.
    /// </summary>
    private IByteCursor EvaluateGradient(double t, double unused, object[] functions, object target)
    {
        var processor = (IImageProcessor)target;
        double[] components;
        if (functions.Length > 1)
        {
            components = new double[functions.Length];
            for (int i = 0; i < functions.Length; i++)
            {
                components[i] = ((IDoubleSeries)functions[i]).Evaluate(new double[] { t })[0];
            }
        }
        else
        {
            components = ((IDoubleSeries)functions[0]).Evaluate(new double[] { t });
        }

        IDataSource2 color = PdfObjectFactory.CreateColorWithCache(components, processor, false);
        var rgb = ((RgbColor3)TransformColor(color, processor)).ToBytes();
        if (rgb.Length != 3)
        {
            throw new InvalidOperationException();
        }

        return new ColorValue5(rgb[0], rgb[1], rgb[2]);
    }

    /// <summary>
    /// The radial builder follows the axial one but reads six coordinates and returns a
    /// ShadedMarkerRenderer. Its domain comes from GetDomainValues, its coordinates from
    /// GetDomainArray and its extend flags from GetRangeArray.
    /// </summary>
    private IByteCursor FromRadialShading(BoundObjectBase pattern, PageRenderer2 renderer)
    {
        var wrapper = pattern.GetWrapper();
        var shading = (DomainRangeFunction)wrapper.ResolveElement();
        var bbox = shading.GetBBox();
        IBox4 bounds;
        if (bbox != null)
        {
            var left = (float)bbox.GetLeft();
            var top = (float)bbox.GetTop();
            var width = (float)Math.Abs(bbox.GetRight() - bbox.GetLeft());
            var height = (float)Math.Abs(bbox.GetBottom() - bbox.GetTop());
            bounds = ObjectFactory6.CreateColor(left, top, width, height, RenderFlags2.None);
        }
        else
        {
            bounds = ObjectFactory6.CreateColor(0f, 0f, 0f, 0f, RenderFlags2.None);
        }

        var handler = new EvaluationHandler(EvaluateGradient);
        var operands = shading.GetOperands();
        var functions = new object[operands.Length];
        for (int i = 0; i < functions.Length; i++)
        {
            functions[i] = operands[i];
        }

        double[] domain = shading.GetDomainValues();
        IDataSource2 colorSpace = shading.GetInfo();
        if (colorSpace == null)
        {
            colorSpace = shading.GetPages().GetDecodeParms();
        }
        IByteCursor background = ResolveColor(colorSpace, shading.GetPages(), renderer);

        var values = shading.GetDomainArray();
        // At least six coordinate values are required; fewer throws on indexing.
        var coords = new double[] { values[0].GetSm().DoubleValue(), values[1].GetSm().DoubleValue(), values[2].GetSm().DoubleValue(),
            values[3].GetSm().DoubleValue(), values[4].GetSm().DoubleValue(), values[5].GetSm().DoubleValue() };
        var options = shading.GetRangeArray();
        var extend = new bool[] { options[0].GetFwk().Resolve(), options[1].GetFwk().Resolve() };

        IMatrix matrix = null;
        if (wrapper.GetMatrix() != null)
        {
            var values6 = wrapper.GetMatrix();
            matrix = new TransformMatrix5(values6[0].GetSm().FloatValue(), values6[1].GetSm().FloatValue(), values6[2].GetSm().FloatValue(),
                values6[3].GetSm().FloatValue(), values6[4].GetSm().FloatValue(), values6[5].GetSm().FloatValue());
        }

        return new ShadedMarkerRenderer(handler, functions, shading.GetPages(), bounds, coords, extend, domain, background, matrix);
    }

    /// <summary>
    /// The tensor-product mesh builder reads no domain. Instead it passes three integer bit sizes,
    /// a decode list and a bit reader over the decoded stream, so the paint can read patch data
    /// itself.
    /// </summary>
    private IByteCursor FromTensorProductMesh(BoundObjectBase pattern, PageRenderer2 renderer)
    {
        var wrapper = pattern.GetWrapper();
        var mesh = (MeshPatternData)wrapper.ResolveElement();
        var bbox = mesh.GetBBox();
        IBox4 bounds;
        if (bbox != null)
        {
            var left = (float)bbox.GetLeft();
            var top = (float)bbox.GetTop();
            var width = (float)Math.Abs(bbox.GetRight() - bbox.GetLeft());
            var height = (float)Math.Abs(bbox.GetBottom() - bbox.GetTop());
            bounds = ObjectFactory6.CreateColor(left, top, width, height, RenderFlags2.None);
        }
        else
        {
            bounds = ObjectFactory6.CreateColor(0f, 0f, 0f, 0f, RenderFlags2.None);
        }

        var handler = new EvaluationHandler(EvaluateGradient);
        var meshFunctions = mesh.GetFunctions();
        var functions = new object[meshFunctions.Length];
        for (int i = 0; i < functions.Length; i++)
        {
            functions[i] = meshFunctions[i];
        }

        IDataSource2 colorSpace = mesh.GetInfo();
        if (colorSpace == null)
        {
            colorSpace = mesh.GetPages().GetDecodeParms();
        }
        IByteCursor background = ResolveColor(colorSpace, mesh.GetPages(), renderer);

        IMatrix matrix = null;
        if (wrapper.GetMatrix() != null)
        {
            var values6 = wrapper.GetMatrix();
            matrix = new TransformMatrix5(values6[0].GetSm().FloatValue(), values6[1].GetSm().FloatValue(), values6[2].GetSm().FloatValue(),
                values6[3].GetSm().FloatValue(), values6[4].GetSm().FloatValue(), values6[5].GetSm().FloatValue());
        }

        List<IStreamObject> decodeItems = mesh.GetDecode().GetItems();
        var decode = new List<double>();
        for (int i = 0; i < decodeItems.Count; i++)
        {
            // Every decode entry must be a NumericValue4. Any other entry makes the as cast yield
            // null, and the next line then throws.
            var number = decodeItems[i] as NumericValue4;
            decode.Add(number.DoubleValue());
        }

        // The bit reader is built over the decoded stream data of the element resolved from the
        // wrapper. The sizes are passed in the order coordinate, component, flag.
        return ObjectFactory6.CreateQuery(handler, functions, mesh.GetPages(), bounds,
            mesh.GetBitsPerCoordinate().IntValue(), mesh.GetBitsPerComponent().IntValue(), mesh.GetBitsPerFlag().IntValue(),
            decode, background, RenderFlags2.None, matrix,
            new BitReader3((wrapper.ResolveElement() as MeshPatternData).Source().GetDecodedData()));
    }

    /// <summary>
    /// The free-form mesh builder mirrors the tensor-product one. It reads the resolved element as
    /// CidFontDescriptor and passes GetPrimaryTable, GetSecondaryTable and GetTertiaryTable in the
    /// same three integer positions.
    /// </summary>
    private IByteCursor FromFreeFormGourandShaded(BoundObjectBase pattern, PageRenderer2 renderer)
    {
        var wrapper = pattern.GetWrapper();
        var mesh = (CidFontDescriptor)wrapper.ResolveElement();
        var bbox = mesh.GetBBox();
        IBox4 bounds;
        if (bbox != null)
        {
            var left = (float)bbox.GetLeft();
            var top = (float)bbox.GetTop();
            var width = (float)Math.Abs(bbox.GetRight() - bbox.GetLeft());
            var height = (float)Math.Abs(bbox.GetBottom() - bbox.GetTop());
            bounds = ObjectFactory6.CreateColor(left, top, width, height, RenderFlags2.None);
        }
        else
        {
            bounds = ObjectFactory6.CreateColor(0f, 0f, 0f, 0f, RenderFlags2.None);
        }

        var handler = new EvaluationHandler(EvaluateGradient);
        var children = mesh.GetChildren();
        var functions = new object[children.Length];
        for (int i = 0; i < functions.Length; i++)
        {
            functions[i] = children[i];
        }

        IDataSource2 colorSpace = mesh.GetInfo();
        if (colorSpace == null)
        {
            colorSpace = mesh.GetPages().GetDecodeParms();
        }
        IByteCursor background = ResolveColor(colorSpace, mesh.GetPages(), renderer);

        IMatrix matrix = null;
        if (wrapper.GetMatrix() != null)
        {
            var values6 = wrapper.GetMatrix();
            matrix = new TransformMatrix5(values6[0].GetSm().FloatValue(), values6[1].GetSm().FloatValue(), values6[2].GetSm().FloatValue(),
                values6[3].GetSm().FloatValue(), values6[4].GetSm().FloatValue(), values6[5].GetSm().FloatValue());
        }

        List<IStreamObject> decodeItems = mesh.GetIndexArray().GetItems();
        var decode = new List<double>();
        for (int i = 0; i < decodeItems.Count; i++)
        {
            // Entries that are not NumericValue4 are skipped here, so the decode list can be
            // shorter than the source array.
            if (decodeItems[i] is NumericValue4 number)
            {
                decode.Add(number.DoubleValue());
            }
        }

        return ObjectFactory6.CreateQueryAlternate(handler, functions, mesh.GetPages(), bounds,
            mesh.GetPrimaryTable().IntValue(), mesh.GetSecondaryTable().IntValue(), mesh.GetTertiaryTable().IntValue(),
            decode, background, RenderFlags2.None, matrix,
            new BitReader3((wrapper.ResolveElement() as CidFontDescriptor).Source().GetDecodedData()));
    }

    /// <summary>
    /// One pattern tile is rendered into a bitmap at a chosen scale, and a paint is returned that
    /// holds that bitmap snapshot and maps it back through the pattern matrix. A minimum below 2
    /// gets a fixed scale of 10. Otherwise ImageDownscaler derives the scale from the minimum and
    /// maximum truncated to int.
    /// </summary>
    private static IByteCursor FromColoredTilling(ShadingPattern pattern, PageRenderer2 renderer)
    {
        IPageRenderer3 pageRenderer = new DefaultRenderSettings();
        float scale = 1f;
        if (pattern.GetMinimum() < 2d)
        {
            scale = 10f;
        }
        else
        {
            ImageDownscaler.FromContext(pattern.GetEvaluator().GetResolvedSettings())
                .ComputeScale((int)pattern.GetMinimum(), (int)pattern.GetMaximum(), 4, out _, out _, out scale);
        }

        IPdfDocument document = null;
        // The document is found through the range's owner and context, and it stays null if any
        // link in that chain is missing.
        if (pattern.GetRange() != null)
        {
            if (pattern.GetRange().GetOwner() != null && pattern.GetRange().GetOwner().GetContext() != null)
            {
                document = pattern.GetRange().GetOwner().GetContext().Document;
            }
        }

        // With step values, the tile size is XStep by YStep. Without them, GetMinimum and
        // GetMaximum serve as the width and height.
        bool hasStep = pattern.GetEvaluator().HasStep();
        double patternWidth;
        double patternHeight;
        if (hasStep)
        {
            patternWidth = pattern.GetEvaluator().GetXStep();
            patternHeight = pattern.GetEvaluator().GetYStep();
        }
        else
        {
            patternWidth = pattern.GetMinimum();
            patternHeight = pattern.GetMaximum();
        }

        if (renderer != null && renderer.GetCanvas() is GraphicsRenderer2)
        {
            float[] elements = ((GraphicsRenderer2)renderer.GetCanvas()).BaseTransform.GetElements();
            // Each scale is the length of one column of the canvas base transform. A uniform scale
            // of 2 gives scaleX = scaleY = 2, so deviceScale = round(sqrt(4)) = 2.
            double scaleX = Math.Sqrt(Math.Pow(elements[0], 2d) + Math.Pow(elements[1], 2d));
            double scaleY = Math.Sqrt(Math.Pow(elements[2], 2d) + Math.Pow(elements[3], 2d));
            float deviceScale = (float)Math.Round(Math.Sqrt(scaleX * scaleY));
            // The scale is raised only when the canvas would hold more than five tiles across or
            // down. For example, a 1000-wide canvas with minimum 20, scale 1 and deviceScale 2
            // gives 1000/40 = 25, which is above 5.
            if (renderer.GetCanvas().Width() / (pattern.GetMinimum() * scale * deviceScale) > 5d
                || renderer.GetCanvas().Height() / (pattern.GetMaximum() * scale * deviceScale) > 5d)
            {
                scale *= (float)Math.Round((double)deviceScale);
                var patternMatrix = pattern.GetEvaluator().GetMatrix();
                double matrixScaleX = Math.Sqrt(Math.Pow(patternMatrix[0].GetSm().FloatValue(), 2d) + Math.Pow(patternMatrix[1].GetSm().FloatValue(), 2d));
                double matrixScaleY = Math.Sqrt(Math.Pow(patternMatrix[2].GetSm().FloatValue(), 2d) + Math.Pow(patternMatrix[3].GetSm().FloatValue(), 2d));
                // The pattern matrix's own scale is measured the same way. When it exceeds 1, a
                // tile reaching over 150 in either dimension at the combined scale only doubles
                // the scale. For example, width 50, scale 2 and patternScale 3 give combined 6; 50
                // × 6 = 300 > 150, so the scale becomes 4. With width 20, 120 ≤ 150, so the scale
                // becomes 6.
                float patternScale = (float)Math.Round(Math.Sqrt(matrixScaleX * matrixScaleY));
                if (patternScale > 1f)
                {
                    float combined = scale * patternScale;
                    if (patternWidth * combined > 150d || patternHeight * combined > 150d)
                    {
                        scale *= 2f;
                    }
                    else
                    {
                        scale = combined;
                    }
                }
            }
        }

        var bbox = pattern.GetEvaluator().GetBBox();
        // The render transform scales uniformly by scale and shifts by the negative box left and
        // top, so the tile's box corner maps to the bitmap origin.
        IMatrix transform = ObjectFactory6.CreateStyleFromBounds(scale, 0f, 0f, scale, 0f, 0f, RenderFlags2.None);
        transform.Translate(-(float)bbox.GetLeft(), -(float)bbox.GetTop());

        IPageContext2 page;
        // When the pattern carries both a pattern source and a transform, an empty stream is
        // created and edited to hold both. That stream is then put first in a new content array
        // ahead of the range's content: the range itself when HasAbma holds, or each GetSdl
        // element in order when HasSdl holds. If neither holds, InvalidOperationException is
        // thrown.
        if (pattern.GetPatternSource() != null && pattern.GetTransform() != null)
        {
            PdfStream stream = PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext)pattern.GetColorSpace(), ObjectKind3.None, new byte[0], false);
            PdfObjectFactory.CreateXObject(stream, pattern.GetColorSpace()).Edit()
                .WithPattern(pattern.GetPatternSource()).WithPatternOverride(pattern.GetPatternSource())
                .WithTransform(pattern.GetTransform()).WithTransformOverride(pattern.GetTransform())
                .Apply(false);

            IMutableNodeList contents;
            if (pattern.GetRange().HasAbma())
            {
                contents = PdfObjectFactory.CreateArrayFromEnumerable((DocumentContext)pattern.GetColorSpace(), new IStreamObject[] { stream, pattern.GetRange() });
            }
            else if (pattern.GetRange().HasSdl())
            {
                contents = PdfObjectFactory.CreateArray((DocumentContext)pattern.GetColorSpace());
                contents.Add(stream);
                for (int i = 0; i < pattern.GetRange().GetSdl().GetCount(); i++)
                {
                    contents.Add(pattern.GetRange().GetSdl()[i]);
                }
            }
            else
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581119352));
            }

            // The bitmap is 72 by 72 with a pixel size of the tile size times scale, rounded. For
            // example, a 12.4 by 8 tile at scale 4 gives 50 by 32.
            var target = new BitmapTarget(new VectorKey(new FloatPair3(72f, 72f)),
                new IntPoint2((int)Math.Round(patternWidth * scale), (int)Math.Round(patternHeight * scale)));
            target.SetAttribute(OptionKey.RenderingOptions, new LineStyle8(false, false, 0f, 0f, true, false));
            // The same target setup is used in both branches; only the content stream handed to
            // Render differs.
            page = pageRenderer.Render(document, (IStreamObject)contents, pattern.GetColorSpace(), (IAttributeStore)target, transform);
        }
        else
        {
            var target = new BitmapTarget(new VectorKey(new FloatPair3(72f, 72f)),
                new IntPoint2((int)Math.Round(patternWidth * scale), (int)Math.Round(patternHeight * scale)));
            target.SetAttribute(OptionKey.RenderingOptions, new LineStyle8(false, false, 0f, 0f, true, false));
            page = pageRenderer.Render(document, (IStreamObject)pattern.GetRange(), pattern.GetColorSpace(), (IAttributeStore)target, transform);
        }

        var evaluatorMatrix = pattern.GetEvaluator().GetMatrix();
        // The pattern matrix is built with the rendered page's resources and is then multiplied by
        // the inverted render transform. This maps bitmap pixels back into pattern space.
        IMatrix patternTransform = ObjectFactory6.CreateStyleFromBounds(evaluatorMatrix[0].GetSm().FloatValue(), evaluatorMatrix[1].GetSm().FloatValue(),
            evaluatorMatrix[2].GetSm().FloatValue(), evaluatorMatrix[3].GetSm().FloatValue(), evaluatorMatrix[4].GetSm().FloatValue(),
            evaluatorMatrix[5].GetSm().FloatValue(), page.Resources());
        // The inversion must follow Render, because Render needs the forward transform to draw the
        // tile.
        transform.Invert();
        patternTransform.Multiply(transform);

        // The rendered page must be a GraphicsRenderer2 for its snapshot to be taken. hasStep
        // tells the paint whether step values were used for the tile size.
        return ObjectFactory6.CreateSession(((GraphicsRenderer2)page).CreateSnapshot(), patternTransform, hasStep, page.Resources());
    }
    #endregion
}
