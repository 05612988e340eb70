/*
 * Adapts a scriptable 2D canvas context onto an IGraphicsContext2. Style properties read and write
 * the object returned by context.GetTransform(), converting keyword strings to enum values through
 * decoded string constants and colour strings through ColorResolver against Canvas. Path, fill,
 * clip, hit-test and transform calls forward to the context, and ToFillRule turns each FillRule
 * into a FillRule3. Text runs through PrepareText, which measures, scales for maxWidth and places
 * the start point and baseline, then through DrawGlyphs, which builds each glyph outline with
 * GlyphPathSink. Images pass through ImageWrapper as PNG bytes, and raw pixel buffers use four
 * bytes per pixel.
 */
using System;
using System.Drawing;

[Scriptable]
[Tag("CanvasRenderingContext2D")]
internal sealed class CanvasContext2D : ObservableModel, IPathOperations, ICanvasContext2D, ICanvasPathBuilder
{
    /// <summary>
    /// The owning canvas element. Colour strings are parsed against it, and the computed style that
    /// PrepareText reads for text direction and letter spacing comes from it.
    /// </summary>
    public CanvasElement2 Canvas
    {
        get { 
            return canvas; 
        }
    }

    /// <summary>
    /// Every style property and every drawing call goes through this context. GetTransform() is
    /// called again on each access rather than cached, so the properties reflect the context's
    /// current state.
    /// </summary>
    private IGraphicsContext2 context;
    private CanvasElement2 canvas;
    private IGraphicsFactory graphicsFactory;
    private ILinePainter linePainter;
    private IGradientFactory gradientFactory;
    private IContentLoader contentLoader;
    private IColorMapper colorMapper;
    /// <summary>
    /// Supplies the path objects that GlyphPathSink fills with glyph outlines during text drawing.
    /// </summary>
    private IValueHolder4 pathHolder;
    private System.IO.MemoryStream stream;

    /// <summary>
    /// Assigns the default canvas state through the public setters, so each value goes through the
    /// same parsing as a script assignment. Keyword and colour strings are decoded constants, and
    /// StrokeStyle and FillStyle share one constant. GlobalAlpha and LineWidth start at 1, and
    /// MiterLimit starts at 10.
    /// </summary>
    private void ApplyDefaults()
    {
        Font = StringDecoder2.GetString(1580454831);
        TextAlign = StringDecoder2.GetString(1580718625);
        TextBaseline = StringDecoder2.GetString(1580454837);
        ShadowColor = StringDecoder2.GetString(1580718173);
        StrokeStyle = StringDecoder2.GetString(1580718449);
        FillStyle = StringDecoder2.GetString(1580718449);
        GlobalAlpha = 1;
        GlobalCompositeOperation = StringDecoder2.GetString(1580454468);
        LineWidth = 1;
        LineCap = StringDecoder2.GetString(1580454486);
        LineJoin = StringDecoder2.GetString(1580454507);
        MiterLimit = 10;
        ImageSmoothingEnabled = true;
    }

    /// <summary>
    /// Stored as a float on the transform object through the shadow-X accessors, so a value reads
    /// back with single precision. For example, 0.1 comes back as about 0.1000000015.
    /// </summary>
    public double GlobalAlpha
    {
        get { return context.GetTransform().GetShadowX(); }
        set { context.GetTransform().SetShadowX((float)value); }
    }

    /// <summary>
    /// Maps between CompositeMode values and keyword strings. The getter and setter use the same
    /// decoded constant for each mode, so a recognised keyword set here reads back unchanged.
    /// </summary>
    public string GlobalCompositeOperation
    {
        get
        {
            switch (context.GetTransform().GetFill())
            {
                case CompositeMode.Copy:
                    return StringDecoder2.GetString(1580454527);
                case CompositeMode.DestinationAtop:
                    return StringDecoder2.GetString(1580454512);
                case CompositeMode.DestinationIn:
                    return StringDecoder2.GetString(1580454425);
                case CompositeMode.DestinationOut:
                    return StringDecoder2.GetString(1580454436);
                case CompositeMode.DestinationOver:
                    return StringDecoder2.GetString(1580454450);
                case CompositeMode.Lighter:
                    return StringDecoder2.GetString(1580454619);
                case CompositeMode.SourceAtop:
                    return StringDecoder2.GetString(1580454633);
                case CompositeMode.SourceIn:
                    return StringDecoder2.GetString(1580454651);
                case CompositeMode.SourceOut:
                    return StringDecoder2.GetString(1580454539);
                case CompositeMode.SourceOver:
                    return StringDecoder2.GetString(1580454468);
                case CompositeMode.Xor:
                    return StringDecoder2.GetString(1580454554);
            }
            // Any CompositeMode not listed reads back as the keyword used for SourceOver, which
            // matches the setter's fallback.
            return StringDecoder2.GetString(1580454468);
        }
        set
        {
            var copyMode = context.GetTransform();
            // Keywords are matched after trimming and lower-casing, so surrounding spaces and
            // upper-case letters still match. A null value throws NullReferenceException here. Any
            // unrecognised string selects SourceOver instead of keeping the old mode.
            string mode = value.Trim().ToLower();
            if (mode == StringDecoder2.GetString(1580454527))
                copyMode.SetFill(CompositeMode.Copy);
            else if (mode == StringDecoder2.GetString(1580454512))
                copyMode.SetFill(CompositeMode.DestinationAtop);
            else if (mode == StringDecoder2.GetString(1580454425))
                copyMode.SetFill(CompositeMode.DestinationIn);
            else if (mode == StringDecoder2.GetString(1580454436))
                copyMode.SetFill(CompositeMode.DestinationOut);
            else if (mode == StringDecoder2.GetString(1580454450))
                copyMode.SetFill(CompositeMode.DestinationOver);
            else if (mode == StringDecoder2.GetString(1580454619))
                copyMode.SetFill(CompositeMode.Lighter);
            else if (mode == StringDecoder2.GetString(1580454633))
                copyMode.SetFill(CompositeMode.SourceAtop);
            else if (mode == StringDecoder2.GetString(1580454651))
                copyMode.SetFill(CompositeMode.SourceIn);
            else if (mode == StringDecoder2.GetString(1580454539))
                copyMode.SetFill(CompositeMode.SourceOut);
            else if (mode == StringDecoder2.GetString(1580454468))
                copyMode.SetFill(CompositeMode.SourceOver);
            else if (mode == StringDecoder2.GetString(1580454554))
                copyMode.SetFill(CompositeMode.Xor);
            else
                copyMode.SetFill(CompositeMode.SourceOver);
        }
    }

