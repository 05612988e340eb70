/// <summary>
/// Holds several separate helpers. Two operator handlers take values from an ExecutionContext stack
/// and push results back, and RouteInfo turns its host, path and token into descriptor arrays.
/// PenWrapper owns a System.Drawing.Pen and converts the program's cap, join, dash, matrix-order
/// and brush types to and from their GDI+ equivalents whenever its accessors read or write the pen.
/// TimeUnitConverter2 converts between seconds and milliseconds. ContentTypeResolver picks its
/// resolved value from its key, a markup property or its own name. TaggedNumber formats and parses
/// a number with an optional bracketed prefix and suffix.
/// </summary>
[System.Serializable]
internal sealed class StatusReplyHandler : OperatorSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235238);
    }

    public override bool Process(ExecutionContext context)
    {
        // The scope count is narrowed to int by the cast before it is wrapped and pushed. The
        // handler returns true unconditionally, so it never reports failure to its caller.
        context.Push(new IntegerValue6((int)context.GetCurrentScope().GetCount()));
        return true;
    }
}

/// <summary>
/// A mutable record of three strings with no validation, so null values pass straight into the
/// descriptors that BuildEntries and BuildLinkEntries create.
/// </summary>
internal sealed class RouteInfo : IResources
{
    private string host;
    private string path;
    private string token;

    public string GetHost()
    {
        return host;
    }

    public void SetHost(string value)
    {
        host = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public string GetToken()
    {
        return token;
    }

    public void SetToken(string value)
    {
        token = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        System.Collections.Generic.List<ItemDescriptor2> entries = new System.Collections.Generic.List<ItemDescriptor2>();
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580696750), host));
        // This is the four-argument descriptor form, with empty strings before and after the label
        // and the path as its third argument, unlike the two-argument form used for host.
        entries.Add(new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580716290), path, string.Empty));
        return entries.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // The result always holds exactly one entry, which pairs an empty string with the current
        // token.
        ItemDescriptor4[] entries = new ItemDescriptor4[1];
        entries[0] = new ItemDescriptor4(string.Empty, token);
        return entries;
    }
}

internal sealed class DefaultProfile : DashedRenderBase
{
    internal override string Title()
    {
        return StringDecoder2.GetString(1580697491);
    }

    internal override ImageKind2 CreateRenderer()
    {
        // Returns the fixed enum member with underlying value 6; the renderer kind does not depend
        // on any instance state.
        return (ImageKind2)6;
    }
}

internal struct ServiceRegistration2 : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        // Registered as transient, so each resolution of IRenderer builds a new Renderer2 through
        // the factory lambda.
        ServiceCollectionExtensions.AddTransient<IRenderer>(services, provider => new Renderer2());
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}

/// <summary>Wraps a System.Drawing.Pen, exposing line width, caps, joins, miter limit, transform, brush, and dash-style accessors.</summary>
internal sealed class PenWrapper : System.ICloneable, System.IDisposable
{
    private System.Drawing.Pen pen;

    /// <summary>
    /// The wrapper takes the given pen as its own, and Dispose disposes it. A caller that still
    /// holds the same pen shares its state and its lifetime.
    /// </summary>
    internal PenWrapper(System.Drawing.Pen pen)
    {
        this.pen = pen;
    }

    public PenWrapper(ColorValue color, float width)
    {
        pen = new System.Drawing.Pen(color.ToColor(), width);
    }

    public PenWrapper(BrushBase2 brush, float width)
    {
        pen = new System.Drawing.Pen(brush.GetBrush(), width);
    }

    internal System.Drawing.Pen GetPen()
    {
        System.Drawing.Pen result = pen;
        return result;
    }

    public object Clone()
    {
        // Clones the underlying GDI+ pen rather than sharing it, so disposing or changing the copy
        // leaves this wrapper's pen untouched.
        object result = new PenWrapper((System.Drawing.Pen)pen.Clone());
        return result;
    }

    public void Dispose()
    {
        pen.Dispose();
    }

    public float GetWidth()
    {
        float result = pen.Width;
        return result;
    }

    public void SetWidth(float width)
    {
        pen.Width = width;
    }

