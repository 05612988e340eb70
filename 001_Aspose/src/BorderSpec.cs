internal sealed partial class BorderSpec : WritableContent
{
    /// <summary>
    /// None of the four fields is ever null: both constructors put the matching default in place of
    /// a missing value, and Open compares each field with its default.
    /// </summary>
    private readonly FunctionWrapper lineStyle;
    private readonly FunctionWrapper fillStyle;
    private readonly Asn1Integer width;
    private readonly Asn1Integer gap;

    public BorderSpec()
    {
        lineStyle = DefaultLineStyle;
        fillStyle = DefaultFillStyle;
        width = DefaultWidth;
        gap = DefaultGap;
    }

    public BorderSpec(FunctionWrapper lineStyle, FunctionWrapper fillStyle, Asn1Integer width, Asn1Integer gap)
    {
        // A null argument falls back to its default, so passing four nulls gives the same field
        // values as the parameterless constructor.
        this.lineStyle = lineStyle ?? DefaultLineStyle;
        this.fillStyle = fillStyle ?? DefaultFillStyle;
        this.width = width ?? DefaultWidth;
        this.gap = gap ?? DefaultGap;
    }

    /// <summary>
    /// Static initializers run in text order: DefaultFillStyle reads DefaultLineStyle and
    /// FallbackStyle reads DefaultFillStyle, so reordering these lines would leave a null captured.
    /// </summary>
    public static readonly FunctionWrapper DefaultLineStyle = new FunctionWrapper(CoreMembers.DigestAlgorithm, ByteBufferFactory.Instance);
    public static readonly FunctionWrapper DefaultFillStyle = new FunctionWrapper(ChartRecordKeys.ChartKey009, DefaultLineStyle);
    public static readonly FunctionWrapper FallbackStyle = DefaultFillStyle;
    public static readonly Asn1Integer DefaultWidth = Asn1Integer.FromInt(20);
    public static readonly Asn1Integer DefaultGap = Asn1Integer.One;

    /// <summary>
    /// Null gives null, an existing BorderSpec is returned as is, and anything else is converted
    /// with Asn1Collection.FromObject and passed to the collection constructor.
    /// </summary>
    public static BorderSpec FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        BorderSpec spec = value as BorderSpec;
        if (spec != null)
        {
            return spec;
        }
        return new BorderSpec(Asn1Collection.FromObject(value));
    }

    public static BorderSpec FromNative(CellRangeExpression source, bool isExplicit)
    {
        return new BorderSpec(Asn1Collection.FromStream(source, isExplicit));
    }

    /// <summary>
    /// Same as FromNative but reads through FromStreamOptional.
    /// </summary>
    public static BorderSpec FromNativeRaw(CellRangeExpression source, bool isExplicit)
    {
        return new BorderSpec(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public FunctionWrapper GetLineStyle()
    {
        return lineStyle;
    }

    public FunctionWrapper GetFillStyle()
    {
        return fillStyle;
    }

    public Asn1Integer GetWidth()
    {
        return width;
    }

    public Asn1Integer GetGap()
    {
        return gap;
    }

    /// <summary>
    /// Encodes only the fields that differ from their defaults, each as a TaggedObject numbered 0
    /// to 3 in field order, so a spec holding only defaults becomes an empty DerSequence.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector items = new Asn1Vector(4);
        if (!DefaultLineStyle.Equals(lineStyle))
        {
            items.Add(new TaggedObject(true, 0, lineStyle));
        }
        if (!DefaultFillStyle.Equals(fillStyle))
        {
            items.Add(new TaggedObject(true, 1, fillStyle));
        }
        if (!DefaultWidth.IsSameAs(width))
        {
            items.Add(new TaggedObject(true, 2, width));
        }
        if (!DefaultGap.IsSameAs(gap))
        {
            items.Add(new TaggedObject(true, 3, gap));
        }
        return new DerSequence(items);
    }
}