    /// <summary>
    /// Reads back the resource name when the stored EndPoint value implements INamedResource, the
    /// stored object itself when it implements IHasXps, and null otherwise. A string set here
    /// therefore comes back as the resource name, not as the assigned text.
    /// </summary>
    public object StrokeStyle
    {
        get
        {
            if (context.GetTransform().EndPoint() is INamedResource)
                return ((INamedResource)context.GetTransform().EndPoint()).GetResourceName();
            if (context.GetTransform().EndPoint() is IHasXps)
                return context.GetTransform().EndPoint();
            return null;
        }
        // A value that is neither a string nor an IHasXps is ignored. An IHasXps is stored as its
        // GetInner() result, not as itself.
        set
        {
            object val = value;
            // Strings are parsed against the canvas before mapping; a string the parser rejects
            // leaves the previous stroke style unchanged, as in FillStyle.
            if (val is string)
            {
                try
                {
                    // Parsing runs before MapColor, so MapColor receives both the raw string and
                    // the Color parsed from it.
                    context.GetTransform().EndPoint(colorMapper.MapColor((string)value, ColorResolver.ParseColor((string)value, this.Canvas)));
                }
                catch (ArgumentException)
                {
                }
            }
            else if (value is IHasXps)
                context.GetTransform().EndPoint(((IHasXps)value).GetInner());
        }
    }

    /// <summary>
    /// Uses the same scheme as StrokeStyle, but on the StartPoint slot of the transform object.
    /// Strings are parsed against Canvas and then mapped, and an ArgumentException leaves the old
    /// fill in place. An IHasXps is stored as its inner value, and any other type is ignored.
    /// </summary>
    public object FillStyle
    {
        get
        {
            // The getter tests the type of the stored value: a named resource yields its name, an
            // IHasXps yields the object itself, and anything else yields null.
            if (context.GetTransform().StartPoint() is INamedResource)
                return ((INamedResource)context.GetTransform().StartPoint()).GetResourceName();
            if (context.GetTransform().StartPoint() is IHasXps)
                return context.GetTransform().StartPoint();
            return null;
        }
        set
        {
            object val = value;
            if (val is string)
            {
                try
                {
                    context.GetTransform().StartPoint(colorMapper.MapColor((string)value, ColorResolver.ParseColor((string)value, this.Canvas)));
                }
                catch (ArgumentException)
                {
                }
            }
            else if (value is IHasXps)
            {
                context.GetTransform().StartPoint(((IHasXps)value).GetInner());
            }
        }
    }

    /// <summary>
    /// The shadow offsets and the blur are held as floats on the transform object through the
    /// opacity, miter-limit and stroke-width accessors, so each value is narrowed to single
    /// precision when assigned.
    /// </summary>
    public double ShadowOffsetX
    {
        get { return context.GetTransform().GetOpacity(); }
        set { context.GetTransform().SetOpacity((float)value); }
    }
        
    public double ShadowOffsetY
    {
        get { return context.GetTransform().GetMiterLimit(); }
        set { context.GetTransform().SetMiterLimit((float)value); }
    }

    public double ShadowBlur
    {
        get { return context.GetTransform().GetStrokeWidth(); }
        set { context.GetTransform().SetStrokeWidth((float)value); }
    }

    /// <summary>
    /// The raw string is kept through SetFontName, and that string is what the getter returns. A
    /// colour the parser rejects therefore still reads back exactly as assigned.
    /// </summary>
    public string ShadowColor
    {
        get { return context.GetTransform().GetFontName(); }
        set
        {
            context.GetTransform().SetFontName(value);
            // Parsing runs after the string is stored, and every exception is swallowed. A bad
            // colour only leaves the previous parsed shadow colour in place.
            try { context.GetTransform().SetShadowColor(ColorResolver.ParseColor(value, this.Canvas)); } catch { }
        }
    }

    public double LineWidth
    {
        get { return context.GetTransform().Width(); }
        set { context.GetTransform().Width((float)value); }
    }

    /// <summary>
    /// Unlike GlobalCompositeOperation, an unrecognised keyword here leaves the current cap
    /// unchanged. A stored value outside the three listed reads back as the Butt keyword.
    /// </summary>
    public string LineCap
    {
        get
        {
            switch (context.GetTransform().Background())
            {
                case Alignment5.Butt:
                    return StringDecoder2.GetString(1580454486);
                case Alignment5.Round:
                    return StringDecoder2.GetString(1580454572);
                case Alignment5.Square:
                    return StringDecoder2.GetString(1580454560);
            }
            return StringDecoder2.GetString(1580454486);
        }
        set
        {
            var paint = context.GetTransform();
            string cap = value.Trim().ToLower();
            if (cap == StringDecoder2.GetString(1580454486))
                paint.SetBackground(Alignment5.Butt);
            else if (cap == StringDecoder2.GetString(1580454572))
                paint.SetBackground(Alignment5.Round);
            else if (cap == StringDecoder2.GetString(1580454560))
                paint.SetBackground(Alignment5.Square);
        }
    }