    public void SetCaps(LineCapStyle startCap, LineCapStyle endCap, DashCapStyle dashCap)
    {
        pen.SetLineCap(LineCapExtensions.ToNativeLineCap(startCap), LineCapExtensions.ToNativeLineCap(endCap), DashCapExtensions.ToDashCap(dashCap));
    }

    public LineCapStyle GetStartCap()
    {
        LineCapStyle result = LineCapExtensions.FromNativeLineCap(pen.StartCap);
        return result;
    }

    public void SetStartCap(LineCapStyle cap)
    {
        pen.StartCap = LineCapExtensions.ToNativeLineCap(cap);
    }

    public LineCapStyle GetEndCap()
    {
        LineCapStyle result = LineCapExtensions.FromNativeLineCap(pen.EndCap);
        return result;
    }

    public void SetEndCap(LineCapStyle cap)
    {
        pen.EndCap = LineCapExtensions.ToNativeLineCap(cap);
    }

    public DashCapStyle GetDashCap()
    {
        DashCapStyle result = DashCapExtensions.FromDashCap(pen.DashCap);
        return result;
    }

    public void SetDashCap(DashCapStyle cap)
    {
        pen.DashCap = DashCapExtensions.ToDashCap(cap);
    }

    public CanvasLineJoin GetLineJoin()
    {
        CanvasLineJoin result = LineJoinExtensions.ToCanvasLineJoin(pen.LineJoin);
        return result;
    }

    public void SetLineJoin(CanvasLineJoin lineJoin)
    {
        pen.LineJoin = LineJoinExtensions.ToLineJoin(lineJoin);
    }

    public float GetMiterLimit()
    {
        float result = pen.MiterLimit;
        return result;
    }

    public void SetMiterLimit(float miterLimit)
    {
        pen.MiterLimit = miterLimit;
    }

    public MatrixWrapper2 GetTransform()
    {
        MatrixWrapper2 result = new MatrixWrapper2(pen.Transform);
        return result;
    }

    public void SetTransform(MatrixWrapper2 matrix)
    {
        pen.Transform = matrix.GetMatrix();
    }

    public void ResetTransform()
    {
        pen.ResetTransform();
    }

    public void MultiplyTransform(MatrixWrapper2 matrix)
    {
        pen.MultiplyTransform(matrix.GetMatrix());
    }

    /// <summary>
    /// The overload without an order uses the GDI+ default, which is Prepend; pass an explicit
    /// order to append instead.
    /// </summary>
    public void MultiplyTransform(MatrixWrapper2 matrix, MatrixOrder2 order)
    {
        pen.MultiplyTransform(matrix.GetMatrix(), MatrixOrderConverter.ToMatrixOrder(order));
    }

    public void Translate(float dx, float dy)
    {
        pen.TranslateTransform(dx, dy);
    }

    public void Translate(float dx, float dy, MatrixOrder2 order)
    {
        pen.TranslateTransform(dx, dy, MatrixOrderConverter.ToMatrixOrder(order));
    }

    public void Scale(float sx, float sy)
    {
        pen.ScaleTransform(sx, sy);
    }

    public void Scale(float sx, float sy, MatrixOrder2 order)
    {
        pen.ScaleTransform(sx, sy, MatrixOrderConverter.ToMatrixOrder(order));
    }

    public void Rotate(float angle)
    {
        pen.RotateTransform(angle);
    }

    public void Rotate(float angle, MatrixOrder2 order)
    {
        pen.RotateTransform(angle, MatrixOrderConverter.ToMatrixOrder(order));
    }

    public ColorValue GetColor()
    {
        ColorValue result = new ColorValue(pen.Color);
        return result;
    }

    public void SetColor(ColorValue color)
    {
        pen.Color = color.ToColor();
    }