    /// <summary>
    /// Follows the same rule as LineCap: only the three join keywords, matched after trimming and
    /// lower-casing, change state. The getter falls back to the Miter keyword, and the Round
    /// keyword constant is shared with LineCap.
    /// </summary>
    public string LineJoin
    {
        get
        {
            switch (context.GetTransform().Border())
            {
                case BorderStyle4.Bevel:
                    return StringDecoder2.GetString(1580454583);
                case BorderStyle4.Round:
                    return StringDecoder2.GetString(1580454572);
                case BorderStyle4.Miter:
                    return StringDecoder2.GetString(1580454507);
            }
            return StringDecoder2.GetString(1580454507);
        }
        set
        {
            var paint = context.GetTransform();
            string join = value.Trim().ToLower();
            if (join == StringDecoder2.GetString(1580454507))
                paint.Border(BorderStyle4.Miter);
            else if (join == StringDecoder2.GetString(1580454572))
                paint.Border(BorderStyle4.Round);
            else if (join == StringDecoder2.GetString(1580454583))
                paint.Border(BorderStyle4.Bevel);
        }
    }

    public double MiterLimit
    {
        get { return context.GetTransform().Height(); }
        set { context.GetTransform().Height((float)value); }
    }

    public double LineDashOffset
    {
        get { return context.GetTransform().Opacity(); }
        set { context.GetTransform().Opacity((float)value); }
    }

    public string Font
    {
        get { return context.GetTransform().GetName(); }
        set { context.GetTransform().SetName(value); }
    }

    /// <summary>
    /// Five alignments are recognised after trimming and lower-casing, and any other string keeps
    /// the current value. An unlisted stored value reads back as the Start keyword, which is also
    /// the value ApplyDefaults assigns.
    /// </summary>
    public string TextAlign
    {
        get
        {
            switch (context.GetTransform().GetDashStyle())
            {
                case BlendModeKind.Left:
                    return StringDecoder2.GetString(1580725851);
                case BlendModeKind.Start:
                    return StringDecoder2.GetString(1580718625);
                case BlendModeKind.End:
                    return StringDecoder2.GetString(1580668665);
                case BlendModeKind.Right:
                    return StringDecoder2.GetString(1580719903);
                case BlendModeKind.Center:
                    return StringDecoder2.GetString(1580718322);
            }
            return StringDecoder2.GetString(1580718625);
        }
        set
        {
            var style = context.GetTransform();
            string align = value.Trim().ToLower();
            if (align == StringDecoder2.GetString(1580725851))
                style.SetDashStyle(BlendModeKind.Left);
            else if (align == StringDecoder2.GetString(1580718625))
                style.SetDashStyle(BlendModeKind.Start);
            else if (align == StringDecoder2.GetString(1580668665))
                style.SetDashStyle(BlendModeKind.End);
            else if (align == StringDecoder2.GetString(1580719903))
                style.SetDashStyle(BlendModeKind.Right);
            else if (align == StringDecoder2.GetString(1580718322))
                style.SetDashStyle(BlendModeKind.Center);
        }
    }

    /// <summary>
    /// Six baselines are recognised, and unrecognised strings are ignored. An unlisted stored value
    /// reads back as the Alphabetic keyword, the value ApplyDefaults assigns. PrepareText reads
    /// this same GetLineCap value to place the baseline.
    /// </summary>
    public string TextBaseline
    {
        get
        {
            switch (context.GetTransform().GetLineCap())
            {
                case ElementKindKind.Alphabetic:
                    return StringDecoder2.GetString(1580454837);
                case ElementKindKind.Bottom:
                    return StringDecoder2.GetString(1580719880);
                case ElementKindKind.Hanging:
                    return StringDecoder2.GetString(1580718132);
                case ElementKindKind.Ideographic:
                    return StringDecoder2.GetString(1580457304);
                case ElementKindKind.Middle:
                    return StringDecoder2.GetString(1580691475);
                case ElementKindKind.Top:
                    return StringDecoder2.GetString(1580697898);
            }
            return StringDecoder2.GetString(1580454837);
        }
        set
        {
            var style = context.GetTransform();
            string baseline = value.Trim().ToLower();
            if (baseline == StringDecoder2.GetString(1580454837))
                style.SetLineCap(ElementKindKind.Alphabetic);
            else if (baseline == StringDecoder2.GetString(1580719880))
                style.SetLineCap(ElementKindKind.Bottom);
            else if (baseline == StringDecoder2.GetString(1580718132))
                style.SetLineCap(ElementKindKind.Hanging);
            else if (baseline == StringDecoder2.GetString(1580457304))
                style.SetLineCap(ElementKindKind.Ideographic);
            else if (baseline == StringDecoder2.GetString(1580691475))
                style.SetLineCap(ElementKindKind.Middle);
            else if (baseline == StringDecoder2.GetString(1580697898))
                style.SetLineCap(ElementKindKind.Top);
        }
    }

    public bool ImageSmoothingEnabled
    {
        get { return context.GetTransform().GetIsVisible(); }
        set { context.GetTransform().SetIsVisible(value); }
    }

    /// <summary>
    /// The two Arc overloads call different context methods: this one passes no direction, and the
    /// other forwards the counterclockwise flag. Ellipse is split the same way.
    /// </summary>
    public void Arc(double x, double y, double radius, double startAngle, double endAngle)
    {
        context.AddRectangle(x, y, radius, startAngle, endAngle);
    }

    public void Arc(double x, double y, double radius, double startAngle, double endAngle, bool counterclockwise)
    {
        context.AddRectangleClipped(x, y, radius, startAngle, endAngle, counterclockwise);
    }

    public void ArcTo(double x1, double y1, double x2, double y2, double radius)
    {
        context.AddEllipse(x1, y1, x2, y2, radius);
    }

    public void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle)
    {
        context.AddArc(x, y, radiusX, radiusY, rotation, startAngle, endAngle);
    }

    public void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterclockwise)
    {
        context.AddArcClipped(x, y, radiusX, radiusY, rotation, startAngle, endAngle, counterclockwise);
    }

    public void BeginPath()
    {
        context.BeginNewPath();
    }

    public void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y)
    {
        context.AddCurve(cp1x, cp1y, cp2x, cp2y, x, y);
    }

    public void ClosePath()
    {
    }

    public void ClearRect(double x, double y, double width, double height)
    {
        context.AddLine((float)x, (float)y, (float)width, (float)height);
    }

    public void Reset()
    {
        context.Reset();
    }

    /// <summary>
    /// The ulong casts truncate fractional sizes, so 3.7 by 2 gives a 3×2 image with 24 zeroed
    /// bytes, four per pixel.
    /// </summary>
    public IImageData CreateImageData(double width, double height)
    {
        ulong pixelWidth = (ulong)width, pixelHeight = (ulong)height;
        // checked turns a product that overflows ulong into an OverflowException instead of a
        // wrapped, too-small length.
        ulong length = checked(pixelWidth * pixelHeight * 4);
        // A length that fits in a ulong but exceeds the largest array .NET allows is reported as
        // an ArgumentOutOfRangeException naming width, even when height is the large value.
        if (length > (ulong)Array.MaxLength)
            throw new ArgumentOutOfRangeException(nameof(width));
        return new RasterImage2(pixelWidth, pixelHeight, new byte[length]);
    }

    /// <summary>
    /// Gives a blank image of the source's size, with a buffer of its own.
    /// </summary>
    public IImageData CreateImageData(IImageData imageData)
    {
        // The byte length is taken from the source's buffer rather than recomputed from width and
        // height. That buffer must be a byte[], or the cast throws InvalidCastException.
        return new RasterImage2(imageData.PixelWidth, imageData.PixelHeight, new byte[((byte[])imageData.Pixels.Buffer).Length]);
    }

    /// <summary>
    /// The lambda captures this, so each colour-stop string is parsed against Canvas whenever the
    /// gradient code invokes it, not when the gradient is created.
    /// </summary>
    public IGradientBuilder CreateLinearGradient(double x0, double y0, double x1, double y1)
    {
        Func<string, Color> colorResolver = m => ColorResolver.ParseColor(m, Canvas);
        return new GradientAdapter(linePainter.Draw(x0, y0, x1, y1, colorResolver));
    }

    /// <summary>
    /// The image is turned into bytes while the wrapper is alive. The wrapper is disposed once
    /// CreateFontFace has returned and the PatternAdapter has been built.
    /// </summary>
    public ICanvasTransform CreatePattern(HtmlImageElement image, string repetition)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
            return new PatternAdapter(contentLoader.CreateFontFace(context, wrapper.ToBytes(null), repetition));
    }

    public ICanvasTransform CreatePattern(CanvasElement2 image, string repetition)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
            return new PatternAdapter(contentLoader.CreateFontFace(context, wrapper.ToBytes(null), repetition));
    }

    /// <summary>
    /// Uses the ResolveColor method group, which parses colours exactly as the linear-gradient
    /// lambda does.
    /// </summary>
    public IGradientBuilder CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1)
    {
        Func<string, Color> colorResolver = ResolveColor;
        return new GradientAdapter(gradientFactory.CreateGradient(x0, y0, r0, x1, y1, r1, colorResolver));
    }

    /// <summary>
    /// The three-argument forms draw the whole image at its natural size by using its full bounds
    /// as both the source and the destination size. Each overload creates its own wrapper and
    /// disposes it after drawing.
    /// </summary>
    public void DrawImage(HtmlImageElement image, double dx, double dy)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
        {
            DrawImage(wrapper, 0, 0, wrapper.GetWidth(), wrapper.GetHeight(), dx, dy, wrapper.GetWidth(), wrapper.GetHeight());
        }
    }

    public void DrawImage(CanvasElement2 image, double dx, double dy)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
        {
            DrawImage(wrapper, 0, 0, wrapper.GetWidth(), wrapper.GetHeight(), dx, dy, wrapper.GetWidth(), wrapper.GetHeight());
        }
    }

    public void DrawImage(IBitmapContext image, double dx, double dy)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image, graphicsFactory))
        {
            DrawImage(wrapper, 0, 0, wrapper.GetWidth(), wrapper.GetHeight(), dx, dy, wrapper.GetWidth(), wrapper.GetHeight());
        }
    }

    /// <summary>
    /// The five-argument forms take the whole image as the source and stretch it into dWidth by
    /// dHeight.
    /// </summary>
    public void DrawImage(HtmlImageElement image, double dx, double dy, double dWidth, double dHeight)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
        {
            DrawImage(wrapper, 0, 0, wrapper.GetWidth(), wrapper.GetHeight(), dx, dy, dWidth, dHeight);
        }
    }
        
    public void DrawImage(CanvasElement2 image, double dx, double dy, double dWidth, double dHeight)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
        {
            DrawImage(wrapper, 0, 0, wrapper.GetWidth(), wrapper.GetHeight(), dx, dy, dWidth, dHeight);
        }
    }

    public void DrawImage(IBitmapContext image, double dx, double dy, double dWidth, double dHeight)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image, graphicsFactory))
        {
            DrawImage(wrapper, 0, 0, wrapper.GetWidth(), wrapper.GetHeight(), dx, dy, dWidth, dHeight);
        }
    }

    /// <summary>
    /// The nine-argument forms pass the source rectangle through unchanged. Clipping to the image
    /// bounds happens in the private DrawImage.
    /// </summary>
    public void DrawImage(HtmlImageElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
            DrawImage(wrapper, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
    }

    public void DrawImage(CanvasElement2 image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image))
            DrawImage(wrapper, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
    }

    public void DrawImage(IBitmapContext image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        using (ImageWrapper wrapper = new ImageWrapper(image, graphicsFactory))
            DrawImage(wrapper, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
    }

    /// <summary>
    /// Shared worker for all the public DrawImage overloads. It clips the requested source
    /// rectangle to the image, shrinks the destination by the same proportions, and draws only the
    /// visible part as PNG.
    /// </summary>
    private void DrawImage(ImageWrapper wrapper, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        var source = new RectangleF((float)sx, (float)sy, (float)sWidth, (float)sHeight);  
        // RectangleF.IsEmpty is true when the width or height is zero or negative, so a negative
        // source size draws nothing.
        if (source.IsEmpty) return;
        // Intersects the source with the image bounds. A source rectangle wholly outside the image
        // gives an empty result, and nothing is drawn.
        var visible = RectangleF.Intersect(source, new RectangleF(0, 0, wrapper.GetWidth(), wrapper.GetHeight()));
        if (visible.IsEmpty) return;
        // Moves and resizes the destination by the fraction of the source that survived clipping.
        // For example, on a 100×100 image the source (-10,0,20,20) becomes visible (0,0,10,20),
        // and with dWidth and dHeight of 40 the target is (dx+20, dy, 20, 40).
        var target = new RectangleF((float)dx + (visible.X - source.X) * (float)dWidth / source.Width, (float)dy + (visible.Y - source.Y) * (float)dHeight / source.Height, (float)dWidth * visible.Width / source.Width, (float)dHeight * visible.Height / source.Height);
        if (target.IsEmpty) return;
        // Only the visible region is encoded, so the target rectangle alone decides any scaling.
        context.DrawEncodedImage(wrapper.ToBytes(visible), ImageFormat3.Png, target);
    }

    public void FillRect(double x, double y, double width, double height)
    {
        context.ClipRect((float)x, (float)y, (float)width, (float)height);
    }

    /// <summary>
    /// Passing null selects the double? overload, where null means no width limit.
    /// </summary>
    public void FillText(string text, double x, double y)
    {
        FillText(text, x, y, null);
    }

    public void FillText(string text, double x, double y, double maxWidth)
    {
        // The cast is required: without it, overload resolution picks this same double overload
        // and the call recurses forever.
        FillText(text, x, y, (double?)maxWidth);
    }

    /// <summary>
    /// Draws text as glyph outlines, starting at (x, y) on the baseline. PrepareText must run
    /// first, because the per-character spacing read from GetShadowY is the letter spacing
    /// PrepareText stores there.
    /// </summary>
    private void DrawGlyphs(string text, float x, float y, bool stroke)
    {
        float offset = 0;
        // Alignment() must hold a ValueHolder12<IFontMetrics>, or the cast throws
        // InvalidCastException.
        IFontMetrics metrics = ((ValueHolder12<IFontMetrics>)context.GetTransform().Alignment()).GetValue();
        // Glyph outlines are scaled by the font size divided by metrics.GetLeft(). For example,
        // size 16 with GetLeft 1000 gives 0.016 on both axes.
        float size = context.GetTransform().Rotation() / metrics.GetLeft();
        ICodeTable codeTable = metrics.CreateKerning(false);
        for (int i = 0; i < text.Length; i++)
        {
            // Spaces draw no outline but still advance the pen below.
            if (!text[i].Equals(' '))
            {
                var glyphIndex = codeTable.GetGlyphIndex(text[i]);
                var glyphs = codeTable.GetMap();
                var sink = new GlyphPathSink(pathHolder);
                glyphs[glyphIndex].Draw(sink);
                var path = sink.GetPath();
                // Scales the glyph uniformly and moves it to the pen position. The y origin stays
                // on the baseline for every glyph.
                path.Transform(graphicsFactory.SetMatrix(size, 0, 0, size, x + offset, y));
                // When stroke is true the path goes to BeginStyledPath; otherwise it is filled
                // with its own fill rule.
                if (stroke) context.BeginStyledPath(path);
                else context.FillImageWithStyle(path, path.GetFillRule());
            }
            // The pen advances by the glyph's advance at the current font size plus the letter
            // spacing. For example, advances of 8, 9 and 8 with spacing 2 put the glyphs at
            // offsets 0, 10 and 21.
            offset += metrics.GetAdvance(text[i].ToString(), context.GetTransform().Rotation());
            offset += context.GetTransform().GetShadowY();
        }
    }

    /// <summary>
    /// Text drawing has two phases. PrepareText computes the placement and may save a state with a
    /// horizontal scale, then DrawGlyphs fills the outlines, and finally any saved state is
    /// restored.
    /// </summary>
    public void FillText(string text, double x, double y, double? maxWidth)
    {
        // Returns early for null or empty text or a non-positive maxWidth, with nothing saved.
        if (!PrepareText(text, x, y, maxWidth, out double width, out double startX, out double baselineY, out bool saved)) return;
        DrawGlyphs(text, (float)startX, (float)baselineY, false);

        // Restore is called only when PrepareText saved, which keeps saves and restores balanced.
        if (saved) Restore();
    }

    /// <summary>
    /// Reads direction and letter spacing from the canvas's computed style and stores the spacing
    /// on the transform object for DrawGlyphs. It then measures the run, compresses it horizontally
    /// when it is wider than maxWidth, and turns textAlign and textBaseline into the starting x and
    /// the baseline y. saved reports whether the caller must call Restore.
    /// </summary>
    private bool PrepareText(string text, double x, double y, double? maxWidth, out double width, out double startX, out double baselineY, out bool saved)
    {
        CssValue3 direction = null;
        CssPrimitiveValue spacing = null;

        width = 0;
        startX = 0;
        baselineY = 0;
        saved = false;

        // Empty text and a maxWidth of zero or less both draw nothing and leave the state
        // untouched.
        if (string.IsNullOrEmpty(text))
            return false;
        if (maxWidth.HasValue && maxWidth.Value <= 0)
            return false;

        // Direction and spacing come from the computed style of the canvas element. A spacing
        // value that is not a CssPrimitiveValue counts as 0.
        var style = ((IResourceHandle)(object)Accessors.GetState(Canvas)).GetComputedStyle();
        var directionValue = style.GetPropertyCssValue(StringDecoder2.GetString(1580726219));
        var spacingValue = style.GetPropertyCssValue(StringDecoder2.GetString(1580724309));

        direction = directionValue;
        spacing = spacingValue as CssPrimitiveValue;
        BlendModeKind align;
        float letterSpacing = 0;
        if (spacing != null)
            letterSpacing = spacing.GetFloatValue(9);

        // Stored before measuring so that later drawing uses the same spacing. The value stays set
        // on the transform object after the call.
        context.GetTransform().SetShadowY(letterSpacing);

        double inner = context.MeasureText(text);
        // Letter spacing is added between characters only. For example, "abc" measured at 30 with
        // spacing 2 gives 30 + 2×2 = 34.
        width = inner + letterSpacing * Math.Max(0, text.Length - 1);
        double scale = 1;
        if (maxWidth.HasValue)
        {
            // With maxWidth 17 and width 34, the scale is 0.5. The state is saved before the
            // x-only transform so that the caller's Restore undoes it.
            if (width > maxWidth.Value)
            {
                Save();
                scale = maxWidth.Value / width;
                Transform(scale, 0, 0, 1, 0, 0);
                width = maxWidth.Value;
                saved = true;
            }
        }
        align = context.GetTransform().GetDashStyle();

        // When direction matches neither catalog entry, both start and end fall through to the
        // final branch and are placed like left alignment.
        bool leftToRight = direction == ValueCatalog.Palette.LeftToRight;
        bool rightToLeft = direction == ValueCatalog.Palette.RightToLeft;

        // Start and End resolve against direction: End aligns right in left-to-right text and left
        // in right-to-left text. For example, with x 100 and width 34, End in left-to-right text
        // gives startX 66, and Center gives 83.
        bool alignLeft = align == BlendModeKind.Left || (align == BlendModeKind.Start && leftToRight) || (align == BlendModeKind.End && rightToLeft);
        bool alignRight = align == BlendModeKind.Right || (align == BlendModeKind.End && leftToRight) || (align == BlendModeKind.Start && rightToLeft);
        bool alignCenter = align == BlendModeKind.Center;

        if (alignLeft) startX = x;
        else if (alignRight) startX = x - width;
        else if (alignCenter) startX = x - width / 2;
        else startX = x;
        // Dividing by scale cancels the horizontal scale applied above, so the run still lands at
        // the aligned position. Centred at x 100 with width 17, startX 91.5 becomes 183 and is
        // drawn at 183 × 0.5 = 91.5.
        if (saved) startX /= scale;

        IFontMetrics2 fontMetrics = context.GetTransform().Alignment();
        float fontSize = context.GetTransform().Rotation();
        // Scales ascent and descent to the current font size; they drive the baseline shift below.
        double ascent = fontMetrics.ScaleHeight(fontSize);
        double descent = fontMetrics.ScaleWidth(fontSize);

        // Moves y to the alphabetic baseline. With y 50, ascent 12 and descent 4: top gives 62,
        // hanging gives 59.6 (80% of the ascent), middle gives 54 and bottom gives 46, while
        // ideographic and alphabetic keep 50.
        switch (context.GetTransform().GetLineCap())
        {
            case ElementKindKind.Top:
                baselineY = y + ascent;
                break;
            case ElementKindKind.Hanging:
                baselineY = y + ascent * 0.8;
                break;
            case ElementKindKind.Middle:
                baselineY = y + (ascent - descent) / 2;
                break;
            case ElementKindKind.Bottom:
                baselineY = y - descent;
                break;
            case ElementKindKind.Ideographic:
                baselineY = y;
                break;
            default:
                baselineY = y;
                break;
        }
        return true;
    }

    /// <summary>
    /// Fetches raw pixels from the context. The returned tuple supplies the width, height and
    /// buffer for the RasterImage2.
    /// </summary>
    public IImageData GetImageData(double sx, double sy, double sw, double sh)
    {
        var pixels = context.MeasureText((float)sx, (float)sy, (float)sw, (float)sh);
        return new RasterImage2((ulong)pixels.Item1, (ulong)pixels.Item2, pixels.Item3);
    }

    /// <summary>
    /// Converts the stored float dash pattern to doubles. SetLineDash stores null for a null or
    /// empty array.
    /// </summary>
    public double[] GetLineDash()
    {
        return Array.ConvertAll(context.GetTransform().Weights(), m => (double)m);
    }

    public void LineTo(double x, double y)
    {
        context.LineTo(x, y);
    }

    /// <summary>
    /// Null text is measured as the empty string instead of failing.
    /// </summary>
    public TextMetricsBase MeasureText(string text)
    {
        if (text == null)
            text = string.Empty;
        return new WidthProvider(context.MeasureText(text));
    }

    public void MoveTo(double x, double y)
    {
        context.MoveTo(x, y);
    }

    /// <summary>
    /// Truncates the offsets and sizes to int before handing the pixels to the context.
    /// </summary>
    public void PutImageData(IImageData imageData, double dx, double dy)
    {
        context.SetGlyph(Tuple.Create((int)imageData.PixelWidth, (int)imageData.PixelHeight, imageData.Pixels), (int)dx, (int)dy);
    }

    /// <summary>
    /// Copies only the dirty rectangle of imageData into a new image and draws that image at the
    /// dirty rectangle's offset. Negative widths or heights are flipped first, then the rectangle
    /// is clipped to the image.
    /// </summary>
    public void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight)
    {
        // A negative size flips the rectangle, so x 5 with width -3 becomes x 2 with width 3.
        if (dirtyWidth < 0) { dirtyX += dirtyWidth; dirtyWidth = Math.Abs(dirtyWidth); }
        if (dirtyHeight < 0) { dirtyY += dirtyHeight; dirtyHeight = Math.Abs(dirtyHeight); }
        // Clipping at the origin shrinks the size by the overshoot, so x -2 with width 5 becomes x
        // 0 with width 3.
        if (dirtyX < 0) { dirtyWidth += dirtyX; dirtyX = 0; }
        if (dirtyY < 0) { dirtyHeight += dirtyY; dirtyY = 0; }
        // Clips at the far edge: in a 10-pixel-wide image, x 8 with width 5 becomes width 2.
        if (dirtyX + dirtyWidth > imageData.PixelWidth) { dirtyWidth = (imageData.PixelWidth - dirtyX); }
        if (dirtyY + dirtyHeight > imageData.PixelHeight) { dirtyHeight = (imageData.PixelHeight - dirtyY); }
        // A rectangle clipped away entirely draws nothing. For example, x -7 with width 4 ends
        // with width -3.
        if (dirtyWidth <= 0 || dirtyHeight <= 0) return;
        int bytesPerPixel = 4;
        // The region buffer holds four bytes per pixel for the clipped size.
        RasterImage2 region = new RasterImage2((ulong)dirtyWidth, (ulong)dirtyHeight, new byte[(int)(dirtyWidth * bytesPerPixel * dirtyHeight)]);
        int i, j, sourceStride, targetStride;
        double right = dirtyX + dirtyWidth, bottom = dirtyY + dirtyHeight;
        sourceStride = (int)imageData.PixelWidth * bytesPerPixel; targetStride = (int)region.Width * bytesPerPixel;
        i = (int)dirtyX;
        int column = 0;
        // Walks columns in the outer loop and rows in the inner loop, copying each pixel's four
        // bytes. The source and target each use their own row stride.
        while (i < right)
        {
            j = (int)dirtyY;
            int row = 0;
            while (j < bottom)
            {
                // A pixel's byte offset is column×4 + row×stride. In a 10-pixel-wide source
                // (stride 40), pixel (3,2) starts at byte 92.
                region.Data[column * bytesPerPixel + row * targetStride] = imageData.Pixels[i * bytesPerPixel + j * sourceStride];
                region.Data[column * bytesPerPixel + row * targetStride + 1] = imageData.Pixels[i * bytesPerPixel + j * sourceStride + 1];
                region.Data[column * bytesPerPixel + row * targetStride + 2] = imageData.Pixels[i * bytesPerPixel + j * sourceStride + 2];
                region.Data[column * bytesPerPixel + row * targetStride + 3] = imageData.Pixels[i * bytesPerPixel + j * sourceStride + 3];
                j += 1; row += 1;
            }
            i += 1; column += 1;
        }
        // Shifts the region's origin by the dirty offset so its pixels land where they would sit
        // in the full image.
        PutImageData(region, dx + dirtyX, dy + dirtyY);
    }

    public void QuadraticCurveTo(double cpx, double cpy, double x, double y)
    {
        context.SetViewport(cpx, cpy, x, y);
    }

    public void Rect(double x, double y, double width, double height)
    {
        context.Rect((float)x, (float)y, (float)width, (float)height);
    }

    public void ResetDash(string value)
    {
        //do nothing
    }

    public void Restore()
    {
        context.Save();
    }

    public void Rotate(double angle)
    {
        // Non-finite angles are ignored. An ArgumentException from building or applying the matrix
        // is swallowed, leaving the transform unchanged.
        if (double.IsInfinity(angle) || double.IsNaN(angle)) return;
        try
        {
            var current = graphicsFactory.GetMatrix();
            IPathBuilder4 matrix = current;
            // The angle arrives in radians and is converted to degrees by multiplying by 180/π, so
            // π/2 becomes 90.
            matrix.Rotate((float)(angle * 57.29577951308232));
            context.GetTransform().Transform(matrix);
        }
        catch (ArgumentException) { }
    }

    public void Save()
    {
        context.Restore();
    }

    public void Scale(double x, double y)
    {
        // Non-finite factors make the call a no-op.
        if (double.IsInfinity(x) || double.IsNaN(x) || double.IsInfinity(y) || double.IsNaN(y)) return;
        try
        {
            // A zero factor is replaced by 1e-9 so the matrix keeps a non-zero determinant.
            // Drawing under such a scale still collapses to almost nothing along that axis.
            if (x == 0) x = 0.000000001f;
            if (y == 0) y = 0.000000001f;
            context.GetTransform().Transform(graphicsFactory.SetMatrix((float)x, 0, 0, (float)y, 0, 0));
        }
        catch (ArgumentException) {}
    }

    public void SetLineDash(double[] segments)
    {
        // Null and empty arrays both store null. Otherwise the values are narrowed to float.
        if (segments == null || segments.Length == 0)
        {
            context.GetTransform().Weights(null);
        }
        else
        {
            float[] transform = Array.ConvertAll(segments, m => (float)m);
            context.GetTransform().Weights(transform);
        }
    }

    /// <summary>
    /// Hands the matrix to Content, while Transform and the scale, rotate and translate helpers
    /// hand theirs to Transform. Any NaN or infinite component makes the call a no-op.
    /// </summary>
    public void SetTransform(double m11, double m12, double m21, double m22, double dx, double dy)
    {
        if (double.IsInfinity(m11) || double.IsNaN(m11) || double.IsInfinity(m12) || double.IsNaN(m12) || double.IsInfinity(m21) || double.IsNaN(m21) || double.IsInfinity(m22) || double.IsNaN(m22) || double.IsInfinity(dx) || double.IsNaN(dx) || double.IsInfinity(dy) || double.IsNaN(dy)) return;
        try
        {
            context.GetTransform().Content(graphicsFactory.SetMatrix((float)m11, (float)m12, (float)m21, (float)m22, (float)dx, (float)dy));
        }
        catch (ArgumentException) { }
    }

    public void StrokeRect(double x, double y, double width, double height)
    {
        context.StrokeRect((float)x, (float)y, (float)width, (float)height);
    }

    public void StrokeText(string text, double x, double y)
    {
        StrokeText(text, x, y, null);
    }

    public void StrokeText(string text, double x, double y, double? maxWidth)
    {
        if (!PrepareText(text, x, y, maxWidth, out double width, out double startX, out double baselineY, out bool saved)) return;
        DrawGlyphs(text, (float)startX, (float)baselineY, true);

        if (saved) Restore();
    }

    public void Transform(double m11, double m12, double m21, double m22, double dx, double dy)
    {
        if (double.IsInfinity(m11) || double.IsNaN(m11) || double.IsInfinity(m12) || double.IsNaN(m12) || double.IsInfinity(m21) || double.IsNaN(m21) || double.IsInfinity(m22) || double.IsNaN(m22) || double.IsInfinity(dx) || double.IsNaN(dx) || double.IsInfinity(dy) || double.IsNaN(dy)) return;
        try
        {
            context.GetTransform().Transform(graphicsFactory.SetMatrix((float)m11, (float)m12, (float)m21, (float)m22, (float)dx, (float)dy));
        }
        catch (ArgumentException) { }
    }

    /// <summary>
    /// Uses the same guards as Scale: non-finite offsets are ignored, and an ArgumentException is
    /// swallowed.
    /// </summary>
    public void Translate(double x, double y)
    {
        try
        {
            if (double.IsInfinity(x) || double.IsNaN(x) || double.IsInfinity(y) || double.IsNaN(y)) return;
            context.GetTransform().Transform(graphicsFactory.SetMatrix(1f, 0, 0, 1, (float)x, (float)y));
        }
        catch (ArgumentException) { }
    }

    /// <summary>
    /// Any FillRule other than the two listed maps to EvenOdd.
    /// </summary>
    private FillRule3 ToFillRule(FillRule rule)
    {
        switch (rule)
        {
            case FillRule.NonZero:        
                return FillRule3.NonZero;               
            case FillRule.EvenOdd:
                return FillRule3.EvenOdd;              
        }
        return FillRule3.EvenOdd;                       
    }

    /// <summary>
    /// The argument-less Fill and the IPathTarget Fill both default to non-zero.
    /// </summary>
    public void Fill()
    {
        Fill(FillRule.NonZero);               
    }

    /// <summary>
    /// Compares exactly, case-sensitively, against two decoded keywords, unlike the style setters.
    /// Any other string, including null, goes to ThrowHelper.ThrowError12.
    /// </summary>
    [Tag("fill")]
    public void Fill(string fillRule)
    {
        if (fillRule == StringDecoder2.GetString(1580457322))
            Fill(FillRule.EvenOdd);
        else if (fillRule == StringDecoder2.GetString(1580457336))
            Fill(FillRule.NonZero);
        else
            ThrowHelper.ThrowError12();
    }

    public void Fill(IPathTarget path)
    {
        Fill(path, FillRule.NonZero);
    }

    public void Fill(FillRule fillRule)
    {
        context.FillImage(ToFillRule(fillRule));
    }

    /// <summary>
    /// Fills the given path object instead of the context's current path.
    /// </summary>
    public void Fill(IPathTarget path, FillRule fillRule)
    {
        FillRule3 rule = ToFillRule(fillRule);
        context.FillImageWithStyle(path.GetPathState(), rule);
    }

    public void Clip()
    {
        context.BeginPath();
    }

    public void Clip(IPathTarget path)
    {
        context.BeginStyledPath(path.GetPathState());
    }

    /// <summary>
    /// The argument-less ClipWithRule passes NonZero directly instead of going through ToFillRule.
    /// </summary>
    public void ClipWithRule()
    {
        context.DrawImage(FillRule3.NonZero);
    }

    public void ClipWithRule(FillRule fillRule)
    {
        context.DrawImage(ToFillRule(fillRule));
    }

    public void ClipWithRule(IPathTarget path, FillRule fillRule)
    {
        context.DrawImageWithStyle(path.GetPathState(), ToFillRule(fillRule));
    }

    /// <summary>
    /// Overloads without a rule default to NonZero. The path variants test the given path's state
    /// instead of the current path.
    /// </summary>
    public bool IsPointInPath(double x, double y)
    {
        return IsPointInPath(x, y, FillRule.NonZero);
    }

    public bool IsPointInPath(double x, double y, FillRule fillRule)
    {
        return context.HitTestImage((float)x, (float)y, ToFillRule(fillRule));
    }

    public bool IsPointInPath(IPathTarget path, double x, double y)
    {
        return IsPointInPath(path, x, y, FillRule.NonZero);
    }

    public bool IsPointInPath(IPathTarget path, double x, double y, FillRule fillRule)
    {
        return context.HitTestImageWithStyle(path.GetPathState(), (float)x, (float)y, ToFillRule(fillRule));
    }

    public bool IsPointInStroke(double x, double y)
    {
        return context.HitTestPoint((float)x, (float)y);
    }

    public bool IsPointInStroke(IPathTarget path, double x, double y)
    {
        return context.HitTestPointWithStyle(path.GetPathState(), (float)x, (float)y);
    }

    /// <summary>
    /// Passes the identity matrix through SetTransform, so the same validation and Content path
    /// apply.
    /// </summary>
    public void ResetTransform()
    {
        SetTransform(1, 0, 0, 1, 0, 0);
    }

    /// <summary>
    /// Parses a colour string against Canvas; it serves as the radial-gradient colour resolver.
    /// </summary>
    private Color ResolveColor(string color)
    {
        return ColorResolver.ParseColor(color, this.Canvas);
    }

    /// <summary>
    /// An IPathSink that writes glyph outline commands into the path taken from the holder at
    /// construction. DrawGlyphs reads that path back with GetPath after the glyph has drawn into
    /// it.
    /// </summary>
    private sealed class GlyphPathSink : IPathSink
    {
        private IGraphicsState3 path;

        public GlyphPathSink(IValueHolder4 holder)
        {
            SetPath(holder.GetValue());
        }

        public IGraphicsState3 GetPath()
        {
            return path;
        }

        private void SetPath(IGraphicsState3 value)
        {
            path = value;
        }

        public void BeginPath()
        {
            GetPath().BeginPath();
        }

        public void LineTo(PointF point)
        {
            // Outline points are passed through as separate x and y coordinates. Quadratic and
            // cubic segments forward their control points in order, followed by the end point.
            GetPath().LineTo(point.X, point.Y);
        }

        public void MoveTo(PointF point)
        {
            GetPath().MoveTo(point.X, point.Y);
        }

        public void QuadraticTo(PointF control, PointF end)
        {
            GetPath().QuadraticCurveTo(control.X, control.Y, end.X, end.Y);
        }

        public void BezierTo(PointF control1, PointF control2, PointF end)
        {
            GetPath().BezierCurveTo(control1.X, control1.Y, control2.X, control2.Y, end.X, end.Y);
        }
    }
}