    public BrushBase2 GetBrush()
    {
        System.Drawing.Brush brush = pen.Brush;
        // The wrapper type is chosen from PenType, and each case casts the brush to the concrete
        // GDI+ class that matches that pen type.
        switch (pen.PenType)
        {
            case System.Drawing.Drawing2D.PenType.SolidColor:
                return new BrushPaint((System.Drawing.SolidBrush)brush);
            case System.Drawing.Drawing2D.PenType.HatchFill:
                return new HatchBrushAdapter2((System.Drawing.Drawing2D.HatchBrush)brush);
            case System.Drawing.Drawing2D.PenType.TextureFill:
                return new TextureBrushWrapper((System.Drawing.TextureBrush)brush);
            case System.Drawing.Drawing2D.PenType.PathGradient:
                return new PathGradientWrapper((System.Drawing.Drawing2D.PathGradientBrush)brush);
            case System.Drawing.Drawing2D.PenType.LinearGradient:
                return new GradientBrushAdapter((System.Drawing.Drawing2D.LinearGradientBrush)brush);
        }
        // A brush that matched none of the PenType cases can still be wrapped when it is a
        // WrappedBrush2.
        if (brush is WrappedBrush2)
        {
            return new BrushWrapper((WrappedBrush2)brush);
        }
        // Reached when neither the PenType switch nor the WrappedBrush2 check matched, so callers
        // must handle a null brush.
        return null;
    }

    public void SetBrush(BrushBase2 brush)
    {
        pen.Brush = brush.GetBrush();
    }

    public DashStyleValue GetDashStyle()
    {
        DashStyleValue result = DashStyleExtensions.ToInternalStyle(pen.DashStyle);
        return result;
    }

    public void SetDashStyle(DashStyleValue dashStyle)
    {
        pen.DashStyle = DashStyleExtensions.ToDashStyle(dashStyle);
    }

    public float GetDashOffset()
    {
        float result = pen.DashOffset;
        return result;
    }

    public void SetDashOffset(float offset)
    {
        pen.DashOffset = offset;
    }

    public float[] GetDashPattern()
    {
        float[] result = pen.DashPattern;
        return result;
    }

    public void SetDashPattern(float[] pattern)
    {
        pen.DashPattern = pattern;
    }

    public float[] GetCompoundArray()
    {
        float[] result = pen.CompoundArray;
        return result;
    }

    public void SetCompoundArray(float[] compoundArray)
    {
        pen.CompoundArray = compoundArray;
    }
}

internal sealed class ContentTypeResolver : ModelBase
{
    private string knownNames = StringDecoder2.GetString(1580679954);

    /// <summary>
    /// The resolver starts active but disabled, and key holds the fallback value that Evaluate
    /// falls back to.
    /// </summary>
    public ContentTypeResolver(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
        isActive = true;
        key = StringDecoder2.GetString(1580674625);
        isEnabled = false;
    }

    public override void Evaluate()
    {
        // The steps run in order and later ones override earlier ones, so a name found in
        // knownNames wins even over the markup property lookup.
        resolvedValue = key;
        if (name.Equals(StringDecoder2.GetString(1580722336)))
        {
            resolvedValue = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580695103));
        }
        // Wrapping name in the same delimiter on both sides means it matches a whole delimited
        // entry in knownNames rather than part of a longer entry.
        if (UtilityHelpers.Contains(knownNames, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
        {
            resolvedValue = name;
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}

[System.Serializable]
internal sealed class NameOnlyHandler : DescriptorBase3
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581233199);
    }
}

[System.Serializable]
internal sealed class TypeListHandler2 : RecordFactory
{
    private bool initialized = false;

    public TypeListHandler2()
    {
        // initialized is always false here, because its field initializer runs before this body,
        // so the parameterless constructor always fills allowedTypes. The serialization
        // constructor below runs neither step.
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public TypeListHandler2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580383467);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new System.Type[] { typeof(ConformanceLevelBase) };
    }

    public override bool Process(ExecutionContext context)
    {
        // Takes the level through PeekPex, sets it to 2 through TrySetLevel, then pushes that same
        // instance back onto the context.
        ConformanceLevelBase level = context.PeekPex();
        level.TrySetLevel(2);
        context.Push(level);
        return true;
    }
}

/// <summary>Unit-conversion metric for time units, supporting conversion between seconds and milliseconds.</summary>
internal sealed class TimeUnitConverter2 : Measurement3
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override UnitKind Kind()
    {
        return UnitKind.Time;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override int Scale()
    {
        return 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override CssUnit2 DisplayUnit()
    {
        return CssUnit2.Millisecond;
    }

    /// <summary>
    /// Only milliseconds and seconds are accepted, and every other unit returns false.
    /// </summary>
    public override bool IsValidUnit(CssUnit2 unit)
    {
        if (unit == CssUnit2.Millisecond)
        {
            return true;
        }
        return unit == CssUnit2.Second;
    }

    /// <summary>
    /// Only the target unit is validated. Any source other than Second that differs from the target
    /// is treated as milliseconds. For example, 2.5 seconds to milliseconds gives 2500, and 1500
    /// milliseconds to seconds gives 1.5.
    /// </summary>
    protected override double Convert(CssUnit2 from, CssUnit2 to, double value)
    {
        if (!IsValidUnit(to))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495488));
        }
        if (from == to)
        {
            return value;
        }
        if (from == CssUnit2.Second)
        {
            return value * 1000d;
        }
        return value / 1000d;
    }
}

/// <summary>
/// Field initializers set prefix and suffix to 1 before any constructor body runs, even though they
/// are declared below the constructors. Each chained constructor then overwrites only the field it
/// receives.
/// </summary>
internal sealed class TaggedNumber
{
    private int number;

    public TaggedNumber(byte prefix, byte suffix, int number) : this(prefix, number)
    {
        this.suffix = suffix;
    }

    public TaggedNumber(byte prefix, int number) : this(number)
    {
        this.prefix = prefix;
    }

    private byte prefix = 1;
    private byte suffix = 1;

    public TaggedNumber(int number)
    {
        this.number = number;
    }

    public byte GetPrefix()
    {
        byte result = prefix;
        return result;
    }

    public byte GetSuffix()
    {
        byte result = suffix;
        return result;
    }

    public int GetNumber()
    {
        int result = number;
        return result;
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // Only values above 1 count as tags, so 0 and 1 both print nothing. With number 5: prefix
        // 1 and suffix 1 give "5", prefix 3 gives "(3)5", suffix 4 gives "(1:4)5", and both give
        // "(3:4)5".
        bool hasPrefix = prefix > 1;
        bool hasSuffix = suffix > 1;
        bool hasTag = hasPrefix | hasSuffix;
        if (hasTag)
        {
            builder.Append('(').Append(prefix);
        }
        if (hasSuffix)
        {
            builder.Append(':').Append(suffix);
        }
        if (hasTag)
        {
            builder.Append(')');
        }
        builder.Append(number);
        string result = builder.ToString();
        return result;
    }

    public TaggedNumber Copy()
    {
        TaggedNumber result = new TaggedNumber(prefix, suffix, number);
        return result;
    }

    /// <summary>
    /// Parses the format that ToString writes. Null or empty text yields null instead of an
    /// instance, and text without the marker string is read as a plain number with prefix and
    /// suffix left at 1.
    /// </summary>
    internal static TaggedNumber Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        if (!text.Contains(StringDecoder2.GetString(1580704169)))
        {
            return new TaggedNumber(SvgParser.ParseInt(text));
        }
        int open = text.IndexOf('(');
        int close = text.IndexOf(')');
        // Uses the first '(' and the first ')'. For "(3:4)5" the inner text "3:4" splits into
        // prefix 3 and suffix 4, and the 5 after ')' becomes the number.
        string[] parts = text.Substring(open + 1, close - open - 1).Split(':', System.StringSplitOptions.None);
        byte prefix = 1;
        byte suffix = 1;
        // Split always returns at least one element, so this branch always runs. An empty inner
        // text makes parts[0] the empty string.
        if (parts.Length != 0)
        {
            // The byte cast keeps only the low eight bits in an unchecked context, so a parsed 300
            // becomes 44.
            prefix = (byte)SvgParser.ParseInt(parts[0]);
        }
        if (parts.Length > 1)
        {
            suffix = (byte)SvgParser.ParseInt(parts[1]);
        }
        return new TaggedNumber(prefix, suffix, SvgParser.ParseInt(text.Substring(close + 1).Trim()));
    }
}
